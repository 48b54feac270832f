/*
 * Shares one Subject<bool> through an asset; OnNext pushes the flag to every subscriber.
 */
using UnityEngine;
using UniRx;

[CreateAssetMenu(menuName = "Scriptable/EventSubject")]
public class EventSubject : ScriptableObject
{
    public Subject<bool> Subject {get;} = new Subject<bool>();

    public void OnNext(bool flag)
    {
        Subject.OnNext(flag);
    }


}
