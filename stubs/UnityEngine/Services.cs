// Stand-in for the game engine's services: saved preferences in a file, JSON, resources (missing
// art is a blank placeholder), audio, camera, particles, 2D bodies, canvas groups, inspector
// attributes, and Social, a sign-in and leaderboard stand-in that signs in and prints what it is sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>Kept in one JSON file, written on every change, so saves outlive a run.</summary>
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static string s_Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "SpaceShooter");
        private static Store s_Store;

        /// <summary>Points the saves at another folder; the next read loads from there.</summary>
        public static void SetFolder(string folder)
        {
            s_Folder = folder;
            s_Store = null;
        }

        private static string FilePath { get { return Path.Combine(s_Folder, "PlayerPrefs.json"); } }

        private static Store Data
        {
            get
            {
                if (s_Store == null)
                {
                    s_Store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                }
                return s_Store;
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(s_Folder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }

        public static int GetInt(string key, int defaultValue = 0) { return Data.Ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Data.Floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Data.Strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Data.Ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Data.Floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Data.Strings[key] = value; Save(); }
    }

    /// <summary>Public fields to and from JSON, handed to System.Text.Json.</summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), s_Options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, s_Options); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; } = string.Empty;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    /// <summary>Files under a Resources folder beside the program, named without their extension.</summary>
    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            string name = Path.GetFileName(path);
            if (typeof(T) == typeof(TextAsset))
            {
                string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? string.Empty);
                if (!Directory.Exists(dir)) return null;
                foreach (string file in Directory.GetFiles(dir, name + ".*"))
                {
                    return (T)(Object)new TextAsset { name = name, text = File.ReadAllText(file) };
                }
                return null;
            }
            // No art or sound ships with this code: each is a blank placeholder of that name.
            T blank = Activator.CreateInstance<T>();
            blank.name = name;
            return blank;
        }
    }

    /// <summary>Silent: Play only marks it playing while it has a clip; PlayOneShot does nothing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) { }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        private static readonly List<Camera> s_Cameras = new List<Camera>();

        public Camera() { s_Cameras.Add(this); }

        /// <summary>The first live camera on an active object.</summary>
        public static Camera main
        {
            get
            {
                s_Cameras.RemoveAll(c => c.m_Destroyed);
                return s_Cameras.Find(c => c.enabled && c.gameObject.activeInHierarchy);
            }
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Collider2D : Behaviour { }

    /// <summary>The frame loop moves its transform by velocity each frame; no collisions.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity = Vector2.zero;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class MultilineAttribute : Attribute { }

    /// <summary>Sign-in and leaderboards stand-in: signs in at once and prints what it is sent.</summary>
    public static class Social
    {
        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Debug.Log("Social: signed in");
                callback?.Invoke(true);
            }
        }

        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Social: progress " + achievementID + " " + progress);
            callback?.Invoke(localUser.authenticated);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social: score " + board + " " + score);
            callback?.Invoke(localUser.authenticated);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Social: leaderboards shown");
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}
