namespace igamingslib
{
    /// <summary>The build's version: the folder of its files on the download server.</summary>
    public static class Version
    {
        public const string MB_VERSION = "1.0.0";
    }
}
