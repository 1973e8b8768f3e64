using System.ComponentModel;

internal static class VersionInfo
{
    /// <summary>
    /// Must stay equal to VersionConstants.FullVersion.
    /// </summary>
    internal const string ProductVersion = "4.6.20242.688";
}

internal static class ProductInfo
{
    public const string Company = "SOLDENIX inc.";
    public const string Product = "VelteNor Studio for WinForms";
    public const string Copyright = "©\uFE0F SOLDENIX inc. All rights reserved.";
}

internal static class VersionConstants
{
    /// <summary>
    /// prefix + suffix make up the same value as FullVersion, which is written out in full because
    /// constants used in attributes must be literals.
    /// </summary>
    private const string suffix = ".20242.688";
    private const string prefix = "4.6";

    internal const string FullVersion = "4.6.20242.688";
    internal const string AssemblyVersion = "4.6.20242.688";
}

// This class is internal and should not be used in the code
[Browsable(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
internal static class RibbonInfo
{
    public const string ComponentName = "C1.Win.Ribbon";
    public const string ComponentTitle = "Ribbon for .NET";
}
