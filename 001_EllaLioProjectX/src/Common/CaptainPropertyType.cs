using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The four stats a captain supplies to its ship, valued as their PropertiesId (see
    /// LBInSpaceShip.HasProperty); the weapon stat is the attack property.
    /// </summary>
    public enum CaptainPropertyType
    {
        CapmPropId_Weapon = (int)PropertiesId.PropertiesId_CharactorAttack_Base,
        CapmPropId_Defense = (int)PropertiesId.PropertiesId_CharactorDefence_Base,
        CapmPropId_Drive = (int)PropertiesId.PropertiesId_CharactorDrive_Base,
        CapmPropId_Electronics = (int)PropertiesId.PropertiesId_CharactorElectron_Base,
    }
}
