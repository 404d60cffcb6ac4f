/*
 * Handles a synchronized launch for an equipment group that attaches buffs to non-enemy targets,
 * following the same flow as the enemy-target group. A launch deducts fuel or energy, registers
 * its process with the owner ship and raises per-target, launch and cycle-start events. Later
 * charge, fire, end and cancel callbacks come from the process and are forwarded to subscribers.
 */
using EllaLio.ProjectX.Common.Client;
using System;

namespace EllaLio.ProjectX.Common.Client
{
	public class LBEquipGroupAttachBuf2NoenemyTargetClient : LBEquipGroupAttachBuf2NoenemyTargetBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
	{
		public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnEquipLaunch;

		public event Action<LBEquipGroupBase, StructProcessEquipLaunchBase> EventOnStartCharge;

		public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnProcessFire;

		public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchCancel;

		public LBEquipGroupAttachBuf2NoenemyTargetClient(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup)
			: base(ownerShip, staticSlotGroup)
		{
		}

		public bool OnSyncEventLaunch(LBSpaceProcessEquipAttachBufLaunch process, uint groupCDEndTime)
		{
			if (m_ownerShip.IsDead())
			{
				return false;
			}
			// The cooldown end is taken from the sync data as given, not computed here.
			m_readyForLaunchTime = groupCDEndTime;
			if (IsPlayerFlagShipWeaponEquipGroup())
			{
				((ILBInSpaceFlagShip)m_ownerShip).GetLBFlagShipBasicInfo().ChangeFuel(-process.GetCostFuel());
			}
			else
			{
				m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(-process.GetCostEnergy(), true);
			}
			// Registering the process with the ship's container and tracking it in
			// m_processingList pairs with the removal in OnProcessEnd and OnProcessCancel.
			m_ownerShip.GetLBProcessContainer().RegistProcess(process);
			m_processingList.Add(process);
			uint[] attachBufTarget = process.GetAttachBufTarget().ToArray();
			uint[] array = attachBufTarget;
			foreach (uint targetId in array)
			{
				ILBSpaceTarget spaceTargetById = m_ownerShip.GetSpaceCtx().GetSpaceTargetById(targetId);
				if (spaceTargetById != null)
				{
					FireEventOnLaunch2Target(this, spaceTargetById);
				}
			}
			if (this.EventOnEquipLaunch != null)
			{
				this.EventOnEquipLaunch(this, process);
			}
			FireEventOnLaynchCycleStart(this);
			return true;
		}

		public void OnProcessStartCharge(LBSpaceProcessEquipLaunchBase process)
		{
			// Copying the delegate to a local keeps the null check and the call on the same value,
			// and the charge struct is built only when there is a subscriber.
			Action<LBEquipGroupBase, StructProcessEquipLaunchBase> eventOnStartCharge = this.EventOnStartCharge;
			if (eventOnStartCharge != null)
			{
				StructProcessEquipLaunchBase arg = new StructProcessEquipLaunchBase(process.GetDestTarget(), process.GetChargeTime());
				eventOnStartCharge(this, arg);
			}
		}

		public void OnProcessFire(LBSpaceProcessEquipLaunchBase process)
		{
			Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> eventOnProcessFire = this.EventOnProcessFire;
			if (eventOnProcessFire != null)
			{
				eventOnProcessFire(this, process);
			}
		}

		public void OnProcessEnd(LBSpaceProcess process)
		{
			// A normal end reports the cycle end with false, while a cancel reports it with true.
			m_processingList.Remove(process);
			FireEventOnLaunchCycleEnd(this, false);
		}

		public virtual void OnProcessCancel(LBSpaceProcess process)
		{
			m_processingList.Remove(process);
			LBSpaceProcessEquipAttachBufLaunch lBSpaceProcessEquipAttachBufLaunch = process as LBSpaceProcessEquipAttachBufLaunch;
			if (lBSpaceProcessEquipAttachBufLaunch != null && this.EventOnLaunchCancel != null)
			{
				this.EventOnLaunchCancel(this, lBSpaceProcessEquipAttachBufLaunch);
			}
			FireEventOnLaunchCycleEnd(this, true);
		}

		public void OnProcessEffect(LBSpaceProcessEquipLaunchBase process, string effect)
		{
		}
	}
}
