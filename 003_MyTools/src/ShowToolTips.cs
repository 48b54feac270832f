/*
 * Base tooltip trigger: on pointer enter it refreshes the text, then creates the tooltip the first
 * time and fades the existing one in afterwards; on exit it fades out only once one exists.
 */
using ReactiveUI;
using UnityEngine;

public class ShowToolTips : MonoBehaviour, IEnterExitUIArea
{
    [SerializeField] protected GameObject _prefab;
    [SerializeField] protected Canvas _reference;
    [SerializeField] protected Transform root;

    protected ToolTipManager _manager = new();
    protected GameObject _chache;

    public virtual void SetText()
    {
    }

    public virtual void Instance()
    {
    }

    public virtual void OnEnterArea()
    {
        SetText();

        if (_chache == null)
        {
            Instance();
        }
        else
        {
            _manager.FadeIn();
        }
    }

    public virtual void OnExitArea()
    {
        if (_chache != null)
            _manager.FadeOut();
    }
}
