/*
 * Finds and checks the license for the editions this assembly belongs to. GetDesignTimeLicense and
 * GetRunTimeLicense walk a cached list of edition types and read each one's static license member
 * through EditionLicenseHolder. They keep the best match from ValidateC1Product and store it in
 * licCheck, which ReportLicenseUsage, GetCurrentProduct and GetRemainingDays then read.
 * ValidateLicense adds a per-day repeat check on top of the base result. The about box is
 * available only after a callback is set through SetAboutBoxCallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;

sealed class EditionLicenseProvider : AboutLicenseDialog<DefaultEdition>
{
    private ILicenseInfo<DefaultEdition> licCheck;
    private static string localizedCulture;
    /// <summary>
    /// Product info attributes of the executing assembly; ValidateC1Product requires one of their
    /// codes to appear in the license's product code list.
    /// </summary>
    private C1.Util.Licensing.C1ProductInfoAttribute[] productInfos;
    /// <summary>
    /// Edition list built lazily and shared by all lookups; _lockObj guards its construction.
    /// </summary>
    private List<Type> _targetLicenseTypes;
    /// <summary>
    /// Editions checked in this fixed order, after any other DefaultEdition subclasses found in the
    /// assembly.
    /// </summary>
    private Type[] _specialTypes = new Type[] { typeof(WpfEdition), typeof(WinFormsEdition), typeof(MvcEdition), typeof(WebFormsEdition), typeof(DataServicesEdition), typeof(WpfJpEdition), typeof(WinFormsJpEdition), typeof(MvcJpEdition), typeof(WebFormsJpEdition), typeof(StudioEnterpriseJpEdition), typeof(StudioEnterpriseEdition) };
    private readonly object _lockObj = new object();

    public EditionLicenseProvider()
    {
        productInfos = System.Reflection.CustomAttributeExtensions.GetCustomAttributes(System.Reflection.Assembly.GetExecutingAssembly(), typeof(C1.Util.Licensing.C1ProductInfoAttribute)) as C1.Util.Licensing.C1ProductInfoAttribute[];
        // Under a Japanese UI culture, license dialog text comes from the Japanese resource set,
        // unless localizedCulture is already set.
        if(localizedCulture == null && System.Globalization.CultureInfo.CurrentUICulture.Name == "ja-JP")
        {
            GrapeCity.Common.Resources.LicenseResource.ResourceStore = new System.Resources.ResourceManager("GrapeCity.Common.Resources.ja.LicenseResource",
                System.Reflection.Assembly.GetExecutingAssembly());
            GrapeCity.Common.Resources.LicenseResource.Culture = new System.Globalization.CultureInfo("ja");
        }
    }

    internal delegate void ShowAboutBoxWrapperDelegate();
    /// <summary>
    /// Stores the callback that ShowAboutBox invokes; until it is set, CanShowAboutBox reports
    /// false.
    /// </summary>
    internal void SetAboutBoxCallback(ShowAboutBoxWrapperDelegate sabw)
    {
        showAboutBoxWrapper = sabw;
    }

    protected override bool CanShowAboutBox()
    {
        return showAboutBoxWrapper != null;
    }

    protected override void ShowAboutBox()
    {
        if(showAboutBoxWrapper != null)
        {
            showAboutBoxWrapper();
        }
    }

    /// <summary>
    /// Does nothing until a license lookup has stored licCheck.
    /// </summary>
    internal void ReportLicenseUsage(object loadingname)
    {
        if (licCheck != null)
        {
            base.ShowLicenseDialog(licCheck.Product, licCheck.Status, licCheck, loadingname);
        }
    }

    protected override bool ValidateLicense(DefaultEdition licInfo, LicenseStatus licStatus, ILicenseInfo<DefaultEdition> licCheck, object loadingname)
    {
        // A base-valid result stands only the first time its key is seen in the process. The key
        // joins today's tick count, the edition's hash code and the hash of the design-time flag,
        // and string interning records it. A repeat with the same three values therefore returns
        // false.
        bool valid = base.ValidateLicense(licInfo, licStatus, licCheck, loadingname);
        if (valid)
        {
            string productName = System.DateTime.Today.Ticks.ToString() + licInfo.GetHashCode().ToString() + licCheck.IsDesignTime.GetHashCode().ToString();
            if (string.IsInterned(productName) == null)
            {
                string.Intern(productName);
            }
            else
            {
                valid = false;
            }
        }
        return valid;
    }

    internal DefaultEdition GetCurrentProduct()
    {
        return licCheck?.Product;
    }

    /// <summary>
    /// Zero unless the stored license is an unexpired trial.
    /// </summary>
    internal int GetRemainingDays()
    {
        if (licCheck.Status != LicenseStatus.TrialNotExpired)
        {
            return 0;
        }
        return licCheck.GetRemainingDays();
    }

    protected override bool IsDesignTimeMode()
    {
        return LicenseMode.IsDesignTime;
    }

    /// <summary>
    /// Fallback when no license is found: a WinForms edition with status NotExist.
    /// </summary>
    protected override ILicenseInfo<DefaultEdition> CreateDefaultLicense()
    {
        return new NoLicenseData<DefaultEdition>(new WinFormsEdition());
    }

    /// <summary>
    /// Accepts only activated licenses or unexpired trials that have an assembly name and whose
    /// comma-separated product codes include one of this assembly's codes.
    /// </summary>
    bool ValidateC1Product(ILicenseInfo<DefaultEdition> licCheckdes)
    {
        var licCheck = licCheckdes;
        bool ret = false;
        if (!string.IsNullOrEmpty(licCheck.AssemblyName))
        {
            if (licCheck.Status == LicenseStatus.ProductActivated || licCheck.Status == LicenseStatus.TrialNotExpired)
            {
                if(!productInfos.Any(p => licCheck.Product.ProductCode.Split(',').Contains(p.ProductCode)))
                {
                    return false;
                }
                string keyInfo = licCheck.AssemblyName;
                // Expired licenses and trial keys pass without a version check.
                if (licCheck.IsExpired || keyInfo.IndexOf("Trial", StringComparison.OrdinalIgnoreCase) > -1)
                {
                    ret = true;
                }
                else if (keyInfo.StartsWith("v", StringComparison.OrdinalIgnoreCase))
                {
                    // Keys that start with "v" carry a build limit: characters 1 to 4 and
                    // character 6 are parsed, and the build number must not exceed (keyYear + 1) *
                    // 10 + keySeq. For "v1234.5" that limit is 1235 * 10 + 5 = 12355.
                    int keyYear = 0, keySeq = 0;
                    if (int.TryParse(keyInfo.Substring(1, 4), out keyYear)
                      && int.TryParse(keyInfo.Substring(6, 1), out keySeq))
                    {
                        ret = licCheck.Product.AssemblyVersion.Build <= (keyYear + 1) * 10 + keySeq;
                    }
                }
            }
        }
        return ret;
    }

    private IEnumerable<MemberInfo> FindPropertyInfo(string propName)
    {
        Type type;
        lock (_lockObj)
        {
            // Built once: DefaultEdition subclasses from the executing assembly that are not in
            // the fixed list come first, then the fixed list is appended in its own order.
            if (_targetLicenseTypes == null)
            {
                Type[] arr = null;
                try
                {
                    arr = Assembly.GetExecutingAssembly().GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    // If some types fail to load, the ones that did load are kept; any other
                    // failure leaves only the fixed list.
                    arr = ex.Types.Where(t => t != null).ToArray();
                }
                catch (Exception)
                {
                    arr = new Type[0];
                }
                _targetLicenseTypes = new List<Type>(arr.Where(p => p.IsSubclassOf(typeof(DefaultEdition))
                    && !_specialTypes.Contains(p)));
                _targetLicenseTypes.AddRange(_specialTypes);
            }
        }

        type = typeof(EditionLicenseHolder<>);
        MemberInfo[] members = new MemberInfo[_targetLicenseTypes.Count];
        for (int i = 0; i < _targetLicenseTypes.Count; i++)
        {
            // Closes the generic holder over each edition and takes the first public static member
            // named propName, so the results line up index for index with _targetLicenseTypes.
            var propertyInfoPrefixed = type.MakeGenericType(_targetLicenseTypes[i]).GetMember(propName, BindingFlags.Public | BindingFlags.Static);
            members[i] = propertyInfoPrefixed[0];
        }
        return members;
    }

    /// <summary>
    /// Walks the holders in order. The first license that passes ValidateC1Product wins, and a
    /// TrialExpired license ends the walk and wins. Otherwise an activated or expired candidate
    /// replaces the kept one when its AssemblyVersion string compares ordinally greater, and
    /// activated candidates are wrapped as expired. The result, possibly null, becomes licCheck.
    /// </summary>
    private ILicenseInfo<DefaultEdition> FindProperty(string propName)
    {
        ILicenseInfo<DefaultEdition> ret = null;
        var ps = FindPropertyInfo(propName);
        foreach (var p in ps)
        {
            ILicenseInfo<DefaultEdition> cd = ((PropertyInfo)p).GetValue(null) as ILicenseInfo<DefaultEdition>;
            if (ValidateC1Product(cd))
            {
                ret = cd;
                break;
            }
            else
            {
                if (cd.Status == LicenseStatus.ProductActivated || cd.Status == LicenseStatus.ProductExpired)
                {
                    if (ret == null || string.CompareOrdinal(ret.AssemblyVersion, cd.AssemblyVersion) < 0)
                    {
                        ret = cd.Status == LicenseStatus.ProductActivated ? new ExpiredLicenseData<DefaultEdition>(cd) : cd;
                    }
                }
            }
            if (cd.Status == LicenseStatus.TrialExpired)
            {
                ret = cd;
                break;
            }
        }
        licCheck = ret;
        return ret;
    }

    protected override ILicenseInfo<DefaultEdition> GetDesignTimeLicense()
    {
        return FindProperty("DesignTimeLicense");
    }

    protected override ILicenseInfo<DefaultEdition> GetRunTimeLicense()
    {
        return FindProperty("RunTimeLicense");
    }

    /// <summary>
    /// Sets the static WriteLicenseContextProp member of each edition's holder to the given
    /// context.
    /// </summary>
    protected override void WriteLicenseContext(System.ComponentModel.LicenseContext licctx)
    {
        var ps = FindPropertyInfo("WriteLicenseContextProp");
        foreach (var p in ps)
        {
            ((PropertyInfo)p).SetValue(null, licctx);
        }
    }

    /// <summary>
    /// Set by SetAboutBoxCallback; null means there is no about box.
    /// </summary>
    ShowAboutBoxWrapperDelegate showAboutBoxWrapper;
}
