// Stand-in for Unity's UnityEngine assets: Sprite, AudioClip, TextAsset, AudioSource and Resources.
// Resources reads the folder Resources/ beside the program: <path>.json is a view file (a prefab, loaded once
// and cached; see ViewFile.cs), <path>.txt a text asset. There is no art or sound: Load<Sprite> and
// Load<AudioClip> give a blank placeholder named after the path (clips last 10 s of game time).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        internal TextAsset(string name, string text) { this.name = name; this.text = text; }
    }

    /// <summary>Plays on the game clock: isPlaying until the clip's length has passed or Stop.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float pitch = 1f;
        public float volume = 1f;

        double playingUntil = -1;

        public bool isPlaying { get { return Player.Now < playingUntil; } }

        public void Play() { playingUntil = clip != null ? Player.Now + clip.length : -1; }

        public void Stop() { playingUntil = -1; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        /// <summary>A view file gives a prefab; else a text file a TextAsset; else "Audio/..." a blank clip; else null.</summary>
        public static Object Load(string path)
        {
            Object found = LoadView(path);
            if (found is null) found = LoadText(path);
            if (found is null && path.StartsWith("Audio/")) found = Placeholder<AudioClip>(path);
            return found;
        }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(Sprite) || typeof(T) == typeof(AudioClip)) return Placeholder<T>(path);
            if (typeof(T) == typeof(TextAsset)) return (T)(Object)LoadText(path);
            if (typeof(T) == typeof(GameObject)) return (T)(Object)LoadView(path);
            return Load(path) as T;
        }

        static GameObject LoadView(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            string file = Path.Combine(Folder, path + ".json");
            if (!File.Exists(file)) return null;
            prefab = ViewFile.Load(file);
            prefabs[path] = prefab;
            return prefab;
        }

        static TextAsset LoadText(string path)
        {
            string file = Path.Combine(Folder, path + ".txt");
            return File.Exists(file) ? new TextAsset(Path.GetFileName(path), File.ReadAllText(file)) : null;
        }

        internal static T Placeholder<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            if (!placeholders.TryGetValue(key, out Object asset))
            {
                asset = typeof(T) == typeof(AudioClip) ? new AudioClip { length = 10f } : (Object)new Sprite();
                asset.name = path;
                placeholders[key] = asset;
            }
            return (T)asset;
        }
    }
}
