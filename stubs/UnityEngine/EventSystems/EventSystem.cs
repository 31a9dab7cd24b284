// Stand-in for UnityEngine.EventSystems (the Unity engine is not here): UIBehaviour, the base of the
// UI components, and the EventSystem that keeps the selected object and tells Selectables when
// they are selected or deselected. No input module: the start drives the UI (Button.Press,
// Slider.value).
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();
        GameObject selected;
        bool selecting;

        internal static EventSystem current
        {
            get
            {
                systems.RemoveAll(e => e == null || e.gameObject == null);
                return systems.Count > 0 ? systems[0] : null;
            }
        }

        public GameObject currentSelectedGameObject { get { return selected; } }

        protected override void OnEnable() { systems.Add(this); }
        protected override void OnDisable() { systems.Remove(this); }

        public void SetSelectedGameObject(GameObject selected)
        {
            if (selecting) { Debug.LogError("Attempting to select " + selected + " while already selecting an object."); return; }
            if (selected == this.selected) return;
            selecting = true;
            foreach (Selectable s in Handlers(this.selected)) s.Deselected();
            this.selected = selected;
            foreach (Selectable s in Handlers(selected)) s.Selected();
            selecting = false;
        }

        static IEnumerable<Selectable> Handlers(GameObject go)
        {
            if (go == null) yield break;
            foreach (Selectable s in go.GetComponents<Selectable>())
                if (s.isActiveAndEnabled) yield return s;
        }
    }
}
