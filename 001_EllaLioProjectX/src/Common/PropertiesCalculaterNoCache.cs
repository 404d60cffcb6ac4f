/*
 * Binds the generic no-cache calculator to ConfigDataPropertiesInfo and hands its custom-property
 * hook to a shared static helper.
 */
namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 属性值计算引擎
    /// 每次调用都会重新计算结果
    /// </summary>
    [System.Serializable]
    public class PropertiesCalculaterNoCache : EllaLio.PropertiesCalculater.PropertiesCalculaterNoCache<EllaLio.ConfigData.ConfigDataPropertiesInfo>
    {
        public PropertiesCalculaterNoCache(): base()
        {
        }

        protected override float CalcPropertiesByIdCustom(int propertiesid, object ctx)
        {
            // Passing this along with its concrete type as the generic argument lets one shared
            // helper work on this calculator variant.
            return PropertiesCalculater.CalcPropertiesByIdCustomImpl<PropertiesCalculaterNoCache>(this, propertiesid, ctx);
        }
    }
}
