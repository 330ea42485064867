// Stand-in for Unity (UnityEngine): objects, components, transforms, time, input, sound and the
// other engine parts that the game's scripts call. Written here from those calls; it is not
// Unity's code, and no renderer, sound output or physics engine stands behind it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal virtual bool Gone => false;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool noA = a is null || a.Gone, noB = b is null || b.Gone;
            return noA || noB ? noA && noB : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => $"{name} ({GetType().Name})";

        static GameObject Owner(Object o) => o as GameObject ?? ((Component)o).gameObject;

        // Destroy takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Given a component, this marks its whole GameObject for removal, unlike Unity, where
            // destroying a component removes only that component.
            GameObject go = Owner(obj);
            go.dying = true;
            PlayerLoop.doomed.Add(go);
        }

        public static void DontDestroyOnLoad(Object target) => Owner(target).transform.root.gameObject.kept = true;

        public static T[] FindObjectsOfType<T>() where T : Object =>
            PlayerLoop.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();

        // A deep copy of the object and its children. Each component is copied field by field, and a
        // reference that pointed inside the original points at its copy.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject source = Owner(original), copy = Copy(source, map);
            foreach (var pair in map)
                if (pair.Key is Component from)
                    for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.IsDefined(typeof(NonSerializedAttribute)))
                            {
                                object value = f.GetValue(from);
                                // Every instance field not marked NonSerialized is copied, private
                                // ones too, unlike Unity, which copies only serialized fields and
                                // leaves a private field without SerializeField at its default.
                                f.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out Object inside) ? inside : value);
                            }
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform.GetType()) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Skip(1))
                map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.transform)
                Copy(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true, dying, destroyed, kept;
        internal readonly List<Component> components = new List<Component>();

        // A RectTransform among the types replaces the Transform, as for Unity's UI objects.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(t);
            PlayerLoop.objects.Add(this);
        }

        internal override bool Gone => destroyed;
        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // A subclass counts: GetComponent<Collider>() finds a CharacterController.
        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default;
        }

        // Itself first, then its active children, depth first.
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
                if (found == null && child.gameObject.active)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        // An active object by name, or by a path such as "Canvas/Clip/Kule".
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            return PlayerLoop.objects.FirstOrDefault(go => go.activeInHierarchy && !go.dying && Matches(go.transform, path, path.Length - 1));
        }

        static bool Matches(Transform t, string[] path, int i) =>
            t != null && t.gameObject.name == path[i] && (i == 0 || Matches(t.parent, path, i - 1));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal override bool Gone => gameObject.destroyed;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
    }

    // Position and rotation are world values made from the local ones; scale is kept but does not
    // change the children's positions.
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        [NonSerialized] Transform parentTransform;
        [NonSerialized] readonly List<Transform> children = new List<Transform>();

        public Transform parent => parentTransform;

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Transform root => parent is null ? this : parent.root;
        public Transform GetChild(int index) => children[index];

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            if (worldPosition != position)
                rotation = Quaternion.LookRotation(worldPosition - position);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public static class Time
    {
        public static float timeScale = 1;
        // deltaTime is the frame's step times timeScale.
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    // No keyboard, mouse or pad stands behind it: every axis and button reads zero.
    public static class Input
    {
        public static Vector3 mousePosition => Vector3.zero;
        public static float GetAxis(string axisName) => 0;
        public static bool GetButton(string buttonName) => false;
        public static bool GetButtonDown(string buttonName) => false;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is always 1280 by 720 here, unlike Unity, which reports the real window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; }
        /// <summary>
        /// Only sets the flag that Program's loop checks, where Unity would close the player.
        /// </summary>
        public static void Quit() => PlayerLoop.quit = true;
    }

    public static class QualitySettings
    {
        static int level;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing, unlike Unity, which draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        // The active camera tagged MainCamera.
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float reach = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2) / (Screen.height / 2f);
            Vector3 right = transform.rotation * new Vector3(1, 0, 0), up = transform.rotation * Vector3.up;
            return new Ray(transform.position, transform.forward + right * ((pos.x - Screen.width / 2f) * reach) + up * ((pos.y - Screen.height / 2f) * reach));
        }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    // Plays nothing: it keeps a clip "playing" for the clip's length of real time and logs its name.
    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        float playingUntil;
        public bool isPlaying => Time.realtimeSinceStartup < playingUntil;
        public void Stop() => playingUntil = 0;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            playingUntil = Math.Max(playingUntil, Time.realtimeSinceStartup + clip.length);
            PlayerLoop.clipsStarted.Add(clip.name);
        }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal string state;
        public void SetBool(string name, bool value) => bools[name] = value;
        public void Play(string stateName) => state = stateName;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        // The texts drawn this frame.
        public static readonly List<string> labels = new List<string>();
        public static void Label(Rect position, string text, GUIStyle style) => labels.Add(text);
    }
}
