/*
 * Maps names to Transforms through a serialized list of name and Transform pairs, searched in
 * either direction by a linear scan. Both lookups are virtual, so a subclass can replace them.
 */
using UnityEngine;
using System.Collections.Generic;

namespace EllaLio.ZendaNex.Runtime
{
    public class TimelineActorBindNodeBase : MonoBehaviour
    {
        [System.Serializable]
        public struct NodeStruct
        {
            public string m_nodeName;
            public Transform m_node;
        }

        [SerializeField]
        [Header("General")]
        protected List<NodeStruct> m_nodes = new List<NodeStruct>();

        public virtual Transform GetNodeByName(string nodeName)
        {
            // The scan runs in list order, so when names repeat the earliest entry wins; a name
            // with no match returns null.
            foreach (NodeStruct nodeStruct in m_nodes)
            {
                if (nodeStruct.m_nodeName == nodeName)
                    return nodeStruct.m_node;
            }
            return null;
        }

        public virtual string GetNodeNameByNode(Transform trans)
        {
            // A null Transform returns an empty string before any scan happens.
            if (trans == null)
                return string.Empty;
            foreach (NodeStruct nodeStruct in m_nodes)
            {
                if (nodeStruct.m_node == trans)
                    return nodeStruct.m_nodeName;
            }
            return string.Empty;
        }
    }
}
