// Stand-in for the Unity engine's UnityEngine.Networking: a request that reads a file:/// url.
// Not Unity's code; an audio clip is a placeholder named by the file's path.
using System;
using System.IO;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        internal string path;

        public bool isNetworkError { get; private set; }
        public string error { get; private set; }

        public UnityWebRequest SendWebRequest()
        {
            isNetworkError = !File.Exists(path);
            error = isNetworkError ? "Cannot read " + path : null;
            return this;
        }

        public void Dispose() { }
    }

    public static class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType) =>
            new UnityWebRequest { path = new Uri(uri).LocalPath };
    }

    public static class DownloadHandlerAudioClip
    {
        public static AudioClip GetContent(UnityWebRequest www) => new AudioClip { name = www.path };
    }
}
