/*
 * Takes the guild main panel ack in one call: basic, runtime and dynamic info, plus brief moments
 * and their version.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildProtocolClient
    {
        void OnGuildMainPanelInfoAck(
            GuildBasicInfo basicInfo,
            GuildSimpleRuntimeInfo simpleRuntimeInfo,
            GuildDynamicInfo dynamicInfo,
            List<GuildMomentsInfo> momentsBriefInfos,
            uint momentsBriefInfoVersion);
    }
}
