// Stand-in for the Unity engine (UnityEngine): the scene's bookkeeping (live objects, waking, sleeping, destroying).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> framed = new List<Component>(); // woken components with Start/Update/LateUpdate/FixedUpdate
        static readonly List<(Object target, float time)> pendingDestroys = new List<(Object, float)>();

        internal static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear();
            framed.Clear();
            pendingDestroys.Clear();
        }

        internal static void Register(GameObject g) => objects.Add(g);
        internal static List<GameObject> Objects() => objects;

        // Awake (once) and OnEnable for a component whose object is active in the scene.
        internal static void Wake(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            Messages messages = Messages.Of(c.GetType());
            if (!c.awoken)
            {
                c.awoken = true;
                if (messages.HasFrameMessages) framed.Add(c);
                Messages.Call(c, messages.Awake);
            }
            if (!c.enabledLive && c.IsEnabled && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                c.enabledLive = true;
                Messages.Call(c, messages.OnEnable);
            }
        }

        static void Sleep(Component c)
        {
            if (!c.enabledLive) return;
            c.enabledLive = false;
            Messages.Call(c, Messages.Of(c.GetType()).OnDisable);
        }

        internal static void Activate(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray()) Wake(c);
            foreach (Transform child in g.transform) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject g)
        {
            if (g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
            {
                Sleep(c);
                if (c is MonoBehaviour behaviour) Scheduler.Stop(behaviour, _ => true);
            }
            foreach (Transform child in g.transform) Deactivate(child.gameObject);
        }

        internal static void ActiveMayHaveChanged(GameObject g, bool wasActive)
        {
            bool now = g.activeInHierarchy;
            if (!wasActive && now) Activate(g);
            else if (wasActive && !now) Deactivate(g);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Wake(b);
            else Sleep(b);
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            if (!Object.IsNull(target)) pendingDestroys.Add((target, delay > 0f ? Time.time + delay : float.NegativeInfinity));
        }

        // End of frame: destroys what is due (and what OnDestroy destroys in turn).
        internal static void RunDestroys()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                List<(Object target, float time)> due = pendingDestroys.FindAll(p => p.time <= Time.time);
                if (due.Count == 0) break;
                pendingDestroys.RemoveAll(p => p.time <= Time.time);
                foreach ((Object target, float _) in due) DestroyNow(target);
            }
            framed.RemoveAll(c => c.destroyed);
        }

        internal static void DestroyNow(Object target)
        {
            if (Object.IsNull(target)) return;
            switch (target)
            {
                case GameObject g when g.template:
                case Component c when c.gameObject.template:
                    Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                    break;
                case GameObject g:
                    DestroyTree(g);
                    break;
                case Transform t:
                    Debug.LogError($"Can't destroy Transform component of '{t.name}'. Destroy the game object instead.");
                    break;
                case Component c:
                    Sleep(c);
                    Forget(c);
                    if (c.awoken) Messages.Call(c, Messages.Of(c.GetType()).OnDestroy);
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                    break;
                default:
                    target.destroyed = true;
                    break;
            }
        }

        static void DestroyTree(GameObject root)
        {
            var tree = new List<GameObject>();
            Collect(root, tree);
            if (tree.Exists(g => g.dying)) return;
            tree.ForEach(g => g.dying = true);
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray()) Sleep(c);
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                {
                    Forget(c);
                    if (c.awoken) Messages.Call(c, Messages.Of(c.GetType()).OnDestroy);
                }
            root.transform.DetachDestroyed();
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components) c.destroyed = true;
                g.destroyed = true;
                objects.Remove(g);
            }
        }

        static void Collect(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (Transform child in g.transform) Collect(child.gameObject, into);
        }

        static void Forget(Component c)
        {
            if (c is MonoBehaviour behaviour)
            {
                Scheduler.Stop(behaviour, _ => true);
                Scheduler.CancelInvoke(behaviour, null);
            }
        }

        internal static List<Object> FindObjects(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject g in objects)
            {
                if (!g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) found.Add(g);
                foreach (Component c in g.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found;
        }

        internal static void RunStarts()
        {
            foreach (Component c in framed.ToArray())
            {
                if (c.started || c.destroyed || !c.enabledLive) continue;
                c.started = true;
                if (Messages.Call(c, Messages.Of(c.GetType()).Start) is IEnumerator routine && c is MonoBehaviour behaviour)
                    Scheduler.Start(behaviour, routine, null, null);
            }
        }

        internal static void RunFrameMessage(Func<Messages, MethodInfo> message)
        {
            foreach (Component c in framed.ToArray())
                if (c.started && c.enabledLive && !c.destroyed) Messages.Call(c, message(Messages.Of(c.GetType())));
        }

        // OnApplicationPause / OnApplicationQuit go to every woken component of an active object.
        internal static void Broadcast(Func<Messages, MethodInfo> message, params object[] args)
        {
            foreach (GameObject g in objects.ToArray())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray())
                        if (c.awoken && !c.destroyed) Messages.Call(c, message(Messages.Of(c.GetType())), args);
        }

        internal static void DestroyAll()
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.Parent == null) DestroyNow(g);
            pendingDestroys.Clear();
        }
    }
}
