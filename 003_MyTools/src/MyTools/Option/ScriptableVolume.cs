namespace MyTools.Option
{
    using UnityEngine;
    using UnityEngine.UI;
    using DarkTonic.MasterAudio;
    using UniRx;

    public class ScriptableVolumeSetter : MonoBehaviour
    {
        [SerializeField] private VolumeSO MasterVolume;
        [SerializeField] private VolumeSO BGMVolume;
        [SerializeField] private VolumeSO[] OtherVolumes = new VolumeSO[2];

        void Start()
        {
            // Each asset is passed twice because it serves as both the slider value source and the
            // mute state.
            SubscribeMasterSO(MasterVolume, MasterVolume);
            SubscribeBGMSO(BGMVolume, BGMVolume);
            // BGMVolume is also routed to a bus by its Name, in addition to the playlist volume.
            SubscribeOtherSO(BGMVolume,BGMVolume);
            foreach(var others in OtherVolumes){
                SubscribeOtherSO(others,others);
            }
        }


        void SubscribeMasterSO(ISliderAdapter ivalue, IVolueme volume)
        {
            // 音量を変化
            ivalue.Adapter.Subscribe(x => {
                // Slider values run from 0 to 100, and multiplying by 0.01 gives 0 to 1. A value
                // of 75 becomes 0.75.
                AudioListener.volume = x * 0.01f;
            });
            
            // ミュートさせる
            volume.IsMute.Subscribe(isMute => AudioListener.pause = isMute);
        }

        void SubscribeBGMSO(ISliderAdapter ivalue, IVolueme volume)
        {
            // 音量を変化
            ivalue.Adapter.Subscribe(x => {
                MasterAudio.PlaylistMasterVolume = x * 0.01f;
            });
            // ミュートさせる
            volume.IsMute.Subscribe(isMute => {
                if(isMute)MasterAudio.MuteAllPlaylists();
                else MasterAudio.UnmuteAllPlaylists();
            });
        }
        void SubscribeOtherSO(ISliderAdapter ivalue, IVolueme volume)
        {
            // 音量を変化
            ivalue.Adapter.Subscribe(x => {
                // The asset's Name must match a Master Audio bus name.
                MasterAudio.SetBusVolumeByName(volume.Name,x * 0.01f);
            });
            // ミュートさせる
            volume.IsMute.Subscribe(isMute => {
                if(isMute)MasterAudio.MuteBus(volume.Name);
                else MasterAudio.UnmuteBus(volume.Name,true);
            });
        }
    }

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
            // The range is set before the value so the value is not clamped to the old range.
            _slider.maxValue = Volume.GetMaxValue();
            _slider.minValue = Volume.GetMinValue();
                
            // スライダーの現在の位置を反映させる
            _slider.value = Volume.GetValue();

            // 値を変化させるたびに、スクリプタブルオブジェクトの値も変化する
            Volume.Adapter.Subscribe(x => _slider.value = x).AddTo(this);
            // The slider uses whole numbers, so rounding only removes float noise.
            _slider.OnValueChangedAsObservable().Subscribe(sliderValue => Volume.SetValue(Mathf.RoundToInt(sliderValue))).AddTo(this);
            
        }


    }



}
