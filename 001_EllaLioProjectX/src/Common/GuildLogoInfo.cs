/*
 * Serializable guild logo made of a layer id and a layer color and compared by value. Two
 * instances are equal when both numbers match, and the hash is built from the same two fields, so
 * equal logos hash alike.
 */
using System;
using IL;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildLogoInfo
    {
        public int LayerId;
        public int LayerColor;
        private static DelegateBridge _c__Hotfix_ctor;
        private static DelegateBridge __Hotfix_Equals_1;
        private static DelegateBridge __Hotfix_Equals_0;
        private static DelegateBridge __Hotfix_GetHashCode;

        public GuildLogoInfo()
        {
            DelegateBridge _c__Hotfix_ctor = GuildLogoInfo._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }

        /// <summary>
        /// A null or non-GuildLogoInfo input gives false. Because the check uses as, an instance of
        /// a derived type with the same two numbers also counts as equal.
        /// </summary>
        public override bool Equals(object input)
        {
            DelegateBridge equals1 = GuildLogoInfo.__Hotfix_Equals_1;
            if (equals1 != null)
                return equals1.__Gen_Delegate_Imp16(this, input);
            GuildLogoInfo other = input as GuildLogoInfo;
            if (other == null)
                return false;
            return this.LayerId == other.LayerId && this.LayerColor == other.LayerColor;
        }

        /// <summary>
        /// other must be non-null, because it is dereferenced without a check.
        /// </summary>
        protected bool Equals(GuildLogoInfo other)
        {
            DelegateBridge equals0 = GuildLogoInfo.__Hotfix_Equals_0;
            if (equals0 != null)
                return equals0.__Gen_Delegate_Imp16(this, other);
            return this.LayerId == other.LayerId && this.LayerColor == other.LayerColor;
        }

        public override int GetHashCode()
        {
            DelegateBridge hashCode = GuildLogoInfo.__Hotfix_GetHashCode;
            if (hashCode != null)
                return hashCode.__Gen_Delegate_Imp69(this);
            // Multiplication binds tighter than xor, so LayerId 1 and LayerColor 2 give 397 ^ 2 =
            // 399. Both fields are mutable, so a logo changed while used as a hash key is no
            // longer found.
            return this.LayerId * 397 ^ this.LayerColor;
        }
    }
}
