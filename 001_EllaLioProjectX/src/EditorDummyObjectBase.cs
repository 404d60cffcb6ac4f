/*
 * Base component for editor placeholder objects that load content by a numeric config id.
 * TickReload runs from an update loop and checks at most once a second. It asks IsNeedReloadData
 * whether ConfigId no longer matches what is loaded; if so, ClearOldData drops the loaded info and
 * destroys the loaded GameObject, and then the ReloadData hook loads again. Naming is handled
 * separately: GenerateUniqueName fills an empty name from the parent scene root's counter, and
 * UpdateName copies the GameObject's name back. The child helpers tell nested dummies (children
 * that carry this component) apart from plain content children.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.SceneEditor;
using UnityEngine;

namespace EllaLio.ProjectX
{
    public abstract class EditorDummyObjectBase:MonoBehaviour
    {
        /// <summary>
        /// An existing name is kept. Otherwise the parent root's DummyObjectCount is formatted to
        /// three digits, so a count of 7 gives SceneDummy_007; without such a root, a placeholder
        /// name asking for input is set.
        /// </summary>
        protected void GenerateUniqueName()
        {
            if (!String.IsNullOrEmpty(m_dummyOjbectName))
            {
                return;
            }
            var spaceRootDesc = GetComponentInParent<SpaceSceneRootDesc>();

            if (spaceRootDesc != null)
            {
                m_dummyOjbectName = "SceneDummy_" + spaceRootDesc.DummyObjectCount.ToString("000");
            }
            else
            {
                m_dummyOjbectName = "NeedEnterName!";
            }
        }

        protected void UpdateName()
        {
            m_dummyOjbectName = gameObject.name;
        }

        /// <summary>
        /// The next check time is set one second after each check, so a caller that runs every
        /// frame checks about once a second. The default DateTime value of m_nextCheckReloadTime
        /// makes the first call check at once.
        /// </summary>
        protected void TickReload()
        {
            if (DateTime.Now >= m_nextCheckReloadTime)
            {
                TryReloadDataByConfigId();
                m_nextCheckReloadTime = DateTime.Now.AddSeconds(1);
            }
        }

        /// <summary>
        /// ClearOldData runs before ReloadData so that the previous info and GameObject are gone
        /// when the subclass loads. Returns whether a reload happened.
        /// </summary>
        protected bool TryReloadDataByConfigId()
        {
            if (!IsNeedReloadData())
            {
                return false;
            }
            ClearOldData();
            ReloadData();
            return true;
        }

        /// <summary>
        /// A reload is needed when nothing is loaded and ConfigId is nonzero, or when the loaded
        /// info's id differs from ConfigId. ConfigId 0 with nothing loaded means nothing to do, and
        /// a match with m_lastReloadConfigId returns false before any of these checks.
        /// </summary>
        protected virtual bool IsNeedReloadData()
        {
            if (m_lastReloadConfigId == ConfigId)
            {
                return false;
            }

            if (m_loadedConfigInfo == null)
            {
                // 还没有加载数据
                if (ConfigId != 0)
                {
                    // 需要加载数据
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // 已经加载了数据
                if (GetConfigIdByConfInfo(m_loadedConfigInfo)!=ConfigId)
                {
                    return true;
                }
            }

            return false;
        }

        protected abstract int GetConfigIdByConfInfo(object m_loadedConfigInfo );

        protected virtual void ReloadData()
        {
            
        }

        protected virtual void ClearOldData()
        {
            // 清理旧数据
            m_loadedConfigInfo = null;
            if (m_loadedGameObject != null)
            {
                // 清除加载的Ctrl
                GameObject.DestroyImmediate(m_loadedGameObject);
                m_loadedGameObject = null;
            }
        }

        /// <summary>
        /// Children are collected first and destroyed after the loop, because destroying inside the
        /// index loop would shift the child indices being walked. Children that carry an
        /// EditorDummyObjectBase are kept as nested dummies.
        /// </summary>
        protected virtual void ClearGameObjectInDummyObject()
        {
            var noneDummyChilds = new List<GameObject>();
            for (int i = 0,childCount= gameObject.transform.childCount; i < childCount; i++)
            {
                GameObject child = gameObject.transform.GetChild(i).gameObject;
                EditorDummyObjectBase gObj =
                    child.GetComponent<EditorDummyObjectBase>();
                if(gObj==null)
                {
                    noneDummyChilds.Add(child);
                }
            }

            foreach (var child in noneDummyChilds)
            {
                GameObject.DestroyImmediate(child);
            }
        }

        /// <summary>
        /// Returns the first child without an EditorDummyObjectBase, or null when every child is a
        /// dummy or there are no children.
        /// </summary>
        protected virtual GameObject GetNoneDummyObject()
        {
            for (int i = 0,childCount= gameObject.transform.childCount; i < childCount; i++)
            {
                GameObject child = gameObject.transform.GetChild(i).gameObject;
                EditorDummyObjectBase gObj =
                    child.GetComponent<EditorDummyObjectBase>();
                if(gObj==null)
                {
                    return child;
                }
            }

            return null;
        }

        /// <summary>
        /// The id the dummy should show; 0 with nothing loaded means no load is attempted.
        /// </summary>
        public int ConfigId;

        public int m_lastReloadConfigId;

        public object m_loadedConfigInfo;

        public string m_dummyOjbectName;

        public bool m_isCreateOnSceneCreate;

        public GameObject m_loadedGameObject;

        protected DateTime m_nextCheckReloadTime;
    }
}
