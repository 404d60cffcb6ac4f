/*
 * Mother ship states; InStation, with value 0, is the sole member and the default.
 */
namespace EllaLio.ProjectX.Common
{
	public enum MotherShipState : int
    {
		InStation = 0,
	}
}
