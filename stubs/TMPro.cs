// Stand-in for TextMesh Pro (TMPro), not the package: a label that holds its text.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}
