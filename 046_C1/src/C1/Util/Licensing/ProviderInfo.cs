/*
 * A license provider that turns results from one shared ProductLicenseProvider into LicenseInfo
 * objects and shows about boxes. Validate first returns a cached licensed result for types of the
 * executing assembly. It then lets AutomateTestAppDomain grant a license when the stack passes
 * through an excluded assembly. Otherwise it classifies the key returned by the shared provider by
 * its prefix. At design time, about boxes are redirected by reflection to the ProviderInfo inside
 * the assembly that defines the instance's product base type.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace C1.Util.Licensing
{
    class ProviderInfo : LicenseProvider
    {
        public ProviderInfo()
        {
        }

        /// <summary>
        /// Delegates to Validate, which throws LicenseException itself when no license is returned.
        /// </summary>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            return Validate(type, instance);
        }

        internal static LicenseInfo Validate(Type type, object instance)
        {
            return Validate(type, instance, true);
        }
        internal static LicenseInfo Validate(Type type, object instance, bool showNagDialog)
        {
            return Validate(type, instance, showNagDialog, true);
        }

        internal static LicenseInfo Validate(Type type, object instance, bool showNagDialog, bool useAppDomainTest)
        {
            LicenseInfo licInfo = null;

            // Caching applies only to types whose assembly full name equals the executing
            // assembly's.
            var isThisAssembly = type != null && type.Assembly.FullName == Assembly.GetExecutingAssembly().FullName;
            // Only a licensed cached result short-cuts; a cached trial-expired or null result is
            // validated again on every call.
            if(isThisAssembly && _gcLicenseInfo != null && _gcLicenseInfo.IsLicensed)
            {
                return _gcLicenseInfo;
            }

            // This granted result is not cached, so each call repeats the stack walk.
            if(AutomateTestAppDomain.IsCalledFromExcludedAssembly())
            {
                return new LicenseInfo(type, DisplayState.Licensed);
            }

            var ctx = LicenseManager.CurrentContext;
            string licenseKey = null;
            var throwException = true;
            // _gcLicenseKey is empty only while the shared provider runs, and null again
            // afterwards unless a product key is stored below.
            _gcLicenseKey = "";
            var licenseNew = gcLicProvider.GetLicense(LicenseManager.CurrentContext, type, instance, throwException);
            _gcLicenseKey = null;
            if(licenseNew != null)
            {
                licenseKey = licenseNew.LicenseKey;
                // Keys are classified by ordinal prefix. A product key containing "Expired"
                // throws, a trial key containing it yields TrialExpired, and a key with any other
                // prefix leaves licInfo null.
                if(licenseKey.StartsWith("Product License", StringComparison.Ordinal))
                {
                    _gcLicenseKey = licenseKey;
                    if(licenseKey.Contains("Expired"))
                    {
                        throw new LicenseException(type);
                    }
                    else
                    {
                        licInfo = new LicenseInfo(type, DisplayState.Licensed);
                    }
                }
                else if(licenseKey.StartsWith("Trial License", StringComparison.Ordinal))
                {
                    if(licenseKey.Contains("Expired"))
                        licInfo = new LicenseInfo(type, DisplayState.TrialExpired);
                    else
                        licInfo = new LicenseInfo(type, DisplayState.Licensed);
                    // Setting Age to 0 or less switches the status to TrialExpired, so a trial
                    // that started as Licensed still ends up expired when GetRemaining returns 0
                    // or less.
                    licInfo.Age = gcLicProvider.GetRemaining();
                }
            } 
            else
            {
                throw new LicenseException(type);
            }

            // Whatever was found, including null, replaces the cache for this assembly's types.
            if(isThisAssembly)
            {
                _gcLicenseInfo = licInfo;
            }
            return licInfo;                                                     
        }

        internal static void _doBreak()
        {
        }

        internal static void Nag(Type type, LicenseInfo li, bool designTime)
        {
            // Throws for an expired trial at design time, and at any time when li.Age is 0 or
            // less. A Licensed info whose Age was never set computes 31 and passes.
            if((designTime && li != null && !li.IsLicensed && li.IsTrialExpired) || li.Age <= 0)
            {
                throw new LicenseException(li.LicensedType);
            }
        }

        internal static LicenseInfo Validate(Type type, object instance, Assembly callingAsm, string runtimeKey)
        {
            _doBreak();
            // Returns an Invalid result unless the calling assembly carries an attribute named
            // C1ProductInfoAttribute and the runtime key starts with "c1v01".
            if(!IsC1Assembly(callingAsm) || !runtimeKey.StartsWith("c1v01"))
                return new LicenseInfo(type, DisplayState.Invalid); // developer tried to hack us, let's make things look bad.
            return Validate(type, instance);
        }

        /// <summary>
        /// Falls back to the cached result only when no info was given but a key was.
        /// </summary>
        internal static LicenseInfo newLicenseStatus(LicenseInfo licInfo, string licenseKey)
        {
            if(licInfo == null && licenseKey != null)
                licInfo = _gcLicenseInfo;
            return licInfo;
        }

        internal static void ShowAboutBox(object instance)
        {
            // At design time with no key from the shared provider, an instance from another
            // assembly is handed to that assembly's own ProviderInfo. For this assembly's types, a
            // license is requested first.
            if(gcLicProvider.GetLicenseKey() == null && LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                if(Assembly.GetExecutingAssembly() != instance.GetType().Assembly)
                {
                    // GetC1Type finds the product base type, then the private static
                    // ShowAboutBox(object) of that assembly's ProviderInfo is invoked. Nothing is
                    // shown if that method is not found.
                    var userCodeType = GetC1Type(instance);
                    var userCodeAss = userCodeType.Assembly;

                    const BindingFlags flags = BindingFlags.NonPublic|BindingFlags.Static;

                    var type = userCodeAss.GetType("C1.Util.Licensing.ProviderInfo");
                    var mi = type.GetMethod("ShowAboutBox", flags, null, new[]{typeof(object)}, null);
                    mi?.Invoke(null, new object[]{instance});
                    return;
                }
                else if(gcLicProvider.GetLicenseKey() == null && LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                {
                    // Requests the license without exceptions before the about box is shown for
                    // this assembly's own types.
                    gcLicProvider.GetLicense(LicenseManager.CurrentContext, instance.GetType(), instance, false);
                }
            }

            gcLicProvider.ShowAboutBox(instance);
            return;
        }

        private static void ShowAboutBox(Type type, LicenseInfo licInfo)
        {
            // Requires a public parameterless constructor on type; the new instance serves only as
            // the subject of the about box.
            var bestConstructor = type.GetConstructor(Type.EmptyTypes);
            var instance = bestConstructor.Invoke(new object[0]);
            gcLicProvider.ShowAboutBox(instance);
        }

        internal static void ShowAboutBox(Type type, LicenseInfo licInfo, bool designTime)
        {
            ShowAboutBox(type, null);
        }

        internal static Type GetC1Type(object instance)
        {
            var type = instance.GetType();
            // Example: for MyGrid deriving from Grid deriving from Control, where only Grid's
            // assembly carries the product attribute, this returns Grid. The walk stops before
            // object and returns null if no type qualifies.
            for(;type != null && type != typeof(object); type = type.BaseType)
            {
                if(IsC1Assembly(type.Assembly)) 
                    return type;
            }
            return null;
        }

        private static bool IsC1Assembly(Assembly asm)
        {
            // don't need the value, just make sure the attribute is present
            var attributes = asm.GetCustomAttributes(false);
            foreach(var attr in attributes)
            {
                var type = attr.GetType();
                // Matches by simple type name, so an attribute with that name from any namespace
                // or assembly counts.
                if(type.Name == "C1ProductInfoAttribute")
                    return true;
            }
            return false;
        }

        /// <summary>
        /// One provider instance shared by all static members of this class.
        /// </summary>
        private static ProductLicenseProvider gcLicProvider = new ProductLicenseProvider();
        private static string _gcLicenseKey = null;
        /// <summary>
        /// The last result validated for this assembly's types; it is internal so that other code
        /// can read it.
        /// </summary>
        internal static LicenseInfo _gcLicenseInfo = null;
    }
}
