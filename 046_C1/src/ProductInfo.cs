/// <summary>
/// Constant product identity strings shared by the license and about texts.
/// </summary>
static class ProductInfo
{
	public const string CompanyName = "SOLDENIX inc.";

	public const string ProductName = "VelteNor Studio for WinForms";
	public const string Copyright = "©\uFE0F SOLDENIX inc. All rights reserved.";
}
