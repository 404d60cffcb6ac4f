/*
 * Stores space signal results per solar system in the data container, with one result per signal
 * type. Each update creates the solar system's record when it is missing and replaces that type's
 * result with the new expiry time and signal list. The client player context is cast lazily from
 * m_playerCtx.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    [Serializable]
    public class LogicBlockSpaceSignalClient : LogicBlockSpaceSignalBase
    {
        private ILBPlayerContextClient m_playerCtxClient;

        public void UpdateSpaceSignalResultInfo(int solarSystemId,SignalType signalType,
            DateTime expiredTime, List<SignalInfo> signalInfoList)
        {
            // The record is created and registered on first use, so later updates for the same
            // system reuse it.
            var info = m_dc.GetSolarSystemSpaceSignalInfo(solarSystemId);
            if (info == null)
            {
                info = new SolarSystemSpaceSignalInfo();
                info.m_solarSystemId = solarSystemId;
                m_dc.AddNewSolarSystemSpaceSignalInfo(solarSystemId,info);
            }

            // Removing any existing entry for this type first means each type holds only the
            // latest result. The caller's list is stored by reference, not copied.
            info.m_spaceSignalResultInfoMap.Remove(signalType);
            info.m_spaceSignalResultInfoMap.Add(signalType,new SpaceSignalResultInfo()
            {
                m_type = signalType,
                m_expiryTime = expiredTime,
                m_infoList = signalInfoList
            });
        }

        protected ILBPlayerContextClient PlayerCtxClient
        {
            get
            {
                // If the cast fails the field stays null, so the cast is tried again on each
                // access.
                if (m_playerCtxClient == null)
                {
                    m_playerCtxClient =
                        m_playerCtx as ILBPlayerContextClient;
                }
                return m_playerCtxClient;
            }
        }
    }
}
