/*
 * Constant names and prefab asset paths for the new ship screen's two layers and two controllers,
 * each name declared just before its prefab path.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The layers and controllers of the new ship screen: their names and the assets they load.
    /// </summary>
    public static class UIModuleDefine
    {
        /// <summary>
        /// Each layer name matches its prefab's file name without the extension.
        /// </summary>
        public const string MainLayerName = "NewShipGetMainLayer";
        public const string MainLayerAssetPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Layers/NewShipGetMainLayer.prefab";
        public const string ThreeDModelViewLayerName = "NewShipGetThreeDModelViewLayer";
        public const string ThreeDModelViewLayerAssetPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Layers/NewShipGetThreeDModelViewLayer.prefab";

        /// <summary>
        /// Controller names do not match their prefab file names; each name pairs with the path on
        /// the next line.
        /// </summary>
        public const string NewShipGetUIControllerName = "NewShipGetUIController";
        public const string NewShipGetUIControllerAssetPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/NewShipGet/NewShipGetUIPrefab.prefab";
        public const string ThreeDModelView3DModelUIControllerName = "ThreeDModelViewController";
        public const string ThreeDModelView3DModelUIControllerAssetPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/NewShipGet/ThreeDModelViewPrefab.prefab";
    }
}
