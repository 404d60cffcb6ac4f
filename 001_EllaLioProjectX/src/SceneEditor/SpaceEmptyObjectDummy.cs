/*
 * Edit-mode editor dummy for an empty space object that carries only a radius (1000 by default):
 * it names itself uniquely on Start, refreshes the name on each Update, reloads nothing and
 * reports config id 0.
 */
using EllaLio.ConfigData;
using System;
using UnityEngine;

namespace EllaLio.ProjectX.SceneEditor
{
    [ExecuteInEditMode]
    public class SpaceEmptyObjectDummy : EditorDummyObjectBase
    {
         
        public uint Radius = 1000;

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

            // The argument is not read, so any loaded info still yields 0.
            return 0;
        }

    }
}
