/*
 * Gives client code one entry point for per-player custom data. Branch-story flags, generic long
 * and bool key values, and read marks for building-lost reports, sovereign-lost reports and
 * destroyed guild flagships are all forwarded to a container fetched from the player context.
 * Action-plan and guild-trade values live only in this object's two dictionaries. Initialize
 * stores the context and initializes the container, so it must run before any call that goes
 * through DC.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockClientCustomData
    {
        /// <summary>
        /// Set once by Initialize and read by DC on every access.
        /// </summary>
        private ILBClientCustomDataDCProvider m_playerCtx;
        private Dictionary<string, long> m_actionPlanDataDict = new Dictionary<string, long>();
        private Dictionary<string, long> m_guildTradeDict = new Dictionary<string, long>();

        public bool Initialize(ILBClientCustomDataDCProvider lbPlayerCtx)
        {
            m_playerCtx = lbPlayerCtx;
            DC.Init();
            return true;
        }



        /// <summary>
        /// Reads through the bool overload of TryGetCustomData and ignores its success flag, so for
        /// an absent key the result is whatever that lookup writes to its out value.
        /// </summary>
        public bool GetBranchStoryData(string key)
        {
            bool value = false;
            TryGetCustomData(key, out value);
            return value;
        }

        /// <summary>
        /// Writes through the bool overload, so GetBranchStoryData with the same key reads the
        /// value back.
        /// </summary>
        public void SetBranchStroyData(string key, bool value)
        {
            AddOrUpdateCustomData(key, value);
        }

        public bool IsBuildingLostReportRead(UInt64 reportId)
        {
            return DC.IsBuildingLostReportRead(reportId);
        }
        public bool IsSovereignLostReportRead(UInt64 reportId)
        {
            return DC.IsSovereignLostReportRead(reportId);
        }

        public void AddHaveReadBuildingLostReport(UInt64 reportId)
        {
            DC.AddHaveReadBuildingLostReport(reportId);
        }
        public void AddHaveReadSovereignLostReport(UInt64 reportId)
        {
            DC.AddHaveReadSovereignLostReport(reportId);
        }
        public bool IsDestoryedGuildFlagShipRead(UInt64 shipInstanceId)
        {
            return DC.IsDestoryedGuildFlagShipRead(shipInstanceId);
        }



        public void AddHaveReadDestoryedGuildFlagShip(UInt64 shipInstanceId)
        {
            DC.AddHaveReadDestoryedGuildFlagShip(shipInstanceId);
        }
        public void RemoveHaveReadDestoryedGuildFlagShip(UInt64 shipInstanceId)
        {
            DC.RemoveHaveReadDestoryedGuildFlagShip(shipInstanceId);
        }

        /// <summary>
        /// Clears the read marks of both lost-report kinds and of destroyed guild flagships in one
        /// call.
        /// </summary>
        public void ClearHaveReadLostReport()
        {
            DC.ClearHaveReadLostReport();
            DC.ClearHaveDestoryedGuildFlagShip();
        }


        /// <summary>
        /// Indexer assignment overwrites an existing key instead of throwing, so repeated sets keep
        /// the last value.
        /// </summary>
        public void SetActionPlanData(string key, long data)
        {
            m_actionPlanDataDict[key] = data;
        }

        /// <summary>
        /// On a missing key this returns false and data is 0.
        /// </summary>
        public bool TryGetActionPlanData(string key, out long data)
        {
            return m_actionPlanDataDict.TryGetValue(key, out data);
        }

        public void SetOrUpdateTradeData(string key, long data)
        {
            if(m_guildTradeDict.ContainsKey(key))
            {
                m_guildTradeDict[key] = data;
            }
            else
            {
                m_guildTradeDict.Add(key, data);
            }
        }

        /// <summary>
        /// A missing key is ignored, so a second clear of the same key does nothing.
        /// </summary>
        public void ClearTradeData(string key)
        {
            if (m_guildTradeDict.ContainsKey(key))
            {
                m_guildTradeDict.Remove(key);
            }
        }

        public bool TryGetTradeData(string key, out long data)
        {
            return m_guildTradeDict.TryGetValue(key, out data);
        }



        public void AddOrUpdateCustomData(string dataStrKey, Int64 dataValue)
        {
            DC.AddOrUpdateCustomData(dataStrKey, dataValue);
        }
        public void AddOrUpdateCustomData(string dataStrKey, bool dataValue)
        {
            DC.AddOrUpdateCustomData(dataStrKey, dataValue);
        }

        public bool TryGetCustomData(string dataStrKey, out Int64 dataValue)
        {
            return DC.TryGetCustomData(dataStrKey, out dataValue);
        }

        public bool TryGetCustomData(string dataStrKey, out bool dataValue)
        {
            return DC.TryGetCustomData(dataStrKey, out dataValue);
        }


        /// <summary>
        /// Not cached: each access asks the player context again, so every forwarded call uses
        /// whichever container the context returns at that moment.
        /// </summary>
        private IClientCustomDataContainer DC
        {
            get
            {
                return m_playerCtx.GetClientCustomDataDC();
            }
        }


    }
}
