/*
 * Keeps a table of scene objects keyed by type string and resolves lookups against it, optionally
 * descending into a stored object's transform hierarchy. GetObject fetches the entry for a key
 * and, given a parameter, narrows it to a bind node, to a child found by FindChild's recursive
 * name search, or to one found by FindChildPath's slash-separated path walk. MakeChildPath builds
 * such a path back from a child. Entries arrive through AddObject or CopyData and leave through
 * Clear, all sharing one dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime
{
    public class TimelineObjectStorage
    {
        public Dictionary<string, object> ObjectDic
        {
            get
            {
                return m_objectDic;
            }
        }

        /// <summary>
        /// Resolves in stages and returns as soon as a stage cannot go further. For example, key
        /// "Actor" holding a GameObject with param "Hand" yields the Hand transform, while a param
        /// that matches nothing yields the stored GameObject itself rather than null.
        /// </summary>
        public virtual object GetObject(string objectType, string objectParam)
        {
            object value = null;
            // With no type key, objectParam is treated as a scene-wide path and looked up through
            // GameObject.Find.
            if (string.IsNullOrEmpty(objectType))
            {
                value = FindChildPath(null, objectParam);
                return value;
            }
            
            // A missing key returns null, since TryGetValue leaves value at its default.
            if (!m_objectDic.TryGetValue(objectType, out value))
            {
                return value;
            }
            
            if (string.IsNullOrEmpty(objectParam))
            {
                return value;
            }
            
            if (value == null)
            {
                return value;
            }
            // Only Transform or GameObject entries can be searched; any other stored type is
            // returned unchanged.
            var trans = value as Transform;
            if (trans == null && value is GameObject)
            {
                trans = (value as GameObject).transform;
            }
            if (trans == null)
            {
                return value;
            }

            // When the object carries a bind node component, its named nodes take priority and the
            // recursive name search is the fallback; slash paths are not walked on this branch.
            var nodeSet = trans.GetComponent<TimelineActorBindNodeBase>();
            if (nodeSet != null)
            {
                var node1 = nodeSet.GetNodeByName(objectParam);
                if (node1 != null)
                {
                    value = node1;
                }
                else
                {
                    var child = FindChild(trans, objectParam);
                    if (child != null)
                    {
                        value = child;
                    }
                }
            }
            else
            {
                Transform child = null;
                // A '/' selects the segment-by-segment path walk, while a bare name searches the
                // whole subtree.
                if (objectParam.Contains('/'))
                {
                    child = FindChildPath(trans, objectParam);
                }
                else
                {
                    child = FindChild(trans, objectParam);
                }

                if (child != null)
                {
                    value = child;
                }
            }

            return value;
        }

        //childName不能包含“/”。
        private static Transform FindChild(Transform parentTrans, string childName)
        {
            // Depth-first, pre-order search that checks each node before its children, so the
            // first match in hierarchy order wins, including the starting transform itself.
            if (parentTrans == null)
            {
                return null;
            }

            if (parentTrans.name == childName)
            {
                return parentTrans;
            }

            for (int i = 0; i < parentTrans.childCount; i++)
            {
                var childTransform = parentTrans.GetChild(i);
                var result = FindChild(childTransform, childName);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }
        
        //childPath，允许传入像"a/b/c"这样的路径
        public static Transform FindChildPath(Transform root, string childPath)
        {
            // Without a root, the whole path goes to GameObject.Find, which only sees active
            // objects.
            if (root == null)
            {
                var go = GameObject.Find(childPath);
                return go == null ? null : go.transform;
            }
          
            // Each segment is resolved with Transform.Find against the previous result, so "a/b/c"
            // means root.Find("a").Find("b").Find("c"); once a segment is missing the loop stops
            // and null is returned.
            var childNameList = childPath.Split('/');

            var child = root;
            var i = 0;
            while (i < childNameList.Length && child != null)
            {
                child = child.Find(childNameList[i]);
                i++;
            }
            return child;
        }
        
        /// <summary>
        /// Walks up from child, prepending each ancestor's name until root is reached, so root R
        /// with R/a/b gives "a/b", the form FindChildPath accepts. If root is not an ancestor, the
        /// path runs to the top of the hierarchy.
        /// </summary>
        public static string MakeChildPath(Transform root, Transform child)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(child.name);
            var parent = child.parent;
            while (parent != null && parent != root)
            {
                sb.Insert(0, '/');
                sb.Insert(0, parent.name);
                parent = parent.parent;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Overwrites any entry already stored under objectType.
        /// </summary>
        public virtual void AddObject(string objectType, object obj)
        {
            m_objectDic[objectType] = obj;
        }

        public void Clear()
        {
            m_objectDic.Clear();
        }

        /// <summary>
        /// A null source is ignored; otherwise Dictionary.Add throws ArgumentException for any key
        /// already present here.
        /// </summary>
        public virtual void CopyData(TimelineObjectStorage storagte)
        {
            if (storagte == null)
            {
                return;
            }

            foreach (var kv in storagte.ObjectDic)
            {
                m_objectDic.Add(kv.Key, kv.Value);
            }
        }

        /// <summary>
        /// Returns a new dictionary holding the same object references, so adding or removing keys
        /// in it leaves this storage untouched.
        /// </summary>
        public virtual Dictionary<string, object> CopyData()
        {
            var ret = new Dictionary<string, object>();
            foreach (var kv in ObjectDic)
            {
                ret[kv.Key] = kv.Value;
            }
            return ret;
        }

        public int Count()
        {
            if (m_objectDic == null)
            {
                return 0;
            }

            return m_objectDic.Count;
        }

        /// <summary>
        /// Keyed by the object type string and shared by every lookup and copy.
        /// </summary>
        Dictionary<string, object> m_objectDic = new Dictionary<string, object>();
    }
}
