// Unity engine stand-in (not Unity): the UI components that the scripts use; they hold data, nothing is drawn.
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

    public class Image : Graphic { }

    public class Button : Behaviour { }

    public class Outline : Behaviour
    {
        public Color effectColor = Color.black;
    }
}
