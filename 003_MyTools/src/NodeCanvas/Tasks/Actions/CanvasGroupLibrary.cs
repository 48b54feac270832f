/*
 * Instant NodeCanvas actions that set CanvasGroup state on their agent and end in the same call.
 * CanvasGroupRayCast sets blocksRaycasts from a blackboard bool. CanvasGroupAlpha sets alpha from
 * a blackboard float. CanvasGroup can change either property with a three-state choice. The info
 * strings are the labels shown on the nodes.
 */
namespace NodeCanvas.Tasks.Actions
{
    using UnityEngine;
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;


    [Name("CanvasGroupRayCast")]
    public class CanvasGroupRayCast : ActionTask<UnityEngine.CanvasGroup>{
       public BBParameter<bool> _blockRaycast = false ;
        protected override string info{
			// A dash appears when no agent is bound.
			get {return string.Format("{0} Ray:{1}", agent ? agent.name : "-", _blockRaycast);}
		}
        protected override void OnExecute(){
            agent.blocksRaycasts = _blockRaycast.value;
            EndAction();
        }
    }


    [Name("CanvasGroupAlpha")]
    public class CanvasGroupAlpha : ActionTask<UnityEngine.CanvasGroup>{
       public BBParameter<float> _alpha = 0;
       protected override string info{
			get {return string.Format("{0} Alpha:{1}", agent ? agent.name : "-", _alpha);}
		}
        protected override void OnExecute(){
            agent.alpha = _alpha.value;
            EndAction();
        }
    }

    /// <summary>
    /// Inside this namespace, the name CanvasGroup refers to this class, which is why the Unity
    /// type is written as UnityEngine.CanvasGroup.
    /// </summary>
    public class CanvasGroup : ActionTask<UnityEngine.CanvasGroup>{
        public Tririan ChangeRayCast;
        public Tririan ChangeAlpha;
        /// <summary>
        /// NoChange leaves the property alone. False and True set blocksRaycasts to false or true,
        /// and set alpha to 0 or 1.
        /// </summary>
        public enum Tririan {
            NoChange,False,True
        }


        protected override string info{
			// Only the first letter of each choice is shown, N, F or T; for example, "Panel Ray:T
			// Alpha:N".
			get {return  (agent ? agent.name : "None") +  " Ray:" + ChangeRayCast.ToString().Substring(0,1) + " Alpha:" + ChangeAlpha.ToString().Substring(0,1);}
		}

        protected override void OnExecute(){
            if(ChangeRayCast!=Tririan.NoChange){
                if(ChangeRayCast == Tririan.False) agent.blocksRaycasts= false;
                if(ChangeRayCast == Tririan.True ) agent.blocksRaycasts = true;
            }
            if(ChangeAlpha!=Tririan.NoChange){
                if(ChangeAlpha == Tririan.False ) agent.alpha = 0;
                if(ChangeAlpha == Tririan.True) agent.alpha = 1;
            }
            EndAction();
        }
    }

}
