internal static class ProductInfo {
    public const string Publisher = "SOLDENIX inc.";
    public const string ProductTitle = "VelteNor Studio for WinForms";
    public const string Copyright = "©\uFE0F SOLDENIX inc. All rights reserved.";
}
