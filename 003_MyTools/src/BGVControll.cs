/*
 * Mutes the bus named by BGVbus while a watched MasterAudio sound group is playing, and otherwise
 * sets the bus to the voice volume setting scaled down from percent. Subscribe picks the watched
 * key. The bus is then rechecked on every volume change and every frame until Dispose runs or the
 * object is destroyed. The keys "XF" and "XT", which BattleManager's voice methods return, each
 * watch two groups.
 */
using System;
using DarkTonic.MasterAudio;
using MyTools.Option;
using UniRx;
using UniRx.Triggers;
using UnityEngine;

public class BGVControll : MonoBehaviour
{
    [SerializeField] VolumeSO VoiceVolume;
    [SerializeField] string BGVbus = "BGV";
    float currentVolume = 1.0f;

    [SerializeField] string Current = "";

    IDisposable update;
    IDisposable subscribe;

    /// <summary>
    /// Each call ends the previous pair of subscriptions first.
    /// </summary>
    public void Subscribe(string current)
    {
        Dispose();
        Current = current;

        // A setting of 80 becomes a bus volume of 0.8, and the bus is updated at once.
        subscribe = VoiceVolume.RuntimeValue.Subscribe(a =>
        {
            currentVolume = a * 0.01f;
            UpdateMethod();
        }).AddTo(this);

        // The bus is polled every frame because group playback can start or stop without any
        // change in volume.
        update = this.UpdateAsObservable().Subscribe(_ =>
        {
            UpdateMethod();
        }).AddTo(this);
      
    }

    public void Dispose()
    {
        update?.Dispose();
        subscribe?.Dispose();
    }

    /// <summary>
    /// Key "XF" watches groups "GF" and "HF", and "XT" watches "GT" and "HT". Any other key watches
    /// the group with that same name.
    /// </summary>
    void UpdateMethod()
    {
        if (Current == "XF")
        {
            if (MasterAudio.IsSoundGroupPlaying("GF") || MasterAudio.IsSoundGroupPlaying("HF"))
            {
                MasterAudio.SetBusVolumeByName(BGVbus, 0);
            }
            else
            {
                MasterAudio.SetBusVolumeByName(BGVbus, currentVolume);
            }
        }
        else if (Current == "XT")
        {
            if (MasterAudio.IsSoundGroupPlaying("GT") || MasterAudio.IsSoundGroupPlaying("HT"))
            {
                MasterAudio.SetBusVolumeByName(BGVbus, 0);
            }
            else
            {
                MasterAudio.SetBusVolumeByName(BGVbus, currentVolume);
            }
        }
        else
        {
            if (MasterAudio.IsSoundGroupPlaying(Current))
            {
                MasterAudio.SetBusVolumeByName(BGVbus, 0);
            }
            else
            {

                MasterAudio.SetBusVolumeByName(BGVbus, currentVolume);
            }
        }
    }

}
