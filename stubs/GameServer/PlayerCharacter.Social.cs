// Stand-in for the game server: a character's mailbox.
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class PlayerCharacter
    {
        // The mailbox, one slot a mail by stored index (a deleted mail keeps its slot), sent as
        // one mail data section page; the version moves on with each change.
        public readonly List<ProStoredMailInfo> Mails = new List<ProStoredMailInfo>();
        public int MailVersion;

        // The last team invitation this character got and has not answered: the team, who sent
        // it and when (the same inviter waits TeamInviteCoolDown before inviting it again).
        public uint PendingTeamInstanceId;
        public string PendingTeamInviterId;
        public DateTime PendingTeamInviteTime;

        // The personal relations: the game user ids of the friends and enemies, and the version
        // that moves on with each change.
        public readonly List<string> FriendPlayers = new List<string>();
        public readonly List<string> EnemyPlayers = new List<string>();
        public int DiplomacyVersion;

        public void AddMail(ProMailInfo mail)
        {
            // Instance ids are unique in the mailbox.
            mail.InstanceId = (ulong)Mails.Count + 1;
            Mails.Add(new ProStoredMailInfo { Index = Mails.Count, MailInfo = mail, Version = 1 });
            MailVersion++;
        }

        public ProStoredMailInfo FindMail(int storedIndex)
        {
            return storedIndex >= 0 && storedIndex < Mails.Count ? Mails[storedIndex] : null;
        }

        /// <summary>
        /// The mail as the game's own mail logic sees it, for its checks.
        /// </summary>
        public static LBStoredMail ToLBStoredMail(ProStoredMailInfo mail)
        {
            return new LBStoredMail(new StoredMailInfo
            {
                m_index = mail.Index,
                m_deleted = mail.Deleted,
                m_mailInfo = mail.MailInfo != null ? CommonLogicUtil.Convert2MailInfo(mail.MailInfo) : null,
            });
        }

        public DSMailNtf BuildMailNtf()
        {
            var info = new ProDSMailInfo { StartIndex = 0, Version = MailVersion };
            info.MailList.AddRange(Mails);
            return new DSMailNtf { DSMailInfo = info };
        }
    }
}
