/*
 * Picks the license for this assembly's editions. For a given member name, reflection reaches
 * LicenseRegistry<T> for every edition type found in the executing assembly plus a fixed built-in
 * list. GetLicenseData walks the resulting licenses, picks one and stores it in _currentLicense
 * for CurrentProduct, GetTrialDaysLeft and NotifyLicensed. The base provider hooks are overridden
 * so that designer detection, fallback data and context writes go through these registries, and
 * repeat notifications are suppressed per day, product and mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using C1.Util.Licensing;
using GrapeCity.Common.Resources;

internal sealed class ProductLicenseManager : LicenseManagerBase<EditionBase>
{
	private LicenseData<EditionBase> _currentLicense;
	private static string ActivationURL;
	private readonly C1ProductInfoAttribute[] _productInfoAttributes;
	private AboutBoxHandler OnShowAboutBoxHandler;
	private List<Type> TypesOfProductLicense;

	/// <summary>
	/// These always come last in TypesOfProductLicense, after edition subclasses found by
	/// reflection, so discovered editions are checked first.
	/// </summary>
	private static readonly Type[] BuiltInLicenses = new[]
	{
		typeof(WpfEdition),
		typeof(WinFormsEdition),
		typeof(AspNetMvcEdition),
		typeof(AspNetWebFormsEdition),
		typeof(WinFormsDataServicesEdition),
		typeof(WpfEditionJP),
		typeof(WinFormsEditionJP),
		typeof(AspNetMvcEditionJP),
		typeof(AspNetWebFormsEditionJP),
		typeof(StudioEnterpriseEditionJP),
		typeof(StudioEnterpriseEdition)
	};

	private readonly object _syncRoot = new object();
	#region License Validation

	public ProductLicenseManager()
	{
		_productInfoAttributes =
			Attribute.GetCustomAttributes(Assembly.GetExecutingAssembly(), typeof(C1ProductInfoAttribute)) as
				C1ProductInfoAttribute[];
		// License resources switch to the Japanese set only under a ja-JP UI culture and only
		// while ActivationURL is null.
		if (ActivationURL != null ||
			System.Globalization.CultureInfo.CurrentUICulture.Name != "ja-JP")
			return;
		LicenseResource.Resources =
			new System.Resources.ResourceManager(
				"GrapeCity.Common.Resources.ja.LicenseResource", System.Reflection.Assembly.GetExecutingAssembly());
		LicenseResource.Culture = new System.Globalization.CultureInfo("ja");
	}

	internal void SetAboutBoxHandler(AboutBoxHandler handleShowAboutBox)
	{
		OnShowAboutBoxHandler = handleShowAboutBox;
	}

	protected override bool HasAboutBox()
	{
		return (OnShowAboutBoxHandler != null);
	}

	protected override void ShowAboutBox()
	{
		if (OnShowAboutBoxHandler != null)
		{
			OnShowAboutBoxHandler();
		}
	}

	internal void NotifyLicensed(object target)
	{
		if (_currentLicense != null)
		{
			base.OnLicenseValidated(_currentLicense.Product, _currentLicense.Status, _currentLicense, target);
		}
	}

	protected override bool IsRegistrationNeeded(EditionBase product, LicenseStatus status,
		LicenseData<EditionBase> licenseData, object targetType)
	{
		bool result = base.IsRegistrationNeeded(product, status, licenseData, targetType);

		if (result)
		{
			// The key joins today's ticks, the product hash and the design-time flag, giving one
			// string per day, product and mode. The intern pool is process-wide, so the first call
			// with a key keeps true and later calls get false until the day changes.
			var s = DateTime.Today.Ticks.ToString() + product.GetHashCode() +
					licenseData.IsDesignTime.GetHashCode();
			if (string.IsInterned(s) == null)
			{
				string.Intern(s);
			}
			else
			{
				result = false;
			}
		}

		return result;
	}

	internal EditionBase CurrentProduct()
	{
		if (_currentLicense == null)
			return null;

		return _currentLicense.Product;
	}

	internal int GetTrialDaysLeft()
	{
		// Only TrialActivated yields days; every other status returns 0, including Activated,
		// which GetLicenseData stores wrapped as Expired.
		if (_currentLicense == null || _currentLicense.Status != LicenseStatus.TrialActivated)
		{
			return 0;
		}

		return _currentLicense.GetRemainingDays();
	}

	protected override bool IsDesignerHosted()
	{
		return LicenseChecker.IsDesignTimeLicensed;
	}

	protected override LicenseData<EditionBase> CreateFallbackLicense()
	{
		// With no license found, WinFormsEdition is the product used for GetLicense's NotFound
		// notification and message.
		return new NoLicense<EditionBase>(new WinFormsEdition());
	}

	/// <summary>
	/// Check whether 'licenseData' satisfies any of the product codes specified for this assembly
	/// </summary>
	private bool IsProductLicenseInValid(LicenseData<EditionBase> licenseData)
	{
		// Returns true only for an Activated or TrialActivated license that has a VersionTag,
		// whose edition codes include one of this assembly's product codes, and that is a trial or
		// covers this product's build.
		bool result = false;
		if (!string.IsNullOrEmpty(licenseData.VersionTag))
		{
			if (licenseData.Status == LicenseStatus.Activated ||
				licenseData.Status == LicenseStatus.TrialActivated)
			{
				// EditionCode is split on commas, and one part must exactly equal a ProductCode
				// from the assembly attributes.
				if (!_productInfoAttributes.Any(p =>
					licenseData.Product.EditionCode.Split(',').Contains(p.ProductCode)))
				{
					return false;
				}

				string licenseToVersion = licenseData.VersionTag;

				if (licenseData.IsTrial || licenseToVersion.IndexOf("Trial", StringComparison.OrdinalIgnoreCase) > -1)
				{
					result = true;
				}
				else if (licenseToVersion.StartsWith("v", StringComparison.OrdinalIgnoreCase))
				{
					int year = 0, month = 0; // Read Year and Version number
					// Reads four digits after the leading 'v' and one digit at index 6. Example:
					// "v1234x5" gives year 1234 and month 5, so builds up to (1234 + 1) * 10 + 5 =
					// 12355 pass. A tag shorter than seven characters makes Substring throw.
					if (int.TryParse(licenseToVersion.Substring(1, 4), out year) && int.TryParse(licenseToVersion.Substring(6, 1), out month))
					{
						result = licenseData.Product.ProductVersion.Build <= ((year + 1) * 10 + month);
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Collect members of products' license classes. The access path is e.g. LicenseRegistry&lt;T&gt;.DesignTimeLicense.
	/// </summary>
	private MemberInfo[] Accessors(string memberName)
	{
		// The type list is built once under the lock and reused on later calls.
		lock (_syncRoot)
		{
			if (TypesOfProductLicense == null)
			{
				Type[] allTypes = null;
				try
				{
					allTypes = Assembly.GetExecutingAssembly().GetTypes();
				}
				catch (ReflectionTypeLoadException ex)
				{
					// When some types fail to load, the ones that loaded are still used.
					allTypes = ex.Types.Where(t => t != null).ToArray();
				}
				catch
				{
					allTypes = new Type[] { };
				}

				TypesOfProductLicense = new List<Type>(allTypes
					.Where(p => p.IsSubclassOf(typeof(EditionBase)) && ! BuiltInLicenses.Contains(p)));
				TypesOfProductLicense.AddRange(BuiltInLicenses);
			}
		}

		var plGeneric = typeof(LicenseRegistry<>);
		var members = new MemberInfo[TypesOfProductLicense.Count];
		for (var index = 0; index < TypesOfProductLicense.Count; index++)
		{
			var type = TypesOfProductLicense[index];
			var plType = plGeneric.MakeGenericType(type);
			var memberInfos = plType.GetMember(memberName, BindingFlags.Static | BindingFlags.Public);
			// Takes the first public static member with that name from each closed registry type,
			// keeping the order of TypesOfProductLicense.
			members[index] = memberInfos[0];
		}

		return members;
	}

	/// <summary>
	/// Returns static property value from static property name.
	/// </summary>
	private LicenseData<EditionBase> GetLicenseData(string propertyName)
	{
		LicenseData<EditionBase> pairResult = null;
		// The first license that passes IsProductLicenseInValid is chosen at once. Otherwise an
		// Activated or Expired license replaces the current pick when its Message sorts ordinally
		// after the pick's, and an Activated one is stored wrapped in ExpiredLicense. A
		// TrialExpired license ends the loop and is chosen; if no case applies, the result is
		// null.
		foreach (PropertyInfo pi in Accessors(propertyName))
		{
			var pair = pi.GetValue(null, null) as LicenseData<EditionBase>;
			if (IsProductLicenseInValid(pair))
			{
				pairResult = pair;
				break;
			}

			if (pair.Status == LicenseStatus.Activated ||
				pair.Status == LicenseStatus.Expired)
			{
				if ((pairResult == null) || string.CompareOrdinal(pairResult.Message, pair.Message) < 0)
				{
					LicenseData<EditionBase> e;
					if (pair.Status != LicenseStatus.Activated)
						e = pair;
					else
						e = new ExpiredLicense<EditionBase>(pair);
					pairResult = e;
				}
			}

			if (pair.Status == LicenseStatus.TrialExpired)
			{
				pairResult = pair;
				break;
			}
		}

		// The result is stored even when null, so CurrentProduct and GetTrialDaysLeft reflect the
		// latest lookup.
		_currentLicense = pairResult;
		return pairResult;
	}

	/// <summary>
	/// Returns instance of Licenseschema from 'DesignTimeLicense'
	/// </summary>
	protected override LicenseData<EditionBase> GetDesignTimeLicense()
	{
		return GetLicenseData("DesignTimeLicense");
	}

	/// <summary>
	/// Returns instance of Licenseschema from 'Runtimelicense'
	/// </summary>
	protected override LicenseData<EditionBase> GetRunTimeLicense()
	{
		return GetLicenseData("RunTimeLicense");
	}

	protected override void WriteLicenseContext(LicenseContext context)
	{
		// Assigns the same context to the static WriteLicenseContextProp of every registry.
		foreach (var accessor in Accessors("WriteLicenseContextProp"))
		{
			((PropertyInfo)accessor).SetValue(null, context, null);
		}
	}

	#endregion License Validation

	internal delegate void AboutBoxHandler();
}
