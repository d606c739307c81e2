// Stand-in of the Unity engine's UI (not Unity itself): what the game's scripts use of Text and Button.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
        public Color color = new Color(1, 1, 1);
    }

    public class Button : Behaviour
    {
    }
}
