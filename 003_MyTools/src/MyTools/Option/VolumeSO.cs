/*
 * A volume ScriptableObject that takes its int value from ScriptableInt and adds a reactive mute
 * flag, saved under the same key followed by "_mute". Save and Load ignore the slot index they are
 * given and pass an empty one, so the mute flag goes to the system data file whichever slot is
 * active.
 */
using UnityEngine;
using UniRx;
using MyTools.SaveManager;
namespace MyTools.Option
{
    [CreateAssetMenu(menuName = "Scriptable/Volume")]
    public class VolumeSO : ScriptableInt, IVolueme
    {
        [SerializeField]
        private BoolReactiveProperty _isMmute;

        public string Name => name;

        public BoolReactiveProperty IsMute { get => _isMmute; set => _isMmute = value; }

        public void ToggleMute() => IsMute.Value = !IsMute.Value;
        public void Mute() => IsMute.Value = true;
        public void UnMute() => IsMute.Value = false;

        public override void ResetValue()
        {
            base.ResetValue();
            IsMute.Value = false;
        }


        public override void Save(string index)
        {
            base.Save("");
            SaveManager.SaveManager.Save(GetSaveKey() + "_mute", _isMmute.Value);
        }

        public override void Load(string index)
        {
            base.Load("");
            // The volume is unmuted when no saved mute value exists.
            _isMmute.Value = SaveManager.SaveManager.Load(GetSaveKey() + "_mute", false);
        }

        public override string SaveKeyPrefix => "Volume_";
    }
}
