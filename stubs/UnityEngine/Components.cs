// Stand-in for the Unity engine's built-in components and services (UnityEngine): camera, 2D
// physics, sprites, audio, Debug, Application, Screen and the inspector attributes. No rendering,
// no sound, no real physics: audio prints what would be heard, Physics2D.Touch plays the physics
// engine's part for two colliders that touch.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string identifier = "com.DefaultCompany.WitchAdventures";
        // Stand-in only: what OpenURL and Quit were asked for.
        public static string lastOpenedURL;
        public static bool quitRequested;

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Console.WriteLine("OpenURL: " + url);
        }
        public static void Quit() { quitRequested = true; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public class Camera : Behaviour
    {
        public float aspect = 16f / 9f;
        public float orthographicSize = 5;

        // The first active camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects)
                    if (go.activeInHierarchy && go.CompareTag("MainCamera") && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                return null;
            }
        }
    }

    public class Rigidbody2D : Component
    {
        // Moves the object every fixed step.
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }

    public static class Physics2D
    {
        internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            (int, int) key = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignored.Add(key); else ignored.Remove(key);
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignored.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2))); }

        // Stand-in only: the two colliders touch. OnTriggerEnter2D goes to the scripts on both
        // objects, each given the other's collider, unless a collider is disabled, an object is
        // inactive or their layers are ignored. False when nothing was sent.
        public static bool Touch(Collider2D a, Collider2D b)
        {
            foreach (Collider2D c in new[] { a, b })
                if (!c || !c.enabled || !c.gameObject.activeInHierarchy) return false;
            if (GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) return false;
            Deliver(a.gameObject, b);
            Deliver(b.gameObject, a);
            return true;
        }
        static void Deliver(GameObject go, Collider2D other)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb && mb.awoken) Engine.Send(mb, "OnTriggerEnter2D", other);
        }
    }

    public class Sprite : Object
    {
        // Stand-in only: a blank placeholder of that name.
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        // Stand-in only: a blank placeholder of that name.
        public AudioClip(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;

        public bool isPlaying { get { return playing; } }
        public void Play()
        {
            playing = true;
            Heard(clip, volume);
        }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { Heard(clip, volume * volumeScale); }

        static void Heard(AudioClip clip, float volume)
        {
            Console.WriteLine("[sound] " + (clip ? clip.name : "(no clip)") + " at volume " + volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
