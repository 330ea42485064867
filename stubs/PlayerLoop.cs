// Stand-in for Unity (UnityEngine): the part of Unity's player loop that a host program drives.
// It runs one frame at a time (Awake, Start, triggers, Update, OnGUI, then destruction, with
// OnDestroy, and scene loading) and resets everything between tests. Written here; it is not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static string sceneToLoad;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Set by Application.Quit: the host's loop ends.
        public static bool quit;

        // The names of the clips started, for the host to show.
        public static readonly List<string> clipsStarted = new List<string>();

        // Ends every object, kept ones too, and starts again with saves in dataPath.
        public static void Reset(string dataPath)
        {
            foreach (GameObject go in objects.ToList()) Kill(go);
            doomed.Clear();
            touching.Clear();
            clipsStarted.Clear();
            sceneToLoad = null;
            quit = false;
            Time.timeScale = 1;
            SceneManager.Reset();
            RewardBasedVideoAd.Reset();
            Directory.CreateDirectory(dataPath);
            Application.persistentDataPath = dataPath;
        }

        public static void Frame(float step)
        {
            Time.unscaledDeltaTime = step;
            Time.deltaTime = step * Time.timeScale;
            Time.realtimeSinceStartup += step;
            GUI.labels.Clear();

            foreach (MonoBehaviour b in Scripts())
                if (Runs(b) && !b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            foreach (MonoBehaviour b in Scripts())
                if (Runs(b) && b.enabled && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            Triggers();
            foreach (MonoBehaviour b in Scripts())
                if (Runs(b) && b.enabled && b.started)
                    Send(b, "Update");
            foreach (MonoBehaviour b in Scripts())
                if (Runs(b) && b.enabled && b.started)
                    Send(b, "OnGUI");

            foreach (GameObject go in doomed.ToList()) Kill(go);
            doomed.Clear();
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject go in objects.ToList())
                    if (!go.transform.root.gameObject.kept) Kill(go);
                SceneManager.Loaded(scene);
            }
        }

        static List<MonoBehaviour> Scripts() => objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();

        static bool Runs(Component c) => !c.gameObject.destroyed && !c.gameObject.dying && c.gameObject.activeInHierarchy;

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (b.awoken) Send(b, "OnDestroy");
            go.destroyed = true;
            objects.Remove(go);
            go.transform.SetParent(null, false);
            foreach (Transform child in go.transform) Kill(child.gameObject);
        }

        // OnTriggerEnter, Stay and Exit go to the scripts on both objects while two enabled
        // colliders overlap and one of them is a trigger.
        static void Triggers()
        {
            Collider[] all = Physics.Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject
                        && Vector3.Distance(all[i].WorldCenter, all[j].WorldCenter) <= all[i].Radius + all[j].Radius)
                        now.Add((all[i], all[j]));
            foreach (var pair in now)
                Tell(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Except(now))
                Tell(pair, "OnTriggerExit");
            touching = now;
        }

        static void Tell((Collider a, Collider b) pair, string message)
        {
            foreach (MonoBehaviour s in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (!s.gameObject.destroyed) Send(s, message, pair.b);
            foreach (MonoBehaviour s in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (!s.gameObject.destroyed) Send(s, message, pair.a);
        }

        // Calls the script's method of that name, private ones included, if it has one.
        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo m))
                messages[key] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }
    }
}
