/*
 * Supplies a weapon equipment group's stats to a property calculator by merging values from the
 * weapon's config data and its ammo's config data. Initialize builds the calculator and registers
 * two providers: the inner calculator of a shared logic-block calculator, then this object. The
 * calculator then calls back into the explicit IPropertiesProvider methods, each of which combines
 * the two config lookups in its own way (sum, minimum, maximum or product). Subclasses supply the
 * two lookups, the shared calculator, and the cooldown, cost and charge formulas.
 */
namespace EllaLio.ProjectX.Common
{
    using EllaLio.ConfigData;
    using EllaLio.PropertiesCalculater;
    using System;

    [Serializable]
    public abstract class LBWeaponEquipGroupBase : IPropertiesProvider
    {
        /// <summary>
        /// Shared calculator obtained from the subclass in Initialize; its inner calculator is
        /// chained as a provider of m_propertiesCalc.
        /// </summary>
        protected LogicBlockCompPropertiesCalc m_lbShipCompPropertiesCalc;
        /// <summary>
        /// Calculator that answers CalcPropertiesById; it is null until Initialize runs, so a
        /// property query made before then throws a NullReferenceException.
        /// </summary>
        protected PropertiesCalculaterBase m_propertiesCalc;

        /// <summary>
        /// Order matters here: the shared calculator must be fetched and m_propertiesCalc created
        /// before any provider can be added. The shared provider goes in before this object.
        /// </summary>
        public virtual void Initialize()
        {
            this.m_lbShipCompPropertiesCalc = this.GetGlobalLogicBlockCompPropertiesCalc();
            this.InitPropertiesCalculater();
            PropertiesCalculaterBase propertiesCalculater = this.m_lbShipCompPropertiesCalc.GetPropertiesCalculater();
            this.m_propertiesCalc.AddProvider(propertiesCalculater);
            this.m_propertiesCalc.AddProvider(this);
        }

        public virtual void Prepare4Remove()
        {
        }

        /// <summary>
        /// Override to use a different calculator type; Initialize adds providers to whatever is
        /// assigned here, so the field must not be left null.
        /// </summary>
        protected virtual void InitPropertiesCalculater()
        {
            this.m_propertiesCalc = new PropertiesCalculaterTiny();
        }

        protected abstract LogicBlockCompPropertiesCalc GetGlobalLogicBlockCompPropertiesCalc();
        protected abstract uint CalcWaveCD();
        public abstract uint CalcGroupCD();
        public abstract float CalcLaunchEnergyCost();
        public abstract float CalcLaunchFuelCost();
        protected abstract uint CalcChargeTime();
        public uint GetChargeTime() => 
            this.CalcChargeTime();

        protected abstract bool GetLocalPropertyFromConfigData4WeaponEquip(PropertiesId propertiesId, out float result);
        protected abstract bool GetPropertyFromConfigData4Ammo(PropertiesId propertiesId, out float result);
        /// <summary>
        /// Defaults to zero range; subclasses override this to give a real maximum.
        /// </summary>
        protected virtual float CalcFireRangeMax() => 
            0f;

        public float GetFireRangeMax() => 
            this.CalcFireRangeMax();

        /// <summary>
        /// Casts the enum to int and forwards to the calculator built in Initialize, which consults
        /// its providers, this object included.
        /// </summary>
        public float CalcPropertiesById(PropertiesId propertiesId, object ctx = null) => 
            this.m_propertiesCalc.CalcPropertiesById((int) propertiesId, ctx);

        bool IPropertiesProvider.HasPropertiesGroup(int cacheGroup) => 
            this.HasPropertiesGroup_(cacheGroup);

        /// <summary>
        /// Reports groups 0 through 2 as present; negative group numbers also pass this test.
        /// </summary>
        protected virtual bool HasPropertiesGroup_(int cacheGroup) => 
            (cacheGroup <= 2);

        bool IPropertiesProvider.HasProperty(int propertiesId) => 
            true;

        /// <summary>
        /// Mask with the low five bits set, covering groups 0 to 4.
        /// </summary>
        uint IPropertiesProvider.GetPropertiesGroupMask() => 
            0x1f;

        bool IPropertiesProvider.GetPropertiesByIdAdd(int propertiesId, out float result, object ctx) => 
            this.GetPropertiesByIdAdd_((PropertiesId) propertiesId, out result, ctx);

        /// <summary>
        /// Adds the weapon and ammo values, counting each only if its lookup succeeds. For example,
        /// weapon 2 and ammo 3 give 5, and ammo 3 alone gives 3. Returns false with result 0 when
        /// neither source has the property.
        /// </summary>
        protected virtual bool GetPropertiesByIdAdd_(PropertiesId propertiesId, out float result, object ctx)
        {
            result = 0f;
            bool isFound = false;
            float weaponValue = 0f;
            if (this.GetLocalPropertyFromConfigData4WeaponEquip(propertiesId, out weaponValue))
            {
                result += weaponValue;
                isFound = true;
            }
            float ammoValue = 0f;
            if (this.GetPropertyFromConfigData4Ammo(propertiesId, out ammoValue))
            {
                result += ammoValue;
                isFound = true;
            }
            return isFound;
        }

        bool IPropertiesProvider.GetPropertiesByIdMin(int propertiesId, out float result, object ctx) => 
            this.GetPropertiesByIdMin_((PropertiesId) propertiesId, out result, ctx);

        /// <summary>
        /// Starts at float.MaxValue so that a lone ammo value wins the Math.Min; weapon 5 and ammo
        /// 3 give 3. If neither lookup succeeds, the sentinel is replaced by 0 and false is
        /// returned.
        /// </summary>
        protected virtual bool GetPropertiesByIdMin_(PropertiesId propertiesId, out float result, object ctx)
        {
            result = 3.402823E+38f;
            bool isFound = false;
            float weaponValue = 0f;
            if (this.GetLocalPropertyFromConfigData4WeaponEquip(propertiesId, out weaponValue))
            {
                result = weaponValue;
                isFound = true;
            }
            float ammoValue = 0f;
            if (this.GetPropertyFromConfigData4Ammo(propertiesId, out ammoValue))
            {
                result = Math.Min(result, ammoValue);
                isFound = true;
            }
            if (!isFound)
            {
                result = 0f;
            }
            return isFound;
        }

        bool IPropertiesProvider.GetPropertiesByIdMax(int propertiesId, out float result, object ctx) => 
            this.GetPropertiesByIdMax_((PropertiesId) propertiesId, out result, ctx);

        /// <summary>
        /// Mirrors the minimum case: it starts at the most negative float so that a lone ammo value
        /// survives Math.Max. Weapon 5 and ammo 8 give 8, and no hit gives 0 with false.
        /// </summary>
        protected virtual bool GetPropertiesByIdMax_(PropertiesId propertiesId, out float result, object ctx)
        {
            result = -3.402823E+38f;
            bool isFound = false;
            float weaponValue = 0f;
            if (this.GetLocalPropertyFromConfigData4WeaponEquip(propertiesId, out weaponValue))
            {
                result = weaponValue;
                isFound = true;
            }
            float ammoValue = 0f;
            if (this.GetPropertyFromConfigData4Ammo(propertiesId, out ammoValue))
            {
                result = Math.Max(result, ammoValue);
                isFound = true;
            }
            if (!isFound)
            {
                result = 0f;
            }
            return isFound;
        }

        bool IPropertiesProvider.GetPropertiesByIdOneAddMulti(int propertiesId, out float result, object ctx) => 
            this.GetPropertiesByIdOneAddMulti_((PropertiesId) propertiesId, out result, ctx);

        /// <summary>
        /// Multiplies the found factors starting from 1; weapon 1.2 and ammo 1.1 give 1.32. With no
        /// hit the result stays at 1, the neutral factor, and false is returned.
        /// </summary>
        protected virtual bool GetPropertiesByIdOneAddMulti_(PropertiesId propertiesId, out float result, object ctx)
        {
            result = 1f;
            bool isFound = false;
            float weaponValue = 0f;
            if (this.GetLocalPropertyFromConfigData4WeaponEquip(propertiesId, out weaponValue))
            {
                result *= weaponValue;
                isFound = true;
            }
            float ammoValue = 0f;
            if (this.GetPropertyFromConfigData4Ammo(propertiesId, out ammoValue))
            {
                result *= ammoValue;
                isFound = true;
            }
            return isFound;
        }

        bool IPropertiesProvider.GetPropertiesByIdOneSubMulti(int propertiesId, out float result, object ctx) => 
            this.GetPropertiesByIdOneSubMulti_((PropertiesId) propertiesId, out result, ctx);

        /// <summary>
        /// Uses the same product rule as GetPropertiesByIdOneAddMulti_: found factors are
        /// multiplied from 1, giving 1 and false when neither lookup succeeds.
        /// </summary>
        protected virtual bool GetPropertiesByIdOneSubMulti_(PropertiesId propertiesId, out float result, object ctx)
        {
            result = 1f;
            bool isFound = false;
            float weaponValue = 0f;
            if (this.GetLocalPropertyFromConfigData4WeaponEquip(propertiesId, out weaponValue))
            {
                result *= weaponValue;
                isFound = true;
            }
            float ammoValue = 0f;
            if (this.GetPropertyFromConfigData4Ammo(propertiesId, out ammoValue))
            {
                result *= ammoValue;
                isFound = true;
            }
            return isFound;
        }

        /// <summary>
        /// No dirty-group events are raised or stored, so registering or unregistering a handler
        /// has no effect.
        /// </summary>
        void IPropertiesProvider.RegEventOnPropertiesGroupDirty(Action<int> action)
        {
        }

        void IPropertiesProvider.UnregEventOnPropertiesGroupDirty(Action<int> action)
        {
        }
    }
}
