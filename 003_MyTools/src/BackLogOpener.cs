/*
 * Forwards each OnClickArea call to the UI manager's OpenBackLog.
 */
using ReactiveUI;
using UnityEngine;
using UtageIntegration;

public class BackLogOpener : MonoBehaviour, IPointerClickArea
{
    [SerializeField] CustomUguiManager _uiManager;

    public void OnClickArea()
    {
        _uiManager.OpenBackLog();
    }
}
