using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Property ids as plain ints, since callers pass them straight to the int overloads of
    /// CalcPropertiesById and GetPropertiesByIdAdd. The character captain's GetPropertiesByIdAdd
    /// sums the basic value with the skill and chip bonuses of the same PropertiesId, so a total
    /// stat is read through its base id.
    /// </summary>
    public static class PropertyID
    {
        public const int PropertyID_TotalCharactorAttack = (int)PropertiesId.PropertiesId_CharactorAttack_Base;
        public const int PropertyID_TotalCharactorDefence = (int)PropertiesId.PropertiesId_CharactorDefence_Base;
        public const int PropertyID_TotalCharactorDrive = (int)PropertiesId.PropertiesId_CharactorDrive_Base;
        public const int PropertyID_TotalCharactorElectron = (int)PropertiesId.PropertiesId_CharactorElectron_Base;

        /// <summary>
        /// The mother ship techs' cut of the redeploy (jump) time, a fraction of it.
        /// </summary>
        public const int MothershipJumpTime = (int)PropertiesId.PropertiesId_MothershipJumpTime;
    }
}
