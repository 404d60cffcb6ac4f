/*
 * Flag bits, so reasons combine: for example, EquipOnShip|Cracking is 9.
 */
using System;

namespace EllaLio.ProjectX.Common
{
	[Flags]
	public enum ItemSuspendReason:int
	{
		Invalid = 0,
		EquipOnShip = 1,
		StoreOnShip = 2,
		UnpackedShip = 4,
		Cracking = 8,
		Freezing = 16,
	}
}
