/*
 * A LBBufDotBase buff that stores an IsPercentDOT flag, fixed at construction by its private
 * setter. Its OnPeriod override has an empty body, so period ticks take no action in this class.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBBufDOTArmorClient : LBBufDotBase
    {
        private bool m_isPercentDOT;
        public bool IsPercentDOT
        {
            get { return m_isPercentDOT; }
            private set { m_isPercentDOT = value; }
        }

        public LBBufDOTArmorClient(ConfigDataBufInfo confInfo, uint instanceId, bool isPercentDOT)
            : base(confInfo, instanceId)
        {
            IsPercentDOT = isPercentDOT;
        }
        
        protected override void OnPeriod(uint tickTime)
        {
        }
    }
}
