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
            // Completing the old tween jumps it to its end before the new fade starts;
            // SetUpdate(true) keeps it running while timeScale is 0.
            tw.Kill(true);

            tw = canvas.DOFade(0.8f, 0.7f).OnComplete(() => canvas.DOFade(0, 0.4f)).SetUpdate(true);
        }).AddTo(this);

    }
}

public class Saving
{

}
