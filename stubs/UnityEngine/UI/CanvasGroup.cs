// Stand-in for the Unity engine: CanvasGroup, alpha and input settings for a UI subtree. Selectables
// under a group that is not interactable are not interactable.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        float m_alpha = 1f;

        public float alpha { get { return m_alpha; } set { m_alpha = Mathf.Clamp01(value); } }
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
}
