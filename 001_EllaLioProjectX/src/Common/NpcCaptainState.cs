using System;

namespace EllaLio.ProjectX.Common
{
	/// <summary>
	/// Flags start at 1, so a zero value matches no state.
	/// </summary>
	[Flags]
	[Serializable]
	public enum NpcCaptainState : Byte
    {
		Idle = 1,

		InDelegateMission = 2,

		InStationWorkingOnTech = 4,

		InStationWorkingOnProduction = 8,

        /// <summary>
        /// Combined mask; test with a bitwise AND to match either work type.
        /// </summary>
        InStationWorking = InStationWorkingOnTech | InStationWorkingOnProduction,

        /// <summary>
        /// Combined mask of every work flag: a captain out on a delegate mission or working in
        /// the station is on duty.
        /// </summary>
        OnDuty = InDelegateMission | InStationWorking,

        /// <summary>
        /// Set while the captain serves as a wingman. Chosen as 16, the next free bit: no code
        /// of this client sets it, the state byte comes with the captain's data.
        /// </summary>
        WingManState = 16,
	}
}
