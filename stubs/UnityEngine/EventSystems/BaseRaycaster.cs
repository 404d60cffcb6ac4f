// Stand-in for the Unity engine: BaseRaycaster, what finds the objects under the pointer. Nothing is
// drawn here, so a raycaster finds nothing.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class BaseRaycaster : UIBehaviour
    {
        public abstract Camera eventCamera { get; }
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
    }
}
