/*
 * Instantiates an Addressables prefab by address under a parent transform, optionally renames it
 * after the address, and stores it in a blackboard output. OnInit falls back to the agent as the
 * parent. OnExecute starts the load without awaiting it, and the action stays running until the
 * instance exists.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using Cysharp.Threading.Tasks;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.AddressableAssets;
using MyTools.AddressablesSceneChanger;
using Cysharp.Threading.Tasks.Linq;

namespace NodeCanvas.Tasks.CustomActions
{
    [Category("CustomActions")]
    public class AddressableLoad : ActionTask<Transform>
    {
        /// <summary>
        /// Preserve (1) is the value that the ShowIf on output checks, so the output field is shown
        /// in the inspector only when Preserve is chosen; None skips writing it.
        /// </summary>
        public enum Preservation
        {
            None = 0,
            Preserve = 1,

        }
        public Preservation PreserveValue = Preservation.Preserve;
        public BBParameter<string> address;
        public BBParameter<Transform> root;
        [ShowIf("PreserveValue", 1)]
        public BBParameter<GameObject> output;

        public bool RenameByAddress = true;

        protected override string OnInit()
        {
            // OnInit runs before the first execute, so an unset root makes each new instance a
            // child of the agent.
            if (root.value == null)
            {
                root.value = agent;
            }

            return base.OnInit();
        }

        protected override void OnExecute()
        {
            LoadAsset().Forget();
        }

        public async UniTask LoadAsset()
        {
            var agentObject = agent.gameObject;
            // The await is tied to the agent's destroy token, so if the agent is destroyed first
            // the await is cancelled and the later steps, including EndAction, do not run.
            var obj = await  Addressables.InstantiateAsync(address.value, root.value) .WithCancellation(agentObject.GetCancellationTokenOnDestroy());
            if (this.RenameByAddress)
            {
                obj.name = address.value;
            }

            if (PreserveValue == Preservation.Preserve)
            {
                output.SetValue(obj.gameObject);
            }

            // Ending here rather than in OnExecute keeps the action running until the instance is
            // in place.
            EndAction();
        }
    }
}
