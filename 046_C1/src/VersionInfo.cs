/// <summary>
/// Version constants: the product and assembly versions both join MajorMinor and BuildSuffix at
/// compile time into the same string.
/// </summary>
static class VersionInfo
{
	private const string BuildSuffix = ".20242.688";
	private const string MajorMinor = "4.6";

	internal const string ProductVersion = MajorMinor + BuildSuffix;
	internal const string AssemblyVersion = MajorMinor + BuildSuffix;
}
