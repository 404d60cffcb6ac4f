namespace EllaLio.ZendaNex.Runtime
{
    /// <summary>
    /// Names of the files that describe the game's resources.
    /// </summary>
    public static class PathHelper
    {
        // The list of files shipped under StreamingAssets, as a resource name (no extension).
        public const string StreamingAssetsFileListResourcesName = "StreamingAssetsFileList";

        // The release data that an update server holds for a platform.
        public const string BundleDataVersionFileName = Resource.BundleData.FileName;
    }
}
