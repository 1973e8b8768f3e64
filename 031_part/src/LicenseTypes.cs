using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

/// <summary>
/// Base class of a licensed product: its id keys the saved license files and context entries.
/// </summary>
internal abstract class ProductInfo
{
    public abstract Guid ProductId { get; }

    public abstract string ProductName { get; }

    /// <summary>
    /// A portable distribution accepts a key that another product's assembly carries.
    /// </summary>
    public virtual bool IsPortableDistribution
    {
        get { return false; }
    }
}

/// <summary>
/// What a license key grants.
/// </summary>
internal enum LicenseType
{
    /// <summary>No key and no evaluation start date.</summary>
    None = 0,
    /// <summary>A key that does not verify.</summary>
    Invalid = 1,
    Evaluation = 2,
    EvaluationExpired = 3,
    Runtime = 4,
    Design = 5,
}

internal enum LicenseSeverity
{
    None = 0,
    Information = 1,
    Warning = 2,
    Error = 3,
}

internal enum LinkKind
{
    None = 0,
    HomePage = 1,
    Support = 2,
    Documentation = 3,
    Forum = 4,
    Purchase = 5,
}

internal static class LicenseUrls
{
    public const string HomePage = "https://www.grapecity.com/";
    public const string Support = "https://www.grapecity.com/support";
    public const string Documentation = "https://www.grapecity.com/documentation";
    public const string Forum = "https://www.grapecity.com/forums";
    public const string Purchase = "https://www.grapecity.com/pricing";
    public const string Activation = "https://www.grapecity.com/licensing";
}

/// <summary>
/// A key (its native data, "part;part") with the date the evaluation or key began.
/// </summary>
internal class LicenseInfo<T> where T : ProductInfo, new()
{
    public LicenseInfo(string nativeData, bool isRuntime, DateTime baseDate)
    {
        NativeData = nativeData;
        IsRuntime = isRuntime;
        BaseDate = baseDate;
    }

    public string NativeData { get; private set; }

    public string LicenseKey
    {
        get { return NativeData; }
    }

    public bool IsRuntime { get; private set; }

    public DateTime BaseDate { get; private set; }

    /// <summary>
    /// With no key the evaluation runs from the base date; no base date means no license at all.
    /// A key is signed by the vendor, and this build holds nothing that verifies such a signature,
    /// so any key given is reported invalid (stand-in: no key is accepted).
    /// </summary>
    public LicenseType Type
    {
        get
        {
            if (string.IsNullOrEmpty(NativeData))
            {
                if (BaseDate == DateTime.MinValue)
                {
                    return LicenseType.None;
                }
                return (DateTime.Today - BaseDate.Date).TotalDays > LicenseKeyValidator<T>.EvaluationDays
                    ? LicenseType.EvaluationExpired : LicenseType.Evaluation;
            }
            return LicenseType.Invalid;
        }
    }

    public bool IsValid
    {
        get { return Type == LicenseType.Runtime || Type == LicenseType.Design; }
    }
}

/// <summary>
/// Answers the questions the license dialog asks about one license.
/// </summary>
internal class LicenseKeyValidator<T> where T : ProductInfo, new()
{
    public const int EvaluationDays = 30;

    private readonly LicenseInfo<T> license;

    public LicenseKeyValidator(LicenseInfo<T> license)
    {
        this.license = license ?? new LicenseInfo<T>(null, true, DateTime.MinValue);
    }

    public LicenseType Type
    {
        get { return license.Type; }
    }

    public bool IsValid
    {
        get { return license.IsValid; }
    }

    public bool IsTrial
    {
        get { return Type == LicenseType.Evaluation || Type == LicenseType.EvaluationExpired; }
    }

    public DateTime BaseDate
    {
        get { return license.BaseDate; }
    }

    public Calendar BaseCalendar
    {
        get { return CultureInfo.InvariantCulture.Calendar; }
    }

    public TimeZoneInfo BaseTimezone
    {
        get { return TimeZoneInfo.Local; }
    }

    /// <summary>
    /// Days left of the evaluation; 0 when it has run out or the license is no evaluation.
    /// </summary>
    public int DaysLeft()
    {
        if (!IsTrial)
        {
            return 0;
        }
        return Math.Max(0, EvaluationDays - (int)(DateTime.Today - BaseDate.Date).TotalDays);
    }
}

/// <summary>
/// Checks the license of product T and shows the dialog when it does not hold.
/// </summary>
internal abstract class LicenseManager<T> where T : ProductInfo, new()
{
    /// <summary>
    /// Checks the design-time or the runtime license; an invalid one brings up the dialog.
    /// </summary>
    public bool Validate(bool designTime, object arg)
    {
        var validator = new LicenseKeyValidator<T>(designTime ? LicenseResolver<T>.DesignTimeLicense : LicenseResolver<T>.RunTimeLicense);
        if (!validator.IsValid)
        {
            ShowLicenseDialog(new T(), validator.Type, validator, arg);
        }
        return validator.IsValid;
    }

    protected abstract void ShowLicenseDialog(T productInfo, LicenseType licenseType, LicenseKeyValidator<T> validator, object arg);

    /// <summary>
    /// Opens the activation page; failures are ignored like the dialog's other links.
    /// </summary>
    public static void Activate()
    {
        try
        {
            Process.Start(new ProcessStartInfo { FileName = LicenseUrls.Activation, UseShellExecute = true });
        }
        catch { }
    }
}

/// <summary>
/// The folder where the products note that they ran: "&lt;Depot&gt;/&lt;productId&gt;/.depot".
/// </summary>
internal static class LicenseDepot
{
    public static string Depot { get; set; }

    /// <summary>
    /// Only an existing depot folder is written to; none is created.
    /// </summary>
    public static bool CanWriteDepot()
    {
        return !string.IsNullOrEmpty(Depot) && Directory.Exists(Depot);
    }

    public static void WriteDepot(ProductInfo product)
    {
        string folder = Path.Combine(Depot, product.ProductId.ToString());
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, ".depot"), product.ProductName + ";" + DateTime.Now.ToString("o", CultureInfo.InvariantCulture));
    }
}
