using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The four stats a captain supplies to its ship, valued as their PropertiesId (see
    /// LBInSpaceShip.HasProperty); the weapon stat is the attack property.
    /// </summary>
    public enum CaptainPropertyType
    {
        CapmPropId_Weapon = PropertiesId.PropertiesId_CharactorAttack_Base,
        CapmPropId_Defense = PropertiesId.PropertiesId_CharactorDefence_Base,
        CapmPropId_Drive = PropertiesId.PropertiesId_CharactorDrive_Base,
        CapmPropId_Electronics = PropertiesId.PropertiesId_CharactorElectron_Base,
    }
}
