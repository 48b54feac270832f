/*
 * NodeCanvas actions that create and drive a Utage scenario player. UtagePrefabInitialize
 * instantiates a Utage prefab, starts it through CustomUtageEngineStarter, waits until the engine
 * has started and stores the player in a blackboard parameter. The other two actions use that
 * player as their agent. They mark a state asset Playing, jump to a scenario given as a string or
 * a ScenarioName, wait until it ends or pauses, and then mark the state Stop.
 */
namespace NodeCanvas.Tasks.Actions
{
    using UnityEngine;
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;
    using UtageIntegration;
    using Utage;
    using System;
    using System.Threading;
    using Cysharp.Threading.Tasks;


    public class UtagePrefabInitialize : ActionTask<Transform> {
        public BBParameter<GameObject> UtagePrefab;
        public BBParameter<AdvScenarioPlayer> Player;
        protected override void OnExecute() {
            Initialize().Forget();
        }
      async UniTaskVoid Initialize(){
          var obj = GameObject.Instantiate(UtagePrefab.value);
          // GetComponentInChildren also searches the root itself; the prefab must contain this
          // starter.
          var initializer = obj.GetComponentInChildren<CustomUtageEngineStarter>();
          initializer.Initialize();
          var playerInitializer = obj.GetComponentInChildren<AdvScenarioPlayer>();
          CancellationToken token = agent.gameObject.GetCancellationTokenOnDestroy();
          // Checked every Update. If the agent's GameObject is destroyed, the wait throws
          // OperationCanceledException, so Player is not set and EndAction is not called.
          await UniTask.WaitUntil(()=>playerInitializer.Engine.IsStarted , PlayerLoopTiming.Update, token);
          // Published only after the engine has started, so later nodes get a ready player.
          Player.value = playerInitializer;
          EndAction();
      }



    }

    public class UtagePlayerString : ActionTask<AdvScenarioPlayer> {
        public BBParameter<UtagePlayerStateSO> StateSO;
        public BBParameter<string> _scenario;
       protected override void OnExecute() {
           Play().Forget();
        }
        async UniTaskVoid Play(){
          // Set before the jump so the state reads Playing for the whole run.
          StateSO.value.SetValue(UtagePlayerState.Playing);
          agent.Engine.JumpScenario(_scenario.value);
            CancellationToken token = agent.transform.gameObject.GetCancellationTokenOnDestroy();
            // A pause also ends the wait, so the state becomes Stop while the scenario is paused.
            await UniTask.WaitUntil(()=>agent.IsEndScenario||agent.IsPausing , PlayerLoopTiming.Update, token);
            StateSO.value.SetValue(UtagePlayerState.Stop);
          EndAction();
        }
        
    }

    public class UtagePlayer : ActionTask<AdvScenarioPlayer> {
        public BBParameter<UtagePlayerStateSO> StateSO;
        public BBParameter<ScenarioName> _scenario;
       protected override void OnExecute() {
           Play().Forget();
        }
        async UniTaskVoid Play(){
          StateSO.value.SetValue(UtagePlayerState.Playing);
          // The enum member name is used as the scenario label; a member named X jumps to the
          // label "X".
          agent.Engine.JumpScenario(_scenario.value.ToString());
            CancellationToken token = agent.transform.gameObject.GetCancellationTokenOnDestroy();
            await UniTask.WaitUntil(()=>agent.IsEndScenario||agent.IsPausing , PlayerLoopTiming.Update, token);
            StateSO.value.SetValue(UtagePlayerState.Stop);
          EndAction();
        }
    }
}
