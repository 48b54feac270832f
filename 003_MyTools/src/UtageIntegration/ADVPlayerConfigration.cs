/*
 * Mirrors player settings held in ScriptableInt and ScriptableBool assets onto the AdvEngine
 * config. Subscribe first forces skip off and applies the current values once. It then subscribes
 * to each asset's RuntimeValue so that later changes reach the engine, with the subscriptions tied
 * to this component by AddTo. OnEnd turns skip off again. Integer settings are percentages scaled
 * to 0.0 to 1.0.
 */
using UnityEngine;
using UniRx;
using Utage;

namespace UtageIntegration
{
    public class ADVPlayerConfigration : MonoBehaviour
    {
        [SerializeField]
        private AdvEngine advEngine;

        [SerializeField]
        private ScriptableInt TextSpeed;

        [SerializeField]
        private ScriptableInt AutoSpeed;

        [SerializeField]
        private ScriptableInt WindowTransparent;

        [SerializeField]
        private ScriptableBool IsSkip;

        [SerializeField]
        private ScriptableBool IsAuto;

        [SerializeField]
        private ScriptableBool IsVoiceSkipOnClick;

        //ゲームシーケンスから Subscribe する
        public void Subscribe()
        {

            // <暫定処置>
            // めまいになるので、エディタから戻ってくると、ADVのスキップ機能を強制的に切る
            IsSkip.SetValue(false);

            SetAutoSpeed(AutoSpeed.GetValue());
            SetTextSpeed(TextSpeed.GetValue());
            SetWindowTransparent(WindowTransparent.GetValue());
            // IsSkip was set to false just above, so skip always starts off here.
            SetSkip(IsSkip.GetValue());
            SetAuto(IsAuto.GetValue());

            AutoSpeed
                .RuntimeValue
                .Subscribe(x => SetAutoSpeed(x))
                .AddTo(this);

            TextSpeed
                .RuntimeValue
                .Subscribe(x => SetTextSpeed(x))
                .AddTo(this);

            WindowTransparent
                .RuntimeValue
                .Subscribe(x => SetWindowTransparent(x))
                .AddTo(this);

            IsSkip.RuntimeValue
                .Subscribe(x => SetSkip(x))
                .AddTo(this);

            IsAuto.RuntimeValue
                .Subscribe(x => SetAuto(x))
                .AddTo(this);

            // Voice-on-click behavior gets no explicit initial call above and is set only through
            // this subscription.
            IsVoiceSkipOnClick.RuntimeValue
                .Subscribe(x => SkipVoiceOnClick(x))
                .AddTo(this);
        }

        public void OnEnd()
        {
            // 編集画面に戻ってくると、強制的に Skip 切る
            // めまいがシャレなってないので、
            IsSkip.SetValue(false);
        }

        private void SetAutoSpeed(float value)
        {
            // value 0 - 100 を 0.0 - 1.0 に
            float scale = value * 0.01f;
            // For example, a stored 75 becomes an auto page speed of 0.75.
            advEngine.Config.AutoBrPageSpeed = scale;
        }

        private void SetTextSpeed(float value)
        {
            float scale = value * 0.01f;
            advEngine.Config.MessageSpeed = scale;
        }

        private void SetWindowTransparent(float value)
        {
            float scale = value * 0.01f;
            advEngine.Config.MessageWindowTransparency = scale;
        }

        private void SetSkip(bool check)
        {
            // The skip-unread flag and the skip flag always take the same value.
            advEngine.Config.IsSkipUnread = check;
            advEngine.Config.IsSkip = check;
        }

        private void SetAuto(bool check)
        {
            advEngine.Config.IsAutoBrPage = check;
        }

        private void SkipVoiceOnClick(bool skipOnClick)
        {
            // True stops the current voice when the player clicks, and false lets it keep playing.
            advEngine.Config.VoiceStopType = skipOnClick ? VoiceStopType.StopCurrent : VoiceStopType.KeepPlay;
        }
    }
}
