// Stand-in for NodeCanvas's SignalDefinition: an asset that, when invoked, raises onInvoke to its
// listeners; the last invocation is kept in fields.
using UnityEngine;

namespace NodeCanvas.Framework
{
    public class SignalDefinition : ScriptableObject
    {
        public delegate void InvokeArguments(Transform sender, Transform receiver, bool isGlobal, object[] args);
        public event InvokeArguments onInvoke;

        public int invokeCount;
        public Transform lastSender, lastReceiver;
        public bool lastIsGlobal;
        public object[] lastArgs;

        public void Invoke(Transform sender, Transform receiver, bool isGlobal, params object[] args)
        {
            invokeCount++;
            lastSender = sender; lastReceiver = receiver; lastIsGlobal = isGlobal; lastArgs = args;
            onInvoke?.Invoke(sender, receiver, isGlobal, args);
        }
    }
}
