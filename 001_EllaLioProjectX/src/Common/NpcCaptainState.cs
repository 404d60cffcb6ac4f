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
	}
}
