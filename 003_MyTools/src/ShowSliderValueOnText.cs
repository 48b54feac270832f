/*
 * Shows a slider's value as text: every value change is formatted as prefix, value and suffix and
 * written to the label.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using UniRx;
using System;

public class ShowSliderValueOnText : MonoBehaviour
{

    [SerializeField] string _preffix = "";
    [SerializeField] string _suffix = "";


    [SerializeField] Slider _slider;
    [SerializeField] TextMeshProUGUI _textMesh;

    void Start()
    {
        _slider.OnValueChangedAsObservable()
                .Select(a => Convert(a))
                .Subscribe(x => Display(x))
                .AddTo(this);
    }

    void Display(string str)
    {
        _textMesh.text = str;
    }

    private string Convert(float value)
    {
        // The float uses default formatting, so prefix "x" and value 0.5 give "x0.5".
        return $"{_preffix}{value}{_suffix}";
    }
}
