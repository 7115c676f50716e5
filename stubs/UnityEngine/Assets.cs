// Stand-in for the Unity engine: assets, Resources, PlayerPrefs and WWW. Not Unity's code. The
// game's art and voices are not part of the project: a Sprite or AudioClip load answers with a
// blank placeholder named by its path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
    }

    public class AudioClip : Object { }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; private set; }
        public int height { get; private set; }

        /// <summary>Takes the size from a PNG's header; false, size unchanged, for anything else.</summary>
        public bool LoadImage(byte[] data)
        {
            byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
            if (data.Length < 24 || !data.AsSpan(0, 8).SequenceEqual(signature))
                return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public static class Resources
    {
        /// <summary>Reads under dataPath/Resources; a TextAsset from path.csv or path.txt, null when missing.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(Sprite))
                return new Sprite { name = path };
            if (systemTypeInstance == typeof(AudioClip))
                return new AudioClip { name = path };
            foreach (var extension in new[] { ".csv", ".txt" })
            {
                var file = Path.Combine(Application.dataPath, "Resources", path + extension);
                if (systemTypeInstance == typeof(TextAsset) && File.Exists(file))
                    return new TextAsset(File.ReadAllText(file));
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public enum AudioType { OGGVORBIS }

    public class WWW : IDisposable
    {
        readonly string path;

        /// <summary>A file:/// url; its clip is a placeholder named by the file's path.</summary>
        public WWW(string url) => path = new Uri(url).LocalPath;

        public AudioClip GetAudioClip() => new AudioClip { name = path };

        /// <summary>The stand-in holds nothing to release.</summary>
        public void Dispose() { }
    }
}
