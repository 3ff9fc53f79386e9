// Stand-in for the Unity engine: scripts, their messages found by name, and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal static readonly List<MonoBehaviour> all = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] bool live;

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>
        /// Calls a message such as Update by name, as Unity does; an exception is logged and the
        /// game goes on. A message that returns IEnumerator runs as a coroutine.
        /// </summary>
        internal void Send(string message)
        {
            MethodInfo m = FindMethod(GetType(), message);
            if (m == null || m.GetParameters().Length > 0)
                return;
            object result = Invoke(m, null);
            if (result is IEnumerator routine)
                StartCoroutine(routine);
        }

        object Invoke(MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal void SyncEnabled(bool active)
        {
            bool shouldLive = active && enabled && !destroyed;
            if (shouldLive == live)
                return;
            live = shouldLive;
            if (live)
            {
                Send("OnEnable");
            }
            else
            {
                Send("OnDisable");
                if (!gameObject.activeInHierarchy)
                    StopAllCoroutines();
            }
        }

        internal override void Teardown()
        {
            if (live)
            {
                live = false;
                Send("OnDisable");
            }
            StopAllCoroutines();
            if (awoken)
                Send("OnDestroy");
            destroyed = true;
        }

        /// <summary>
        /// Runs at once up to the first yield, as Unity does; fails on an inactive object.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Begin(routine, null);
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = FindMethod(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = Invoke(m, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
            return routine == null ? null : Begin(routine, methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine, methodName);
            Coroutine.running.Add(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Coroutine.running.Where(x => x.owner == this && x.methodName == methodName))
                c.done = true;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Coroutine.running.Where(x => x.owner == this))
                c.done = true;
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        public float progress
        {
            // Progress jumps from 0 to 1 when isDone is set. Unity's loading operations also
            // report values in between.
            get { return isDone ? 1 : 0; }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal bool done;
        readonly IEnumerator routine;
        object waitingOn;
        int resumeFrame;
        double resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }

        bool Ready
        {
            get
            {
                switch (waitingOn)
                {
                    case WaitForSeconds _:
                        return Time.current >= resumeTime - 1e-6;
                    case Coroutine c:
                        return c.done;
                    case AsyncOperation op:
                        return op.isDone;
                    case WWW w:
                        return w.isDone;
                    default:
                        return Time.frameCount >= resumeFrame;
                }
            }
        }

        /// <summary>
        /// Called once a frame after the Updates; resumes the routine when what it waits for is over.
        /// </summary>
        internal void Tick()
        {
            if (!done && Ready)
                Advance();
        }

        internal void Advance()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                done = true;
                return;
            }
            waitingOn = routine.Current;
            resumeFrame = Time.frameCount + 1;
            if (waitingOn is WaitForSeconds w)
                resumeTime = Time.current + w.seconds;
            if (waitingOn is IEnumerator nested)
                waitingOn = owner.StartCoroutine(nested);
        }
    }
}
