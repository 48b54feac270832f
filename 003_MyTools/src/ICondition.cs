/*
 * Exposes a check bound to a GameObject as a UniRx stream of Unit signals.
 */
using System;
using UniRx;
using UnityEngine;

public interface ICondition
{
    IObservable<Unit> BiginCheck(GameObject bindObject);
}
