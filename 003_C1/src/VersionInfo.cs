/// <summary>
/// FullVersion and AssemblyVersion are literals equal to MajorMinor plus BuildSuffix, so edit all
/// together.
/// </summary>
internal static class VersionInfo
{
  private const string BuildSuffix = ".20242.688";
  private const string MajorMinor = "4.6";
  internal const string FullVersion = "4.6.20242.688";
  internal const string AssemblyVersion = "4.6.20242.688";
}
