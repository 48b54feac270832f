// Stand-in for NodeCanvas's GraphOwner (NodeCanvas.Framework) and FSMOwner (NodeCanvas.StateMachines):
// an FSM of named states, each with optional action tasks, and transitions on named events. The host
// builds it with AddState / AddTransition; the first state added is entered at Start (or StartBehaviour).
using System.Collections.Generic;
using NodeCanvas.Framework;
using UnityEngine;

namespace NodeCanvas.Framework
{
    public abstract class GraphOwner : MonoBehaviour
    {
        IBlackboard _blackboard;
        // The set blackboard, else a Blackboard component on the same GameObject.
        public IBlackboard blackboard
        {
            get { if (_blackboard != null) return _blackboard; var b = GetComponent<Blackboard>(); return b != null ? b : null; }
            set => _blackboard = value;
        }
    }
}

namespace NodeCanvas.StateMachines
{
    public class FSMOwner : GraphOwner
    {
        public class State
        {
            public string name;
            public readonly List<ActionTask> actions = new List<ActionTask>();
            public readonly Dictionary<string, string> transitions = new Dictionary<string, string>(); // event -> state
        }

        public readonly List<State> states = new List<State>();
        public State currentState { get; private set; }
        public string currentStateName => currentState?.name;
        public string previousStateName { get; private set; }
        public readonly List<string> enteredStates = new List<string>();
        public string lastEventName { get; private set; }
        public object lastEventValue { get; private set; }
        public object lastEventSender { get; private set; }

        public State AddState(string name, params ActionTask[] actions)
        {
            var s = new State { name = name };
            s.actions.AddRange(actions);
            states.Add(s);
            return s;
        }

        public void AddTransition(string fromState, string eventName, string toState) => Find(fromState).transitions[eventName] = toState;

        State Find(string name) => states.Find(s => s.name == name);

        void Start() => StartBehaviour();

        public void StartBehaviour() { if (currentState == null && states.Count > 0) Enter(states[0]); }

        public void SendEvent(string eventName) => SendEvent<object>(eventName, null, null);

        // Keeps the event (name, value, sender) and follows the current state's transition for it, if any.
        public void SendEvent<T>(string eventName, T eventValue, object sender)
        {
            lastEventName = eventName; lastEventValue = eventValue; lastEventSender = sender;
            if (currentState != null && currentState.transitions.TryGetValue(eventName, out var to)) TriggerState(to);
        }

        // Enters the named state (re-entering it if current); unknown names are ignored.
        public void TriggerState(string stateName)
        {
            var s = Find(stateName);
            if (s != null) Enter(s);
        }

        void Enter(State s)
        {
            StopActions();
            previousStateName = currentState?.name;
            currentState = s;
            enteredStates.Add(s.name);
            foreach (var a in s.actions)
            {
                if (currentState != s) break;
                a.Execute(this, blackboard);
            }
        }

        void StopActions() { if (currentState != null) foreach (var a in currentState.actions) a.Stop(); }

        void OnDestroy() => StopActions();
    }
}
