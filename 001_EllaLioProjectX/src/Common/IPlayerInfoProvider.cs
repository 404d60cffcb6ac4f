/*
 * Declares read-only access to a player's identity and profile: game user id, name, level, avatar,
 * profession, session and team ids, grand faction and gender. Customized parameters can be read as
 * a full list, or one at a time converted to int, string or bool.
 */
using EllaLio.ConfigData;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IPlayerInfoProvider
    {
        string GetPlayerGameUserId();
        string GetPlayerName();
        int GetPlayerLevel();
        int GetPlayerAvatarId();
        ProfessionType GetPlayerProfession();
        ulong GetSessionId();
        uint GetTeamInstanceId();
        GrandFaction GetGrandFaction();
        GenderType GetGenderType();
        List<CustomizedParameterInfo> GetCustomizedParameterList();
        int GetCustomizedParameterValueAsInt(CustomizedParameter parameterId);
        string GetCustomizedParameterValueAsString(CustomizedParameter parameterId);
        bool GetCustomizedParameterValueAsBool(CustomizedParameter parameterId);
    }
}
