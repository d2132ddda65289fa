// A plain stand-in for the engine's UI and scene loading, not the engine.
using System;

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic { }

    public class Button : Component
    {
        // The host clicks the button by invoking onClick.
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action listeners = delegate { };
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Takes effect at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.next = sceneName;
        public static void LoadScene(int sceneBuildIndex) => Engine.next = Engine.scenes[sceneBuildIndex].name;
    }
}
