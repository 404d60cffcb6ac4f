using EllaLio.PropertiesCalculater;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A logic block object that feeds property values to a calculator (a hired captain, for
    /// example, whose skills change production and tech costs).
    /// </summary>
    public interface ILBPropertiesProvider : IPropertiesProvider
    {
    }
}
