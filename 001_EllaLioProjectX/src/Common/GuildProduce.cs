/*
 * Holds one constant, 1 * 24 * 3600 = 86400, the seconds in a day.
 */
namespace EllaLio.ProjectX.Common
{
    public class GuildProduce
    {
        public const int GuildLostReportValidTime = 1 * 24 * 3600;
    }
}
