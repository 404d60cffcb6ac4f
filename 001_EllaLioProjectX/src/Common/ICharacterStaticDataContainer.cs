/*
 * Read-only character data: name, motherland, gender, profession, avatar, user id and UTC creation
 * time; no setters are declared.
 */
using System;

using EllaLio.ConfigData;
using EllaLio.ToolUtil;

namespace EllaLio.ProjectX.Common
{
    public interface ICharacterStaticDataContainer
    {
        string GetName();
        GrandFaction GetMotherLand();
        GenderType GetGender();
        ProfessionType GetProfession();
        int GetAvatarId();
        string GetPlayerUserId();
        DateTime GetCreateTimeUtc();
    }
}
