/*
 * Declares a launch type that adds nothing to LBSpaceProcessEquipAttachBufLaunch. Both
 * constructors pass their arguments straight to the base; the parameterless one uses zero times
 * and ids, no targets, the low-energy-weapon slot, group 0 and EquipType_Max. The type differs
 * from its base only by its name.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class LBSpaceProcessSuperEquipClearCDAndAttachBuffLaunch : LBSpaceProcessEquipAttachBufLaunch
	{
		public LBSpaceProcessSuperEquipClearCDAndAttachBuffLaunch(uint startTime, uint instanceId,ILBSpaceTarget srcTarget = null, ILBSpaceTarget destTarget = null,ShipEquipSlotType slotType = ShipEquipSlotType.ShipEquipSlotType_LowEnergyWeapon, int groupIndex = 0, EquipType equipType = EquipType.EquipType_Max, ILBSpaceProcessEquipLaunchSource processSource = null)
			: base(startTime, instanceId, srcTarget, destTarget, slotType, groupIndex,equipType, processSource){}
		
		public LBSpaceProcessSuperEquipClearCDAndAttachBuffLaunch() : base(0, 0, null, null, ShipEquipSlotType.ShipEquipSlotType_LowEnergyWeapon, 0, EquipType.EquipType_Max, null) {}
	}
}
