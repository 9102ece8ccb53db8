// A plain stand-in of Unity's UI (UnityEngine.UI) and TextMesh Pro (TMPro), not Unity: the widgets hold their state;
// nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1f;
        public Color color = Color.white;
        public int fillOrigin;
        public bool raycastTarget = true;
        public Sprite sprite;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }
}
