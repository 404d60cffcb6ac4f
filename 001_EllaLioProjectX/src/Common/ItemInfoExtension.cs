/*
 * Adds a GetOOXX extension method to ItemInfo that always returns null, whatever item it is given.
 */
using IL;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common
{
    public static class ItemInfoExtension
    {
        public static object GetOOXX(this ItemInfo itemInfo)
        {
            return null;
        }
    }
}
