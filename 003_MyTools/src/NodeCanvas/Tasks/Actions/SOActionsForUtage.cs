/*
 * NodeCanvas actions that write one value and finish at once. SetScenarioSO stores a ScenarioName
 * into a chosen SOScenario asset, and UtageParameterSet writes a named parameter on the agent's
 * Utage engine.
 */
namespace NodeCanvas.Tasks.Actions
{
    using UnityEngine;
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;
    using UtageIntegration;
    using Utage;

    public class SetScenarioSO : ActionTask<SOScenario>{
        /// <summary>
        /// The asset written is this field, not the agent.
        /// </summary>
        public SOScenario _SOScenario;
        public ScenarioName _scenario;
       protected override void OnExecute() {
           _SOScenario.SetValue(_scenario);
          EndAction();
        }
    }

    public class UtageParameterSet<T> : ActionTask<AdvScenarioPlayer>{
        public BBParameter<string> ParamName;
        public BBParameter<T> Value;
        protected override void OnExecute(){
            agent.Engine.Param.SetParameter(ParamName.value, Value.value);
            EndAction();
        }
    }


}
