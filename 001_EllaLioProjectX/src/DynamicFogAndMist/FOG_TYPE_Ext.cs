/*
 * isPlus tells whether a FOG_TYPE is one of five listed desktop-plus and mobile fog modes.
 */
using UnityEngine;
namespace DynamicFogAndMist
{
    internal static class FOG_TYPE_Ext
    {
        public static bool isPlus(this FOG_TYPE fogType)
        {
            // Any value not in this list yields false.
            return fogType == FOG_TYPE.DesktopFogPlusWithSkyHaze ||
                        fogType == FOG_TYPE.MobileFogSimple ||
                        fogType == FOG_TYPE.MobileFogBasic ||
                        fogType == FOG_TYPE.MobileFogOrthogonal ||
                        fogType == FOG_TYPE.DesktopFogPlusOrthogonal;
        }
    }
}
