/*
 * Container calls that update full moment entries with an isOlder flag, and brief entries with an
 * unsigned version.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildMomentsDataContainerClient
    {
        void UpdateGuildMomentsInfoList(List<GuildMomentsInfo> momentsInfoList, bool isOlder);
        void UpdateGuildMomentsBriefInfoList(List<GuildMomentsInfo> momentsBriefInfoList, uint momentsBriefInfoVersion);
    }
}
