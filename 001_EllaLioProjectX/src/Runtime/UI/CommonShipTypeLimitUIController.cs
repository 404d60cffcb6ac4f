/*
 * Shows which ship classes are allowed by switching each class icon between an allowed and a
 * not-allowed UI state. After binding, every ShipType value is cached. A caller then passes the
 * allowed types, which are packed into a bitmask with one bit per type value, and the icons are
 * refreshed from that mask. The setters rely on the cached list, so they must run after
 * OnBindFiledsCompleted.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class CommonShipTypeLimitUIController : UIControllerBase
    {
        /// <summary>
        /// Bit n is set when the ship type with value n is allowed; each setter call replaces the
        /// whole mask and never merges with the previous one.
        /// </summary>
        private uint m_currShipTypeLimitFlag;
        private List<ShipType> m_shipTypeEnumValueArray;
        [AutoBind("./Frigate", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_frigateIcon;
        [AutoBind("./Destroyer", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_destroyerIcon;
        [AutoBind("./Cruiser", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_cruiserIcon;
        [AutoBind("./BattleCruiser", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_battleCruiserIcon;
        [AutoBind("./BattleShip", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_battleShipIcon;
        [AutoBind("./IndustryShip", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_industryShipIcon;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            this.m_shipTypeEnumValueArray = new List<ShipType>();
            // Collects every ShipType value so that SetAllowAllShipType can set all bits and the
            // refresh can visit each type.
            Array enumList = Enum.GetValues(typeof(ShipType));
            foreach (ShipType type in enumList)
            {
                this.m_shipTypeEnumValueArray.Add(type);
            }
        }

        public void SetAllowAllShipType()
        {
            this.SetAllowShipTypeList(this.m_shipTypeEnumValueArray);
        }

        public void SetAllowShipTypeList(List<ShipType> shipTypeList)
        {
            uint shipTypeLimitFlag = 0;
            for (int i = 0; i < shipTypeList.Count; i++)
            {
                // Shifting 1 by the type value gives that type's bit, so types 0 and 2 give 1 | 4
                // = 5. Duplicates change nothing, and an empty list gives 0, which marks every
                // icon not allowed. Values must lie in 0–31, since an int shift uses only the low
                // five bits of its count.
                shipTypeLimitFlag |= (uint) (1 << ((int) shipTypeList[i]));
            }
            this.m_currShipTypeLimitFlag = shipTypeLimitFlag;
            this.UpdateUIEffectByShipLimitFlag();
        }

        /// <summary>
        /// Same as the ShipType overload, but takes raw type values.
        /// </summary>
        public void SetAllowShipTypeList(List<int> shipTypeList)
        {
            uint shipTypeLimitFlag = 0;
            for (int i = 0; i < shipTypeList.Count; i++)
            {
                shipTypeLimitFlag |= (uint) (1 << shipTypeList[i]);
            }
            this.m_currShipTypeLimitFlag = shipTypeLimitFlag;
            this.UpdateUIEffectByShipLimitFlag();
        }

        private void UpdateUIEffectByShipLimitFlag()
        {
            for (int i = 0; i < this.m_shipTypeEnumValueArray.Count; i++)
            {
                GameObject shipTypeIcon = null;
                ShipType type = this.m_shipTypeEnumValueArray[i];
                // Types with no matching icon field keep a null icon and are skipped.
                switch (type)
                {
                    case ShipType.ShipType_Frigate:
                        shipTypeIcon = this.m_frigateIcon;
                        break;

                    case ShipType.ShipType_Destroyer:
                        shipTypeIcon = this.m_destroyerIcon;
                        break;

                    case ShipType.ShipType_Cruiser:
                        shipTypeIcon = this.m_cruiserIcon;
                        break;

                    case ShipType.ShipType_BattleCruiser:
                        shipTypeIcon = this.m_battleCruiserIcon;
                        break;

                    case ShipType.ShipType_BattleShip:
                        shipTypeIcon = this.m_battleShipIcon;
                        break;

                    case ShipType.ShipType_Industry:
                        shipTypeIcon = this.m_industryShipIcon;
                        break;
                }
                if (shipTypeIcon != null)
                {
                    CommonUIStateController iconStateCtrl = shipTypeIcon.GetComponent<CommonUIStateController>();
                    // Icons without a CommonUIStateController are left unchanged.
                    if (iconStateCtrl != null)
                    {
                        int shipTypeBit = 1 << ((int) this.m_shipTypeEnumValueArray[i]);
                        // Tests this type's bit in the mask: a clear bit selects the NotAllowIn
                        // state and a set bit selects AllowIn.
                        if ((((int) this.m_currShipTypeLimitFlag) & shipTypeBit) == 0)
                        {
                            iconStateCtrl.SetToUIStateExtra("NotAllowIn", false, true, null);
                        }
                        else
                        {
                            iconStateCtrl.SetToUIStateExtra("AllowIn", false, true, null);
                        }
                    }
                }
            }
        }
    }
}
