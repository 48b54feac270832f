/*
 * Instantiates the Utage prefab once, boots its engine through CustomUtageEngineStarter, waits
 * until the engine has started, then connects UtageAdvPlayerSetter and optionally requests a first
 * scenario. InitializingTask completes after that setup, so other code can await it. With
 * playOnAwake set, Start runs all this with initialScenario.
 */
using Cysharp.Threading.Tasks;
using System;
using UnityEngine;
using Utage;
using UniRx;

namespace UtageIntegration
{
    public class UtageInitializer : MonoBehaviour
    {
        [SerializeField] GameObject UtagePrefab;
        GameObject _instance;

        AdvEngine _Engine;

        public UniTask InitializingTask => _utcs.Task;
        AdvScenarioPlayer _AdvScenarioPlayer;

        readonly UniTaskCompletionSource _utcs = new UniTaskCompletionSource();

        /// <summary>
        /// These are read when Initialize reaches the setter, so values assigned after that point
        /// have no effect.
        /// </summary>
        public Action _BeforeEventCommon;
        public Action _AfterEventCommon;

        [SerializeField] bool playOnAwake;
        [SerializeField] ScenarioName initialScenario;
        public AdvEngine Engine => _Engine;
        public AdvScenarioPlayer AdvScenarioPlayer => _AdvScenarioPlayer;
        void Start()
        {
            if (playOnAwake) Initialize(initialScenario);
        }

        public async void Initialize(ScenarioName startOnInitialize = ScenarioName.None)
        {
            // A second call only logs, so InitializingTask keeps the result of the first call.
            if (_instance != null)
            {
                Debug.Log("Already Instancaited");
                return;
            }
            _instance = Instantiate(UtagePrefab);
            _Engine = _instance.GetComponentInChildren<AdvEngine>();
            _AdvScenarioPlayer = _instance.GetComponentInChildren<AdvScenarioPlayer>();
            _instance.GetComponentInChildren<CustomUtageEngineStarter>().Initialize();

            // The wait is cancelled if this component is destroyed first; in that case the setter
            // is never created and InitializingTask never completes.
            await UniTask.WaitUntil(() => _Engine.IsStarted, cancellationToken: this.GetCancellationTokenOnDestroy());

            UtageAdvPlayerSetter setter = new UtageAdvPlayerSetter();
            setter.Initialize(_instance, _Engine, _AdvScenarioPlayer, _BeforeEventCommon, _AfterEventCommon);

            // None means there is no starting scenario; any other value goes through the same
            // message path that other callers use.
            if (startOnInitialize != ScenarioName.None)
                MessageBroker.Default.Publish(new ScenarioPlayMessage { scenarioName = startOnInitialize });

            _utcs.TrySetResult();
        }
    }
}
