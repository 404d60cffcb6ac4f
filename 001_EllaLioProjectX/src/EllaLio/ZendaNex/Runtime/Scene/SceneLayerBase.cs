/*
 * Represents one scene layer and answers layout questions (opaque, full screen, stay on top,
 * priority) from the first LayerLayoutDesc among its children, inactive ones included, with
 * defaults when there is none. IsLowPriorityThan uses stay-on-top and priority to order two
 * layers. AttachGameObject puts a prefab instance under the layer and records it as the layer
 * root. The name can be set only once.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace EllaLio.ZendaNex.Runtime.Scene
{
    public class SceneLayerBase : MonoBehaviour
    {
        public LayerState State;
        private string m_layerName;
        private LayerLayoutDesc m_layerLayoutDesc;
        private LayerRenderSettingDesc m_renderSetting;
        private bool m_renderSettingSearched = false;
        private bool m_isReserve = false;
        private GameObject m_layerPrefabRoot;

        public enum LayerState
        {
            None,
            Loading,
            Unused,
            InStack,
            WaitForFree,
        }

        /// <summary>
        /// A second call throws once a non-empty name is set; a null or empty name leaves the layer
        /// unnamed, so a later call still succeeds.
        /// </summary>
        public void SetName(string name)
        {
            if (string.IsNullOrEmpty(LayerName))
            {
                LayerName = name;
            }
            else
            {
                throw new Exception(string.Format("SceneLayerBase.SetName={0} to layer already have name={1}", name, LayerName));
            }
        }

        public bool IsOpaque()
        {
            LayerLayoutDesc desc = GetDesc();
            // A layer without a layout descriptor counts as opaque and full screen, but not
            // stay-on-top, with priority 0.
            if (desc == null)
            {
                return true;
            }
            return desc.Opaque;
        }

        public bool IsFullScreen()
        {
            LayerLayoutDesc desc = GetDesc();
            if (desc == null)
            {
                return true;
            }
            return desc.FullScreen;
        }

        public bool IsStayOnTop()
        {
            LayerLayoutDesc desc = GetDesc();
            if (desc == null)
            {
                return false;
            }
            return desc.StayOnTop;
        }

        public int GetLayerPriority()
        {
            LayerLayoutDesc desc = GetDesc();
            if (desc == null)
            {
                return 0;
            }
            return desc.Priority;
        }

        public void SetLayerPriority(int priority)
        {
            LayerLayoutDesc desc = GetDesc();
            // Does nothing without a descriptor, so GetLayerPriority keeps returning 0.
            if (desc != null)
            {
                desc.Priority = priority;
            }
        }

        public bool IsLowPriorityThan(SceneLayerBase compareLayer)
        {
            // Stay-on-top outranks priority: a normal layer with priority 5 is still lower than a
            // stay-on-top layer with priority 1.
            if (!IsStayOnTop() && compareLayer.IsStayOnTop())
            {
                return true;
            }
            if (IsStayOnTop() && !compareLayer.IsStayOnTop())
            {
                return false;
            }

            // Priority decides only when both layers share the stay-on-top flag; equal priorities
            // return false.
            if (GetLayerPriority() < compareLayer.GetLayerPriority())
            {
                return true;
            }
            return false;
        }

        private LayerLayoutDesc GetDesc()
        {
            // Only a found descriptor is cached, so while none exists each call searches the
            // children again.
            if (m_layerLayoutDesc == null)
            {
                var descs = transform.GetComponentsInChildren<LayerLayoutDesc>(true);
                if (descs.Length >= 1)
                {
                    m_layerLayoutDesc = descs[0];
                }
            }
            return m_layerLayoutDesc;
        }

        public void AttachGameObject(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            // SetParent keeps the world pose by default, which would change these local values;
            // restoring them afterwards keeps the object's offset from its parent, now relative to
            // the layer.
            var localPos = go.transform.localPosition;
            var localScale = go.transform.localScale;
            var localRotation = go.transform.localRotation;
            go.transform.SetParent(transform);
            go.transform.localPosition = localPos;
            go.transform.localScale = localScale;
            go.transform.localRotation = localRotation;
            LayerPrefabRoot = go;
        }

        public LayerRenderSettingDesc GetRenderSetting()
        {
            if (m_renderSettingSearched)
            {
                return m_renderSetting;
            }
            // The flag is set before searching, so a missing setting is remembered as null and
            // never searched again, unlike GetDesc.
            m_renderSettingSearched = true;

            var renderSettings = GetComponentsInChildren<LayerRenderSettingDesc>(true);
            if (renderSettings.Length >= 1)
            {
                m_renderSetting = renderSettings[0];
            }
            return m_renderSetting;
        }

        public bool IsReserve()
        {
            return m_isReserve;
        }

        public void SetReserve(bool value)
        {
            m_isReserve = value;
        }

        public string LayerName
        {
            get
            {
                return m_layerName;
            }
            private set
            {
                m_layerName = value;
            }
        }

        public virtual Camera LayerCamera
        {
            // The base layer has no camera; subclasses can override this to return one.
            get { return null; }
        }

        public GameObject LayerPrefabRoot
        {
            get
            {
                return m_layerPrefabRoot;
            }
            private set
            {
                m_layerPrefabRoot = value;
            }
        }


    }
}
