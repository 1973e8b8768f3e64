/// <summary>
/// These are fixed branding strings used as compile-time constants.
/// </summary>
internal static class Branding
{
    public const string Copyright = "\u00A9\uFE0F SOLDENIX inc. All rights reserved.";
    public const string CompanyName = "SOLDENIX inc.";
    public const string ProductName = "VelteNor Studio for WinForms";
}
