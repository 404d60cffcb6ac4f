// Stand-in for the Google Play OBB downloader plugin: what the game asks of a downloader.
public interface IGooglePlayObbDownloader
{
    string PublicKey { get; set; }

    string GetExpansionFilePath();

    string GetMainOBBPath();

    void FetchOBB();
}
