/*
 * A LBBufDotBase buff that keeps an IsPercentDOT flag, set once in the constructor because the
 * setter is private. Its OnPeriod override has an empty body, so ticks take no action here.
 */
using EllaLio.ConfigData;
namespace EllaLio.ProjectX.Common.Client
{
    public class LBBufDOTShieldAndArmorClient : LBBufDotBase
    {
        private bool m_isPercentDOT;
        public bool IsPercentDOT
        {
            get { return m_isPercentDOT; }
            private set { m_isPercentDOT = value; }
        }

        public LBBufDOTShieldAndArmorClient(ConfigDataBufInfo confInfo, uint instanceId, bool isPercentDOT)
            : base(confInfo, instanceId)
        {
            IsPercentDOT = isPercentDOT;
        }

        protected override void OnPeriod(uint tickTime)
        {
        }
    }
}
