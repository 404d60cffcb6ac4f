using System;

namespace EllaLio.ProjectX.Common
{
    public partial class LBRechargeGiftPackage
    {
        /// <summary>
        /// Wraps the server's package info with its config row. The package is on the shelf from
        /// the start and leaves it at its expiry time; a package without an expiry time stays on
        /// the shelf.
        /// </summary>
        public LBRechargeGiftPackage(RechargeGiftPackageInfo readonlyInfo)
        {
            m_readonlyInfo = readonlyInfo;
            m_confInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGiftPackageInfo(readonlyInfo.m_id);
            m_onShelfTime = DateTime.MinValue;
            m_offShelfTime = readonlyInfo.m_expireTime == default(DateTime) ? DateTime.MaxValue : readonlyInfo.m_expireTime;
        }
    }
}
