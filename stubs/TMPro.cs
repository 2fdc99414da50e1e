// Stand-in for TextMesh Pro (TMPro), no part of the game: only the members that src/ and the host call.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}
