using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class SolarSystemUITask
    {
        /// <summary>
        /// The weapon panel's high-slot buttons show the self ship's high slots in slot order: the
        /// weapon or launchable equipment fitted in each (empty or locked where none); a button
        /// beyond the ship's slots shows a locked slot.
        /// </summary>
        private void InitHighSlotWeaponEquipUIView()
        {
            m_normalWeaponEquipInfoList.Clear();
            var staticGroupList = LBWeaponEquip.GetStaticHighSlotGroupList();
            var highSlotUICtrlList = m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.HighSlotUICtrlList;
            for (int i = 0; i < highSlotUICtrlList.Count; i++)
            {
                LBStaticWeaponEquipSlotGroup staticGroup = i < staticGroupList.Count ? staticGroupList[i] : null;
                LBInSpaceWeaponEquipGroupBase inSpaceGroup = LBWeaponEquip.GetHighSlotWeaponGroupByIndex(i);
                if (inSpaceGroup == null)
                {
                    inSpaceGroup = LBWeaponEquip.GetEquipGroupByIndex(ShipEquipSlotType.ShipEquipSlotType_High, i);
                }
                var info = new WeaponEquipGroupItemUIInfo(staticGroup, inSpaceGroup, SelfShip.GetSpaceCtx());
                m_normalWeaponEquipInfoList.Add(info);
                highSlotUICtrlList[i].InitWeaponEquipUIInfo(info, m_dynamicResCacheDict);
            }
        }

        /// <summary>
        /// The equipment buttons show the self ship's middle slots, then its low slots, in slot
        /// order: the launchable equipment fitted in each (empty where none).
        /// </summary>
        private void InitEquipSlotWeaponEquipUIView()
        {
            var slots = new List<LBStaticWeaponEquipSlotGroup>(LBWeaponEquip.GetStaticMiddleSlotGroupList());
            slots.AddRange(LBWeaponEquip.GetStaticLowSlotGroupList());
            var equipSlotUICtrlList = m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.EquipSlotUICtrlList;
            for (int i = 0; i < equipSlotUICtrlList.Count; i++)
            {
                LBStaticWeaponEquipSlotGroup staticGroup = i < slots.Count ? slots[i] : null;
                LBInSpaceWeaponEquipGroupBase inSpaceGroup = staticGroup != null ? LBWeaponEquip.GetEquipGroupByIndex(staticGroup.GetSlotType(), staticGroup.GetGroupIndex()) : null;
                equipSlotUICtrlList[i].InitWeaponEquipUIInfo(new WeaponEquipGroupItemUIInfo(staticGroup, inSpaceGroup, SelfShip.GetSpaceCtx()), m_dynamicResCacheDict);
            }
        }

        /// <summary>
        /// A tap on a high-slot or equipment button goes to the solar system's weapon and equipment launch.
        /// </summary>
        private void OnHighSlotWeaponEquipButtonClick(UIControllerBase ctrl)
        {
            var info = ((SolarSystemWeaponEquipItemUIController)ctrl).GetWeaponEquipInfo();
            if (info != null && EventOnWeaponEquipButtonClick != null)
            {
                EventOnWeaponEquipButtonClick(info);
            }
        }
    }
}
