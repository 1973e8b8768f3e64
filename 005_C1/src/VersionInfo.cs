/// <summary>
/// Holds version strings as constants; the full and file versions are equal.
/// </summary>
internal static class VersionInfo
{
    private const string c4_tail = ".20242.688";
    private const string c4_major = "4.6";
    internal const string FullVersion = "4.6.20242.688";
    internal const string FileVersion = "4.6.20242.688";
}
