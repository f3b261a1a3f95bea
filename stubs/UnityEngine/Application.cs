// Stand-in for Unity's Application, Resources and PlayerPrefs. Resources come from the game's
// src/Resources folder (copied beside the build); audio clips are blank short clips; prefabs are
// the ones the player builds. The data folder is named by the setting GAME_DATA (default userdata/).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android
    }

    public static class Application
    {
        /// <summary>The game ships for Android phones only.</summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static string persistentDataPath => Environment.GetEnvironmentVariable("GAME_DATA") is string dir && dir.Length > 0 ? dir : "userdata/";

        /// <summary>The level is loaded at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            Engine.LoadLevel(name);
        }

        public static void Quit()
        {
            Engine.Print("application: quit");
            Engine.quit = true;
        }

        public static void OpenURL(string url)
        {
            Engine.Print("open url: " + url);
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            if (path.StartsWith("Audio/"))
            {
                return new AudioClip { name = path.Substring(6), length = 0.2f };
            }
            if (path.StartsWith("Prefab/"))
            {
                return Engine.Prefab(path.Substring(7));
            }
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    /// <summary>Values kept in the file PlayerPrefs.txt (key=value lines) in the data folder.</summary>
    public static class PlayerPrefs
    {
        public static int GetInt(string key)
        {
            string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
            string line = File.Exists(file) ? File.ReadAllLines(file).FirstOrDefault(l => l.StartsWith(key + "=")) : null;
            return line == null ? 0 : int.Parse(line.Substring(key.Length + 1));
        }
    }
}
