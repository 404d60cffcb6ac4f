// Stand-in for the game server: the guild a character belongs to.
namespace GameServer
{
    public partial class PlayerCharacter
    {
        // The guild's id; 0 for none.
        public uint GuildId;
        // The member's own fleet setting (GuildFleetPersonalSetting flags).
        public uint GuildFleetSettingFlag;
    }
}
