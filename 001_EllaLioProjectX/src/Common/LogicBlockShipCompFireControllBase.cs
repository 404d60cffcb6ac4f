/*
 * Keeps a ship's combat targeting state: one locked target, an ordered hate list of hostile target
 * ids with per-target refresh times, and a reference-counted switch that enables or disables the
 * whole subsystem. Hits, debuffs and hostile behaviour feed targets into the hate list through
 * attackability checks, while leave-view, invisibility, faction-change and jump events remove them
 * or switch the subsystem off. A periodic tick drops hate entries that have not been refreshed
 * within a configured countdown. The launch checks for normal weapons, equipment and the super
 * weapon/equip group run self-state, subsystem, target and PVP rules in a fixed order and report
 * the first failing code through errCode. Initialize must run before PostInitialize, which
 * subscribes to events and turns the subsystem on.
 */
using Dest.Math;
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
	/// <summary>
	/// Abstract base for a ship's fire-control component; derived classes supply the view test, the
	/// locking logic and the code that sets m_isInFight, which this class only reads.
	/// </summary>
	[Serializable]
	public abstract class LogicBlockShipCompFireControllBase
	{
		/// <summary>
		/// Only the two hate collections are created here; every component reference stays null
		/// until Initialize runs.
		/// </summary>
		protected LogicBlockShipCompFireControllBase()
		{
			this.m_hateTargetObjIdList = new List<uint>();
			this.m_hateTargetTimeOutDict = new Dictionary<uint, uint>();
		}

		/// <summary>
		/// Defines what "in view" means for the owner; CheckLockTarget uses it, and
		/// IsTargetAttackable uses it when checkView is true.
		/// </summary>
		protected abstract bool CheckTargetInView(ILBSpaceTarget target);

		/// <summary>
		/// Caches the owner's sibling components so later checks can skip the lookups;
		/// PostInitialize and the IFF checks depend on these fields being set.
		/// </summary>
		public virtual bool Initialize(ILBInSpaceShip ownerShip)
		{
			this.m_ownerShip = ownerShip;
			this.m_lbIFF = this.m_ownerShip.GetLBIFF();
			this.m_lbScene = this.m_ownerShip.GetLBScene();
			this.m_lbBasicCtx = this.m_ownerShip.GetLBBasicCtx();
			this.m_lbTargetSelect = this.m_ownerShip.GetLBTargetSelect();
			return true;
		}

		/// <summary>
		/// Event subscriptions happen here and not in Initialize, so they run after the owner's
		/// components exist. The AOI component is optional, but the space object and IFF components
		/// are used without a null check.
		/// </summary>
		public virtual bool PostInitialize()
		{
			ILogicBlockShipCompAOI lbaoi = this.m_ownerShip.GetLBAOI();
			if (lbaoi != null)
			{
				lbaoi.EventOnTargetLeaveView += this.OnTargetLeaveView;
				lbaoi.EventOnOtherTargetInvisibleStart += this.OnOtherTargetInvisible;
			}
			this.m_lbSpaceObject = this.m_ownerShip.GetLBSpaceObject();
			this.m_lbSpaceObject.RegEventOnJumpingStart(new Action<ILBInSpaceShip, Vector3D>(this.OnJumpingStart));
			this.m_lbSpaceObject.RegEventOnJumpingEnd(new Action<ILBInSpaceShip>(this.OnJumpingEnd));
			this.m_lbSpaceObject.RegEventOnInvsibleStart(new Action<ILBInSpaceShip>(this.OnInvsibleStart));
			this.m_lbIFF.EventOnNpcFactionInfoChanged += this.OnSelfFactionInfoChanged;
			// This is the first +1 on the reference count, taking it from 0 to 1 and switching the
			// subsystem on.
			this.EnableSubSystem(true);
			return true;
		}

		/// <summary>
		/// Reference-counted enable: each false adds -1 and each true adds +1, and the flag flips
		/// only when the count crosses zero. For example, after PostInitialize the count is 1; a
		/// jump start drops it to 0, which disables the subsystem and clears the lock and hate
		/// list; the jump end raises it back to 1. Calls must therefore be balanced.
		/// </summary>
		protected virtual void EnableSubSystem(bool isEnable)
		{
			this.m_isSubSystemEnableRef += ((!isEnable) ? -1 : 1);
			if (!this.m_isSubSystemEnable && this.m_isSubSystemEnableRef > 0)
			{
				this.m_isSubSystemEnable = true;
			}
			else if (this.m_isSubSystemEnable && this.m_isSubSystemEnableRef <= 0)
			{
				// Turning off discards all targeting state, so nothing stale is left when the
				// subsystem comes back on.
				this.m_isSubSystemEnable = false;
				this.ClearLockTarget();
				this.ClearHateTargetList();
			}
			// The super weapon/equip group is set to isEnable on every call, including calls that
			// do not change the reference count across zero.
			LBSuperWeaponEquipGroupBase superWeaponEquipGroup = this.m_ownerShip.GetLBInSpaceWeaponEquip().GetSuperWeaponEquipGroup();
			if (superWeaponEquipGroup != null)
			{
				superWeaponEquipGroup.SetSuperWeaponEquipSystemActive(isEnable);
			}
		}

		public bool IsInFight()
		{
			return this.m_isInFight;
		}

		/// <summary>
		/// An id of 0 means no lock. A non-zero id can still return null if the space context no
		/// longer resolves it.
		/// </summary>
		public ILBSpaceTarget GetLockedTarget()
		{
			if (this.m_lockedTargetObjId == 0u)
			{
				return null;
			}
			return this.m_ownerShip.GetSpaceCtx().GetSpaceTargetById(this.m_lockedTargetObjId);
		}

		/// <summary>
		/// Priority order: the locked target if it is still attackable (view checked, friends
		/// excluded), otherwise the oldest hate-list entry. The hate-list entry is returned without
		/// any attackability check and may be null if its id no longer resolves.
		/// </summary>
		public ILBSpaceTarget GetFirstPriorityEnemyTarget()
		{
			ILBSpaceTarget lockedTarget = this.GetLockedTarget();
			int errCode;
			if (lockedTarget != null && this.IsTargetAttackable(lockedTarget, true, out errCode, false))
			{
				return lockedTarget;
			}
			if (this.m_hateTargetObjIdList.Count == 0)
			{
				return null;
			}
			return this.m_ownerShip.GetSpaceCtx().GetSpaceTargetById(this.m_hateTargetObjIdList[0]);
		}

		/// <summary>
		/// Gate for locking, checked in this order: subsystem on, target present, alive, not
		/// frozen, not jumping, not invisible, in view, not a friend, PVP rules, no not-attackable
		/// flag, and not a player when the owner is set never to fight players. Unlike
		/// IsTargetAttackable, it checks the subsystem flag but not IsWaitForRemove, and it always
		/// checks view.
		/// </summary>
		public virtual bool CheckLockTarget(ILBSpaceTarget target, out int errCode)
		{
			errCode = 0;
			if (!this.m_isSubSystemEnable)
			{
				errCode = -709;
				return false;
			}
			if (target == null)
			{
				errCode = -602;
				return false;
			}
			if (target.IsDead())
			{
				errCode = -605;
				return false;
			}
			if (target.IsStateFreeze())
			{
				errCode = -615;
				return false;
			}
			if (target.IsInJumping())
			{
				errCode = -623;
				return false;
			}
			if (target.IsInvisible())
			{
				errCode = -622;
				return false;
			}
			if (!this.CheckTargetInView(target))
			{
				errCode = -601;
				return false;
			}
			if (this.m_ownerShip.GetLBIFF().GetIFFStateForTarget(target) == IFFState.Friend)
			{
				errCode = -606;
				return false;
			}
			// CheckPVPTargetValid writes its own error code, so no code is assigned here.
			if (!this.CheckPVPTargetValid(target, true, out errCode))
			{
				return false;
			}
			if (target.IsWithNotAttackableFlag())
			{
				errCode = -618;
				return false;
			}
			if (target.IsPlayerShip() && this.IsNeverFight2Player())
			{
				errCode = -618;
				return false;
			}
			return true;
		}

		/// <summary>
		/// The base implementation locks nothing and returns 0; derived classes provide the real
		/// locking.
		/// </summary>
		public virtual int TryLockTarget(ILBSpaceTarget target, bool forceNormalAttackRun = false, bool lockTargetByManualOpt = false)
		{
			return 0;
		}

		public virtual int TryLockTargetWithDelay(ILBSpaceTarget target, uint delayTime)
		{
			return 0;
		}

		/// <summary>
		/// The previous target is notified before the id is overwritten, because GetLockedTarget
		/// reads m_lockedTargetObjId. Reversing these steps would notify the new target of a clear
		/// instead of the old one. The target parameter is dereferenced and must not be null.
		/// </summary>
		protected void SetLockTarget(ILBSpaceTarget target)
		{
			ILBSpaceTarget lockedTarget = this.GetLockedTarget();
			if (lockedTarget != null)
			{
				lockedTarget.OnClearLockedByOtherTarget(this.m_ownerShip);
			}
			this.m_lockedTargetObjId = target.GetObjectId();
			this.FireEventOnLockTarget(target);
			target.OnLockedByOtherTarget(this.m_ownerShip);
			int errCode;
			// Locking puts an attackable target into the hate list, so it shares the same timeout
			// and priority handling as targets that attacked the owner.
			if (this.IsTargetAttackable(target, true, out errCode, false))
			{
				this.TryAddTargetToHateList(target);
			}
		}

		/// <summary>
		/// Takes the locked target out of the hate list as well. If the id no longer resolves, the
		/// null target is passed on and the hate entry is left in place. The target is not sent a
		/// clear-lock notification here.
		/// </summary>
		public void ClearLockTarget()
		{
			if (this.m_lockedTargetObjId == 0u)
			{
				return;
			}
			ILBSpaceTarget lockedTarget = this.GetLockedTarget();
			this.RemoveTargetFromHateList(lockedTarget);
			this.m_lockedTargetObjId = 0u;
		}

		public void OnLockedByOtherTarget(ILBSpaceTarget srcTarget)
		{
			this.FireEventOnLockedByOtherTarget(srcTarget);
		}

		public void OnClearLockedByOtherTarget(ILBSpaceTarget srcTarget)
		{
			this.FireEventOnClearLockedByOtherTarget(srcTarget);
		}

		/// <summary>
		/// Wipes the hate list, lock and last attacker, then disables the subsystem for 5000 time
		/// units. The delayed +1 balances the -1 so the reference count returns to its prior value.
		/// </summary>
		public void ClearAllTarget()
		{
			this.ClearHateTargetList();
			this.m_lockedTargetObjId = 0u;
			this.m_lastAttackMeSrcTargetObjId = 0u;
			this.EnableSubSystem(false);
			LogicBlockShipCompDelayExec lbdelayExec = this.m_ownerShip.GetLBDelayExec();
			lbdelayExec.DelayExec(delegate
			{
				this.EnableSubSystem(true);
			}, 5000u);
		}

		/// <summary>
		/// Drops the lock only if it points at this target, then removes the target from the hate
		/// list; used when a hated target changes faction.
		/// </summary>
		public void RemoveTarget(ILBSpaceTarget target)
		{
			if (this.m_lockedTargetObjId != 0u && this.m_lockedTargetObjId == target.GetObjectId())
			{
				this.m_lockedTargetObjId = 0u;
			}
			this.RemoveTargetFromHateList(target);
		}

		/// <summary>
		/// Ignored while the subsystem is off. The last-update time moves only when an entry was
		/// actually removed, so observers of GetHateTargetListLastUpdateTime see only real changes.
		/// </summary>
		protected virtual void OnTargetLeaveView(ILBSpaceTarget target)
		{
			if (!this.m_isSubSystemEnable)
			{
				return;
			}
			if (this.m_lastAttackMeSrcTargetObjId != 0u && this.m_lastAttackMeSrcTargetObjId == target.GetObjectId())
			{
				this.m_lastAttackMeSrcTargetObjId = 0u;
			}
			if (this.RemoveTargetFromHateList(target))
			{
				this.m_hateTargetListLastUpdateTime = this.m_ownerShip.GetSpaceCtx().GetCurrTime();
			}
			if (this.m_lockedTargetObjId == target.GetObjectId())
			{
				this.OnLockedTargetLost();
			}
		}

		/// <summary>
		/// Hook for when the locked target leaves view. The base notifies the target and clears the
		/// id; overrides can add behaviour such as picking a new target.
		/// </summary>
		protected virtual void OnLockedTargetLost()
		{
			ILBSpaceTarget lockedTarget = this.GetLockedTarget();
			if (lockedTarget != null)
			{
				lockedTarget.OnClearLockedByOtherTarget(this.m_ownerShip);
			}
			this.m_lockedTargetObjId = 0u;
		}

		/// <summary>
		/// General attackability test shared by the hate list and the launch checks. With onlyEnemy
		/// false only friends are rejected, so neutrals pass; with onlyEnemy true anything that is
		/// not an enemy fails with the same code.
		/// </summary>
		protected bool IsTargetAttackable(ILBSpaceTarget target, bool checkView, out int errCode, bool onlyEnemy = false)
		{
			errCode = 0;
			if (target == null)
			{
				errCode = -602;
				return false;
			}
			if (target.IsWaitForRemove())
			{
				errCode = -604;
				return false;
			}
			if (target.IsDead())
			{
				errCode = -605;
				return false;
			}
			if (target.IsStateFreeze())
			{
				errCode = -615;
				return false;
			}
			if (target.IsInJumping())
			{
				errCode = -623;
				return false;
			}
			if (target.IsInvisible())
			{
				errCode = -622;
				return false;
			}
			if (checkView && !this.CheckTargetInView(target))
			{
				errCode = -601;
				return false;
			}
			LogicBlockShipCompIFFBase lbiff = this.m_ownerShip.GetLBIFF();
			IFFState iffstateForTarget = lbiff.GetIFFStateForTarget(target);
			if ((!onlyEnemy && iffstateForTarget == IFFState.Friend) || (onlyEnemy && iffstateForTarget != IFFState.Enemy))
			{
				errCode = -606;
				return false;
			}
			if (!this.CheckPVPTargetValid(target, true, out errCode))
			{
				return false;
			}
			if (target.IsWithNotAttackableFlag())
			{
				errCode = -618;
				return false;
			}
			if (target.IsPlayerShip() && this.IsNeverFight2Player())
			{
				errCode = -618;
				return false;
			}
			return true;
		}

		/// <summary>
		/// If the same attacker hits again while the owner is in fight, only its refresh time is
		/// updated. Otherwise the attacker is recorded and sent through OnHostileBehavior, which
		/// decides whether it joins the hate list.
		/// </summary>
		protected virtual void OnAttachDebufByTarget(ILBSpaceTarget srcTarget)
		{
			if (!this.m_isSubSystemEnable)
			{
				return;
			}
			if (this.m_ownerShip.GetLBBasicCtx().IsDead())
			{
				return;
			}
			if (this.m_lastAttackMeSrcTargetObjId == srcTarget.GetObjectId() && this.m_isInFight)
			{
				this.UpdateHateTargetTimeOut(srcTarget);
				return;
			}
			this.m_lastAttackMeSrcTargetObjId = srcTarget.GetObjectId();
			this.OnHostileBehavior(srcTarget);
		}

		/// <summary>
		/// Same flow as OnAttachDebufByTarget; the critical flag and damage info are not used by
		/// the base implementation.
		/// </summary>
		protected virtual void OnHitByTarget(ILBSpaceTarget srcTarget, bool isCritical, LBBulletDamageInfo damageInfo)
		{
			if (!this.m_isSubSystemEnable)
			{
				return;
			}
			if (this.m_ownerShip.GetLBBasicCtx().IsDead())
			{
				return;
			}
			if (this.m_lastAttackMeSrcTargetObjId == srcTarget.GetObjectId() && this.m_isInFight)
			{
				this.UpdateHateTargetTimeOut(srcTarget);
				return;
			}
			this.m_lastAttackMeSrcTargetObjId = srcTarget.GetObjectId();
			this.OnHostileBehavior(srcTarget);
		}

		/// <summary>
		/// Does not check attackability itself; callers such as OnHostileBehavior and SetLockTarget
		/// do. A new id is appended to the end, so GetFirstPriorityEnemyTarget favours the earliest
		/// entry. An existing id only has its refresh time updated.
		/// </summary>
		public void TryAddTargetToHateList(ILBSpaceTarget target)
		{
			if (target == null)
			{
				return;
			}
			if (!this.m_hateTargetObjIdList.Contains(target.GetObjectId()))
			{
				if (this.m_ownerShip.IsPlayerShip())
				{
					CommonLogHelper.LogImp.DebugLog(true, "LogicBlockShipCompFireControllBase::TryAddTargetToHateList Player ObjId={0} targetObj={1}", new object[]
					{
						this.m_ownerShip.GetObjectId(),
						target.GetObjectId()
					});
				}
				this.m_hateTargetObjIdList.Add(target.GetObjectId());
				this.m_hateTargetListLastUpdateTime = this.m_ownerShip.GetSpaceCtx().GetCurrTime();
				if (target.IsNpcShip())
				{
					this.m_hateNpcTargetCount++;
				}
				this.UpdateHateTargetTimeOut(target);
				// The owner's IFF is told about the hostility, so the target's IFF state can
				// change as a result of joining the hate list.
				this.m_lbIFF.OnHostileBehavior(target);
				ILBInSpaceShip ilbinSpaceShip = target as ILBInSpaceShip;
				if (ilbinSpaceShip != null)
				{
					LogicBlockShipCompIFFBase lbiff = ilbinSpaceShip.GetLBIFF();
					// Subscribing to the target's faction changes lets OnTargetFactionInfoChanged
					// remove it once its faction changes. RemoveTargetFromHateList and
					// ClearHateTargetList undo this subscription.
					lbiff.EventOnNpcFactionInfoChanged += this.OnTargetFactionInfoChanged;
				}
				if (this.EventOnTargetAdd2HateList != null)
				{
					this.EventOnTargetAdd2HateList(target, this.m_ownerShip);
				}
			}
			else
			{
				this.UpdateHateTargetTimeOut(target);
			}
		}

		/// <summary>
		/// Returns true only if the id was in the list. The refresh-time entry, the faction
		/// subscription and a matching last-attacker id are cleared even when it was not. The NPC
		/// counter is decremented only on a real removal, which keeps it matched with the increment
		/// in TryAddTargetToHateList.
		/// </summary>
		protected bool RemoveTargetFromHateList(ILBSpaceTarget target)
		{
			if (target == null)
			{
				return false;
			}
			bool isRemoved = this.m_hateTargetObjIdList.Remove(target.GetObjectId());
			this.m_hateTargetTimeOutDict.Remove(target.GetObjectId());
			if (isRemoved && this.m_ownerShip.IsPlayerShip())
			{
				CommonLogHelper.LogImp.DebugLog(true, "LogicBlockShipCompFireControllBase::RemoveTargetFromHateList Player ObjId={0} targetObj={1}", new object[]
				{
					this.m_ownerShip.GetObjectId(),
					target.GetObjectId()
				});
			}
			ILBInSpaceShip ilbinSpaceShip = target as ILBInSpaceShip;
			if (ilbinSpaceShip != null)
			{
				LogicBlockShipCompIFFBase lbiff = ilbinSpaceShip.GetLBIFF();
				lbiff.EventOnNpcFactionInfoChanged -= this.OnTargetFactionInfoChanged;
			}
			if (this.m_lastAttackMeSrcTargetObjId != 0u && this.m_lastAttackMeSrcTargetObjId == target.GetObjectId())
			{
				this.m_lastAttackMeSrcTargetObjId = 0u;
			}
			if (isRemoved && target.IsNpcShip())
			{
				this.m_hateNpcTargetCount--;
			}
			return isRemoved;
		}

		/// <summary>
		/// Unsubscribes only from ids that still resolve to ships before clearing. The
		/// last-attacker id and the last-update time are left unchanged.
		/// </summary>
		protected void ClearHateTargetList()
		{
			foreach (uint objectId in this.m_hateTargetObjIdList)
			{
				ILBSpaceTarget spaceTargetById = this.m_ownerShip.GetSpaceCtx().GetSpaceTargetById(objectId);
				ILBInSpaceShip ilbinSpaceShip = spaceTargetById as ILBInSpaceShip;
				if (ilbinSpaceShip != null)
				{
					LogicBlockShipCompIFFBase lbiff = ilbinSpaceShip.GetLBIFF();
					lbiff.EventOnNpcFactionInfoChanged -= this.OnTargetFactionInfoChanged;
				}
			}
			this.m_hateTargetObjIdList.Clear();
			this.m_hateTargetTimeOutDict.Clear();
			this.m_hateNpcTargetCount = 0;
		}

		/// <summary>
		/// Refreshes the entry using the current space time; a null target is ignored.
		/// </summary>
		public void UpdateHateTargetTimeOut(ILBSpaceTarget target)
		{
			if (target == null)
			{
				return;
			}
			this.UpdateHateTargetTimeOut(target, this.m_ownerShip.GetSpaceCtx().GetCurrTime());
		}

		/// <summary>
		/// Writes the entry unconditionally, so a refresh-time entry can exist for an id that is
		/// not in the hate list, for example when a repeat attacker's refresh arrives after its
		/// hate entry was removed.
		/// </summary>
		public void UpdateHateTargetTimeOut(ILBSpaceTarget target, uint currTime)
		{
			this.m_hateTargetTimeOutDict[target.GetObjectId()] = currTime;
		}

		/// <summary>
		/// Returns 0 when the target has no refresh entry. The dictionary holds the last refresh
		/// time, not a deadline.
		/// </summary>
		public uint GetHateTargetTimeOutByTarget(ILBSpaceTarget target)
		{
			uint result = 0u;
			this.m_hateTargetTimeOutDict.TryGetValue(target.GetObjectId(), out result);
			return result;
		}

		/// <summary>
		/// Entry point for hostility from any source. The target must be attackable and in view,
		/// and the owner must not be jumping, before it is added to the hate list.
		/// </summary>
		public virtual void OnHostileBehavior(ILBSpaceTarget target)
		{
			if (!this.m_isSubSystemEnable)
			{
				return;
			}
			int errCode;
			if (!this.IsTargetAttackable(target, true, out errCode, false))
			{
				return;
			}
			if (this.m_ownerShip.GetLBSpaceObject().IsInJumping())
			{
				return;
			}
			this.TryAddTargetToHateList(target);
		}

		public virtual void OnKillOtherTarget(ILBSpaceTarget target)
		{
			this.FireEventOnKillOtherTarget(target);
		}

		/// <summary>
		/// Runs at most once per 5000 time units and only while in fight. Iterating backwards lets
		/// RemoveTargetFromHateList shrink the list without skipping entries. Ids that no longer
		/// resolve are left untouched.
		/// </summary>
		protected void TickHostileBehaviorTimeOut()
		{
			uint currTime = this.m_ownerShip.GetSpaceCtx().GetCurrTime();
			if (this.m_hateTargetListTickTime + 5000u > currTime)
			{
				return;
			}
			this.m_hateTargetListTickTime = currTime;
			if (!this.m_isInFight)
			{
				return;
			}
			if (this.m_hateTargetObjIdList.Count == 0)
			{
				return;
			}
			for (int i = this.m_hateTargetObjIdList.Count - 1; i >= 0; i--)
			{
				ILBSpaceTarget spaceTargetById = this.m_ownerShip.GetSpaceCtx().GetSpaceTargetById(this.m_hateTargetObjIdList[i]);
				if (spaceTargetById != null)
				{
					uint lastRefreshTime;
					// Example: with a countdown of 30000 and a last refresh at 10000, the entry
					// expires once currTime exceeds 40000. An entry with no refresh time never
					// expires here.
					if (this.m_hateTargetTimeOutDict.TryGetValue(spaceTargetById.GetObjectId(), out lastRefreshTime) && lastRefreshTime + this.GetConstHostileBehaviorCountDown() < currTime)
					{
						// When only the locked target is left and it has timed out, removal is
						// handed to OnLastLockedHateTargetHBTimeOut and the loop stops.
						if (this.m_lockedTargetObjId == spaceTargetById.GetObjectId() && this.m_hateTargetObjIdList.Count == 1)
						{
							this.OnLastLockedHateTargetHBTimeOut();
							break;
						}
						this.RemoveTargetFromHateList(spaceTargetById);
						CommonLogHelper.LogImp.DebugLog(false, "LogicBlockShipCompFireControllBase::TickHostileBehaviorTimeOut RemoveTargetFromHateList OwnerObjId={0} targetObjId={1}", new object[]
						{
							this.m_ownerShip.GetObjectId(),
							spaceTargetById.GetObjectId()
						});
					}
				}
			}
		}

		protected virtual void OnLastLockedHateTargetHBTimeOut()
		{
		}

		public bool CheckTargetInHateTargetList(ILBSpaceTarget target)
		{
			return this.m_hateTargetObjIdList.Contains(target.GetObjectId());
		}

		/// <summary>
		/// Returns a new list in hate order, so callers can change the hate list while using it.
		/// Ids that no longer resolve appear as null entries.
		/// </summary>
		public IEnumerable<ILBSpaceTarget> GetHateTargetList()
		{
			List<ILBSpaceTarget> hateTargetList = new List<ILBSpaceTarget>();
			foreach (uint id in this.m_hateTargetObjIdList)
			{
				hateTargetList.Add(this.m_ownerShip.GetSpaceCtx().GetSpaceTargetById(id));
			}
			return hateTargetList;
		}

		public uint GetHateTargetListLastUpdateTime()
		{
			return this.m_hateTargetListLastUpdateTime;
		}

		public int GetHateTargetListCount()
		{
			return this.m_hateTargetObjIdList.Count;
		}

		/// <summary>
		/// Tests the refresh-time dictionary rather than the hate list, so it reflects recent
		/// refreshes, and it is false whenever m_isInFight is false.
		/// </summary>
		public bool IsTargetFightingWithMe(ILBSpaceTarget target)
		{
			return this.m_isInFight && this.m_hateTargetTimeOutDict.ContainsKey(target.GetObjectId());
		}

		public uint GetConstHostileBehaviorCountDown()
		{
			// The configured value is multiplied by 1000 to match the units of GetCurrTime; a
			// configured 30 becomes 30000.
			return (uint)(ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_PlayerHostileBehaviorCountDown).Value * 1000);
		}

		/// <summary>
		/// A hired captain ship counts as a player only when it has a master ship; it is cast as an
		/// NPC ship to reach that master.
		/// </summary>
		public bool IsFightingWithPlayer()
		{
			if (!this.m_isInFight)
			{
				return false;
			}
			foreach (uint id in this.m_hateTargetObjIdList)
			{
				ILBSpaceTarget spaceTargetById = this.m_ownerShip.GetSpaceCtx().GetSpaceTargetById(id);
				if (spaceTargetById != null)
				{
					if (spaceTargetById.IsPlayerShip())
					{
						return true;
					}
					if (spaceTargetById.IsHiredCaptainShip())
					{
						ILBInSpacePlayerShip masterShip = (spaceTargetById as ILBInSpaceNpcShip).GetLBWingShipCtrlStub().GetMasterShip();
						if (masterShip != null)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// OnJumpingStart and OnJumpingEnd form a -1/+1 pair on the subsystem reference count for
		/// the length of a jump.
		/// </summary>
		protected void OnJumpingStart(ILBInSpaceShip ship, Vector3D dest)
		{
			this.EnableSubSystem(false);
		}

		protected void OnJumpingEnd(ILBInSpaceShip ship)
		{
			this.EnableSubSystem(true);
		}

		/// <summary>
		/// When the owner turns invisible, targeting state is dropped and two auto-run modes are
		/// switched off; the subsystem reference count is left as it is.
		/// </summary>
		protected void OnInvsibleStart(ILBInSpaceShip ownerShip)
		{
			this.ClearLockTarget();
			this.ClearHateTargetList();
			this.EnableHighSlotAutoRun(false);
			this.EnableNormalAttackAutoRun(false);
		}

		/// <summary>
		/// Another target turning invisible is handled like that target leaving view.
		/// </summary>
		protected void OnOtherTargetInvisible(ILBSpaceTarget target)
		{
			this.OnTargetLeaveView(target);
		}

		protected bool IsCurrentScenePVPEnable()
		{
			int errCode = 0;
			return this.m_lbScene.IsPVPEnable(out errCode);
		}

		/// <summary>
		/// Applies only when target selection classes the target as a PVP target; any other target
		/// passes with code 0. It checks the owner's level, then the level of the player behind the
		/// target (the target itself or a wing ship's master), then the protection buff. The
		/// scene's PVP permission is checked only for hostile actions, and that call supplies its
		/// own error code.
		/// </summary>
		public bool CheckPVPTargetValid(ILBSpaceTarget target, bool isHostile, out int errCode)
		{
			errCode = 0;
			if (this.m_lbTargetSelect.IsPVPTarget(target))
			{
				int pvpMinLevel = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_PVPTargetPlayerLevelMin).Value;
				ILBInSpacePlayerShip ownerPlayerShip = this.m_ownerShip as ILBInSpacePlayerShip;
				if (ownerPlayerShip.GetLBPlayerInfo().GetPlayerLevel() < pvpMinLevel)
				{
					errCode = -620;
					return false;
				}
				ILBInSpacePlayerShip targetPlayerShip = null;
				if (target.IsPlayerShip())
				{
					targetPlayerShip = (target as ILBInSpacePlayerShip);
				}
				else
				{
					targetPlayerShip = (target as ILBInSpaceNpcShip).GetLBWingShipCtrlStub().GetMasterShip();
				}
				if (targetPlayerShip != null && targetPlayerShip.GetLBPlayerInfo().GetPlayerLevel() < pvpMinLevel)
				{
					errCode = -621;
					return false;
				}
				if (targetPlayerShip != null && targetPlayerShip.GetLBBufContainer().GetFirstBuffByGamePlayFlag(BufGamePlayFlag.BufGamePlayFlag_PVPProtectFlag) != null)
				{
					errCode = -626;
					return false;
				}
				if (isHostile && !this.m_lbScene.IsPVPEnable(out errCode))
				{
					return false;
				}
			}
			return true;
		}

		private void OnTargetFactionInfoChanged(ILBSpaceTarget target)
		{
			this.RemoveTarget(target);
		}

		/// <summary>
		/// A change to the owner's own faction invalidates every hostility decision, so all targets
		/// are cleared and the subsystem pauses for the ClearAllTarget delay.
		/// </summary>
		private void OnSelfFactionInfoChanged(ILBSpaceTarget target)
		{
			this.ClearAllTarget();
		}

		/// <summary>
		/// Counts the NPC ships currently in the hate list, kept in step by the add and remove
		/// paths.
		/// </summary>
		public int GetNpcCountInHateList()
		{
			return this.m_hateNpcTargetCount;
		}

		public bool IsNormalAttackAutoRun()
		{
			return this.m_enableNormalAttackAutoRun;
		}

		public bool IsHighSlotAutoRun()
		{
			return this.m_enableHighSlotAutoRun;
		}

		public bool IsSuperWeaponEquipAutoRun()
		{
			return this.m_enableSuperWeaponAutoRun;
		}

		public bool IsMiddleSlotAutoRun()
		{
			return this.m_enableMiddleSlotAutoRun;
		}

		public bool IsNeverFight2Player()
		{
			return this.m_neverFight2Player;
		}

		public void EnableNormalAttackAutoRun(bool isEnable)
		{
			this.m_enableNormalAttackAutoRun = isEnable;
		}

		/// <summary>
		/// This is the only auto-run setter that subclasses can override.
		/// </summary>
		public virtual void EnableHighSlotAutoRun(bool isEnable)
		{
			this.m_enableHighSlotAutoRun = isEnable;
		}

		public void EnableSuperWeaponEquipAutoRun(bool isEnable)
		{
			this.m_enableSuperWeaponAutoRun = isEnable;
		}

		public void EnableMiddleSlotAutoRun(bool isEnable)
		{
			this.m_enableMiddleSlotAutoRun = isEnable;
		}

		/// <summary>
		/// The flag can only be set on NPC-owned ships; for other owners the call does nothing.
		/// </summary>
		public void SetNeverFight2Player(bool enable)
		{
			if (this.m_ownerShip.IsNpcShip())
			{
				this.m_neverFight2Player = enable;
			}
		}

		/// <summary>
		/// Checks run in order and stop at the first failure: group exists, owner's own state,
		/// subsystem on, group not already working, energy full, target rules for the group's kind,
		/// then the group's own readiness.
		/// </summary>
		public bool CheckForLaunchSuperWeaponEquipGroup(uint targetObjId, out int errCode, bool needLog = true)
		{
			errCode = 0;
			LBSuperWeaponEquipGroupBase superWeaponEquipGroup = this.m_ownerShip.GetLBInSpaceWeaponEquip().GetSuperWeaponEquipGroup();
			if (superWeaponEquipGroup == null)
			{
				errCode = -733;
				return false;
			}
			if (!this.CheckSelfShipStateForWeaponEquipLaunch(superWeaponEquipGroup, out errCode))
			{
				return false;
			}
			if (!this.m_isSubSystemEnable)
			{
				errCode = -709;
				return false;
			}
			if (superWeaponEquipGroup.IsWorking())
			{
				errCode = -628;
				return false;
			}
			if (!superWeaponEquipGroup.IsEnergyFull())
			{
				errCode = -630;
				return false;
			}
			if (!this.CheckTargetValidForSuperWeaponEquipLaunch(targetObjId, out errCode, needLog))
			{
				return false;
			}
			if (!superWeaponEquipGroup.IsReadyForLaunch(out errCode))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Chooses between super-weapon and super-equip target rules based on what the group
		/// reports it is.
		/// </summary>
		public bool CheckTargetValidForSuperWeaponEquipLaunch(uint targetObjId, out int errCode, bool needLog = true)
		{
			LBSuperWeaponEquipGroupBase superWeaponEquipGroup = this.m_ownerShip.GetLBInSpaceWeaponEquip().GetSuperWeaponEquipGroup();
			if (superWeaponEquipGroup.IsSuperWeapon())
			{
				return this.CheckTargetValidForSuperWeaponLaunch(targetObjId, out errCode, needLog);
			}
			return this.CheckTargetValidForSuperEquipLaunch(targetObjId, out errCode, needLog);
		}

		/// <summary>
		/// Drone and missile groups take no explicit target; they need some attackable enemy within
		/// maximum fire range, taking the scene's PVP setting into account. Laser, railgun, plasma
		/// and cannon groups need a resolvable, attackable target the group accepts. Other
		/// categories, or a missing group, fail with code 0.
		/// </summary>
		protected bool CheckTargetValidForSuperWeaponLaunch(uint targetObjId, out int errCode, bool needLog = true)
		{
			errCode = 0;
			LBSuperWeaponGroupBase superWeaponGroup = this.m_ownerShip.GetLBInSpaceWeaponEquip().GetSuperWeaponGroup();
			if (superWeaponGroup == null)
			{
				return false;
			}
			WeaponCategory weaponCategory = superWeaponGroup.GetWeaponCategory();
			if (weaponCategory != WeaponCategory.WeaponCategory_Drone && weaponCategory != WeaponCategory.WeaponCategory_Missile)
			{
				if (weaponCategory != WeaponCategory.WeaponCategory_Laser)
				{
					if (weaponCategory != WeaponCategory.WeaponCategory_Railgun)
					{
						if (weaponCategory != WeaponCategory.WeaponCategory_Plasma)
						{
							if (weaponCategory != WeaponCategory.WeaponCategory_Cannon)
							{
								return false;
							}
						}
					}
				}
				ILBSpaceTarget spaceTargetById = this.m_ownerShip.GetSpaceCtx().GetSpaceTargetById(targetObjId);
				if (spaceTargetById == null)
				{
					errCode = -602;
					if (needLog)
					{
						CommonLogHelper.LogImp.DebugLog(true, "FireControll.CheckForLaunchSuperWeaponEquipGroup failed. Can not find target.", new object[0]);
					}
					return false;
				}
				if (!this.IsTargetAttackable(spaceTargetById, true, out errCode, false))
				{
					if (needLog)
					{
						CommonLogHelper.LogImp.DebugLog(true, "FireControll.CheckForLaunchSuperWeaponEquipGroup failed. The target is not attackable.", new object[0]);
					}
					return false;
				}
				if (!superWeaponGroup.IsTargetValid(spaceTargetById, out errCode))
				{
					if (needLog)
					{
						CommonLogHelper.LogImp.DebugLog(true, "FireControll.CheckForLaunchSuperWeaponEquipGroup failed. The weaponGroup is not valid for target.", new object[0]);
					}
					return false;
				}
				return true;
			}
			else
			{
				if (!superWeaponGroup.IsExistAttackEnemyOnFireRangeMax(this.IsCurrentScenePVPEnable()))
				{
					errCode = -625;
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Self-directed function types pass without needing a target. Enemy-directed types need a
		/// resolvable, attackable target that the group accepts. Any type not listed, or a missing
		/// group, fails with code 0.
		/// </summary>
		protected bool CheckTargetValidForSuperEquipLaunch(uint targetObjId, out int errCode, bool needLog = true)
		{
			errCode = 0;
			LBSuperEquipGroupBase superEquipGroup = this.m_ownerShip.GetLBInSpaceWeaponEquip().GetSuperEquipGroup();
			if (superEquipGroup == null)
			{
				return false;
			}
			SuperEquipFunctionType functionType = superEquipGroup.GetConfInfo().FunctionType;
			switch (functionType)
			{
			case SuperEquipFunctionType.SuperEquipFunctionType_AttachBuf2Self:
			case SuperEquipFunctionType.SuperEquipFunctionType_AddEnergyAndAttachBuf:
			case SuperEquipFunctionType.SuperEquipFunctionType_AddShieldAndAttachBuf:
			case SuperEquipFunctionType.SuperEquipFunctionType_BlinkAndAttachBuf2Self:
			case SuperEquipFunctionType.SuperEquipFunctionType_ShipShield2ShieldExAndAttachBuff2Self:
			case SuperEquipFunctionType.SuperEquipFunctionType_ClearCDAndAttachBuff2Self:
			case SuperEquipFunctionType.SuperEquipFunctionType_BlinkAndAoeAttachBuf2Target:
			case SuperEquipFunctionType.SuperEquipFunctionType_DamageRebound:
			case SuperEquipFunctionType.SuperEquipFunctionType_AddShieldWhenEnergyCosting:
			case SuperEquipFunctionType.SuperEquipFunctionType_AddExtraShieldByCurrEnergy:
			case SuperEquipFunctionType.SuperEquipFunctionType_AntiJumpingForceShield:
			case SuperEquipFunctionType.SuperEquipFunctionType_TransformToTeleportTunnel:
				break;
			case SuperEquipFunctionType.SuperEquipFunctionType_AttachBuf2Enemy:
			case SuperEquipFunctionType.SuperEquipFunctionType_AoeAndAttachBuf:
			case SuperEquipFunctionType.SuperEquipFunctionType_ChannelMakeDamageAndAttachBuff:
			case SuperEquipFunctionType.SuperEquipFunctionType_PeriodicDamageAndRecovrgyEnergy:
			case SuperEquipFunctionType.SuperEquipFunctionType_TranslateEnergyFromDamageOfTarget:
			{
				ILBSpaceTarget spaceTargetById = this.m_ownerShip.GetSpaceCtx().GetSpaceTargetById(targetObjId);
				if (spaceTargetById == null)
				{
					errCode = -602;
					if (needLog)
					{
						CommonLogHelper.LogImp.DebugLog(true, "FireControll.CheckForLaunchSuperWeaponEquipGroup failed. Can not find target.", new object[0]);
					}
					return false;
				}
				if (!this.IsTargetAttackable(spaceTargetById, true, out errCode, false))
				{
					if (needLog)
					{
						CommonLogHelper.LogImp.DebugLog(true, "FireControll.CheckForLaunchSuperWeaponEquipGroup failed. The target is not attackable.", new object[0]);
					}
					return false;
				}
				if (!superEquipGroup.IsTargetValid(spaceTargetById, out errCode))
				{
					if (needLog)
					{
						CommonLogHelper.LogImp.DebugLog(true, "FireControll.CheckForLaunchSuperWeaponEquipGroup failed. The weaponGroup is not valid for target.", new object[0]);
					}
					return false;
				}
				return true;
			}
			default:
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns 0 when the ship has no normal attack weapon group.
		/// </summary>
		public float GetNormalFireRangeMax()
		{
			LBWeaponGroupBase normalAttackWeaponGroup = this.m_ownerShip.GetLBInSpaceWeaponEquip().GetNormalAttackWeaponGroup();
			if (normalAttackWeaponGroup != null)
			{
				return this.m_ownerShip.GetLBInSpaceWeaponEquip().GetNormalAttackWeaponGroup().GetFireRangeMax();
			}
			return 0f;
		}

		/// <summary>
		/// Order: owner's own state, subsystem, the weapon's own target check, general
		/// attackability with view, then readiness. The first failure's code is returned.
		/// </summary>
		public bool CheckForLaunchWeaponGroup(LBWeaponGroupBase weaponGroup, ILBSpaceTarget target, out int errCode)
		{
			errCode = 0;
			if (!this.CheckSelfShipStateForWeaponEquipLaunch(weaponGroup, out errCode))
			{
				return false;
			}
			if (!this.m_isSubSystemEnable)
			{
				errCode = -709;
				return false;
			}
			if (!weaponGroup.IsTargetValid(target, out errCode))
			{
				return false;
			}
			if (!this.IsTargetAttackable(target, true, out errCode, false))
			{
				return false;
			}
			if (!weaponGroup.IsReadyForLaunch(out errCode))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Equipment that needs a target is checked by the equipment itself and by the PVP rules,
		/// with hostility taken from the equipment; IsTargetAttackable is not called here. Hostile
		/// equipment without a target needs an attackable enemy within its fire range. Non-hostile
		/// equipment without a target goes straight to the readiness check.
		/// </summary>
		public bool CheckForLaunchEquipGroup(LBEquipGroupBase equipGroup, ILBSpaceTarget target, out int errCode)
		{
			errCode = 0;
			if (!this.CheckSelfShipStateForWeaponEquipLaunch(equipGroup, out errCode))
			{
				return false;
			}
			if (!this.m_isSubSystemEnable)
			{
				errCode = -709;
				return false;
			}
			if (equipGroup.IsNeedTargetOnLaunch())
			{
				if (!equipGroup.IsTargetValid(target, out errCode))
				{
					return false;
				}
				if (!this.CheckPVPTargetValid(target, equipGroup.IsHostile(), out errCode))
				{
					return false;
				}
			}
			else if (equipGroup.IsHostile() && !this.m_lbTargetSelect.IsExistAttackableEnemy(equipGroup.GetFireRangeMax(), this.IsCurrentScenePVPEnable(), equipGroup.IsHostile()))
			{
				errCode = -625;
				return false;
			}
			if (!equipGroup.IsReadyForLaunch(out errCode))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Shared owner-side gate for every launch: the owner must not be jumping and must not
		/// carry the buff flag that disables weapons and equipment.
		/// </summary>
		protected virtual bool CheckSelfShipStateForWeaponEquipLaunch(LBInSpaceWeaponEquipGroupBase weaponEquipGroup, out int errCode)
		{
			errCode = 0;
			if (this.m_ownerShip.IsInJumping())
			{
				errCode = -624;
				return false;
			}
			if (this.CheckWeaponEquipFireDisbale())
			{
				errCode = -629;
				return false;
			}
			return true;
		}

		protected bool CheckWeaponEquipFireDisbale()
		{
			return this.m_ownerShip.GetLBBufContainer().TestGamePlayFlag(BufGamePlayFlag.BufGamePlayFlag_WeaponEquipDisable);
		}

		/// <summary>
		/// The Fire helpers raise their events only when there are subscribers.
		/// </summary>
		protected void FireEventOnEnterFight()
		{
			if (this.EventOnEnterFight != null)
			{
				this.EventOnEnterFight();
			}
		}

		protected void FireEventOnLeaveFight()
		{
			if (this.EventOnLeaveFight != null)
			{
				this.EventOnLeaveFight();
			}
		}

		protected void FireEventOnLockTarget(ILBSpaceTarget target)
		{
			if (this.EventOnLockTarget != null)
			{
				this.EventOnLockTarget(target);
			}
		}

		protected void FireEventOnLockedByOtherTarget(ILBSpaceTarget srcTarget)
		{
			if (this.EventOnLockedByOtherTarget != null)
			{
				this.EventOnLockedByOtherTarget(srcTarget);
			}
		}

		protected void FireEventOnClearLockedByOtherTarget(ILBSpaceTarget srcTarget)
		{
			if (this.EventOnClearLockedByOtherTarget != null)
			{
				this.EventOnClearLockedByOtherTarget(srcTarget);
			}
		}

		protected void FireEventOnLaunchSuperWeaponEquip()
		{
			if (this.EventOnLaunchSuperWeaponEquip != null)
			{
				this.EventOnLaunchSuperWeaponEquip();
			}
		}

		protected void FireEventOnKillOtherTarget(ILBSpaceTarget target)
		{
			if (this.EventOnKillOtherTarget != null)
			{
				this.EventOnKillOtherTarget(target);
			}
		}

		public event Action EventOnEnterFight;

		public event Action EventOnLeaveFight;

		public event Action<ILBSpaceTarget> EventOnLockTarget;

		public event Action<ILBSpaceTarget> EventOnLockedByOtherTarget;

		public event Action<ILBSpaceTarget> EventOnClearLockedByOtherTarget;

		public event Action<ILBSpaceTarget, ILBInSpaceShip> EventOnTargetAdd2HateList;

		public event Action EventOnLaunchSuperWeaponEquip;

		public event Action<ILBSpaceTarget> EventOnKillOtherTarget;

		protected ILBInSpaceShip m_ownerShip;

		protected ILogicBlockShipCompSpaceObject m_lbSpaceObject;

		protected LogicBlockShipCompIFFBase m_lbIFF;

		protected LogicBlockShipCompTargetSelectBase m_lbTargetSelect;

		protected LogicBlockShipCompSceneBase m_lbScene;

		protected LogicBlockShipCompInSpaceBasicCtxBase m_lbBasicCtx;

		/// <summary>
		/// True while the subsystem is on; changed only by EnableSubSystem when the reference count
		/// crosses zero.
		/// </summary>
		protected bool m_isSubSystemEnable;

		/// <summary>
		/// Net count of enable minus disable calls; the subsystem is on while it is above 0.
		/// </summary>
		protected int m_isSubSystemEnableRef;

		/// <summary>
		/// Object id of the locked target; 0 means nothing is locked.
		/// </summary>
		protected uint m_lockedTargetObjId;

		/// <summary>
		/// Read by the timeout tick and the fight queries; nothing in this class assigns it.
		/// </summary>
		protected bool m_isInFight;

		/// <summary>
		/// Hate-list ids in insertion order without duplicates; index 0 is the fallback priority
		/// target.
		/// </summary>
		protected List<uint> m_hateTargetObjIdList;

		/// <summary>
		/// Maps a target id to the time of its last hostility refresh, which the timeout tick
		/// compares against the countdown.
		/// </summary>
		protected Dictionary<uint, uint> m_hateTargetTimeOutDict;

		/// <summary>
		/// Time of the last real change to the hate list.
		/// </summary>
		protected uint m_hateTargetListLastUpdateTime;

		/// <summary>
		/// Time of the last timeout sweep, used to throttle the sweep to once per 5000 time units.
		/// </summary>
		protected uint m_hateTargetListTickTime;

		protected int m_hateNpcTargetCount;

		/// <summary>
		/// Id of the most recent attacker, so repeat hits only refresh its timeout; 0 means none.
		/// </summary>
		protected uint m_lastAttackMeSrcTargetObjId;

		protected bool m_enableNormalAttackAutoRun;

		protected bool m_enableHighSlotAutoRun;

		protected bool m_enableSuperWeaponAutoRun;

		protected bool m_enableMiddleSlotAutoRun;

		/// <summary>
		/// Only takes effect on NPC owners; when set, player ships fail the lock and attackability
		/// checks.
		/// </summary>
		protected bool m_neverFight2Player;

		private const uint ClearAllTargetDelay = 5000u;

		private const uint HostileBehaviorTickPeriod = 5000u;
	}
}
