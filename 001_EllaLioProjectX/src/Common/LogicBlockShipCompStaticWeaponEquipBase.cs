/*
 * Builds a ship's weapon and equipment slot groups from its static config and data container, and
 * sums combat figures across them. Initialize creates the normal attack, default booster and
 * default repairer groups plus one group per high, middle and low slot, and loads the tactical
 * equipment config and at most one of the super weapon and super equipment configs. It then
 * attaches an LBFakeInspaceWeaponEquipGroup to each group and builds a combined list. The Calc
 * methods read those attached groups to give maximum range, average range, DPS, repair efficiency,
 * energy use and shield repair speed. The getters hand out the stored lists and groups themselves.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
	/// <summary>
	/// Holds one ship's slot groups; each group is usable only after Initialize has run.
	/// </summary>
	[Serializable]
	public class LogicBlockShipCompStaticWeaponEquipBase
	{
		/// <summary>
		/// Stays null when the ship config's NormalAttackWeaponConfId is 0; every reader checks for
		/// null first.
		/// </summary>
		protected LBStaticWeaponEquipSlotGroup m_normalAttackGroup;

		/// <summary>
		/// Stays null when the ship config's DefaultBoosterEquipConfId is 0.
		/// </summary>
		protected LBStaticWeaponEquipSlotGroup m_staticDefaultBoosterGroup;

		/// <summary>
		/// Stays null when DefaultRepairerEquipConfId is 0; CalcShieldRepairSpeed adds this group's
		/// speed when it is set.
		/// </summary>
		protected LBStaticWeaponEquipSlotGroup m_staticDefaultRepairerGroup;

		/// <summary>
		/// One entry per HighSlotDesc entry in the ship config, and a group's list index equals the
		/// slot index passed to its constructor.
		/// </summary>
		protected List<LBStaticWeaponEquipSlotGroup> m_highSlotGroupList = new List<LBStaticWeaponEquipSlotGroup>();

		protected List<LBStaticWeaponEquipSlotGroup> m_middleSlotGroupList = new List<LBStaticWeaponEquipSlotGroup>();

		protected List<LBStaticWeaponEquipSlotGroup> m_lowSlotGroupList = new List<LBStaticWeaponEquipSlotGroup>();

		/// <summary>
		/// Filled once by InitAllSlotGroupCache. Order is high, middle and low slots, then the
		/// normal attack, booster and repairer groups that exist.
		/// </summary>
		protected List<LBStaticWeaponEquipSlotGroup> m_allSlotGroupList = new List<LBStaticWeaponEquipSlotGroup>();

		/// <summary>
		/// Set only when the ship config has a nonzero SuperWeaponId. In that case m_superEquipConf
		/// is never loaded.
		/// </summary>
		protected ConfigDataSuperWeaponInfo m_superWeaponConf;

		protected ConfigDataShipSuperEquipInfo m_superEquipConf;

		protected ConfigDataShipTacticalEquipInfo m_tacticalEquipConf;

		protected ILBStaticShip m_ownerShip;

		protected IShipDataContainer m_shipDC;

		protected LogicBlockShipCompItemStoreBase m_lbShipStore;

		/// <summary>
		/// Order matters: slot groups must exist before in-space groups are attached, and the
		/// combined list copies the groups that exist at that moment. Calling it again would add
		/// more entries to the lists rather than replace them.
		/// </summary>
		public bool Initialize(ILBStaticShip ownerShip)
		{
			m_ownerShip = ownerShip;
			m_shipDC = ownerShip.GetShipDataContainer();
			m_lbShipStore = ownerShip.GetLBShipItemStore();
			InitStaticWeaponEquipSlotGroups();
			// Virtual, so a derived class can attach other group objects; the Calc methods only
			// count groups of type LBFakeInspaceWeaponEquipGroup.
			InitFakeInSpaceWeaponEquipGroups();
			InitAllSlotGroupCache();
			return true;
		}

		public bool PostInitialize()
		{
			return true;
		}

		/// <summary>
		/// Empty in this class; the default argument lets callers omit the log cause.
		/// </summary>
		public virtual void DestoryAllShipEquip(OperateLogItemChangeType operateLogCauseId = OperateLogItemChangeType.None)
		{
		}

		/// <summary>
		/// Returns the largest maximum range among high-slot weapons and the normal attack weapon,
		/// and 0 if there are none. For example, high slots of 12 and 30 and a normal attack of 25
		/// give 30.
		/// </summary>
		public float CalcAllWeaponFireRangeMax()
		{
			float result = 0f;
			using (List<LBStaticWeaponEquipSlotGroup>.Enumerator enumerator = m_highSlotGroupList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					LBStaticWeaponEquipSlotGroup current = enumerator.Current;
					// A group counts only if it reports a weapon and its attached group has the
					// expected type; other high slots are skipped.
					if (current.IsWeapon() && current.InSpaceGroup is LBFakeInspaceWeaponEquipGroup)
					{
						float fireRangeMax = (current.InSpaceGroup as LBFakeInspaceWeaponEquipGroup).CalcWeaponFireRangeMax();
						if (fireRangeMax > result)
						{
							result = fireRangeMax;
						}
					}
				}
			}
			if (m_normalAttackGroup != null && m_normalAttackGroup.InSpaceGroup != null)
			{
				float fireRangeMax = (m_normalAttackGroup.InSpaceGroup as LBFakeInspaceWeaponEquipGroup).CalcWeaponFireRangeMax();
				if (fireRangeMax > result)
				{
					result = fireRangeMax;
				}
			}
			return result;
		}

		/// <summary>
		/// Averages the maximum range of each weapon high slot, the normal attack weapon and the
		/// super weapon's configured range. For example, ranges 10, 20 and 30 give 20. With no
		/// entries the result is 0.
		/// </summary>
		public float CalcAllWeaponFireAverageRange()
		{
			List<float> fireRangeList = new List<float>();
			using (List<LBStaticWeaponEquipSlotGroup>.Enumerator enumerator = m_highSlotGroupList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					LBStaticWeaponEquipSlotGroup current = enumerator.Current;
					// Only weapon slots add an entry, so a ship with two equipment high slots and
					// one weapon adds one range from its high slots.
					if (!current.IsWeapon())
					{
						continue;
					}
					LBFakeInspaceWeaponEquipGroup lBFakeInspaceWeaponEquipGroup = current.InSpaceGroup as LBFakeInspaceWeaponEquipGroup;
					if (lBFakeInspaceWeaponEquipGroup != null)
					{
						float fireRangeMax = lBFakeInspaceWeaponEquipGroup.CalcWeaponFireRangeMax();
						fireRangeList.Add(fireRangeMax);
					}
				}
			}
			if (m_normalAttackGroup != null && m_normalAttackGroup.InSpaceGroup != null)
			{
				float fireRangeMax = (m_normalAttackGroup.InSpaceGroup as LBFakeInspaceWeaponEquipGroup).CalcWeaponFireRangeMax();
				fireRangeList.Add(fireRangeMax);
			}
			if (m_superWeaponConf != null)
			{
				// The super weapon adds its configured range as one more entry with the same
				// weight as a slot. It is read from config, not worked out from an in-space group.
				fireRangeList.Add((float)m_superWeaponConf.FireRangeMax);
			}
			float result = 0f;
			for (int i = 0; i < fireRangeList.Count; i++)
			{
				result += fireRangeList[i];
			}
			// Checking the count first keeps the 0/0 case from producing NaN.
			return (fireRangeList.Count == 0) ? 0f : result / fireRangeList.Count;
		}

		/// <summary>
		/// Adds the group DPS of each high-slot weapon and of the normal attack weapon. For
		/// example, 40 and 60 from high slots plus 15 from the normal attack give 115.
		/// </summary>
		public float CalcAllWeaponGroupDPS()
		{
			float result = 0f;
			using (List<LBStaticWeaponEquipSlotGroup>.Enumerator enumerator = m_highSlotGroupList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					LBStaticWeaponEquipSlotGroup current = enumerator.Current;
					if (current.IsWeapon() && current.InSpaceGroup is LBFakeInspaceWeaponEquipGroup)
					{
						result += (current.InSpaceGroup as LBFakeInspaceWeaponEquipGroup).CalcWeaponGroupDPS();
					}
				}
			}
			if (m_normalAttackGroup != null && m_normalAttackGroup.InSpaceGroup != null)
			{
				LBFakeInspaceWeaponEquipGroup lBFakeInspaceWeaponEquipGroup = m_normalAttackGroup.InSpaceGroup as LBFakeInspaceWeaponEquipGroup;
				if (lBFakeInspaceWeaponEquipGroup != null)
				{
					result += lBFakeInspaceWeaponEquipGroup.CalcWeaponGroupDPS();
				}
			}
			return result;
		}

		/// <summary>
		/// Adds the shield repair efficiency of every launchable middle-slot group, each multiplied
		/// by the given factor. For example, efficiencies 5 and 3 with a factor of 2 give 16.
		/// </summary>
		public float CalcAllRestoreShieldFromActiveRepairerEfficiency(float shiledMulit)
		{
			float totalEfficiency = 0f;
			foreach (LBStaticWeaponEquipSlotGroup middleSlotGroup in m_middleSlotGroupList)
			{
				if (middleSlotGroup.IsLaunchableEquip())
				{
					totalEfficiency += (middleSlotGroup.InSpaceGroup as LBFakeInspaceWeaponEquipGroup).CalcShieldRepairerEfficiency() * shiledMulit;
				}
			}
			return totalEfficiency;
		}

		/// <summary>
		/// Works the same way as the shield version but uses armor repair efficiency and the armor
		/// factor.
		/// </summary>
		public float CalcAllRestoreArmorFromActiveRepairerEfficiency(float armorMulit)
		{
			float totalEfficiency = 0f;
			foreach (LBStaticWeaponEquipSlotGroup middleSlotGroup in m_middleSlotGroupList)
			{
				if (middleSlotGroup.IsLaunchableEquip())
				{
					totalEfficiency += (middleSlotGroup.InSpaceGroup as LBFakeInspaceWeaponEquipGroup).CalcArmorRepairerEfficiency() * armorMulit;
				}
			}
			return totalEfficiency;
		}

		/// <summary>
		/// Each launchable high slot adds its active cost divided by its round cooldown, and each
		/// weapon high slot adds its cost divided by its next-wave cooldown. Each ratio is
		/// multiplied by 1000. For example, cost 50 and cooldown 2000 add 25.
		/// </summary>
		public float CalcAllEnergyCostEfficiency()
		{
			float totalEfficiency = 0f;
			foreach (LBStaticWeaponEquipSlotGroup highSlotGroup in m_highSlotGroupList)
			{
				LBFakeInspaceWeaponEquipGroup lBFakeInspaceWeaponEquipGroup = highSlotGroup.InSpaceGroup as LBFakeInspaceWeaponEquipGroup;
				// The launchable test comes first, so a group that passes both tests is counted
				// once, as active equipment.
				if (highSlotGroup.IsLaunchableEquip())
				{
					float costEnergy = lBFakeInspaceWeaponEquipGroup.CalcActiveEquipGroupCostEnergy();
					float roundCD = lBFakeInspaceWeaponEquipGroup.CalcActiveEquipGroupRoundCD();
					totalEfficiency += costEnergy / roundCD * 1000f;
				}
				else if (highSlotGroup.IsWeapon())
				{
					float costEnergy = lBFakeInspaceWeaponEquipGroup.CalcWeaponGroupCostEnergy();
					float waveCD = lBFakeInspaceWeaponEquipGroup.CalcWeaponGroupCD4NextWave();
					totalEfficiency += costEnergy / waveCD * 1000f;
				}
			}
			return totalEfficiency;
		}

		/// <summary>
		/// Unlike the repairer efficiency sums, this adds every middle-slot group without a
		/// launchable check. It also adds the default repairer group; the default booster is not
		/// included.
		/// </summary>
		public float CalcShieldRepairSpeed()
		{
			float result = 0f;
			using (List<LBStaticWeaponEquipSlotGroup>.Enumerator enumerator = m_middleSlotGroupList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					LBStaticWeaponEquipSlotGroup current = enumerator.Current;
					if (current.InSpaceGroup is LBFakeInspaceWeaponEquipGroup)
					{
						result += (current.InSpaceGroup as LBFakeInspaceWeaponEquipGroup).CalcShieldRepairSpeed();
					}
				}
			}
			if (m_staticDefaultRepairerGroup != null && m_staticDefaultRepairerGroup.InSpaceGroup != null && m_staticDefaultRepairerGroup.InSpaceGroup is LBFakeInspaceWeaponEquipGroup)
			{
				result += (m_staticDefaultRepairerGroup.InSpaceGroup as LBFakeInspaceWeaponEquipGroup).CalcShieldRepairSpeed();
			}
			return result;
		}

		/// <summary>
		/// Returns the stored list, so changes made by a caller change this object's list.
		/// </summary>
		public List<LBStaticWeaponEquipSlotGroup> GetAllWeaponEquipSlotGroups()
		{
			return m_allSlotGroupList;
		}

		public LBStaticWeaponEquipSlotGroup GetNormalAttackGroup()
		{
			return m_normalAttackGroup;
		}

		public int GetHighSlotGroupCount()
		{
			return m_highSlotGroupList.Count;
		}

		/// <summary>
		/// Returns null for any index outside the list.
		/// </summary>
		public LBStaticWeaponEquipSlotGroup GetHighSlotGroup(int groupIndex)
		{
			if (groupIndex >= 0 && groupIndex < m_highSlotGroupList.Count)
			{
				return m_highSlotGroupList[groupIndex];
			}
			return null;
		}

		public int GetMiddleSlotGroupCount()
		{
			return m_middleSlotGroupList.Count;
		}

		/// <summary>
		/// Returns null when the index is equal to or larger than the number of middle slots.
		/// </summary>
		public LBStaticWeaponEquipSlotGroup GetMiddleSlotGroup(int groupIndex)
		{
			if (groupIndex < GetMiddleSlotGroupCount())
			{
				return m_middleSlotGroupList[groupIndex];
			}
			return null;
		}

		public int GetLowSlotGroupCount()
		{
			return m_lowSlotGroupList.Count;
		}

		/// <summary>
		/// Returns null when the index is equal to or larger than the number of low slots.
		/// </summary>
		public LBStaticWeaponEquipSlotGroup GetLowSlotGroup(int groupIndex)
		{
			if (groupIndex < m_lowSlotGroupList.Count)
			{
				return m_lowSlotGroupList[groupIndex];
			}
			return null;
		}

		public LBStaticWeaponEquipSlotGroup GetStaticDefaultRepairerGroup()
		{
			return m_staticDefaultRepairerGroup;
		}

		public LBStaticWeaponEquipSlotGroup GetStaticDefaultBoosterGroup()
		{
			return m_staticDefaultBoosterGroup;
		}

		public ConfigDataSuperWeaponInfo GetSuperWeaponConf()
		{
			return m_superWeaponConf;
		}

		public ConfigDataShipSuperEquipInfo GetSuperEquipConf()
		{
			return m_superEquipConf;
		}

		public ConfigDataShipTacticalEquipInfo GetShipTacticalEquipConf()
		{
			return m_tacticalEquipConf;
		}

		public List<LBStaticWeaponEquipSlotGroup> GetHighSlotGroups()
		{
			return m_highSlotGroupList;
		}

		public List<LBStaticWeaponEquipSlotGroup> GetMiddleSlotGroups()
		{
			return m_middleSlotGroupList;
		}

		public List<LBStaticWeaponEquipSlotGroup> GetLowSlotGroups()
		{
			return m_lowSlotGroupList;
		}

		/// <summary>
		/// Creates the slot groups from the ship config and the equipped items in the data
		/// container. It must run before InitFakeInSpaceWeaponEquipGroups.
		/// </summary>
		protected void InitStaticWeaponEquipSlotGroups()
		{
			ConfigDataSpaceShipInfo shipConfInfo = m_ownerShip.GetShipConfInfo();
			int normalAttackWeaponConfId = shipConfInfo.NormalAttackWeaponConfId;
			// A config id of 0 means the ship has no such item, and the matching field stays null.
			if (normalAttackWeaponConfId != 0)
			{
				ConfigDataWeaponInfo configDataWeaponInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(normalAttackWeaponConfId);
				// The built-in groups use a store index of -1, while slot groups take their item
				// info from the data container.
				ShipSlotGroupInfo weaponInfo = new ShipSlotGroupInfo
				{
					m_configId = m_ownerShip.GetShipConfInfo().NormalAttackWeaponConfId,
					m_itemType = StoreItemType.StoreItemType_Weapon,
					m_storeIndex = -1
				};
				// The normal attack weapon gets its weapon config's default ammo type, with a
				// count of 0.
				AmmoInfo ammo = new AmmoInfo
				{
					m_ammoConfigId = configDataWeaponInfo.DefaultAmmoId,
					m_ammoCount = 0,
					m_ammoType = StoreItemType.StoreItemType_NormalAmmo
				};
				m_normalAttackGroup = new LBStaticWeaponEquipSlotGroup(ShipEquipSlotType.ShipEquipSlotType_NormalAttack, 0, weaponInfo, ammo);
			}
			if (shipConfInfo.DefaultBoosterEquipConfId != 0)
			{
				ShipSlotGroupInfo equipInfo = new ShipSlotGroupInfo
				{
					m_configId = shipConfInfo.DefaultBoosterEquipConfId,
					m_itemType = StoreItemType.StoreItemType_Equip,
					m_storeIndex = -1
				};
				m_staticDefaultBoosterGroup = new LBStaticWeaponEquipSlotGroup(ShipEquipSlotType.ShipEquipSlotType_DefaultBooster, 0, equipInfo, null);
			}
			if (shipConfInfo.DefaultRepairerEquipConfId != 0)
			{
				ShipSlotGroupInfo equipInfo2 = new ShipSlotGroupInfo
				{
					m_configId = shipConfInfo.DefaultRepairerEquipConfId,
					m_itemType = StoreItemType.StoreItemType_Equip,
					m_storeIndex = -1
				};
				m_staticDefaultRepairerGroup = new LBStaticWeaponEquipSlotGroup(ShipEquipSlotType.ShipEquipSlotType_DefaultRepairer, 0, equipInfo2, null);
			}
			if (shipConfInfo.TacticalEquipId != 0)
			{
				m_tacticalEquipConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipTacticalEquipInfo(shipConfInfo.TacticalEquipId);
			}
			// The else branch means a ship with both ids set loads only the super weapon config.
			if (shipConfInfo.SuperWeaponId != 0)
			{
				m_superWeaponConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataSuperWeaponInfo(shipConfInfo.SuperWeaponId);
			}
			else if (shipConfInfo.SuperEquipId != 0)
			{
				m_superEquipConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipSuperEquipInfo(shipConfInfo.SuperEquipId);
			}
			ShipSlotGroupInfo[] highSoltGroupItemList = m_ownerShip.GetShipDataContainer().GetHighSoltGroupItemList();
			AmmoInfo[] highSoltAmmoList = m_ownerShip.GetShipDataContainer().GetHighSoltAmmoList();
			// The number of high slots comes from the config, not from the container array. Slots
			// past the end of that array get null item info, and array entries past the slot count
			// are ignored.
			for (int i = 0; i < shipConfInfo.HighSlotDesc.Count; i++)
			{
				ShipSlotGroupInfo weaponInfo2 = (i < highSoltGroupItemList.Length) ? highSoltGroupItemList[i] : null;
				AmmoInfo ammoInfo = null;
				// The ammo array may be null, in which case every high slot gets null ammo.
				if (highSoltAmmoList != null)
				{
					ammoInfo = ((i < highSoltAmmoList.Length) ? highSoltAmmoList[i] : null);
				}
				m_highSlotGroupList.Add(new LBStaticWeaponEquipSlotGroup(ShipEquipSlotType.ShipEquipSlotType_High, i, weaponInfo2, ammoInfo));
			}
			List<ShipSlotGroupInfo> middleSlotItemList = m_ownerShip.GetShipDataContainer().GetMiddleSlotItemList();
			// Middle and low slots are created up to the configured counts in the same way, with
			// null info for slots the container list does not cover, and they never get ammo.
			for (int j = 0; j < shipConfInfo.MiddleSlotCount; j++)
			{
				ShipSlotGroupInfo equipInfo3 = (j < middleSlotItemList.Count) ? middleSlotItemList[j] : null;
				m_middleSlotGroupList.Add(new LBStaticWeaponEquipSlotGroup(ShipEquipSlotType.ShipEquipSlotType_Middle, j, equipInfo3, null));
			}
			List<ShipSlotGroupInfo> lowSlotItemList = m_ownerShip.GetShipDataContainer().GetLowSlotItemList();
			for (int k = 0; k < shipConfInfo.LowSlotCount; k++)
			{
				ShipSlotGroupInfo equipInfo4 = (k < lowSlotItemList.Count) ? lowSlotItemList[k] : null;
				m_lowSlotGroupList.Add(new LBStaticWeaponEquipSlotGroup(ShipEquipSlotType.ShipEquipSlotType_Low, k, equipInfo4, null));
			}
		}

		/// <summary>
		/// Every high, middle and low group gets its own in-space group, even when its slot is
		/// empty. The three built-in groups get one only if they exist. Each is given the owner
		/// ship and its slot group, then initialized right away.
		/// </summary>
		protected virtual void InitFakeInSpaceWeaponEquipGroups()
		{
			if (m_normalAttackGroup != null)
			{
				m_normalAttackGroup.InSpaceGroup = new LBFakeInspaceWeaponEquipGroup(m_ownerShip, m_normalAttackGroup);
				m_normalAttackGroup.InSpaceGroup.Initialize();
			}
			if (m_staticDefaultBoosterGroup != null)
			{
				m_staticDefaultBoosterGroup.InSpaceGroup = new LBFakeInspaceWeaponEquipGroup(m_ownerShip, m_staticDefaultBoosterGroup);
				m_staticDefaultBoosterGroup.InSpaceGroup.Initialize();
			}
			if (m_staticDefaultRepairerGroup != null)
			{
				m_staticDefaultRepairerGroup.InSpaceGroup = new LBFakeInspaceWeaponEquipGroup(m_ownerShip, m_staticDefaultRepairerGroup);
				m_staticDefaultRepairerGroup.InSpaceGroup.Initialize();
			}
			foreach (LBStaticWeaponEquipSlotGroup highSlotGroup in m_highSlotGroupList)
			{
				highSlotGroup.InSpaceGroup = new LBFakeInspaceWeaponEquipGroup(m_ownerShip, highSlotGroup);
				highSlotGroup.InSpaceGroup.Initialize();
			}
			foreach (LBStaticWeaponEquipSlotGroup middleSlotGroup in m_middleSlotGroupList)
			{
				middleSlotGroup.InSpaceGroup = new LBFakeInspaceWeaponEquipGroup(m_ownerShip, middleSlotGroup);
				middleSlotGroup.InSpaceGroup.Initialize();
			}
			foreach (LBStaticWeaponEquipSlotGroup lowSlotGroup in m_lowSlotGroupList)
			{
				lowSlotGroup.InSpaceGroup = new LBFakeInspaceWeaponEquipGroup(m_ownerShip, lowSlotGroup);
				lowSlotGroup.InSpaceGroup.Initialize();
			}
		}

		/// <summary>
		/// Only references are copied into the combined list, so the groups it holds are the same
		/// objects as in the per-type lists and fields.
		/// </summary>
		protected void InitAllSlotGroupCache()
		{
			foreach (LBStaticWeaponEquipSlotGroup highSlotGroup in m_highSlotGroupList)
			{
				m_allSlotGroupList.Add(highSlotGroup);
			}
			foreach (LBStaticWeaponEquipSlotGroup middleSlotGroup in m_middleSlotGroupList)
			{
				m_allSlotGroupList.Add(middleSlotGroup);
			}
			foreach (LBStaticWeaponEquipSlotGroup lowSlotGroup in m_lowSlotGroupList)
			{
				m_allSlotGroupList.Add(lowSlotGroup);
			}
			if (m_normalAttackGroup != null)
			{
				m_allSlotGroupList.Add(m_normalAttackGroup);
			}
			if (m_staticDefaultBoosterGroup != null)
			{
				m_allSlotGroupList.Add(m_staticDefaultBoosterGroup);
			}
			if (m_staticDefaultRepairerGroup != null)
			{
				m_allSlotGroupList.Add(m_staticDefaultRepairerGroup);
			}
		}
	}
}
