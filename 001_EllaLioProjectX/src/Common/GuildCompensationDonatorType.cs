namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The donors of an item compensation as the guild screens name them. A compensation that the
    /// guild itself pays (no player donated) is the system's donation.
    /// </summary>
    public static class GuildCompensationDonatorType
    {
        public const ItemCompensationDonatorType Sys = ItemCompensationDonatorType.Guild;

        public const ItemCompensationDonatorType Player = ItemCompensationDonatorType.Player;
    }
}
