/*
 * Keeps two item buttons in step with their counts, dimming each and disabling its clicks when its
 * count is zero or less.
 */
using UnityEngine;
using UniRx;

public class ItemCommand : MonoBehaviour
{
    [SerializeField] CanvasGroup buttonA;
    [SerializeField] CanvasGroup buttonB;
    [SerializeField] ScriptableInt ItemA;
    [SerializeField] ScriptableInt ItemB;

    void Start()
    {
        ItemA.RuntimeValue.Subscribe(x =>{
            OnOff(buttonA, x);
        })
        .AddTo(this);

        ItemB.RuntimeValue.Subscribe(x =>{
            OnOff(buttonB, x);
        })
        .AddTo(this);
    }
    void OnOff(CanvasGroup canvas, int count)
    {
        if(CheckLeftover(count))
        {
            canvas.alpha = 1;
            canvas.blocksRaycasts = true;
        }
        else
        {
            // At 0.3 alpha with raycast blocking off, the button shows as unavailable and cannot
            // be clicked.
            canvas.alpha = 0.3f;
            canvas.blocksRaycasts = false;
        }
    }
    bool CheckLeftover(int count) => (count > 0) ? true : false;
  
}
