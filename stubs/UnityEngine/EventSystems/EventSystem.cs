// Stand-in for UnityEngine.EventSystems (Unity engine): UIBehaviour, EventSystem, event data and pointer handler interfaces.
// There is no input module: the host or a test calls the handlers (e.g. Button.OnPointerClick) itself.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Imitates Unity's event-system types: handler interfaces, UIBehaviour with empty lifecycle
    /// hooks, an EventSystem holding one selected GameObject, and the event data handed to
    /// handlers.
    /// </summary>
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnValidate() { }
        protected virtual void OnRectTransformDimensionsChange() { }

        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_Current;
        private static EventSystem s_Detached;
        private GameObject m_Selected;

        // The live EventSystem; when the scene has none, a detached one (no GameObject) so callers still find one.
        public static EventSystem current
        {
            get
            {
                if (s_Current != null) return s_Current;
                return s_Detached ?? (s_Detached = new EventSystem());
            }
            set => s_Current = value;
        }

        public int pixelDragThreshold { get; set; } = 10;
        public GameObject currentSelectedGameObject => m_Selected;

        public void SetSelectedGameObject(GameObject selected)
        {
            if (m_Selected == selected) return;
            GameObject old = m_Selected;
            m_Selected = selected;
            var data = new BaseEventData(this);
            // Only one handler component per object is told here, while Unity's ExecuteEvents
            // calls every component on the object that implements the interface.
            if (old != null) old.GetComponent<IDeselectHandler>()?.OnDeselect(data);
            if (selected != null) selected.GetComponent<ISelectHandler>()?.OnSelect(data);
        }

        protected override void OnEnable()
        {
            // The last one enabled becomes current here, while Unity keeps the first enabled
            // EventSystem current.
            s_Current = this;
        }

        protected override void OnDisable()
        {
            if (s_Current == this) s_Current = null;
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { currentEventSystem = eventSystem; }

        public EventSystem currentEventSystem { get; }
        public bool used { get; private set; }
        public GameObject selectedObject
        {
            get => currentEventSystem != null ? currentEventSystem.currentSelectedGameObject : null;
            set { if (currentEventSystem != null) currentEventSystem.SetSelectedGameObject(value); }
        }

        public void Use() => used = true;
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public int pointerId { get; set; } = -1;
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 delta { get; set; }
        public InputButton button { get; set; }
        /// <summary>
        /// Unity's PointerEventData starts with clickCount 0 and eligibleForClick false.
        /// </summary>
        public int clickCount { get; set; } = 1;
        public float clickTime { get; set; }
        public bool eligibleForClick { get; set; } = true;
        public GameObject pointerPress { get; set; }
        public GameObject pointerEnter { get; set; }
        public bool dragging { get; set; }
    }
}
