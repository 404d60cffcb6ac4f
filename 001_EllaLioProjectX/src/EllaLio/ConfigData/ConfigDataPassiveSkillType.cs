namespace EllaLio.ConfigData
{
    /// <summary>
    /// Ids of ConfigDataPassiveSkillTypeInfo rows that code names.
    /// </summary>
    public enum ConfigDataPassiveSkillType
    {
        // The two one-key-recover types, 5 and 6: the ids the character red point skips
        // (CharacterRedPointHelpher) as the skill UI skips these two.
        ConfigDataPassiveSkillType_ClientOneKeyRecover_FX = 5,
        ConfigDataPassiveSkillType_ClientOneKeyRecover_MD = 6,
    }
}
