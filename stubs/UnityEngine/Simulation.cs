// Stand-in for the Unity engine: the frame loop, run in simulated time by the host and the tests; nothing sleeps.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        internal static double current;

        public static float timeScale = 1f;

        public static float deltaTime
        {
            get { return Simulation.FrameTime * timeScale; }
        }

        public static float unscaledDeltaTime
        {
            get { return Simulation.FrameTime; }
        }

        public static float time
        {
            get { return (float)current; }
        }

        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// Not part of Unity: what drives the frames here. Each step runs the pending Starts, the
    /// Updates, the coroutines that are due, OnGUI, then the scene loads asked for in the frame.
    /// </summary>
    public static class Simulation
    {
        public const float FrameTime = 1f / 30f;

        static readonly List<Action> endOfFrame = new List<Action>();
        static bool inFrame;

        /// <summary>
        /// Inside a frame the work waits for the frame's end, as Unity's scene loads do.
        /// </summary>
        internal static void AtEndOfFrame(Action work)
        {
            if (inFrame)
                endOfFrame.Add(work);
            else
                work();
        }

        public static void Step()
        {
            inFrame = true;
            Time.frameCount++;
            Time.current += Time.deltaTime;
            GUI.labels.Clear();
            MonoBehaviour[] scripts = MonoBehaviour.all.ToArray();
            foreach (MonoBehaviour mb in scripts)
            {
                if (!mb.destroyed && !mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    mb.Send("Start");
                }
            }
            foreach (MonoBehaviour mb in scripts)
            {
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled)
                    mb.Send("Update");
            }
            foreach (Coroutine c in Coroutine.running.ToArray())
                c.Tick();
            foreach (MonoBehaviour mb in scripts)
            {
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled)
                    mb.Send("OnGUI");
            }
            inFrame = false;
            while (endOfFrame.Count > 0)
            {
                Action work = endOfFrame[0];
                endOfFrame.RemoveAt(0);
                work();
            }
            Coroutine.running.RemoveAll(c => c.done);
            MonoBehaviour.all.RemoveAll(mb => mb.destroyed);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++)
                Step();
        }

        /// <summary>
        /// Destroys every object and forgets the scenes, the clock and the input, for a fresh start.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.Where(x => x.transform.parent == null).ToArray())
                Object.Destroy(go);
            GameObject.all.Clear();
            MonoBehaviour.all.Clear();
            Coroutine.running.Clear();
            endOfFrame.Clear();
            SceneManager.Reset();
            Time.current = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.mousePosition = Vector3.zero;
            GUI.labels.Clear();
        }
    }
}
