/*
 * Floating text item. Execute fades the canvas group in over 0.2 s, then moves the object by MoveY
 * relative to its current local Y over Lifetime with an out-circ ease. Finally it fades out and
 * destroys the GameObject. MoveY and Lifetime must be set before Execute;
 * ScriptablePopObject.Instance sets them.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class PopText : MonoBehaviour , IPopTextItem
{
    [SerializeField] CanvasGroup _canvasGroup;
    [SerializeField] TextMeshProUGUI _text;

    public GameObject Self => this.gameObject;
    public float MoveY { get; set; }
    public float Lifetime { get; set; }

    public async  void Execute()
    {
        _canvasGroup.alpha = 0f ;
        await _canvasGroup.DOFade(1f, 0.2f).WithCancel(this.gameObject);
        await this.transform.DOLocalMoveY(MoveY, Lifetime).SetEase(Ease.OutCirc).SetRelative().WithCancel(this.gameObject);
        await _canvasGroup.DOFade(0f, 0.2f).WithCancel(this.gameObject);
        Destroy(this.gameObject);
    }

    public void SetText(string str)
    {
        _text.text = str;
    }

    public void AdjustPositon(Vector2 offset)
    {
        // The Vector2 cast drops z, so local z becomes 0 after the offset is added.
        this.transform.localPosition = (Vector2)this.transform.localPosition + offset;
    }


}
