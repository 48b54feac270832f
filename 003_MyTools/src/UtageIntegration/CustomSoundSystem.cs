/*
 * Replaces Utage's sound playback with MasterAudio calls. The Utage groups Bgm, Se, Voice and
 * Ambience map to the BGM playlist, the SE group, voice groups taken from the clip file name, and
 * the BGV group. Play remembers the last voice group so that IsPlaying can ask MasterAudio about
 * it. The stop methods translate each Utage group into stopping its MasterAudio group or bus.
 */
using DarkTonic.MasterAudio;
using System.Collections.Generic;
using Utage;
using System.IO;
using UnityEngine;

namespace UtageIntegration
{
    public class CustomSoundSystem : SoundManagerSystemInterface, SoundManagerSystemInterfaceEx // SoundManagerの上書き、MasterAudioに渡す処理
    {
        private SoundManager _soundManger;
        /// <summary>
        /// The voice group name set by the latest voice Play; it starts empty and is the only group
        /// that IsPlaying checks.
        /// </summary>
        string current = "";
        public void Play(string groupName, string label, SoundData soundData, float fadeInTime, float fadeOutTime)
        {
            var setting = soundData.File.SettingData;
            var bgm = "Bgm";
            var se = "Se";
            var voice = "Voice";
            var env = "Ambience";

            var soundLabel = setting.RowData.ParseCellOptional<string>("Label", "none");

            if (groupName == bgm)
            {
                // BGM takes the clip name from the first cell of the sound's setting row and
                // starts the BGM playlist on that clip.
                string clip = setting.RowData.Strings[0];
                MasterAudio.StartPlaylistOnClip(BUSGroup.BGM.ToString(), clip);
            }
            else if (groupName == se)
            {
                // SE plays the label that Utage passes as the clip inside the SE group.
                MasterAudio.PlaySound(BUSGroup.SE.ToString(), clip: label);
            }
            else if (groupName == voice)
            {
                string clip = Path.GetFileNameWithoutExtension(soundData.File.FileName);
                // The first two characters of the file name select the MasterAudio group; for
                // example, "ab_001.ogg" gives clip "ab_001" in group "ab".
                string clipGroup = clip.Substring(0, 2); //Groupに渡す

                current = clipGroup;
                // If PlaySound returns null for the clip, the same name with "(Clone)" appended is
                // tried in the same group.
                if (MasterAudio.PlaySound(clipGroup, clip: clip) == null)
                    _ = MasterAudio.PlaySound(clipGroup, clip: clip + "(Clone)");
            }
            else if (groupName == env)
            {
                // Ambience plays the first setting cell as a clip in the BGV group.
                MasterAudio.PlaySound(BUSGroup.BGV.ToString(), clip: setting.RowData.Strings[0]);
            }
            else
            {
                // Any other group name plays nothing.
                return;
            }
        }

        public void StopGroupIgnoreLoop(string groupName, float fadeTime)
        {
            // Only the Voice bus is stopped, whatever groupName is.
            MasterAudio.StopBus(BUSGroup.Voice.ToString());
        }


        public void Stop(string groupName, string label, float fadeTime)
        {
            // label and fadeTime are not read here; the group name alone decides what to stop, and
            // each case matches StopGroup exactly.
            switch (groupName)
            {
                case "Bgm":
                    MasterAudio.StopAllOfSound(BUSGroup.BGM.ToString());
                    // After BGM is stopped, the BGM playlist is started on a clip named "None";
                    // StopGroup, StopAllLoop and StopAll use the same pair of calls.
                    MasterAudio.StartPlaylistOnClip(BUSGroup.BGM.ToString(), "None");
                    break;
                case "Se":
                    MasterAudio.StopAllOfSound(BUSGroup.SE.ToString());
                    break;
                case "Voice":
                    MasterAudio.StopBus(BUSGroup.Voice.ToString());
                    break;
                case "Ambience":
                    MasterAudio.StopAllOfSound(BUSGroup.BGV.ToString());
                    break;
                default:
                    break;
            }
        }

        public void StopGroup(string groupName, float fadeTime)
        {
            switch (groupName)
            {
                case "Bgm":
                    MasterAudio.StopAllOfSound(BUSGroup.BGM.ToString());
                    MasterAudio.StartPlaylistOnClip(BUSGroup.BGM.ToString(), "None");
                    break;
                case "Se":
                    MasterAudio.StopAllOfSound(BUSGroup.SE.ToString());
                    break;
                case "Voice":
                    MasterAudio.StopBus(BUSGroup.Voice.ToString());
                    break;
                case "Ambience":
                    MasterAudio.StopAllOfSound(BUSGroup.BGV.ToString());
                    break;
                default:
                    break;
            }
        }

        public void StopAllLoop(float fadeTime)
        {
            // Stops ambience on BGV and moves the BGM playlist to "None", leaving SE and Voice
            // playing.
            MasterAudio.StopAllOfSound(BUSGroup.BGV.ToString());
            MasterAudio.StartPlaylistOnClip(BUSGroup.BGM.ToString(), "None");
        }

        public void StopAll(float fadeTime)
        {
            // Stops all four groups, each in the same way that Stop handles it.
            MasterAudio.StopAllOfSound(BUSGroup.BGM.ToString());
            MasterAudio.StartPlaylistOnClip(BUSGroup.BGM.ToString(), "None");
            MasterAudio.StopAllOfSound(BUSGroup.SE.ToString());
            MasterAudio.StopBus(BUSGroup.Voice.ToString());
            MasterAudio.StopAllOfSound(BUSGroup.BGV.ToString());
        }

        public bool IsPlaying(string groupName, string label)
        {
            // groupName and label do not change the answer; before any voice has played, the
            // checked name is the empty string.
            bool result = MasterAudio.IsSoundGroupPlaying(current);
            return result;
        }
        public bool IsLoading { get; }

        List<string> _saveStreamNameList = new List<string>();

        public void Init(SoundManager soundManager, List<string> saveStreamNameList)
        {
            // Stores the given SoundManager and stream name list in fields.
            _soundManger = soundManager;
            _saveStreamNameList = saveStreamNameList;
        }

        public bool IsPlaying(string groupName)
        {
            return true;
        }

        public AudioSource GetAudioSource(string groupName, string label)
        {
            return null;
        }

        public bool IsMultiPlay(string groupName)
        {
            return false;
        }

        public void SetMultiPlay(string groupName, bool multiPlay)
        {

        }

        public void WriteSaveData(BinaryWriter writer)
        {

        }

        public void ReadSaveDataBuffer(BinaryReader reader)
        {

        }

        public void SetGroupVolume(string groupName, float volume, float fadeTime = 0)
        {

        }

        public float GetGroupVolume(string groupName)
        {
            return 1;
        }

        public void SetMasterVolume(string groupName, float volume)
        {

        }

        public float GetMasterVolume(string groupName)
        {
            return 1;
        }

        public float GetSamplesVolume(string groupName, string label)
        {
            return 1;
        }
    }
}
