// Stand-in for the rest of Unity's engine API (UnityEngine) that the scripts call: time, input, logging,
// PlayerPrefs (kept in a file beside the program), audio (no sound device: a play is logged), animation,
// colliders, canvases and the attributes. No rendering, physics or input device: the host sets
// Input.mousePosition and calls the handlers itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public static class Time {
        internal static double now;
        public static float time { get { return (float)now; } }
        public static float deltaTime;
        public static float timeScale = 1;
        internal static int frameCount;
    }

    public static class Input {
        /// <summary>Set by the host: where the pointer is, in screen (and overlay-canvas world) units.</summary>
        public static Vector3 mousePosition;
    }

    public static class Debug {
        public static void Log(object message) {
            string line = message == null ? "Null" : message.ToString();
            Host.Log.Add(line);
            Console.WriteLine(line);
        }
    }

    public static class Application {
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
    }

    public static class PlayerPrefs {
        internal static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); } }
        static Dictionary<string, string> Values {
            get {
                if (values == null) {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath)) {
                            int eq = line.IndexOf('=');
                            values[line.Substring(0, eq)] = line.Substring(eq + 1);
                        }
                }
                return values;
            }
        }
        public static int GetInt(string key, int defaultValue) {
            string v;
            return Values.TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void Save() { File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "=" + kv.Value)); }
        public static void DeleteAll() {
            values = new Dictionary<string, string>();
            File.Delete(FilePath);
        }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Camera : Behaviour { }
    public class Collider : Component { }
    public class Collider2D : Component { }
    public struct SortingLayer { }

    public static class AudioListener {
        public static float volume = 1;
    }

    /// <summary>No sound device: what would be heard is logged as "name plays clip"; without a clip nothing is.</summary>
    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1;
        public bool mute, loop, isPlaying;
        public void Play() {
            isPlaying = true;
            Heard(clip);
        }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { Heard(oneShot); }
        void Heard(AudioClip sound) {
            if (sound && !mute && volume > 0 && AudioListener.volume > 0)
                Debug.Log(name + " plays " + sound.name);
        }
    }

    /// <summary>No animation clips here, so a trigger changes nothing.</summary>
    public class Animator : Behaviour {
        public void SetTrigger(string name) { }
    }

    public class Canvas : Behaviour { }
    public class CanvasGroup : Behaviour {
        public bool blocksRaycasts = true;
        public bool interactable = true;
    }

    public class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class RectTransformUtility {
        /// <summary>As for a screen-space overlay canvas: the screen point is the world point.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint) {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
