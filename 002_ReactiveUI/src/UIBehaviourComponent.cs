/*
 * Holds the button's interactable flag as a reactive property that others read through a read-only
 * view; it starts true and can be edited in the inspector.
 */
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ReactiveUI
{
    /// <summary>
    /// `ボタン本体`にアタッチして使う
    /// 
    /// ボタンの情報が詰め込まれたスクリプト
    /// </summary>
    public class UIBehaviourComponent : UIBehaviour
    {
        [SerializeField]
        private BoolReactiveProperty _interactable = new BoolReactiveProperty(true);

        public IReadOnlyReactiveProperty<bool> Interactable         => _interactable;

        public void SetInteractable(bool check)
        {
            // Setting the value it already holds emits nothing to subscribers, while
            // ReverseInteractable always changes the value and so always emits.
            _interactable.Value = check;
        }

        /// <summary>
        /// 動作不能と動作可能の切り替え
        /// </summary>
        public void ReverseInteractable()
        {
            _interactable.Value = !_interactable.Value;
        }
    }
}
