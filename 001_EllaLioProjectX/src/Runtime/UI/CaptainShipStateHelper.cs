/*
 * Encodes each ship of a hired captain as a bit-flag int that UI code tests with CheckShipState.
 * GetShipState sets one bit per condition: 8 for the captain's current ship, 4 when repair is
 * needed and 2 when the ship is unavailable, plus 16 or 32 from the management unlock check.
 * GetAllShipStateListWithCaptain applies it to the captain's ship list in list order.
 * CheckShipState tests bit 1 << checkState, so the enum lines up as Locked 2, Malfunction 4,
 * Driving 8, ReadyForActivate 16, CaptainLvNotEnough 32.
 */
#pragma warning disable 0410,0169,0414

namespace EllaLio.ProjectX.Runtime.UI {
	using EllaLio.ZendaNex.Runtime.UI;
	using EllaLio.ZendaNex.Runtime;
	using EllaLio.ProjectX.Runtime;
	using EllaLio.ProjectX.Common;
	using EllaLio.ZendaNex.Runtime.Resource;
	using EllaLio.ProjectX.PlayerContext;
	using System.Collections.Generic;
	using EllaLio.ConfigData;
	using IL;

	public class CaptainShipStateHelper
	{
		public CaptainShipStateHelper()
		{
			if ((null != EllaLio.ProjectX.Runtime.UI.CaptainShipStateHelper._c__Hotfix_ctor)) EllaLio.ProjectX.Runtime.UI.CaptainShipStateHelper._c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
		}

		public static List<int> GetAllShipStateListWithCaptain(LBStaticHiredCaptain captain)
		{
			if ((null != EllaLio.ProjectX.Runtime.UI.CaptainShipStateHelper.__Hotfix_GetAllShipStateListWithCaptain)) { return EllaLio.ProjectX.Runtime.UI.CaptainShipStateHelper.__Hotfix_GetAllShipStateListWithCaptain.__Gen_Delegate_Imp983(captain); }

			// A null captain yields null rather than an empty list, so callers must handle both.
			if (captain == null)
			{
				return null;
			}
			List<int> allShip = new List<int>();
			foreach (LBStaticHiredCaptain.ShipInfo shipInfo in captain.GetShipList())
			{
				allShip.Add(CaptainShipStateHelper.GetShipState(captain, shipInfo));
			}
			return allShip;
		}

		public static int GetShipState(LBStaticHiredCaptain captain, LBStaticHiredCaptain.ShipInfo shipInfo)
		{
			if ((null != EllaLio.ProjectX.Runtime.UI.CaptainShipStateHelper.__Hotfix_GetShipState)) { return EllaLio.ProjectX.Runtime.UI.CaptainShipStateHelper.__Hotfix_GetShipState.__Gen_Delegate_Imp120(captain, shipInfo); }

			int shipState = 0;
			// Flags combine: a current ship that also needs repair gets 8 | 4 = 12.
			if (captain.GetCurrShip().m_npcCaptainShipId == shipInfo.m_npcCaptainShipId)
			{
				shipState |= 8;
			}
			if (shipInfo.m_needRepair)
			{
				shipState |= 4;
			}
			if (!shipInfo.m_isAvailable)
			{
				shipState |= 2;
				ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
				int res;
				List<ShipCompListConfInfo> list;
				float factor;
				// The unlock check runs only for unavailable ships. Success sets 16. On failure,
				// code -1307 sets 32 and -1310 also sets 16, while any other code leaves only bit
				// 2.
				if (playerContext.GetLBHiredCaptainManagement().CheckUnlockShip(captain.GetInstanceId(), shipInfo.m_npcCaptainShipId, out res, out list, out factor))
				{
					shipState |= 16;
				}
				else if (res == -1307)
				{
					shipState |= 32;
				}
				else if (res == -1310)
				{
					shipState |= 16;
				}
			}
			return shipState;
		}

		public static bool CheckShipState(int state, CaptainShipStateHelper.CaptainShipState checkState)
		{
			if ((null != EllaLio.ProjectX.Runtime.UI.CaptainShipStateHelper.__Hotfix_CheckShipState)) { return EllaLio.ProjectX.Runtime.UI.CaptainShipStateHelper.__Hotfix_CheckShipState.__Gen_Delegate_Imp4301(state, checkState); }

			// None maps to bit 1, which GetShipState never sets, so checking None on its output is
			// always false. Example: state 12 checked for Driving tests 12 & 8, which is true.
			return (state & 1 << (int)checkState) != 0;
		}

		static DelegateBridge _c__Hotfix_ctor;
		static DelegateBridge __Hotfix_GetAllShipStateListWithCaptain;
		static DelegateBridge __Hotfix_GetShipState;
		static DelegateBridge __Hotfix_CheckShipState;

		// Nested Types
		public enum CaptainShipState : int
		{
			None,
			Locked,
			Malfunction,
			Driving,
			ReadyForActivate,
			CaptainLvNotEnough
		}
	} // end of class CaptainShipStateHelper
} // end of namespace EllaLio.ProjectX.Runtime.UI
