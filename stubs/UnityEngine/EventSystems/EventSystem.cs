// Stand-in for the Unity engine: EventSystem, which sends pointer input to the UI. The stand-in draws
// nothing and reads no pointer, so a raycast finds only what the raycasters in the scene report.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> s_systems = new List<EventSystem>();

        public static EventSystem current
        {
            get { return s_systems.Count > 0 ? s_systems[0] : null; }
            set
            {
                s_systems.Remove(value);
                if (value != null) s_systems.Insert(0, value);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!s_systems.Contains(this)) s_systems.Add(this);
        }

        protected override void OnDisable()
        {
            s_systems.Remove(this);
            base.OnDisable();
        }

        [System.NonSerialized] GameObject m_currentSelected;

        /// <summary>How far in pixels a pointer moves before a press becomes a drag.</summary>
        public int pixelDragThreshold { get; set; } = 10;

        public GameObject currentSelectedGameObject { get { return m_currentSelected; } }

        public void SetSelectedGameObject(GameObject selected) { m_currentSelected = selected; }

        public bool IsPointerOverGameObject() { return IsPointerOverGameObject(-1); }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }

        /// <summary>Asks every active raycaster for what lies under the pointer, nearest first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (var r in FindObjectsOfType<BaseRaycaster>())
                if (r.IsActive()) r.Raycast(eventData, raycastResults);
            raycastResults.Sort((a, b) => a.distance.CompareTo(b.distance));
        }
    }
}
