using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Holds a ship's super weapon effect assets by name.
    /// </summary>
    public class PrefabSuperWeaponEffectDesc : PrefabResourceContainerBase
    {
    }
}
