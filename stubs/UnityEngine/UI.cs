// Stand-in for the engine's uGUI types (UnityEngine.UI): the text and image the scripts hold.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }
}
