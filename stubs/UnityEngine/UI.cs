// Stand-in for the Unity engine: UI graphics (Text, Image), RectTransform and the EventSystem (nothing is drawn).
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1;

        public float GetAlpha()
        {
            return alpha;
        }

        public void SetAlpha(float value)
        {
            alpha = value;
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(CanvasRenderer))]
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        float fadeFrom, fadeTo, fadeDuration, fadeTime;
        bool fading;

        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>(); } }

        /// <summary>
        /// This stub ignores ignoreTimeScale; Unity uses it to choose unscaled time for the fade.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = canvasRenderer.GetAlpha();
            fadeTo = alpha;
            fadeDuration = duration;
            fadeTime = 0;
            fading = true;
            Tick(0);
        }

        internal override void Tick(float dt)
        {
            if (!fading) return;
            fadeTime += dt;
            float k = fadeDuration > 0 ? Mathf.Clamp(fadeTime / fadeDuration, 0, 1) : 1;
            canvasRenderer.SetAlpha(Mathf.Lerp(fadeFrom, fadeTo, k));
            fading = k < 1;
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        float m_fillAmount = 1;
        public Sprite sprite;

        public float fillAmount
        {
            get { return m_fillAmount; }
            set { m_fillAmount = Mathf.Clamp(value, 0, 1); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get { return Object.FindObjectOfType<EventSystem>(); } }

        public bool IsPointerOverGameObject()
        {
            // Unity raycasts for UI under the pointer; this stub returns the Engine.pointerOverUI
            // flag.
            return Engine.pointerOverUI;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
