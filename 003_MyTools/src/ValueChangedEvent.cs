    /*
     * Forwards value-change notifications to four inspector-assigned UnityEvents, passing the
     * value as given. The events cover before a change, after it, and reaching the maximum or
     * minimum.
     */
    using UnityEngine;
    using UnityEngine.Events;
    using ReactiveUI;

    public class ValueChangedEvent : MonoBehaviour,IValueChangedEvent
    {
        [SerializeField] UnityEvent<float> _beforeValueChange;
        [SerializeField] UnityEvent<float> _afterValueChanged;
        [SerializeField] UnityEvent<float> _onValueMax;
        [SerializeField] UnityEvent<float> _onValueMin;
        public void BeforeChange(float value) { _beforeValueChange.Invoke(value); }
        public void AfterChanged(float value) { _afterValueChanged.Invoke(value); }
        public void OnMax(float value) { _onValueMax.Invoke(value); }
        public void OnMin(float value) { _onValueMin.Invoke(value); }
    }
