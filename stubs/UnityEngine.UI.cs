// Stand-in for the game engine's UI components (UnityEngine.UI): the fields that src/ sets and
// reads. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
