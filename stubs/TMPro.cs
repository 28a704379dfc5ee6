// Stand-in for the text-mesh UI library (TMPro): text and dropdown values, nothing drawn.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;

        public RectTransform rectTransform => transform as RectTransform;
    }

    public class TMP_Dropdown : MonoBehaviour
    {
        public int value;
    }
}
