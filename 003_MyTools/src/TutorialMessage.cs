/*
 * Fades a tutorial panel in with a localized message, or out with its text cleared, over 0.2 s
 * each.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using MyTools.CustomLocalizer;

public class TutorialMessage : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI Text;
    [SerializeField] CanvasGroup CanvasGroup;
    Tween tw;
    public void Initilize()
    {
    }
    public void ShowOff()
    {
      
        // Kill(true) completes any running fade before the new one starts, so two fades never
        // overlap.
        tw.Kill(true);
        Text.text = "";
        tw = CanvasGroup.DOFade(0,0.2f);
    }
    public void Show(LocalizedDictionaly.Keyword keyword)
    {
        tw.Kill(true);
        tw = CanvasGroup.DOFade(1,0.2f);
        var message = LocalizedDictionaly.Get(keyword);
        Text.text = message;
    }
}
