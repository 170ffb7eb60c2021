// Stand-in for Unity's Application and AsyncOperation (UnityEngine), written for this project; not Unity's code.
namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        public static bool isLoadingLevel { get; internal set; }

        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        // Loads at once: see PlayerLoop.LoadLevel.
        public static void LoadLevel(string name)
        {
            PlayerLoop.LoadLevel(name);
        }

        // The level loads at the start of the next frame (when allowSceneActivation is true).
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            var op = new AsyncOperation { levelName = levelName, frame = PlayerLoop.frameCount };
            PlayerLoop.pendingLoads.Add(op);
            return op;
        }

        public static void OpenURL(string url)
        {
            PlayerLoop.OpenedUrls.Add(url);
            Debug.Log("Application.OpenURL " + url);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer = 13
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string levelName;
        internal int frame;

        internal bool isDone;
        public bool allowSceneActivation { get; set; } = true;
    }
}
