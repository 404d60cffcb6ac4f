/*
 * Implements the ship-captain and properties-provider interfaces with fixed answers: no driving
 * license level, no property groups or properties, and an empty group mask. Every property lookup
 * variant sets its result to 0 and returns false. The dirty-event handlers are never stored, so
 * nothing is ever raised through them.
 */
using System;
using EllaLio.PropertiesCalculater;

namespace EllaLio.ProjectX.Common
{
    public class LBFlagShipStaticCaptain : ILBShipCaptain, IPropertiesProvider
    {
        public LBFlagShipStaticCaptain()
        {
        }

        public int? GetDrivingLicenseLevelById(int drivingLicenseId)
        {
            // The answer is null for every license id.
            return null;
        }

        public bool HasPropertiesGroup(int cacheGroup)
        {
            return false;
        }

        public bool HasProperty(int propertiesId)
        {
            return false;
        }

        public uint GetPropertiesGroupMask()
        {
            return 0u;
        }

        /// <summary>
        /// The id and ctx arguments are ignored, and the Min, Max and multiplier variants below
        /// give the same zero result and false return.
        /// </summary>
        public bool GetPropertiesByIdAdd(int propertiesId, out float result, object ctx)
        {
            result = 0f;
            return false;
        }

        public bool GetPropertiesByIdMin(int propertiesId, out float result, object ctx)
        {
            result = 0f;
            return false;
        }

        public bool GetPropertiesByIdMax(int propertiesId, out float result, object ctx)
        {
            result = 0f;
            return false;
        }

        public bool GetPropertiesByIdOneAddMulti(int propertiesId, out float result, object ctx)
        {
            result = 0f;
            return false;
        }

        public bool GetPropertiesByIdOneSubMulti(int propertiesId, out float result, object ctx)
        {
            result = 0f;
            return false;
        }

        public void RegEventOnPropertiesGroupDirty(Action<int> action)
        {
        }

        public void UnregEventOnPropertiesGroupDirty(Action<int> action)
        {
        }
    }
}
