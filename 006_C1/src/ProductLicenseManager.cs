/*
 * Resolves which product license applies to this assembly by probing the ProductLicense<T> statics
 * of every ProductInfo2 product through reflection, then picking one by validity and ranking.
 * GetDesignTimeLicense and GetRunTimeLicense cache the chosen license in licenseData.
 * GetActiveProduct, GetTrialDays and NotifyLicenseUsed read that cache, so they depend on a lookup
 * having run first. ShouldActivate limits activation notices to one per product, expiry flag and
 * day within the process. The constructor switches license resources to Japanese for a ja-JP UI
 * culture while lastVersion is null.
 */
using C1.Util.Licensing;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System;
using GrapeCity.Common.Resources;

internal sealed class ProductLicenseManager : LicenseDialogPresenter<ProductInfo2>
{
  private ILicense<ProductInfo2> licenseData;

  private static string lastVersion = null;
  /// <summary>
  /// Product codes the assembly declares; IsValidProduct requires a license's ExtraInfo to share at
  /// least one of them.
  /// </summary>
  private C1ProductInfoAttribute[] productInfo;

  internal delegate void AboutBoxHandler();

  AboutBoxHandler aboutBoxDelegate;

  private List<Type> allProdTypes;
  /// <summary>
  /// Fixed product types, which GetAllDesigntimeProds appends after any other ProductInfo2
  /// subclasses it finds, so the reflected extras are probed first.
  /// </summary>
  private Type[] knownProdTypes = new Type[] { typeof(WpfProductInfo), typeof(WinFormsProductInfo), typeof(MvcProductInfo),
    typeof(WebFormsProductInfo), typeof(DataServicesProductInfo), typeof(WpfJapaneseProductInfo), typeof(WinFormsJapaneseProductInfo),
    typeof(MvcJapaneseProductInfo), typeof(WebFormsJapaneseProductInfo), typeof(StudioEnterpriseJapaneseProductInfo), typeof(StudioEnterpriseProductInfo) };
  /// <summary>
  /// Guards only the one-time filling of allProdTypes.
  /// </summary>
  private readonly object typesLock = new object();

  public ProductLicenseManager()
  {
    productInfo = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(C1ProductInfoAttribute)) as C1ProductInfoAttribute[];
    if (lastVersion == null && CultureInfo.CurrentUICulture.Name == "ja-JP")
    {
      LicenseResource.ResourceManager = new ResourceManager("GrapeCity.Common.Resources.ja.LicenseResource", Assembly.GetExecutingAssembly());
      LicenseResource.Culture = new CultureInfo("ja");
    }
  }

  internal void SetAboutBoxHandler(AboutBoxHandler aboutBox)
  {
    aboutBoxDelegate = aboutBox;
  }

  protected override bool HasAboutBox()
  {
    return aboutBoxDelegate != null;
  }

  protected override void ShowAboutBox()
  {
    if (aboutBoxDelegate != null)
      aboutBoxDelegate();
  }

  internal void NotifyLicenseUsed(object component)
  {
    // Does nothing until a lookup has cached a license.
    if (licenseData != null)
      base.OnLicenseActivated22(licenseData.Product, licenseData.LicenseState, licenseData, component);
  }

  protected override bool ShouldActivate(ProductInfo2 product, LicenseState result, ILicense<ProductInfo2> ld, object component)
  {
    var rv = base.ShouldActivate(product, result, ld, component);
    if (rv)
    {
      // The string intern pool serves as a process-wide record of what has been seen. The key
      // joins today's ticks, the product hash and the expiry flag's hash (1 or 0), so the first
      // call for each combination on a given day interns it and returns true, and later calls
      // return false.
      var s = DateTime.Today.Ticks.ToString() + product.GetHashCode().ToString() + ld.IsExpired.GetHashCode().ToString();
      if (string.IsInterned(s) == null)
        string.Intern(s);
      else
        rv = false;
    }
    return rv;
  }

  internal ProductInfo2 GetActiveProduct()
  {
    return licenseData != null ? licenseData.Product : null;
  }

  internal int GetTrialDays()
  {
    // Needs a license cached by an earlier lookup. Returns 0 for any state other than an unexpired
    // trial, and otherwise the days left from GetLicenseInfo.
    if (licenseData.LicenseState != LicenseState.TrialNotExpired)
      return 0;

    return licenseData.GetLicenseInfo();
  }

  #region LicenseProviderBase<T> overrides

  protected override bool IsDesignerSession()
  {
    return DesignTimeDetector.IsDesignerHost;
  }

  protected override ILicense<ProductInfo2> CreateFallbackLicense()
  {
    return new NoLicenseData<ProductInfo2>(new WinFormsProductInfo());  //because 'ExtraInfo' property is used, WinFormsProductInfo as product object
  }

  private bool IsValidProduct(ILicense<ProductInfo2> licToInspect)
  {
    // For LicenseData, ProductName returns the decoded Version field, which is empty when the
    // fields are unreadable.
    if (string.IsNullOrEmpty(licToInspect.ProductName))
      return false;

    if (licToInspect.LicenseState != LicenseState.ProductActivated && licToInspect.LicenseState != LicenseState.TrialNotExpired)
      return false;

    var licenseData = licToInspect;
    if (!licenseData.Product.ExtraInfo.Split(',').Any(prodCode => productInfo.Any(p => p.ProductCode == prodCode)))
      return false;

    // Licenses whose IsActivated is true, or whose ProductName contains 'Trial', skip the version
    // check below.
    if (licenseData.IsActivated ||
        licenseData.ProductName.IndexOf("Trial", StringComparison.OrdinalIgnoreCase) > -1)
      return true;

    var e = licenseData.ProductName;
    // Otherwise ProductName is read as 'v', four digits at positions 1 to 4 and one digit at
    // position 6, and the assembly's build number must not exceed (v1 + 1) * 10 + v2. For example,
    // 'v0012x3' gives 12 and 3 and a limit of 133, so build 130 passes and build 140 fails.
    if (e.StartsWith("v", StringComparison.OrdinalIgnoreCase))
    {
      int v1 = 0; int v2 = 0;
      if (int.TryParse(e.Substring(1, 4), out v1) && int.TryParse(e.Substring(6, 1), out v2))
      {
        // here we have to compare licensed version against assembly version in order to check license validity
        var version = licenseData.Product.Version;
        return version.Build <= (v1 + 1) * 10 + v2;
      }
    }
    return false;
  }

  private MemberInfo[] GetAllDesigntimeProds(string memberName)
  {
    lock (typesLock)
    {
      // lazy init list of prod types
      if (allProdTypes == null)
      {
        Type[] types = null;
        try
        {
          // A partial load still yields the types that did load; any other failure leaves only the
          // fixed types.
          types = Assembly.GetExecutingAssembly().GetTypes();
        }
        catch (ReflectionTypeLoadException ex)
        {
          // our solution here is to return restult from the successfully loaded modules.
          types = ex.Types.Where(t => t != null).ToArray();
        }
        catch
        {
          types = new Type[] { };
        }
        allProdTypes = types.Where(p => p.IsSubclassOf(typeof(ProductInfo2)) && !knownProdTypes.Contains(p)).ToList();
        allProdTypes.AddRange(knownProdTypes);
      }
    }

    var genType = typeof(ProductLicense<>);
    var porps = new MemberInfo[allProdTypes.Count];
    for (int i = 0; i < allProdTypes.Count; ++i)
    {
      // Closes ProductLicense<> over each product type and takes the first public static member
      // with the given name, which callers cast to PropertyInfo.
      var type = genType.MakeGenericType(new Type[] { allProdTypes[i] });
      var info = type.GetMember(memberName, BindingFlags.Static | BindingFlags.Public);
      porps[i] = info[0];
    }
    return porps;
  }

  private ILicense<ProductInfo2> GetValidDesigntimeLicenseData(string memberName)
  {
    ILicense<ProductInfo2> d = null;
    var props = GetAllDesigntimeProds(memberName);
    foreach (var prop in props)
    {
      var d2 = ((PropertyInfo)prop).GetValue(null) as ILicense<ProductInfo2>;

      // The first product that passes IsValidProduct wins outright.
      if (IsValidProduct(d2))
      {
        d = d2;
        break;
      }

      // Among activated or expired product licenses that failed validation, the one whose
      // ProductKey sorts highest ordinally is kept, and an activated one is reported as expired.
      // For example, a wrapped key 'Product License, Expired' is not replaced by a later 'Product
      // License, Activated…', since 'E' sorts after 'A'.
      if (d2.LicenseState == LicenseState.ProductActivated ||
          d2.LicenseState == LicenseState.ProductExpired)
      {
        if (d == null || string.CompareOrdinal(d.ProductKey, d2.ProductKey) < 0)
          d = d2.LicenseState != LicenseState.ProductActivated ? d2 : new ExpiredLicenseData<ProductInfo2>(d2);
      }
      // An expired trial ends the search and replaces any candidate kept so far.
      if (d2.LicenseState == LicenseState.TrialExpired)
      {
        d = d2;
        break;
      }
    }
    // The result is cached even when null, replacing any license from an earlier lookup.
    licenseData = d;
    return d;
  }

  protected override ILicense<ProductInfo2> GetDesignTimeLicense()
  {
    return GetValidDesigntimeLicenseData("DesignTimeLicense");
  }

  protected override ILicense<ProductInfo2> GetRunTimeLicense()
  {
    return GetValidDesigntimeLicenseData("RunTimeLicense");
  }

  protected override void WriteLicenseContext(LicenseContext context)
  {
    // Pushes the context into the static WriteLicenseContextProp of every product's
    // ProductLicense<T>.
    var props = GetAllDesigntimeProds("WriteLicenseContextProp");
    foreach (var prop in props)
    {
      ((PropertyInfo)prop).SetValue(null, context);
    }
  }

  #endregion
}
