/*
 * Plays sound effects through MasterAudio on highlight and on click, and does nothing for the
 * other button states.
 */
using UnityEngine;
using MasterAudio = DarkTonic.MasterAudio.MasterAudio;
using MyTools.AddressablesSceneChanger;
using ReactiveUI;

    public class SoundForButton : MonoBehaviour, ICustomButtonCompont, IPointerClickArea
    {
        [SerializeField] SE OnEnter;
        [SerializeField] SE Click = SE.Click;

        public void Initialize() { }
        public void OnStateChanged() { }
        public void OnNormalBack() { }
        public void OnPress() { }
        /// <summary>
        /// Plays from the group named by BUSGroup.SE, using the enum name as the variation, at full
        /// volume, default pitch and no delay.
        /// </summary>
        public void OnHighlighted() { MasterAudio.PlaySound(BUSGroup.SE.ToString(), 1, null, 0, OnEnter.ToString()); }
        public void OnDisableEvent() { }
        public void OnClickArea() { MasterAudio.PlaySound(BUSGroup.SE.ToString(), 1, null, 0, Click.ToString()); }
    }
