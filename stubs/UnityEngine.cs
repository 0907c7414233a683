// Stand-in for the Unity engine, not Unity: only the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, new Quaternion());

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name);
            copy.transform.position = position;
            foreach (var component in original.components)
                copy.components.Add(component.CopyTo(copy));
            return copy;
        }

        /// <summary>
        /// Removes the object at once, so it stops updating within the same frame; Unity delays the
        /// destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(GameObject obj) => Engine.Objects.Remove(obj);
    }

    public class GameObject : Object
    {
        internal List<Component> components = new();
        public Transform transform = new();

        public GameObject(string name)
        {
            this.name = name;
            Engine.Objects.Add(this);
        }

        public static GameObject Find(string name) => Engine.Objects.Find(o => o.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable runs here, unlike Unity's AddComponent; the component only gets
            // Start, on the next frame.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
    }

    public class Transform
    {
        public Vector3 position;

        public void Translate(float x, float y, float z) => position = new Vector3(position.x + x, position.y + y, position.z + z);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public float magnitude => MathF.Sqrt(x * x + y * y);

        public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2 { x = a.x - b.x, y = a.y - b.y };
    }

    public struct Quaternion
    {
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static System.Random random = new();

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        /// <summary>
        /// Prefs live in a text file in the working directory, read when the class is first used
        /// and written only by Save, rather than in Unity's platform storage.
        /// </summary>
        static Dictionary<string, object> prefs = !File.Exists(FileName) ? new() : File.ReadLines(FileName)
            .Select(line => line.Split('\t')).ToDictionary(p => p[0], p => p[1] == "i" ? (object)int.Parse(p[2]) : float.Parse(p[2], CultureInfo.InvariantCulture));

        public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out var value) && value is float f ? f : defaultValue;
        public static int GetInt(string key) => prefs.TryGetValue(key, out var value) && value is int i ? i : 0;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
        public static void Save() => File.WriteAllLines(FileName, prefs.Select(p => p.Key + (p.Value is int ? "\ti\t" : "\tf\t") + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
    }

    public static class Application
    {
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.Running = false;
        }

        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Rigidbody2D : Component
    {
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        /// <summary>
        /// Never read here, so no source starts playing by itself, unlike Unity, which plays the
        /// clip on awake when this is set.
        /// </summary>
        public bool playOnAwake;

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip clip)
        {
            if (!AudioListener.pause && AudioListener.volume > 0)
                Console.WriteLine("sound " + clip.name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new();
        public Image image => GetComponent<Image>();

        public class ButtonClickedEvent
        {
            Action calls;

            public void AddListener(Action call) => calls += call;
            public void Invoke() => calls?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.Pending = sceneName;
    }
}
