/*
 * Handles the server's signal acks and notifications. Scan acks convert the protocol signal lists
 * and hand them to m_lbSignal, and space-signal scan results go to m_lbSpaceSignal. Each ack then
 * raises its event with the raw result code. A code of 0 is the only one that changes stored
 * signals; any other code still raises the event, so subscribers learn of failures too.
 * Space-signal removal edits the data container's result map directly and raises no event.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// Signals: delegate, manual and PVP scans, emergency signals, removed signals, the scan
    /// probes' use, the space signals a scanner finds in a solar system, and leaving the station
    /// for a space signal.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Subscribers receive the server's result code; only 0 means the delegate list was
        /// replaced.
        /// </summary>
        public event Action<int> EventOnDelegateSignalScanAck;

        public event Action<int> EventOnManualSignalScanAck;

        public event Action<int> EventOnPvpSignalScanAck;

        /// <summary>
        /// The solar system and the signal type whose scan result arrived.
        /// </summary>
        public event Action<int, SignalType> EventOnSpaceSignalScanNtf;

        public event Action<int> EventOnSpaceStationLeaveForSpaceSignalAck;

        /// <summary>
        /// ConvertAll returns a new list in the same order and of the same length as the protocol
        /// list.
        /// </summary>
        private static List<SignalInfo> Convert2SignalInfoList(List<ProSignalInfo> proSignals)
        {
            return proSignals.ConvertAll<SignalInfo>(CommonLogicUtil.Convert2SignalInfo);
        }

        public void OnSignalDelegateScanAck(SignalDelegateScanAck ack)
        {
            Debug.Log(string.Format("OnSignalDelegateScanAck Result:{0} count:{1}", ack.Result, ack.SignalList.Count));
            // A failed scan leaves the current delegate signals as they were.
            if (ack.Result == 0)
            {
                m_lbSignal.OnDelegateSignalUpdate(Convert2SignalInfoList(ack.SignalList));
            }
            EventOnDelegateSignalScanAck?.Invoke(ack.Result);
        }

        public void OnSignalManualScanAck(SignalManualScanAck ack)
        {
            Debug.Log(string.Format("OnSignalManualScanAck Result:{0} count:{1}", ack.Result, ack.SignalList.Count));
            if (ack.Result == 0)
            {
                m_lbSignal.OnManualSignalUpdate(Convert2SignalInfoList(ack.SignalList));
            }
            EventOnManualSignalScanAck?.Invoke(ack.Result);
        }

        public void OnSignalPvpScanAck(SignalPVPScanAck ack)
        {
            Debug.Log(string.Format("OnSignalPvpScanAck Result:{0} count:{1}", ack.Result, ack.PvpSignalList.Count));
            if (ack.Result == 0)
            {
                // PVP signals have their own info type and converter, and they go to a separate
                // list.
                List<PVPSignalInfo> pvpSignals = ack.PvpSignalList.ConvertAll<PVPSignalInfo>(CommonLogicUtil.Convert2PVPSignalInfo);
                m_lbSignal.UpdatePVPSignalList(pvpSignals);
            }
            EventOnPvpSignalScanAck?.Invoke(ack.Result);
        }

        public void OnEmergencySignalAddNtf(EmergencySignalAddNtf ntf)
        {
            // A notification without a signal is logged as an error and dropped, with nothing
            // added and no event.
            if (ntf.Signal == null)
            {
                Debug.LogError("OnEmergencySignalAddNtf without a signal");
                return;
            }
            m_lbSignal.OnEmergencySignalAdd(CommonLogicUtil.Convert2SignalInfo(ntf.Signal));
        }

        public void OnSignalRemoveNtf(SignalRemoveNtf ntf)
        {
            Debug.Log(string.Format("OnSignalRemoveNtf SignalInstanceId:{0}", ntf.SignalInstanceId));
            m_lbSignal.RemoveSignalByInstanceId(ntf.SignalInstanceId);
        }

        /// <summary>
        /// A probe was used: it cools down from the time the server gives.
        /// </summary>
        public void OnScanProbeUpdateNtf(ScanProbeUpdateNtf ntf)
        {
            // new DateTime(long) reads UseTime as ticks of 100 ns since 0001-01-01, not Unix
            // seconds, so 10,000,000 ticks is one second.
            m_lbSignal.OnScanProbeUsed((ScanProbeType)ntf.ProbeType, new DateTime(ntf.UseTime));
        }

        public void OnSpaceSignalScanNtf(SpaceSignalScanNtf ntf)
        {
            SignalType signalType = (SignalType)ntf.SignalType;
            Debug.Log(string.Format("OnSpaceSignalScanNtf SolarSystemId:{0} SignalType:{1}", ntf.SolarSystemId, signalType));
            // ExpiredTime is read as ticks too; the result is stored under this solar system and
            // signal type.
            m_lbSpaceSignal.UpdateSpaceSignalResultInfo(ntf.SolarSystemId, signalType, new DateTime(ntf.ExpiredTime), Convert2SignalInfoList(ntf.SignalList));
            EventOnSpaceSignalScanNtf?.Invoke(ntf.SolarSystemId, signalType);
        }

        /// <summary>
        /// The signal leaves the scan result of its solar system and type.
        /// </summary>
        public void OnSpaceSignalRemoveNtf(SpaceSignalRemoveNtf ntf)
        {
            // An unknown solar system or a type with no stored result makes this a no-op.
            SolarSystemSpaceSignalInfo solarSystemInfo = GetSpaceSignalDC().GetSolarSystemSpaceSignalInfo(ntf.SolarSystemId);
            if (solarSystemInfo == null)
            {
                return;
            }
            SpaceSignalResultInfo resultInfo;
            if (solarSystemInfo.m_spaceSignalResultInfoMap.TryGetValue((SignalType)ntf.SignalType, out resultInfo))
            {
                // Removes every entry with this instance id, so duplicates go as well; if nothing
                // matches, the list is unchanged.
                resultInfo.m_infoList.RemoveAll(signal => signal.m_instanceId == ntf.SignalInstanceId);
            }
        }

        public void OnSpaceStationLeaveForSpaceSignalAck(SpaceStationLeaveForSpaceSignalAck ack)
        {
            Debug.Log(string.Format("OnSpaceStationLeaveForSpaceSignalAck Result:{0} SignalInstanceId:{1}", ack.Result, ack.SignalInstanceId));
            // A failure is only logged here, and the event below still passes the code on.
            if (ack.Result != 0)
            {
                Debug.LogError(string.Format("OnSpaceStationLeaveForSpaceSignalAck error : Result == {0}", ack.Result));
            }
            EventOnSpaceStationLeaveForSpaceSignalAck?.Invoke(ack.Result);
        }
    }
}
