// Stand-in for the Unity engine: the player loop (objects, lifecycle, coroutines, invokes, destroys)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs the simulated player loop the host drives through Frame: time and input advance, queued
    /// Starts run, then Update, ready coroutines, due invokes, ITick behaviours, LateUpdate,
    /// end-of-frame coroutines, due destroys and scene loads, after which destroyed or finished
    /// entries are pruned. Messages go through Call, which fills missing arguments with parameter
    /// defaults, logs exceptions instead of throwing, and turns an IEnumerator result, except from
    /// Awake, into a coroutine. A coroutine's first step runs at once, and a yielded IEnumerator
    /// becomes a child that stopping the parent also stops. While Build runs, Refresh does not
    /// activate objects of the scene being built.
    /// </summary>
    internal interface ITick { void Tick(); }

    internal static class World
    {
        sealed class InvokeEntry { public MonoBehaviour mb; public string name; public float due, rate; public bool dead; }

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<Behaviour> s_tickers = new List<Behaviour>();
        static List<MonoBehaviour> s_startQueue = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float due)> s_destroys = new List<(Object, float)>();
        static int s_building, s_buildScene;
        internal static int s_phase;

        internal static bool Building => s_building > 0;
        internal static bool Deferred(GameObject go) => s_building > 0 && go.Root.m_scene == s_buildScene;
        internal static int SceneForNewObjects() => Building ? s_buildScene : SceneManager.ActiveHandle;

        internal static void Register(GameObject go) => s_objects.Add(go);
        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb) s_behaviours.Add(mb);
            if (c is ITick && c is Behaviour b) s_tickers.Add(b);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            for (int i = 0; i < s_objects.Count; i++) { var go = s_objects[i]; if (go.IsLive) yield return go; }
        }

        internal static void Build(int scene, Action build)
        {
            int prev = s_buildScene; s_buildScene = scene; s_building++;
            try { build(); } catch (Exception e) { Debug.LogException(e); }
            finally { s_building--; s_buildScene = prev; }
        }

        static List<Component> Subtree(GameObject go)
        {
            var l = new List<Component>();
            go.Walk(true, g => l.AddRange(g.m_comps));
            return l;
        }

        internal static void Refresh(GameObject go)
        {
            foreach (var c in Subtree(go))
            {
                if (c.m_destroyed || c.m_go == null) continue;
                if (c.m_go.IsLiveActive) { if (!Deferred(c.m_go)) c.Activate(); }
                else c.Deactivate();
            }
        }

        internal static void QueueStart(MonoBehaviour mb) => s_startQueue.Add(mb);

        internal static object Call(MonoBehaviour mb, MethodInfo m, params object[] args)
        {
            if (m == null || mb.m_destroyed) return null;
            try
            {
                int n = m.GetParameters().Length;
                object[] a = n == 0 ? null : new object[n];
                for (int i = 0; i < n; i++) a[i] = args != null && i < args.Length ? args[i] : m.GetParameters()[i].DefaultValue;
                object r = m.Invoke(mb, a);
                if (r is IEnumerator e && m.Name != "Awake") return StartCoroutine(mb, e, m.Name, null);
                return r;
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        internal static bool CallMethod(MonoBehaviour mb, string name, object[] args, bool logMissing)
        {
            var m = Messages.Find(mb.GetType(), name);
            if (m == null)
            {
                if (logMissing) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return false;
            }
            Call(mb, m, args);
            return true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method, Coroutine parent)
        {
            if (routine == null) { Debug.LogError("Coroutine couldn't be started: routine is null"); return null; }
            if (owner.m_go == null || !owner.m_go.IsLiveActive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_owner = owner, m_routine = routine, m_method = method };
            owner.m_routines.Add(c); s_coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (c.m_done) return;
            bool more;
            try { more = c.m_routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); Finish(c); return; }
            if (c.m_done) return;
            if (!more) { Finish(c); return; }
            object y = c.m_routine.Current;
            c.m_frame = Time.frameCount + 1; c.m_phase = s_phase; c.m_kind = 0; c.m_child = null; c.m_wait = y;
            switch (y)
            {
                case WaitForSeconds ws: c.m_kind = 1; c.m_until = Time.time + ws.m_Seconds; break;
                case WaitForEndOfFrame _: c.m_kind = 2; c.m_frame = Time.frameCount; break;
                case Coroutine co: if (!co.m_done) { c.m_kind = 3; co.m_waiters.Add(c); } break;
                case AsyncOperation _: c.m_kind = 4; break;
                case IEnumerator e:
                    var ch = StartCoroutine(c.m_owner, e, null, c);
                    if (ch != null && !ch.m_done && !c.m_done) { c.m_kind = 3; c.m_child = ch; ch.m_waiters.Add(c); }
                    break;
            }
        }

        static void Finish(Coroutine c)
        {
            c.m_done = true;
            c.m_owner.m_routines.Remove(c);
            foreach (var w in c.m_waiters.ToArray()) if (!w.m_done && w.m_kind == 3) Step(w);
        }

        internal static void Stop(Coroutine c)
        {
            if (c.m_done) return;
            c.m_done = true;
            c.m_owner.m_routines.Remove(c);
            if (c.m_child != null) Stop(c.m_child);
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            int f = Time.frameCount;
            if (endOfFrame) return c.m_kind == 2 && (f > c.m_frame || c.m_phase == 1);
            switch (c.m_kind)
            {
                case 0: return f >= c.m_frame;
                case 1: return f >= c.m_frame && Time.time >= c.m_until;
                case 4: return f >= c.m_frame && ((AsyncOperation)c.m_wait).isDone;
                default: return false;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in s_coroutines.ToArray()) if (!c.m_done && Ready(c, endOfFrame)) Step(c);
        }

        // ---- invokes ----
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate) =>
            s_invokes.Add(new InvokeEntry { mb = mb, name = name, due = Time.time + time, rate = rate });
        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            foreach (var e in s_invokes) if (e.mb == (object)mb && (name == null || e.name == name)) e.dead = true;
        }
        static void RunInvokes()
        {
            foreach (var e in s_invokes.ToArray())
            {
                if (e.dead || Time.time < e.due) continue;
                if (e.mb.m_destroyed || !e.mb.m_go.IsLive) { e.dead = true; continue; }
                if (e.rate > 0f) e.due += e.rate; else e.dead = true;
                CallMethod(e.mb, e.name, null, true);
            }
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object o, float t) => s_destroys.Add((o, Time.time + t));

        internal static void DestroyNow(Object o)
        {
            if (o.m_destroyed) return;
            if (o is GameObject go)
            {
                var comps = Subtree(go);
                foreach (var c in comps) if (c is Behaviour b && b.m_live) { b.m_live = false; b.OnLive(false); }
                foreach (var c in comps) if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) Call(mb, mb.Msgs.OnDestroy);
                go.Walk(true, g => g.m_destroyed = true);
                foreach (var c in comps) Kill(c);
                var p = go.m_transform.m_parent;
                if (p != null) { p.m_children.Remove(go.m_transform); go.m_transform.m_parent = null; }
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                if (c is Behaviour b && b.m_live) { b.m_live = false; b.OnLive(false); }
                if (c is MonoBehaviour mb && mb.m_awoken) Call(mb, mb.Msgs.OnDestroy);
                Kill(c);
                c.m_go.m_comps.Remove(c);
            }
            else o.m_destroyed = true;
        }

        static void Kill(Component c)
        {
            c.m_destroyed = true;
            if (c is MonoBehaviour mb) { foreach (var r in mb.m_routines.ToArray()) Stop(r); CancelInvoke(mb, null); }
        }

        static void RunDestroys()
        {
            var due = new List<Object>();
            for (int i = 0; i < s_destroys.Count; i++)
                if (s_destroys[i].due <= Time.time) { due.Add(s_destroys[i].obj); s_destroys.RemoveAt(i--); }
            foreach (var o in due) DestroyNow(o);
        }

        // ---- the frame ----
        static void RunStarts()
        {
            while (s_startQueue.Count > 0)
            {
                var q = s_startQueue; s_startQueue = new List<MonoBehaviour>();
                foreach (var mb in q)
                {
                    mb.m_startQueued = false;
                    if (mb.m_destroyed || mb.m_started || !mb.m_live) continue;
                    mb.m_started = true;
                    Call(mb, mb.Msgs.Start);
                }
            }
        }

        static void Each(Func<Messages, MethodInfo> pick)
        {
            foreach (var mb in s_behaviours.ToArray())
                if (!mb.m_destroyed && mb.m_started && mb.m_live) { var m = pick(mb.Msgs); if (m != null) Call(mb, m); }
        }

        internal static void Frame(float step)
        {
            Time.Advance(step);
            Input.NextFrame();
            s_phase = 1;
            RunStarts();
            Each(m => m.Update);
            RunCoroutines(false);
            RunInvokes();
            foreach (var t in s_tickers.ToArray()) if (!t.m_destroyed && t.m_live) ((ITick)t).Tick();
            Each(m => m.LateUpdate);
            s_phase = 2;
            RunCoroutines(true);
            RunDestroys();
            s_phase = 3;
            SceneManager.ProcessLoads();
            s_phase = 0;
            s_objects.RemoveAll(g => g.m_destroyed);
            s_behaviours.RemoveAll(b => b.m_destroyed);
            s_tickers.RemoveAll(b => b.m_destroyed);
            s_coroutines.RemoveAll(c => c.m_done);
            s_invokes.RemoveAll(e => e.dead);
        }

        internal static void SendToBehaviours(GameObject go, Func<Messages, MethodInfo> pick, params object[] args)
        {
            foreach (var c in go.m_comps.ToArray())
                if (c is MonoBehaviour mb && mb.m_live) { var m = pick(mb.Msgs); if (m != null) Call(mb, m, args); }
        }

        internal static void PauseApp(bool paused)
        {
            foreach (var mb in s_behaviours.ToArray())
                if (!mb.m_destroyed && mb.m_awoken && mb.m_go.IsLiveActive) Call(mb, mb.Msgs.OnApplicationPause, paused);
        }

        internal static void Reset()
        {
            foreach (var go in s_objects)
            {
                go.m_destroyed = true;
                foreach (var c in go.m_comps) { c.m_destroyed = true; if (c is MonoBehaviour mb) mb.m_routines.Clear(); }
            }
            s_objects.Clear();
            s_behaviours.RemoveAll(b => b.m_destroyed);
            s_tickers.RemoveAll(b => b.m_destroyed);
            s_startQueue.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_destroys.Clear();
            s_building = 0; s_phase = 0;
        }
    }
}
