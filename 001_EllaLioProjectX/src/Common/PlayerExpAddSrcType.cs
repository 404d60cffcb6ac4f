/*
 * Sources of player experience gain, valued from Quest at 0 up to Script at 3.
 */
namespace EllaLio.ProjectX.Common
{
	public enum PlayerExpAddSrcType : int
    {
		Quest = 0,
		GM,
		ItemUse,
		Script,
	}
}
