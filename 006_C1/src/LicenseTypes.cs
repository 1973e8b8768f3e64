/*
 * Defines the license states, outcomes and link kinds that LicenseResource reads, plus a license
 * contract that is covariant in its product type. GetOutcome maps ProductActivated and
 * TrialNotExpired to Granted, the two expired states to Denied, and NotExist and Valid to Unknown.
 */
using System;

internal enum LicenseState
{
    NotExist = 0,
    Valid = 1,
    ProductActivated = 2,
    ProductExpired = 3,
    TrialNotExpired = 4,
    TrialExpired = 5,
}

internal enum LicenseOutcome
{
    Granted = 0,
    Denied = 1,
    Unknown = 2,
}

internal enum LinkKind
{
    None = 0,
    Faq = 1,
    Activation = 2,
    Shop = 3,
    HowToActivate = 4,
    LicenseRenewal = 5,
}

internal interface ILicense<out TProduct> where TProduct : ProductBase, new()
{
    TProduct Product { get; }
    LicenseState LicenseState { get; }
    string ProductKey { get; }
    bool IsActivated { get; }
    string ProductName { get; }
    string ActivationUrl { get; }
    string ContactUrl { get; }
    string HelpUrl { get; }
    string ShopUrl { get; }
    bool IsExpired { get; }
    bool IsTrialRun { get; set; }
    bool IsDesignTime { get; }
    DateTime BaseDate { get; }
    int GetLicenseInfo();
    void GetLicenseStatus(out LicenseState state, out string message);
}
