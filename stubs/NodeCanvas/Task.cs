// Stand-in for NodeCanvas's Task, ActionTask(<T>) and ConditionTask(<T>) with the lifecycle a graph gives
// them, played by a small runner: ActionTask.Execute(agent, bb) / Stop(), updated each frame through
// Host.AddTicker; ConditionTask.Enable / Check / Disable.
using System;
using System.Reflection;
using UnityEngine;

namespace NodeCanvas.Framework
{
    public enum Status { Failure = 0, Success = 1, Running = 2, Resting = 3, Error = 4, Optional = 5 }

    public abstract class Task
    {
        protected object agentObject;
        bool _initDone;

        // The error OnInit returned (or the missing-agent message); a task with one fails.
        public string initError { get; private set; }
        public IBlackboard blackboard { get; private set; }
        public Component agent => agentObject as Component;
        public virtual Type agentType => null;
        protected virtual string info => GetType().Name;

        // Field initialisers of the subclass have run already; BBParameter fields left null get an
        // empty parameter, as the graph editor gives every task.
        protected Task()
        {
            foreach (var f in ParameterFields()) if (f.GetValue(this) == null) f.SetValue(this, Activator.CreateInstance(f.FieldType));
        }

        System.Collections.Generic.IEnumerable<FieldInfo> ParameterFields()
        {
            for (var t = GetType(); t != null && t != typeof(Task); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (typeof(BBParameter).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract) yield return f;
        }

        // Binds blackboard and agent (a typed task takes T from the given object or its GameObject),
        // then runs OnInit once per agent. False when the agent is missing or OnInit returned an error.
        protected bool Set(UnityEngine.Object target, IBlackboard bb)
        {
            blackboard = bb;
            foreach (var f in ParameterFields()) if (f.GetValue(this) is BBParameter p) p.bb = bb;
            object a = target;
            var at = agentType;
            if (at != null && a != null && !at.IsInstanceOfType(a))
                a = target is Component c ? c.GetComponent(at) : target is GameObject g ? g.GetComponent(at) : null;
            if (a is UnityEngine.Object uo && uo == null) a = null;
            if (at != null && a == null) { initError = "Missing agent of type " + at.Name; _initDone = false; return false; }
            if (!ReferenceEquals(a, agentObject)) _initDone = false;
            agentObject = a;
            if (!_initDone) { _initDone = true; initError = OnInit(); }
            return initError == null;
        }

        protected virtual string OnInit() => null;
    }

    public abstract class ActionTask : Task
    {
        int _run, _startFrame;
        public Status status { get; private set; } = Status.Resting;
        public bool isRunning => status == Status.Running;
        public float elapsedTime { get; private set; }

        // Starts the action: OnExecute, then OnUpdate the same call and once per later frame while running.
        public Status Execute(UnityEngine.Object agent = null, IBlackboard bb = null)
        {
            if (isRunning) return status;
            if (!Set(agent, bb)) return status = Status.Failure;
            int run = ++_run;
            elapsedTime = 0;
            _startFrame = Host.FrameCount;
            status = Status.Running;
            OnExecute();
            if (isRunning && run == _run) OnUpdate();
            if (isRunning && run == _run) Host.AddTicker(() => Tick(run));
            return status;
        }

        bool Tick(int run)
        {
            if (!isRunning || run != _run) return false;
            if (Host.FrameCount == _startFrame) return true;
            elapsedTime += Time.deltaTime;
            OnUpdate();
            return isRunning && run == _run;
        }

        public void EndAction(bool success = true)
        {
            if (!isRunning) return;
            status = success ? Status.Success : Status.Failure;
            OnStop();
        }

        // Interrupts a running action (status back to Resting) and calls OnStop.
        public void Stop()
        {
            if (!isRunning) return;
            status = Status.Resting;
            OnStop();
        }

        protected virtual void OnExecute() { }
        protected virtual void OnUpdate() { }
        protected virtual void OnStop() { }
    }

    public abstract class ActionTask<T> : ActionTask where T : class
    {
        public override Type agentType => typeof(T);
        public new T agent => agentObject as T;
    }

    public abstract class ConditionTask : Task
    {
        public bool isEnabled { get; private set; }

        public bool Enable(UnityEngine.Object agent = null, IBlackboard bb = null)
        {
            Disable();
            if (!Set(agent, bb)) return false;
            isEnabled = true;
            OnEnable();
            return true;
        }

        // Enables the task first if needed (with these arguments), then returns OnCheck; false if it cannot be enabled.
        public bool Check(UnityEngine.Object agent = null, IBlackboard bb = null)
        {
            if (!isEnabled && !Enable(agent, bb)) return false;
            return OnCheck();
        }

        public void Disable()
        {
            if (!isEnabled) return;
            isEnabled = false;
            OnDisable();
        }

        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual bool OnCheck() => true;
    }

    public abstract class ConditionTask<T> : ConditionTask where T : class
    {
        public override Type agentType => typeof(T);
        public new T agent => agentObject as T;
    }
}
