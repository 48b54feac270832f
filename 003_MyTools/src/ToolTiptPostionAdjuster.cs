/*
 * Places a tooltip next to the mouse: the pointer is turned into a point in the reference canvas's
 * local space, then an offset chosen by _movablePostion is added. FourArea pushes the tooltip
 * toward screen centre on both axes, SetTop does so only horizontally and always goes up, and the
 * two fixed modes always go up-right or up-left.
 */
using UnityEngine;

public class ToolTiptPostionAdjuster : MonoBehaviour, IPositionAdjuster
{
    [SerializeField] private float offsetX = 50;
    [SerializeField] private float offsetY = 50;
    private Canvas _referenceCanvas;
    [SerializeField] private bool checkLR;

    [SerializeField] private MovablePostion _movablePostion;

    enum MovablePostion
    {
        FourArea,
        OnlyRightTop,
        OnlyLeftTop,
        SetTop,
    }

    public void PositionSet(Canvas referenceCanvas)
    {
        _referenceCanvas = referenceCanvas;

        // pos is the mouse position in the reference canvas's local space, computed through the
        // canvas's world camera.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_referenceCanvas.GetComponent<RectTransform>(), Input.mousePosition, _referenceCanvas.worldCamera, out Vector2 pos);

        var rect = GetComponent<RectTransform>();

        switch (_movablePostion)
        {
            case MovablePostion.FourArea:
                rect.anchoredPosition = pos + Set();
                break;

            case MovablePostion.OnlyRightTop:
                rect.anchoredPosition = pos + SetRightTop();
                break;

            case MovablePostion.OnlyLeftTop:
                rect.anchoredPosition = pos + SetLeftTop();

                break;

            case MovablePostion.SetTop:
                rect.anchoredPosition = pos + SetTop();

                break;
        }
    }

    private Vector2 Set()
    {
        // x and y are the pointer's fraction of the screen, from 0 to 1; for example, the mouse at
        // (1500, 300) on 1920x1080 gives x 0.78 and y 0.28, so the offset is (-50, +50) with the
        // default offsets, which is left and up.
        var x = Input.mousePosition.x / Screen.width;
        var y = Input.mousePosition.y / Screen.height;

        Vector2 HV = Vector2.zero;

        if (x >= 0.5f)
        {
            HV += new Vector2(-offsetX, 0f);
        }
        else if (x < 0.5f)
        {
            HV += new Vector2(offsetX, 0f);
        }

        if (y >= 0.5f)
        {
            HV += new Vector2(0, -offsetY);
        }
        else if (y < 0.5f)
        {
            HV += new Vector2(0, offsetY);
        }

        return HV;
    }

    private Vector2 SetRightTop()
    {
        return new Vector2(offsetX, offsetY);
    }

    private Vector2 SetLeftTop()
    {
        return new Vector2(-offsetX, offsetY);
    }

    private Vector2 SetTop()
    {
        // Uses the same horizontal rule as Set, but the vertical offset is always +offsetY, so the
        // tooltip sits above the pointer.
        var x = Input.mousePosition.x / Screen.width;

        Vector2 HV = Vector2.zero;

        if (x >= 0.5f)
        {
            HV += new Vector2(-offsetX, 0f);
        }
        else if (x < 0.5f)
        {
            HV += new Vector2(offsetX, 0f);
        }

        HV += new Vector2(0, offsetY);

        return HV;
    }
}
