// Stand-in for the Unity engine's player loop: not Unity. It sends the script messages by
// reflection as Unity does (Awake, OnEnable, OnDisable, Start, Update, LateUpdate), steps
// coroutines once a frame and runs the layout pass. An exception in a script is logged and the
// loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        static readonly HashSet<Component> awake = new HashSet<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static bool rebuildingLayout;

        /// <summary>Forgets every object, as a new scene does.</summary>
        public static void Reset()
        {
            GameObject.all.Clear();
            awake.Clear();
            started.Clear();
            coroutines.Clear();
            EventSystem.current = null;
            Keyboard.current.Release();
        }

        /// <summary>One frame: Start, Update, coroutines, LateUpdate, then the layout pass.</summary>
        public static void RunFrame()
        {
            List<MonoBehaviour> scripts = GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts)
                if (script.isActiveAndEnabled && started.Add(script))
                    Send(script, "Start");
            foreach (MonoBehaviour script in scripts)
                if (script.isActiveAndEnabled && started.Contains(script))
                    Send(script, "Update");
            foreach (var coroutine in coroutines.ToList())
                if (!coroutine.owner.gameObject.activeInHierarchy || !Step(coroutine.routine))
                    coroutines.Remove(coroutine);
            foreach (MonoBehaviour script in scripts)
                if (script.isActiveAndEnabled && started.Contains(script))
                    Send(script, "LateUpdate");
            LayoutPass();
            Keyboard.current.Release();
        }

        /// <summary>Runs an action as Unity runs a script's code: an exception is logged, not thrown.</summary>
        public static void Try(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException t ? t.InnerException : e);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (Step(routine))
                coroutines.Add((owner, routine));
        }

        /// <summary>Runs a coroutine to its next yield; false once it has ended or thrown.</summary>
        static bool Step(IEnumerator routine)
        {
            bool running = false;
            Try(() => running = routine.MoveNext());
            return running;
        }

        internal static void Wake(Component component)
        {
            if (awake.Add(component))
                Send(component, "Awake");
            if (component is Behaviour behaviour && behaviour.enabled)
                Send(component, "OnEnable");
        }

        /// <summary>Sends Awake and OnEnable, or OnDisable, where an activation change reached.</summary>
        internal static void ActivationChanged(GameObject changed, bool wasActiveInHierarchy)
        {
            bool now = changed.activeInHierarchy;
            if (now == wasActiveInHierarchy)
                return;
            foreach (Component component in ActiveTree(changed).SelectMany(g => g.components).ToList())
            {
                if (now)
                    Wake(component);
                else if (component is Behaviour behaviour && behaviour.enabled && awake.Contains(component))
                    Send(component, "OnDisable");
            }
        }

        /// <summary>Layout inputs, then layout, on every active object, children first.</summary>
        internal static void LayoutPass()
        {
            rebuildingLayout = true;
            foreach (GameObject root in GameObject.all.Where(g => g.transform.parent == null).ToList())
                if (root.activeSelf)
                    Layout(root.transform);
            rebuildingLayout = false;
        }

        static void Layout(Transform transform)
        {
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.activeSelf)
                    Layout(child);
            foreach (Component component in transform.gameObject.components.ToList())
            {
                if (component is Behaviour behaviour && !behaviour.enabled)
                    continue;
                if (component is ILayoutElement element)
                    Try(() => { element.CalculateLayoutInputHorizontal(); element.CalculateLayoutInputVertical(); });
                if (component is ILayoutController controller)
                    Try(() => { controller.SetLayoutHorizontal(); controller.SetLayoutVertical(); });
            }
        }

        static IEnumerable<GameObject> ActiveTree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => ActiveTree(c.gameObject)));

        /// <summary>Calls the message method that the component's class declares, as Unity does.</summary>
        static void Send(Component component, string message)
        {
            for (Type type = component.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    Try(() => method.Invoke(component, null));
                    return;
                }
            }
        }
    }
}
