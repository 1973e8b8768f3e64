internal static class VendorInfo
{
  public const string CompanyName = "SOLDENIX inc.";
  public const string ProductName = "VelteNor Studio for WinForms";
  public const string CopyrightNotice = "©\uFE0F SOLDENIX inc. All rights reserved.";
}
