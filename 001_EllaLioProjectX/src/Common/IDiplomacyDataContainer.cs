/*
 * Diplomacy data: a DiplomacyInfo with friendly and enemy lists for players, guilds and alliances,
 * each with add and remove calls, plus a UInt16 version.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IDiplomacyDataContainer
    {
        // 设定和获取列表的版本号，之用于当列表有多个时的版本比较，如果列表只有一个则可以用列表数据项的比较替代
        void SetVersion(UInt16 version);
        /// <summary>
        /// The version is UInt16, so it spans 0 to 65535.
        /// </summary>
        UInt16 GetVersion();

        /// <summary>
        /// Players are identified by string game user id, guilds and alliances by UInt32 id, in
        /// both the friendly and enemy calls.
        /// </summary>
        DiplomacyInfo GetDiplomacyInfo();

        // 添加好友玩家
        void DiplomacyAddFriendlyPlayer(string playerGameUserId);

        // 添加好友工会
        void DiplomacyAddFriendlyGuild(UInt32 guildId);

        // 添加好友团队
        void DiplomacyAddFriendlyAllience(UInt32 allienceId);

        // 添加敌方玩家
        void DiplomacyAddEnemyPlayer(string playerGameUserId);

        // 添加敌方工会
        void DiplomacyAddEnemyGuild(UInt32 guildId);

        // 添加敌方团队
        void DiplomacyAddEnemyAllience(UInt32 allienceId);

        // 删除好友玩家
        void DiplomacyRemoveFriendlyPlayer(string playerGameUserId);

        // 删除好友工会
        void DiplomacyRemoveFriendlyGuild(UInt32 guildId);

        // 删除好友团队
        void DiplomacyRemoveFriendlyAllience(UInt32 allienceId);

        // 删除敌方玩家
        void DiplomacyRemoveEnemyPlayer(string playerGameUserId);

        // 删除敌方工会
        void DiplomacyRemoveEnemyGuild(UInt32 guildId);

        // 删除敌方团队
        void DiplomacyRemoveEnemyAllience(UInt32 allienceId);
    }
}
