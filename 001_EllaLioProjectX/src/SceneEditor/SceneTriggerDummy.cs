/*
 * Edit-mode editor dummy for a trigger with a radius: it gets a unique name on Start and refreshes
 * that name on each Update through the base class, and it reports config id 0.
 */
using EllaLio.ConfigData;
using System;
using UnityEngine;

namespace EllaLio.ProjectX.SceneEditor
{
    /// <summary>
    /// ExecuteInEditMode lets Start and Update run in the editor outside play mode, so the name
    /// stays current while editing.
    /// </summary>
    [ExecuteInEditMode]
    public class SceneTriggerDummy : EditorDummyObjectBase
    {
        public uint triggerRadius;

        /// <summary>
        /// 给使用者的重载请求
        /// </summary>
        public static Action<SpaceSimpleObjectDummy> ReloadDataHandler
        {
            get;
            set;
        }

        // Use this for initialization
        public void Start()
        {
            GenerateUniqueName();
        }

        public void Update()
        {
            UpdateName();
        }

        /// <summary>
        /// 从游戏配置中重载
        /// </summary>
        protected override void ReloadData()
        {
            
        }
        protected override int GetConfigIdByConfInfo(object m_loadedConfigInfo)
        {

            return 0;
        }
    }
}
