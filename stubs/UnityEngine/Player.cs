// Stand-in for the Unity engine (not Unity itself): the player loop that the host steps one frame at
// a time, the prefabs and scene builders that the host registers, and the renderer stand-in (Look).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static bool quit;
        internal static int frame;
        internal static int scene = -1;
        internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        internal static List<GameObject> destroyed = new List<GameObject>();
        static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        public static void Reset()
        {
            objects.Clear();
            prefabs.Clear();
            scenes.Clear();
            coroutines.Clear();
            destroyed.Clear();
            awoken.Clear();
            started.Clear();
            quit = false;
            scene = -1;
            PlayerPrefs.prefs = null;
        }

        public static void AddPrefab(string path, GameObject prefab)
        {
            objects.Remove(prefab);
            prefabs[path] = prefab;
        }

        public static void Step()
        {
            if (scene >= 0)
            {
                objects.RemoveAll(o => !Root(o.transform).gameObject.kept);
                Console.WriteLine("scene " + scene);
                Action build = scenes[scene];
                scene = -1;
                build();
            }
            Each("Awake", b => awoken.Add(b));
            Each("Start", b => b.enabled && started.Add(b));
            Each("Update", b => b.enabled && started.Contains(b));
            // Each coroutine resumes once a frame whatever it yielded, and one on an inactive
            // object only waits, unlike Unity, which honours yields such as WaitForSeconds and
            // stops the coroutines of a deactivated object.
            foreach (KeyValuePair<MonoBehaviour, IEnumerator> coroutine in coroutines.ToArray())
            {
                if (coroutines.Contains(coroutine) && coroutine.Key.gameObject.activeInHierarchy)
                {
                    MoveOn(coroutine);
                }
            }
            foreach (GameObject gone in destroyed)
            {
                gone.transform.parent?.children.Remove(gone.transform);
                objects.RemoveAll(o => Under(o.transform, gone.transform));
            }
            destroyed.Clear();
            coroutines.RemoveAll(c => !objects.Contains(c.Key.gameObject));
            frame++;
        }

        static void Each(string method, Func<MonoBehaviour, bool> when)
        {
            foreach (GameObject o in objects.ToArray())
            {
                foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToArray())
                {
                    MethodInfo m = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (o.activeInHierarchy && objects.Contains(o) && when(behaviour) && m != null)
                    {
                        Run(() => m.Invoke(behaviour, null));
                    }
                }
            }
        }

        internal static void MoveOn(KeyValuePair<MonoBehaviour, IEnumerator> coroutine)
        {
            Run(() =>
            {
                if (!coroutine.Value.MoveNext())
                {
                    coroutines.Remove(coroutine);
                }
            });
        }

        // An exception from a script is printed and the frame goes on, as in Unity.
        static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception cause = e is TargetInvocationException ? e.InnerException : e;
                Console.WriteLine(cause.GetType().Name + ": " + cause.Message);
            }
        }

        internal static Transform Root(Transform t)
        {
            return t.parent == null ? t : Root(t.parent);
        }

        static bool Under(Transform t, Transform top)
        {
            return t != null && (t == top || Under(t.parent, top));
        }

        // The renderer stand-in: what would be drawn, and what is heard.
        public static void Look()
        {
            foreach (GameObject o in objects.Where(o => o.activeInHierarchy))
            {
                SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
                TextMesh text = o.GetComponent<TextMesh>();
                AudioSource audio = o.GetComponent<AudioSource>();
                if (sprite != null || text != null)
                {
                    string look = sprite != null ? "sprite " + sprite.sprite?.name : "text alpha " + text.color.a;
                    Console.WriteLine(o.name + " " + look + " at " + o.transform.position + " scale " + o.transform.localScale);
                }
                if (audio != null && audio.isPlaying)
                {
                    Console.WriteLine(o.name + " playing at volume " + audio.volume);
                }
            }
        }
    }
}
