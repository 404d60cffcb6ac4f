// Stand-in for the game server: a new character's reset (name, faction, profession, avatar) on the character screen.
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;

namespace GameServer
{
    public partial class AccountStore
    {
        // Read from the data folder on the first reset.
        private PlayerAvatars m_avatars;

        /// <summary>
        /// Gives the account's character what ResetCharactorInfoReq asks: the name (checked as at
        /// creation and free unless the character holds it), a faction, a profession and gender,
        /// and an avatar that the config allows for them. A change of faction moves the character
        /// to that faction's start station and renews the sections that hold its base. A character
        /// that has completed the reset's guide group is refused. The answer is 0 or an ErrorCode
        /// of the create-character block; on 0 the character is changed.
        /// </summary>
        public int ResetCharacter(Account account, ResetCharactorInfoReq req)
        {
            lock (m_lock)
            {
                var character = account.Character;
                // The reset is a new character's, once: the screen that sends it saves the guide
                // group that marks it done, and a character past that group keeps what it has.
                if (character == null || character.UserGuideCompletedGroups.Contains(ResetCharacterInfoUITask.ResetCharacterUserGuideGroupId))
                {
                    return ErrorCode.ErrCodeUpdatePlayerInfoError;
                }
                var nameResult = CheckPlayerName(req.PlayerName);
                if (nameResult != (int)CreateCharactorReq.CreateCharactorResult.OKResult)
                {
                    return nameResult;
                }
                if (m_characterNames.Contains(req.PlayerName) && !string.Equals(req.PlayerName, character.Name, System.StringComparison.OrdinalIgnoreCase))
                {
                    return ErrorCode.ErrCodePlayerNameExisted;
                }
                var choiceResult = CheckCharacterChoice(req.GrandFaction, req.Profession, req.Gender);
                if (choiceResult != 0)
                {
                    return choiceResult;
                }
                if (m_avatars == null)
                {
                    m_avatars = PlayerAvatars.Load(m_settings.FindDataRoot(), line => { });
                }
                if (!m_avatars.Allows(req.AvatarId, (GrandFaction)req.GrandFaction, (ProfessionType)req.Profession, (GenderType)req.Gender))
                {
                    return ErrorCode.ErrCodeCreateCharInitPlayerError;
                }

                m_characterNames.Remove(character.Name);
                m_characterNames.Add(req.PlayerName);
                character.Name = req.PlayerName;
                character.Profession = req.Profession;
                character.Gender = req.Gender;
                character.AvatarId = req.AvatarId;
                if (character.GrandFaction != req.GrandFaction)
                {
                    character.GrandFaction = req.GrandFaction;
                    GalaxyStartLocations.StartLocation start;
                    if (m_galaxy.TryGetStartLocation((GrandFaction)req.GrandFaction, out start) && start.SpaceStationId != character.SpaceStationId)
                    {
                        character.SolarSystemId = start.SolarSystemId;
                        character.SpaceStationId = start.SpaceStationId;
                        character.SpaceBasicVersion++;
                        character.MotherShipBasicVersion++;
                    }
                }
                return (int)CreateCharactorReq.CreateCharactorResult.OKResult;
            }
        }
    }
}
