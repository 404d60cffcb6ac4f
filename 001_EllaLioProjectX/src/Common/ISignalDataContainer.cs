/*
 * Holds five signal groups. Delegate, manual and PVP signals each offer a list, lookup by 64-bit
 * instance id, add, remove and remove-all. Emergency signals have no remove-all, but pair their
 * list with a request queue through EnqueueEmergencySignalReq and DequeueEmergencySignalReq. Scan
 * probe info is updated per probe type with a current count and a cooldown start time.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface ISignalDataContainer
    {
        List<SignalInfo> GetDelegateSignalInfoList();
        SignalInfo GetDelegateSignalByInstanceId(ulong insId);
        void AddDelegateSignal(SignalInfo signalInfo);
        void RemoveDelegateSignal(ulong insId);
        void RemoveAllDelegateSignal();

        List<SignalInfo> GetManualSignalInfoList();
        SignalInfo GetManualSignalByInstanceId(ulong insId);
        void AddManualSignal(SignalInfo signalInfo);
        void RemoveManualSignal(ulong insId);
        void RemoveAllManualSignal();

        List<PVPSignalInfo> GetPVPSignalInfoList();
        PVPSignalInfo GetPVPSignalByInstanceId(ulong insId);
        void AddPVPSignal(PVPSignalInfo pvpSignal);
        void RemovePVPSignal(ulong insId);
        void RemoveAllPVPSignal();

        List<SignalInfo> GetEmergencySignalInfoList();
        SignalInfo GetEmergencySignalByInstanceId(ulong insId);
        void AddEmergencySignal(SignalInfo signalInfo);
        void RemoveEmergencySignal(ulong insId);
        /// <summary>
        /// The request queue is separate from the emergency signal list above: enqueuing and
        /// dequeuing work on EmergencySignalReqQueueItem, not on SignalInfo.
        /// </summary>
        void EnqueueEmergencySignalReq(EmergencySignalReqQueueItem item);
        EmergencySignalReqQueueItem DequeueEmergencySignalReq();

        List<ScanProbeInfo> GetScanProbeInfoList();
        void UpdateScanProbeInfo(ScanProbeType probeType, int currCount, System.DateTime cdStartTime);
    }
}
