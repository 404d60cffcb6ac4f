namespace EllaLio.ZendaNex.Runtime.Prefab
{
    /// <summary>
    /// The container component put on prefabs; controllers read it with GetAssetInContainer.
    /// </summary>
    public class PrefabResourceContainer : PrefabResourceContainerBase
    {
    }
}
