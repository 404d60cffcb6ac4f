// Stand-in for the Google Play OBB downloader plugin: a downloader is available only on Android.
using System;

public static class GooglePlayObbDownloadManager
{
    static IGooglePlayObbDownloader s_downloader;

    public static bool IsDownloaderAvailable()
    {
        return OperatingSystem.IsAndroid();
    }

    public static IGooglePlayObbDownloader GetGooglePlayObbDownloader()
    {
        if (s_downloader == null && IsDownloaderAvailable())
        {
            s_downloader = new AndroidObbDownloader();
        }
        return s_downloader;
    }
}
