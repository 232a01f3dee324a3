// Stand-in for the Unity engine's scene manager and sprite atlases (UnityEngine.SceneManagement,
// UnityEngine.U2D): only the members that the game's scripts call.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public class Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return Host.ActiveScene; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Host.RequestLoad(sceneName);
        }
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object { }

    public static class SpriteAtlasManager
    {
        /// <summary>Raised with an atlas's tag when loaded UI needs an atlas that is not bound yet.</summary>
        public static event Action<string, Action<SpriteAtlas>> atlasRequested;

        internal static void Request(string tag, Action<SpriteAtlas> bind)
        {
            if (atlasRequested != null) atlasRequested(tag, bind);
        }
    }
}
