// A plain stand-in for Unity's engine, so that the game's scripts build and run outside Unity.
// Only the members the game calls, with Unity's names and meanings (GUI from the top left,
// Input.mousePosition from the bottom left). It renders nothing: each GUI call prints one line
// saying what is drawn and where. The host creates the objects and sets Input, Time and Screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float xMax => x + width;
        public float yMax => y + height;

        public bool Contains(Vector2 point) => point.x >= x && point.x < xMax && point.y >= y && point.y < yMax;

        public override string ToString() => "(" + x + ", " + y + ", " + width + ", " + height + ")";
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1.0f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);
        public static Color clear => new Color(0, 0, 0, 0);
        public static Color red => new Color(1, 0, 0);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
    }

    public enum FilterMode { Point }
    public enum TextureWrapMode { Clamp }
    public enum TextAlignment { Left, Center }

    public class Texture
    {
        public int width;
        public int height;
        public FilterMode filterMode;
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        private readonly Color[] m_pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) => m_pixels[y * width + x] = color;
        public Color GetPixel(int x, int y) => m_pixels[y * width + x];
        public void Apply() { } // Unity uploads the pixels here; nothing is rendered in this stand-in.
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static int Min(int a, int b) => Math.Min(a, b);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Clamp01(float value) => Math.Clamp(value, 0.0f, 1.0f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Time
    {
        /// <summary>
        /// A field the host sets and advances here, where Unity's is read-only and moved by the
        /// engine each frame.
        /// </summary>
        public static float time;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 320x240 and assignable here; in Unity, Screen.width and height are read-only
        /// and follow the window.
        /// </summary>
        public static int width = 320;
        public static int height = 240;
    }

    public static class Input
    {
        public static Vector2 mousePosition;
        public static int buttonUp = -1; // the mouse button released this frame, -1 for none

        public static bool GetMouseButtonUp(int button) => button == buttonUp;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class GUI
    {
        public static bool enabled = true;
        public static Color color = Color.white;

        private static void Draw(string what, Rect position, string text)
        {
            Console.WriteLine(what + (enabled ? " " : " (disabled) ") + position + " " + text.Replace("\n", " / "));
        }

        public static void Box(Rect position, string text) => Draw("Box", position, text);
        public static void Label(Rect position, string text) => Draw("Label", position, text);

        public static string TextArea(Rect position, string text)
        {
            Draw("TextArea", position, text);
            return text;
        }

        public static bool Button(Rect position, string text)
        {
            Draw("Button", position, text);
            Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            return enabled && Input.GetMouseButtonUp(0) && position.Contains(mouse);
        }

        public static void DrawTexture(Rect position, Texture image) => DrawTextureWithTexCoords(position, image, new Rect(0, 0, 1, 1));

        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend = true)
        {
            Draw("Texture", position, image.width + "x" + image.height + " coords " + texCoords + " alpha " + color.a);
        }
    }

    public class Object
    {
        private bool m_destroyed;

        /// <summary>
        /// Marks the object at once and leaves a GameObject's components unmarked; Unity delays
        /// destruction until after the current update loop and takes the components with it.
        /// </summary>
        public static void Destroy(Object obj) => obj.m_destroyed = true;

        // As in Unity, a destroyed object counts as false.
        public static implicit operator bool(Object obj) => obj != null && !obj.m_destroyed;
    }

    public class GameObject : Object
    {
        private readonly List<MonoBehaviour> m_components = new List<MonoBehaviour>();

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.gameObject = this;
            m_components.Add(component);
            // Awake runs here as in Unity, but Start is never called automatically; the host must
            // send it.
            Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => m_components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A method no component has is skipped silently, where Unity's default logs an error.
        /// </summary>
        public void SendMessage(string methodName)
        {
            if (this)
            {
                foreach (MonoBehaviour component in m_components.ToArray())
                {
                    Call(component, methodName);
                }
            }
        }

        private static void Call(MonoBehaviour component, string methodName)
        {
            MethodInfo method = component.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }
}
