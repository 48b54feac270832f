/*
 * While this component exists, Utage's text parsing and log-text creation go through
 * TextMeshProTextParser: Awake installs the two static hooks and OnDestroy sets them back to null.
 */
#pragma warning disable 649 // 値が割り当てられません。常に既定値のままになります、です

using UnityEngine;
using UnityEngine.UI;
using UtageExtensions;
using TMPro;

namespace Utage
{
	/// <summary>
	/// TextMeshPro用のテキスト解析をUtageに登録する
	/// </summary>
	[AddComponentMenu("Utage/TextMeshPro/UtageForTextMeshPro")]
	public class UtageForTextMeshPro : MonoBehaviour
	{
		void Awake()
		{
			TextData.CreateCustomTextParser = CreateCustomTextParser;
			TextData.MakeCustomLogText = MakeCustomLogText;
		}

		void OnDestroy()
		{
			TextData.CreateCustomTextParser = null;
			TextData.MakeCustomLogText = null;
		}

		TextParser CreateCustomTextParser(string text)
		{
			return new TextMeshProTextParser(text, false);
		}

		string MakeCustomLogText(string text)
		{
			// The log text is the parsed string with its meta markup removed.
			return new TextMeshProTextParser(text, true).NoneMetaString;
		}
	}
}
