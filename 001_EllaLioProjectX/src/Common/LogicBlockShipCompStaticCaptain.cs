/*
 * Keeps a ship's captain and acts as a properties provider for it by forwarding each
 * IPropertiesProvider member, including dirty-group event registration, to that captain unchanged.
 * Initialize must run before any provider call, since m_captain is set only there; Initialize and
 * PostInitialize both always return true.
 */
namespace EllaLio.ProjectX.Common
{
    using EllaLio.PropertiesCalculater;
    using System;

    [Serializable]
    public class LogicBlockShipCompStaticCaptain : IPropertiesProvider
    {
        private ILBStaticShip m_ownerShip;
        private ILBShipCaptain m_captain;

        public bool Initialize(ILBStaticShip ownerShip, ILBShipCaptain captain)
        {
            this.m_ownerShip = ownerShip;
            this.m_captain = captain;
            return true;
        }

        public bool PostInitialize()
        {
            return true;
        }

        public ILBShipCaptain GetCaptain() => 
            this.m_captain;

        /// <summary>
        /// Explicit interface members are reachable only through an IPropertiesProvider reference,
        /// so the calculator sees the captain's properties through this object.
        /// </summary>
        bool IPropertiesProvider.HasPropertiesGroup(int cacheGroup) => 
            this.m_captain.HasPropertiesGroup(cacheGroup);

        bool IPropertiesProvider.HasProperty(int propertiesId) => 
            this.m_captain.HasProperty(propertiesId);

        uint IPropertiesProvider.GetPropertiesGroupMask() => 
            this.m_captain.GetPropertiesGroupMask();

        /// <summary>
        /// Both the success flag and the out result come straight from the captain.
        /// </summary>
        bool IPropertiesProvider.GetPropertiesByIdAdd(int propertiesId, out float result, object ctx) => 
            this.m_captain.GetPropertiesByIdAdd(propertiesId, out result, ctx);

        bool IPropertiesProvider.GetPropertiesByIdMin(int propertiesId, out float result, object ctx) => 
            this.m_captain.GetPropertiesByIdMin(propertiesId, out result, ctx);

        bool IPropertiesProvider.GetPropertiesByIdMax(int propertiesId, out float result, object ctx) => 
            this.m_captain.GetPropertiesByIdMax(propertiesId, out result, ctx);

        bool IPropertiesProvider.GetPropertiesByIdOneAddMulti(int propertiesId, out float result, object ctx) => 
            this.m_captain.GetPropertiesByIdOneAddMulti(propertiesId, out result, ctx);

        bool IPropertiesProvider.GetPropertiesByIdOneSubMulti(int propertiesId, out float result, object ctx) => 
            this.m_captain.GetPropertiesByIdOneSubMulti(propertiesId, out result, ctx);

        void IPropertiesProvider.RegEventOnPropertiesGroupDirty(Action<int> action)
        {
            // The handler is registered on the captain itself, so dirty notifications originate
            // there.
            this.m_captain.RegEventOnPropertiesGroupDirty(action);
        }

        void IPropertiesProvider.UnregEventOnPropertiesGroupDirty(Action<int> action)
        {
            this.m_captain.UnregEventOnPropertiesGroupDirty(action);
        }
    }
}
