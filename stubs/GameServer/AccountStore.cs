// Stand-in for the game server: accounts, tokens and characters, kept in memory for the server's run.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    /// Everything the server remembers. The TCP loop and the HTTP login agent both call in, so
    /// each public method takes the store's lock.
    /// </summary>
    public partial class AccountStore
    {
        public class Account
        {
            public string GameUserId;
            // Set by the first login with a "user:password" token; later ones must match.
            public string Password;
            // The platform account behind a login-agent login; the user id otherwise.
            public string PlatformAuthId;
            public PlayerCharacter Character;
            // The connection logged in as this account, if any.
            public object OnlineSession;
            // When the account's last connection ended.
            public DateTime LastOnlineTime;
        }

        private class SessionEntry
        {
            public string GameUserId;
            public DateTime Expiry;
        }

        private readonly object m_lock = new object();
        private readonly ServerSettings m_settings;
        private readonly GalaxyStartLocations m_galaxy;
        private readonly ConfigConstants m_constants;
        private readonly Dictionary<string, Account> m_accounts = new Dictionary<string, Account>(StringComparer.Ordinal);
        // Auth tokens the login agent handed out, to the account they log in.
        private readonly Dictionary<string, string> m_agentTokens = new Dictionary<string, string>(StringComparer.Ordinal);
        private readonly Dictionary<string, SessionEntry> m_sessionTokens = new Dictionary<string, SessionEntry>(StringComparer.Ordinal);
        private readonly HashSet<string> m_characterNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public AccountStore(ServerSettings settings, GalaxyStartLocations galaxy, ConfigConstants constants)
        {
            m_settings = settings;
            m_galaxy = galaxy;
            m_constants = constants;
        }

        public int AccountCount
        {
            get { lock (m_lock) { return m_accounts.Count; } }
        }

        public int OnlineCount
        {
            get
            {
                lock (m_lock)
                {
                    var count = 0;
                    foreach (var account in m_accounts.Values)
                    {
                        if (account.OnlineSession != null)
                        {
                            count++;
                        }
                    }
                    return count;
                }
            }
        }

        /// <summary>
        /// The login agent's answer to a platform sign-in: the game user id of the platform
        /// account and an auth token for LoginByAuthTokenReq.
        /// </summary>
        public string IssueLoginAgentToken(string platformUserId, out string gameUserId)
        {
            lock (m_lock)
            {
                gameUserId = platformUserId;
                var account = GetOrAddAccount(gameUserId);
                account.PlatformAuthId = platformUserId;
                var token = NewRandomHex(16);
                m_agentTokens[token] = gameUserId;
                return token;
            }
        }

        /// <summary>
        /// Checks an auth token: one the login agent issued, or the "user:password" token a
        /// client without a login service makes (PlayerContextBase.CreateFakeAuthToken); the
        /// first password given for a user becomes the account's. A LoginResult code.
        /// </summary>
        public int CheckAuthToken(string authToken, out Account account)
        {
            lock (m_lock)
            {
                account = null;
                if (string.IsNullOrEmpty(authToken))
                {
                    return LoginResult.AuthTokenFail;
                }
                string gameUserId;
                if (m_agentTokens.TryGetValue(authToken, out gameUserId))
                {
                    account = m_accounts[gameUserId];
                }
                else
                {
                    var colon = authToken.IndexOf(':');
                    if (colon < 0)
                    {
                        return LoginResult.AuthTokenFail;
                    }
                    gameUserId = authToken.Substring(0, colon);
                    var password = authToken.Substring(colon + 1);
                    if (gameUserId.Trim().Length == 0)
                    {
                        return LoginResult.AuthAccountNameOrPasswordWrong;
                    }
                    account = GetOrAddAccount(gameUserId);
                    if (account.Password == null)
                    {
                        account.Password = password;
                    }
                    else if (account.Password != password)
                    {
                        account = null;
                        return LoginResult.AuthAccountNameOrPasswordWrong;
                    }
                }
                return LoginResult.Ok;
            }
        }

        /// <summary>
        /// A new session token for the account: base64 of the user id, the expiry as local
        /// DateTime ticks and a random part, joined by '.'. The client keeps it and logs in with
        /// it again while it has not expired.
        /// </summary>
        public string IssueSessionToken(Account account, DateTime now)
        {
            lock (m_lock)
            {
                var expiry = now + m_settings.SessionTokenLifetime;
                var token = string.Format("{0}.{1}.{2}", Convert.ToBase64String(Encoding.UTF8.GetBytes(account.GameUserId)),
                    expiry.Ticks, NewRandomHex(8));
                m_sessionTokens[token] = new SessionEntry { GameUserId = account.GameUserId, Expiry = expiry };
                return token;
            }
        }

        /// <summary>
        /// The account of a session token this server issued and that has not expired; null
        /// otherwise (an expired token is forgotten).
        /// </summary>
        public Account FindSessionAccount(string sessionToken, DateTime now)
        {
            lock (m_lock)
            {
                SessionEntry entry;
                if (string.IsNullOrEmpty(sessionToken) || !m_sessionTokens.TryGetValue(sessionToken, out entry))
                {
                    return null;
                }
                if (entry.Expiry <= now)
                {
                    m_sessionTokens.Remove(sessionToken);
                    return null;
                }
                return m_accounts[entry.GameUserId];
            }
        }

        /// <summary>
        /// Marks the account as logged in on session. False when another live session holds it.
        /// </summary>
        public bool TrySetOnline(Account account, object session)
        {
            lock (m_lock)
            {
                if (account.OnlineSession != null && account.OnlineSession != session)
                {
                    return false;
                }
                account.OnlineSession = session;
                return true;
            }
        }

        public void SetOffline(Account account, object session)
        {
            lock (m_lock)
            {
                if (account.OnlineSession == session)
                {
                    account.OnlineSession = null;
                    account.LastOnlineTime = DateTime.Now;
                }
            }
        }

        public PlayerCharacter GetCharacter(Account account)
        {
            lock (m_lock)
            {
                return account.Character;
            }
        }

        /// <summary>
        /// The characters of the other logged-in players who are in the world in solarSystemId,
        /// ordered by name.
        /// </summary>
        public List<PlayerCharacter> ListOnlineCharactersIn(int solarSystemId, Account except)
        {
            lock (m_lock)
            {
                var list = new List<PlayerCharacter>();
                foreach (var account in m_accounts.Values)
                {
                    var character = account.Character;
                    if (account != except && account.OnlineSession != null && character != null
                        && character.HasEnteredWorld && character.SolarSystemId == solarSystemId)
                    {
                        list.Add(character);
                    }
                }
                list.Sort((a, b) => string.CompareOrdinal(a.Name, b.Name));
                return list;
            }
        }

        /// <summary>
        /// The characters in the team, ordered by name.
        /// </summary>
        public List<PlayerCharacter> ListTeamMembers(uint teamInstanceId)
        {
            lock (m_lock)
            {
                var list = new List<PlayerCharacter>();
                foreach (var account in m_accounts.Values)
                {
                    if (account.Character != null && account.Character.TeamInstanceId == teamInstanceId)
                    {
                        list.Add(account.Character);
                    }
                }
                list.Sort((a, b) => string.CompareOrdinal(a.Name, b.Name));
                return list;
            }
        }

        /// <summary>
        /// Creates the account's character as CreateCharactorReq asks; the answer is
        /// CreateCharactorReq.CreateCharactorResult.OKResult or an ErrorCode of the create-character
        /// block. The character is based at the first station of its faction, with the config's
        /// init ship in its first hangar.
        /// </summary>
        public int CreateCharacter(Account account, CreateCharactorReq req, DateTime now)
        {
            lock (m_lock)
            {
                if (account.Character != null)
                {
                    return ErrorCode.ErrCodeCreateCharInitPlayerError;
                }
                var nameResult = CheckPlayerName(req.CharactorPlayerName);
                if (nameResult != (int)CreateCharactorReq.CreateCharactorResult.OKResult)
                {
                    return nameResult;
                }
                if (m_characterNames.Contains(req.CharactorPlayerName))
                {
                    return ErrorCode.ErrCodePlayerNameExisted;
                }
                var choiceResult = CheckCharacterChoice(req.GrandFaction, req.Profession, req.Gender);
                if (choiceResult != 0)
                {
                    return choiceResult;
                }
                GalaxyStartLocations.StartLocation start;
                m_galaxy.TryGetStartLocation((GrandFaction)req.GrandFaction, out start);
                account.Character = new PlayerCharacter
                {
                    GameUserId = account.GameUserId,
                    PlatformAuthId = account.PlatformAuthId,
                    Name = req.CharactorPlayerName,
                    GrandFaction = req.GrandFaction,
                    Profession = req.Profession,
                    Gender = req.Gender,
                    AvatarId = req.AvatarId,
                    CreateTime = now,
                    SolarSystemId = start.SolarSystemId,
                    SpaceStationId = start.SpaceStationId,
                    BaseSolarSystemId = start.SolarSystemId,
                    BaseStationId = start.SpaceStationId,
                };
                // The first ship, in the first hangar, as the config's player init ship says (none
                // when the config names none), with its unpacked ship item in the store as an
                // unpacked ship has (the client's DestoryShipImpl removes it by that index).
                var initShipConfigId = m_constants.Get(ConfigableConstId.ConfigableConstId_PlayerInitShipConfigId);
                if (initShipConfigId != 0)
                {
                    var shipItem = account.Character.ChangeStoreItem((int)StoreItemType.StoreItemType_Ship, initShipConfigId, true, 1);
                    shipItem.Flag = (uint)ItemSuspendReason.UnpackedShip;
                    account.Character.Ships.Add(new PlayerCharacter.HangarShip
                    {
                        Index = 0,
                        InstanceId = shipItem.InstanceId,
                        ConfigId = initShipConfigId,
                        StoreIndex = shipItem.Index,
                    });
                    account.Character.CurrShipInstanceId = shipItem.InstanceId;
                }
                InitCharacterProperties(account.Character);
                m_characterNames.Add(req.CharactorPlayerName);
                return (int)CreateCharactorReq.CreateCharactorResult.OKResult;
            }
        }

        /// <summary>
        /// A grand faction, a profession and a gender that a character can have: 0, or the
        /// client's error code for the one that is not.
        /// </summary>
        private static int CheckCharacterChoice(int grandFaction, int profession, int gender)
        {
            if (grandFaction <= (int)GrandFaction.GrandFaction_Invalid || grandFaction >= (int)GrandFaction.GrandFaction_Max)
            {
                return ErrorCode.ErrCodeCreateCharGrandFactionConfigError;
            }
            if (profession < (int)ProfessionType.ProfessionType_Engineer || profession >= (int)ProfessionType.ProfessionType_Max
                || (gender != (int)GenderType.GenderType_Male && gender != (int)GenderType.GenderType_Female))
            {
                return ErrorCode.ErrCodeCreateCharInitPlayerError;
            }
            return 0;
        }

        /// <summary>
        /// The name rules the client also checks (CharacterUITask.ValidateInputCharacterName): not
        /// empty, at most one space and none at either end, no control characters, not too long.
        /// </summary>
        private int CheckPlayerName(string name)
        {
            if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
            {
                return ErrorCode.ErrCodePlayerNameInvalid;
            }
            if (name.Split(' ').Length > 2 || name[0] == ' ' || name[name.Length - 1] == ' ')
            {
                return ErrorCode.ErrCodePlayerNameInvalid;
            }
            foreach (var c in name)
            {
                if (char.IsControl(c))
                {
                    return ErrorCode.ErrCodePlayerNameInvalid;
                }
            }
            if (name.Length > m_settings.PlayerNameMaxLength)
            {
                return ErrorCode.ErrCodePlayerNameTooLong;
            }
            return (int)CreateCharactorReq.CreateCharactorResult.OKResult;
        }

        private Account GetOrAddAccount(string gameUserId)
        {
            Account account;
            if (!m_accounts.TryGetValue(gameUserId, out account))
            {
                account = new Account { GameUserId = gameUserId, PlatformAuthId = gameUserId };
                m_accounts.Add(gameUserId, account);
            }
            return account;
        }

        private static string NewRandomHex(int byteCount)
        {
            var bytes = RandomNumberGenerator.GetBytes(byteCount);
            var sb = new StringBuilder(byteCount * 2);
            foreach (var b in bytes)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
