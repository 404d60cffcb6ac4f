/*
 * Decides friend, neutral or enemy for a ship whose captain carries a player's game user id.
 * Player and hired-captain targets are friends when they share that user id, or a nonzero team id
 * looked up from it, or a nonzero guild id with the owner's master ship. Failing that, a
 * hired-captain target that has a master is judged as that master. Other NPC targets are matched
 * by guild and then by a fixed faction table, and unknown factions defer to the master ship's own
 * IFF component. The owner is cast to ILBInSpaceNpcShip on every path, so it must be one.
 */
using System;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class LogicBlockShipCompIFF4HiredCaptain : LogicBlockShipCompIFFBase
	{
		/// <summary>
		/// Empty override: this component sets up no faction credit.
		/// </summary>
		protected override void InitFactionCredit()
		{
		}

		/// <summary>
		/// Both faction and parent faction are 0 for this component.
		/// </summary>
		public override int GetFactionId()
		{
			return 0;
		}

		public override int GetParentFactionId()
		{
			return 0;
		}

		protected override IFFState GetIFFStateForTargetInternal4Player(ILBInSpacePlayerShip targetShip)
		{
			var shipAsNpc = this.m_ownerShip as ILBInSpaceNpcShip;
			var myCaptain = shipAsNpc.GetLBCaptain();
			string playerUserId = myCaptain.GetPlayerGameUserId();
			if (targetShip.GetLBPlayerInfo().GetPlayerGameUserId() == playerUserId)
			{
				return IFFState.Friend;
			}
			uint teamInstId = shipAsNpc.GetSpaceCtx().GetPlayerTeamIdByGameUserId(playerUserId);
			// Team id 0 is never matched, so two teamless captains are not friends through this
			// check.
			if (teamInstId != 0 && teamInstId == targetShip.GetLBPlayerInfo().GetTeamInstanceId())
			{
				return IFFState.Friend;
			}
			// The guild comes from the owner's master ship, not the owner. A ship with no master
			// skips this check.
			var masterShip = shipAsNpc.GetLBWingShipCtrlStub().GetMasterShip();
			if (masterShip != null)
			{
				var masterShipGuildInfo = masterShip.GetLBGuildInfo();
				if (masterShipGuildInfo.GetGuildId() != 0 &&
				    masterShipGuildInfo.GetGuildId() == targetShip.GetGuildId())
				{
					return IFFState.Friend;
				}
			}

			return IFFState.Neutral;
		}

		protected override IFFState GetIFFStateForTargetInternal4HiredCaptain(ILBInSpaceNpcShip targetShip)
		{
			ILBInSpaceNpcShip selfShip = this.m_ownerShip as ILBInSpaceNpcShip;
			string selfCaptainUserId = selfShip.GetLBCaptain().GetPlayerGameUserId();
			uint selfTeamId = selfShip.GetSpaceCtx().GetPlayerTeamIdByGameUserId(selfCaptainUserId);
			string targetCaptainUserId = targetShip.GetLBCaptain().GetPlayerGameUserId();
			uint targetTeamId = selfShip.GetSpaceCtx()
				.GetPlayerTeamIdByGameUserId(targetCaptainUserId);

			if (selfCaptainUserId == targetCaptainUserId)
			{
				return IFFState.Friend;
			}
			if (selfTeamId != 0 && selfTeamId == targetTeamId)
			{
				return IFFState.Friend;
			}

			var selfShipMaster = selfShip.GetLBWingShipCtrlStub().GetMasterShip();
			if (selfShipMaster != null)
			{
				var ownerShipGuildInfo = selfShipMaster.GetLBGuildInfo();
				if (ownerShipGuildInfo.GetGuildId() != 0 &&
				    ownerShipGuildInfo.GetGuildId() == targetShip.GetGuildId())
				{
					return IFFState.Friend;
				}
			}

			// If none of the owner's own ties match, a target that has a master is judged by the
			// player rule against that master ship.
			var targetShipMaster = targetShip.GetLBWingShipCtrlStub().GetMasterShip();
			if (targetShipMaster != null)
			{
				return GetIFFStateForTargetInternal4Player(targetShipMaster);
			}

			return IFFState.Neutral;
		}

		public override IFFState GetIFFStateForTargetInternal4NpcShip(ILBInSpaceNpcShip ship)
		{
			var ownerNpcShip = this.m_ownerShip as ILBInSpaceNpcShip;
			// Unlike the player check, this guild test uses the owner's own guild, not its
			// master's.
			var info = ownerNpcShip.GetLBGuildInfo();
			if (info.GetGuildId() != 0 && info.GetGuildId() == ship.GetGuildId())
			{
				return IFFState.Friend;
			}

			switch (ship.GetLBIFF().GetFactionId())
			{
				case 1:
					return IFFState.Friend;
				case 2:
					return IFFState.Neutral;
				case 3:
					return IFFState.Enemy;
				case 4:
					return IFFState.Neutral;
				case 5:
					return IFFState.Friend;
				case 6:
					return IFFState.Enemy;
				// Any other faction id, including the 0 this component reports for itself, goes to
				// the owner's master ship's IFF component. With no master the result is Neutral.
				default:
				{
					var masterShip = ((ILBInSpaceNpcShip) this.m_ownerShip).GetLBWingShipCtrlStub()
						.GetMasterShip();
					if (masterShip != null)
					{
						return masterShip.GetLBIFF().GetIFFStateForTargetInternal4NpcShip(ship);
					}

					return IFFState.Neutral;
				}
			}
		}
	}
}
