// Stand-in for the game server: the players the social messages (chat, mail, team, relations) reach, and the ranking lists.
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class AccountStore
    {
        private uint m_lastTeamInstanceId;

        // The voice messages sent in the chat channels, by instance id, with their channel.
        private readonly Dictionary<ulong, Tuple<string, ProChatContentVoice>> m_chatVoices = new Dictionary<ulong, Tuple<string, ProChatContentVoice>>();

        /// <summary>
        /// Keeps a voice message sent in the channel and gives it its instance id.
        /// </summary>
        public void KeepChatVoice(string channel, ProChatCententInfo content)
        {
            lock (m_lock)
            {
                content.InstanceId = (ulong)m_chatVoices.Count + 1;
                m_chatVoices[content.InstanceId] = Tuple.Create(channel, new ProChatContentVoice
                {
                    InstanceId = content.InstanceId, Voice = content.Voice, VoiceLenth = content.VoiceLength,
                    AudioFrequency = content.AudioFrequency, AudioSampleLength = content.SampleLength,
                });
            }
        }

        /// <summary>
        /// The voice messages of the channel among the instance ids asked for.
        /// </summary>
        public List<ProChatContentVoice> FindChatVoices(string channel, IEnumerable<ulong> instanceIds)
        {
            lock (m_lock)
            {
                Tuple<string, ProChatContentVoice> voice;
                return instanceIds.Where(id => m_chatVoices.TryGetValue(id, out voice) && voice.Item1 == channel).Select(id => m_chatVoices[id].Item2).ToList();
            }
        }

        /// <summary>
        /// A team instance id no team of this server's run had.
        /// </summary>
        public uint NewTeamInstanceId()
        {
            lock (m_lock)
            {
                return ++m_lastTeamInstanceId;
            }
        }

        /// <summary>
        /// The connections of the logged-in players in the world whose character matches.
        /// </summary>
        public List<object> ListOnlineSessions(Func<PlayerCharacter, bool> match)
        {
            lock (m_lock)
            {
                var list = new List<object>();
                foreach (var account in m_accounts.Values)
                {
                    var character = account.Character;
                    if (account.OnlineSession != null && character != null && character.HasEnteredWorld && match(character))
                    {
                        list.Add(account.OnlineSession);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// The character of the game user, or null when there is none.
        /// </summary>
        public PlayerCharacter FindCharacter(string gameUserId)
        {
            lock (m_lock)
            {
                Account account;
                return gameUserId != null && m_accounts.TryGetValue(gameUserId, out account) ? account.Character : null;
            }
        }

        /// <summary>
        /// The connection the game user is logged in on, or null when offline.
        /// </summary>
        public object FindOnlineSession(string gameUserId)
        {
            lock (m_lock)
            {
                Account account;
                return gameUserId != null && m_accounts.TryGetValue(gameUserId, out account) ? account.OnlineSession : null;
            }
        }

        /// <summary>
        /// The characters, in the order they were made.
        /// </summary>
        public List<PlayerCharacter> ListCharacters()
        {
            lock (m_lock)
            {
                return m_accounts.Values.Where(a => a.Character != null).Select(a => a.Character).ToList();
            }
        }
    }
}
