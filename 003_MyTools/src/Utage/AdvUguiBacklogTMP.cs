/*
 * Fills one backlog entry with TextMeshPro text. It sets the log text and the speaker name, and on
 * multi-text pages it grows the entry's own RectTransform by the change in the text's fitted
 * height. It then wires voice replay in one of three ways. With no voice, it hides the icon and
 * disables the button. With several voices or a multi-text page, it routes clicks on the text
 * through OnClickHitArea. With one voice, the button replays the main voice file.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UtageExtensions;

namespace Utage
{
	/// <summary>
	/// uGUI　バックログ表示用のUI
	/// </summary>
	[RequireComponent(typeof(UnityEngine.UI.Button))]
	[AddComponentMenu("Utage/ADV/TMP/UiBacklog")]
	public class AdvUguiBacklogTMP : AdvUguiBacklog
	{
		/// <summary>ログのテキスト部分tmp</summary>
		public TextMeshProNovelText textMeshProLogText;
		/// <summary>ログの名前部分tmp</summary>
		public TextMeshProNovelText textMeshProCharacterName;

		TMPro.TMP_Text TextMeshPro { get { return textMeshProLogText.TextMeshPro; } }

		public override void Init(AdvBacklog data)
		{
			this.data = data;
			//　テキストセット
			if (isMultiTextInPage)
			{
				float heightSrc = TextMeshPro.rectTransform.rect.height;
				textMeshProLogText.SetText(data.Text);
				// Forces a layout update so that preferredHeight reflects the text set just
				// before.
				textMeshProLogText.ForceUpdate(false);
				float heightFitted = TextMeshPro.preferredHeight;
				TextMeshPro.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, heightFitted);
				float heightDst = (transform as RectTransform).rect.height;
				//　親SizeFitterの影響でスケールが変わっている場合があるので調整
				float scaleParent = (textMeshProLogText.transform.lossyScale.y / transform.lossyScale.y);
				// For example, if the text grows from 40 to 100 and scaleParent is 0.5, the entry
				// grows by 30.
				heightDst += (heightFitted - heightSrc) * scaleParent;
				(transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, heightDst);
			}
			else
			{
				textMeshProLogText.SetText(data.Text);
			}
			textMeshProCharacterName.SetText(data.MainCharacterNameText);

			//　ボイスがなければ再生ボタンの押せなくする
			int count = data.CountVoice;
			if (count <= 0)
			{
				soundIcon.SetActive(false);
				Button.interactable = false;
			}
			else if (count >= 2 || isMultiTextInPage)
			{
				//　ボイスが複数の場合はテキスト部分のクリックをハンドリング
                textMeshProLogText.gameObject.GetComponentCreateIfMissing<UguiNovelTextEventTrigger>().OnClick.AddListener((x) => OnClickHitArea(x, OnClicked));
            }
			else
			{
				Button.onClick.AddListener(() => OnClicked(data.MainVoiceFileName));
			}
		}
	}
}
