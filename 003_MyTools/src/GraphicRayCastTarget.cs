/*
 * A Graphic that resets to a clear color, so it catches raycasts while drawing nothing visible.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasRenderer))]
public class GraphicRayCastTarget : Graphic
{
    void Reset()
    {
        color = Color.clear;
    }
}
