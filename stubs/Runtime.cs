// Stand-in for the engine's time, input, camera, screen, rendering, sound and application services:
// simulated frames of 1/60 s, the input the host sets each frame, an orthographic camera on a
// 1920x1080 screen, and one output line for each thing the player would see or hear outside the scene.
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double exactTime, real, levelStart, fixedTime;
        public static float timeScale = 1f;
        public static float time { get { return (float)exactTime; } }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)real; } }
        public static float timeSinceLevelLoad { get { return (float)(exactTime - levelStart); } }

        internal static void Advance()
        {
            frameCount++;
            // Every frame lasts exactly 1/60 s scaled by timeScale in this stub, whereas the
            // engine's deltaTime follows the real length of each frame.
            deltaTime = timeScale / 60f;
            exactTime += deltaTime;
            real += 1.0 / 60.0;
        }
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        internal static bool down, held, up;
        internal static float wheel;
        internal static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 can ever read as pressed here, while the engine also reports buttons 1 and
        /// 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Any axis name other than the scroll wheel gives 0 in this stub, where the engine reads
        /// the axes set in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? wheel : 0f; }

        internal static void EndFrame()
        {
            down = up = false;
            wheel = 0f;
        }
    }

    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeRight, autorotateToLandscapeLeft;
    }

    /// <summary>An orthographic camera: half the screen's height spans orthographicSize world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                // The engine's Camera.main skips cameras that are not enabled, but this stub takes
                // the first tagged object whatever its state.
                GameObject[] tagged = GameObject.FindGameObjectsWithTag("MainCamera");
                return tagged.Length == 0 ? null : tagged[0].GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize / (Screen.height * 0.5f);
            Vector2 d = Turn(new Vector2((p.x - Screen.width * 0.5f) * unit, (p.y - Screen.height * 0.5f) * unit), transform.eulerAngles.z);
            return new Vector3(transform.position.x + d.x, transform.position.y + d.y, transform.position.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float unit = orthographicSize / (Screen.height * 0.5f);
            Vector2 d = Turn(new Vector2(p.x - transform.position.x, p.y - transform.position.y), -transform.eulerAngles.z);
            return new Vector3(d.x / unit + Screen.width * 0.5f, d.y / unit + Screen.height * 0.5f, p.z - transform.position.z);
        }

        static Vector2 Turn(Vector2 v, float degrees)
        {
            float c = Mathf.Cos(degrees * Mathf.Deg2Rad), s = Mathf.Sin(degrees * Mathf.Deg2Rad);
            return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
        }
    }

    /// <summary>Art; the host's placeholders are blank and carry only a name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public string sortingLayerName = "Default";
    }

    public class Canvas : Behaviour { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    /// <summary>Playing prints a line in place of the sound.</summary>
    public class AudioSource : Behaviour
    {
        public float pitch = 1f;
        public float volume = 1f;
        bool playing;

        public void Play()
        {
            playing = true;
            Engine.Print("sound: " + name + " volume " + volume.ToString("0.##", CultureInfo.InvariantCulture));
        }

        public void Stop()
        {
            if (playing) Engine.Print("sound stopped: " + name);
            playing = false;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public static class Application
    {
        public static string persistentDataPath { get { return Path.Combine(Path.GetTempPath(), "persistent"); } }
        public static void OpenURL(string url) { Engine.Print("url: " + url); }
    }
}
