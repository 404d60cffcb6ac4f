/*
 * Keeps a player's data sections in memory: production lines, passive skills, chip schemes, PVP
 * state and basic property points, plus accessors for level and space data. Each section's
 * constructor creates an empty container, and its Init method takes a protocol message, stores the
 * message version through SetVersion and rebuilds the contents from it. After that, the Update,
 * Clear and Remove methods change the stored objects in place. The getters hand out the live lists
 * and objects, so callers see later updates and any changes they make land in the section itself.
 */
namespace EllaLio.ProjectX.PlayerContext
{
    using System;
    using System.Collections.Generic;
    using EllaLio.ProjectX.Protocol;
    using EllaLio.ZendaNex.Runtime.PlayerContext;
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;
    using EllaLio.ConfigData;
    using Dest.Math;
    using System.Linq;
 

    public partial class ProjectXPlayerContext : PlayerContextBase , ILBPlayerContext , ILBPlayerContextClient , IPlayerInfoProvider , ILBClientCustomDataDCProvider , ILBPlayerContextDCProvider , ILBPlayerContextLBProvider , ILBPlayerContextLBProviderClient , ILBPlayerContextDCProviderClient 
    { 
        /// <summary>
        /// Production lines are looked up by their m_index field, not by their position in the
        /// list, so every lookup method scans the list for the first entry whose m_index matches.
        /// </summary>
        [Serializable]
        public class DataSectionProduceInfo : DataSection, IProduceDataContainer
        { 
            
            /// <summary>
            /// When lines are created only through AddProductionLine, m_index runs 0, 1, 2… in list
            /// order. After InitProduceInfo, the indexes are whatever the message carried.
            /// </summary>
            public List<ProductionLineInfo> m_produceLineList; //生产线列表
             
            public DataSectionProduceInfo()
            { 
                m_produceLineList = new List<ProductionLineInfo>();
            }
            public void InitProduceInfo(DSPlayerProduceNtf msg)
            {
                // The cast keeps only the low 16 bits of msg.Version, so the message version must
                // fit in a ushort to be stored unchanged.
                SetVersion((ushort)msg.Version);
                // The list is cleared before it is refilled, so a repeated init replaces the lines
                // instead of appending duplicates.
                m_produceLineList.Clear();
                foreach(var info in msg.ProductionLineList)
                {
                    m_produceLineList.Add(CommonLogicUtil.Convert2ProductionLineInfo(info));
                }
            }
            public List<ProductionLineInfo> GetProductionLineList()
            {
                return m_produceLineList;
            }

            public ProductionLineInfo AddProductionLine()
            { 
                var lineInfo = new ProductionLineInfo();
                // The new line's index is the current count. With three lines already present, the
                // new line gets m_index 3. It starts with blueprint 0 and an empty cost list, and
                // its other fields keep their defaults.
                lineInfo.m_index = m_produceLineList.Count; 
                lineInfo.m_blueprintId = 0;
                lineInfo.m_costList = new List<EllaLio.ConfigData.CostInfo>();
                m_produceLineList.Add(lineInfo); 

                return lineInfo;
            } 

            /// <summary>
            /// Copies every tracked field from info into the first stored line with the same
            /// m_index. Nothing happens if no line matches.
            /// </summary>
            public void UpdateProductionLineInfo(ProductionLineInfo info)
            { 
                foreach(var lineInfo in m_produceLineList)
                {
                    if(lineInfo.m_index == info.m_index)
                    {
                        lineInfo.m_blueprintId = info.m_blueprintId;
                        lineInfo.m_blueprintCount = info.m_blueprintCount;
                        lineInfo.m_startTime = info.m_startTime;
                        lineInfo.m_endTime = info.m_endTime;
                        lineInfo.m_workingCaptain = info.m_workingCaptain;
                        // Costs are copied element by element into the stored line's own list, so
                        // the stored line never shares info's list. info.m_costList must not be
                        // null, because AddRange throws on null.
                        lineInfo.m_costList.Clear();
                        lineInfo.m_costList.AddRange(info.m_costList);
                        lineInfo.m_isCompleteNotified = info.m_isCompleteNotified;


                        break;
                    }
                }                
            }

            /// <summary>
            /// Resets the blueprint, count, captain, costs and completion flag of the matching
            /// line, but leaves m_startTime and m_endTime unchanged. An unknown index is ignored.
            /// </summary>
            public void ProductionLineClear(int lineIndex)
            {
                foreach (var lineInfo in m_produceLineList)
                {
                    if (lineInfo.m_index == lineIndex)
                    { 
                        lineInfo.m_blueprintId = 0;
                        lineInfo.m_blueprintCount = 0;
                        lineInfo.m_workingCaptain = 0;
                        lineInfo.m_costList.Clear();
                        lineInfo.m_isCompleteNotified = false;                         

                        break;
                    }
                }                
            }

            /// <summary>
            /// Changes only the end time of the matching line. An unknown index is ignored.
            /// </summary>
            public void UpdateProductionLineEndTime(int lineIndex, DateTime endTime)
            {
                foreach (var lineInfo in m_produceLineList)
                {
                    if (lineInfo.m_index == lineIndex)
                    {                      
                        lineInfo.m_endTime = endTime;
                                            

                        break;
                    }
                }                
            }

            /// <summary>
            /// Sets the flag that completion has been reported. The only way shown here to clear it
            /// again is ProductionLineClear or UpdateProductionLineInfo.
            /// </summary>
            public void UpdateProductionLineCompletedNotified(int lineIndex)
            {
                foreach (var lineInfo in m_produceLineList)
                {
                    if (lineInfo.m_index == lineIndex)
                    {
                        lineInfo.m_isCompleteNotified = true;
                                            

                        break;
                    }
                }
            }
        }

      

        /// <summary>
        /// Holds the unspent skill points and a list of passive skills, where each entry pairs an
        /// ID with a level.
        /// </summary>
        [Serializable]
        public class DataSectionPlayerSkill : DataSection, ICharacterSkillDataContainer
        {         
            
            public int m_freeSkillPoint;
             
            public List<IdLevelInfo> m_passiveSkillList;
             
            public DataSectionPlayerSkill()
            { 
                m_passiveSkillList = new List<IdLevelInfo>();
            }

            public void InitDataSectionPlayerSkill(DSPlayerSkillNtf msg)
            {
                // As in the other sections, the version is narrowed to 16 bits before it is
                // stored.
                SetVersion((ushort)msg.Version);

                m_freeSkillPoint = msg.FreeSkillPoint;

                // Clearing first makes init a full replacement of the passive skills. The free
                // point count is overwritten just above.
                m_passiveSkillList.Clear();
                foreach (ProIdLevelInfo info in msg.PassiveSkillList)
                {
                     m_passiveSkillList.Add(new IdLevelInfo(){ID = info.Id,Level = info.Level});
                }
            }

            public int GetFreeSkillPoint()
            {
                return m_freeSkillPoint;
            }

            public void UpdateFreeSkillPoint(int value)
            {
                m_freeSkillPoint = value;
            }

            public List<IdLevelInfo> GetPassiveSkillList()
            {
                return m_passiveSkillList;
            }

            /// <summary>
            /// Works as an upsert. With the list {ID 5, Level 2}, calling UpdatePassiveSkill(5, 3)
            /// sets that entry's level to 3, while UpdatePassiveSkill(7, 1) appends a new entry {7,
            /// 1}. Null entries are skipped during the search.
            /// </summary>
            public void UpdatePassiveSkill(int skillId,int level)
            {
                bool isUpdate = false;
                for (int i = 0; i < m_passiveSkillList.Count; i++)
                {
                    IdLevelInfo iLInfo = m_passiveSkillList[i];
                    if (iLInfo != null && iLInfo.ID == skillId)
                    {
                        isUpdate = true;
                        iLInfo.Level = level;
                        break;
                    }
                }

                if (isUpdate == false)
                {
                    m_passiveSkillList.Add(new IdLevelInfo() { ID = skillId, Level = level });
                }

            }

            /// <summary>
            /// Removes only the first entry with the given ID. An unknown ID is ignored.
            /// </summary>
            public void RemovePassiveSkill(int skillId)
            {
                foreach (IdLevelInfo info in m_passiveSkillList)
                {
                    if (info.ID == skillId)
                    {
                        m_passiveSkillList.Remove(info);
                        // The break right after Remove is required: advancing a foreach over a
                        // List after changing it throws InvalidOperationException.
                        break;
                    }
                }
            }

            /// <summary>
            /// Empties only the passive skill list. m_freeSkillPoint keeps its value.
            /// </summary>
            public void RemoveAllSkill()
            {
                m_passiveSkillList.Clear();
            }
        }

        [Serializable]
        public class DataSectionPlayerChip : DataSection , ICharacterChipDataContainer
        {


            


            /// <summary>
            /// Schemes are matched by their m_index field. The initial capacity of 3 only sizes the
            /// list and does not limit how many schemes it can hold.
            /// </summary>
            public List<CharChipSchemeInfo> m_chipSchemeList;
            /// <summary>
            /// Holds a scheme's m_index value, not a list position. UpdateChipSlotInfo uses it to
            /// pick the scheme to edit.
            /// </summary>
            public int m_currSchemeIndex;
             
            public DataSectionPlayerChip()
            {
                m_chipSchemeList = new List<CharChipSchemeInfo>(3);
            }

            public void InitDataSectionPlayerChip(DSPlayerChipNtf msg)
            {
                SetVersion((ushort)msg.Version);

                // The current scheme index comes straight from the message and is not checked
                // against the schemes in ChipSchemeList.
                m_currSchemeIndex = msg.CurrSchemeIndex;
                m_chipSchemeList.Clear();
                foreach (ProCharChipSchemeInfo protoSchemeInfo in msg.ChipSchemeList)
                {
                    CharChipSchemeInfo schemeInfo = new CharChipSchemeInfo()
                    {
                        m_index = protoSchemeInfo.Index,
                        m_unLock = protoSchemeInfo.UnLock
                    };
                     // Each protocol slot is converted and appended to the new scheme's m_slotList
                     // in message order, before the scheme is added to the section.
                     foreach(ProCharChipSlotInfo protoChipSlot in protoSchemeInfo.ChipSlotList)
                     {
                        schemeInfo.m_slotList.Add( new CharChipSlotInfo(){

                            m_index = protoChipSlot.Index,
                            m_chipId = protoChipSlot.ChipId,
                            m_randomBuf = protoChipSlot.RandomBuf
                             
                        });
                     }
                     

                    m_chipSchemeList.Add(schemeInfo);
                     
                }
            }
            
            public List<CharChipSchemeInfo> GetChipSchemeList()
            {
                return m_chipSchemeList;
            }

            /// <summary>
            /// Edits a slot only in the scheme whose m_index equals m_currSchemeIndex, matching the
            /// slot by its own m_index. The inner break exits only the slot loop, so the outer loop
            /// keeps going and updates every scheme that shares the current index. If no scheme or
            /// slot matches, nothing changes.
            /// </summary>
            public void UpdateChipSlotInfo(CharChipSlotInfo info)
            {
                foreach (CharChipSchemeInfo schemeInfo in m_chipSchemeList)
                {
                    if (schemeInfo.m_index == this.m_currSchemeIndex)
                    {
                        foreach (CharChipSlotInfo slotInfo in schemeInfo.m_slotList)
                        {
                            if (slotInfo.m_index == info.m_index)
                            {
                                slotInfo.m_chipId = info.m_chipId;
                                slotInfo.m_randomBuf = info.m_randomBuf;
                                break;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Returns the first scheme with the given m_index, or null when none has it.
            /// </summary>
            public CharChipSchemeInfo GetChipSchemeByIndex(int index)
            {
                foreach(CharChipSchemeInfo schemeInfo in m_chipSchemeList)
                {
                    if(schemeInfo.m_index == index)
                    {
                        return schemeInfo;
                    }
                }

                return null;
            }

            public int GetCurrSchemeIndex()
            {
                return m_currSchemeIndex;
            }

            /// <summary>
            /// Unlocks exactly one scheme: the first locked one in list order. For [unlocked,
            /// locked, locked], only the second becomes unlocked. When all schemes are already
            /// unlocked, the call does nothing.
            /// </summary>
            public void SchemeUnlock()
            {
                foreach (CharChipSchemeInfo schemeInfo in m_chipSchemeList)
                {
                    if (!schemeInfo.m_unLock)
                    {
                        schemeInfo.m_unLock = true;
                        break;
                    }
                }
            }

            /// <summary>
            /// The index is stored without validation. If no scheme carries it, UpdateChipSlotInfo
            /// then finds nothing to edit.
            /// </summary>
            public void SwitchScheme(int index)
            {
                m_currSchemeIndex = index;
            }
        }

        [Serializable]
        public class DataSectionPVPInfo : DataSection, ICharacterPVPContainer
        {
            /// <summary>
            /// Created empty by the constructor. InitPlayerPVPInfo replaces the field as a whole.
            /// </summary>
            protected PlayerPVPInfo m_pvpInfo;
             
            public DataSectionPVPInfo()
            { 
                m_pvpInfo = new PlayerPVPInfo();
            }

            public void InitPlayerPVPInfo(DSPlayerPVPInfoNtf msg)
            {
                SetVersion((ushort)msg.Version);

                // The field is reassigned to the converter's result rather than filled in. A
                // reference obtained earlier from GetPlayerPVPInfo keeps pointing at whatever
                // object it held before.
                m_pvpInfo = CommonLogicUtil.Convert2PlayerPVPInfo(msg.PVPInfo);
            }

            public PlayerPVPInfo GetPlayerPVPInfo()
            {
                return m_pvpInfo;
            }

            public void UpdateCriminalLevel(float criminalLevel)
            {
                m_pvpInfo.m_criminalLevel = criminalLevel;
            }

            /// <summary>
            /// endTime is stored only when the flag is true. A false flag sets the timeout to null,
            /// so a null timeout and a false flag always go together after this call.
            /// </summary>
            public void UpdateJustCrime(bool isJustCrime,DateTime endTime)
            {
                m_pvpInfo.m_isJustCrime = isJustCrime;
                if (isJustCrime)
                {
                    m_pvpInfo.m_justCrimeTimeOut = endTime;
                }
                else
                {
                    m_pvpInfo.m_justCrimeTimeOut = null;
                }
            }

            /// <summary>
            /// Uses the same pairing as UpdateJustCrime: a timeout is stored for true, and null is
            /// stored for false.
            /// </summary>
            public void UpdateCriminalHunter(bool isCriminalHunter, DateTime endTime)
            {
                m_pvpInfo.m_isCriminalHunter = isCriminalHunter;
                if (isCriminalHunter)
                {
                    m_pvpInfo.m_criminalHunterTimeOut = endTime;
                }
                else
                {
                    m_pvpInfo.m_criminalHunterTimeOut = null;
                }
            }
        }       

        [Serializable]
        public class DataSectionPlayerPropertiesBasic : DataSection, ICharacterPropertiesDataContainer
        { 
             
            public int m_freeBasicProperties; //分配的基础属性属性
             
            /// <summary>
            /// Holds the four base property values as ints. The float-based accessors below convert
            /// to and from these ints.
            /// </summary>
            public BasicPropertiesInfo m_propertiesBasicInfo;

            public DataSectionPlayerPropertiesBasic()
            { 
                m_propertiesBasicInfo = new BasicPropertiesInfo();
            }

            public void InitDataSectionPlayerPropertiesBasic(DSPlayerPropertiesNtf msg)
            {
                SetVersion((ushort)msg.Version);

                // Every field is overwritten from the message, and none is left from an earlier
                // init.
                m_freeBasicProperties = msg.FreeBasicProperties;
                m_propertiesBasicInfo.m_propertyBasicAttack = msg.PropertiesBasicAttack;
                m_propertiesBasicInfo.m_propertyBasicDefence = msg.PropertiesBasicDefence;
                m_propertiesBasicInfo.m_propertyBasicElectron = msg.PropertiesBasicElectron;
                m_propertiesBasicInfo.m_propertyBasicDrive = msg.PropertiesBasicDrive;   
            }

            public int GetFreeBasicProperties()
            {
                return m_freeBasicProperties;
            }

            public void UpdateFreeBasicProperties(int value)
            {
                m_freeBasicProperties = value;
            }
            /// <summary>
            /// Reads one of the four int fields and widens it to float. Any other PropertiesId
            /// returns 0, so a caller cannot tell an unsupported ID from a stored zero.
            /// </summary>
            public float GetBasicPropertiesById(PropertiesId propertiesId)
            {
                int value = 0;
                switch (propertiesId)
                {
                    case PropertiesId.PropertiesId_CharactorAttack_Base:
                        value = m_propertiesBasicInfo.m_propertyBasicAttack;
                        break;
                    case PropertiesId.PropertiesId_CharactorDefence_Base:
                        value = m_propertiesBasicInfo.m_propertyBasicDefence;
                        break;
                    case PropertiesId.PropertiesId_CharactorElectron_Base:
                        value = m_propertiesBasicInfo.m_propertyBasicElectron;
                        break;
                    case PropertiesId.PropertiesId_CharactorDrive_Base:
                        value = m_propertiesBasicInfo.m_propertyBasicDrive;
                        break;
                    default:
                        break;
                }
                return value;
            }

            /// <summary>
            /// The (int) cast truncates toward zero: 12.7 is stored as 12 and -1.5 as -1. Any other
            /// PropertiesId is ignored.
            /// </summary>
            public void UpdateBasicPropertiesById(PropertiesId propertiesId, float value)
            {
                switch (propertiesId)
                {
                    case PropertiesId.PropertiesId_CharactorAttack_Base:
                        m_propertiesBasicInfo.m_propertyBasicAttack = (int)value;
                        break;
                    case PropertiesId.PropertiesId_CharactorDefence_Base:
                        m_propertiesBasicInfo.m_propertyBasicDefence = (int)value;
                        break;
                    case PropertiesId.PropertiesId_CharactorElectron_Base:
                        m_propertiesBasicInfo.m_propertyBasicElectron = (int)value;
                        break;
                    case PropertiesId.PropertiesId_CharactorDrive_Base:
                        m_propertiesBasicInfo.m_propertyBasicDrive = (int)value;
                        break;
                    default:
                        break;
                }
            }
        }
        public partial class CharacterDataContainerDefault : ICharacterDataContainer,ICharacterStaticDataContainer, ICharacterLevelMiscDataContainer, ICharacterSpaceDataContainer
        {
            /// <summary>
            /// These members read and write the level and space section fields directly. No version
            /// is changed and no other state is touched.
            /// </summary>
            public long GetDailyExpAchieved()
            {
                return m_dsPlayerLevelMisc.m_dailyExpAchieved;
            }

 
            /// <summary>
            /// Overwrites the stored AFK experience with the given value. It does not add to it.
            /// </summary>
            public void UpdateAFKExp(long value)
            {
                m_dsPlayerLevelMisc.m_AFKExp = value;
            }

            public long GetAFKExp()
            {
                return m_dsPlayerLevelMisc.m_AFKExp;
            }

           
            public int GetSolarSystemId()
            {
                return m_dsPlayerSpaceBasic.m_solarSystemId;
            }
            /// <summary>
            /// Sets only the solar system ID. Station, ship and pose are each changed through their
            /// own setters.
            /// </summary>
            public void UpdateSolarSystemId(int solarSystemId)
            {
                m_dsPlayerSpaceBasic.m_solarSystemId = solarSystemId;
            }

            public bool GetIsInSpace()
            {
                return m_dsPlayerSpaceBasic.m_isInSpace;
            }

            /// <summary>
            /// Sets only the in-space flag. The duplicate flag and location are not touched.
            /// </summary>
            public void UpdateIsInSpace(bool inSpace)
            {
                m_dsPlayerSpaceBasic.m_isInSpace = inSpace;
            }

            public bool GetIsInDuplicate()
            {
                return m_dsPlayerSpaceBasic.m_isInDuplicate;
            }

            /// <summary>
            /// Independent of m_isInSpace: nothing here keeps the two flags consistent with each
            /// other.
            /// </summary>
            public void UpdateIsInDuplicate(bool inDuplicate)
            {
                m_dsPlayerSpaceBasic.m_isInDuplicate = inDuplicate;
            }

            public int GetWormholeGateSolarsystemId()
            {
                return m_dsPlayerSpaceBasic.m_wormholeGateSolarsystemId;
            }

            /// <summary>
            /// Stores a solar system ID in its own field, separate from the one set by
            /// UpdateSolarSystemId.
            /// </summary>
            public void UpdateWormholeGateSolarsystemId(int solarSystemId)
            {
                 m_dsPlayerSpaceBasic.m_wormholeGateSolarsystemId = solarSystemId;
            }
 

            public int GetSpaceStationId()
            {
                return m_dsPlayerSpaceBasic.m_basedSpaceStationId;
            }

            /// <summary>
            /// Writes m_basedSpaceStationId, which is also the field GetSpaceStationId reads.
            /// </summary>
            public void UpdateSpaceStationId(int spaceStationId)
            {
                m_dsPlayerSpaceBasic.m_basedSpaceStationId = spaceStationId;
            }

            

            public ulong GetShipInstanceId()
            {
                 return m_dsPlayerSpaceBasic.m_shipInstanceId;
            }

            /// <summary>
            /// Stores the ship instance ID as given. Nothing here checks it against other data.
            /// </summary>
            public void UpdateShipInstanceId(ulong instanceId)
            {
                 m_dsPlayerSpaceBasic.m_shipInstanceId = instanceId;
            }

            public Vector3D GetLocation()
            {
                return m_dsPlayerSpaceBasic.m_location;
            }

            public Vector3D GetRotation()
            {
                return m_dsPlayerSpaceBasic.m_rotation;
            }

            /// <summary>
            /// Location and rotation are always written together, so the stored pose cannot mix
            /// values from two different calls.
            /// </summary>
            public void UpdatePose(Vector3D location, Vector3D roation)
            {
                m_dsPlayerSpaceBasic.m_location = location;
                m_dsPlayerSpaceBasic.m_rotation = roation;
            }
        }
    }
}
