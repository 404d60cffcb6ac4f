/*
 * A LBBufDotBase buff carrying an IsPercentDOT flag, set only by the constructor through a private
 * setter. Its OnPeriod override is empty, so ticks take no action in this class.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBBufDOTShieldClient : LBBufDotBase
    {
        private bool m_isPercentDOT;
        public bool IsPercentDOT
        {
            get { return m_isPercentDOT; }
            private set { m_isPercentDOT = value; }
        }

        public LBBufDOTShieldClient(ConfigDataBufInfo confInfo, uint instanceId, bool isPercentDOT)
            : base(confInfo, instanceId)
        {
            IsPercentDOT = isPercentDOT;
        }

        protected override void OnPeriod(uint tickTime)
        {
        }
    }
}
