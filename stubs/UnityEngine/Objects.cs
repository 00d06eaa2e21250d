// Stand-in for Unity's object model: Object (destroyed objects equal null), GameObject with its components and
// active state, Component, Behaviour and MonoBehaviour (Awake, OnEnable, OnDisable and OnDestroy called by name
// through reflection as Unity does; Start, Update and coroutines are run by EngineLoop). Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> s_live = new List<Object>();
        internal bool m_destroyed;
        private string m_name = string.Empty;

        public Object()
        {
            lock (s_live) s_live.Add(this);
        }

        public virtual string name
        {
            get => m_name;
            set => m_name = value ?? string.Empty;
        }

        public static void Destroy(Object obj)
        {
            if (obj) EngineLoop.QueueDestroy(obj);
        }

        /// <summary>
        /// Does nothing here, whereas Unity marks the object to survive scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.m_destroyed;
            bool bNull = b is null || b.m_destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => obj is not null && !obj.m_destroyed;

        public override bool Equals(object other) => other is Object o ? this == o : other is null && m_destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        internal void MarkDestroyed()
        {
            m_destroyed = true;
            lock (s_live) s_live.Remove(this);
        }
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            lock (Object.s_live) return Object.s_live.OfType<T>().ToArray();
        }
    }

    public class ScriptableObject : Object { }

    public class Material : Object { }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot argument is dropped here, whereas Unity's Sprite keeps it and reports it
        /// through its pivot property.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        private bool m_activeSelf = true;

        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components != null && components.Contains(typeof(RectTransform));
            transform = rect ? new RectTransform() : new Transform();
            Attach(transform);
            if (components == null) return;
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform) && type != typeof(Transform)) AddComponent(type);
            }
        }

        public GameObject gameObject => this;
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy => m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            if (activeInHierarchy && component is Behaviour behaviour) behaviour.Activate();
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => m_components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>() => transform.GetComponentInParent<T>();

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            EngineLoop.OnActiveChanged(this, was);
        }

        public static GameObject Find(string name)
        {
            GameObject[] all = Resources.FindObjectsOfTypeAll<GameObject>();
            if (name.Contains('/'))
                return all.FirstOrDefault(go => go.activeInHierarchy && go.transform.GetPath() == name.TrimStart('/'));
            return all.FirstOrDefault(go => go.activeInHierarchy && go.name == name);
        }

        private void Attach(Component component)
        {
            component.m_gameObject = this;
            m_components.Add(component);
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject?.transform;

        public override string name
        {
            get => m_gameObject?.name ?? string.Empty;
            set { if (m_gameObject != null) m_gameObject.name = value; }
        }

        public T GetComponent<T>() => m_gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;
        internal bool m_awoken;
        internal bool m_onEnableCalled;
        internal bool m_started;

        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (gameObject.activeInHierarchy) Activate();
            }
        }

        public bool isActiveAndEnabled => !m_destroyed && m_enabled && gameObject.activeInHierarchy;

        // Brings the script's state in line with its GameObject: Awake once, then OnEnable or OnDisable.
        internal void Activate()
        {
            if (m_destroyed) return;
            bool shouldRun = m_enabled && gameObject.activeInHierarchy;
            // Here Awake waits until the script is enabled as well as active, whereas Unity calls
            // Awake as soon as its GameObject is active, even when the script is disabled.
            if (shouldRun && !m_awoken)
            {
                m_awoken = true;
                Invoke("Awake");
            }
            if (shouldRun && !m_onEnableCalled && !m_destroyed)
            {
                m_onEnableCalled = true;
                Invoke("OnEnable");
            }
            else if (!shouldRun && m_onEnableCalled)
            {
                m_onEnableCalled = false;
                Invoke("OnDisable");
                if (this is MonoBehaviour mb) EngineLoop.StopCoroutines(mb, null);
            }
        }

        private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        internal object Invoke(string method)
        {
            MethodInfo info;
            lock (s_methods)
            {
                Type type = GetType();
                if (!s_methods.TryGetValue((type, method), out info))
                {
                    for (Type t = type; t != null && info == null; t = t.BaseType)
                        info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    s_methods[(type, method)] = info;
                }
            }
            if (info == null) return null;
            try
            {
                return info.Invoke(this, null);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException ?? ex);
                return null;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            return EngineLoop.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) EngineLoop.StopCoroutines(this, routine);
        }

        public void StopAllCoroutines() => EngineLoop.StopCoroutines(this, null);
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here, whereas Unity reports the actual window or display size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    // A root Canvas covers the screen: its RectTransform takes the screen's size, centred on it.
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }

        /// <summary>
        /// Does nothing here, whereas Unity runs the pending canvas and layout updates at once.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}
