/*
 * Closes the backlog on the custom UI manager when its click area reports a click through
 * IPointerClickArea.
 */
using UnityEngine;
using ReactiveUI;
using UnityEngine.EventSystems;
using UniRx;

namespace UtageIntegration
{
    public class BackLogCloser : MonoBehaviour, IPointerClickArea
    {
        [SerializeField]
        private CustomUguiManager _uiManager;

        public void OnClickArea() => _uiManager.CloseBackLog();
    }
}
