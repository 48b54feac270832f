/*
 * Takes the Canvas that an implementer uses as the reference for setting its position.
 */
using UnityEngine;

//テキストを表示させるときにその座標を補正するために使用する。
public interface IPositionAdjuster
{
    void PositionSet(Canvas referenceCanvas);
}
