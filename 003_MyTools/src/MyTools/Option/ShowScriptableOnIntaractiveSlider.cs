/*
 * Binds a uGUI Slider both ways to an integer asset: Start copies the asset's range and current
 * value into a whole-number slider, then asset changes move the slider and slider moves write the
 * rounded value back, each subscription ending with this component.
 */
namespace MyTools.Option
{
    using UnityEngine;
    using UnityEngine.UI;
    using UniRx;

    public class ShowScriptableOnIntaractiveSlider : MonoBehaviour
    {
        [SerializeField] private ScriptableInt _volume;
        [SerializeField] private Slider _slider;

        // Start is called before the first frame update
        void Start()
        {
            SliderSet(_volume);
        }

        protected void SliderSet(ISliderAdapter Volume)
        {
            // スライダーの設定
            _slider.wholeNumbers = true;
            // The range is set before the value because Slider clamps its value to the current min
            // and max.
            _slider.maxValue = Volume.GetMaxValue();
            _slider.minValue = Volume.GetMinValue();
                
            // スライダーの現在の位置を反映させる
            _slider.value = Volume.GetValue();

            // 値を変化させるたびに、スクリプタブルオブジェクトの値も変化する
            Volume.Adapter.Subscribe(x => _slider.value = x).AddTo(this);
            _slider.OnValueChangedAsObservable().Subscribe(sliderValue => Volume.SetValue(Mathf.RoundToInt(sliderValue))).AddTo(this);
            
        }


    }
}
