/*
 * Serializable editor description of a space station in a solar system. It holds placement by
 * position or by orbit parameters, a template id, a linked planet id, faction settings, and a list
 * of NPC entries with their dialog and quest data. Change flags such as isNPCListChanged record
 * edits, and NeedReloadSpaceStationRes marks that the station's resources must be reloaded.
 * OwnerSolarSystem finds the SolarSystemDesc on the parent transform and caches it.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace EllaLio.ProjectX.GalaxyEditor
{
    [System.Serializable]
    public class SpaceStationDesc : GalaxyObjectDescBase
    {
        public double PosX;

        public double PosY;

        public double PosZ;

        public double OrbitRadius;

        public double AzimuthAngle;

        public double ElevationAngle;

        public float RotationAngleY;

        public int ConfTempleteID;

        public string WithPlanetId;

        /// <summary>
        /// Hidden from the debugger view; within this class it is read and written only through
        /// NeedReloadSpaceStationRes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool m_needReloadSpaceStationRes = false;

        SolarSystemDesc m_ownerSolarSystem;

        public int stationType;
        public string desc;
        
        public bool isManualChanged;
        public bool isNPCListChanged = false;
        public bool isFactionChanged = false;
        public bool isGrandFactionChanged = false;
        
        public List<NPCInfo> NPCList = new List<NPCInfo>();
        /// <summary>
        /// One NPC entry per station slot. The nested type is marked serializable so that entries
        /// in NPCList are saved with the component.
        /// </summary>
        [System.Serializable]
        public class NPCInfo
        {
            public int ID;
            public bool isGlobalNpc;
            public int FirstNameId;
            public int LastNameId;
            public int FunctionType;
            public int RoomType;
            public int Gender;
            public int PersonalityType;
            public int ResId;
            public int ScriptType;
            public int ScriptParamId;
            public int HelloDialogId;
            public bool IsHelloDialogIdManualChanged;
            public bool IsStatic;
            public List<int> AcceptableQuestIdList;
        }

        public bool isStationTempleteIdWithGrandFaction = true;
        public int factionId = 1;
        public int grandFactionType = 1;

        public bool NeedReloadSpaceStationRes
        {
            get
            {
                return m_needReloadSpaceStationRes;
            }
            set
            {
                m_needReloadSpaceStationRes = value;
            }
        }

        /// <summary>
        /// The lookup runs only while the cache is null, so once an owner is found it keeps being
        /// returned even if the station is moved under another parent. With no parent, the getter
        /// returns null and caches nothing.
        /// </summary>
        public SolarSystemDesc OwnerSolarSystem
        {
            get
            {
                if(m_ownerSolarSystem == null)
                {
                    if(transform.parent == null)
                    {
                        return null;
                    }

                    m_ownerSolarSystem = transform.parent.GetComponent<SolarSystemDesc>();
                } 
                return m_ownerSolarSystem;   
            }
        }
       
        public bool isDescTextManualChanged;
    }
}
