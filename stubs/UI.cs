// Stand-in for the Unity engine: the UI components that the game's scripts set.
namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }

    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
