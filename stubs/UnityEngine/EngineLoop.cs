// Stand-in for Unity's player loop, the one entry point that only the stand-in has: a host calls
// EngineLoop.RunFrame(deltaTime) to advance Time, run Start (once) and Update on every active script, step the
// coroutines (yield null, WaitForSeconds, WaitForSecondsRealtime, AsyncOperation, nested coroutines) and then
// carry out the destroys queued during the frame. Also Time and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static int frameCount { get; internal set; }
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// Advances only by the deltaTime passed to RunFrame, not by wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Always true in this stub; Unity's isDone reports whether the operation has finished.
        /// </summary>
        public virtual bool isDone => true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal object m_waitingOn;
        internal float m_resumeAt;
        internal int m_lastStepFrame;
        internal bool m_done;
    }

    public static class EngineLoop
    {
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<Object> s_pendingDestroy = new List<Object>();

        public static void RunFrame(float deltaTime)
        {
            Time.frameCount++;
            // There is no timeScale here, so scaled and unscaled time always move together, while
            // Unity scales deltaTime and time by Time.timeScale.
            Time.deltaTime = deltaTime;
            Time.unscaledDeltaTime = deltaTime;
            Time.time += deltaTime;
            Time.unscaledTime += deltaTime;

            MonoBehaviour[] scripts = Resources.FindObjectsOfTypeAll<MonoBehaviour>();
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.isActiveAndEnabled || script.m_started) continue;
                script.m_started = true;
                if (script.Invoke("Start") is IEnumerator routine) script.StartCoroutine(routine);
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (script.isActiveAndEnabled && script.m_started) script.Invoke("Update");
            }

            foreach (Coroutine coroutine in s_coroutines.ToArray())
            {
                if (coroutine.m_done) continue;
                if (!coroutine.m_owner || !coroutine.m_owner.gameObject.activeInHierarchy) coroutine.m_done = true;
                else if (coroutine.m_lastStepFrame < Time.frameCount && IsReady(coroutine)) Step(coroutine);
            }
            s_coroutines.RemoveAll(c => c.m_done);

            while (s_pendingDestroy.Count > 0)
            {
                Object obj = s_pendingDestroy[0];
                s_pendingDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!s_pendingDestroy.Contains(obj)) s_pendingDestroy.Add(obj);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { m_owner = owner, m_routine = routine };
            s_coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Coroutine only)
        {
            foreach (Coroutine coroutine in s_coroutines)
            {
                if (coroutine.m_owner == owner && (only == null || only == coroutine)) coroutine.m_done = true;
            }
        }

        // Runs Awake/OnEnable/OnDisable on every script below a GameObject whose active state in the hierarchy changed.
        internal static void OnActiveChanged(GameObject go, bool wasActive)
        {
            if (go.activeInHierarchy == wasActive) return;
            foreach (Behaviour behaviour in Below(go).SelectMany(g => g.m_components.OfType<Behaviour>()).ToArray())
                behaviour.Activate();
        }

        private static IEnumerable<GameObject> Below(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                foreach (GameObject below in Below(child.gameObject)) yield return below;
            }
        }

        private static bool IsReady(Coroutine coroutine)
        {
            switch (coroutine.m_waitingOn)
            {
                case WaitForSeconds _: return Time.time >= coroutine.m_resumeAt;
                // Counts the host's deltaTime rather than real time as Unity does, so the wait
                // lasts however many frames the host needs, however long they take.
                case WaitForSecondsRealtime _: return Time.unscaledTime >= coroutine.m_resumeAt;
                case AsyncOperation operation: return operation.isDone;
                case Coroutine inner: return inner.m_done;
                // Any other yielded value, null included, resumes on the next frame; Unity gives
                // some yield types their own timing, such as the end of the frame.
                default: return true;
            }
        }

        private static void Step(Coroutine coroutine)
        {
            coroutine.m_lastStepFrame = Time.frameCount;
            try
            {
                if (!coroutine.m_routine.MoveNext())
                {
                    coroutine.m_done = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                coroutine.m_done = true;
                Debug.LogException(ex);
                return;
            }

            object current = coroutine.m_routine.Current;
            coroutine.m_waitingOn = current;
            if (current is WaitForSeconds seconds) coroutine.m_resumeAt = Time.time + seconds.m_Seconds;
            else if (current is WaitForSecondsRealtime realtime) coroutine.m_resumeAt = Time.unscaledTime + realtime.waitTime;
            else if (current is IEnumerator nested) coroutine.m_waitingOn = StartCoroutine(coroutine.m_owner, nested);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            if (obj is GameObject go)
            {
                foreach (GameObject below in Below(go).Reverse().ToArray())
                {
                    foreach (Component component in below.m_components.ToArray()) DestroyComponent(component);
                    below.MarkDestroyed();
                }
                go.transform.m_parent?.m_children.Remove(go.transform);
                return;
            }
            if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.m_components.Remove(c);
                return;
            }
            obj.MarkDestroyed();
        }

        private static void DestroyComponent(Component component)
        {
            if (component is Behaviour behaviour)
            {
                if (behaviour.m_onEnableCalled)
                {
                    behaviour.m_onEnableCalled = false;
                    behaviour.Invoke("OnDisable");
                }
                if (behaviour is MonoBehaviour mb) StopCoroutines(mb, null);
                if (behaviour.m_awoken) behaviour.Invoke("OnDestroy");
            }
            component.MarkDestroyed();
        }
    }
}
