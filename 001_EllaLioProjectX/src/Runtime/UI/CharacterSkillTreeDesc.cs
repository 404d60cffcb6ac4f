/*
 * Holds inspector-assigned references for a skill tree view: text labels, plus one node object and
 * an array of link-line objects per node.
 */
using UnityEngine;
using UnityEngine.UI;
namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterSkillTreeDesc : MonoBehaviour
    {
        [System.Serializable]
        public class SkillTreeNodeInfo
        {
            public GameObject m_nodeObject;
            public GameObject[] m_prevLinkLineObjects;
        }
        public Text[] m_skillGenericNameTextList;
        public SkillTreeNodeInfo[] m_skillTreeNodeInfoList;
    }
}
