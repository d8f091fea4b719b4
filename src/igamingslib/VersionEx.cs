namespace igamingslib
{
    /// <summary>
    /// The build's kind. A release build hides the developer tools (cheat panels); this program is not
    /// a release build.
    /// </summary>
    public static class VersionEx
    {
        public static bool IS_RELEASE_VERSION = false;
    }
}
