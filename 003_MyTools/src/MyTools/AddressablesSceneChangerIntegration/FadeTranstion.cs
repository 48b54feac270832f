/*
 * Fades a full-screen CanvasGroup whenever the shared EventSubject emits a bool. True fades to
 * opaque and blocks raycasts at once; false fades to clear and releases raycasts only when that
 * tween completes. Start hides the group and keeps the subscription for this component's lifetime.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.AddressableAssets;
using UniRx;
using System;
namespace MyTools.AddressablesSceneChangerIntegration
{
    public class FadeTranstion : MonoBehaviour
    {
        [SerializeField]
        private CanvasGroup _canvasGroup;
        [SerializeField]
        private float _duration_FadeIn = 0.2f;
        [SerializeField]
        private float _duration_FadeOut = 0.2f;
        [SerializeField]
        private EventSubject _eventSubject;
        private void Start()
        {
            _canvasGroup.alpha = 0;
            _eventSubject.Subject.Subscribe(x =>
            {
                Fade(x);
                return;
            }).AddTo(this);
        }
        Tween tw;
        void Fade(bool fadein)
        {
            // Completing the previous tween first keeps two fades from driving alpha at once, and
            // a completed fade-out runs its raycast release before any new fade-in.
            tw.Kill(true);
            if (fadein)
            {
                _canvasGroup.blocksRaycasts = true;
            }

            tw = _canvasGroup.DOFade(fadein ? 1 : 0, fadein ? _duration_FadeIn : _duration_FadeOut);

            if (!fadein)
            {
                tw.OnComplete(() => _canvasGroup.blocksRaycasts = false);
            }
        }
    }
}
