using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.Resource;
using UnityEngine;
using UnityEngine.EventSystems;

using Object = UnityEngine.Object;

namespace EllaLio.ZendaNex.Runtime.Scene
{
    /// <summary>
    /// Owns the layers of the scene. A layer is created from a prefab resource (CreateLayer) and
    /// waits unused until it is pushed into the layer stack, where UI layers sit under the UI root
    /// and 3D layers under the 3D root, ordered by stay-on-top and priority and then by push
    /// order. Popping takes a layer out of the stack, freeing destroys it. It also keeps the
    /// render setting in force, the 3D blur switch, the transparent mask over the UI layers and
    /// the event system's drag threshold.
    /// </summary>
    public class SceneManager
    {
        private static SceneManager m_instance;

        private readonly GameObject m_sceneRoot;
        private readonly GameObject m_uiRoot;
        private readonly GameObject m_3DRoot;
        private readonly GameObject m_unusedLayerRoot;
        private readonly GameObject m_loadingLayerRoot;
        private readonly Camera m_uiCamera;

        private readonly Dictionary<string, SceneLayerBase> m_layerDict = new Dictionary<string, SceneLayerBase>();
        // Bottom first.
        private readonly List<SceneLayerBase> m_layerStack = new List<SceneLayerBase>();

        private LayerRenderSettingDesc m_overlayRenderSetting;
        private bool m_currFogEnable;
        private bool m_is3DLayerBlurEnable;
        // Layers whose names are here stay clear while the transparent mask is on.
        private HashSet<string> m_transparentMaskBypassLayerNames;

        public static SceneManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new SceneManager();
                }
                return m_instance;
            }
        }

        private SceneManager()
        {
            m_sceneRoot = new GameObject("SceneRoot");
            Object.DontDestroyOnLoad(m_sceneRoot);
            m_uiRoot = CreateChild(m_sceneRoot, "UIRoot");
            // The UI layers stand under one root canvas (GetRootCanvas).
            m_uiRoot.AddComponent<Canvas>();
            m_3DRoot = CreateChild(m_sceneRoot, "3DSceneRoot");
            m_unusedLayerRoot = CreateChild(m_sceneRoot, "UnusedLayerRoot");
            m_unusedLayerRoot.SetActive(false);
            m_loadingLayerRoot = CreateChild(m_sceneRoot, "LoadingLayerRoot");
            m_loadingLayerRoot.SetActive(false);
            var uiCameraGo = CreateChild(m_uiRoot, "UICamera");
            m_uiCamera = uiCameraGo.AddComponent<Camera>();
            // The camera's canvas: UI positions are measured in its space (a guide's highlight).
            new GameObject("Canvas", typeof(RectTransform), typeof(Canvas)).transform.SetParent(uiCameraGo.transform, false);
        }

        private static GameObject CreateChild(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        public Camera UICamera
        {
            get { return m_uiCamera; }
        }

        #region layer create, free, push, pop

        /// <summary>
        /// Creates a layer of the type (a SceneLayerBase) named layerName, loads its prefab from
        /// resPath and attaches an instance; onEnd gets the unused layer, or null when the name is
        /// taken, the type is wrong or the resource does not load. A reserved layer is never freed.
        /// </summary>
        public void CreateLayer(Type layerType, string layerName, string resPath, Action<SceneLayerBase> onEnd, bool isReserve = false)
        {
            if (layerType == null || !typeof(SceneLayerBase).IsAssignableFrom(layerType))
            {
                Debug.LogError(string.Format("SceneManager.CreateLayer fail: {0} is not a layer type", layerType));
                onEnd(null);
                return;
            }
            if (string.IsNullOrEmpty(layerName))
            {
                Debug.LogError(string.Format("SceneManager.CreateLayer fail: layer name {0} is empty", layerName));
                onEnd(null);
                return;
            }
            var layerGo = CreateChild(m_loadingLayerRoot, layerName);
            var layer = layerGo.AddComponent(layerType) as SceneLayerBase;
            layer.SetName(layerName);
            layer.SetReserve(isReserve);
            layer.State = SceneLayerBase.LayerState.Loading;
            // Tasks may name their layers alike (several call theirs MainLayer); a path finds the
            // first of a name that is alive.
            if (!m_layerDict.ContainsKey(layerName))
            {
                m_layerDict.Add(layerName, layer);
            }
            if (string.IsNullOrEmpty(resPath))
            {
                // A layer with no prefab: an empty root of its own.
                var empty = new GameObject(layerName, typeof(RectTransform));
                layer.AttachGameObject(empty);
                layerGo.transform.SetParent(m_unusedLayerRoot.transform, false);
                layer.State = SceneLayerBase.LayerState.Unused;
                onEnd(layer);
                return;
            }

            ResourceManager.Instance.StartLoadAssetCorutine(resPath, (lpath, lasset) =>
            {
                // The layer may have been freed while it was loading.
                if (layer.State != SceneLayerBase.LayerState.Loading)
                {
                    onEnd(null);
                    return;
                }
                var prefab = lasset as GameObject;
                if (prefab == null)
                {
                    Debug.LogError(string.Format("SceneManager.CreateLayer fail: can not load {0} for layer {1}", resPath, layerName));
                    SceneLayerBase registered;
                    if (m_layerDict.TryGetValue(layerName, out registered) && registered == layer)
                    {
                        m_layerDict.Remove(layerName);
                    }
                    layer.State = SceneLayerBase.LayerState.None;
                    Object.Destroy(layerGo);
                    onEnd(null);
                    return;
                }
                var instance = Object.Instantiate(prefab);
                instance.name = prefab.name;
                layer.AttachGameObject(instance);
                layerGo.transform.SetParent(m_unusedLayerRoot.transform, false);
                layer.State = SceneLayerBase.LayerState.Unused;
                onEnd(layer);
            });
        }

        /// <summary>
        /// Destroys the layer (popping it first). A reserved layer is only popped.
        /// </summary>
        public void FreeLayer(SceneLayerBase layer)
        {
            if (layer == null)
            {
                return;
            }
            if (layer.State == SceneLayerBase.LayerState.InStack)
            {
                PopLayer(layer);
            }
            if (layer.IsReserve())
            {
                return;
            }
            SceneLayerBase registered;
            if (layer.LayerName != null && m_layerDict.TryGetValue(layer.LayerName, out registered) && registered == layer)
            {
                m_layerDict.Remove(layer.LayerName);
            }
            layer.State = SceneLayerBase.LayerState.WaitForFree;
            Object.Destroy(layer.gameObject);
        }

        public bool PushLayer(SceneLayerBase layer)
        {
            if (layer == null || layer.State != SceneLayerBase.LayerState.Unused)
            {
                Debug.LogError(string.Format("SceneManager.PushLayer fail: layer {0} is not unused", layer == null ? "null" : layer.LayerName));
                return false;
            }
            var parent = layer is UISceneLayer ? m_uiRoot : m_3DRoot;
            layer.transform.SetParent(parent.transform, false);
            layer.State = SceneLayerBase.LayerState.InStack;
            m_layerStack.Add(layer);
            SortLayerStack();
            return true;
        }

        public void PopLayer(SceneLayerBase layer)
        {
            if (layer == null || !m_layerStack.Remove(layer))
            {
                return;
            }
            layer.transform.SetParent(m_unusedLayerRoot.transform, false);
            layer.State = SceneLayerBase.LayerState.Unused;
            SortLayerStack();
        }

        /// <summary>
        /// Moves the layer above the layers it may stand above (those that do not rank higher).
        /// </summary>
        public void BringLayerToTop(SceneLayerBase layer)
        {
            if (layer == null || !m_layerStack.Remove(layer))
            {
                return;
            }
            m_layerStack.Add(layer);
            SortLayerStack();
        }

        // Stable: layers that rank the same keep their push order. The sibling order under each
        // root follows the stack.
        private void SortLayerStack()
        {
            var sorted = new List<SceneLayerBase>(m_layerStack.Count);
            foreach (var layer in m_layerStack)
            {
                int index = sorted.Count;
                while (index > 0 && layer.IsLowPriorityThan(sorted[index - 1]))
                {
                    --index;
                }
                sorted.Insert(index, layer);
            }
            m_layerStack.Clear();
            m_layerStack.AddRange(sorted);
            foreach (var layer in m_layerStack)
            {
                layer.transform.SetAsLastSibling();
            }
            m_currFogEnable = GetCurrRenderSetting() != null && GetCurrRenderSetting().fog.EnableFog;
        }

        #endregion

        #region find

        /// <summary>
        /// The RectTransform at "LayerName/child/..." in a created layer's prefab instance.
        /// </summary>
        public RectTransform GetRectTransformFromSceneByPath(string path)
        {
            var go = FindGameObjectByPath(path);
            return go == null ? null : go.GetComponent<RectTransform>();
        }

        /// <summary>
        /// The camera of the layer that the path's first part names.
        /// </summary>
        public Camera GetLayerCameraFromSceneByPath(string path)
        {
            var layer = FindLayerOfPath(path);
            return layer == null ? null : layer.LayerCamera;
        }

        /// <summary>
        /// The UI root object that layers of 2D UI go under; there is one, at index 0.
        /// </summary>
        public GameObject GetRootCanvas(int index)
        {
            return index == 0 ? m_uiRoot : null;
        }

        private SceneLayerBase FindLayerOfPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            var layerName = path.Split('/')[0];
            SceneLayerBase layer;
            m_layerDict.TryGetValue(layerName, out layer);
            return layer;
        }

        private GameObject FindGameObjectByPath(string path)
        {
            var layer = FindLayerOfPath(path);
            if (layer == null || layer.LayerPrefabRoot == null)
            {
                return null;
            }
            int slash = path.IndexOf('/');
            return slash < 0
                ? layer.LayerPrefabRoot
                : PrefabControllerBase.FindChildByPath(layer.LayerPrefabRoot, path.Substring(slash + 1));
        }

        #endregion

        #region render setting, blur, mask, event system

        /// <summary>
        /// The render setting in force: the overlay one if set, else that of the topmost 3D layer
        /// that has one.
        /// </summary>
        private LayerRenderSettingDesc GetCurrRenderSetting()
        {
            if (m_overlayRenderSetting != null)
            {
                return m_overlayRenderSetting;
            }
            for (int i = m_layerStack.Count - 1; i >= 0; --i)
            {
                if (m_layerStack[i] is UISceneLayer)
                {
                    continue;
                }
                var setting = m_layerStack[i].GetRenderSetting();
                if (setting != null)
                {
                    return setting;
                }
            }
            return null;
        }

        public void ApplyOverlayRenderSetting(LayerRenderSettingDesc renderSetting)
        {
            m_overlayRenderSetting = renderSetting;
            m_currFogEnable = renderSetting != null && renderSetting.fog.EnableFog;
        }

        public void ApplyDefaultRenderSetting()
        {
            m_overlayRenderSetting = null;
            var setting = GetCurrRenderSetting();
            m_currFogEnable = setting != null && setting.fog.EnableFog;
        }

        public void SetCurrRenderSettingFogEnable(bool isEnable)
        {
            m_currFogEnable = isEnable;
        }

        public bool GetCurrRenderSettingFogEnable()
        {
            return m_currFogEnable;
        }

        public void Enable3DLayerBlur(bool isEnable)
        {
            m_is3DLayerBlurEnable = isEnable;
        }

        public bool Is3DLayerBlurEnable()
        {
            return m_is3DLayerBlurEnable;
        }

        /// <summary>
        /// Puts a transparent mask over every UI layer except those named, so only they show.
        /// </summary>
        public void SetLayerTransparentMask(List<string> bypassLayerNames, bool isEnable = true, float alpha = 0f)
        {
            if (!isEnable)
            {
                ClearLayerTransparentMask();
                return;
            }
            m_transparentMaskBypassLayerNames = new HashSet<string>(bypassLayerNames ?? new List<string>());
        }

        public void ClearLayerTransparentMask()
        {
            m_transparentMaskBypassLayerNames = null;
        }

        public bool IsLayerTransparentMasked(SceneLayerBase layer)
        {
            return m_transparentMaskBypassLayerNames != null
                && layer is UISceneLayer
                && !m_transparentMaskBypassLayerNames.Contains(layer.LayerName);
        }

        /// <summary>
        /// Sets how far (in pixels) a pointer moves before the event system counts a drag.
        /// </summary>
        public void SetEventSystemDpi(int dragThreshold)
        {
            if (EventSystem.current != null)
            {
                EventSystem.current.pixelDragThreshold = dragThreshold;
            }
        }

        #endregion
    }
}
