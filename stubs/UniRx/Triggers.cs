// Stand-in for UniRx.Triggers' trigger components and their extension methods (UpdateAsObservable,
// OnDisableAsObservable, OnPointer{Click,Down,Up,Enter,Exit}AsObservable), and for UniRx's
// Slider.OnValueChangedAsObservable. Each trigger is a MonoBehaviour added to the GameObject on first use;
// the frame loop's Update/OnDisable messages and the event system's pointer handler calls drive it.
// A trigger's streams complete when it is destroyed.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UniRx.Triggers
{
    /// <summary>
    /// Only completion on destroy is kept in this stub, whereas UniRx's ObservableTriggerBase also
    /// offers AwakeAsObservable, StartAsObservable and OnDestroyAsObservable streams.
    /// </summary>
    public abstract class ObservableTriggerBase : MonoBehaviour
    {
        void OnDestroy() { RaiseOnCompletedOnDestroy(); }
        protected abstract void RaiseOnCompletedOnDestroy();
    }

    public class ObservableUpdateTrigger : ObservableTriggerBase
    {
        Subject<Unit> update;
        void Update() { update?.OnNext(Unit.Default); }
        public IObservable<Unit> UpdateAsObservable() => update ??= new Subject<Unit>();
        protected override void RaiseOnCompletedOnDestroy() { update?.OnCompleted(); }
    }

    /// <summary>
    /// Only the disable stream exists in this stub, whereas UniRx's ObservableEnableTrigger also
    /// has OnEnableAsObservable.
    /// </summary>
    public class ObservableEnableTrigger : ObservableTriggerBase
    {
        Subject<Unit> onDisable;
        void OnDisable() { onDisable?.OnNext(Unit.Default); }
        public IObservable<Unit> OnDisableAsObservable() => onDisable ??= new Subject<Unit>();
        protected override void RaiseOnCompletedOnDestroy() { onDisable?.OnCompleted(); }
    }

    public abstract class ObservablePointerTriggerBase : ObservableTriggerBase
    {
        Subject<PointerEventData> events;
        protected void Raise(PointerEventData eventData) { events?.OnNext(eventData); }
        protected IObservable<PointerEventData> Events => events ??= new Subject<PointerEventData>();
        protected override void RaiseOnCompletedOnDestroy() { events?.OnCompleted(); }
    }

    public class ObservablePointerClickTrigger : ObservablePointerTriggerBase, IPointerClickHandler
    {
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) => Raise(eventData);
        public IObservable<PointerEventData> OnPointerClickAsObservable() => Events;
    }

    public class ObservablePointerDownTrigger : ObservablePointerTriggerBase, IPointerDownHandler
    {
        void IPointerDownHandler.OnPointerDown(PointerEventData eventData) => Raise(eventData);
        public IObservable<PointerEventData> OnPointerDownAsObservable() => Events;
    }

    public class ObservablePointerUpTrigger : ObservablePointerTriggerBase, IPointerUpHandler
    {
        void IPointerUpHandler.OnPointerUp(PointerEventData eventData) => Raise(eventData);
        public IObservable<PointerEventData> OnPointerUpAsObservable() => Events;
    }

    public class ObservablePointerEnterTrigger : ObservablePointerTriggerBase, IPointerEnterHandler
    {
        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData) => Raise(eventData);
        public IObservable<PointerEventData> OnPointerEnterAsObservable() => Events;
    }

    public class ObservablePointerExitTrigger : ObservablePointerTriggerBase, IPointerExitHandler
    {
        void IPointerExitHandler.OnPointerExit(PointerEventData eventData) => Raise(eventData);
        public IObservable<PointerEventData> OnPointerExitAsObservable() => Events;
    }

    public static class ObservableTriggerExtensions
    {
        static T GetOrAdd<T>(GameObject gameObject) where T : Component
        {
            var trigger = gameObject.GetComponent<T>();
            return trigger != null ? trigger : gameObject.AddComponent<T>();
        }

        static bool Gone(Component component) => component == null || component.gameObject == null;

        public static IObservable<Unit> UpdateAsObservable(this Component component)
            => Gone(component) ? Observable.Empty<Unit>() : GetOrAdd<ObservableUpdateTrigger>(component.gameObject).UpdateAsObservable();

        public static IObservable<Unit> OnDisableAsObservable(this Component component)
            => Gone(component) ? Observable.Empty<Unit>() : GetOrAdd<ObservableEnableTrigger>(component.gameObject).OnDisableAsObservable();

        public static IObservable<PointerEventData> OnPointerClickAsObservable(this UIBehaviour component)
            => Gone(component) ? Observable.Empty<PointerEventData>() : GetOrAdd<ObservablePointerClickTrigger>(component.gameObject).OnPointerClickAsObservable();

        public static IObservable<PointerEventData> OnPointerDownAsObservable(this UIBehaviour component)
            => Gone(component) ? Observable.Empty<PointerEventData>() : GetOrAdd<ObservablePointerDownTrigger>(component.gameObject).OnPointerDownAsObservable();

        public static IObservable<PointerEventData> OnPointerUpAsObservable(this UIBehaviour component)
            => Gone(component) ? Observable.Empty<PointerEventData>() : GetOrAdd<ObservablePointerUpTrigger>(component.gameObject).OnPointerUpAsObservable();

        public static IObservable<PointerEventData> OnPointerEnterAsObservable(this UIBehaviour component)
            => Gone(component) ? Observable.Empty<PointerEventData>() : GetOrAdd<ObservablePointerEnterTrigger>(component.gameObject).OnPointerEnterAsObservable();

        public static IObservable<PointerEventData> OnPointerExitAsObservable(this UIBehaviour component)
            => Gone(component) ? Observable.Empty<PointerEventData>() : GetOrAdd<ObservablePointerExitTrigger>(component.gameObject).OnPointerExitAsObservable();
    }
}

namespace UniRx
{
    public static class UnityUIComponentExtensions
    {
        // Sends the slider's value at subscribe time, then each onValueChanged.
        public static IObservable<float> OnValueChangedAsObservable(this Slider slider) => Observable.Create<float>(o =>
        {
            o.OnNext(slider.value);
            UnityAction<float> listener = o.OnNext;
            slider.onValueChanged.AddListener(listener);
            return Disposable.Create(() => slider.onValueChanged.RemoveListener(listener));
        });
    }
}
