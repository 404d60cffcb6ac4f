using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The character basic properties that free points can be added to, valued as their
    /// PropertiesId, which is what the basic properties block accepts.
    /// </summary>
    public enum BasicPropertyId
    {
        BasicPropertyId_Attack = PropertiesId.PropertiesId_CharactorAttack_Base,
        BasicPropertyId_Defense = PropertiesId.PropertiesId_CharactorDefence_Base,
        BasicPropertyId_Drive = PropertiesId.PropertiesId_CharactorDrive_Base,
        BasicPropertyId_Electron = PropertiesId.PropertiesId_CharactorElectron_Base,
    }
}
