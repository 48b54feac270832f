/*
 * Starts an asynchronous scene load through SceneChanger for the chosen SceneName, which defaults
 * to Dead, and ends the action at once without waiting for the load to finish.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using MyTools.AddressablesSceneChanger;
using Cysharp.Threading.Tasks;

namespace NodeCanvas.Tasks.CustomActions
{
    [Category("CustomActions")]
    public class SceneChange : ActionTask
    {
        public SceneName scene = SceneName.Dead;
        protected override string info => $"Scene -> [{scene}]";
        protected override void OnExecute()
        {
            SceneChanger.LoadAsync(scene).Forget();
            EndAction();
        }
    }
}
