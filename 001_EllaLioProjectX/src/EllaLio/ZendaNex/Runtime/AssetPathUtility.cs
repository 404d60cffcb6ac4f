namespace EllaLio.ZendaNex.Runtime
{
    /// <summary>
    /// Full asset paths built from the short names that tasks give their resources.
    /// </summary>
    public static class AssetPathUtility
    {
        // The folder that holds the UI prefabs, as the tasks' full layer paths name it.
        public const string UIPrefabRoot = "Assets/GameProject/RuntimeAssets/UI/Prefabs/";

        /// <summary>
        /// The prefab of a UI task from its path under the UI prefab folder, without extension:
        /// "Folder/NameUIPrefab" gives ".../UI/Prefabs/Folder/NameUIPrefab.prefab".
        /// </summary>
        public static string GetUITaskResPath(string relativePath)
        {
            return UIPrefabRoot + relativePath + ".prefab";
        }
    }
}
