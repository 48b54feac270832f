/*
 * Shows one selection choice with TextMeshPro. Init stores the data, sets the text and adds a
 * click listener that passes this component to the caller's callback, and OnInitSelected recolors
 * the text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Utage
{
	/// <summary>
	/// uGUI　選択肢表示用のUI
	/// </summary>
	[AddComponentMenu("Utage/ADV/TMP/UiSelection")]
	public class AdvUguiSelectionTMP : AdvUguiSelection
	{
		public TextMeshProNovelText textMeshPro;

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="data">選択肢のデータ</param>
		/// <param name="ButtonClickedEvent">ボタンが押されたときに呼ばれる処理</param>
		public override void Init(AdvSelection data, Action<AdvUguiSelection> ButtonClickedEvent)
		{
			this.data = data;
			textMeshPro.SetText(data.Text);

			GetComponent<Button>().onClick.AddListener(() => ButtonClickedEvent(this));
		}

		public override void OnInitSelected(Color color)
		{
			textMeshPro.Color = color;
		}
	}
}
