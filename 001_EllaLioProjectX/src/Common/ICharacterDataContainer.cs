namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The player character's stored data: who the character is, its level, money and
    /// experience, and where it is in space.
    /// </summary>
    public interface ICharacterDataContainer : ICharacterStaticDataContainer, ICharacterLevelMiscDataContainer, ICharacterSpaceDataContainer
    {
    }
}
