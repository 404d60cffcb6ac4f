// Stand-in for the Google Play OBB downloader plugin: looks for the expansion files where Android
// keeps them (<external storage>/Android/obb/<package>/main.<version>.<package>.obb). Google
// Play is not reached, so FetchOBB downloads nothing and only logs.
using System;
using System.IO;
using UnityEngine;

internal class AndroidObbDownloader : IGooglePlayObbDownloader
{
    public string PublicKey { get; set; }

    static string PackageName
    {
        get
        {
            string package = Environment.GetEnvironmentVariable("ANDROID_PACKAGE_NAME");
            return string.IsNullOrEmpty(package) ? AppDomain.CurrentDomain.FriendlyName : package;
        }
    }

    public string GetExpansionFilePath()
    {
        string storage = Environment.GetEnvironmentVariable("EXTERNAL_STORAGE");
        if (string.IsNullOrEmpty(storage) || !Directory.Exists(storage))
        {
            return null;
        }
        return Path.Combine(storage, "Android", "obb", PackageName);
    }

    public string GetMainOBBPath()
    {
        string dir = GetExpansionFilePath();
        if (dir == null || !Directory.Exists(dir))
        {
            return null;
        }
        string[] files = Directory.GetFiles(dir, "main.*." + PackageName + ".obb");
        return files.Length > 0 ? files[0] : null;
    }

    public void FetchOBB()
    {
        Debug.LogError("GooglePlayObbDownloader: Google Play is not reachable; copy the expansion files to " + GetExpansionFilePath());
    }
}
