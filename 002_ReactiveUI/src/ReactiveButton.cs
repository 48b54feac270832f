/*
 * Drives a button built from a UIBehaviourComponent. On Start (when _isAuto is set) or on an
 * explicit Initialize call, it adds a UISelectionState to its own GameObject and hands that state
 * to SelectionMethods, so child ICustomButtonCompont parts follow state changes. It then gathers
 * the interface components on the object and has RxSubscriber forward the UI's pointer and
 * interactable streams to them. Because UISelectionState is added before the gatherer runs, it is
 * gathered too and receives those events, which is what feeds the state stream. Disabling the
 * object resets the hover and press flags, and editor validation passes a child named Target of
 * the UI to each IAddTarget component.
 */
using System;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ReactiveUI
{
    /// <summary>
    /// 状態の各コンポーネントを監視するインターフェース
    /// </summary>
    public interface ICustomButtonCompont
    {
        void Initialize();
        void OnStateChanged();
        void OnNormalBack();
        void OnHighlighted();
        void OnPress();
        void OnDisableEvent();
    }

    ///
    /// Pointerに反応するインターフェースです。
    /// 各コンポーネントにこいつを継承させれば自動でスクリプトから呼び出してくれます
    /// コンポーネントを追加したのに反応しない場合は、`ボタン本体`にアタッチしてください
    ///

    /// <summary>
    /// ボタン領域をクリックした際に反応するインターフェースです
    /// </summary>
    public interface IPointerClickArea
    {
        void OnClickArea();
    }

    /// <summary>
    /// ボタンにPointerを置いた際に反応するインターフェースです
    /// </summary>
    public interface IEnterExitUIArea
    {
        void OnEnterArea();
        void OnExitArea();
    }
    /// <summary>
    /// ボタンを押した際に反応するインターフェースです
    /// </summary>
    public interface IPointerDownUPUIArea
    {
        void PointerDownArea();
        void PointerUPArea();
    }
    /// <summary>
    /// ボタンがInteractableである際に反応するインターフェースです
    /// </summary>
    public interface IInteractiveComponent
    {
        void OnInteractable();
        void OnDetached();
    }

    /// <summary>
    /// ターゲットを追加するよインターフェース（Outlineくんのために作った）
    /// </summary>
    public interface IAddTarget
    {
        void AddTarget(GameObject target);
    }

    /// <summary>
    /// `ボタン本体`にアタッチする
    /// ボタンの主幹部分
    /// 
    /// `IPointerClickArea` `IEnterExitUIArea` `IPointerDownUPUIArea` `IInteractiveComponent`
    /// のインターフェースが継承してあるスクリプトをアタッチしてあげれば
    /// 補助コンポーネントも連動して働きます
    /// </summary>
    public class ReactiveButton : MonoBehaviour
    {
        /// <summary>
        /// When true, Start runs Initialize automatically; when false, the caller must assign the
        /// UI and call Initialize itself.
        /// </summary>
        [SerializeField]
        bool _isAuto = true;

        /// <summary>
        /// Must be set, here or through SetUI, before Initialize, since every pointer stream is
        /// read from it and the subscriptions are tied to its lifetime.
        /// </summary>
        [SerializeField]
        private UIBehaviourComponent _UI = null;

        // `ReactiveButton.Subscribe()`にてSubscribe登録するまで更新されないことに注意
        private UISelectionState _UISelectState = null;

        // getter setter

        // getterは`ボタン本体`のUniRx Observable
        public UIBehaviourComponent GetUIBehaviourComponent() => _UI;

        // subscriberはボタンに登録するサブスクライバー
        private RxInterfacesGatherer _gatherer = null;
        private RxSubscriber _subscriber = null;
        private SelectionMethods _methods = null;

        // 必要ないと考えているインスペクタ
        [SerializeField]
        bool Validation = false;

        protected virtual void Start()
        {
            if(_isAuto)
            {
                Initialize();
            }
        }

        /// <summary>
        /// ボタンの初期化を行う関数
        /// 初期化の前にコンポーネントがインスペクタから追加されている事を確認してください
        /// </summary>
        public void Initialize()
        {

            // 自分のイベントコンポーネントをいっぱい取得する
            _UISelectState   = gameObject.AddComponent<UISelectionState>();
            // Each Initialize call adds another UISelectionState and builds another full set of
            // subscriptions.
            _methods = new SelectionMethods();
            _methods.Initialize(gameObject, _UI, _UISelectState);

            // Order matters: the state component must already exist when the gatherer calls
            // GetComponents, or it would be missed and would never receive pointer events.
            _gatherer   = new RxInterfacesGatherer(gameObject);
            _subscriber = new RxSubscriber();

            Subscribe();

            // 非アクティブになったらすべてを初期化する
            this.OnDisableAsObservable().Subscribe(x => 
            {
                // Clears hover and press, so a button disabled mid-press does not come back
                // showing Pressed.
                _UISelectState.ResetState();
            }).AddTo(this);
        }

        private void OnValidate()
        {
            if(_UI == null)
            {
                return; 
            }

            var targets = gameObject.GetComponents<IAddTarget>();

            foreach(var x in targets)
            {
                // Find returns null when the UI has no direct child named Target, and the ?. then
                // passes null to AddTarget.
                x.AddTarget(_UI.transform.Find("Target")?.gameObject);
            }
        }

        /// <summary>
        /// 独自コンポーネントのサブスクライバー
        /// 独自コンポーネント一覧
        /// Click, Down, Up, Enter, Exit, Interactable
        /// </summary>
        public void Subscribe()
        {
            _subscriber.SubscribeClick(   Click,    _UI, _gatherer);
            _subscriber.SubscribeDown(    Down,     _UI, _gatherer);
            _subscriber.SubscribeUp(      Up,       _UI, _gatherer);
            _subscriber.SubscribeEnter(   Enter,    _UI, _gatherer);
            _subscriber.SubscribeExit(    Exit,     _UI, _gatherer);
            // The interactable stream comes from a ReactiveProperty, which sends its current value
            // on subscribe, so gathered components get an immediate OnInteractable or OnDetached
            // call here.
            _subscriber.SubscribeInteractable(Interactable, _UI, _gatherer);
        }



        // getter
        public IObservable<UISelectionState.SelectionState> UIState => _UISelectState.Subject;

        public IObservable<PointerEventData> Click => _UI.OnPointerClickAsObservable();
        public IObservable<PointerEventData> Down  => _UI.OnPointerDownAsObservable();
        public IObservable<PointerEventData> Up    => _UI.OnPointerUpAsObservable();
        public IObservable<PointerEventData> Enter => _UI.OnPointerEnterAsObservable();
        public IObservable<PointerEventData> Exit  => _UI.OnPointerExitAsObservable();
        public IObservable<bool> Interactable => _UI.Interactable.AsObservable();

        /// <summary>
        /// Replaces the reference only; subscriptions made by an earlier Initialize stay attached
        /// to the old component.
        /// </summary>
        public void SetUI(UIBehaviourComponent ui) 
        {
            this._UI = ui;
        }
    }
}
