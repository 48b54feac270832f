using DG.Tweening;
using UniRx;
using UnityEngine;

public class SaveCheckMark : MonoBehaviour
{
    [SerializeField] private CanvasGroup canvas;

    private Tween tw;

    void Start()
    {
        canvas.alpha = 0;

        // Each Saving message restarts the flash: fade to 0.8 over 0.7s, then back to 0 over 0.4s.
        MessageBroker.Default.Receive<Saving>().Subscribe(x =>
        {
            // Stopping the old fade (in or out) lets the new one start from the current alpha;
            // SetUpdate(true) keeps both fades running while timeScale is 0.
            tw.Kill();

            tw = canvas.DOFade(0.8f, 0.7f).OnComplete(() => tw = canvas.DOFade(0, 0.4f).SetUpdate(true)).SetUpdate(true);
        }).AddTo(this);

    }
}

public class Saving
{

}
