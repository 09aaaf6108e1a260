/*
 * Stand-in for the Unity engine, which cannot be had here (a whole engine is not rebuilt).
 * This file stands in for its UI system (UnityEngine.UI, UnityEngine.Events,
 * UnityEngine.EventSystems): the UI components as the state they hold, since nothing is drawn,
 * their events, and the event system's selection. It holds only the members the game calls.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void RemoveListener(UnityAction call) => calls.RemoveAll(c => c == call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void RemoveListener(UnityAction<T0> call) => calls.RemoveAll(c => c == call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>The one event system, kept outside the scene (Engine.Clear only clears its selection).</summary>
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>The object last selected: the player selects a button before invoking its onClick.</summary>
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        [SerializeField] private string m_Text = string.Empty;
        [SerializeField] private Color m_Color = new Color(1, 1, 1, 1);

        public string text
        {
            get => m_Text;
            set => m_Text = value ?? string.Empty;
        }

        public Color color
        {
            get => m_Color;
            set => m_Color = value;
        }
    }

    public class Image : MonoBehaviour
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1;

        public Sprite sprite
        {
            get => m_Sprite;
            set => m_Sprite = value;
        }

        /// <summary>Kept between 0 and 1.</summary>
        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = value < 0 ? 0 : value > 1 ? 1 : value;
        }
    }

    public class Button : MonoBehaviour
    {
        [SerializeField] private bool m_Interactable = true;
        private readonly UnityEvent m_OnClick = new UnityEvent();

        public bool interactable
        {
            get => m_Interactable;
            set => m_Interactable = value;
        }

        public UnityEvent onClick => m_OnClick;
    }

    public class Toggle : MonoBehaviour
    {
        [SerializeField] private bool m_IsOn;

        public bool isOn
        {
            get => m_IsOn;
            set => m_IsOn = value;
        }
    }

    public class ToggleGroup : MonoBehaviour { }

    public class InputField : MonoBehaviour
    {
        [SerializeField] private string m_Text = string.Empty;

        public string text
        {
            get => m_Text;
            set => m_Text = value ?? string.Empty;
        }
    }

    /// <summary>Shows all of its content: with no viewport on a desktop, its own RectTransform is made
    /// 100000 tall when it is added. Its content is the placeholder child "content".</summary>
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        private readonly UnityEvent<Vector2> m_OnValueChanged = new UnityEvent<Vector2>();

        public UnityEvent<Vector2> onValueChanged => m_OnValueChanged;

        public Vector2 normalizedPosition { get; set; }

        internal override void OnAdded()
        {
            ((RectTransform)transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 100000);
        }
    }

    public static class LayoutRebuilder
    {
        /// <summary>Nothing to lay out.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
