// Stand-in for Unity's UI components (UnityEngine.UI): Button, Image and Text, components on
// GameObjects like any other. Nothing is drawn; the host reads their state.
using System;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        // Set by the host's scene, as the scene's OnClick list would be.
        public Action onClick;
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
