// Stand-in for UnityEngine.UI's Selectable, Button and Slider (the Unity engine is not here): the
// selection state (Normal, Highlighted, Pressed, Selected, Disabled) reported to DoStateTransition,
// Button.onClick and Slider.onValueChanged. Nothing is drawn; the start clicks a button with
// Press() and moves a slider by setting value.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public struct SpriteState
    {
        public Sprite highlightedSprite;
        public Sprite pressedSprite;
        public Sprite disabledSprite;
    }

    public class Selectable : UIBehaviour
    {
        protected enum SelectionState { Normal, Highlighted, Pressed, Selected, Disabled }

        Graphic targetGraphic;
        SpriteState spriteStateValue;
        bool interactableValue = true;
        bool hasSelection, isPointerDown;

        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        public SpriteState spriteState { get { return spriteStateValue; } set { spriteStateValue = value; } }
        public bool interactable
        {
            get { return interactableValue; }
            set
            {
                if (interactableValue == value) return;
                interactableValue = value;
                EventSystem es = EventSystem.current;
                if (!value && es != null && es.currentSelectedGameObject == gameObject) es.SetSelectedGameObject(null);
                Transition();
            }
        }

        SelectionState currentSelectionState
        {
            get
            {
                if (!interactableValue) return SelectionState.Disabled;
                if (isPointerDown) return SelectionState.Pressed;
                if (hasSelection) return SelectionState.Selected;
                return SelectionState.Normal;
            }
        }

        protected override void Awake()
        {
            if (targetGraphic == null) targetGraphic = GetComponent<Graphic>();
        }

        protected override void OnEnable()
        {
            EventSystem es = EventSystem.current;
            if (es != null && es.currentSelectedGameObject == gameObject) hasSelection = true;
            isPointerDown = false;
            DoStateTransition(currentSelectionState, true);
        }

        protected override void OnDisable() { hasSelection = false; isPointerDown = false; }

        protected virtual void DoStateTransition(SelectionState state, bool instant) { }

        void Transition() { if (enableCalled && isActiveAndEnabled) DoStateTransition(currentSelectionState, false); }

        internal void Selected() { hasSelection = true; Transition(); }
        internal void Deselected() { hasSelection = false; Transition(); }

        // A pointer click as Unity's input module delivers it: the button gets selected, goes Pressed
        // on the way down and back on release; false when it is inactive or not interactable.
        internal bool Click()
        {
            if (!isActiveAndEnabled || !interactableValue) return false;
            EventSystem.current?.SetSelectedGameObject(gameObject);
            isPointerDown = true; Transition();
            isPointerDown = false; Transition();
            return true;
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent onClickEvent = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return onClickEvent; } set { onClickEvent = value; } }

        // For the host: clicks the button as a player does. An inactive, disabled or non-interactable
        // button ignores it; an exception in a listener is logged and the game goes on.
        public void Press()
        {
            if (!Click()) return;
            try { onClickEvent.Invoke(); }
            catch (Exception e)
            {
                Host.exceptions.Add(e);
                Console.WriteLine(e.GetType().Name + ": " + e.Message + " (" + name + " Button.onClick)");
                Console.WriteLine(e.StackTrace);
            }
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        float minValueField, maxValueField = 1f, valueField;
        bool wholeNumbersField;
        SliderEvent onValueChangedEvent = new SliderEvent();

        public SliderEvent onValueChanged { get { return onValueChangedEvent; } set { onValueChangedEvent = value; } }
        public float minValue { get { return minValueField; } set { minValueField = value; Set(valueField); } }
        public float maxValue { get { return maxValueField; } set { maxValueField = value; Set(valueField); } }
        public bool wholeNumbers { get { return wholeNumbersField; } set { wholeNumbersField = value; Set(valueField); } }
        public float value
        {
            get { return wholeNumbersField ? (float)Math.Round(valueField) : valueField; }
            set { Set(value); }
        }

        void Set(float input)
        {
            float v = Mathf.Clamp(input, minValueField, maxValueField);
            if (wholeNumbersField) v = (float)Math.Round(v);
            if (v == valueField) return;
            valueField = v;
            onValueChangedEvent.Invoke(v);
        }
    }
}
