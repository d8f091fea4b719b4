using System.IO.Compression;

/// <summary>Zip archives of downloaded resources.</summary>
public static class ZipUtil
{
    /// <summary>Unpacks the archive into the folder, replacing the files it already holds.</summary>
    public static void Unzip(string sZipPath, string sOutDir) {
        ZipFile.ExtractToDirectory(sZipPath, sOutDir, true);
    }
}
