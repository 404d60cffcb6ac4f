/*
 * Holds one configured tech at a given level and serves that level's property values and captain
 * buf to a properties calculator. Reinitialize loads the tech and level config, builds the buf,
 * and rebuilds a set of property ids and a bitmask of their property groups. The
 * IPropertiesProvider methods use the set and mask as quick filters before scanning the level's
 * property list. UpdateLevel reruns Reinitialize and then raises the dirty event, so listeners
 * read the new set and mask.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public class LBTech : EllaLio.PropertiesCalculater.IPropertiesProvider
    {
        /// <summary>
        /// Kept so UpdateLevel can rebuild the buf with the same factory.
        /// </summary>
        ILBBuffFactory m_bufFactory;

        int m_techId = 0;
        int m_level = 0;


        ConfigDataTechInfo m_conf;
        ConfigDataTechLevelInfo m_levelConf;

        LBBufBase m_inspaceBuf;


        public LBTech(int id, int level, ILBBuffFactory bufFactory)
        {
            Reinitialize(id, level, bufFactory);
        }

        public void Reinitialize(int confId, int level, ILBBuffFactory bufFactory)
        {
            m_conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(confId);
            m_techId = confId;
            m_level = level;
            m_bufFactory = bufFactory;
            // Levels above the list size are clamped: with 5 level ids, level 7 becomes 5 and
            // reads LevelInfoIdList[4].
            if (m_level > m_conf.LevelInfoIdList.Count)
            {
                m_level = m_conf.LevelInfoIdList.Count;
            }
            // Levels are 1-based, so level 3 reads LevelInfoIdList[2].
            m_levelConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechLevelInfo(m_conf.LevelInfoIdList[m_level - 1]);
            // On a missing level config, the buf, property set and mask keep whatever an earlier
            // call left in them.
            if (null == m_levelConf)
            {
                return;
            }
            // A zero buf id clears any buf from an earlier call.
            if (m_levelConf.BufId4Captain != 0)
            {
                m_inspaceBuf = m_bufFactory.CreateBuf(m_levelConf.BufId4Captain, 0);
            }
            else
            {
                m_inspaceBuf = null;
            }


            // The set is cleared before it is refilled, so ids from a previous level do not
            // linger.
            m_techPropertiesSet.Clear();
            foreach (CommonPropertyInfo it in m_levelConf.PropertiesList)
            {
                m_techPropertiesSet.Add(it.Id);
            }
            m_techPropertiesMask = 0;
            ConfigDataPropertiesInfo pInfo;
            // Each property's group sets one bit; ids in groups 0 and 3 give mask 9. Ids with no
            // properties info stay in the set but add no bit.
            foreach (int pId in m_techPropertiesSet)
            {
                pInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataPropertiesInfo(pId);
                if (pInfo == null)
                {
                    continue;
                }

                m_techPropertiesMask |= (uint)(1 << pInfo.Group);
            }

        }

        public void UpdateLevel(int level)
        {
            Reinitialize(m_techId, level, m_bufFactory);
            // Raised only after Reinitialize has replaced the set and mask, with 0 as the
            // argument.
            if (null != EventOnPropertiesGroupDirty)
            {
                EventOnPropertiesGroupDirty(0);
            }
        }
       
        public ConfigDataTechInfo GetConfInfo()
        {
            return m_conf;
        }

        public ConfigDataTechLevelInfo GetLevelConfInfo()
        {
            return m_levelConf;
        }

        public LBBufBase GetInspaceBuf()
        {
            return m_inspaceBuf;
        }

        public int GetTechId()
        {
            return m_techId;
        }

        public int GetLevel()
        {
            return m_level;
        }

        public bool IsInSpaceBufEffectToPlayer()
        {
            // Checks the bit with value 1 in the tech's Flag; Flag 3 makes this and the
            // hired-captain check both true.
            if ((m_conf.Flag & 1) == 0)
            {
                return false;
            }
            return true;
        }

        public bool IsInSpaceBufEffectToHiredCaptain()
        {
            // Checks the bit with value 2 in the tech's Flag.
            if ((m_conf.Flag & 2) == 0)
            {
                return false;
            }
            return true;
        }

        #region EllaLio.PropertiesCalculater.IPropertiesProvider
        bool EllaLio.PropertiesCalculater.IPropertiesProvider.HasPropertiesGroup(int cacheGroup)
        {
            // Group 3 tests bit value 8 of the mask built in Reinitialize.
            return (m_techPropertiesMask & (1 << cacheGroup)) != 0;
        }

        bool EllaLio.PropertiesCalculater.IPropertiesProvider.HasProperty(int propertiesId)
        {
            return m_techPropertiesSet.Contains(propertiesId);
        }

        uint EllaLio.PropertiesCalculater.IPropertiesProvider.GetPropertiesGroupMask()
        {         
            return m_techPropertiesMask;
        }

        bool EllaLio.PropertiesCalculater.IPropertiesProvider.GetPropertiesByIdAdd(int propertiesId, out float result, object ctx)
        {

            result = 0;
            bool ret = false;
            // The set check skips the list scan for ids this level lacks; only the first matching
            // list entry is used because of the break.
            if (m_techPropertiesSet.Contains(propertiesId))
            {               
                foreach (CommonPropertyInfo it in m_levelConf.PropertiesList)
                {
                    if (it.Id == propertiesId)
                    {
                        result += it.Value;
                        ret = true;
                        break;
                    }
                }
            }
           
            return ret;
        }

        bool EllaLio.PropertiesCalculater.IPropertiesProvider.GetPropertiesByIdMin(int propertiesId, out float result, object ctx)
        {
            // Starts at float.MaxValue so the first match is taken as is; a miss returns 0 and
            // false.
            result = float.MaxValue;
            bool ret = false;
            if (m_techPropertiesSet.Contains(propertiesId))
            {               
                foreach (CommonPropertyInfo it in m_levelConf.PropertiesList)
                {
                    if (it.Id == propertiesId)
                    {
                        result = Math.Min(result, it.Value);
                        ret = true;
                        break;
                    }
                }
            }

            result = ret ? result : 0;
            return ret;
        }

        bool EllaLio.PropertiesCalculater.IPropertiesProvider.GetPropertiesByIdMax(int propertiesId, out float result, object ctx)
        {
            // Starts at float.MinValue so the first match is taken as is; a miss returns 0 and
            // false.
            result = float.MinValue;
            bool ret = false;
            if (m_techPropertiesSet.Contains(propertiesId))
            {
                foreach (CommonPropertyInfo it in m_levelConf.PropertiesList)
                {
                    if (it.Id == propertiesId)
                    {
                        result = Math.Max(result, it.Value);
                        ret = true;
                        break;
                    }
                }
            }

            result = ret ? result : 0;
            return ret;
        }

        bool EllaLio.PropertiesCalculater.IPropertiesProvider.GetPropertiesByIdOneAddMulti(int propertiesId, out float result, object ctx)
        {
            // Gives 1 plus the value: 0.2 yields 1.2. A miss returns the neutral 1 and false, so a
            // caller's product is unchanged.
            result = 1.0f;
            bool ret = false;
            if (m_techPropertiesSet.Contains(propertiesId))
            {
                foreach (CommonPropertyInfo it in m_levelConf.PropertiesList)
                {
                    if (it.Id == propertiesId)
                    {
                        result *= (1.0f + it.Value);
                        ret = true;
                        break;
                    }
                }
            }

            result = ret ? result : 1.0f;
            return ret;
        }

        bool EllaLio.PropertiesCalculater.IPropertiesProvider.GetPropertiesByIdOneSubMulti(int propertiesId, out float result, object ctx)
        {
            // Gives 1 minus the value: 0.2 yields 0.8. A miss returns the neutral 1 and false.
            result = 1.0f;
            bool ret = false;
            if (m_techPropertiesSet.Contains(propertiesId))
            {               
                foreach (CommonPropertyInfo it in m_levelConf.PropertiesList)
                {
                    if (it.Id == propertiesId)
                    {
                        result *= (1.0f - it.Value);
                        ret = true;
                        break;
                    }
                }
            }
            result = ret ? result : 1.0f;
            return ret;
        }

        /// <summary>
        /// Listeners added here are called from UpdateLevel.
        /// </summary>
        void EllaLio.PropertiesCalculater.IPropertiesProvider.RegEventOnPropertiesGroupDirty(Action<int> action)
        {
            EventOnPropertiesGroupDirty += action;
        }

        void EllaLio.PropertiesCalculater.IPropertiesProvider.UnregEventOnPropertiesGroupDirty(Action<int> action)
        {
            EventOnPropertiesGroupDirty -= action;
        }
        #endregion
       
        /// <summary>
        /// Ids of every property in the current level's list; Reinitialize rebuilds it on each
        /// call.
        /// </summary>
        protected HashSet<int> m_techPropertiesSet = new HashSet<int>();
        /// <summary>
        /// One bit per property group found among the set's ids, used by HasPropertiesGroup and
        /// GetPropertiesGroupMask.
        /// </summary>
        protected uint m_techPropertiesMask;
        public event Action<int> EventOnPropertiesGroupDirty;
    }
}
