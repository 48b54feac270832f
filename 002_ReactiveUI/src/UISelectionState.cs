/*
 * Turns hover, press and interactable events into a single SelectionState stream. Each event
 * handler updates one or more flags and calls CheckState, which publishes the state those flags
 * imply. The BehaviorSubject starts at Normal and replays the latest value to new subscribers.
 */
using System;
using UnityEngine;
using UniRx;


namespace ReactiveUI
{
    /// <summary>
    /// `ボタン本体`にアタッチして使う
    /// 
    /// ・`UIBehaviourComponent`の登録が必要です
    /// 
    /// カーソルの上に乗っているかや、ボタンを押しているか、動作可能かを監視する
    /// </summary>
    public class UISelectionState : MonoBehaviour, IPointerClickArea, IEnterExitUIArea, IPointerDownUPUIArea, IInteractiveComponent
    {
        public enum SelectionState
        {
            Normal,
            Highlighted,
            Pressed,

            NotInteractive
        }

        private bool _isInArea      = false;
        private bool _isPressing    = false;
        private bool _isInteractable = true;

        private BehaviorSubject<SelectionState> _subject = new BehaviorSubject<SelectionState>(SelectionState.Normal);

        public IObservable<SelectionState> Subject => _subject;

        /// <summary>
        /// Keeps the interactable flag, so a non-interactable button still reports NotInteractive
        /// after a reset.
        /// </summary>
        public void ResetState()
        {
            _isInArea = false;
            _isPressing = false;
            CheckState();
        }

        public void OnClickArea()
        {
        }

        public void OnEnterArea()
        {
            _isInArea = true;
 
            CheckState();
        }

        public void OnExitArea()
        {
            _isInArea = false;

            CheckState();
        }

        public void PointerDownArea()
        {
            _isPressing = true;

            CheckState();
        }

        public void PointerUPArea()
        {
            _isPressing = false;

            CheckState();
        }

        public void OnInteractable()
        {
            _isInteractable = true;

            CheckState();
        }

        /// <summary>
        /// Clearing hover and press means that, once made interactable again, the button reports
        /// Normal until the pointer enters again.
        /// </summary>
        public void OnDetached()
        {
            _isInteractable = false;
            _isInArea       = false;
            _isPressing     = false;

            CheckState();
        }

        /// <summary>
        /// Priority is NotInteractive, then Pressed, then Highlighted, then Normal. The three inner
        /// tests exclude each other, so each call emits exactly one value, even one equal to the
        /// last. Trace: enter gives Highlighted, down gives Pressed, leaving while pressed stays
        /// Pressed because area is ignored while pressing, and release outside gives Normal.
        /// </summary>
        private void CheckState()
        {
            if(_isInteractable == false)
            {
                _subject.OnNext(SelectionState.NotInteractive);
            }
            else
            {
                if(_isPressing == true)
                {
                    _subject.OnNext(SelectionState.Pressed);
                }

                if(_isInArea == true && _isPressing == false)
                {
                    _subject.OnNext(SelectionState.Highlighted);
                }

                if(_isInArea == false && _isPressing == false)
                {
                    _subject.OnNext(SelectionState.Normal);
                }
            }
        }
    }
}
