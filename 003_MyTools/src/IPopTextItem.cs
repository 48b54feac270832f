/*
 * Describes a pop-up text item that can be placed, given text, moved, timed and then run.
 */
using UnityEngine;

public interface IPopTextItem
{
    GameObject Self { get; }
    float MoveY { get; set; }
    float Lifetime { get; set; }
    void AdjustPositon(Vector2 vector2);
    void SetText(string str);
    void Execute();
}
