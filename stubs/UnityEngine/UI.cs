// STAND-IN for Unity's UI (Image), TextMesh Pro's text, UnityEvent and SceneManager: they hold what
// the scripts set, and LoadScene hands the scene's name to Engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
        public UnityEngine.Color color = UnityEngine.Color.white;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var call in calls.ToList()) call(); }
    }

    [Serializable]
    public class UnityEvent<T0> { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
