// Stand-in for the Unity engine's UI components (not Unity itself): they hold their values; nothing is drawn.
namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text { get; set; }
    }

    public class Image : Behaviour {
        public float fillAmount { get; set; } = 1;
    }

    public class Slider : Behaviour {
        public float value { get; set; }
    }

    public class Scrollbar : Behaviour {
        public float value { get; set; }
        public float size { get; set; }
    }

    public class Button : Behaviour {
    }
}
