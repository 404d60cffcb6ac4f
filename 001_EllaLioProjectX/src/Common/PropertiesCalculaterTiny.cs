/*
 * Does the same wiring as the no-cache variant, but builds on the generic Tiny calculator base for
 * ConfigDataPropertiesInfo.
 */
namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 属性值计算引擎
    /// </summary>
    [System.Serializable]
    public class PropertiesCalculaterTiny : EllaLio.PropertiesCalculater.PropertiesCalculaterTiny<EllaLio.ConfigData.ConfigDataPropertiesInfo>
    {
        public PropertiesCalculaterTiny() : base()
        {
        }

        protected override float CalcPropertiesByIdCustom(int propertiesid, object ctx)
        {
            // Custom property ids go to the same static helper, typed here as
            // PropertiesCalculaterTiny.
            return PropertiesCalculater.CalcPropertiesByIdCustomImpl<PropertiesCalculaterTiny>(this, propertiesid, ctx);
        }
    }
}
