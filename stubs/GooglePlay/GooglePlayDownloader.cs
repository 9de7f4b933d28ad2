// Stand-in for Google Play's expansion-file downloader plug-in (GooglePlayDownloader). The
// expansion folder is OBB_PATH, else "obb" under the working directory; there is no store to
// fetch from.
using System;
using System.IO;
using System.Linq;

public static class GooglePlayDownloader
{
    public static int fetches;

    public static string GetExpansionFilePath()
    {
        return Environment.GetEnvironmentVariable("OBB_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "obb");
    }

    public static string GetMainOBBPath(string expansionFilePath)
    {
        if (!Directory.Exists(expansionFilePath)) return null;
        return Directory.GetFiles(expansionFilePath, "main.*.obb").OrderBy(f => f).FirstOrDefault();
    }

    public static void FetchOBB()
    {
        fetches++;
        Console.WriteLine("[GooglePlayDownloader] no store here to fetch the expansion file from");
    }
}
