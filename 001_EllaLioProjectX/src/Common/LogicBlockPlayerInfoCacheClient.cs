/*
 * Keeps a client-side cache of basic player info keyed by game user id. Each entry stays valid for
 * 30 seconds of server time after it is stored or refreshed. Initilize must run before any lookup
 * or update, since expiry checks read server time from the player context.
 * TryGetPlayerSimplestInfoList returns fresh entries and collects missing or expired ids with
 * their cached versions. Fetched data goes to UpdatePlayerSimplestInfoCache for full updates or to
 * UpdatePlayerSimplestInfoValidTime to only extend expiry. Entries are never removed, only
 * overwritten or left to expire.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockPlayerInfoCacheClient
    {
        private ILBPlayerContext m_playerCtx;

        private readonly Dictionary<string, PlayerSimplestInfo> m_playerInfoCacheDictionary;

        //缓存的PlayerSimplestInfo可用时间
        private const int PlayerSimpleInfoValidTime = 30;

        public LogicBlockPlayerInfoCacheClient()
        {
            m_playerInfoCacheDictionary = new Dictionary<string, PlayerSimplestInfo>();
        }

        public bool Initilize(ILBPlayerContext lbPlayerCtx)
        {
            m_playerCtx = lbPlayerCtx;

            return true;
        }

        public bool PostInitialize()
        {
            return true;
        }

        //获取基本信息...
        public bool TryGetPlayerSimplestInfoList(List<string> gameUserIdList,
            out List<PlayerSimplestInfo> playerSimpleInfoList, ref List<string> needReqIdList, ref List<int> reqIdVersionList)
        {
            // The out list is always a new list, while the two ref lists are appended to and must
            // be non-null whenever any id is passed.
            playerSimpleInfoList = new List<PlayerSimplestInfo>();

            if (gameUserIdList == null || gameUserIdList.Count == 0)
                return true;

            foreach (var gameUserId in gameUserIdList)
            {
                int version;
                var playerSimpleInfo = GetPlayerSimplestInfoByIdWithVersion(gameUserId, out version);
                if (playerSimpleInfo != null)
                    playerSimpleInfoList.Add(playerSimpleInfo);
                else
                {
                    needReqIdList.Add(gameUserId);
                    // The version is 0 for ids never cached and the stored m_version for expired
                    // entries.
                    reqIdVersionList.Add(version);
                }
            }

            // Returns true only when needReqIdList is empty after the loop, so ids the caller had
            // already put in it also make the result false.
            return needReqIdList.Count == 0;
        }

        public PlayerSimplestInfo GetPlayerSimplestInfoById(string gameUserId)
        {
            PlayerSimplestInfo playerInfo;
            if (m_playerInfoCacheDictionary.TryGetValue(gameUserId, out playerInfo))
            {
                // An entry whose time equals its cached time is still valid, and only a later
                // server time expires it. A missing key also returns null, since TryGetValue
                // leaves playerInfo null.
                if (playerInfo == null || m_playerCtx.GetCurrServerTime() > playerInfo.m_CachedTime)
                    return null;
            }

            return playerInfo;
        }

        public void UpdatePlayerSimplestInfoCache(List<PlayerSimplestInfo> newPlayerInfoList)
        {

            if (newPlayerInfoList == null || newPlayerInfoList.Count == 0)
                return;

            for (int i = 0; i < newPlayerInfoList.Count; i++)
            {
                var newInfo = newPlayerInfoList[i];

                if (newInfo == null)
                    continue;

                if (string.IsNullOrEmpty(newInfo.m_gameUserId))
                    continue;

                PlayerSimplestInfo oldInfo;
                if (!m_playerInfoCacheDictionary.TryGetValue(newInfo.m_gameUserId, out oldInfo) || oldInfo == null)
                {
                    // A new entry stores the caller's object itself and overwrites that object's
                    // m_CachedTime.
                    newInfo.m_CachedTime = m_playerCtx.GetCurrServerTime().AddSeconds(PlayerSimpleInfoValidTime);
                    m_playerInfoCacheDictionary[newInfo.m_gameUserId] = newInfo;
                }
                else
                {
                    // Existing entries are updated field by field in place, so the same object
                    // stays in the dictionary and anyone holding it sees the new values.
                    oldInfo.m_avatarId = newInfo.m_avatarId;
                    oldInfo.m_gameUserId = newInfo.m_gameUserId;
                    oldInfo.m_level = newInfo.m_level;
                    oldInfo.m_name = newInfo.m_name;
                    oldInfo.m_profession = newInfo.m_profession;
                    oldInfo.m_evaluateScore = newInfo.m_evaluateScore;
                    oldInfo.m_guildId = newInfo.m_guildId;
                    oldInfo.m_guildCodeName = newInfo.m_guildCodeName;
                    oldInfo.m_guildName = newInfo.m_guildName;
                    oldInfo.m_CachedTime = m_playerCtx.GetCurrServerTime().AddSeconds(PlayerSimpleInfoValidTime);
                    oldInfo.m_version = newInfo.m_version;
                }
            }

        }


        public void UpdatePlayerSimplestInfoValidTime(List<PlayerSimplestInfo> newPlayerInfoList)
        {
            if (newPlayerInfoList == null || newPlayerInfoList.Count == 0)
                return;

            for (int i = 0; i < newPlayerInfoList.Count; i++)
            {
                var newInfo = newPlayerInfoList[i];

                if (newInfo == null)
                    continue;

                if (string.IsNullOrEmpty(newInfo.m_gameUserId))
                    continue;

                PlayerSimplestInfo oldInfo;
                if (!m_playerInfoCacheDictionary.TryGetValue(newInfo.m_gameUserId, out oldInfo) || oldInfo == null)
                {
                    newInfo.m_CachedTime = m_playerCtx.GetCurrServerTime().AddSeconds(PlayerSimpleInfoValidTime);
                    m_playerInfoCacheDictionary[newInfo.m_gameUserId] = newInfo;
                }
                else
                {
                    // Only the expiry is extended here, and the cached fields keep their old
                    // values. Unknown ids are still inserted whole, as above.
                    oldInfo.m_CachedTime = m_playerCtx.GetCurrServerTime().AddSeconds(PlayerSimpleInfoValidTime);
                }
            }

        }


        protected PlayerSimplestInfo GetPlayerSimplestInfoByIdWithVersion(string gameUserId, out int version)
        {
            PlayerSimplestInfo playerInfo;
            version = 0;
            if (m_playerInfoCacheDictionary.TryGetValue(gameUserId, out playerInfo))
            {
                // The version is read before the expiry check, so an expired entry still reports
                // it.
                version = playerInfo != null ? playerInfo.m_version : 0;
                if (playerInfo == null || m_playerCtx.GetCurrServerTime() > playerInfo.m_CachedTime)
                    return null;
            }

            return playerInfo;
        }
    }
}
