/*
 * Invokes the onClick UnityEvent set in the Inspector whenever this click area reports a click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ReactiveUI;
using UniRx;
using Cysharp.Threading.Tasks;

public class RegisterUnityEvents : MonoBehaviour , IPointerClickArea
{
    [SerializeField] UnityEvent onClick;

    public void OnClickArea()
    {
        onClick.Invoke();
    }
}
