/*
 * Lends a fixed pool of three overlay layers, all built from one prefab, to other tasks so each
 * can show lock or unlock effects over chosen screen areas. The first SetLockStateForGameFunction
 * call for a task and layer name takes a free layer, records it under a composite name, pushes it
 * onto the scene stack and subscribes to that task's pause and stop events. When the borrowing
 * task pauses or stops, its layers are cleared and returned to the pool and its UI input is
 * re-enabled if it is a UI task. The unused list and the two dictionaries together record which
 * layer belongs to which task.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.TaskNs;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GameFunctionLockAndUnlockUITask : ZendaNex.Runtime.UI.UITaskBase
    {
        public GameFunctionLockAndUnlockUITask(string name)
            :base(name)
        {

        }
        /// <summary>
        /// The only mode this task registers.
        /// </summary>
        public static string GameFunctionLockAndUnlockUITaskMode_Default = "GameFunctionLockAndUnlockUITaskMode_Default";
        /// <summary>
        /// Pooled layers not lent to any task. It is filled once all resources load and refilled
        /// whenever a task releases its layers.
        /// </summary>
        LinkedList<UISceneLayer> m_unusedLayerList = new LinkedList<UISceneLayer>();
        /// <summary>
        /// Maps each borrowing task to the full names of the layers it holds. A task gets an entry
        /// at the same moment its pause and stop handlers are attached, so having an entry means
        /// the handlers are attached.
        /// </summary>
        Dictionary<Task, List<string>> m_task2LayerListDict = new Dictionary<Task, List<string>>();
        /// <summary>
        /// Maps a full layer name from GetLayerFullName to the lent layer. A layer in this
        /// dictionary is not in m_unusedLayerList.
        /// </summary>
        Dictionary<string, UISceneLayer> m_layerName2LayerDict = new Dictionary<string, UISceneLayer>();

        /// <summary>
        /// Three descriptors share one prefab path, so at most three task and name pairs can hold a
        /// layer at once. Adding a layer here also needs matching entries in m_uiCtrlDescArray.
        /// </summary>
        ZendaNex.Runtime.UI.UITaskBase.LayerDesc[] m_layerDescArray = new ZendaNex.Runtime.UI.UITaskBase.LayerDesc[]
        {
            new ZendaNex.Runtime.UI.UITaskBase.LayerDesc(){
                m_layerName= "GameFunctionLockEffectUILayer1",
                m_layerResPath= m_layerResPath,
                m_isUILayer = true
            },
            new ZendaNex.Runtime.UI.UITaskBase.LayerDesc(){
                m_layerName= "GameFunctionLockEffectUILayer2",
                m_layerResPath= m_layerResPath,
                m_isUILayer = true
            },
            new ZendaNex.Runtime.UI.UITaskBase.LayerDesc(){
                m_layerName= "GameFunctionLockEffectUILayer3",
                m_layerResPath= m_layerResPath,
                m_isUILayer = true
            },
        };

        /// <summary>
        /// Each layer gets two controllers. GameFunctionLockUnlockUIController sits at the prefab
        /// root, where the methods below fetch it with GetComponent, and the button controller sits
        /// under RectEffectUIRoot. Each attach name must match a layer name above.
        /// </summary>
        ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc[]
        {
            new ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc(){
                m_attachLayerName= "GameFunctionLockEffectUILayer1",
                m_attachPath= "./",
                m_ctrlTypeDNName = new ZendaNex.Runtime.TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GameFunctionLockUnlockUIController"),
                m_ctrlName= "GameFunctionLockUnlockUIController"
            },

            new ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc(){
                m_attachLayerName= "GameFunctionLockEffectUILayer1",
                m_attachPath= "./RectEffectUIRoot",
                m_ctrlTypeDNName = new ZendaNex.Runtime.TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GameFunctionLockAndUnlockButtonUIController"),
                m_ctrlName= "GameFunctionLockAndUnlockButtonUIController"
            },

            new ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc(){
                m_attachLayerName= "GameFunctionLockEffectUILayer2",
                m_attachPath= "./",
                m_ctrlTypeDNName = new ZendaNex.Runtime.TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GameFunctionLockUnlockUIController"),
                m_ctrlName= "GameFunctionLockUnlockUIController"
            },

            new ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc(){
                m_attachLayerName= "GameFunctionLockEffectUILayer2",
                m_attachPath= "./RectEffectUIRoot",
                m_ctrlTypeDNName = new ZendaNex.Runtime.TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GameFunctionLockAndUnlockButtonUIController"),
                m_ctrlName= "GameFunctionLockAndUnlockButtonUIController"
            },

            new ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc(){
                m_attachLayerName= "GameFunctionLockEffectUILayer3",
                m_attachPath= "./",
                m_ctrlTypeDNName = new ZendaNex.Runtime.TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GameFunctionLockUnlockUIController"),
                m_ctrlName= "GameFunctionLockUnlockUIController"
            },

            new ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc(){
                m_attachLayerName= "GameFunctionLockEffectUILayer3",
                m_attachPath= "./RectEffectUIRoot",
                m_ctrlTypeDNName = new ZendaNex.Runtime.TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GameFunctionLockAndUnlockButtonUIController"),
                m_ctrlName= "GameFunctionLockAndUnlockButtonUIController"
            },
        };

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            // Registers the single mode before the manager starts the task.
            RegisterModesDefine(GameFunctionLockAndUnlockUITaskMode_Default);
        }

        /// <summary>
        /// Runs after resources load, so every loaded layer starts out free.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            foreach (var layer in m_layerArray)
            {
                m_unusedLayerList.AddLast(layer as UISceneLayer);
            }
        }

        /// <summary>
        /// Declared const so the field initializers above can use it.
        /// </summary>
        const string m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/GameFunctionLockEffectUIPrefab.prefab";
        /// <summary>
        /// No dynamic resources are loaded; everything comes from the static layer descriptors.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return false;
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return false;
        }

        /// <summary>
        /// Lent layers are first moved back to the unused list so that the single loop below frees
        /// every layer, lent or not. Then each borrowing task loses its handlers and, if it is a UI
        /// task, gets its input re-enabled.
        /// </summary>
        protected override void ClearAllContextAndRes()
        {
                foreach (var kvPair in m_layerName2LayerDict)
                {
                    m_unusedLayerList.AddLast(
                        kvPair.Value);
                }

                foreach (var layer in m_unusedLayerList)
                {
                    SceneManager.Instance.FreeLayer(layer);
                }
                m_unusedLayerList.Clear();
                m_layerName2LayerDict.Clear();
                foreach (var sourceTask in m_task2LayerListDict.Keys)
                {
                    sourceTask.EventOnPause -= OnSourceTaskPause;
                    sourceTask.EventOnStop -= OnSourceTaskStop;
                    var uiTask = sourceTask as ZendaNex.Runtime.UI.UITaskBase;
                    if (uiTask != null)
                    {
                        uiTask.EnableUIInput(true);
                    }
                }
                m_task2LayerListDict.Clear();
                m_dynamicResCacheDict.Clear();
        }

        /// <summary>
        /// Nothing to refresh; the public methods change the layers directly.
        /// </summary>
        protected override void UpdateView()
        {
        }

        /// <summary>
        /// Evaluates to null when the global player context is a different type.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
        
        /// <summary>
        /// The name, show-area and click-area lists are read in parallel for functionNameList.Count
        /// entries, so both area lists must be at least that long; a non-empty systemFuncList must
        /// be too. When systemFuncList is null or empty, each entry uses SystemFuncType_None. For
        /// example, names ["A","B"] with a null systemFuncList make two calls that both pass None.
        /// </summary>
        public void SetLockStateForGameFunction(GameFunctionLockEffectType effectType, Task sourceTask, string layerName
            , List<string> functionNameList, List<RectTransform> showAreaRectTransformList, List<RectTransform> clickAreaRectTransformList
            , bool isLocked, Action onEnd = null, List<SystemFuncType> systemFuncList = null)
        {
            UISceneLayer layer;
            var layerFullName = GetLayerFullName(sourceTask, layerName);
            if (!m_layerName2LayerDict.TryGetValue(layerFullName, out layer))
            {
                
                if (m_unusedLayerList.Count > 0)
                {
                    layer = m_unusedLayerList.First.Value;
                    m_unusedLayerList.RemoveFirst();
                    ActivateLayerForSourceTask(layerFullName, layer, sourceTask);

                    // Child 0 is the root that SetVisible toggles. Re-activating it here shows a
                    // layer that a previous borrower left hidden.
                    var iLayerRoot = layer.transform.GetChild(0);
                    iLayerRoot.gameObject.SetActive(true);

                    var uiController
                            = layer.LayerPrefabRoot.GetComponent<GameFunctionLockUnlockUIController>();
                    for (int i = 0; i < functionNameList.Count;++i)
                    {
                        SystemFuncType systemFunc = SystemFuncType.SystemFuncType_None;
                        if(systemFuncList != null && systemFuncList.Count > 0)
                        {
                            //检查开放等级
                            systemFunc = systemFuncList[i];
                        }
                        uiController.SetLockEffectStateByName(effectType, functionNameList[i]
                                , showAreaRectTransformList[i], clickAreaRectTransformList[i]
                                , isLocked, systemFunc, onEnd);
                    }
                }
                else
                {
                    // With no free layer nothing changes and onEnd is not called.
                    Debug.LogError("GameFunctionLockAndUnlockUITask.SetLockStateForGameFunction failed, not enough layers");
                    return;
                }
            }
            else
            {
                //检查开放等级
                var uiController = layer.LayerPrefabRoot.GetComponent<GameFunctionLockUnlockUIController>();
                // For a layer the pair already holds, the layer is not pushed again and its root
                // visibility is left as it is.
                for (int i = 0; i < functionNameList.Count; ++i)
                {
                    SystemFuncType systemFunc = SystemFuncType.SystemFuncType_None;
                    if (systemFuncList != null && systemFuncList.Count > 0)
                    {
                        systemFunc = systemFuncList[i];
                    }
                    uiController.SetLockEffectStateByName(effectType, functionNameList[i]
                            , showAreaRectTransformList[i], clickAreaRectTransformList[i]
                            , isLocked, systemFunc, onEnd);
                }
            }
        }

        /// <summary>
        /// Returns false when the task holds no layers. Otherwise each stored full name is passed
        /// on, which is the form the other overload expects.
        /// </summary>
        public bool SetVisible(Task sourceTask, bool isShow)
        {
            List<string> layerList;
            if (!m_task2LayerListDict.TryGetValue(sourceTask, out layerList))
            {
                return false;
            }
            
            foreach (var layerName in layerList)
            {
                SetVisible(sourceTask, layerName, isShow);
            }
            return true;
        }

        /// <summary>
        /// layerName must be the full name built by GetLayerFullName; a short name finds no entry
        /// and the method returns quietly. The task check only requires that the task holds some
        /// layer, and the name is then looked up among all lent layers.
        /// </summary>
        public void SetVisible(Task sourceTask,string layerName, bool isShow)
        {
            List<string> layerList;
            if (!m_task2LayerListDict.TryGetValue(sourceTask, out layerList))
            {
                return;
            }
            
            UISceneLayer layer = null;
            if (!m_layerName2LayerDict.TryGetValue(layerName, out layer))
            {
                return;
            }
            // Only the child root is toggled, so the layer keeps its place in the scene stack.
            var iLayerRoot = layer.transform.GetChild(0);
            iLayerRoot.gameObject.SetActive(isShow);

        }

        /// <summary>
        /// Each layer is popped if it is stacked and then pushed again, moving it to the top.
        /// Layers are handled in borrow order, so the last borrowed ends up topmost. A name with no
        /// entry ends the whole method, and later layers stay where they are.
        /// </summary>
        public void BringToTop(Task sourceTask)
        {
            List<string> layerList;
            if (!m_task2LayerListDict.TryGetValue(sourceTask, out layerList))
            {
                return;
            }
            foreach(var layerName in layerList)
            {
                UISceneLayer layer = null;
                if (!m_layerName2LayerDict.TryGetValue(layerName, out layer))
                {
                    return;
                }

                if (layer.State == SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.PopLayer(layer);
                }
                SceneManager.Instance.PushLayer(layer);
            }
        }

        /// <summary>
        /// Task "Main" with layer name "Bag" gives "GameFunctionLockEffectUILayer_Main_Bag", so
        /// different tasks can use the same short name.
        /// </summary>
        string GetLayerFullName(Task sourceTask, string layerName)
        {
            return string.Format("{0}_{1}_{2}", "GameFunctionLockEffectUILayer", sourceTask.Name, layerName);
        }

        /// <summary>
        /// Pausing releases the layers just as stopping does, so after resuming a task must call
        /// SetLockStateForGameFunction again.
        /// </summary>
        void OnSourceTaskPause(Task sourceTask)
        {
            ClearLayerInfoForTask(sourceTask);
        }

        void OnSourceTaskStop(Task sourceTask)
        {
            ClearLayerInfoForTask(sourceTask);
        }

        /// <summary>
        /// For each held layer, the method removes its entry, clears its controller, returns it to
        /// the pool and pops it if it is stacked; names without an entry are skipped. It then drops
        /// the task entry and detaches both handlers, so a later borrow subscribes exactly once.
        /// </summary>
        void ClearLayerInfoForTask(Task sourceTask)
        {
            List<string> layerList;
            if (!m_task2LayerListDict.TryGetValue(sourceTask, out layerList))
            {
                return;
            }
            foreach (var layerName in layerList)
            {
                UISceneLayer layer;
                if (!m_layerName2LayerDict.TryGetValue(layerName, out layer))
                {
                    continue;
                }

                m_layerName2LayerDict.Remove(layerName);
                var ctrl = layer.LayerPrefabRoot.GetComponent<GameFunctionLockUnlockUIController>();
                ctrl.Clear();
                m_unusedLayerList.AddLast(layer);
                if (layer.State == SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.PopLayer(layer);
                }
            }

            m_task2LayerListDict.Remove(sourceTask);
            sourceTask.EventOnPause -= OnSourceTaskPause;
            sourceTask.EventOnStop -= OnSourceTaskStop;

            //UITask恢复
            var uiTask = sourceTask as ZendaNex.Runtime.UI.UITaskBase;
            if (uiTask != null)
            {
                uiTask.EnableUIInput(true);
            }
            
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate name, so this is reached only after a lookup miss
        /// in SetLockStateForGameFunction. Handlers are attached only with the task's first layer,
        /// so each event runs the handler once. The layer is pushed only if it is not already
        /// stacked.
        /// </summary>
        void ActivateLayerForSourceTask(string layerName, UISceneLayer layer, Task sourceTask)
        {
            m_layerName2LayerDict.Add(layerName, layer);

            List<string> layerList;
            if (m_task2LayerListDict.TryGetValue(sourceTask, out layerList))
            {
                layerList.Add(layerName);
            }
            else
            {
                layerList = new List<string>
                {
                    layerName,
                };
                m_task2LayerListDict.Add(sourceTask, layerList);
                sourceTask.EventOnPause += OnSourceTaskPause;
                sourceTask.EventOnStop += OnSourceTaskStop;
            }
            if (layer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(layer);
            }
        }

        /// <summary>
        /// The base class builds the layers from these descriptors.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        /// <summary>
        /// The base class attaches controllers from these descriptors.
        /// </summary>
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        public const string TaskName = "GameFunctionLockAndUnlockUITask";
        /// <summary>
        /// Each access searches the UI manager by TaskName, and the result is null if the found
        /// task is another type.
        /// </summary>
        public static GameFunctionLockAndUnlockUITask Instance
        {
            get
            {
                var uiMgr = ZendaNex.Runtime.UI.UIManager.Instance;
                return uiMgr.FindUITaskWithName(GameFunctionLockAndUnlockUITask.TaskName, true) as GameFunctionLockAndUnlockUITask;
            }
        }

    }
}
