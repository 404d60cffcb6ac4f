/*
 * Lists the two lost-report kinds; Max, at 2, equals their count.
 */
namespace EllaLio.ProjectX.Common
{
    public enum LostReportType : int
    {
        Sovereign = 0,
        Building = 1,
        Max = 2,
    }
}
