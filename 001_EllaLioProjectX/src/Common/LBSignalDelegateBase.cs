using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A signal the player hands to hired captains as a delegated mission. The signal's first
    /// value is the experience the mission gives; the values after it belong to the mission
    /// kind (fight, mineral or transport).
    /// </summary>
    public abstract class LBSignalDelegateBase : LBSignalBase
    {
        protected LBSignalDelegateBase(SignalInfo info)
            : base(info)
        {
        }

        public int GetExp()
        {
            return GetParam(0);
        }

        /// <summary>
        /// Ship types the captains' ships must be of, from the signal config.
        /// </summary>
        public List<ShipType> GetValidShipTypeList()
        {
            return m_confInfo != null ? m_confInfo.ShipTypeLimit : null;
        }

        /// <summary>
        /// The ship types a delegate signal of the given config id accepts; null for an unknown id.
        /// </summary>
        public static List<ShipType> GetValidShipTypeList(int signalConfId)
        {
            ConfigDataSignalInfo confInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSignalInfo(signalConfId);
            return confInfo != null ? confInfo.ShipTypeLimit : null;
        }
    }
}
