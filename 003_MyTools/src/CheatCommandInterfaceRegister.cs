/*
 * Runs the IButtonCommand chosen in the Inspector whenever KeyCode goes down. The key is checked
 * once per frame for as long as this object exists.
 */
using System;
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using UnityEngine.Events;
using ReactiveUI;
using Cysharp.Threading.Tasks;


public class CheatCommandInterfaceRegister : MonoBehaviour 
{
    [SerializeReference,SubclassSelector] public IButtonCommand buttonCommand;
    [SerializeField] KeyCode _keyCode;
    public KeyCode KeyCode { get => _keyCode; }

    void Awake()
    {
        this.UpdateAsObservable()
            //条件をキーボード入力に設定
            .Where(_ => Input.GetKeyDown(KeyCode))
            //引数「_」は使いません、と言う意味です
            .Subscribe(_ => 
            {
                buttonCommand.Execute();
            })
            //このオブジェクトと破棄時に一緒に消える様に
            .AddTo(this);
    }
}
