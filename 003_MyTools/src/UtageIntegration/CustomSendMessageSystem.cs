/*
 * Republishes each SendMessage command passed to OnDoCommand on the UniRx MessageBroker, wrapped
 * in UtageSendMessageCommand, for receivers such as CustomSendMessageReceiver.
 */
using UnityEngine;
using UniRx;
using Utage;

namespace UtageIntegration
{
    public class CustomSendMessageSystem : MonoBehaviour
    {
        private void OnDoCommand(AdvCommandSendMessage command)
        {
            MessageBroker.Default.Publish(new UtageSendMessageCommand { message = command });
        }
    }

    public class UtageSendMessageCommand
    {
        public AdvCommandSendMessage message;
    }
}
