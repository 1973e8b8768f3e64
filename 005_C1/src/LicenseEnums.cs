/// <summary>
/// The dialog's icon, colors, texts and web link are chosen from license states, message severities
/// and link kinds, each with fixed integer values.
/// </summary>
internal enum LicenseState
{
    NotExist = 0,
    Invalid = 1,
    ProductActivated = 2,
    ProductExpired = 3,
    TrialNotExpired = 4,
    TrialExpired = 5
}

internal enum MessageSeverity
{
    Info = 0,
    Warning = 1,
    Error = 2
}

internal enum LinkKind
{
    None = 0,
    Faq = 1,
    Activation = 2,
    Shop = 3,
    HowToActivate = 4,
    Renewal = 5
}

internal enum ResultKind
{
    Default = 0,
    Alternate = 1,
    Other = 2
}
