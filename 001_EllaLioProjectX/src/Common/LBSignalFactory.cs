using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Makes the logic block for a signal info by its type. Types with no block of their own
    /// give null.
    /// </summary>
    public static class LBSignalFactory
    {
        public static LBSignalBase CreateLBSignal(SignalInfo info)
        {
            if (info == null)
            {
                return null;
            }
            switch (info.m_type)
            {
                case SignalType.SignalType_DelegateFight:
                    return new LBSignalDelegateFight(info);
                case SignalType.SignalType_DelegateMineral:
                    return new LBSignalDelegateMineral(info);
                case SignalType.SignalType_DelegateTransport:
                    return new LBSignalDelegateTransport(info);
                case SignalType.SignalType_ManualQuest:
                    return new LBSignalManualQuest(info);
                default:
                    return null;
            }
        }
    }
}
