/*
 * Picks a license for the components by reflecting over license resolvers for every licensed
 * product type and choosing among their license data. ComponentLicenseValidator plugs into the
 * base license host through overrides. FindLicenseData serves both design-time and run-time
 * lookups and stores its pick in currentLicense, which NotifyLicenseUsed, GetCurrentProduct and
 * GetRemainingDaysOfCurrent read later. ExpiredLicenseData wraps a candidate to report a fixed
 * state and message while passing other details through. NoLicenseData is the default used when no
 * data is found.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using C1.Util.Licensing;
using GrapeCity.Common.Resources;

/// <summary>
/// Forwards product and licensee details to the wrapped data but reports LicenseEdition.d with a
/// fixed message; FindLicenseData wraps candidates in state LicenseEdition.c with it.
/// </summary>
internal sealed class ExpiredLicenseData<T> : ILicenseData<T> where T : ProductInfo, new()
{
	private ILicenseData<T> inner;

	public ExpiredLicenseData(ILicenseData<T> inner)
	{
		this.inner = inner;
	}

	public T Product => this.inner.Product;
	public LicenseEdition State => LicenseEdition.d;
	public string Message => "Product License, Expired";

	public bool IsTrial => false;
	public string Edition => this.inner.Edition;
	public string Customer => this.inner.Customer;
	public string Reference => this.inner.Reference;
	public string Licensee => this.inner.Licensee;
	public string Machine => this.inner.Machine;
	public bool IsDesignTime => this.inner.IsDesignTime;
	public bool IsActivated
	{
		get => this.inner.IsActivated;
		set => this.inner.IsActivated = value;
	}

	public bool IsExpired => false;
	public System.DateTime BaseDate => this.inner.BaseDate;

	public int GetRemainingDays() => this.inner.GetRemainingDays();
	public void GetStateAndMessage(out LicenseEdition state, out string message)
	{
		// The inner call still runs, but both out values are then replaced by this wrapper's fixed
		// state and message.
		this.inner.GetStateAndMessage(out state, out message);
		state = this.State;
		message = this.Message;
	}
}

/// <summary>
/// Data with no record behind it: its details are null, its state is LicenseEdition.a and its
/// activation flag cannot be changed.
/// </summary>
internal sealed class NoLicenseData<T> : ILicenseData<T> where T : ProductInfo, new()
{
	private T product;

	public NoLicenseData(T product)
	{
		this.product = product;
	}

	public T Product => this.product;
	public LicenseEdition State => LicenseEdition.a;
	public string Message => "No License";

	public bool IsTrial => false;
	public string Edition => null;
	public string Customer => null;
	public string Reference => null;
	public string Licensee => null;
	public string Machine => null;
	public bool IsDesignTime => LicenseFlags.jo_;

	public bool IsActivated
	{
		get => true;
		// The setter ignores the value, so IsActivated keeps returning true.
		set
		{
		}
	}

	public bool IsExpired => false;
	public System.DateTime BaseDate => System.DateTime.MinValue;

	public int GetRemainingDays() => 0;
	public void GetStateAndMessage(out LicenseEdition state, out string message)
	{
		state = this.State;
		message = this.Message;
	}
}

internal sealed class ComponentLicenseValidator : LicenseDialogHost<LicensedProduct>
{
	/// <summary>
	/// These types are always scanned, and GetLicenseMembers places them after any other
	/// LicensedProduct subclasses it discovers, so discovered types are tried first.
	/// </summary>
	Type[] knownProductTypes = new Type[]
	{
		typeof(LicensedProductOne), typeof(LicensedProductTwo), typeof(LicensedProductThree), typeof(LicensedProductFour), typeof(LicensedProductFive), typeof(LicensedProductSix), typeof(LicensedProductSeven), typeof(LicensedProductEight), typeof(LicensedProductNine), typeof(LicensedProductTen), typeof(LicensedProductEleven)
	};

	readonly object productTypesLock = new object();
	List<Type> productTypes;
	C1ProductInfoAttribute[] productInfos;
	static string cultureOverride;

	public ComponentLicenseValidator()
	{
		// IsValidForBuild rejects a license whose product code list shares none of the codes
		// declared on this assembly.
		this.productInfos = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(C1ProductInfoAttribute)) as C1ProductInfoAttribute[];
		// For a ja-JP UI culture, this points LicenseResource.aw at the Japanese license resources
		// and LicenseResource.ax at the ja culture; GetLicense later reads its messages through
		// this pair.
		if (cultureOverride == null &&
			CultureInfo.CurrentUICulture.Name == "ja-JP")
		{
			LicenseResource.aw = new ResourceManager("GrapeCity.Common.Resources.ja.LicenseResource", Assembly.GetExecutingAssembly());
			LicenseResource.ax = new CultureInfo("ja");
		}
	}

	internal delegate void AboutBoxHandler();

	AboutBoxHandler aboutBoxHandler = null;
	internal void SetAboutBoxHandler(AboutBoxHandler value)
	{
		this.aboutBoxHandler = value;
	}
	protected override bool CanShowAboutBox()
	{
		if (this.aboutBoxHandler != null) return true;

		return false;
	}
	protected override void ShowAboutBox()
	{
		if (this.aboutBoxHandler != null)
			this.aboutBoxHandler();
	}

	/// <summary>
	/// Holds the last result of FindLicenseData, which may be null.
	/// </summary>
	ILicenseData<LicensedProduct> currentLicense;

	internal void NotifyLicenseUsed(Object instance)
	{
		if (this.currentLicense != null)
			base.OnLicenseValidated22(this.currentLicense.Product, this.currentLicense.State, this.currentLicense, instance);
	}

	/// <summary>
	/// Adds a once-per-day filter to the base rule. The key joins today's ticks, the product hash
	/// and the design-time flag, and the runtime intern pool serves as a process-wide set. The
	/// first call with a key interns it and notifies; later calls with the same key find it
	/// interned and return false.
	/// </summary>
	protected override bool ShouldNotify(LicensedProduct product, LicenseEdition state, ILicenseData<LicensedProduct> licenseData, object instance)
	{
		var notify = base.ShouldNotify(product, state, licenseData, instance);
		if (notify)
		{
			var text = System.DateTime.Today.Ticks.ToString() + product.GetHashCode().ToString() + licenseData.IsDesignTime.GetHashCode().ToString();
			if (string.IsInterned(text) == null)
			{
				string.Intern(text);
			}
			else
			{
				notify = false;
			}
		}
		return notify;
	}

	internal LicensedProduct GetCurrentProduct()
	{
		return this.currentLicense != null ? this.currentLicense.Product : null;
	}
	internal int GetRemainingDaysOfCurrent()
	{
		// Only a license in LicenseEdition.e reports its remaining days; every other state gives
		// 0.
		if (this.currentLicense.State != LicenseEdition.e)
			return 0;
		return this.currentLicense.GetRemainingDays();
	}

	protected override bool IsDesignTimeHost() => LicenseFlags.jp_;
	protected override ILicenseData<LicensedProduct> CreateDefaultLicenseData() => (ILicenseData<LicensedProduct>)new NoLicenseData<LicensedProduct>(new LicensedProductTwo());

	/// <summary>
	/// Requires an edition, a state of LicenseEdition.c or e, and a product code list, split on
	/// commas, that contains one of this assembly's codes. Trial editions then pass, and an edition
	/// starting with "v" passes when the product build number fits the version encoded in it.
	/// </summary>
	private bool IsValidForBuild(ILicenseData<LicensedProduct> licenseData)
	{
		bool valid = false;
		if (!string.IsNullOrEmpty(licenseData.Edition))
		{
			var state = licenseData.State;
			if (state == LicenseEdition.c || state == LicenseEdition.e)
			{
				if (!this.productInfos.Any((p) =>

				licenseData.Product.i.Split(',').Contains(p.ProductCode)))
					return false;

				var text = licenseData.Edition;
				if (licenseData.IsTrial || text.IndexOf("Trial", StringComparison.OrdinalIgnoreCase) > -1)
				{
					valid = true;
				}
				else if (text.StartsWith("v", StringComparison.OrdinalIgnoreCase))
				{
					int major = 0, minor = 0;
					// Reads four digits after the "v" and one digit at index 6. For "v0012.3",
					// major is 12 and minor is 3, so the limit is (12 + 1) * 10 + 3 = 133.
					if (int.TryParse(text.Substring(1, 4), out major) && int.TryParse(text.Substring(6, 1), out minor))
					{
						valid = licenseData.Product.ProductVersion.Build <= (major + 1) * 10 + minor;
					}

				}
			}

		}

		return valid;
	}
	/// <summary>
	/// For each product type, returns the public static member with this name on LicenseResolver
	/// closed over that type. The type list is built once, under the lock.
	/// </summary>
	MemberInfo[] GetLicenseMembers(string propertyName)
	{
		lock (this.productTypesLock)
		{
			if (this.productTypes == null)
			{
				Type[] types = null;
				try
				{
					types = Assembly.GetExecutingAssembly().GetTypes();
				}
				catch (ReflectionTypeLoadException rle)
				{
					// When some types fail to load, the types that did load are still scanned.
					types = rle.Types.Where(t => t != null).ToArray();
				}
				catch
				{
					types = new Type[0];
				}
				this.productTypes = types.Where((Type p) => p.IsSubclassOf(typeof(LicensedProduct)) && !this.knownProductTypes.Contains(p)).ToList();

				this.productTypes.AddRange(this.knownProductTypes);
			}
		}
		var resolverType = typeof(LicenseResolver<>);
		var members = new MemberInfo[this.productTypes.Count];
		for (int i = 0; i < this.productTypes.Count; i++)
		{
			members[i] = resolverType.MakeGenericType(this.productTypes[i]).GetMember(propertyName, BindingFlags.Static | BindingFlags.Public).First();
		}
		return members;
	}
	/// <summary>
	/// The first candidate that passes IsValidForBuild wins, as does any candidate in
	/// LicenseEdition.f. Otherwise, among candidates in state c or d, the one with the ordinally
	/// largest Message is kept, and c candidates are wrapped first. The result is null when no
	/// candidate qualifies.
	/// </summary>
	ILicenseData<LicensedProduct> FindLicenseData(string propertyName)
	{
		ILicenseData<LicensedProduct> found = null;
		var members = this.GetLicenseMembers(propertyName);
		foreach (var member in members)
		{
			var propertyInfo = (PropertyInfo)member;
			var candidate = propertyInfo.GetValue(null) as ILicenseData<LicensedProduct>;
			if (this.IsValidForBuild(candidate))
			{
				found = candidate;
				break;
			}
			else if (candidate.State == LicenseEdition.c || candidate.State == LicenseEdition.d)
			{
				// A wrapped candidate competes with the message "Product License, Expired". A
				// later candidate with "Trial License, Expired" replaces it, because 'P' sorts
				// before 'T'.
				if (found == null || string.CompareOrdinal(found.Message, candidate.Message) < 0)
				{
					found = (candidate.State == LicenseEdition.c) ? (ILicenseData<LicensedProduct>)new ExpiredLicenseData<LicensedProduct>(candidate) : candidate;
				}
			}
			// This check runs even after a c or d candidate has been kept, so a later f candidate
			// overrides it and ends the search.
			if (candidate.State == LicenseEdition.f)
			{
				found = candidate;
				break;
			}
		}
		this.currentLicense = found;
		return found;
	}

	protected override ILicenseData<LicensedProduct> GetDesignTimeData() => this.FindLicenseData("DesignTimeLicense");
	protected override ILicenseData<LicensedProduct> GetRunTimeData() => this.FindLicenseData("RunTimeLicense");

	/// <summary>
	/// Passes the context to every resolver by setting its static WriteLicenseContextProp property.
	/// </summary>
	protected override void ApplyLicenseContext(LicenseContext context)
	{
		PropertyInfo propertyInfo;
		var members = this.GetLicenseMembers("WriteLicenseContextProp");
		foreach (var member in members) {
			propertyInfo = (PropertyInfo)member;
			propertyInfo.SetValue(null, context);
		}
	}
}
