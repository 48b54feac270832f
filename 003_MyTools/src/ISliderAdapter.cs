/*
 * Wraps a slider, exposing its value as a UniRx float stream along with setters and range bounds.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;

public interface ISliderAdapter
{
    IObservable<float> Adapter { get; }
    void SetValue(float value);
    float GetValue();
    float GetMaxValue();
    float GetMinValue();

}
