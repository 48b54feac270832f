/*
 * Routes pointer and interactable events from a UIBehaviourComponent to the components on a
 * button. RxInterfacesGatherer takes a one-time snapshot of the components on one GameObject that
 * implement each pointer interface. RxSubscriber filters the UI's event streams and calls every
 * gathered component for each event that passes. SelectionMethods sits on the output side: it
 * subscribes to a UISelectionState stream and fans each state out to ICustomButtonCompont parts
 * found on the object and its children. All subscriptions are attached to the UI component with
 * AddTo, so they end with it.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ReactiveUI
{
    /// <summary>
    /// エリア、カーソル、ボタン押下、ハイブリッドの各イベントをまとめるクラス
    /// </summary>
    public class RxInterfacesGatherer
    {
        GameObject _obj = null;

        public IPointerClickArea[]     cli;
        public IEnterExitUIArea[]      enex;
        public IPointerDownUPUIArea[]  doup;
        public IInteractiveComponent[] inde;

        public RxInterfacesGatherer(GameObject obj)
        {
            this._obj = obj;

            // GetComponents searches only this GameObject, not its children, and only at
            // construction, so components added later are never notified. A component implementing
            // several interfaces, such as UISelectionState, appears in each matching array.
            cli  = _obj.GetComponents<IPointerClickArea>();
            enex = _obj.GetComponents<IEnterExitUIArea>();
            doup = _obj.GetComponents<IPointerDownUPUIArea>();
            inde = _obj.GetComponents<IInteractiveComponent>();
        }
    }

    /// <summary>
    /// 選択状態の変化を子のカスタムコンポーネントへ通知するクラス
    /// </summary>
    public class SelectionMethods
    {
        ICustomButtonCompont[] customs = null;

        public virtual void Initialize(GameObject gameObject, UIBehaviourComponent _UI, UISelectionState state)
        {
            // Unlike the gatherer, this search covers children as well as the object itself; the
            // list found here is fixed from then on.
            customs = gameObject.GetComponentsInChildren<ICustomButtonCompont>();

            foreach(var custom in customs)
            {
                custom.Initialize();
            }

            // The subject is a BehaviorSubject, so this subscription fires at once with the
            // current state (Normal for a fresh one), right after every custom part has been
            // initialized.
            state.Subject.Subscribe(x =>
            {
                OnStateChanged(x);
            }).AddTo(_UI);
        }

        private void OnStateChanged(UISelectionState.SelectionState state)
        {
            // Two passes: every part receives the generic OnStateChanged before any part receives
            // the state-specific call.
            foreach(var custom in customs)
            {
                custom.OnStateChanged();
            }

            foreach(var custom in customs)
            {
                // Each state maps to exactly one method; for example Pressed calls OnPress on each
                // part in array order.
                switch(state)
                {
                    case UISelectionState.SelectionState.Normal: 
                        custom.OnNormalBack(); 
                        break;
                    case UISelectionState.SelectionState.Highlighted: 
                        custom.OnHighlighted(); 
                        break;
                    case UISelectionState.SelectionState.Pressed: 
                        custom.OnPress();
                        break;
                    case UISelectionState.SelectionState.NotInteractive:
                        custom.OnDisableEvent();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// ボタンのイベントの読み込み先
    /// UniRxによってEvent Systemの処理を拡張するクラス
    /// </summary>
    public class RxSubscriber
    {
        public void SubscribeClick(IObservable<PointerEventData> observable, UIBehaviourComponent UI, RxInterfacesGatherer _gatherer)
        {
                // Click and Down pass only for the left button while the UI is interactable, so a
                // right click is dropped here.
                observable.Where(x => UI.Interactable.Value == true && x.button == PointerEventData.InputButton.Left)
                            .Subscribe(
                                _ =>
                                {
                                    foreach(IPointerClickArea cli in _gatherer.cli)
                                    {
                                        cli.OnClickArea();
                                    }
                                }
                            ).AddTo(UI);
        }

        public void SubscribeDown(IObservable<PointerEventData> observable, UIBehaviourComponent UI, RxInterfacesGatherer _gatherer)
        {
                observable.Where(x => UI.Interactable.Value == true && x.button == PointerEventData.InputButton.Left)
                            .Subscribe(
                                _ =>
                                {
                                    foreach(IPointerDownUPUIArea doup in _gatherer.doup)
                                    {
                                        doup.PointerDownArea();
                                    }
                                }
                            ).AddTo(UI);
        }

        public void SubscribeUp(IObservable<PointerEventData> observable, UIBehaviourComponent UI, RxInterfacesGatherer _gatherer)
        {
                // Up has no button filter, so releasing any button while interactable calls
                // PointerUPArea; after a right-button press this only clears a press flag that was
                // never set.
                observable.Where(x => UI.Interactable.Value == true).Subscribe(
                                _ =>
                                {
                                    foreach(IPointerDownUPUIArea doup in _gatherer.doup)
                                    {
                                        doup.PointerUPArea();
                                    }
                                }
                            ).AddTo(UI);
        }

        public void SubscribeEnter(IObservable<PointerEventData> observable, UIBehaviourComponent UI, RxInterfacesGatherer _gatherer)
        {
                // Enter and Exit, like Up, check only interactability and accept any button.
                observable.Where(x => UI.Interactable.Value == true).Subscribe(
                                _ =>
                                {
                                    foreach(IEnterExitUIArea enex in _gatherer.enex)
                                    {
                                        enex.OnEnterArea();
                                    }
                                }
                            ).AddTo(UI);
        }

        public void SubscribeExit(IObservable<PointerEventData> observable, UIBehaviourComponent UI, RxInterfacesGatherer _gatherer)
        {
                observable.Where(x => UI.Interactable.Value == true).Subscribe(
                                _ =>
                                {
                                    foreach(IEnterExitUIArea enex in _gatherer.enex)
                                    {
                                        enex.OnExitArea();
                                    }
                                }
                            ).AddTo(UI);
        }

        public void SubscribeInteractable(IObservable<bool> observable, UIBehaviourComponent UI, RxInterfacesGatherer _gatherer)
        {
            // No filter: both true and false are forwarded, and every value, including the initial
            // one sent on subscribe, picks OnInteractable or OnDetached for each component.
            observable.Subscribe(
                            isInteractable =>
                            {
                                foreach(IInteractiveComponent inde in _gatherer.inde)
                                {
                                    if(isInteractable)
                                    {
                                        inde.OnInteractable();
                                    }
                                    else
                                    {
                                        inde.OnDetached();
                                    }
                                }
                            }
                        ).AddTo(UI);
        }
    }
}
