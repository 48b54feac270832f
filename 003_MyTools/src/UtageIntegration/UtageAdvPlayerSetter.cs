/*
 * Connects a Utage scenario player to UniRx messages. A ScenarioPlayMessage or a
 * ScenarioPlayMessageLocal makes the engine jump to the named scenario. The player's begin and end
 * events run a common callback and then the callbacks of the latest message. The message
 * subscriptions end when the target GameObject is destroyed, and MessageMethods publishes a local
 * jump with no callbacks.
 */
using System;
using UnityEngine;
using UniRx;
using Utage;

namespace UtageIntegration
{
    public class UtageAdvPlayerSetter
    {
        AdvEngine _Engine;
        AdvScenarioPlayer _AdvScenarioPlayer;
        Action _BeforeEventCommon;
        Action _AfterEventCommon;
        /// <summary>
        /// Each received message overwrites these, so the latest message's callbacks run on every
        /// later scenario begin or end until another message arrives.
        /// </summary>
        Action _BeforeEvent;
        Action _AfterEvent;

        public void Initialize(GameObject target, AdvEngine engine, AdvScenarioPlayer player, Action beforeEvent = default, Action afterEvent = default)
        {
            _Engine = engine;
            _AdvScenarioPlayer = player;
            _BeforeEventCommon = beforeEvent;
            _AfterEventCommon = afterEvent;
            // The scenario argument is ignored; beginning and ending a scenario only trigger the
            // callback chains.
            _AdvScenarioPlayer.onBeginScenario.AddListener(_ => OnScenarioStart());
            _AdvScenarioPlayer.onEndScenario.AddListener(_ => OnScenarioEnd());
            MessageBroker.Default.Receive<ScenarioPlayMessage>().Subscribe(x =>
            {
                _BeforeEvent = x.beforeEvent;
                _AfterEvent = x.afterEvent;
                // The name string of the enum member is the label passed to JumpScenario.
                _Engine.JumpScenario(x.scenarioName.ToString());
            }).AddTo(target);

            MessageBroker.Default.Receive<ScenarioPlayMessageLocal>().Subscribe(x =>
            {
                _BeforeEvent = x.beforeEvent;
                _AfterEvent = x.afterEvent;
                _Engine.JumpScenario(x.localScenarioLabel);
            }).AddTo(target);
        }

        void OnScenarioStart()
        {
            // The common callback runs before the per-message one, and either may be null.
            _BeforeEventCommon?.Invoke();
            _BeforeEvent?.Invoke();
        }

        void OnScenarioEnd()
        {
            _AfterEventCommon?.Invoke();
            _AfterEvent?.Invoke();
        }

    }

    public class ScenarioPlayMessage
    {
        public ScenarioName scenarioName;
        public Action beforeEvent;
        public Action afterEvent;
    }

    public class ScenarioPlayMessageLocal
    {
        public string localScenarioLabel;
        public Action beforeEvent;
        public Action afterEvent;
    }

    public static class MessageMethods
    {
        public static void GoLocalScenario(string str)
        {
            // Both callbacks stay null, so this jump also clears any callbacks left by an earlier
            // message.
            MessageBroker.Default.Publish(new ScenarioPlayMessageLocal { localScenarioLabel = str });
        }
    }
}
