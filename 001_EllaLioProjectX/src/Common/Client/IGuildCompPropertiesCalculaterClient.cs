/*
 * Joins the component and client property-calculator interfaces, and adds an update of one solar
 * system's bonus results, given by its id.
 */
namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildCompPropertiesCalculaterClient : IGuildCompPropertiesCalculaterBase, IGuildPropertiesCalculaterClient
    {
        /// <summary>
        /// 更新星系加成结果
        /// </summary>
        void UpdateSolarSystemPropertiesCalc(int solarSystemId, GuildSolarSystemInfo info);
    }
}
