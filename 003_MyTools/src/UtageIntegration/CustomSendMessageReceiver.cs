/*
 * Handles Utage SendMessage commands published on the UniRx MessageBroker. SetEngine subscribes to
 * UtageSendMessageCommand messages and keeps the player's engine. Each message is dispatched by
 * command name to store a random parameter, change the scene, or add to the feeling or talk value
 * with a sound effect. The static extension turns strings into floats.
 */
using Utage;
using UnityEngine;
using DG.Tweening;
using System;
using DarkTonic.MasterAudio;
using MyTools.AddressablesSceneChanger;
using UniRx;
using Cysharp.Threading.Tasks;

namespace UtageIntegration
{
    /// <summary>
    /// SendMessageコマンド受け取って処理を差し込む
    /// </summary>
    public class CustomSendMessageReceiver : MonoBehaviour
    {
        private AdvEngine _engine;

        [SerializeField] private RandomUniqueValues _RandomUniqueValues;

        [SerializeField]
        private ScriptableInt _feeling;

        [SerializeField]
        private ScriptableInt _talk;

        public void SetEngine(AdvScenarioPlayer player)
        {
            MessageBroker.Default.Receive<UtageSendMessageCommand>()
                .Subscribe(x => 
                {
                    ReceiveCommand(x.message);
                    WaitCommand(x.message).Forget();
                })
                .AddTo(this);

            _engine = player.Engine;
        }

        private void ReceiveCommand(AdvCommandSendMessage command)
        {
            switch (command.Name)
            {
                case "GetRandomLeft":
                    // Stores the next dequeued value in a parameter named after the
                    // RandomUniqueValues asset's name.
                    _engine.Param.SetParameterInt(_RandomUniqueValues.name, _RandomUniqueValues.Dequeue());
                    break;

                case "SceneChange":
                    // Arg2 must exactly match a SceneName member name, or Enum.Parse throws.
                    var sceneEnum = (SceneName)Enum.Parse(typeof(SceneName), command.Arg2);
                    SceneChanger.LoadAsync(sceneEnum).Forget();
                    break;
                case "AddValue":
                    AddValue(command.Arg2, command.Arg3);
                    break;
                case "Heal":
                    Heal(command.Arg2, command.Arg3);
                    break;
                default:
                    // Any command name other than the four above throws.
                    throw new System.InvalidOperationException();

            }
        }

        private void AddValue(string SOName, string value)
        {
            _feeling.AddValue(value.ToFloat());
            // The sound depends on the sign: a positive value plays Get, a negative one plays
            // Lost, and zero plays nothing.
            if (value.ToFloat() > 0)
            {
                MasterAudio.PlaySound("SE", 1, null, 0, "Get");
            }
            else if (value.ToFloat() < 0)
            {
                MasterAudio.PlaySound("SE", 1, null, 0, "Lost");
            }
        }

        private void Heal(string SOName, string value)
        {
            _talk.AddValue(value.ToFloat());
            // Get plays on every heal, even when the amount is zero or negative.
            MasterAudio.PlaySound("SE", 1, null, 0, "Get");
        }

        private async UniTaskVoid WaitCommand(AdvCommandSendMessage command)
        {
        }
    }

    public static class ExtentionForUtageSendMessage
    {
        public static float ToFloat(this string self)
        {
            // Unparsable or null input leaves the result at 0, so "abc" gives 0f.
            float result;
            float.TryParse(self, out result);
            return result;
        }
    }
}
