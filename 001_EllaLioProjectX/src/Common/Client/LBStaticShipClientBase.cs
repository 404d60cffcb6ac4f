/*
 * Shared base for client static ships: it forwards construction to LBStaticShipBase and supplies
 * client-side defaults for buff factory, around radius and resource component.
 */
using EllaLio.ZendaNex.Runtime;
using UnityEngine;
using EllaLio.PropertiesCalculater;

namespace EllaLio.ProjectX.Common.Client
{
    public abstract class LBStaticShipClientBase : LBStaticShipBase
    {
        protected LBStaticShipClientBase(IShipDataContainer shipDC,int hangarIndex,  ILBShipCaptain captain)
            : base(shipDC, hangarIndex, captain)
        {
        }

        public override float GetDefaultAroundRadius(ILBSpaceTarget target)
        {
            // Returns 0 for every target.
            return 0;
        }

        public override ILBBuffFactory GetBufFactory()
        {
            return LBBuffFactoryClient.Instance;
        }

        public virtual LogicBlockShipCompStaticResource GetLBResouce()
        {
            // Returns null unless a derived class overrides it; the flag and player ship clients
            // both return their resource component.
            return null;
        }
    }
}
