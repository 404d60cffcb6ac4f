/*
 * Declares one read call that returns a guild's diplomacy state as a DiplomacyInfo value.
 */
namespace EllaLio.ProjectX.Common
{
    public interface IGuildDiplomacyBase
    {
        DiplomacyInfo GetDiplomacyInfo();
    }
}
