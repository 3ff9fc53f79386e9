// Stand-in for the Unity engine: logging, input, screen, assets, renderers and colliders, with no rendering.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            Log("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Log("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Log("Exception: " + exception);
        }
    }

    public enum KeyCode
    {
        None, Space
    }

    /// <summary>
    /// No keyboard here; the host places the pointer where it clicks.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable fields here, while Unity's Screen.width and Screen.height are
        /// read-only properties giving the current window size.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    /// <summary>
    /// Labels drawn this frame are kept by their rect, for the host to print.
    /// </summary>
    public static class GUI
    {
        public static readonly Dictionary<Rect, string> labels = new Dictionary<Rect, string>();

        public static void Label(Rect position, string text)
        {
            labels[position] = text;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            // Any Camera in the scene is returned here, while Unity returns the first enabled
            // camera tagged MainCamera.
            get { return Object.FindObjectOfType<Camera>(); }
        }
    }

    public class Canvas : Behaviour
    {
        public static void ForceUpdateCanvases()
        {
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    /// <summary>
    /// Holds the bytes it was made from; the size is read from a PNG header.
    /// </summary>
    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public byte[] bytes { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        internal Texture2D(byte[] data)
        {
            bytes = data;
            if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            }
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            if (rect.x < 0 || rect.y < 0 || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
                throw new ArgumentException("Could not create sprite: the rect lies outside the texture.");
            return new Sprite { texture = texture, rect = rect, name = texture.name };
        }
    }

    public class Material : Object
    {
        public int renderQueue = -1;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Ignores the camera, rotation, scale and pivot, and always returns true, while Unity
            // projects through the camera onto the rect's plane and returns false on a miss.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    /// <summary>
    /// Reads an http(s) address over HTTP; any other address is a file path relative to the
    /// program's folder. The read finishes before the constructor returns.
    /// </summary>
    public class WWW : IDisposable
    {
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public Texture2D texture { get; private set; }

        public WWW(string url)
        {
            try
            {
                if (url.StartsWith("http://") || url.StartsWith("https://"))
                {
                    using (var client = new HttpClient())
                        bytes = client.GetByteArrayAsync(url).GetAwaiter().GetResult();
                }
                else
                {
                    bytes = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, url));
                }
                texture = new Texture2D(bytes) { name = Path.GetFileNameWithoutExtension(url) };
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            isDone = true;
        }

        // Holds no native request to release.
        public void Dispose()
        {
        }
    }
}
