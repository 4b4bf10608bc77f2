// Stand-in for Unity's UI, event-system, TextMesh Pro and DragonBones types (not their code): controls
// that hold values and fire their events, and an armature that records the animation it plays.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T>(T arg);

    /// <summary>
    /// Calls wired in a scene or prefab (persistent, copied with it onto the copy's own objects) come
    /// first; listeners added at run time are not copied.
    /// </summary>
    public abstract class UnityEventBase
    {
        readonly List<(Object target, MethodInfo method, object[] args)> persistent = new List<(Object, MethodInfo, object[])>();
        internal void AddPersistent(Delegate call, object[] args) => persistent.Add(((Object)call.Target, call.Method, args));
        protected void InvokePersistent(object[] dynamicArgs)
        {
            foreach (var (target, method, args) in persistent.ToArray()) method.Invoke(target, args ?? dynamicArgs);
        }
        internal UnityEventBase Copy(Func<Object, Object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var (target, method, args) in persistent) copy.persistent.Add((remap(target), method, args));
            return copy;
        }
    }
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction a) => listeners.Add(a);
        public void Invoke() { InvokePersistent(new object[0]); foreach (UnityAction a in listeners.ToArray()) a(); }
    }
    public class UnityEvent<T> : UnityEventBase
    {
        readonly List<UnityAction<T>> listeners = new List<UnityAction<T>>();
        public void AddListener(UnityAction<T> a) => listeners.Add(a);
        public void Invoke(T arg) { InvokePersistent(new object[] { arg }); foreach (UnityAction<T> a in listeners.ToArray()) a(arg); }
    }
}

namespace UnityEditor.Events
{
    using UnityEngine.Events;

    /// <summary>How a scene or prefab builder wires a control, as the inspector does.</summary>
    public static class UnityEventTools
    {
        public static void AddVoidPersistentListener(UnityEventBase e, UnityAction call) => e.AddPersistent(call, new object[0]);
        public static void AddIntPersistentListener(UnityEventBase e, UnityAction<int> call, int argument) => e.AddPersistent(call, new object[] { argument });
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour { public Color color = Color.white; }
    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Selectable : Behaviour { public bool interactable = true; }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>A click, as a pointer would give it: only on an active, interactable button.</summary>
        public bool Click()
        {
            if (!interactable || !enabled || !gameObject.activeInHierarchy) return false;
            onClick.Invoke();
            return true;
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        bool on;
        /// <summary>Turning on a toggle of a group turns the group's other toggles off first.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (on && group != null)
                    foreach (Toggle other in Engine.SceneObjects().Select(g => g.GetComponent<Toggle>()).Where(t => t != null && t != this && t.group == group).ToList()) other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : Behaviour { }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        /// <summary>
        /// These are plain fields, so changing minValue or maxValue leaves the current value
        /// unclamped and fires nothing. Unity's setters clamp the value into the new range.
        /// </summary>
        public float minValue = 0, maxValue = 1;
        float v;
        public float value { get => v; set { value = Mathf.Clamp(value, minValue, maxValue); if (v == value) return; v = value; onValueChanged.Invoke(value); } }
    }

    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        int v;
        /// <summary>
        /// Any int is stored and reported here. Unity's Dropdown clamps the value to its option
        /// indices and ignores the change while it has no options.
        /// </summary>
        public int value { get => v; set { if (v == value) return; v = value; onValueChanged.Invoke(value); } }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace TMPro
{
    using UnityEngine;

    public abstract class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
    public class TextMeshProUGUI : UnityEngine.UI.Graphic { public string text = ""; }
    public class TMP_Dropdown : UnityEngine.UI.Selectable
    {
        public UnityEngine.UI.Dropdown.DropdownEvent onValueChanged = new UnityEngine.UI.Dropdown.DropdownEvent();
        int v;
        /// <summary>
        /// As with Dropdown above, the value is not clamped to option indices, unlike TMP_Dropdown.
        /// </summary>
        public int value { get => v; set { if (v == value) return; v = value; onValueChanged.Invoke(value); } }
    }
}

namespace DragonBones
{
    /// <summary>Records the animation asked for; nothing is drawn.</summary>
    public class Animation
    {
        public string lastAnimationName { get; private set; } = "";
        public float timeScale = 1;
        public int playTimes;
        public void Play(string animationName, int playTimes = -1)
        {
            lastAnimationName = animationName;
            this.playTimes = playTimes;
        }
    }
    public class UnityArmatureComponent : UnityEngine.MonoBehaviour
    {
        public int sortingOrder;
        [NonSerialized] public Animation animation = new Animation();
    }
}
