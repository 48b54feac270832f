/*
 * Fades a CanvasGroup in when the player state becomes Playing and out when it becomes Stop. Each
 * change first ends any running fade. Raycasts are enabled only after the fade-in completes and
 * disabled before the fade-out starts, so the group takes no input while fading out.
 */
using DG.Tweening;
using UniRx;
using UnityEngine;

namespace UtageIntegration
{
    /// <summary>
    /// ADVプレイヤーの状態に応じてCanvasGroupの表示を切り替える
    /// </summary>
    internal class OnADVPlayerPause : MonoBehaviour
    {
        [SerializeField]
        private float _duration = 0.2f;

        [SerializeField]
        private UtagePlayerStateSO player;

        [SerializeField]
        private CanvasGroup canvasGroup;

        private Tween _tw;

        void Start()
        {
            player.RuntimeValue
                .Subscribe(x =>
                {
                    Reflesh(x);
                })
                .AddTo(this);
        }

        private void Reflesh(UtagePlayerState state)
        {
            // Ending the previous fade first keeps two fades from working on the alpha at the same
            // time.
            _tw.Kill(true);

            switch (state)
            {
                case UtagePlayerState.Playing:
                    _tw = canvasGroup.DOFade(1, _duration);
                    _tw.OnComplete(() => canvasGroup.blocksRaycasts = true);
                    break;

                case UtagePlayerState.Stop:
                    canvasGroup.blocksRaycasts = false;
                    _tw = canvasGroup.DOFade(0, _duration);
                    break;
            }
        }
    }
}
