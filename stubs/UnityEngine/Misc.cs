// Stand-in for Unity's Debug, Time, Screen, Handheld, Resources, Texture and Texture2D (UnityEngine), written for this project; not Unity's code.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void Log(object message, Object context)
        {
            Console.WriteLine(message);
        }

        internal static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    // Game time: advanced only by PlayerLoop.Tick.
    public static class Time
    {
        public static float deltaTime => PlayerLoop.deltaTime;
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Debug.Log("Handheld.Vibrate");
        }
    }

    public static class Resources
    {
        // A blank placeholder prefab named after the asset; the same one for the same path, as an asset is.
        public static Object Load(string path)
        {
            if (!PlayerLoop.prefabs.TryGetValue(path, out GameObject prefab))
            {
                prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false);
                prefab.isPrefab = true;
                prefab.isPlaceholder = true;
                PlayerLoop.prefabs[path] = prefab;
            }
            return prefab;
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture : Object
    {
    }

    // There are no pixels here.
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }
    }
}
