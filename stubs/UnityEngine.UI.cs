// Stand-in for Unity's UI package (UnityEngine.UI), no part of the game: only the members that src/ and the host call.
namespace UnityEngine.UI
{
    public class Image : Component
    {
    }

    public class Text : Component
    {
        public string text;
    }
}
