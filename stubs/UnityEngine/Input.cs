// Stands in for Unity's engine (see README.md): time, input, picking, saved preferences, log,
// screen and immediate-mode GUI, fed and read by the host through Engine.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>The frame step times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        None, Return, Escape, Equals, Minus, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5,
        A, C, D, K, M, N, P, S, V, W, UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
        public static float GetAxis(string axisName) { return axisName == "Mouse X" ? Engine.mouseX : axisName == "Mouse Y" ? Engine.mouseY : 0; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouse.pressed; }
        public static Vector3 mousePosition { get { return Engine.mouse.screenPoint; } }
        public static int touchCount { get { return Engine.touch.target ? 1 : 0; } }
        public static Touch GetTouch(int index) { return new Touch { position = new Vector2(Engine.touch.screenPoint.x, Engine.touch.screenPoint.y) }; }
        public static Vector3 acceleration { get { return Engine.tilt; } }
    }

    public static class Physics
    {
        /// <summary>Hits the collider of the object under the pointer or finger whose screen point
        /// the ray comes from; textureCoord is set for a MeshCollider only.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            Engine.Pointer pointer = ray.origin.x == Engine.touch.screenPoint.x ? Engine.touch : Engine.mouse;
            Collider collider = pointer.target ? pointer.target.GetComponent<Collider>() : null;
            hitInfo = new RaycastHit { collider = collider, textureCoord = collider is MeshCollider ? pointer.uv : new Vector2() };
            return collider != null;
        }
    }

    public static class PlayerPrefs
    {
        public static string GetString(string key, string defaultValue = "") { return Engine.prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { Engine.prefs[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return Engine.prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { Engine.prefs[key] = value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
            Console.WriteLine("quit");
        }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin
    {
        public GUIStyle textField = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        /// <summary>Recorded for the frame.</summary>
        public static void Label(Rect position, string text) { Engine.labels.Add(text); }
        /// <summary>The text typed this frame, cut to maxLength, or else the text as it was;
        /// recorded for the frame like a label.</summary>
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
        {
            if (Engine.typed != null)
                text = Engine.typed.Length > maxLength ? Engine.typed.Substring(0, maxLength) : Engine.typed;
            Engine.typed = null;
            Engine.labels.Add(text);
            return text;
        }
    }
}
