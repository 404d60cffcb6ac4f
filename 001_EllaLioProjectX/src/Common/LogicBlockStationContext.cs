/*
 * Declares protected solar system, station configuration and template id fields for subclasses.
 */
namespace EllaLio.ProjectX.Common
{
    public class LogicBlockStationContext
    {
        protected int m_solarSystemId;
        protected int m_stationGDBConfId;
        protected int m_stationTemplateId;
    }
}
