using Cysharp.Threading.Tasks;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using System;

public class InfoLog
{
    public static void ShowInfo(string str, GameObject obj)
    {
        _Log(str,obj);
    }

    /// <summary>
    /// As async void, callers cannot await it or catch its exceptions. When no canvas is given, a
    /// canvas that persists across scenes is created for the notice and released with it.
    /// </summary>
    private static async void _Log(string str,GameObject _canvas)
    {
        var ownCanvas = _canvas == null;
        if(_canvas == null)
        {
            _canvas = await Addressables.InstantiateAsync("Canvas");
            _canvas.name = "InfoLogCanvas";
            UnityEngine.Object.DontDestroyOnLoad(_canvas);
        }

        GameObject obj = await Addressables.InstantiateAsync("InfoLog", _canvas.transform);

        RectTransform rect = obj.GetComponent<RectTransform>();
        // The notice is anchored and pivoted at top centre and starts 100 units above the top
        // edge.
        rect.anchorMin = new Vector2(0.5f, 1);
        rect.anchorMax = new Vector2(0.5f, 1);
        rect.pivot = new Vector2(0.5f, 1);
        rect.anchoredPosition = new Vector2(0, 100);

        obj.GetComponentInChildren<TextMeshProUGUI>().text = str;

        // It slides down 150 to end 50 below the edge, holds 2 seconds, then slides back up 150
        // before release.
        await obj.transform.DOLocalMoveY(-150, 0.5f).SetRelative();
        await UniTask.Delay(TimeSpan.FromSeconds(2));
        await obj.transform.DOLocalMoveY( 150, 0.2f).SetRelative();

        Addressables.ReleaseInstance(obj);
        if (ownCanvas) Addressables.ReleaseInstance(_canvas);
    }
}
