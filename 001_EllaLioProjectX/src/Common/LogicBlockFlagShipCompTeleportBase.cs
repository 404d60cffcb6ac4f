/*
 * Checks whether a flagship may teleport to another solar system. Both check methods reject the
 * current system, then a ship whose buffs carry the teleport-disable gameplay flag, then a target
 * farther than the ship's teleport radius, and they report the failing rule through an error code.
 * Initialize must run first, because every check reads the owner ship it stores.
 */
using EllaLio.ConfigData;
using Dest.Math;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockFlagShipCompTeleportBase
    {
        public LogicBlockFlagShipCompTeleportBase()
        {
        }

        /// <summary>
        /// Stores the owner and casts its data container to the flagship interface; the as-cast
        /// gives null instead of throwing when the container is another type.
        /// </summary>
        public virtual bool Initialize(ILBInSpaceFlagShip ownerShip)
        {
            m_ownerShip = ownerShip;
            m_shipDC = m_ownerShip.GetShipDataContainer() as IFlagShipDataContainer;
            return true;
        }

        public virtual bool PostInitialize()
        {
            return true;
        }

        public virtual void Tick()
        {
        }

        public virtual bool CheckForFlagShipTeleportRandomly(int destSolarSystemId, out int errCode)
        {
            // The rules are tested in order, so a target equal to the current system returns -3036
            // before the buff and distance tests run.
            if (destSolarSystemId == m_ownerShip.GetSpaceCtx().GetCurrentSolarSystemId())
            {
                errCode = -3036;
                return false;
            }

            if (m_ownerShip.GetLBBufContainer().TestGamePlayFlag(BufGamePlayFlag.BufGamePlayFlag_FlagShipTeleportDisable))
            {
                errCode = -3035;
                return false;
            }

            var currSSInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(m_ownerShip.GetSpaceCtx().GetCurrentSolarSystemId());
            var destSSInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(destSolarSystemId);

            // Distance is taken on the X–Z plane only. Systems at (0,0) and (3,4) are 5 apart:
            // this fails with -3034 if the radius is 4 and passes if it is exactly 5, because only
            // a strictly greater distance is rejected.
            double dist = Vector2D.Distance(new Vector2D(currSSInfo.GLocationX, currSSInfo.GLocationZ), new Vector2D(destSSInfo.GLocationX, destSSInfo.GLocationZ));
            if (dist > CalcFlagShipTeleportDistanceMax())
            {
                errCode = -3034;
                return false;
            }

            errCode = 0;
            return true;
        }

        /// <summary>
        /// Performs the same three checks, in the same order and with the same codes, as the random
        /// variant above.
        /// </summary>
        public virtual bool CheckForFlagShipTeleportAccurately(int destSolarSystemId, out int errCode)
        {
            if (destSolarSystemId == m_ownerShip.GetSpaceCtx().GetCurrentSolarSystemId())
            {
                errCode = -3036;
                return false;
            }

            if (m_ownerShip.GetLBBufContainer().TestGamePlayFlag(BufGamePlayFlag.BufGamePlayFlag_FlagShipTeleportDisable))
            {
                errCode = -3035;
                return false;
            }

            var currSSInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(m_ownerShip.GetSpaceCtx().GetCurrentSolarSystemId());
            var destSSInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(destSolarSystemId);

            double dist = Vector2D.Distance(new Vector2D(currSSInfo.GLocationX, currSSInfo.GLocationZ), new Vector2D(destSSInfo.GLocationX, destSSInfo.GLocationZ));
            if (dist > CalcFlagShipTeleportDistanceMax())
            {
                errCode = -3034;
                return false;
            }

            errCode = 0;
            return true;
        }

        public float CalcFlagShipTeleportDistanceMax()
        {
            // Computed on every call rather than cached, so each check uses the property's value
            // at that moment.
            return m_ownerShip.CalcPropertiesById(PropertiesId.PropertiesId_FlagShipTeleportRadius_Final);
        }

        protected ILBInSpaceFlagShip m_ownerShip;
        protected IFlagShipDataContainer m_shipDC;

    }
}
