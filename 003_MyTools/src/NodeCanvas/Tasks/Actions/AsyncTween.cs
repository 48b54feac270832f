/*
 * NodeCanvas actions that run a DOTween tween and finish when it does. The base class gets the
 * tween from a subclass in OnExecute, waits for it asynchronously and then ends the action.
 * Stopping the node kills the tween. TweenFill animates an Image fill amount toward a normalized
 * blackboard value, and TweenCanvasGroupAlpha fades a CanvasGroup.
 */
namespace NodeCanvas.Tasks.Actions
{
    using UnityEngine;
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;
    using UnityEngine.UI;
    using Cysharp.Threading.Tasks;
    using DG.Tweening;

    public class AsyncTweenTaskBase : ActionTask<Transform>
    {
        Tween _TW;
        /// <summary>
        /// Cancelled when the agent's GameObject is destroyed, which ends the wait without calling
        /// EndAction.
        /// </summary>
        System.Threading.CancellationToken token => agent.gameObject.GetCancellationTokenOnDestroy();
        protected override void OnExecute(){
            _TW = CreateTw();
            Reflesh(_TW).Forget();
        }
       
        /// <summary>
        /// Subclasses override this; the base version returns no tween.
        /// </summary>
        protected virtual Tween CreateTw() => null;

        protected override void OnStop(){
            // Kill(true) completes the tween before killing it, so the target jumps to its end
            // value.
            _TW.Kill(true);
        }
        protected virtual async UniTaskVoid Reflesh (Tween tw){
            await tw.WithCancellation(token);
            EndAction();
        }
    }
    
    [Category("Tween")]
    public class TweenFill : AsyncTweenTaskBase
    {
       public Image _image ;
       public BBParameter<int> _target ;
       public BBParameter<int> _max =1000;
       public BBParameter<int> _min = 0 ;
       public Ease _ease = Ease.Linear;
       public float _duration = 0.2f;
        /// <summary>
        /// The tween is built on each execution, so the current blackboard values are used.
        /// </summary>
        protected override Tween CreateTw(){
             float value = MathUtility.Normalize( _target.value * 1f ,_max.value * 1f,_min.value * 1f,1f,0f);
            return _image.DOFillAmount(value,_duration).SetEase(_ease);
        }
    }

    [Category("Tween")]
    public class TweenCanvasGroupAlpha : AsyncTweenTaskBase
    {
       public BBParameter<UnityEngine.CanvasGroup> _canvas;
       [SliderField(0,1)]
       public float _targetAlpha;
       public Ease _ease = Ease.Linear;
       public float _duration = 0.2f;
        protected override Tween CreateTw(){
            // The CanvasGroup comes from the blackboard at execution time.
            return _canvas.value.DOFade(_targetAlpha,_duration).SetEase(_ease);
        }
    }





}
