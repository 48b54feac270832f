// Stand-in for Utage's SoundManager (a component holding the sound system; the system is made
// the first time it is needed through the OnCreateSoundSystem event, which the engine prefab
// wires, and then Init-ed), its system interfaces and SoundData (the sound's asset file).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Utage
{
    public class SoundManager : MonoBehaviour
    {
        public UnityEvent<SoundManager> OnCreateSoundSystem = new UnityEvent<SoundManager>();
        readonly List<string> saveStreamNameList = new List<string>();
        SoundManagerSystemInterface system;

        public SoundManagerSystemInterface System
        {
            get
            {
                if (system == null) OnCreateSoundSystem.Invoke(this);
                return system;
            }
            set
            {
                system = value;
                system?.Init(this, saveStreamNameList);
            }
        }
    }

    public interface SoundManagerSystemInterface
    {
        void Init(SoundManager soundManager, List<string> saveStreamNameList);
        void Play(string groupName, string label, SoundData soundData, float fadeInTime, float fadeOutTime);
        void Stop(string groupName, string label, float fadeTime);
        void StopGroupIgnoreLoop(string groupName, float fadeTime);
    }

    // Utage's extended system interface; the stand-in engine calls none of its members.
    public interface SoundManagerSystemInterfaceEx
    {
    }

    public class SoundData
    {
        public AssetFile File { get; }
        public SoundData(AssetFile file) { File = file; }
    }
}
