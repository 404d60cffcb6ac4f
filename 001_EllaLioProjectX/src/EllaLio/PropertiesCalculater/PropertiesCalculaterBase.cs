/*
 * Defines the calculator's public surface and implements the provider interface explicitly,
 * forwarding each interface call to a protected abstract Impl method, so a derived calculator can
 * be added as a provider of another calculator. It also owns the dirty event. Subscribers are
 * attached through the interface's registration method, which derived classes implement.
 * OnPropertiesGroupDirty raises the event with the group number it is given.
 */
namespace EllaLio.PropertiesCalculater
{
    using System;

    [Serializable]
    public abstract class PropertiesCalculaterBase : IPropertiesProvider
    {
        protected PropertiesCalculaterBase()
        {
        }

        /// <summary>
        /// Raised with the starting group whenever the calculator is dirtied; a calculator that
        /// adds this one as a provider subscribes here.
        /// </summary>
        public event Action<int> EventOnPropertiesGroupDirty;

        public abstract float CalcPropertiesById(int propertiesId, object ctx);

        /// <summary>
        /// Computes a property with no calculation context.
        /// </summary>
        public float CalcPropertiesById(int propertiesId)
        {
            return this.CalcPropertiesById(propertiesId, null);
        }
        public abstract void AddProvider(IPropertiesProvider provider);
        public abstract void ClearAll();

        /// <summary>
        /// Explicit implementations keep these members off the class's public surface, so callers
        /// reach them only through an IPropertiesProvider reference.
        /// </summary>
        bool IPropertiesProvider.GetPropertiesByIdAdd(int propertiesId, out float result, object ctx)
        {
            return this.GetPropertiesByIdAddImpl(propertiesId, out result, ctx);
        }

        bool IPropertiesProvider.GetPropertiesByIdMax(int propertiesId, out float result, object ctx)
        {
            return this.GetPropertiesByIdMaxImpl(propertiesId, out result, ctx);
        }

        bool IPropertiesProvider.GetPropertiesByIdMin(int propertiesId, out float result, object ctx)
        {
            return this.GetPropertiesByIdMinImpl(propertiesId, out result, ctx);
        }

        bool IPropertiesProvider.GetPropertiesByIdOneAddMulti(int propertiesId, out float result, object ctx)
        {
            return this.GetPropertiesByIdOneAddMultiImpl(propertiesId, out result, ctx);
        }

        bool IPropertiesProvider.GetPropertiesByIdOneSubMulti(int propertiesId, out float result, object ctx)
        {
            return this.GetPropertiesByIdOneSubMultiImpl(propertiesId, out result, ctx);
        }

        uint IPropertiesProvider.GetPropertiesGroupMask()
        {
            return this.GetPropertiesGroupMaskImpl();
        }

        bool IPropertiesProvider.HasPropertiesGroup(int cacheGroup)
        {
            return this.HasPropertiesGroupImpl(cacheGroup);
        }

        bool IPropertiesProvider.HasProperty(int propertiesId)
        {
            return this.HasPropertyImpl(propertiesId);
        }

        /// <summary>
        /// Registration goes through the derived Impl, which decides how the handler is attached to
        /// EventOnPropertiesGroupDirty.
        /// </summary>
        void IPropertiesProvider.RegEventOnPropertiesGroupDirty(Action<int> action)
        {
            this.RegEventOnPropertiesGroupDirtyImpl(action);
        }

        void IPropertiesProvider.UnregEventOnPropertiesGroupDirty(Action<int> action)
        {
            this.UnregEventOnPropertiesGroupDirtyImpl(action);
        }

        public abstract void RemoveProvider(IPropertiesProvider provider);
        protected abstract bool GetPropertiesByIdAddImpl(int propertiesId, out float result, object ctx);
        protected abstract bool GetPropertiesByIdMaxImpl(int propertiesId, out float result, object ctx);
        protected abstract bool GetPropertiesByIdMinImpl(int propertiesId, out float result, object ctx);
        protected abstract bool GetPropertiesByIdOneAddMultiImpl(int propertiesId, out float result, object ctx);
        protected abstract bool GetPropertiesByIdOneSubMultiImpl(int propertiesId, out float result, object ctx);
        protected abstract uint GetPropertiesGroupMaskImpl();
        protected abstract bool HasPropertiesGroupImpl(int cacheGroup);
        protected abstract bool HasPropertyImpl(int propertiesId);

        /// <summary>
        /// Virtual, so a derived class can add work before or after notifying subscribers.
        /// </summary>
        protected virtual void OnPropertiesGroupDirty(int group)
        {
            // The check is needed because an event with no subscribers holds no delegate, and
            // invoking it would throw.
            if (this.EventOnPropertiesGroupDirty != null)
            {
                this.EventOnPropertiesGroupDirty(group);
            }
        }

        protected abstract void RegEventOnPropertiesGroupDirtyImpl(Action<int> action);
        /// <summary>
        /// With the default 0, the derived calculator marks every group dirty.
        /// </summary>
        public abstract void SetDirty(int group = 0);
        public abstract void SetDirtyByGroupMask(uint groupMask);
        protected abstract void UnregEventOnPropertiesGroupDirtyImpl(Action<int> action);
    }
}
