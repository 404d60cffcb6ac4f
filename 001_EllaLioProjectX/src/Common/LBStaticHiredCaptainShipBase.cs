using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A hired captain's ship while it waits in the station: a static ship with a hold of its
    /// own, which takes its items from the player's store. It has no hangar slot and is never
    /// packed.
    /// </summary>
    public abstract class LBStaticHiredCaptainShipBase : LBStaticShipBase
    {
        protected ILBPlayerContext m_playerCtx;
        protected LogicBlockShipCompItemStoreBase m_lbCompItemStore;

        protected LBStaticHiredCaptainShipBase(IStaticHiredCaptainShipDataContainer dc, ILBShipCaptain captain, ILBPlayerContext playerCtx)
            : base(dc, -1, captain)
        {
            m_playerCtx = playerCtx;
        }

        public override LogicBlockShipCompItemStoreBase GetLBShipItemStore()
        {
            return m_lbCompItemStore;
        }

        /// <summary>
        /// A hired captain's ship is never packed, so it has no unpack time.
        /// </summary>
        public override DateTime GetUnpackTime()
        {
            return DateTime.MinValue;
        }

        /// <summary>
        /// A ship in the station keeps no distance to targets.
        /// </summary>
        public override float GetDefaultAroundRadius(ILBSpaceTarget target)
        {
            return 0f;
        }

        public override ILBBuffFactory GetBufFactory()
        {
            return m_playerCtx.GetBufFactory();
        }
    }
}
