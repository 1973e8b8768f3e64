/*
 * Declares the license states, access levels, help link kinds and the license interface.
 * GetLicenseAccess maps ProductActivated and TrialNotExpired to Granted, and ProductExpired and
 * TrialExpired to Expired.
 */
using System;

internal enum LicenseState
{
    NotExist,
    Invalid,
    ProductActivated,
    ProductExpired,
    TrialNotExpired,
    TrialExpired,
}

/// <summary>
/// Any state without an explicit case, NotExist and Invalid among them, maps to Denied.
/// </summary>
internal enum LicenseAccess
{
    Granted,
    Expired,
    Denied,
}

/// <summary>
/// None (0) means no link; GetHelpLink throws for it.
/// </summary>
internal enum HelpLinkKind
{
    None,
    Faq,
    Activation,
    Shop,
    HowToActivate,
    LicenseRenewal,
}

internal interface ILicense<out TProduct> where TProduct : LicensedComponent, new()
{
    TProduct Product { get; }
    string LicenseKey { get; }
    string LicenseeName { get; }
    string ProductName { get; }
    string ProductVersion { get; }
    bool IsValid { get; }
    bool IsActivated { get; set; }
    bool IsTrial { get; }
    DateTime BaseDate { get; }
    int GetRemainingDays();
    void GetLicenseStatus(out LicenseState errorLevel, out string productKey);
}
