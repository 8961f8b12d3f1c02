// Stand-in for the Unity engine (not the real product): UnityEngine.Events, UnityEngine.EventSystems and UnityEngine.UI — components that hold their values and draw nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] internal readonly List<Delegate> listeners = new List<Delegate>();
        protected void Add(Delegate d) { if (d != null) listeners.Add(d); }
        /// <summary>
        /// Removes only the last matching entry, while Unity's RemoveListener removes every runtime
        /// entry with that target and method.
        /// </summary>
        protected void Remove(Delegate d) { int i = listeners.LastIndexOf(d); if (i >= 0) listeners.RemoveAt(i); }
        public void RemoveAllListeners() { listeners.Clear(); }
        protected void Fire(params object[] args)
        {
            foreach (Delegate d in listeners.ToArray())
            {
                try { d.DynamicInvoke(args); }
                catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            }
        }
        /// <summary>A fresh event of the same kind (what an instantiated copy gets: runtime listeners are not copied).</summary>
        internal UnityEventBase CopyPersistent() { return (UnityEventBase)Activator.CreateInstance(GetType(), true); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        /// <summary>
        /// Each listener's exception is logged and the remaining listeners still run, here and in
        /// the typed Invoke methods below; in Unity an exception from a runtime listener leaves
        /// Invoke, and later listeners are skipped.
        /// </summary>
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) { try { a(); } catch (Exception ex) { Debug.LogException(ex); } } }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) { try { a(arg0); } catch (Exception ex) { Debug.LogException(ex); } } }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }
        public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> a in listeners.ToArray()) { try { a(arg0, arg1); } catch (Exception ex) { Debug.LogException(ex); } } }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) { Add(call); }
        public void RemoveListener(UnityAction<T0, T1, T2> call) { Remove(call); }
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { foreach (UnityAction<T0, T1, T2> a in listeners.ToArray()) { try { a(arg0, arg1, arg2); } catch (Exception ex) { Debug.LogException(ex); } } }
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.Events;

    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnValidate() { }
        protected virtual void Reset() { }
        protected virtual void OnRectTransformDimensionsChange() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
        public bool IsDestroyed() { return destroyed; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { }
    public interface IPointerExitHandler : IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
    public interface IUpdateSelectedHandler : IEventSystemHandler { }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface IMoveHandler : IEventSystemHandler { }
    public interface ISubmitHandler : IEventSystemHandler { }
    public interface ICancelHandler : IEventSystemHandler { }
    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected, Select, Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel }

    public abstract class AbstractEventData
    {
        protected bool m_Used;
        public virtual void Reset() { m_Used = false; }
        public virtual void Use() { m_Used = true; }
    }

    public class BaseEventData : AbstractEventData
    {
        public BaseEventData(EventSystem eventSystem) { currentInputModule = eventSystem?.currentInputModule; }
        public BaseInputModule currentInputModule { get; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
        public BaseRaycaster module;
        public float distance, index;
        public int depth, sortingLayer, sortingOrder;
        public Vector3 worldPosition, worldNormal;
        public Vector2 screenPosition;
        public bool isValid { get { return module != null && gameObject != null; } }
        public void Clear() { this = default(RaycastResult); }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        /// <summary>
        /// useDragThreshold starts false here, while Unity's constructor sets it to true.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { eligibleForClick = false; pointerId = -1; }
        public GameObject lastPress { get; private set; }
        public GameObject pointerPress { get { return _press; } set { if (_press != value) { lastPress = _press; _press = value; } } }
        GameObject _press;
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public bool eligibleForClick { get; set; }
        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 scrollDelta { get; set; }
        public bool useDragThreshold { get; set; }
        public bool dragging { get; set; }
        public InputButton button { get; set; }
        public Camera pressEventCamera { get { return pointerPressRaycast.module?.eventCamera; } }
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
        public abstract Camera eventCamera { get; }
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
    }

    /// <summary>Device input as the modules read it: here the stand-in's Input (no device).</summary>
    public class BaseInput : UIBehaviour
    {
        public virtual bool mousePresent { get { return Input.mousePresent; } }
    }

    public abstract class BaseInputModule : UIBehaviour
    {
        BaseInput _input;
        public abstract void Process();
        protected EventSystem eventSystem { get { return GetComponent<EventSystem>(); } }
        public BaseInput input { get { return _input ?? (_input = GetComponent<BaseInput>() ?? gameObject.AddComponent<BaseInput>()); } }
    }
    /// <summary>Keeps one PointerEventData per pointer; nothing is raycast (no scene is drawn), so presses hit nothing.</summary>
    public abstract class PointerInputModule : BaseInputModule
    {
        readonly Dictionary<int, PointerEventData> _pointerData = new Dictionary<int, PointerEventData>();
        /// <summary>
        /// All touches share the one record under key 0, whatever the finger. Unity keys the data
        /// by each touch's fingerId and raycasts to fill pointerCurrentRaycast.
        /// </summary>
        protected PointerEventData GetTouchPointerEventData(Touch input, out bool pressed, out bool released)
        {
            pressed = input.phase == TouchPhase.Began;
            released = input.phase == TouchPhase.Canceled || input.phase == TouchPhase.Ended;
            if (!_pointerData.TryGetValue(0, out var data)) _pointerData[0] = data = new PointerEventData(eventSystem) { pointerId = 0 };
            if (pressed) data.position = input.position;
            data.delta = pressed ? Vector2.zero : input.position - data.position;
            data.position = input.position;
            return data;
        }
        /// <summary>
        /// Only the flags change, so no pointer-down, pointer-up or click reaches any object; Unity
        /// sends these to the pressed object.
        /// </summary>
        protected void ProcessTouchPress(PointerEventData pointerEvent, bool pressed, bool released)
        {
            if (pressed) { pointerEvent.eligibleForClick = true; pointerEvent.pressPosition = pointerEvent.position; }
            if (released) { pointerEvent.eligibleForClick = false; pointerEvent.pointerPress = null; pointerEvent.dragging = false; }
        }
        protected virtual void ProcessMove(PointerEventData pointerEvent) { }
        protected virtual void ProcessDrag(PointerEventData pointerEvent) { }
        protected void RemovePointerData(PointerEventData data) { _pointerData.Remove(data.pointerId); }
    }
    public class StandaloneInputModule : PointerInputModule
    {
        /// <summary>
        /// Process is empty, so no input is read or dispatched; Unity's module handles mouse, touch
        /// and navigation here each frame. The Send methods below likewise always return false
        /// without sending anything.
        /// </summary>
        public override void Process() { }
        protected bool SendUpdateEventToSelectedObject() { return false; }
        protected bool SendMoveEventToSelectedObject() { return false; }
        protected bool SendSubmitEventToSelectedObject() { return false; }
        protected void ProcessMouseEvent() { }
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem _current;
        public static EventSystem current { get { return _current; } set { _current = value; } }
        public GameObject currentSelectedGameObject { get; private set; }
        public BaseInputModule currentInputModule { get { return GetComponent<BaseInputModule>(); } }
        public bool sendNavigationEvents { get; set; } = true;
        public bool alreadySelecting { get; private set; }
        protected override void OnEnable() { if (_current == null) _current = this; }
        protected override void OnDisable() { if (_current == this) _current = null; }
        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            // A nested call made while selecting returns silently, whereas Unity logs an error
            // before returning.
            if (alreadySelecting || selected == currentSelectedGameObject) return;
            alreadySelecting = true;
            ExecuteEvents.Execute(currentSelectedGameObject, pointer, ExecuteEvents.deselectHandler);
            currentSelectedGameObject = selected;
            ExecuteEvents.Execute(currentSelectedGameObject, pointer, ExecuteEvents.selectHandler);
            alreadySelecting = false;
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);
        public static EventFunction<ISelectHandler> selectHandler { get; } = (h, d) => h.OnSelect(d);
        public static EventFunction<IDeselectHandler> deselectHandler { get; } = (h, d) => h.OnDeselect(d);

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null) return false;
            var handlers = target.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
            foreach (T h in handlers)
            {
                try { functor(h, eventData); } catch (Exception ex) { Debug.LogException(ex); }
            }
            return handlers.Count > 0;
        }
    }

    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler,
        IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler, IScrollHandler, IUpdateSelectedHandler,
        ISelectHandler, IDeselectHandler, IMoveHandler, ISubmitHandler, ICancelHandler
    {
        [Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }
        [SerializeField] List<Entry> m_Delegates;
        public List<Entry> triggers { get { return m_Delegates ?? (m_Delegates = new List<Entry>()); } set { m_Delegates = value; } }
        /// <summary>
        /// Only entry types that have a handler method below ever run. PointerEnter, PointerExit,
        /// Drop, UpdateSelected, Move, Submit and Cancel entries never fire here, unlike Unity's
        /// EventTrigger, which has a method for each type.
        /// </summary>
        void Execute(EventTriggerType id, BaseEventData eventData) { foreach (Entry e in triggers.ToArray()) if (e.eventID == id) e.callback?.Invoke(eventData); }
        public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
        public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { Execute(EventTriggerType.InitializePotentialDrag, eventData); }
        public virtual void OnBeginDrag(PointerEventData eventData) { Execute(EventTriggerType.BeginDrag, eventData); }
        public virtual void OnDrag(PointerEventData eventData) { Execute(EventTriggerType.Drag, eventData); }
        public virtual void OnEndDrag(PointerEventData eventData) { Execute(EventTriggerType.EndDrag, eventData); }
        public virtual void OnScroll(PointerEventData eventData) { Execute(EventTriggerType.Scroll, eventData); }
        public virtual void OnSelect(BaseEventData eventData) { Execute(EventTriggerType.Select, eventData); }
        public virtual void OnDeselect(BaseEventData eventData) { Execute(EventTriggerType.Deselect, eventData); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public enum CanvasUpdate { Prelayout, Layout, PostLayout, PreRender, LatePreRender, MaxUpdateValue }

    public interface ICanvasElement
    {
        void Rebuild(CanvasUpdate executing);
        Transform transform { get; }
        void LayoutComplete();
        void GraphicUpdateComplete();
        bool IsDestroyed();
    }
    public interface ILayoutElement
    {
        void CalculateLayoutInputHorizontal();
        void CalculateLayoutInputVertical();
        float minWidth { get; }
        float preferredWidth { get; }
        float flexibleWidth { get; }
        float minHeight { get; }
        float preferredHeight { get; }
        float flexibleHeight { get; }
        int layoutPriority { get; }
    }
    public interface ILayoutController { void SetLayoutHorizontal(); void SetLayoutVertical(); }
    public interface ILayoutGroup : ILayoutController { }
    public interface ILayoutIgnorer { bool ignoreLayout { get; } }
    public interface IMaskable { }
    public interface IClippable { GameObject gameObject { get; } }
    public interface IMaterialModifier { }
    public interface IMeshModifier { }

    public class CanvasUpdateRegistry
    {
        /// <summary>
        /// Registration does nothing and IsRebuildingLayout is always false, so nothing is queued;
        /// Unity rebuilds registered elements before the canvas renders.
        /// </summary>
        public static void RegisterCanvasElementForLayoutRebuild(ICanvasElement element) { }
        public static void UnRegisterCanvasElementForRebuild(ICanvasElement element) { }
        public static bool IsRebuildingLayout() { return false; }
    }

    public abstract class Graphic : UIBehaviour, ICanvasElement
    {
        [SerializeField] protected Material m_Material;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;
        public static Material defaultGraphicMaterial { get; } = new Material((Shader)null);
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
        public virtual Material material { get { return m_Material ?? defaultMaterial; } set { m_Material = value; } }
        public virtual Material defaultMaterial { get { return defaultGraphicMaterial; } }
        public virtual Texture mainTexture { get { return null; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }
        /// <summary>
        /// Fixed at -1, whereas Unity reads the renderer's depth, which is -1 only while the
        /// graphic isn't drawn.
        /// </summary>
        public int depth { get { return -1; } }
        /// <summary>
        /// These are no-ops; in Unity they mark the layout, vertices or material dirty for the next
        /// canvas rebuild.
        /// </summary>
        public virtual void SetAllDirty() { }
        public virtual void Rebuild(CanvasUpdate update) { }
        public virtual void LayoutComplete() { }
        public virtual void GraphicUpdateComplete() { }
        public virtual void SetNativeSize() { }
        /// <summary>
        /// Only the enabled state is checked, while Unity also consults raycast filters on the
        /// object and its parents, such as canvas groups.
        /// </summary>
        public virtual bool Raycast(Vector2 sp, Camera eventCamera) { return isActiveAndEnabled; }
        /// <summary>Tints the renderer at once (the graphic's own color stays), as a finished fade would.</summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            Color current = canvasRenderer.GetColor();
            canvasRenderer.SetColor(useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, current.a));
        }
        /// <summary>
        /// useRGB is ignored. In Unity, false keeps the current RGB, and false together with
        /// useAlpha false changes nothing.
        /// </summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB) { CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha); }
    }

    public abstract class MaskableGraphic : Graphic, IMaskable, IClippable, IMaterialModifier
    {
    }

    public class Image : MaskableGraphic, ILayoutElement, ICanvasRaycastFilter
    {
        public enum Type { Simple, Sliced, Tiled, Filled }

        [SerializeField] Sprite m_Sprite;
        [NonSerialized] Sprite m_OverrideSprite;
        [SerializeField] float m_FillAmount = 1f;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Sprite overrideSprite { get { return m_OverrideSprite ?? m_Sprite; } set { m_OverrideSprite = value; } }
        public Type type { get; set; }
        public bool preserveAspect { get; set; }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        /// <summary>
        /// Reads the assigned sprite even when an override sprite is shown, and callers divide by a
        /// fixed 100. Unity uses the shown sprite and the canvas's referencePixelsPerUnit. For
        /// example, a 64-pixel-wide sprite at 200 pixels per unit gives 64 / (200 / 100) = 32.
        /// </summary>
        public float pixelsPerUnit { get { return sprite != null ? sprite.pixelsPerUnit : 100f; } }
        public override Texture mainTexture { get { return overrideSprite?.texture; } }
        public override void SetNativeSize()
        {
            if (overrideSprite == null || rectTransform == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = overrideSprite.rect.size / (pixelsPerUnit / 100f);
        }
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual float minWidth { get { return 0; } }
        /// <summary>
        /// The image type is ignored here; in Unity, sliced and tiled images report their border
        /// size instead of the full sprite size.
        /// </summary>
        public virtual float preferredWidth { get { return overrideSprite == null ? 0 : overrideSprite.rect.size.x / (pixelsPerUnit / 100f); } }
        public virtual float flexibleWidth { get { return -1; } }
        public virtual float minHeight { get { return 0; } }
        public virtual float preferredHeight { get { return overrideSprite == null ? 0 : overrideSprite.rect.size.y / (pixelsPerUnit / 100f); } }
        public virtual float flexibleHeight { get { return -1; } }
        public virtual int layoutPriority { get { return 0; } }
        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) { return true; }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;
        [SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);
        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
        public Rect uvRect { get { return m_UVRect; } set { m_UVRect = value; } }
        public override Texture mainTexture { get { return m_Texture; } }
        /// <summary>
        /// The size is not rounded and the anchors are left as they are; Unity rounds both sides to
        /// whole pixels and first sets anchorMax to anchorMin.
        /// </summary>
        public override void SetNativeSize() { if (m_Texture != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(m_Texture.width * uvRect.width, m_Texture.height * uvRect.height); }
    }

    public class Text : MaskableGraphic, ILayoutElement
    {
        [SerializeField] protected string m_Text = string.Empty;
        public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool supportRichText { get; set; } = true;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMaxSize { get; set; } = 40;
        public float lineSpacing { get; set; } = 1f;
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }
        /// <summary>
        /// Fixed at 1, whereas Unity derives it from the canvas scale factor.
        /// </summary>
        public float pixelsPerUnit { get { return 1f; } }
        public TextGenerator cachedTextGeneratorForLayout { get; } = new TextGenerator();
        public override Texture mainTexture { get { return font?.material?.mainTexture; } }
        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            // The pivot and the best-fit size limits are not copied into the settings, unlike in
            // Unity.
            return new TextGenerationSettings { font = font, fontSize = fontSize, fontStyle = fontStyle, generationExtents = extents, lineSpacing = lineSpacing, richText = supportRichText, textAnchor = alignment, color = color, scaleFactor = 1f, resizeTextForBestFit = resizeTextForBestFit, horizontalOverflow = horizontalOverflow, verticalOverflow = verticalOverflow };
        }
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual float minWidth { get { return 0; } }
        public virtual float preferredWidth { get { return cachedTextGeneratorForLayout.GetPreferredWidth(text, GetGenerationSettings(Vector2.zero)); } }
        public virtual float flexibleWidth { get { return -1; } }
        public virtual float minHeight { get { return 0; } }
        public virtual float preferredHeight
        {
            get
            {
                float w = rectTransform != null ? rectTransform.rect.width : 0f;
                return cachedTextGeneratorForLayout.GetPreferredHeight(text, GetGenerationSettings(new Vector2(w, 0f)));
            }
        }
        public virtual float flexibleHeight { get { return -1; } }
        public virtual int layoutPriority { get { return 0; } }
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, selectedColor, disabledColor;
        public float colorMultiplier, fadeDuration;
        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock
                {
                    normalColor = new Color32(255, 255, 255, 255), highlightedColor = new Color32(245, 245, 245, 255), pressedColor = new Color32(200, 200, 200, 255),
                    selectedColor = new Color32(245, 245, 245, 255), disabledColor = new Color32(200, 200, 200, 128), colorMultiplier = 1f, fadeDuration = 0.1f
                };
            }
        }
    }

    [Serializable]
    public struct Navigation
    {
        [Flags] public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
        public Mode mode { get; set; }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler, IMoveHandler
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        protected enum SelectionState { Normal, Highlighted, Pressed, Selected, Disabled }

        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;
        [SerializeField] ColorBlock m_Colors = ColorBlock.defaultColorBlock;
        /// <summary>
        /// isPointerInside is never set, because this stub has no pointer-enter or pointer-exit
        /// method, so the Highlighted state never arises.
        /// </summary>
        bool isPointerInside, isPointerDown, hasSelection;
        public bool interactable
        {
            get { return m_Interactable; }
            // Unity also clears the event system's selection when the selected object becomes
            // non-interactable; here the object stays selected.
            set { if (m_Interactable == value) return; m_Interactable = value; DoStateTransition(currentSelectionState, false); }
        }
        public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }
        public Image image { get { return m_TargetGraphic as Image; } set { m_TargetGraphic = value; } }
        public Transition transition { get; set; } = Transition.ColorTint;
        public ColorBlock colors { get { return m_Colors; } set { m_Colors = value; } }
        public Animator animator { get { return GetComponent<Animator>(); } }

        protected SelectionState currentSelectionState
        {
            get
            {
                if (!IsInteractable()) return SelectionState.Disabled;
                if (isPointerDown) return SelectionState.Pressed;
                if (hasSelection) return SelectionState.Selected;
                return isPointerInside ? SelectionState.Highlighted : SelectionState.Normal;
            }
        }
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            foreach (CanvasGroup g in GetComponentsInParent<CanvasGroup>())
            {
                if (!g.interactable) return false;
                if (g.ignoreParentGroups) break;
            }
            return true;
        }
        /// <summary>
        /// Highlighted and Selected both fall to normalColor, fadeDuration and instant are ignored,
        /// and SpriteSwap and Animation do nothing. Unity uses highlightedColor and selectedColor
        /// and runs every transition type.
        /// </summary>
        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
            if (transition != Transition.ColorTint || m_TargetGraphic == null) return;
            switch (state)
            {
                case SelectionState.Disabled: m_TargetGraphic.CrossFadeColor(m_Colors.disabledColor * m_Colors.colorMultiplier, 0f, true, true); break;
                case SelectionState.Pressed: m_TargetGraphic.CrossFadeColor(m_Colors.pressedColor * m_Colors.colorMultiplier, 0f, true, true); break;
                default: m_TargetGraphic.CrossFadeColor(m_Colors.normalColor * m_Colors.colorMultiplier, 0f, true, true); break;
            }
        }
        public virtual void Select() { EventSystem.current?.SetSelectedGameObject(gameObject); }
        /// <summary>
        /// Only the flags are reset. Unity also snaps the visual back to normal, so here a pressed
        /// tint stays after the object is disabled.
        /// </summary>
        protected virtual void InstantClearState() { isPointerInside = isPointerDown = hasSelection = false; }
        /// <summary>
        /// The mouse button is not checked and nothing is selected. Unity reacts only to the left
        /// button and selects the object on press when the navigation mode isn't None.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData) { if (IsInteractable()) { isPointerDown = true; DoStateTransition(currentSelectionState, false); } }
        public virtual void OnPointerUp(PointerEventData eventData) { isPointerDown = false; DoStateTransition(currentSelectionState, false); }
        public virtual void OnSelect(BaseEventData eventData) { hasSelection = true; DoStateTransition(currentSelectionState, false); }
        public virtual void OnDeselect(BaseEventData eventData) { hasSelection = false; DoStateTransition(currentSelectionState, false); }
        protected override void OnDisable() { InstantClearState(); base.OnDisable(); }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
        void Press() { if (IsActive() && IsInteractable()) m_OnClick.Invoke(); }
        /// <summary>
        /// A null eventData counts as a left click here, whereas Unity would throw. Submit does
        /// nothing, because this stub's ISubmitHandler has no method.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { if (eventData == null || eventData.button == PointerEventData.InputButton.Left) Press(); }
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler, ICanvasElement
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        public Graphic graphic;
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group
        {
            get { return m_Group; }
            set { m_Group?.UnregisterToggle(this); m_Group = value; if (value != null && IsActive()) { value.RegisterToggle(this); if (m_IsOn) value.NotifyToggleOn(this); } }
        }
        public bool isOn { get { return m_IsOn; } set { Set(value, true); } }
        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }
        void Set(bool value, bool send)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            // The group's own enabled state is not checked; Unity applies the group rule only
            // while the group is active and enabled.
            if (m_Group != null && IsActive() && (m_IsOn || !m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
            {
                m_IsOn = true;
                m_Group.NotifyToggleOn(this, send);
            }
            // The alpha changes at once, whereas Unity fades it unless toggleTransition is None.
            if (graphic != null) graphic.canvasRenderer.SetAlpha(m_IsOn ? 1f : 0f);
            if (send) onValueChanged.Invoke(m_IsOn);
        }
        protected override void OnEnable() { base.OnEnable(); if (m_Group != null) { m_Group.RegisterToggle(this); if (m_IsOn) m_Group.NotifyToggleOn(this); } }
        protected override void OnDisable() { m_Group?.UnregisterToggle(this); base.OnDisable(); }
        void InternalToggle() { if (IsActive() && IsInteractable()) isOn = !isOn; }
        public virtual void OnPointerClick(PointerEventData eventData) { if (eventData == null || eventData.button == PointerEventData.InputButton.Left) InternalToggle(); }
        public virtual void Rebuild(CanvasUpdate executing) { }
        public virtual void LayoutComplete() { }
        public virtual void GraphicUpdateComplete() { }
    }

    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] bool m_AllowSwitchOff;
        readonly List<Toggle> toggles = new List<Toggle>();
        public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }
        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            // A toggle that isn't in the group is accepted here, while Unity throws an
            // ArgumentException.
            foreach (Toggle t in toggles.ToArray())
                if (t != toggle) { if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false); }
        }
        public void UnregisterToggle(Toggle toggle) { toggles.Remove(toggle); }
        public void RegisterToggle(Toggle toggle) { if (!toggles.Contains(toggle)) toggles.Add(toggle); }
        public bool AnyTogglesOn() { return toggles.Any(t => t.isOn); }
    }

    public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler, ICanvasElement
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();
        public Direction direction { get; set; }
        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value, true); } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value, true); } }
        public virtual float value { get { return m_Value; } set { Set(value, true); } }
        protected virtual void Set(float input, bool sendCallback)
        {
            // Reversed bounds are swapped and there is no whole-number rounding. Unity clamps with
            // the bounds as given, so with min 1 and max 0 a value of 0.5 becomes 1 there but
            // stays 0.5 here.
            float v = Mathf.Clamp(input, Math.Min(m_MinValue, m_MaxValue), Math.Max(m_MinValue, m_MaxValue));
            if (m_Value == v) return;
            m_Value = v;
            if (sendCallback) m_OnValueChanged.Invoke(v);
        }
        /// <summary>
        /// Dragging doesn't change the value, whereas Unity sets it from the pointer's position
        /// along the fill area.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { eventData.useDragThreshold = false; }
        public virtual void Rebuild(CanvasUpdate executing) { }
        public virtual void LayoutComplete() { }
        public virtual void GraphicUpdateComplete() { }
    }

    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler, ICanvasElement, ILayoutElement, ILayoutGroup
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] RectTransform m_Content;
        [SerializeField] RectTransform m_Viewport;
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        // A blank scroll view (placeholder content) is its own content and viewport, as the viewport a scroll view is made with.
        public RectTransform content { get { return m_Content ?? (gameObject.isPlaceholder ? transform as RectTransform : null); } set { m_Content = value; } }
        public RectTransform viewport { get { return m_Viewport ?? (gameObject.isPlaceholder ? transform as RectTransform : null); } set { m_Viewport = value; } }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public MovementType movementType { get; set; } = MovementType.Elastic;
        public float elasticity { get; set; } = 0.1f;
        public bool inertia { get; set; } = true;
        public float decelerationRate { get; set; } = 0.135f;
        public float scrollSensitivity { get; set; } = 1f;
        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public Vector2 velocity { get; set; }
        protected RectTransform viewRect { get { return m_Viewport ?? transform as RectTransform; } }

        /// <summary>
        /// The bounds are the content's local position plus its rect, which ignores rotation, scale
        /// and any object between the content and the viewport. Unity transforms the content's
        /// world corners into viewport space.
        /// </summary>
        Bounds ContentBoundsInView()
        {
            if (m_Content == null) return new Bounds();
            Rect r = m_Content.rect;
            Vector3 min = m_Content.localPosition + (Vector3)r.min, max = m_Content.localPosition + (Vector3)r.max;
            var b = new Bounds(); b.SetMinMax(min, max);
            return b;
        }
        float GetNormalized(int axis)
        {
            if (m_Content == null || viewRect == null) return 0f;
            Bounds cb = ContentBoundsInView(); Rect vr = viewRect.rect;
            float hidden = cb.size[axis] - vr.size[axis];
            return hidden <= 0 ? (vr.min[axis] > cb.min[axis] ? 1f : 0f) : (vr.min[axis] - cb.min[axis]) / hidden;
        }
        void SetNormalized(float value, int axis)
        {
            if (m_Content == null || viewRect == null) return;
            Bounds cb = ContentBoundsInView(); Rect vr = viewRect.rect;
            float hidden = cb.size[axis] - vr.size[axis];
            float newMin = vr.min[axis] - value * hidden;
            Vector3 lp = m_Content.localPosition;
            float offset = newMin - cb.min[axis];
            if (Mathf.Abs(offset) < 0.01f) return;
            lp[axis] += offset;
            m_Content.localPosition = lp;
            // The event fires at once and velocity is kept. Unity zeroes the velocity on that axis
            // and raises onValueChanged from LateUpdate; SetContentAnchoredPosition below also
            // fires at once here.
            m_OnValueChanged.Invoke(normalizedPosition);
        }
        public float horizontalNormalizedPosition { get { return GetNormalized(0); } set { SetNormalized(value, 0); } }
        public float verticalNormalizedPosition { get { return GetNormalized(1); } set { SetNormalized(value, 1); } }
        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set { SetNormalized(value.x, 0); SetNormalized(value.y, 1); }
        }
        public virtual void StopMovement() { velocity = Vector2.zero; }
        protected virtual void SetContentAnchoredPosition(Vector2 position) { if (m_Content != null && m_Content.anchoredPosition != position) { m_Content.anchoredPosition = position; m_OnValueChanged.Invoke(normalizedPosition); } }
        protected void UpdateBounds() { }
        /// <summary>
        /// LateUpdate is empty, so movementType, elasticity, inertia and decelerationRate are only
        /// stored; Unity applies them here each frame.
        /// </summary>
        protected virtual void LateUpdate() { }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { velocity = Vector2.zero; }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        /// <summary>
        /// Adds the frame's delta directly, in screen units and for any button. Unity places the
        /// content at its drag-start position plus the pointer's offset in viewport space, for the
        /// left button only and within elastic limits.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (m_Content == null) return;
            Vector2 d = eventData.delta;
            if (!horizontal) d.x = 0; if (!vertical) d.y = 0;
            SetContentAnchoredPosition(m_Content.anchoredPosition + d);
        }
        public virtual void OnScroll(PointerEventData data)
        {
            if (m_Content == null) return;
            // When one axis is off, its part is dropped. Unity moves the enabled axis by whichever
            // part is larger, so a horizontal wheel delta of 3 scrolls a vertical-only view by 3
            // there but by 0 here.
            Vector2 d = data.scrollDelta; d.y *= -1;
            if (!horizontal) d.x = 0; if (!vertical) d.y = 0;
            SetContentAnchoredPosition(m_Content.anchoredPosition + d * scrollSensitivity);
        }
        public virtual void Rebuild(CanvasUpdate executing) { }
        public virtual void LayoutComplete() { }
        public virtual void GraphicUpdateComplete() { }
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual float minWidth { get { return -1; } }
        public virtual float preferredWidth { get { return -1; } }
        public virtual float flexibleWidth { get { return -1; } }
        public virtual float minHeight { get { return -1; } }
        public virtual float preferredHeight { get { return -1; } }
        public virtual float flexibleHeight { get { return -1; } }
        public virtual int layoutPriority { get { return -1; } }
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
    }

    public class InputField : Selectable, IUpdateSelectedHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler, ISubmitHandler, ICanvasElement, ILayoutElement
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] protected Text m_TextComponent;
        [SerializeField] protected Graphic m_Placeholder;
        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }
        public Graphic placeholder { get { return m_Placeholder; } set { m_Placeholder = value; } }
        public SubmitEvent onSubmit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public OnValidateInput onValidateInput { get; set; }
        public int characterLimit { get; set; }
        public ContentType contentType { get; set; }
        public bool isFocused { get; private set; }
        public int caretPosition { get; set; }
        public int selectionFocusPosition { get; set; }
        /// <summary>
        /// onValidateInput and contentType are stored but never applied; Unity passes each
        /// character through them.
        /// </summary>
        public string text { get { return m_Text; } set { SetText(value, true); } }
        void SetText(string value, bool send)
        {
            value = value ?? "";
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (m_Text == value) return;
            m_Text = value;
            // The placeholder is never shown or hidden, whereas Unity enables it only while the
            // text is empty.
            if (m_TextComponent != null) m_TextComponent.text = value;
            if (send) m_OnValueChanged.Invoke(m_Text);
        }
        /// <summary>
        /// Focus is immediate, whereas Unity sets isFocused on the next update.
        /// </summary>
        public void ActivateInputField() { isFocused = true; }
        public void DeactivateInputField() { if (!isFocused) return; isFocused = false; m_OnEndEdit.Invoke(m_Text); }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnPointerClick(PointerEventData eventData) { ActivateInputField(); }
        public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); base.OnDeselect(eventData); }
        public virtual void Rebuild(CanvasUpdate update) { }
        public virtual void LayoutComplete() { }
        public virtual void GraphicUpdateComplete() { }
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual float minWidth { get { return 0; } }
        public virtual float preferredWidth { get { return m_TextComponent != null ? m_TextComponent.preferredWidth : 0; } }
        public virtual float flexibleWidth { get { return -1; } }
        public virtual float minHeight { get { return 0; } }
        public virtual float preferredHeight { get { return m_TextComponent != null ? m_TextComponent.preferredHeight : 0; } }
        public virtual float flexibleHeight { get { return -1; } }
        public virtual int layoutPriority { get { return 1; } }
    }

    public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler, ICancelHandler
    {
        [Serializable]
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        [SerializeField] int m_Value;
        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] DropdownEvent m_OnValueChanged = new DropdownEvent();
        public RectTransform template { get; set; }
        public Text captionText { get; set; }
        public Image captionImage { get; set; }
        public List<OptionData> options { get { return m_Options; } set { m_Options = value; RefreshShownValue(); } }
        public DropdownEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public int value { get { return m_Value; } set { Set(value, true); } }
        void Set(int v, bool send)
        {
            // With no options the value becomes 0 and the event fires. While playing, Unity leaves
            // the value unchanged when there are no options.
            v = Mathf.Clamp(v, 0, Math.Max(0, m_Options.Count - 1));
            if (m_Value == v) return;
            m_Value = v; RefreshShownValue();
            if (send) m_OnValueChanged.Invoke(v);
        }
        public void RefreshShownValue()
        {
            // An out-of-range value shows an empty caption, and the caption image's enabled state
            // is untouched. Unity clamps the index and enables the image only when it has a
            // sprite.
            OptionData d = m_Value < m_Options.Count ? m_Options[m_Value] : null;
            if (captionText != null) captionText.text = d?.text ?? "";
            if (captionImage != null) captionImage.sprite = d?.image;
        }
        public void AddOptions(List<OptionData> o) { m_Options.AddRange(o); RefreshShownValue(); }
        public void AddOptions(List<string> o) { m_Options.AddRange(o.Select(s => new OptionData(s))); RefreshShownValue(); }
        public void AddOptions(List<Sprite> o) { m_Options.AddRange(o.Select(s => new OptionData(s))); RefreshShownValue(); }
        public void ClearOptions() { m_Options.Clear(); m_Value = 0; RefreshShownValue(); }
        /// <summary>
        /// Show and Hide do nothing, and no list is built from the template, unlike Unity.
        /// </summary>
        public void Show() { }
        public void Hide() { }
        public virtual void OnPointerClick(PointerEventData eventData) { Show(); }
    }

    public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();
        [SerializeField] protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;
        public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
        public TextAnchor childAlignment { get { return m_ChildAlignment; } set { m_ChildAlignment = value; } }
        protected RectTransform rectTransform { get { return transform as RectTransform; } }
        protected List<RectTransform> rectChildren
        {
            get
            {
                var list = new List<RectTransform>();
                foreach (Transform t in transform)
                    if (t is RectTransform rt && t.gameObject.activeInHierarchy && !(t.GetComponent<LayoutElement>() is LayoutElement le && le.ignoreLayout)) list.Add(rt);
                return list;
            }
        }
        public virtual void CalculateLayoutInputHorizontal() { }
        public abstract void CalculateLayoutInputVertical();
        public virtual float minWidth { get; protected set; }
        public virtual float preferredWidth { get; protected set; }
        public virtual float flexibleWidth { get; protected set; } = -1;
        public virtual float minHeight { get; protected set; }
        public virtual float preferredHeight { get; protected set; }
        public virtual float flexibleHeight { get; protected set; } = -1;
        public virtual int layoutPriority { get { return 0; } }
        public abstract void SetLayoutHorizontal();
        public abstract void SetLayoutVertical();
        /// <summary>
        /// SetDirty is a no-op, as is MarkLayoutForRebuild. In Unity both queue a layout pass; here
        /// layout changes only through ForceRebuildLayoutImmediate.
        /// </summary>
        protected void SetDirty() { }
        protected DrivenRectTransformTracker m_Tracker;
        protected void SetProperty<T>(ref T currentValue, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(currentValue, newValue)) return;
            currentValue = newValue;
            SetDirty();
        }
        protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis)
        {
            if (axis == 0) { minWidth = totalMin; preferredWidth = totalPreferred; flexibleWidth = totalFlexible; }
            else { minHeight = totalMin; preferredHeight = totalPreferred; flexibleHeight = totalFlexible; }
        }
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos) { SetChildAlongAxis(rect, axis, pos, rect.sizeDelta[axis]); }
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            if (rect == null) return;
            rect.SetInsetAndSizeFromParentEdge(axis == 0 ? RectTransform.Edge.Left : RectTransform.Edge.Top, pos, size);
        }
        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
        {
            float required = requiredSpaceWithoutPadding + (axis == 0 ? padding.horizontal : padding.vertical);
            float available = rectTransform.rect.size[axis];
            float surplus = available - required;
            float alignment = axis == 0 ? (int)childAlignment % 3 * 0.5f : (int)childAlignment / 3 * 0.5f;
            return (axis == 0 ? padding.left : padding.top) + surplus * alignment;
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] protected float m_Spacing;
        public float spacing { get { return m_Spacing; } set { m_Spacing = value; } }

        /// <summary>
        /// Each child's current sizeDelta serves as both its min and preferred size, and flexible
        /// is -1. Unity reads the children's layout properties and the control and expand settings.
        /// For example, a row with widths 100 and 50, spacing 10 and padding 5 + 5 gives 10 + 100 +
        /// 10 + 50 = 170.
        /// </summary>
        protected void CalcAlongAxis(int axis, bool isVertical)
        {
            float pad = axis == 0 ? padding.horizontal : padding.vertical, total = pad;
            bool along = (axis == 1) == isVertical;
            int n = 0;
            foreach (RectTransform c in rectChildren)
            {
                float size = c.sizeDelta[axis];
                total = along ? total + size + (n++ > 0 ? spacing : 0) : Math.Max(total, size + pad);
            }
            SetLayoutInputForAxis(total, total, -1, axis);
        }
        /// <summary>
        /// Along the axis, children start at the left or top padding, so childAlignment affects
        /// only the cross axis. Children also keep their own size, whereas Unity can resize and
        /// expand them.
        /// </summary>
        protected void SetChildrenAlongAxis(int axis, bool isVertical)
        {
            bool along = (axis == 1) == isVertical;
            float pos = axis == 0 ? padding.left : padding.top;
            foreach (RectTransform c in rectChildren)
            {
                float size = c.sizeDelta[axis];
                if (along) { SetChildAlongAxis(c, axis, pos, size); pos += size + spacing; }
                else SetChildAlongAxis(c, axis, GetStartOffset(axis, size), size);
            }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public override void CalculateLayoutInputHorizontal() { CalcAlongAxis(0, false); }
        public override void CalculateLayoutInputVertical() { CalcAlongAxis(1, false); }
        public override void SetLayoutHorizontal() { SetChildrenAlongAxis(0, false); }
        public override void SetLayoutVertical() { SetChildrenAlongAxis(1, false); }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public override void CalculateLayoutInputHorizontal() { CalcAlongAxis(0, true); }
        public override void CalculateLayoutInputVertical() { CalcAlongAxis(1, true); }
        public override void SetLayoutHorizontal() { SetChildrenAlongAxis(0, true); }
        public override void SetLayoutVertical() { SetChildrenAlongAxis(1, true); }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft, UpperRight, LowerLeft, LowerRight }
        public enum Axis { Horizontal, Vertical }
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        [SerializeField] protected Vector2 m_CellSize = new Vector2(100, 100);
        [SerializeField] protected Vector2 m_Spacing = Vector2.zero;
        public Corner startCorner { get; set; }
        public Axis startAxis { get; set; }
        public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
        public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
        public Constraint constraint { get; set; }
        public int constraintCount { get; set; } = 2;

        int Columns
        {
            get
            {
                int n = rectChildren.Count;
                if (constraint == Constraint.FixedColumnCount) return Math.Max(1, constraintCount);
                if (constraint == Constraint.FixedRowCount) return Math.Max(1, (n + constraintCount - 1) / Math.Max(1, constraintCount));
                float w = rectTransform.rect.width - padding.horizontal + spacing.x;
                return Math.Max(1, (int)Math.Floor((w + 0.001f) / (cellSize.x + spacing.x)));
            }
        }
        public override void CalculateLayoutInputHorizontal()
        {
            // In Flexible mode the preferred width is one column. Unity's preferred width uses
            // ceil(sqrt(n)) columns, which is 3 columns for 9 children.
            int cols = constraint == Constraint.Flexible ? 1 : Columns;
            float w = padding.horizontal + (cellSize.x + spacing.x) * cols - spacing.x;
            SetLayoutInputForAxis(w, w, -1, 0);
        }
        public override void CalculateLayoutInputVertical()
        {
            int cols = Columns, rows = (rectChildren.Count + cols - 1) / cols;
            float h = padding.vertical + (cellSize.y + spacing.y) * rows - spacing.y;
            SetLayoutInputForAxis(h, h, -1, 1);
        }
        public override void SetLayoutHorizontal() { SetCells(0); }
        public override void SetLayoutVertical() { SetCells(1); }
        /// <summary>
        /// startCorner, startAxis and childAlignment are ignored, so cells always fill row by row
        /// from the top-left padding. For example, with 3 columns child 4 lands in column 1, row 1.
        /// </summary>
        void SetCells(int axis)
        {
            List<RectTransform> children = rectChildren;
            int cols = Columns;
            for (int i = 0; i < children.Count; i++)
            {
                int x = i % cols, y = i / cols;
                SetChildAlongAxis(children[i], axis, axis == 0 ? padding.left + (cellSize.x + spacing.x) * x : padding.top + (cellSize.y + spacing.y) * y, cellSize[axis]);
            }
        }
    }

    public class LayoutElement : UIBehaviour, ILayoutElement, ILayoutIgnorer
    {
        [SerializeField] bool m_IgnoreLayout;
        [SerializeField] float m_MinWidth = -1, m_MinHeight = -1, m_PreferredWidth = -1, m_PreferredHeight = -1, m_FlexibleWidth = -1, m_FlexibleHeight = -1;
        public virtual bool ignoreLayout { get { return m_IgnoreLayout; } set { m_IgnoreLayout = value; } }
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual float minWidth { get { return m_MinWidth; } set { m_MinWidth = value; } }
        public virtual float minHeight { get { return m_MinHeight; } set { m_MinHeight = value; } }
        public virtual float preferredWidth { get { return m_PreferredWidth; } set { m_PreferredWidth = value; } }
        public virtual float preferredHeight { get { return m_PreferredHeight; } set { m_PreferredHeight = value; } }
        public virtual float flexibleWidth { get { return m_FlexibleWidth; } set { m_FlexibleWidth = value; } }
        public virtual float flexibleHeight { get { return m_FlexibleHeight; } set { m_FlexibleHeight = value; } }
        public virtual int layoutPriority { get; set; } = 1;
    }

    public static class LayoutUtility
    {
        static float Get(RectTransform rect, Func<ILayoutElement, float> prop, float fallback)
        {
            if (rect == null) return 0;
            float best = fallback; int prio = int.MinValue;
            foreach (ILayoutElement e in rect.GetComponents<ILayoutElement>())
            {
                if (e is Behaviour b && !b.isActiveAndEnabled) continue;
                float v = prop(e);
                if (v < 0) continue;
                if (e.layoutPriority > prio) { prio = e.layoutPriority; best = v; }
                else if (e.layoutPriority == prio && v > best) best = v;
            }
            return best;
        }
        public static float GetMinWidth(RectTransform rect) { return Get(rect, e => e.minWidth, 0); }
        public static float GetPreferredWidth(RectTransform rect) { return Math.Max(GetMinWidth(rect), Get(rect, e => e.preferredWidth, 0)); }
        public static float GetMinHeight(RectTransform rect) { return Get(rect, e => e.minHeight, 0); }
        public static float GetPreferredHeight(RectTransform rect) { return Math.Max(GetMinHeight(rect), Get(rect, e => e.preferredHeight, 0)); }
    }

    public static class LayoutRebuilder
    {
        /// <summary>Runs the layout of the rect and its children now: layout groups place their children, fitters size their rect.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null) return;
            // Each child subtree is finished before its parent places it. Unity instead calculates
            // inputs bottom-up, sets layout top-down with the horizontal pass before the vertical
            // one, and skips inactive objects.
            foreach (Transform child in layoutRoot) if (child is RectTransform rt) ForceRebuildLayoutImmediate(rt);
            foreach (ILayoutElement e in layoutRoot.GetComponents<ILayoutElement>()) { e.CalculateLayoutInputHorizontal(); e.CalculateLayoutInputVertical(); }
            foreach (ILayoutController c in layoutRoot.GetComponents<ILayoutController>()) { c.SetLayoutHorizontal(); c.SetLayoutVertical(); }
        }
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum Unit { Centimeters, Millimeters, Inches, Points, Picas }
        public float scaleFactor { get; set; } = 1f;
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
    }

    public class GraphicRaycaster : BaseRaycaster
    {
        /// <summary>
        /// A world-space canvas without a worldCamera gives null here, whereas Unity falls back to
        /// Camera.main.
        /// </summary>
        public override Camera eventCamera { get { Canvas c = GetComponent<Canvas>(); return c != null && c.renderMode != RenderMode.ScreenSpaceOverlay ? c.worldCamera : null; } }
        /// <summary>
        /// Nothing is ever hit, whereas Unity appends every raycastable graphic under the pointer.
        /// </summary>
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
    }

    public class Mask : UIBehaviour, IMaterialModifier
    {
        public Graphic graphic { get { return GetComponent<Graphic>(); } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        protected Graphic graphic { get { return GetComponent<Graphic>(); } }
    }

    public class Shadow : BaseMeshEffect
    {
        [SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
        [SerializeField] Vector2 m_EffectDistance = new Vector2(1f, -1f);
        public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; } }
        public Vector2 effectDistance { get { return m_EffectDistance; } set { m_EffectDistance = value; } }
    }

    public class Outline : Shadow { }
}
