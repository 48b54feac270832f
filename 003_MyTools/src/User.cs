/*
 * Starts a check of the configured condition and invokes _onComplete when its stream completes.
 * Each call to Set ends the previous check and destroys its holder object.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UtageIntegration;

public class User : MonoBehaviour
{
    [SubclassSelector,SerializeReference] ICondition command;

    [SerializeField] UnityEvent _onComplete;
    IDisposable _disposable ;
    GameObject obj;

    public void Set()
    {
        _disposable?.Dispose();
        if(obj != null)Destroy(obj.gameObject);

        // The condition receives a fresh GameObject to tie its subscriptions to, so destroying
        // that object ends them.
        obj = new GameObject();
        var stream = command.BiginCheck(obj);
        _disposable = stream.Subscribe(x => {}, ()=>_onComplete.Invoke()).AddTo(this);
    }

}
