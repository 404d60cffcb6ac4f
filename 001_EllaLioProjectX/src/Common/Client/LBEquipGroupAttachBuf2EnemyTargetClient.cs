/*
 * Handles a synchronized launch for an equipment group that attaches buffs to enemy targets.
 * OnSyncEventLaunch pays the launch cost, registers the process and announces it. The process then
 * reports back through the charge, fire, end and cancel callbacks. Each launched process stays in
 * m_processingList until OnProcessEnd or OnProcessCancel removes it.
 */
using EllaLio.ProjectX.Common.Client;
using System;

namespace EllaLio.ProjectX.Common.Client
{
	public class LBEquipGroupAttachBuf2EnemyTargetClient : LBEquipGroupAttachBuf2EnemyTargetBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
	{
		public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnEquipLaunch;

		public event Action<LBEquipGroupBase, StructProcessEquipLaunchBase> EventOnStartCharge;

		public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnProcessFire;

		public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchCancel;

		public LBEquipGroupAttachBuf2EnemyTargetClient(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup)
			: base(ownerShip, staticSlotGroup)
		{
		}

		/// <summary>
		/// Returns false and changes nothing when the owner ship is dead; otherwise it applies the
		/// launch and returns true.
		/// </summary>
		public bool OnSyncEventLaunch(LBSpaceProcessEquipAttachBufLaunch process, uint groupCDEndTime)
		{
			if (m_ownerShip.IsDead())
			{
				return false;
			}
			m_readyForLaunchTime = groupCDEndTime;
			// Player flagship weapon groups pay the process's fuel cost and every other group pays
			// its energy cost, each applied as a negative change.
			if (IsPlayerFlagShipWeaponEquipGroup())
			{
				((ILBInSpaceFlagShip)m_ownerShip).GetLBFlagShipBasicInfo().ChangeFuel(-process.GetCostFuel());
			}
			else
			{
				m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(-process.GetCostEnergy(), true);
			}
			m_ownerShip.GetLBProcessContainer().RegistProcess(process);
			m_processingList.Add(process);
			// Target ids whose lookup returns null are skipped, so a per-target event is raised
			// only for targets found in the space context; for example, ids {5, 9} with only 9
			// present raise one event.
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
			// Order of announcements: per-target events first, then the group-wide launch event,
			// then the cycle start.
			if (this.EventOnEquipLaunch != null)
			{
				this.EventOnEquipLaunch(this, process);
			}
			FireEventOnLaynchCycleStart(this);
			return true;
		}

		public void OnProcessStartCharge(LBSpaceProcessEquipLaunchBase process)
		{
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
			m_processingList.Remove(process);
			FireEventOnLaunchCycleEnd(this, false);
		}

		public virtual void OnProcessCancel(LBSpaceProcess process)
		{
			m_processingList.Remove(process);
			// The cancel event is raised only for attach-buf launch processes, but the cycle end
			// is fired, with true, for any cancelled process.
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
