/*
 * Starts MasterAudio's BGM playlist at the clip named by the _bgm enum value, one frame after
 * Start, unless _playOnAwake is off.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using MyTools.Option;
using UniRx;
using UnityEngine;

public class BGMPlayer : MonoBehaviour
{
    [SerializeField] BGM _bgm;

    [SerializeField] bool _playOnAwake = true;

    IEnumerator Start()
    {
        yield return null;
        if (_playOnAwake) PlayBGM();
    }

    public void PlayBGM()
    {
      MasterAudio.StartPlaylist(PLAYLIST.BGM,PLAYLIST.BGM, _bgm.ToString());
    }
}
