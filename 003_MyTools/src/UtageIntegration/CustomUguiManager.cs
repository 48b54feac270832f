/*
 * Extends AdvUguiManager with an animated wait cursor, item panel visibility, and backlog open and
 * close. Update sets the cursor state to Wait while the status is Default and a message window is
 * shown or a selection awaits input, and OnPointerDown sets it to Processing. Start reacts to
 * state changes: Wait starts a looping tween on the cursor, and Processing resets the cursor's
 * position and kills the tween. ChangeStatus hides the item CanvasGroup only for
 * HideMessageWindow.
 */
using UnityEngine;
using Utage;
using UniRx;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace UtageIntegration
{
    /// <summary>
    /// UtageのUI制御を、Utage側の標準UI制御から拡張する ( 再代入しない )
    /// </summary>
    public class CustomUguiManager : AdvUguiManager
    {
        private ReactiveProperty<CusrolState> rxUIState = new ReactiveProperty<CusrolState>();

        [SerializeField]
        private GameObject CursolObj;

        /// <summary>
        /// ItemのCanvasGroup
        /// </summary>
        [SerializeField]
        private CanvasGroup AddItemCanvasGroup;

        private Vector2 defaultLocalPostion;

        private Tween tw;

        void Start()
        {
            // Saved so that the Processing state can put the cursor back after the looping move.
            defaultLocalPostion = CursolObj.transform.localPosition;

            // Update sets Wait on every qualifying frame, but DistinctUntilChanged lets the tween
            // start only once per change.
            rxUIState
                .DistinctUntilChanged()
                .Subscribe(x =>
                {
                    switch (x)
                    {
                        case CusrolState.Wait:
                            // Moves the cursor to local x 20 over one second and loops forever,
                            // and SetLink ties the tween to the cursor object.
                            tw = CursolObj.transform.DOLocalMoveX(20, 1).SetLoops(-1).SetLink(CursolObj);
                            break;
                        case CusrolState.Processing:
                            CursolObj.transform.localPosition = defaultLocalPostion;
                            tw.Kill(true);
                            break;
                    }
                }).AddTo(this);
        }

        protected override void Update()
        {
            base.Update();
            if (Status == UiStatus.Default)
            {
                if (IsShowingMessageWindow || Engine.SelectionManager.IsWaitInput)
                {
                    rxUIState.Value = CusrolState.Wait;
                }
            }
        }

        /// <summary>
        /// 実装後のステータスが先に実施される
        /// </summary>
        /// <param name="newStatus"></param>
        protected override void ChangeStatus(UiStatus newStatus)
        {
            base.ChangeStatus(newStatus);
            if (newStatus == UiStatus.HideMessageWindow)
            {
                AddItemCanvasGroup.OFF(0);
            }
            else
            {
                AddItemCanvasGroup.ON(1);
            }
        }

        public override void OnPointerDown(BaseEventData data)
        {
            base.OnPointerDown(data);
            rxUIState.Value = CusrolState.Processing;
        }

        /// <summary>
        /// BackLog Open
        /// </summary>
        public void OpenBackLog()
        {
            // dotweenで防いでいるので、ここでガードしていない。常にOpen
            Status = UiStatus.Backlog;
        }

        /// <summary>
        /// UI Close
        /// </summary>
        public void CloseBackLog()
        {
            Status = UiStatus.Default;
        }

        private enum CusrolState
        {
            Wait,
            Processing
        }
    }
}
