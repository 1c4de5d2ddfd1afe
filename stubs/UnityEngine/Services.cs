// Stand-in for the Unity engine (not Unity itself): PlayerPrefs in a file, Resources, scene loads,
// Application, Debug and WWW (a real HTTP GET, which honours the http_proxy setting).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        internal static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs()
        {
            if (prefs == null)
            {
                prefs = new Dictionary<string, string>();
                foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
                {
                    string[] pair = line.Split('\t', 2);
                    prefs[pair[0]] = pair[1];
                }
            }
            return prefs;
        }

        public static bool HasKey(string key)
        {
            return Prefs().ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return HasKey(key) ? int.Parse(prefs[key]) : 0;
        }

        public static string GetString(string key)
        {
            return HasKey(key) ? prefs[key] : "";
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static void SetString(string key, string value)
        {
            Prefs()[key] = value;
            File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load<Object>(path);
        }

        // A prefab that the host registered, else a sprite from Resources/<path>.png beside the build.
        public static T Load<T>(string path) where T : Object
        {
            if (Player.prefabs.ContainsKey(path))
            {
                return Player.prefabs[path] as T;
            }
            bool found = File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"));
            return found ? new Sprite { name = Path.GetFileName(path) } as T : null;
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("quit");
            Player.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    // The download is done when the object is made; a failed one leaves text empty and no texture.
    public class WWW
    {
        public string text = "";
        public Texture2D texture;

        public WWW(string url)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    byte[] bytes = client.GetByteArrayAsync(url).Result;
                    text = Encoding.UTF8.GetString(bytes);
                    texture = new Texture2D { name = Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath) };
                }
            }
            catch (Exception)
            {
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene changes at the start of the next frame.
        public static void LoadSceneAsync(int sceneBuildIndex)
        {
            Player.scene = sceneBuildIndex;
        }
    }
}
