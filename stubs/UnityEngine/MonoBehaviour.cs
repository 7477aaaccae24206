// Stand-in for the Unity engine: MonoBehaviour and its coroutines.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            // If no method has this name, m is null and Invoke throws a NullReferenceException
            // here; Unity logs an error that the coroutine couldn't be started.
            MethodInfo m = Engine.Method(GetType(), methodName);
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }
        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(c => c == routine); }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(c => ReferenceEquals(c.owner, this) && c.name == methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(c => ReferenceEquals(c.owner, this)); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal int frame;
        internal double until;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
