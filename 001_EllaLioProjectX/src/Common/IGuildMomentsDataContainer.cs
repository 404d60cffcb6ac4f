/*
 * Declares the storage-side full and brief guild moments lists, with the same signatures as
 * IGuildMomentsBase.
 */
using EllaLio.ConfigData;
using ProtoBuf;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildMomentsDataContainer
    {
        List<GuildMomentsInfo> GetGuildMomentsInfoList();

        List<GuildMomentsInfo> GetGuildMomentsBriefInfoList();
    }
}
