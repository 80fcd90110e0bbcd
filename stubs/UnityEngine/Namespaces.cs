// Stand-in for the Unity engine (not Unity's code): the UI, TextMeshPro, events, serialization, audio and scene types the scripts name.
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Material material;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
        public bool richText = true;
        public float fontSize = 36f;
        public TMP_FontAsset font;
    }

    // Placeholder font: no glyphs.
    public class TMP_FontAsset : UnityEngine.ScriptableObject
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}

namespace UnityEngine.SceneManagement
{
    // The scripts name the namespace; nothing in it is called.
    public static class SceneManager
    {
    }
}
