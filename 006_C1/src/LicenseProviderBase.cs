using System.ComponentModel;
using System.Security;
using System.Security.Permissions;
using System.IO;
using System.Diagnostics;
using System;
using System.Globalization;
using System.Reflection;
using GrapeCity.Common.Resources;

internal class LicenseProviderBase<ProductObjectT> : LicenseProvider where ProductObjectT : ProductBase, new()
{
  private static ActivationNotifier activationNotifier;

  public sealed override License GetLicense(LicenseContext context, Type type, object instance, bool shouldWriteLicense)
  {
    ILicense<ProductObjectT> licenseData = null;
    try
    {
      licenseData = ResolveLicenseData(context, type, instance);
    }
    catch (Exception exception)
    {
      if (shouldWriteLicense)
      {
        if (exception is IOException)
        {
          throw new IOException();
        }
        else if (exception is UnauthorizedAccessException)
        {
          throw new UnauthorizedAccessException();
        }
        throw;
      }
    }
    if (licenseData == null)
    {
      if (shouldWriteLicense)
      {
        String error = null;
        licenseData = CreateFallbackLicense();
        if (licenseData != null)
        {
          ActivateLicense(licenseData.Product, LicenseState.NotExist, licenseData, instance);
          LinkKind link;
          error = LicenseResource.GetDefaultBodyMessage(licenseData.Product, licenseData.IsExpired, LicenseState.NotExist, 0, out link);
        }
        else if (instance != null)
        {
          String resBody = (LicenseManager.UsageMode == LicenseUsageMode.Runtime ? "Run" : "Design") + "NotExistBody";
          resBody = LicenseResource.ResourceManager.GetString(resBody, LicenseResource.Culture);
          error = String.Format(resBody, instance.GetType().ToString());
        }
        throw new LicenseException(type, instance, error);
      }
      return null;
    }
    ProductObjectT product = licenseData.Product;
    LicenseState licenseState;
    String key;
    licenseData.GetLicenseStatus(out licenseState, out key);
    if (context.UsageMode == LicenseUsageMode.Designtime)
    {
      WriteLicenseContext(context);
    }
    if (shouldWriteLicense)
    {
      if (ShouldActivate(product, licenseState, licenseData, instance))
      {
        ActivateLicense(product, licenseState, licenseData, instance);
      }
      if (licenseData.IsExpired && ShouldEnforce(product, licenseState, licenseData, instance))
      {
        ExitApplication(product, licenseState, licenseData, instance);
      }
    }
    return new RuntimeLicense(key);
  }

  /// <summary>
  /// Gets the license data ("data" because it may be a runtime license which contains one or more design-time licenses) to validate against.
  /// </summary>
  /// <param name="context">Current <see cref="LicenseContext"/>.</param>
  /// <param name="type">Type that is used for validation.</param>
  /// <param name="instance">Instance of an object that initiates the license operation (either the type itself or its container that contains it).</param>
  /// <returns>Returns the license data that contains information about the type.</returns>
  protected virtual ILicense<ProductObjectT> ResolveLicenseData(LicenseContext context, Type type, object instance)
  {
    if (context.UsageMode == LicenseUsageMode.Designtime)
    {
      return GetDesignTimeLicense();
    }

    ILicense<ProductObjectT> data = GetRunTimeLicense();
    if (data == null || data.LicenseState == LicenseState.NotExist)
    {
      try
      {
        new PermissionSet(PermissionState.Unrestricted).Demand();
        if (IsDesignerSession())
        {
          return GetDesignTimeLicense();
        }
      }
      catch { }
    }
    return data;
  }

  /// <summary>
  /// Gets the design-time license data.
  /// </summary>
  /// <returns>Returns the license data with the design-time license.</returns>
  protected virtual ILicense<ProductObjectT> GetDesignTimeLicense()
  {
    var res = ProductLicense<ProductObjectT>.DesignTimeLicense;
    return res;
  }

  /// <summary>
  /// Gets the runtime license data.
  /// </summary>
  /// <returns>Returns the license data with the runtime license.</returns>
  protected virtual ILicense<ProductObjectT> GetRunTimeLicense()
  {
    var res = ProductLicense<ProductObjectT>.RunTimeLicense;
    return res;
  }

  /// <summary>
  /// Writes the specified <paramref name="context"/> to the designtime license context "data store." This allows the license data to be embedded in the executable.
  /// </summary>
  /// <param name="context">The <see cref="LicenseContext"/> to be written to the designtime license context "data store."</param>
  protected virtual void WriteLicenseContext(LicenseContext context)
  {
    ProductLicense<ProductObjectT>.SaveLicenseKey(context);
  }

  /// <summary>
  /// Notifies about the license once per product type.
  /// </summary>
  /// <param name="prod">Instance of product type.</param>
  /// <param name="result">Result of rights identification.</param>
  /// <param name="ld">License data, runtime or design-time.</param>
  /// <param name="instance">Container instance.</param>
  public virtual void ActivateLicense(ProductObjectT prod, LicenseState result, ILicense<ProductObjectT> ld, object instance)
  {
    if (activationNotifier == null)
    {
      activationNotifier = new ActivationNotifier(this, prod, result, ld, instance);
    }
  }

  /// <summary>
  /// Determines whether the license notification needs to be shown.
  /// </summary>
  /// <param name="prod">Instance of product type.</param>
  /// <param name="result">Result of rights identification.</param>
  /// <param name="ld">License data, runtime or design-time.</param>
  /// <param name="instance">Container instance.</param>
  /// <returns>True unless the product license is activated.</returns>
  protected virtual bool ShouldActivate(ProductObjectT prod, LicenseState result, ILicense<ProductObjectT> ld, object instance)
  {
    return !(result == LicenseState.ProductActivated);
  }

  /// <summary>
  /// Perform actions like showing the license notification, etc.
  /// </summary>
  /// <param name="prod">Instance of product type.</param>
  /// <param name="result">Result of rights identification.</param>
  /// <param name="ld">License data, runtime or design-time.</param>
  /// <param name="instance">Container instance.</param>
  protected virtual void OnLicenseActivated22(ProductObjectT prod, LicenseState result, ILicense<ProductObjectT> ld, object instance)
  {
  }

  protected Tuple<string, LicenseOutcome, string> BuildLicenseMessage(ProductObjectT prod, LicenseState result, ILicense<ProductObjectT> ld)
  {
    bool isExpired = ld.IsExpired;
    int info = ld.GetLicenseInfo();
    string caption = LicenseResource.GetDialogText();
    LicenseOutcome outcome = LicenseResource.GetOutcome(result);
    string header = LicenseResource.GetDefaultHeaderMessage(prod, isExpired, result, info);
    LinkKind link;
    string body = LicenseResource.GetDefaultBodyMessage(prod, isExpired, result, info, out link);
    string detailHeader = LicenseResource.GetRunBodyDetailHeader();
    string details = LicenseResource.GetRunDetails(prod, isExpired, result, ld.BaseDate, ld.ShopUrl, ld.HelpUrl);
    string message = string.Format(CultureInfo.InvariantCulture, "{0}{4}{4}{1}{4}{4}{2}{4}--------------------------------------------------------------{4}{3}", header, body, detailHeader, details, Environment.NewLine);
    return new Tuple<string, LicenseOutcome, string>(caption, outcome, message);
  }

  /// <summary>
  /// Determines whether an expired license ends the application.
  /// </summary>
  /// <param name="prod">Instance of product type.</param>
  /// <param name="result">Result of rights identification.</param>
  /// <param name="ld">License data, runtime or design-time.</param>
  /// <param name="instance">Container instance.</param>
  /// <returns>True unless the product license is activated or the trial is not expired.</returns>
  protected virtual bool ShouldEnforce(ProductObjectT prod, LicenseState result, ILicense<ProductObjectT> ld, object instance)
  {
    return result != LicenseState.ProductActivated && !(result == LicenseState.TrialNotExpired);
  }

  /// <summary>
  /// Ends the application.
  /// </summary>
  /// <param name="prod">Instance of product type.</param>
  /// <param name="result">Result of rights identification.</param>
  /// <param name="ld">License data, runtime or design-time.</param>
  /// <param name="instance">Container instance.</param>
  protected virtual void ExitApplication(ProductObjectT prod, LicenseState result, ILicense<ProductObjectT> ld, object instance)
  {
    Environment.Exit(0);
  }

  /// <summary>
  /// Determines whether the license provider runs inside a designer session.
  /// </summary>
  /// <returns>True if hosted by Visual Studio or a user control test container, otherwise false.</returns>
  protected virtual bool IsDesignerSession()
  {
    AppDomainManager manager = AppDomain.CurrentDomain.DomainManager;
    if (manager != null && string.CompareOrdinal(manager.GetType().Name, "VsAppDomainManager") == 0)
    {
      return true;
    }
    var entryAssy = Assembly.GetEntryAssembly();
    if (entryAssy != null && entryAssy.FullName.StartsWith("UserControlTestContainer", StringComparison.OrdinalIgnoreCase))
    {
      return true;
    }
    return false;
  }

  /// <summary>
  /// Gets the license data to use when no data is found.
  /// </summary>
  /// <returns>Returns null by default.</returns>
  protected virtual ILicense<ProductObjectT> CreateFallbackLicense()
  {
    return null;
  }

  internal static void LaunchLicenseManager()
  {
    var prgFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "GrapeCity", "gclm", "gclm.exe");
    if (File.Exists(prgFile))
    {
      Process.Start(new System.Diagnostics.ProcessStartInfo() { FileName = prgFile, UseShellExecute = true });
    }
  }

  #region Inner classes
  private class ActivationNotifier
  {
    public ActivationNotifier(LicenseProviderBase<ProductObjectT> provider, ProductObjectT prod, LicenseState result, ILicense<ProductObjectT> ld, object instance)
    {
      provider.OnLicenseActivated22(prod, result, ld, instance);
    }
  }
  #endregion
}
