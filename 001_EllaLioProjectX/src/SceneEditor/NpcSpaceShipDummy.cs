/*
 * Edit-mode placeholder for an NPC spaceship. On Start it removes non-dummy children, loads once
 * through ReloadData and assigns a name. Each Update rechecks ConfigId about once a second and
 * copies the GameObject's name into the stored name. Loading is delegated to the static
 * ReloadDataHandler, which does nothing while it is unset.
 */
using System;
using EllaLio.ProjectX.Runtime.SolarSystem;
using EllaLio.ConfigData;
using UnityEngine;

namespace EllaLio.ProjectX.SceneEditor
{
    [ExecuteInEditMode]
    public class NpcSpaceShipDummy : EditorDummyObjectBase
    {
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
        /// 反射到编辑器赋值
        /// </summary>
        public static Action<NpcSpaceShipDummy> ReloadDataHandler { get; set; }
         
        protected override void ReloadData()
        {
            if (ReloadDataHandler != null)
            {
                ReloadDataHandler(this);
            }
        }

        /// <summary>
        /// Uses a direct cast, so loaded info of another type throws InvalidCastException rather
        /// than yielding a default id.
        /// </summary>
        protected override int GetConfigIdByConfInfo(object m_loadedConfigInfo)
        {
            return ((ConfigDataSpaceShipInfo) m_loadedConfigInfo).ID;
        }
        
        public ConfigDataSpaceShipInfo  SpaceShipConfigInfo
        {
            get
            {
                return m_loadedConfigInfo as ConfigDataSpaceShipInfo;
            }
            set
            {
                m_loadedConfigInfo = value;
            }
        }
    }
}
