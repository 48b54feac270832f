/*
 * When the shared EventSubject emits true, StopMusic calls MasterAudio.StartPlaylist with the BGM
 * names and "None". False values are ignored.
 */
using DarkTonic.MasterAudio;
using UniRx;
using UnityEngine;

public class OnTransitonBGM : MonoBehaviour
{
    [SerializeField] EventSubject _eventSubject;

    void Start()
    {
        _eventSubject.Subject.Subscribe(x =>
        {
            if (x) StopMusic();
        }).AddTo(this);
    }

    void StopMusic()
    {
        MasterAudio.StartPlaylist(PLAYLIST.BGM,PLAYLIST.BGM, "None");
    }
}
