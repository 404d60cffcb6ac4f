using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The character basic properties that free points can be added to, valued as their
    /// PropertiesId, which is what the basic properties block accepts.
    /// </summary>
    public enum BasicPropertyId
    {
        BasicPropertyId_Attack = (int)PropertiesId.PropertiesId_CharactorAttack_Base,
        BasicPropertyId_Defense = (int)PropertiesId.PropertiesId_CharactorDefence_Base,
        BasicPropertyId_Drive = (int)PropertiesId.PropertiesId_CharactorDrive_Base,
        BasicPropertyId_Electron = (int)PropertiesId.PropertiesId_CharactorElectron_Base,
    }
}
