namespace EllaLio.ZendaNex.Runtime.TaskNs
{
    /// <summary>
    /// Hands out assets that a task has loaded for its scene, counting who holds each, so the
    /// task can release those that no one uses any more.
    /// </summary>
    public interface IDynamicAssetProvider
    {
        UnityEngine.Object AllocDynamicAsset(string name);

        T AllocDynamicAsset<T>(string name) where T : UnityEngine.Object;

        void ReleaseDynamicAsset(string name);

        /// <summary>
        /// True when the asset is loaded and can be allocated.
        /// </summary>
        bool CheckAsset(string name);
    }
}
