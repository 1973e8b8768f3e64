// Licence states, license data contract and the chart's licensed products, written from their
// callers (ProviderInfo, ProductInfo's LicenseData, LicenseResolver, LicenseProviderBase,
// ComponentLicenseValidator and the licence dialog). No key and no licence record is held here.
using System;
using System.ComponentModel;
using System.Reflection;

namespace C1.Util.Licensing
{
	/// <summary>
	/// Result of a licence check as LicenseInfo reports it; the default value is Invalid.
	/// </summary>
	internal enum LicenseKind
	{
		Invalid,
		Licensed,
		Trial
	}
}

/// <summary>
/// State of a licence record: a no licence, b invalid, c trial running, d trial expired,
/// e product activated, f product expired (see LicenseData.GetStateAndMessage).
/// </summary>
internal enum LicenseEdition
{
	a,
	b,
	c,
	d,
	e,
	f
}

/// <summary>
/// Look of the licence dialog header: a granted (green), b denied (orange, warning), c other
/// (orange, error); see LicenseResource.a.
/// </summary>
internal enum LicenseStyle
{
	a,
	b,
	c,
	d
}

/// <summary>
/// Link offered by the licence dialog under its body text: a none, b FAQ, c activation, d shop,
/// e how to activate, f licence renewal.
/// </summary>
internal enum LicenseInfo2
{
	a,
	b,
	c,
	d,
	e,
	f
}

/// <summary>
/// Licence data of one product: its state and message and the fields of its licence record.
/// Covariant, so the validator reads the data of every product as that of the LicensedProduct base.
/// </summary>
internal interface ILicenseData<out T> where T : ProductInfo, new()
{
	T Product { get; }
	LicenseEdition State { get; }
	string Message { get; }
	bool IsTrial { get; }
	string Edition { get; }
	string Customer { get; }
	string Reference { get; }
	string Licensee { get; }
	string Machine { get; }
	bool IsDesignTime { get; }
	bool IsActivated { get; set; }
	bool IsExpired { get; }
	DateTime BaseDate { get; }
	int GetRemainingDays();
	void GetStateAndMessage(out LicenseEdition state, out string message);
}

/// <summary>
/// Where the licence check runs: jo_ is true in the designer, jp_ when the process is a design-time
/// host (Visual Studio's domain manager or its user-control test container).
/// </summary>
internal static class LicenseFlags
{
	internal static bool jo_
	{
		get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
	}

	internal static bool jp_
	{
		get
		{
			var domainManager = AppDomain.CurrentDomain.DomainManager;
			if (domainManager != null && string.CompareOrdinal(domainManager.GetType().Name, "VsAppDomainManager") == 0)
				return true;
			var entryAssembly = Assembly.GetEntryAssembly();
			return entryAssembly != null && entryAssembly.FullName.StartsWith("UserControlTestContainer", StringComparison.OrdinalIgnoreCase);
		}
	}
}

/// <summary>
/// A product whose licence unlocks the chart. The validator looks for a licence of each subclass;
/// i lists the product codes (comma separated) that the licence must share with the assembly's
/// C1ProductInfo attributes.
/// </summary>
internal class LicensedProduct : ProductInfo
{
	private Guid _id;

	public LicensedProduct()
	{
		// Each product is told apart by a GUID made from its type name.
		using (var md5 = System.Security.Cryptography.MD5.Create())
			_id = new Guid(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(GetType().FullName)));
	}

	public override Guid ProductId => _id;
	public override string ProductName => "C1Chart";
	public override Version ProductVersion => typeof(LicensedProduct).Assembly.GetName().Version;

	internal virtual string i => "C1Chart";
}

internal sealed class LicensedProductOne : LicensedProduct { }
internal sealed class LicensedProductTwo : LicensedProduct { }
internal sealed class LicensedProductThree : LicensedProduct { }
internal sealed class LicensedProductFour : LicensedProduct { }
internal sealed class LicensedProductFive : LicensedProduct { }
internal sealed class LicensedProductSix : LicensedProduct { }
internal sealed class LicensedProductSeven : LicensedProduct { }
internal sealed class LicensedProductEight : LicensedProduct { }
internal sealed class LicensedProductNine : LicensedProduct { }
internal sealed class LicensedProductTen : LicensedProduct { }
internal sealed class LicensedProductEleven : LicensedProduct { }

/// <summary>
/// Targets of the licence dialog's web links (a FAQ, b activation, c shop, d how to activate,
/// e licence renewal). The product's addresses are not part of this tree, so they stay empty and
/// the dialog's guarded Process.Start opens nothing.
/// </summary>
internal static class LicenseLinks
{
	internal static readonly string a = string.Empty;
	internal static readonly string b = string.Empty;
	internal static readonly string c = string.Empty;
	internal static readonly string d = string.Empty;
	internal static readonly string e = string.Empty;
}
