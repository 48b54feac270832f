// Stand-in for Master Audio's sound group, variation, bus and play result objects (DarkTonic.MasterAudio):
// plain state read and changed by the MasterAudio mixer stand-in; no audio.
using System;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class SoundGroupVariation
    {
        public string name;      // also the clip's name
        public float length;     // seconds of frame time the clip plays (at pitch 1)
        public float pitch = 1f;
        public override string ToString() => name;
    }

    public class GroupBus
    {
        public string busName;
        public float volume = 1f;
        public bool isMuted;
    }

    public class MasterAudioGroup
    {
        public string name;
        public string busName;
        public readonly System.Collections.Generic.List<SoundGroupVariation> variations = new System.Collections.Generic.List<SoundGroupVariation>();
        public float groupMasterVolume = 1f;
        public bool isMuted, isPaused, isSoloed;
        internal VolumeFade fade;

        // What a listener gets from this group: 0 when muted, its bus muted, or another group is soloed.
        public float audibleVolume
        {
            get
            {
                var bus = MasterAudio.GrabBusByName(busName);
                if (isMuted || (bus != null && bus.isMuted) || (!isSoloed && MasterAudio.AnyGroupSoloed)) return 0f;
                return groupMasterVolume * (bus != null ? bus.volume : 1f) * MasterAudio.MasterVolumeLevel;
            }
        }
        public override string ToString() => name;
    }

    // One play of a variation: waits its delay, then plays for the variation's length (scaled by pitch).
    public class PlaySoundResult
    {
        public SoundGroupVariation ActingVariation;
        public bool SoundPlayed;
        public MasterAudioGroup group;
        public Transform transform;
        public float volumePercentage, pitch, delayRemaining, time;
        public bool isFinished, followsTransform;
        public string clip => ActingVariation.name;
        public bool IsPlaying => !isFinished && delayRemaining <= 0f;
        public float EffectiveVolume => IsPlaying && !MasterAudio.IsMixerPaused && !group.isPaused ? volumePercentage * group.audibleVolume : 0f;
    }

    internal class VolumeFade
    {
        public float from, to, duration, elapsed;
        public Action onDone;
        public float Step(float dt) { elapsed += dt; return duration <= 0f || elapsed >= duration ? to : Mathf.Lerp(from, to, elapsed / duration); }
        public bool done => elapsed >= duration;
    }
}
