/*
 * Holds one target component. AddTarget fills it from the given object's children only when none
 * was assigned in the inspector.
 */
using UnityEngine;
using ReactiveUI;

public class BaseForButton<T> : MonoBehaviour, IAddTarget
{
    [SerializeField] protected T _target;

    public virtual void AddTarget(GameObject target)
    {
        if (_target != null || target == null)
            return;

        _target = target.GetComponentInChildren<T>();
    }
}
