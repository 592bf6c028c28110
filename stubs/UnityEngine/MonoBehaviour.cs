// Stand-in for UnityEngine.MonoBehaviour and its yield instructions: the scripts' base class; EngineHost calls their
// messages, coroutines and invokes.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.Start(this, routine, null); }
        /// <summary>The string form, which StopCoroutine(string) can stop.</summary>
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = EngineHost.FindMethod(GetType(), methodName);
            var routine = (IEnumerator)EngineHost.Call(this, m, m.GetParameters().Length == 0 ? null : new[] { value });
            return routine == null ? null : EngineHost.Start(this, routine, methodName);
        }
        /// <summary>As in Unity, this stops only coroutines started by name.</summary>
        public void StopCoroutine(string methodName) { EngineHost.Stop(c => c.owner == this && c.methodName == methodName); }
        public void StopAllCoroutines() { EngineHost.Stop(c => c.owner == this); }

        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time); }
        public void CancelInvoke(string methodName) { EngineHost.CancelInvoke(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>Waits on scaled time, so it stalls while timeScale is 0.</summary>
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal float resumeAt;
        internal bool done;
    }
}
