/*
 * Connects volume ScriptableObjects to audio output. Start routes the master object to the
 * AudioListener volume and pause state, and routes the BGM object to the MasterAudio playlist
 * volume and mute. The BGM object and each OtherVolumes entry also drive a MasterAudio bus through
 * their Name. Every subscription is bound to this component with AddTo, so all of them end when it
 * is destroyed.
 */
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
            // The same VolumeSO is passed twice because it serves as both the slider source and
            // the mute source.
            SubscribeMasterSO(MasterVolume, MasterVolume);
            SubscribeBGMSO(BGMVolume, BGMVolume);
            // BGMVolume also goes through the bus path, so its Name is used as a bus name as well
            // as driving playlists.
            SubscribeOtherSO(BGMVolume,BGMVolume);
            foreach(var others in OtherVolumes){
                SubscribeOtherSO(others,others);
            }
        }


        void SubscribeMasterSO(ISliderAdapter ivalue, IVolueme volume)
        {
            // 音量を変化
            ivalue.Adapter.Subscribe(x => {
                // Slider values on a 0 to 100 scale become 0 to 1; for example, 75 gives 0.75.
                AudioListener.volume = x * 0.01f;
            }).AddTo(this);
            
            // ミュートさせる
            volume.IsMute.Subscribe(isMute => AudioListener.pause = isMute).AddTo(this);
        }

        void SubscribeBGMSO(ISliderAdapter ivalue, IVolueme volume)
        {
            // 音量を変化
            ivalue.Adapter.Subscribe(x => {
                MasterAudio.PlaylistMasterVolume = x * 0.01f;
            }).AddTo(this);
            // ミュートさせる
            volume.IsMute.Subscribe(isMute => {
                if(isMute)MasterAudio.MuteAllPlaylists();
                else MasterAudio.UnmuteAllPlaylists();
            }).AddTo(this);
        }
        void SubscribeOtherSO(ISliderAdapter ivalue, IVolueme volume)
        {
            // 音量を変化
            ivalue.Adapter.Subscribe(x => {
                // Example: a value of 40 sets the bus whose name equals volume.Name to 0.4.
                MasterAudio.SetBusVolumeByName(volume.Name,x * 0.01f);
            }).AddTo(this);
            // ミュートさせる
            volume.IsMute.Subscribe(isMute => {
                if(isMute)MasterAudio.MuteBus(volume.Name);
                else MasterAudio.UnmuteBus(volume.Name,true);
            }).AddTo(this);
        }
    }
}
