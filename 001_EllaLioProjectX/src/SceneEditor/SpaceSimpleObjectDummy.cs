/*
 * Edit-mode editor dummy for a simple space object whose config info is filled from outside. Start
 * calls ClearGameObjectInDummyObject, then ReloadData, which hands the dummy to the static
 * ReloadDataHandler, and then GenerateUniqueName. Each Update calls TickReload and then refreshes
 * the name.
 */
using EllaLio.ConfigData;
using System;
using UnityEngine;

namespace EllaLio.ProjectX.SceneEditor
{
    [ExecuteInEditMode]
    public class SpaceSimpleObjectDummy : EditorDummyObjectBase
    {

        public ConfigDataSimpleObjectInfo SimpleObjectConfigInfo
        {
            get
            {
                // Returns null when the stored info is not a ConfigDataSimpleObjectInfo.
                return m_loadedConfigInfo as ConfigDataSimpleObjectInfo;
            }
            set
            {
                m_loadedConfigInfo = value;
            }
        }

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
            ClearGameObjectInDummyObject();
            ReloadData();
            GenerateUniqueName();
        }
        
        public void Update()
        {
            TickReload();
            UpdateName();

        }


        /// <summary>
        /// 从游戏配置中重载
        /// </summary>
        protected override void ReloadData()
        {
            // With no handler registered, reloading does nothing.
            if (ReloadDataHandler != null)
            {
                ReloadDataHandler(this);
            }
        }
        protected override int GetConfigIdByConfInfo(object m_loadedConfigInfo)
        {

            // This is a direct cast: info of another type throws InvalidCastException, and null
            // info throws NullReferenceException on reading ID.
            return ((ConfigDataSimpleObjectInfo)m_loadedConfigInfo).ID;
        }



    }

}
