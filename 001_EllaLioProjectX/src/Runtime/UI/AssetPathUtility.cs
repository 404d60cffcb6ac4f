using System.IO;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Builds full asset paths for UI task prefabs from a path relative to the UI prefab folder.
    /// </summary>
    public static class AssetPathUtility
    {
        /// <summary>
        /// The folder every UI prefab path in the task descriptions starts with.
        /// </summary>
        public const string UIPrefabRootPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/";

        public const string PrefabExtension = ".prefab";

        /// <summary>
        /// "ShipHangarAssign/ShipHangarAssignUIPrefab" gives
        /// "Assets/GameProject/RuntimeAssets/UI/Prefabs/ShipHangarAssign/ShipHangarAssignUIPrefab.prefab".
        /// A path that already names its extension keeps it, and a leading slash is dropped.
        /// </summary>
        public static string GetUITaskResPath(string relativePath)
        {
            if (string.IsNullOrEmpty(relativePath))
            {
                return string.Empty;
            }
            string path = UIPrefabRootPath + relativePath.Replace('\\', '/').TrimStart('/');
            return Path.HasExtension(path) ? path : path + PrefabExtension;
        }
    }
}
