/*
 * Runs a hover-driven drawer: the pointer entering the handle swaps it for the content panel, and
 * the pointer leaving the content swaps back. Start sets the closed state, then loops, awaiting
 * the handle's enter and the content's exit in turn, so each opening is followed by one closing.
 * Both roots need a CanvasGroup, and its blocksRaycasts is flipped so only the visible part
 * receives pointer events.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Threading;
using Cysharp.Threading.Tasks;
using UnityEngine.SceneManagement;
using Cysharp.Threading.Tasks.Linq;
using DG.Tweening;
using Cysharp.Threading.Tasks.Triggers;
using System;

// 引き出し状に情報を見れるようにする。
// ハンドルに乗ると引き出し状に滑らかに出てくる。CanvasGroup

public class DrawerMenu : MonoBehaviour
{
    [SerializeField] RectTransform _root = null;
    [SerializeField] GameObject _hanleRoot = null;
    [SerializeField] GameObject _contentRoot = null;
    [SerializeField] Image _handleGraphic = null;
    [SerializeField] Image _contentGraphic = null;
    [SerializeField] float _duration = 0.2f;
    [SerializeField] Ease _ease = Ease.OutCubic;

    async UniTaskVoid Start()
    {
        var cts = new CancellationTokenSource();
        CanvasGroup handlecanvas = _hanleRoot.GetComponent<CanvasGroup>();
        CanvasGroup contentCanvas = _contentRoot.GetComponent<CanvasGroup>();
        handlecanvas.blocksRaycasts = true;
        _handleGraphic.fillAmount = 1;
        contentCanvas.blocksRaycasts = false;
        _contentGraphic.fillAmount = 0;

        while (this.gameObject.activeSelf)
        {
            // Handle上に入ったら
            await _hanleRoot.GetAsyncPointerEnterTrigger().OnPointerEnterAsync(cts.Token);
            // Moving the root last among its siblings draws the opened drawer above the other UI
            // under the same parent.
            _root.SetAsLastSibling();
            handlecanvas.blocksRaycasts = false;
            _handleGraphic.DOFillAmount(0, _duration).SetEase(_ease);
            contentCanvas.blocksRaycasts = true;
            _contentGraphic.DOFillAmount(1, _duration).SetEase(_ease);

            // Content上から出たら
            await _contentRoot.GetAsyncPointerExitTrigger().OnPointerExitAsync(cts.Token);
            contentCanvas.blocksRaycasts = false;
            _contentGraphic.DOFillAmount(0, _duration).SetEase(_ease);
            handlecanvas.blocksRaycasts = true;
            _handleGraphic.DOFillAmount(1, _duration).SetEase(_ease);
        }
    }
}
