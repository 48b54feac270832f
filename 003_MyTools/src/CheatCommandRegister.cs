/*
 * Fires a CheatCommand's UnityEvent when its key goes down while _debugKey is held, for example F1
 * pressed with the debug key kept down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using UnityEngine.Events;
using ReactiveUI;
using Cysharp.Threading.Tasks;

[Serializable]
public class CheatCommand
{
    [SerializeField] KeyCode _keyCode;
    [SerializeField] UnityEvent _event = new UnityEvent();
    public KeyCode KeyCode => _keyCode;
    public UnityEvent Event => _event;
}

public class CheatCommandRegister : MonoBehaviour 
{
    [SerializeField] List<CheatCommand> Commands = new(0);

    [SerializeField] KeyCode _debugKey;

    void Awake()
    {
        // Awake makes one per-frame subscription for each entry, so entries added to Commands
        // later are never watched.
        Commands.ForEach(x =>
        {
            this.UpdateAsObservable()
                //条件をキーボード入力に設定
                .Where(_ => Input.GetKey(_debugKey) && Input.GetKeyDown(x.KeyCode))
                //引数「_」は使いません、と言う意味です
                .Subscribe(_ =>
                {
                    x.Event.Invoke();
                })
                //このオブジェクトと破棄時に一緒に消える様に
                .AddTo(this);
        });
    }
}
