/*
 * Seven property groups valued 0 to 6, running from base through static and in-space stages to
 * three final variants.
 */
namespace EllaLio.ProjectX.Common
{
	public enum PropertyGroup : int
    {
		PropertyGroup_Base = 0,
		PropertyGroup_Static = 1,
		PropertyGroup_InSpaceStatic = 2,
		PropertyGroup_InSpaceDynamic = 3,
		PropertyGroup_Final = 4,
		PropertyGroup_FinalFrameCache = 5,
		PropertyGroup_FinalNoCache = 6,
	}
}
