// Stand-in for the Unity engine (not the real engine): the components the scripts use. No physics,
// sound or drawing is simulated: each keeps the values the scripts give it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Ints kept in a file in the working folder, so a later start finds them.</summary>
    public static class PlayerPrefs
    {
        const string file = "playerprefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> saved => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => saved.TryGetValue(key, out int value) ? value : 0;
        public static bool HasKey(string key) => saved.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            saved[key] = value;
            save();
        }

        public static void DeleteAll()
        {
            saved.Clear();
            save();
        }

        static void save() => File.WriteAllLines(file, saved.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public bool mute;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        /// <summary>The state last played.</summary>
        public string played = "";
        public void Play(string stateName) => played = stateName;
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera on the object tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class SpriteRenderer : Component
    {
        public Vector2 size = new Vector2(10, 1);
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public float mass = 1;
        public Vector2 velocity;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (mode == ForceMode2D.Impulse) velocity = velocity + force / mass;
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class Collision2D { }

    public class FixedJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>What builds each scene, by index; the host program fills it.</summary>
        public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();

        /// <summary>Loads the scene at the end of the frame; a later call in the same frame wins.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class Grayscale : UnityEngine.Behaviour { }
}
