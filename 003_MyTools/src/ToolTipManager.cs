/*
 * Creates a tooltip instance and fades its CanvasGroup over 0.2 seconds; InstanceObject must run
 * first, since it sets the CanvasGroup that the fades use.
 */
using DG.Tweening;
using UnityEngine;


public class ToolTipManager
{
    private CanvasGroup _canvasGroup;

    Tween tw;
    public void FadeIn()
    {
        // Kill(false) stops the running fade without jumping it to its end, so the new fade starts
        // from the current alpha.
        tw.Kill(false);
        tw = _canvasGroup.DOFade(1, 0.2f);
    }

    public void FadeOut()
    {
        tw.Kill(false);
        tw = _canvasGroup.DOFade(0, 0.2f);
    }

    public GameObject InstanceObject(GameObject prefab, Canvas referenceCanvas, Transform root, string text1 = null, string text2 = null, string text3 = null)
    {
        var g = GameObject.Instantiate(prefab, root);
        g.GetComponent<IToolTipText>().SetText(text1, text2, text3);
        g.GetComponent<IPositionAdjuster>().PositionSet(referenceCanvas);
        _canvasGroup = g.GetComponent<CanvasGroup>();

        _canvasGroup.alpha = 0;
        tw = _canvasGroup.DOFade(1, 0.2f);

        return g;
    }
}
