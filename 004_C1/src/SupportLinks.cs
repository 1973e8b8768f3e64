/// <summary>
/// Holds fixed link strings as static read-only properties, each returning a constant. The
/// get-started link and its fallback return the same string, so using the fallback gives the same
/// link.
/// </summary>
internal static class SupportLinks
{
    public static string GetStartedUrl
    {
        get
        {
            return "https://developer.example/get-started/";
        }
    }

    public static string GetStartedFallbackUrl
    {
        get
        {
            return "https://developer.example/get-started/";
        }
    }

    public static string PricingUrl
    {
        get
        {
            return "http://developer.example/pricing";
        }
    }

    public static string OnlineLicenseUrl
    {
        get
        {
            return "http://developer.example/docs/license/online-license/overview.html";
        }
    }

    public static string FaqUrl
    {
        get
        {
            return "https://developer.example/sales/faq/";
        }
    }

}
