/*
 * Wraps a properties calculator for a logic block. A derived class fills the provider list,
 * Initialize registers each provider with the calculator, and callers then query values by
 * property id, mark cache groups dirty and subscribe to dirty notifications. The calculator, and
 * the provider used for group checks, are created lazily on first access.
 * GetReplacementPropertyIdByNoCacheOrFrameCacheGroup swaps a final damage or shield resist id for
 * its no-cache or frame-cache variant when the calculator has the matching group.
 */
using EllaLio.ConfigData;
using EllaLio.PropertiesCalculater;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LogicBlockCompPropertiesCalc
    {
        /// <summary>
        /// Filled by CollectProviderList during Initialize. The constructor only creates it empty,
        /// so Initialize can iterate it even when no provider is collected.
        /// </summary>
        protected List<IPropertiesProvider> m_providerList;
        protected PropertiesCalculaterBase m_propertiesCalc;
        /// <summary>
        /// Used only for group checks. When it is still null on first read, it falls back to the
        /// calculator itself.
        /// </summary>
        protected IPropertiesProvider m_propertiesCalcProvider;

        public LogicBlockCompPropertiesCalc()
        {
            m_providerList = new List<IPropertiesProvider>();
        }

        /// <summary>
        /// Collection must come before registration, since providers appended to the list
        /// afterwards are never added to the calculator. Calling this again adds every listed
        /// provider to the calculator again. Always returns true.
        /// </summary>
        protected bool Initialize()
        {
            CollectProviderList();
            foreach (IPropertiesProvider pp in m_providerList) {
                PropertiesCalc.AddProvider(pp);
            }
            return true;
        }

        public virtual bool PostInitialize()
        {
            return true;
        }

        /// <summary>
        /// Passes a null context to the calculator; use the overload below when the value depends
        /// on a context.
        /// </summary>
        public float CalcPropertiesById(PropertiesId propertiesId)
        {
            return PropertiesCalc.CalcPropertiesById((int)propertiesId, null);
        }

        public float CalcPropertiesById(PropertiesId propertiesId, object ctx)
        {
            return PropertiesCalc.CalcPropertiesById((int)propertiesId, ctx);
        }

        /// <summary>
        /// Marks a cache group stale so its properties are computed again; group 0 marks them all.
        /// </summary>
        public void SetDirty(int group)
        {
            PropertiesCalc.SetDirty(group);
        }

        /// <summary>
        /// Handlers receive the int group id that went dirty. As with any C# event, removing a
        /// handler needs an equal delegate, or it stays subscribed.
        /// </summary>
        public void RegistEventOnPropertiesGroupDirty(Action<int> onPropertiesGroupDirty)
        {
            PropertiesCalc.EventOnPropertiesGroupDirty += onPropertiesGroupDirty;
        }

        public void UnregistEventOnPropertiesGroupDirty(Action<int> onPropertiesGroupDirty)
        {
            PropertiesCalc.EventOnPropertiesGroupDirty -= onPropertiesGroupDirty;
        }

        public PropertiesCalculaterBase GetPropertiesCalculater()
        {
            return PropertiesCalc;
        }

        public void SetDirtyByGroupMask(uint groupMask)
        {
            PropertiesCalc.SetDirtyByGroupMask(groupMask);
        }

        /// <summary>
        /// For the seven weapon damage ids, the no-cache variant wins when both groups exist, and
        /// the frame-cache variant is used only when the no-cache group is absent. For example,
        /// PropertiesId_LaserDamage_Final becomes PropertiesId_LaserDamage_FinalFrameCache when
        /// only the frame-cache group is present, and stays unchanged when neither group is
        /// present.
        /// </summary>
        public PropertiesId GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(PropertiesId propertyId)
        {
            switch (propertyId)
            {
                case PropertiesId.PropertiesId_CannonDamage_Final:
                    if (HasPropertiesGroupOnPropertiesCalc(PropertyGroup.PropertyGroup_FinalNoCache))
                    {
                        return PropertiesId.PropertiesId_CannonDamage_FinalNoCache;
                    }
                    else if (HasPropertiesGroupOnPropertiesCalc(PropertyGroup.PropertyGroup_FinalFrameCache))
                    {
                        return PropertiesId.PropertiesId_CannonDamage_FinalFrameCache;
                    }

                    break;
                case PropertiesId.PropertiesId_RailgunDamage_Final:
                    if (HasPropertiesGroupOnPropertiesCalc(PropertyGroup.PropertyGroup_FinalNoCache))
                    {
                        return PropertiesId.PropertiesId_RailgunDamage_FinalNoCache;
                    }
                    else if (HasPropertiesGroupOnPropertiesCalc(PropertyGroup.PropertyGroup_FinalFrameCache))
                    {
                        return PropertiesId.PropertiesId_RailgunDamage_FinalFrameCache;
                    }

                    break;
                case PropertiesId.PropertiesId_PlasmaDamage_Final:
                    if (HasPropertiesGroupOnPropertiesCalc(PropertyGroup.PropertyGroup_FinalNoCache))
                    {
                        return PropertiesId.PropertiesId_PlasmaDamage_FinalNoCache;
                    }
                    else if (HasPropertiesGroupOnPropertiesCalc(PropertyGroup.PropertyGroup_FinalFrameCache))
                    {
                        return PropertiesId.PropertiesId_PlasmaDamage_FinalFrameCache;
                    }

                    break;
                case PropertiesId.PropertiesId_MissileDamage_Final:
                    if (HasPropertiesGroupOnPropertiesCalc(PropertyGroup.PropertyGroup_FinalNoCache))
                    {
                        return PropertiesId.PropertiesId_MissileDamage_FinalNoCache;
                    }
                    else if (HasPropertiesGroupOnPropertiesCalc(PropertyGroup.PropertyGroup_FinalFrameCache))
                    {
                        return PropertiesId.PropertiesId_MissileDamage_FinalFrameCache;
                    }

                    break;
                case PropertiesId.PropertiesId_LaserDamage_Final:
                    if (HasPropertiesGroupOnPropertiesCalc(PropertyGroup.PropertyGroup_FinalNoCache))
                    {
                        return PropertiesId.PropertiesId_LaserDamage_FinalNoCache;
                    }
                    else if (HasPropertiesGroupOnPropertiesCalc(PropertyGroup.PropertyGroup_FinalFrameCache))
                    {
                        return PropertiesId.PropertiesId_LaserDamage_FinalFrameCache;
                    }

                    break;
                case PropertiesId.PropertiesId_DroneDamage_Final:
                    if (HasPropertiesGroupOnPropertiesCalc(PropertyGroup.PropertyGroup_FinalNoCache))
                    {
                        return PropertiesId.PropertiesId_DroneDamage_FinalNoCache;
                    }
                    else if (HasPropertiesGroupOnPropertiesCalc(PropertyGroup.PropertyGroup_FinalFrameCache))
                    {
                        return PropertiesId.PropertiesId_DroneDamage_FinalFrameCache;
                    }

                    break;
                case PropertiesId.PropertiesId_EquipDamage_Final:
                    if (HasPropertiesGroupOnPropertiesCalc(PropertyGroup.PropertyGroup_FinalNoCache))
                    {
                        return PropertiesId.PropertiesId_EquipDamage_FinalNoCache;
                    }
                    else if (HasPropertiesGroupOnPropertiesCalc(PropertyGroup.PropertyGroup_FinalFrameCache))
                    {
                        return PropertiesId.PropertiesId_EquipDamage_FinalFrameCache;
                    }

                    break;
                // The three shield resist ids have no no-cache variant, so only the frame-cache
                // group is checked for them.
                case PropertiesId.PropertiesId_ShipShieldHeatDamageResist_Final:
                    if (HasPropertiesGroupOnPropertiesCalc(PropertyGroup.PropertyGroup_FinalFrameCache))
                    {
                        return PropertiesId.PropertiesId_ShipShieldHeatDamageResist_FinalFrameCache;
                    }

                    break;
                case PropertiesId.PropertiesId_ShipShieldKineticDamageResist_Final:
                    if (HasPropertiesGroupOnPropertiesCalc(PropertyGroup.PropertyGroup_FinalFrameCache))
                    {
                        return PropertiesId.PropertiesId_ShipShieldKineticDamageResist_FinalFrameCache;
                    }

                    break;
                case PropertiesId.PropertiesId_ShipShieldElectricDamageResist_Final:
                    if (HasPropertiesGroupOnPropertiesCalc(PropertyGroup.PropertyGroup_FinalFrameCache))
                    {
                        return PropertiesId.PropertiesId_ShipShieldElectricDamageResist_FinalFrameCache;
                    }

                    break;
                default:
                    break;
            }

            // Reached for unlisted ids and for listed ids whose groups are absent, so the caller
            // always gets an id back.
            return propertyId;
        }

        /// <summary>
        /// Hook for derived classes to add their providers to m_providerList. The base adds none,
        /// so a bare instance registers nothing.
        /// </summary>
        protected virtual void CollectProviderList()
        {
        }

        /// <summary>
        /// Asks the lazily resolved provider whether the group id is present. That provider is the
        /// calculator unless m_propertiesCalcProvider was set beforehand.
        /// </summary>
        protected bool HasPropertiesGroupOnPropertiesCalc(PropertyGroup group)
        {
            return PropertiesCalcProvider.HasPropertiesGroup((int)group);
        }

        /// <summary>
        /// Created on first use rather than in the constructor. Because the property is virtual, a
        /// derived class can return its own calculator, and every member here, Initialize included,
        /// then goes through that one.
        /// </summary>
        protected virtual PropertiesCalculaterBase PropertiesCalc
        {
            get
            {
                if (m_propertiesCalc == null)
                {
                    m_propertiesCalc = new PropertiesCalculater();
                }

                return m_propertiesCalc;
            }
        }

        /// <summary>
        /// Assigning the calculator compiles because PropertiesCalculaterBase is itself an
        /// IPropertiesProvider. The value is cached after the first read, so a calculator returned
        /// later by an override does not replace it.
        /// </summary>
        protected IPropertiesProvider PropertiesCalcProvider{
            get {
                if (m_propertiesCalcProvider == null){
                    m_propertiesCalcProvider = PropertiesCalc;
                }
                
                return m_propertiesCalcProvider;
            }
        }
    }
}
