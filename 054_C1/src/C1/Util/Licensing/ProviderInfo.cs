/*
 * Answers license requests for product types by calling one shared C1LicenseProvider and turning
 * the key text it returns into a LicenseInfo, throwing LicenseException for a missing license or
 * an expired product key. Callers that LicensedCallerAttribute reports as allowed get a Valid
 * record without that call. Results for types from the executing assembly are cached in
 * _gcLicenseInfo, and only a valid cached entry short-circuits later checks. The same provider
 * backs the about box; for instances from another product assembly the request is forwarded by
 * reflection to that assembly's own ProviderInfo.
 */
namespace C1.Util.Licensing
{
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Windows.Forms;

    internal class ProviderInfo : LicenseProvider
    {
        static C1LicenseProvider gcLicProvider = new C1LicenseProvider();
        /// <summary>
        /// Set to empty around the provider call and back to null afterwards; it keeps the key only
        /// when a "Product License" key was found.
        /// </summary>
        static string _gcLicenseKey = null;
        /// <summary>
        /// Last result for a type of the executing assembly, which may be null, expired or valid;
        /// Validate reuses it only when IsValid, and newLicenseStatus hands it out as a fallback.
        /// </summary>
        internal static LicenseInfo _gcLicenseInfo = null;

        /// <summary>
        /// Delegates to Validate, which may throw LicenseException whatever allowExceptions says.
        /// </summary>
        public override License GetLicense(LicenseContext context, Type type, Object instance, bool allowExceptions)
        {
            return Validate(type, instance);
        }

        internal static LicenseInfo Validate(Type type, Object instance)
        {
            return Validate(type, instance, true);
        }
        
        internal static LicenseInfo Validate(Type type, Object instance, bool showNagDialog)
        {
            return Validate(type, instance, showNagDialog, true);
        }

        internal static LicenseInfo Validate(Type type, Object instance, bool showNagDialog, bool useAppDomainTest)
        {
            LicenseInfo licInfo = null;

            // Check cached info when checking primary DLL
            bool isPrimaryDLL = (type != null) && (type.Assembly.FullName == System.Reflection.Assembly.GetExecutingAssembly().FullName);
            // isPrimaryDLL compares full assembly names, so a null type never reads or writes the
            // cache; an expired or invalid cached entry falls through to a fresh check.
            if (isPrimaryDLL && _gcLicenseInfo != null)
            {
                if (_gcLicenseInfo.IsValid)
                {
                    return _gcLicenseInfo;
                }
            }

            // Callers from allowed assemblies are treated as licensed without further checks.
            if (LicensedCallerAttribute.IsCallerAllowed())
            {
                // This record is returned without being cached.
                return new LicenseInfo(type, LicenseStatus.Valid);
            }
            
            LicenseContext licContext = LicenseManager.CurrentContext;

            String licenseKey = null;
            bool useLicSecurityGuard = true;
            
            {
                _gcLicenseKey = String.Empty;

#pragma warning disable CS0618 // Type or member is obsolete
                License lic = gcLicProvider.GetLicense(LicenseManager.CurrentContext, type, instance, useLicSecurityGuard);
#pragma warning restore CS0618 // Type or member is obsolete
                _gcLicenseKey = null;

                if (lic != null)
                {
                    licenseKey = lic.LicenseKey;

                    // Keys are classified by ordinal prefix; a product key containing "Expired"
                    // throws. A key with neither prefix leaves licInfo null, which is returned
                    // and, for the primary assembly, cached.
                    if (licenseKey.StartsWith("Product License", StringComparison.Ordinal))
                    {
                        _gcLicenseKey = licenseKey;
                        if (licenseKey.Contains("Expired"))
                        {
                            throw new LicenseException(type);
                        }
                        licInfo = new LicenseInfo(type, LicenseStatus.Valid);
                    }
                    else if (licenseKey.StartsWith("Trial License", StringComparison.Ordinal))
                    {
                        if (licenseKey.Contains("Expired"))
                        {
                            licInfo = new LicenseInfo(type, LicenseStatus.Expired);
                        }
                        else
                        {
                            licInfo = new LicenseInfo(type, LicenseStatus.Valid);
                        }
                        // Setting DaysLeft can override the state: LicenseInfo turns 0 into -1 and
                        // marks any value at or below 0 as Expired, so a trial key without
                        // "Expired" but with 0 days left still ends up Expired with DaysLeft -1.
                        licInfo.DaysLeft = gcLicProvider.GetDaysLeft();
                    }
                }
                else
                {
                    throw new LicenseException(type);
                }
            }

            // Check cached info when checking primary DLL
            if (isPrimaryDLL)
            {
                // Stored whatever the outcome; since a valid cached entry returns early above,
                // this only replaces a missing or non-valid one.
                _gcLicenseInfo = licInfo;
            }

            return licInfo;
        }

        internal static void _doBreak()
        {
        }

        /// <summary>
        /// Throws at design time for an expired record, or in any mode when DaysLeft is 0 or below;
        /// li must not be null. A lazily computed DaysLeft gives 30 - (-1) = 31 for a Valid record,
        /// which passes, and 30 - int.MaxValue for an Expired one, which throws.
        /// </summary>
        internal static void Nag(Type type, LicenseInfo li, bool designTime)
        {
            if ((designTime && li != null && !li.IsValid && li.IsExpired) || (li.DaysLeft <= 0))
            {
                throw new LicenseException(li.LicensedType);
            }
        }

        /// <summary>
        /// Calls from a non-product assembly, or with a key lacking the "c1v01" prefix, get a
        /// Invalid-state LicenseInfo. That state is never valid and never expired. A null runtimeKey
        /// throws NullReferenceException unless the assembly test already failed.
        /// </summary>
        internal static LicenseInfo Validate(Type type, Object instance, System.Reflection.Assembly callingAsm, string runtimeKey)
        {
            _doBreak();
            if (!IsC1Assembly(callingAsm) || !runtimeKey.StartsWith("c1v01"))
            {
                return new LicenseInfo(type, LicenseStatus.Invalid);
            }
            return Validate(type, instance);
        }

        /// <summary>
        /// Returns licInfo unchanged unless it is null while a key is given; then the cached
        /// primary-assembly result, itself possibly null, is returned instead.
        /// </summary>
        internal static LicenseInfo newLicenseStatus(LicenseInfo licInfo, string licenseKey)
        {
            // By returning _gcLicenseInfo, we record what the last license
            // found is and users can figure out if one can be used or not
            // at time of use if they don't want to force a full licensing check
            if ((licInfo == null) && (licenseKey != null))
            {
                licInfo = _gcLicenseInfo;
            }
            return licInfo;
        }

        /// <summary>
        /// Extra work happens only at design time with nothing cached: an instance from another
        /// assembly has its request forwarded, and one from this assembly first triggers a license
        /// lookup with allowExceptions false.
        /// </summary>
        internal static void ShowAboutBox(object instance)
        {
            if (gcLicProvider.GetCachedLicense() == null && LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                Assembly currentAssem = System.Reflection.Assembly.GetExecutingAssembly();
                if (currentAssem != instance.GetType().Assembly)
                {
              
                    // That assembly's nonpublic static ShowAboutBox(object) is invoked and this
                    // method returns without showing its own box; GetC1Type gives null when the
                    // hierarchy holds no product type.
                    Type ayType = GetC1Type(instance);
                    Type type = ayType.Assembly.GetType("C1.Util.Licensing.ProviderInfo");

                    MethodInfo method = type.GetMethod("ShowAboutBox",
                        BindingFlags.Static | BindingFlags.NonPublic, null, new Type[] { typeof(Object) }, null);

                    if (method != null)
                    {
                        method.Invoke(null, new object[] { instance });
                    }
                    return;
                }

                if (gcLicProvider.GetCachedLicense() == null && LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                {
                    gcLicProvider.GetLicense(LicenseManager.CurrentContext, instance.GetType(), instance, false);
                }
            }
            gcLicProvider.ShowAboutBox(instance);
        }

        private static void ShowAboutBox(Type type, LicenseInfo licInfo)
        {
            // The type needs a public parameterless constructor; a throwaway instance is created
            // only to open the box.
            object instance = type.GetConstructor(Type.EmptyTypes).Invoke(new Object[] { });
            gcLicProvider.ShowAboutBox(instance);
        }

        internal static void ShowAboutBox(Type type, LicenseInfo licInfo, bool designTime)
        {
            ShowAboutBox(type, null);
        }

        // Walks up the type hierarchy to the first type declared in a product assembly.
        internal static Type GetC1Type(object instance)
        {
            // Reaching System.Object or a null base type without a match gives null.
            Type instanceType = instance.GetType();
            while ((instanceType != null) && !instanceType.Equals(typeof(object)))
            {
                if (IsC1Assembly(instanceType.Assembly))
                {
                    return instanceType;
                }
                instanceType = instanceType.BaseType;
            }

            return null;
        }

        private static bool IsC1Assembly(Assembly asm)
        {
            // Attributes are matched by type name only, so any attribute class named
            // C1ProductInfoAttribute, in any namespace, marks the assembly.
            foreach (Attribute attr in asm.GetCustomAttributes(false))
            {
                // Testing for the product assembly info attribute tag
                if (attr.GetType().Name == "C1ProductInfoAttribute")
                {
                    return true;
                }
            }
            return false;
        }
    }
}
