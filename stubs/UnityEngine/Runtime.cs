/*
 * Stand-in for the game engine's runtime services (not the engine itself): the camera, the window,
 * mouse input, frame time, the application, the device model and JSON, with only the members that
 * src/ and the start call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using UnityEngine.PlayerLoop;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5f;

        public Camera()
        {
            if (main == null)
            {
                main = this;
            }
        }

        /// <summary>
        /// The first camera created in the scene.
        /// </summary>
        public static Camera main { get; internal set; }

        private float HalfWidth => orthographicSize * Screen.width / Screen.height;

        /// <summary>
        /// For an orthographic camera: pixels from the bottom-left corner to world units.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            float x = centre.x + (position.x / Screen.width * 2f - 1f) * HalfWidth;
            float y = centre.y + (position.y / Screen.height * 2f - 1f) * orthographicSize;
            return new Vector3(x, y, centre.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            float x = (offset.x / HalfWidth + 1f) / 2f * Screen.width;
            float y = (offset.y / orthographicSize + 1f) / 2f * Screen.height;
            return new Vector3(x, y, offset.z);
        }
    }

    public struct DisplayInfo
    {
        public int width;
        public int height;
    }

    public enum FullScreenMode
    {
        FullScreenWindow,
        Windowed
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    /// <summary>
    /// The display is 1920x1080 and the window starts at that size.
    /// </summary>
    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static FullScreenMode fullScreenMode { get; private set; }
        public static int sleepTimeout = SleepTimeout.SystemSetting;

        public static DisplayInfo mainWindowDisplayInfo => new DisplayInfo { width = 1920, height = 1080 };

        static Screen()
        {
            Reset();
        }

        internal static void Reset()
        {
            SetResolution(1920, 1080, FullScreenMode.Windowed);
            sleepTimeout = SleepTimeout.SystemSetting;
        }

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            Screen.width = width;
            Screen.height = height;
            Screen.fullScreenMode = fullscreenMode;
        }
    }

    /// <summary>
    /// A click is pressed for the frame after it is made, and only that one.
    /// </summary>
    public static class Input
    {
        private static bool clickPending;
        private static bool clickThisFrame;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && clickThisFrame;

        /// <summary>
        /// A left click at a pixel counted from the bottom-left corner.
        /// </summary>
        public static void Click(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0f);
            clickPending = true;
        }

        internal static void BeginFrame()
        {
            clickThisFrame = clickPending;
            clickPending = false;
        }

        internal static void EndFrame()
        {
            clickThisFrame = false;
        }

        internal static void Reset()
        {
            clickPending = false;
            clickThisFrame = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Time
    {
        /// <summary>
        /// The frame's step inside Update, the fixed step inside FixedUpdate.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        private static string dataPath;

        /// <summary>
        /// A folder under the user's config folder, made when missing; tests may point it elsewhere.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                dataPath ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile, Environment.SpecialFolderOption.DoNotVerify), ".config", "fish-tank-clock");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set => dataPath = value;
        }

        public static void Quit()
        {
            Loop.Quit();
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel => Environment.GetEnvironmentVariable("DEVICE_MODEL") ?? "PC";
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (FieldInfo field in obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                values[field.Name] = field.GetValue(obj);
            }
            return JsonSerializer.Serialize(values);
        }

        /// <summary>
        /// Builds the object without calling a constructor and fills the public fields found in the
        /// text; text that is not JSON throws ArgumentException.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            JsonDocument document;
            try
            {
                document = JsonDocument.Parse(json);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
            object result = RuntimeHelpers.GetUninitializedObject(typeof(T));
            using (document)
            {
                foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (document.RootElement.ValueKind == JsonValueKind.Object && document.RootElement.TryGetProperty(field.Name, out JsonElement value))
                    {
                        field.SetValue(result, value.Deserialize(field.FieldType));
                    }
                }
            }
            return (T)result;
        }
    }
}
