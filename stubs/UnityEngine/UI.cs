// Stand-in for Unity's UI components (UnityEngine.UI): Text, Image, Button, Slider; they hold
// what they show, nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Image image;
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        public float minValue = 0;
        public float maxValue = 1;
        float current;

        // Kept within minValue..maxValue.
        public float value
        {
            get { return current; }
            set { current = System.Math.Clamp(value, minValue, maxValue); }
        }
    }
}
