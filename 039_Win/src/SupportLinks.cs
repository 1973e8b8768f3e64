/// <summary>
/// Exposes fixed web addresses for the getting-started, pricing, online-licensing and FAQ pages as
/// read-only static properties; the first two return the same address.
/// </summary>
internal static class SupportLinks
{
	public static string GetStartedUrl => "https://vendor.example/get-started/";
	public static string GetStartedLink => "https://vendor.example/get-started/";
	public static string PricingUrl => "http://vendor.example/pricing";
	public static string OnlineLicenseUrl => "http://vendor.example/docs/license/online-license/overview.html";
	public static string FaqUrl => "https://vendor.example/sales/faq/";
}
