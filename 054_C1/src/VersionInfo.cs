/*
 * FullVersion concatenates the version and suffix constants at compile time; AssemblyVersion
 * reuses it unchanged.
 */
using System.Diagnostics.CodeAnalysis;

internal static class VersionInfo
{
    private const string _extra = ".20242.688";
    private const string _version = "4.6";
    internal const string FullVersion = _version + _extra;
    internal const string AssemblyVersion = FullVersion;
}
