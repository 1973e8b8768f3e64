/*
 * Finds license data for product T and caches it per thread. The design-time license is read from
 * files under a shared folder. The run-time license comes either from the key saved in the current
 * LicenseContext or from embedded ".gclicx" resources in loaded assemblies, each tied to a
 * specific assembly by public key token or module name. Both lazily filled caches are
 * ThreadStatic, so each thread resolves its own copy. SaveLicenseKey writes the design-time key
 * into a LicenseContext in the three-part form that LoadLicenseContextProp reads back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;

internal static class LicenseResolver<T> where T : ProductInfo, new()
{
    // internals

    private class LicenseKeyType : TypeDelegator
    {
        /// <summary>
        /// Wraps T but reports the product id string as AssemblyQualifiedName, so saved-key lookups
        /// keyed on that name use the product id.
        /// </summary>
        public LicenseKeyType() :
            base(typeof(T))
        {
        }

        public override string AssemblyQualifiedName
        {
            get
            {
                return new T().ProductId.ToString();
            }
        }
    }

    // fields

    [ThreadStatic]
    private static LicenseInfo<T> designTimeLicense;
    /// <summary>
    /// Per-thread cache set once by RunTimeLicense and never cleared here.
    /// </summary>
    [ThreadStatic]
    private static LicenseInfo<T> runTimeLicense;

    // methods

    public static LicenseInfo<T> DesignTimeLicense
    {
        // ReadDesignTimeLicense never returns null, so the files are read at most once per thread.
        get
        {
            if (designTimeLicense == null)
            {
                designTimeLicense = ReadDesignTimeLicense(new T());
            }
            return designTimeLicense;
        }
    }

    public static LicenseInfo<T> RunTimeLicense
    {
        get
        {
            if (runTimeLicense == null)
            {
                LicenseInfo<T> rli = null;
                try
                {
                    // Reading CurrentContext after setting it to null yields the context the
                    // getter supplies when none is set; the saved context is put back after the
                    // lookup.
                    LicenseContext savedContext = LicenseManager.CurrentContext;
                    LicenseManager.CurrentContext = null;
                    rli = LoadLicenseContextProp(LicenseManager.CurrentContext);
                    LicenseManager.CurrentContext = savedContext;
                }
                catch
                {
                }

                // A missing saved key, or one of Runtime type, leads to a search of embedded
                // ".gclicx" resources. The resource result replaces an existing key only if it is
                // valid, but it fills a null one whether valid or not.
                if (rli == null || rli.Type == LicenseType.Runtime)
                {
                    var rlictx = ReadRunnTimeLicense(new T());
                    if (rli == null || (rlictx != null && rlictx.IsValid))
                    {
                        rli = rlictx;
                    }
                }

                if (rli == null)
                {
                    // Fallback with no key and a MinValue base date, so the cached value is never
                    // null.
                    rli = new LicenseInfo<T>(null, true, DateTime.MinValue);
                }

                // Writing the depot is best-effort: any exception is ignored and the license
                // resolved above is still cached.
                try
                {
                    if (LicenseDepot.Depot == null)
                    {
                        LicenseDepot.Depot = GetLicenseFolder();
                    }
                    if (LicenseDepot.CanWriteDepot())
                    {
                        LicenseDepot.WriteDepot(new T());

                    }
                }
                catch
                {
                }

                runTimeLicense = rli;
            }
            return runTimeLicense;
        }
    }

    // UTIL

    internal static string GetLicenseFolder()
    {
        // Unix, macOS and platform value 128 use the per-user application data folder; every other
        // platform uses the machine-wide one.
        bool IsPlatformUnix = Environment.OSVersion.Platform == PlatformID.Unix
            || Environment.OSVersion.Platform == PlatformID.MacOSX
            || ((int)Environment.OSVersion.Platform == 128);
        return Path.Combine(Environment.GetFolderPath(
            IsPlatformUnix ? Environment.SpecialFolder.LocalApplicationData : Environment.SpecialFolder.CommonApplicationData)
            , "GrapeCity");
    }

    /// <summary>
    /// Reads the key from ProductId/.license and the base-date GUID from ProductId/.data under the
    /// license folder. A missing or empty file leaves that value null; present text is trimmed. The
    /// result is never null.
    /// </summary>
    private static LicenseInfo<T> ReadDesignTimeLicense(T productInfo)
    {
        string key = null;
        string data = null;
        string licenseold = GetLicenseFolder();
        string licensepath = Path.Combine(licenseold, productInfo.ProductId.ToString(), ".license");
        if (File.Exists(licensepath))
        {
            key = File.ReadAllText(licensepath);
            if (!string.IsNullOrEmpty(key))
            {
                key = key.Trim();
            }
        }

        string datapath = Path.Combine(licenseold, productInfo.ProductId.ToString(), ".data");
        if (File.Exists(datapath))
        {
            data = File.ReadAllText(datapath);
            if (!string.IsNullOrEmpty(data))
            {
                data = data.Trim();
            }
        }

        DateTime baseDate = DecodeBaseDate(productInfo.ProductId, data);
        return new LicenseInfo<T>(key, false, baseDate);
    }

    /// <summary>
    /// Builds a DateTime binary value from the product GUID and the GUID text in data. For each of
    /// the first eight byte pairs, if the two bytes XORed with the matching product bytes agree,
    /// that value becomes byte i of the long; otherwise the byte is 255. For example, pair XORs of
    /// 0x12 and 0x12 give 0x12, while 0x12 and 0x13 give 0xFF. Empty data, unparsable text or an
    /// invalid binary value returns DateTime.MinValue.
    /// </summary>
    private static DateTime DecodeBaseDate(Guid productId, string data)
    {
        if (string.IsNullOrEmpty(data))
        {
            return DateTime.MinValue;
        }
        DateTime baseDate = DateTime.MinValue;
        try
        {
            Guid p = productId;
            Guid q = Guid.Parse(data);
            byte[] pb = p.ToByteArray();
            byte[] qb = q.ToByteArray();
            long ie = 0;
            for (int i = 0; i < 8; i++)
            {
                long m = 255;
                if ((pb[i * 2] ^ qb[i * 2]) == (pb[i * 2 + 1] ^ qb[i * 2 + 1]))
                {
                    m = (pb[i * 2] ^ qb[i * 2]);
                }

                ie |= (m & 255) << (8 * i);
            }

            baseDate = DateTime.FromBinary(ie);
        }
        catch
        {
        }
        return baseDate;
    }

    /// <summary>
    /// Write-only property that forwards to SaveLicenseKey.
    /// </summary>
    public static LicenseContext WriteLicenseContextProp
    {
        set
        {
            SaveLicenseKey(value);
        }
    }

    /// <summary>
    /// Saves "&lt;date binary&gt;;&lt;NativeData&gt;" under the product id in the given context.
    /// LoadLicenseContextProp accepts only three ';' parts, so NativeData must contain exactly one
    /// ';'. An empty key saves nothing.
    /// </summary>
    public static void SaveLicenseKey(LicenseContext context)
    {
        LicenseInfo<T> writingLicense = DesignTimeLicense;
        string writingKey = writingLicense?.NativeData;
        if (string.IsNullOrEmpty(writingKey))
        {
            return;
        }
        var list = new List<string>();
        // Runtime licenses store MinValue; all other types store today's date.
        var security = (writingLicense.Type == LicenseType.Runtime) ? DateTime.MinValue : DateTime.Today;
        list.Add(security.ToBinary().ToString(CultureInfo.InvariantCulture));
        list.Add(writingKey);
        string str = string.Join(";", list);

        context.SetSavedLicenseKey(new LicenseKeyType(), str);
    }

    /// <summary>
    /// Looks up the saved key with no assembly first, then in each loaded assembly until one has a
    /// key. A key found in an assembly whose public key token differs from the entry assembly's is
    /// accepted only for a portable distribution or a key containing "[plugin-lic]". A null entry
    /// assembly yields an empty token and therefore no match.
    /// </summary>
    private static LicenseInfo<T> LoadLicenseContextProp(LicenseContext context)
    {
        bool searchGCLicx = false;
        var dummyType = new LicenseKeyType();
        string savedKey = context.GetSavedLicenseKey(dummyType, null);
        if (string.IsNullOrEmpty(savedKey))
        {
            var entryAssembly = Assembly.GetEntryAssembly();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                savedKey = context.GetSavedLicenseKey(dummyType, assembly);
                if (!string.IsNullOrEmpty(savedKey))
                {
                    if (CheckIfBelongToSameProduct(assembly, entryAssembly))
                    {
                        break;  
                    }
                    searchGCLicx = true;
                    break;
                }
            }
        }
        if (string.IsNullOrEmpty(savedKey))
        {
            return null;
        }

        string[] parts = savedKey.Split(';');   
        if (parts.Length != 3)
        {
            return null;
        }
        // A malformed number makes long.Parse throw; RunTimeLicense catches this and treats it as
        // no saved key.
        DateTime baseDate = DateTime.FromBinary(long.Parse(parts[0], CultureInfo.InvariantCulture));
        var info = new LicenseInfo<T>(parts[1] + ";" + parts[2], true, baseDate);
        if (searchGCLicx)
        {
            if (new T().IsPortableDistribution)
            {
                return info;
            }
            string str = info.LicenseKey;
            if (!string.IsNullOrEmpty(str) && str.Contains("[plugin-lic]"))
            {
                return info;
            }
            return null;
        }
        return info;
    }


    /// <summary>
    /// Searches in order: the entry assembly's own resources; resources in any loaded assembly that
    /// name the entry assembly; then any matching resource at all, which is accepted only for a
    /// portable distribution or a "[plugin-lic]" key. With no entry assembly, the first match in
    /// any loaded assembly is returned without those checks.
    /// </summary>
    private static LicenseInfo<T> ReadRunnTimeLicense(T productInfo)
    {
        Assembly entryAssembly = Assembly.GetEntryAssembly();
        if (entryAssembly != null)
        {
            LicenseInfo<T> info = ReadLicxInAssembly(productInfo, entryAssembly, null);
            if (info != null)
            {
                return info;
            }
            info = ReadLicxInLoadedAssemblies(productInfo, entryAssembly);
            if (info != null)
            {
                return info;
            }
            info = ReadLicxInLoadedAssemblies(productInfo, null);
            if (info != null)
            {
                if (productInfo.IsPortableDistribution)
                {
                    return info;
                }
                string str = info.LicenseKey;
                if (!string.IsNullOrEmpty(str) && str.Contains("[plugin-lic]"))
                {
                    return info;
                }
            }
            return null;
        }
        return ReadLicxInLoadedAssemblies(productInfo, null);
    }

    /// <summary>
    /// Returns the first non-null result in AppDomain assembly order.
    /// </summary>
    private static LicenseInfo<T> ReadLicxInLoadedAssemblies(T productInfo, Assembly belongsToThis)
    {
        foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
        {
            var x = ReadLicxInAssembly(productInfo, a, belongsToThis);
            if (x != null)
            {
                return x;
            }
        }
        return null;
    }

    private static LicenseInfo<T> ReadLicxInAssembly(T productInfo, Assembly assembly, Assembly belongsToThis)
    {
        LicenseInfo<T> details = null;
        // Dynamic assemblies are skipped because they have no readable manifest resources.
        if (assembly.IsDynamic)
        {
            return details;
        }
        foreach (var resourceName in assembly.GetManifestResourceNames())
        {
            // Each ".gclicx" resource is tried in turn; a parse failure is swallowed, so the next
            // resource still gets its chance.
            if (resourceName.EndsWith(".gclicx", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    Stream licenseStream = assembly.GetManifestResourceStream(resourceName);
                    details = ParseGclicxStream(productInfo, assembly, belongsToThis, licenseStream);
                }
                catch
                {
                }
                if (details != null)
                {
                    break;
                }
            }
        }
        return details;
    }

    /// <summary>
    /// Reads every line and keeps the first one that begins with the product id, compared
    /// case-insensitively, so an upper-case GUID in the file still matches.
    /// </summary>
    private static LicenseInfo<T> ParseGclicxStream(T productInfo, Assembly assembly, Assembly belongsToThis, Stream licenseStream)
    {
        var licenseStrings = new List<string>();
        using (var sr = new StreamReader(licenseStream))
        {
            while (!sr.EndOfStream)
            {
                licenseStrings.Add(sr.ReadLine());
            }
        }
        var productId = productInfo.ProductId.ToString();
        string licenseString = null;
        foreach (var item in licenseStrings)
        {
            if (!string.IsNullOrEmpty(item) && item.StartsWith(productId, StringComparison.OrdinalIgnoreCase))
            {
                licenseString = item;
                break;
            }
        }

        if (!string.IsNullOrEmpty(licenseString))
        {
            return GclImxKeyToDetails(assembly, belongsToThis, licenseString);
        }
        return null;
    }

    /// <summary>
    /// Expects five ';' fields: the product id, a DateTime binary, a Base64 UTF-8 assembly
    /// description, and two fields joined back into the native data. The license is returned only
    /// if the description names this assembly, or if the description matches without the owner
    /// prefix and this assembly shares the owner's public key token.
    /// </summary>
    private static LicenseInfo<T> GclImxKeyToDetails(Assembly assembly, Assembly belongsToThis, string licenseString)
    {
        string[] account = licenseString.Split(';');
        if (account.Length != 5)
        {
            return null;
        }
        DateTime baseDate = DateTime.FromBinary(long.Parse(account[1], CultureInfo.InvariantCulture));

        string repository = Encoding.UTF8.GetString(Convert.FromBase64String(account[2]));
        string nativeData = account[3] + ";" + account[4];

        if (ReadLicx(assembly, belongsToThis, repository))
        {
            return new LicenseInfo<T>(nativeData, true, baseDate);
        }
        if (belongsToThis != null)
        {
            if (ReadLicx(assembly, null, repository))
            {
                if (CheckIfBelongToSameProduct(assembly, belongsToThis))
                {
                    return new LicenseInfo<T>(nativeData, true, baseDate);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// When an owner is given, the description must start with the owner's token plus "." or the
    /// owner's name plus ".", and that prefix is removed. The rest must equal this assembly's token
    /// or one of its module names. For example, "ABCD.MyApp.exe" with owner token "ABCD" leaves
    /// "MyApp.exe", which is compared as "MyApp".
    /// </summary>
    private static bool ReadLicx(Assembly assembly, Assembly belongsToThis, string description)
    {
        string publicKeyToken;
        if (belongsToThis != null)
        {
            bool stripped = false;
            string ownerToken = GetPublicKeyTokenOrAssemblyName(belongsToThis);
            if (!string.IsNullOrEmpty(ownerToken))
            {
                stripped = MustStripKey(ref description, ownerToken);
            }
            if (!stripped)
            {
                string ownerName = belongsToThis.GetName().Name;
                if (!string.IsNullOrEmpty(ownerName))
                {
                    stripped = MustStripKey(ref description, ownerName);
                }
            }
            if (!stripped)
            {
                return false;
            }
        }
        publicKeyToken = GetPublicKeyTokenOrAssemblyName(assembly);
        if (!string.IsNullOrEmpty(publicKeyToken) && description.Equals(publicKeyToken, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }
        return ReadLicxFromModules(assembly, description);
    }

    private static bool ReadLicxFromModules(Assembly assembly, string blob)
    {
        blob = StripDll(blob);
        if (string.IsNullOrEmpty(assembly.Location) && assembly == Assembly.GetEntryAssembly())
        {
            // exe assembly won't be found in modules by location on .NET Core 3.0 when executable is a single file
            string[] args = Environment.GetCommandLineArgs();
            if (args != null && args.Length != 0)
            {
                if (
                    string.Compare(StripDll(new FileInfo(args[0]).Name), blob, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return true;
                }
            }
        }

        foreach (var module in assembly.GetLoadedModules())
        {
            string moduleName = StripDll(module.Name);
            // Modules with placeholder names in angle brackets are compared by their ScopeName
            // instead.
            if (moduleName.StartsWith("<") && moduleName.EndsWith(">"))
            {
                moduleName = StripDll(module.ScopeName);
            }
            if (string.Compare(moduleName, blob, StringComparison.OrdinalIgnoreCase) == 0)
            { 
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the public key token as hex without dashes, so bytes 0xB7 0x7A become "B77A". An
    /// unsigned assembly, or any error such as a null assembly, returns an empty string.
    /// </summary>
    private static string GetPublicKeyTokenOrAssemblyName(Assembly assembly)
    {
        try
        {
            byte[] publickeytoken = assembly.GetName().GetPublicKeyToken();
            if (publickeytoken != null && publickeytoken.Length != 0)
            {
                return BitConverter.ToString(publickeytoken).Replace("-", string.Empty);
            }
        }
        catch
        {
        }
        return string.Empty;
    }

    /// <summary>
    /// True only when both assemblies share a non-empty token, so an unsigned ".gclicx" holder
    /// never matches.
    /// </summary>
    private static bool CheckIfBelongToSameProduct(Assembly licxAssembly, Assembly assemblyLicensed)
    {
        string licxToken = GetPublicKeyTokenOrAssemblyName(licxAssembly);
        if (!string.IsNullOrEmpty(licxToken))
        {
            string licensedToken = GetPublicKeyTokenOrAssemblyName(assemblyLicensed);
            if (
               string.Compare(licxToken, licensedToken, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An empty key counts as stripped and leaves description unchanged; otherwise the "key."
    /// prefix is removed case-insensitively.
    /// </summary>
    private static bool MustStripKey(ref string description, string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return true;
        }
        string requiredPrefix = key + ".";
        if (description.StartsWith(requiredPrefix, StringComparison.OrdinalIgnoreCase))
        {
            description = description.Substring(requiredPrefix.Length);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Removes one trailing ".exe" or ".dll" in any case, so "App.DLL" becomes "App".
    /// </summary>
    private static string StripDll(string filename)
    {
        if (filename.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) || filename.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
        {
            filename = filename.Substring(0, filename.Length - 4);
        }
        return filename;
    }
}
