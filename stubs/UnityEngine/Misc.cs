// Part of the plain stand-in for the Unity engine, not the engine itself: Debug, Application,
// Screen, Input, PlayerPrefs (in memory), Resources (the host's assets or blank placeholders), the
// asset types (Sprite, Texture, AudioClip, Material), AudioSource, Animator, TextMesh and the
// inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Logging to the console.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(Text(message));
        }

        public static void LogError(object message)
        {
            Console.WriteLine(Text(message));
        }

        internal static void LogException(Exception exception)
        {
            Console.WriteLine(exception.ToString());
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }

    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        WindowsEditor = 7,
        LinuxPlayer = 13,
    }

    /// <summary>The application's settings; the host may set identifier and platform.</summary>
    public static class Application
    {
        public static string identifier { get; set; } = "com.DefaultCompany.Game";

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        /// <summary>Nothing is opened: the address is printed.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        LandscapeLeft = 3,
        AutoRotation = 5,
    }

    /// <summary>The screen's size and orientation; the host may set them. Engine.Reset restores the defaults.</summary>
    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
        public static ScreenOrientation orientation { get; set; }
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }

        static Screen()
        {
            Reset();
        }

        internal static void Reset()
        {
            width = 1920;
            height = 1080;
            orientation = ScreenOrientation.LandscapeLeft;
            autorotateToPortrait = true;
            autorotateToPortraitUpsideDown = true;
            autorotateToLandscapeLeft = true;
            autorotateToLandscapeRight = true;
        }
    }

    public enum DeviceOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    /// <summary>
    /// The device's input as the host sets it: acceleration and deviceOrientation are settable, and
    /// Engine.PressKey makes GetKeyDown report a key during the next frame.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

        public static Vector3 acceleration { get; set; }

        public static DeviceOrientation deviceOrientation { get; set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }

        internal static void Press(KeyCode key)
        {
            s_Down.Add(key);
        }

        internal static void EndFrame()
        {
            s_Down.Clear();
        }

        internal static void Reset()
        {
            s_Down.Clear();
            acceleration = Vector3.zero;
            deviceOrientation = DeviceOrientation.Unknown;
        }
    }

    /// <summary>The saved settings, kept in memory for the run. Engine.Reset keeps them; DeleteAll clears them.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) => s_Values[key] = value;
        public static void SetString(string key, string value) => s_Values[key] = value ?? string.Empty;

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => s_Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key) => GetString(key, string.Empty);
        public static string GetString(string key, string defaultValue) => s_Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void DeleteAll() => s_Values.Clear();
    }

    /// <summary>
    /// Loads by path: the object the host registered with Engine.AddResource; else a blank placeholder
    /// for art and sound (Sprite, Texture, AudioClip, Material), named after the last path segment;
    /// else null, as the engine does for a missing prefab.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null)
            {
                return null;
            }
            Type type = systemTypeInstance ?? typeof(Object);
            if (Engine.s_Resources.TryGetValue(path, out Object asset))
            {
                if (asset == null)
                {
                    return null;
                }
                if (type.IsInstanceOfType(asset))
                {
                    return asset;
                }
                if (asset is GameObject go && typeof(Component).IsAssignableFrom(type))
                {
                    return go.GetComponent(type);
                }
                if (asset is Component c && type == typeof(GameObject))
                {
                    return c.gameObject;
                }
                return null;
            }
            Type made;
            if (type == typeof(Sprite))
            {
                made = typeof(Sprite);
            }
            else if (type == typeof(Texture))
            {
                made = typeof(Texture);
            }
            else if (type == typeof(AudioClip))
            {
                made = typeof(AudioClip);
            }
            else if (type == typeof(Material))
            {
                made = typeof(Material);
            }
            else
            {
                return null;
            }
            string key = made.Name + ":" + path;
            if (!Engine.s_Placeholders.TryGetValue(key, out Object placeholder) || placeholder == null)
            {
                placeholder = (Object)Activator.CreateInstance(made, true);
                int slash = path.LastIndexOf('/');
                placeholder.name = slash >= 0 ? path.Substring(slash + 1) : path;
                Engine.s_Placeholders[key] = placeholder;
            }
            return placeholder;
        }
    }

    // ---- assets ----

    public sealed class Sprite : Object
    {
        internal Sprite()
        {
        }
    }

    public sealed class Texture : Object
    {
        internal Texture()
        {
        }
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        internal Material()
        {
        }

        public Texture mainTexture { get; set; }

        public Color color { get; set; } = Color.white;

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }

        public float GetFloat(string name)
        {
            return m_Floats.TryGetValue(name, out float v) ? v : 0f;
        }
    }

    // ---- components ----

    /// <summary>Plays sounds as state only: Play sets isPlaying, Stop and Pause clear it; nothing is heard.</summary>
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private bool m_Mute;
        [SerializeField] private bool m_Loop;
        private bool m_Playing;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public bool mute
        {
            get { return m_Mute; }
            set { m_Mute = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public bool isPlaying
        {
            get { return m_Playing && isActiveAndEnabled; }
        }

        public void Play()
        {
            m_Playing = m_Clip != null;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        public void Pause()
        {
            m_Playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    /// <summary>Nothing animates here.</summary>
    public sealed class Animator : Behaviour
    {
    }

    /// <summary>3D text: holds its text.</summary>
    public sealed class TextMesh : Component
    {
        [SerializeField] private string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
    }

    // ---- attributes ----

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    /// <summary>The components a component needs: AddComponent adds them first (a RectTransform replaces the Transform).</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
