/*
 * Forwards slider changes to every IValueChangedEvent component on the same GameObject. Start
 * collects those components once and pairs each slider value with the one before it. The
 * difference goes to BeforeChange, and OnMax or OnMin follows when the value reaches a slider
 * bound.
 */
namespace ReactiveUI
{
    using UnityEngine;
    using UnityEngine.UI;
    using UniRx;
    using UnityEngine.Jobs;
    using UnityEngine.Events;
    using System;


    public class ReactiveSlider : MonoBehaviour {
        [SerializeField] Slider _slider;
        IValueChangedEvent[] _events;
        protected void Start(){
            // Read once, so handler components added after Start are not notified.
            _events = GetComponents<IValueChangedEvent>() ;
            // The UniRx observable emits the current value on subscription, so Pairwise already
            // has a previous value for the first real change.
            _slider.OnValueChangedAsObservable()
            .Pairwise()
            .Subscribe(x => { 
                Check(x.Current, x.Previous);
            })
            .AddTo(this);
        }
        void Check (float current ,float previours){
            // Passes the signed step: going from 0.3 to 0.5 gives 0.2, and going back gives -0.2.
            OnChanged(current - previours);
            // Max is checked first, so only OnMax fires when min and max are equal. On a 0 to 1
            // slider, moving to 1 calls OnMax(1).
            if(current >= _slider.maxValue) OnMax(current);
            else if(current <= _slider.minValue)OnMin(current);
        }

        public void OnChanged(float value){
            foreach(var events in _events)events.BeforeChange(value);
        }
        public void OnMax(float value){
            foreach(var events in _events)events.OnMax(value);
        }
        public void OnMin(float value){
            foreach(var events in _events)events.OnMin(value);
        }
    }

}
