// Stand-in for the Unity engine: not Unity, only the members that src/ calls, plus what the host
// (example/Scene.cs) needs to make objects, send them messages and move the clock on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
    public class GameObject {
        readonly List<Component> components = new List<Component>();
        public bool active = true;

        public void SetActive(bool value) {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        // Calls the method of that name, private or not, on each component that has one.
        public void SendMessage(string methodName) {
            foreach (var component in components) {
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            }
        }
    }

    public class Component {
        public GameObject gameObject;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component {
        static readonly List<(IEnumerator routine, float wake)> waiting = new List<(IEnumerator, float)>();
        static float time;

        // Runs the routine to its first yield; a WaitForSeconds holds it until Wait passes that time.
        public void StartCoroutine(IEnumerator routine) {
            Resume(routine);
        }

        static void Resume(IEnumerator routine) {
            if (routine.MoveNext()) {
                waiting.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        /// <summary>
        /// Time here moves only when Wait is called, not on each frame as in Unity.
        /// </summary>
        public static void Wait(float seconds) {
            time += seconds;
            foreach (var entry in waiting.Where(w => w.wake <= time).ToList()) {
                waiting.Remove(entry);
                Resume(entry.routine);
            }
        }
    }

    public class WaitForSeconds {
        public readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public struct Color32 {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        /// <summary>
        /// Unlike Unity's "RGBA(r, g, b, a)" form, this prints only "r,g,b", without alpha.
        /// </summary>
        public override string ToString() {
            return r + "," + g + "," + b;
        }
    }

    public class Camera : Component {
        public Color32 backgroundColor;
    }

    public enum SystemLanguage { Belarusian, English, Russian, Ukrainian }

    public static class Application {
        public static SystemLanguage systemLanguage {
            get {
                // Read from the current UI culture so tests can choose it; Unity reads the device
                // language and its enum has many more values.
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) {
                    case "ru": return SystemLanguage.Russian;
                    case "uk": return SystemLanguage.Ukrainian;
                    case "be": return SystemLanguage.Belarusian;
                    default: return SystemLanguage.English;
                }
            }
        }
    }

    // Kept in memory and written to a JSON file on Save; setting file reads that file anew.
    public static class PlayerPrefs {
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "PlayerPrefs.json");
        static Dictionary<string, string> values = Load();

        public static string file {
            get { return path; }
            set { path = value; values = Load(); }
        }

        static Dictionary<string, string> Load() {
            return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
        }

        public static int GetInt(string key) {
            int.TryParse(GetString(key), out int value);
            return value;
        }

        public static string GetString(string key) {
            return values.TryGetValue(key, out string value) ? value : "";
        }

        public static void SetInt(string key, int value) {
            values[key] = value.ToString();
        }

        public static void SetString(string key, string value) {
            values[key] = value;
        }

        public static void DeleteAll() {
            values.Clear();
        }

        /// <summary>
        /// Only Save writes the file here; Unity also writes PlayerPrefs when the application
        /// quits.
        /// </summary>
        public static void Save() {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(values));
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text;
    }

    public class Image : Component {
        public Color32 color;
    }
}
