/*
 * Resolves license data for product type T at design time and at run time, caching each result per
 * thread. Design time reads a license file and an encoded data file from a per-product folder
 * under an application-data directory. Run time first asks the LicenseManager context for a saved
 * key, looked up through a proxy type whose assembly-qualified name is the product id. If that key
 * is missing or in state LicenseEdition.f, it searches embedded .gclicx resources of the loaded
 * assemblies. Saved keys and resource lines share a binary date followed by two data fields joined
 * by ';'.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;

// ReSharper disable InconsistentNaming
namespace C1.Util.Licensing
{
    static class LicenseResolver<T> where T : ProductInfo, new()
    {
        /// <summary>
        /// ThreadStatic: every thread starts at null and loads its own copy on first access.
        /// </summary>
        [ThreadStatic] private static LicenseData<T> designTimeLicense = null;
        public static LicenseData<T> DesignTimeLicense
        {
            get
            {
                // LoadDesignTimeLicense always returns a new LicenseData unless it throws, so the
                // files are read at most once per thread.
                if (designTimeLicense == null)
                    designTimeLicense = LoadDesignTimeLicense(new T());
                return designTimeLicense;
            }
        }

        /// <summary>
        /// Per-thread cache, like designTimeLicense.
        /// </summary>
        [ThreadStatic] private static LicenseData<T> runTimeLicense = null;
        public static LicenseData<T> RunTimeLicense
        {
            get
            {
                if (runTimeLicense == null)
                {
                    LicenseData<T> license = null;
                    try
                    {
                        // The current context is cleared before the lookup and put back after it.
                        // An exception from the load is swallowed and leaves license null, which
                        // sends the code on to the embedded search.
                        var savedContext = LicenseManager.CurrentContext;
                        LicenseManager.CurrentContext = null;
                        license = LoadSavedLicense(LicenseManager.CurrentContext);
                        LicenseManager.CurrentContext = savedContext;
                    }
                    catch { }
                    // Embedded resources are searched when no saved key was usable or the saved
                    // license is in state LicenseEdition.f. The embedded license replaces the
                    // saved one only if there is no saved one or the embedded one is expired. For
                    // example, a saved license in state f plus an unexpired embedded license keeps
                    // the saved one.
                    if (license == null || license.State == LicenseEdition.f)
                    {
                        var embedded = FindEmbeddedLicense(new T());
                        if (license == null || (embedded != null && embedded.IsExpired))
                            license = embedded;
                    }
                    // The property never returns null: when nothing was found, a run-time
                    // LicenseData with no text and a MinValue date is cached.
                    if (license == null)
                        license = new LicenseData<T>(null, true, DateTime.MinValue);
                    try
                    {
                        // Logging runs only when the log folder exists, and its failures are
                        // swallowed so they never change the license result.
                        if (LicenseLogger.logFolder == null)
                            LicenseLogger.logFolder = GetLicenseFolder();
                        if (LicenseLogger.LogFolderExists())
                            LicenseLogger.WriteLog(new T());
                    }
                    catch { }
                    runTimeLicense = license;
                }
                return runTimeLicense;
            }
        }

        /// <summary>
        /// Uses the shared application-data folder on Windows and the per-user local folder for the
        /// listed non-Windows platform codes, each with a fixed subfolder appended.
        /// </summary>
        internal static string GetLicenseFolder()
        {
            bool isWindows = true;
#pragma warning disable CS0618
            switch ((int)Environment.OSVersion.Platform)
            {
                case 4:
                case 6:
                case 128:
                    isWindows = false;
                    break;
            }
#pragma warning restore CS0618
            return Path.Combine(Environment.GetFolderPath(isWindows ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.LocalApplicationData), "GrapeCity");
        }

        /// <summary>
        /// Type wrapper whose AssemblyQualifiedName is the product id string. A context that keys
        /// saved licenses by that name therefore stores and finds them under the product id rather
        /// than T's real name.
        /// </summary>
        private class LicenseTypeProxy : TypeDelegator
        {
            public LicenseTypeProxy() : base(typeof(T)) { }
            public override string AssemblyQualifiedName => new T().ProductId.ToString();
        }

        private static LicenseData<T> LoadDesignTimeLicense(T product)
        {
            string licenseText = null;
            string dataText = null;
            string folder = GetLicenseFolder();
            // Path.Combine yields folder/productId/.license, a file named .license inside the
            // product's folder; the .data file beside it is read the same way. A missing file
            // leaves its text null.
            string licensePath = Path.Combine(folder, product.ProductId.ToString(), ".license");
            if (File.Exists(licensePath))
            {
                licenseText = File.ReadAllText(licensePath);
                if (!string.IsNullOrEmpty(licenseText))
                    licenseText = licenseText.Trim();
            }
            string dataPath = Path.Combine(folder, product.ProductId.ToString(), ".data");
            if (File.Exists(dataPath))
            {
                dataText = File.ReadAllText(dataPath);
                if (!string.IsNullOrEmpty(dataText))
                    dataText = dataText.Trim();
            }
            // An absent or unreadable .data file gives a base date of DateTime.MinValue.
            DateTime baseDate = DecodeDate(product.ProductId, dataText);
            return new LicenseData<T>(licenseText, false, baseDate);
        }

        /// <summary>
        /// Parses the data as a GUID and XORs its 16 bytes with the product id's bytes. Each pair
        /// of results (bytes 0-1, 2-3 ... 14-15) yields one byte of a 64-bit value, lowest byte
        /// first. That byte is the shared XOR result when both agree, else 0xFF. For example, a
        /// pair 0x2A and 0x2A puts 0x2A in bits 0-7, while 0x2A and 0x2B puts 0xFF there. The value
        /// goes to DateTime.FromBinary, and any parse or conversion failure returns MinValue.
        /// </summary>
        private static DateTime DecodeDate(Guid productId, string data)
        {
            if (string.IsNullOrEmpty(data))
                return DateTime.MinValue;
            var result = DateTime.MinValue;
            try
            {
                var key = productId;
                var encoded = Guid.Parse(data);
                var keyBytes = key.ToByteArray();
                var encodedBytes = encoded.ToByteArray();
                long value = 0;
                for (int index = 0; index < 8; ++index)
                {
                    long part = 0xFF;
                    if ((keyBytes[index * 2] ^ encodedBytes[index * 2]) == (keyBytes[index * 2 + 1] ^ encodedBytes[index * 2 + 1]))
                        part = (byte)(keyBytes[index * 2] ^ encodedBytes[index * 2]);
                    value |= (part & 0xFF) << (8 * index);
                }
                result = DateTime.FromBinary(value);
            }
            catch { }
            return result;
        }

        // ReSharper disable once StaticMemberInGenericType
        public static LicenseContext WriteLicenseContextProp // ReSharper restore StaticMemberInGenericType
        {
            // Write-only hook: assigning a context saves the design-time license key into it.
            set => SaveLicenseKey(value);
        }

        /// <summary>
        /// Saves "date;nativeData" under the proxy type. The date is today as DateTime.ToBinary
        /// text, or MinValue when the design-time state is LicenseEdition.f. LoadSavedLicense
        /// requires exactly three ';' parts, so native data round-trips only when it holds exactly
        /// one ';'. Nothing is saved when there is no native data.
        /// </summary>
        public static void SaveLicenseKey(LicenseContext context)
        {
            var license = DesignTimeLicense;
            var nativeData = license?.NativeData;
            if (string.IsNullOrEmpty(nativeData))
                return;
            var parts = new List<string>();
            var date = license.State == LicenseEdition.f ? DateTime.MinValue : DateTime.Today;
            parts.Add(date.ToBinary().ToString(CultureInfo.InvariantCulture));
            parts.Add(nativeData);
            var key = string.Join(";", parts);
#pragma warning disable CS0618
            context.SetSavedLicenseKey(new LicenseTypeProxy(), key);
#pragma warning restore CS0618
        }

        /// <summary>
        /// Looks up the key with no assembly first, then in each loaded assembly, stopping at the
        /// first one that has a key. A key from an assembly whose public key token differs from the
        /// entry assembly's counts as foreign. A foreign key is kept only if the product supports
        /// trials or the customer text carries the "[plugin-lic]" marker.
        /// </summary>
        private static LicenseData<T> LoadSavedLicense(LicenseContext context)
        {
            var fromOtherAssembly = false;
            var proxy = new LicenseTypeProxy();
#pragma warning disable CS0618
            var key = context.GetSavedLicenseKey(proxy, null);
#pragma warning restore CS0618
            if (string.IsNullOrEmpty(key))
            {
                var entryAssembly = Assembly.GetEntryAssembly();
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
#pragma warning disable CS0618
                    key = context.GetSavedLicenseKey(proxy, assembly);
#pragma warning restore CS0618
                    if (!string.IsNullOrEmpty(key))
                    {
                        // An assembly without a public key token fails HasSamePublicKey, so its
                        // key is treated as foreign.
                        if (HasSamePublicKey(assembly, entryAssembly))
                            break;
                        fromOtherAssembly = true;
                        break;
                    }
                }
            }
            if (string.IsNullOrEmpty(key))
                return null;
            // For example, "D;X;Y" gives a date from the binary value D and the data "X;Y". Any
            // other part count returns null, and a non-numeric D throws to the caller.
            var parts = key.Split(new[] { ';' });
            if (parts.Length != 3)
                return null;
            var date = DateTime.FromBinary(long.Parse(parts[0], CultureInfo.InvariantCulture));
            var license = new LicenseData<T>(parts[1] + ";" + parts[2], true, date);
            if (fromOtherAssembly)
            {
                if (new T().SupportsTrial)
                    return license;
                var customer = license.Customer;
                if (!string.IsNullOrEmpty(customer) && customer.Contains("[plugin-lic]"))
                    return license;
                return null;
            }
            return license;
        }

        /// <summary>
        /// With an entry assembly, the search order is: the entry assembly's own resources with no
        /// owner rule, then every assembly with the entry assembly as owner, then every assembly
        /// unrestricted. A result from the last search is accepted only under the trial or
        /// "[plugin-lic]" rule. Without an entry assembly, the unrestricted search result is
        /// returned as is.
        /// </summary>
        private static LicenseData<T> FindEmbeddedLicense(T product)
        {
            var entryAssembly = Assembly.GetEntryAssembly();
            if (entryAssembly != null)
            {
                var license = ReadAssemblyLicense(product, entryAssembly, null);
                if (license != null)
                    return license;
                license = SearchAssemblies(product, entryAssembly);
                if (license != null)
                    return license;
                license = SearchAssemblies(product, null);
                if (license != null)
                {
                    if (product.SupportsTrial)
                        return license;
                    var customer = license.Customer;
                    if (!string.IsNullOrEmpty(customer) && customer.Contains("[plugin-lic]"))
                        return license;
                }
                return null;
            }
            return SearchAssemblies(product, null);
        }

        /// <summary>
        /// Returns the first match in the order GetAssemblies lists the assemblies.
        /// </summary>
        private static LicenseData<T> SearchAssemblies(T product, Assembly owner)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var license = ReadAssemblyLicense(product, assembly, owner);
                if (license != null)
                    return license;
            }
            return null;
        }

        private static LicenseData<T> ReadAssemblyLicense(T product, Assembly assembly, Assembly owner)
        {
            LicenseData<T> license = null;
            // Dynamic assemblies are skipped, since they cannot list manifest resources.
            if (assembly.IsDynamic)
                return license;
            foreach (var resourceName in assembly.GetManifestResourceNames())
                if (resourceName.EndsWith(".gclicx", StringComparison.OrdinalIgnoreCase))
                {
                    // A resource that fails to read or parse is ignored and the next .gclicx
                    // resource is tried; the first one yielding a license ends the scan.
                    try
                    {
                        var stream = assembly.GetManifestResourceStream(resourceName);
                        license = ReadLicenseStream(product, assembly, owner, stream);
                    }
                    catch { }
                    if (license != null)
                        break;
                }
            return license;
        }

        private static LicenseData<T> ReadLicenseStream(T product, Assembly assembly, Assembly owner, Stream stream)
        {
            // Reads the whole resource, then parses only the first non-empty line that begins with
            // the product id's GUID text, compared case-insensitively.
            var lines = new List<string>();
            using (var reader = new StreamReader(stream))
                while (!reader.EndOfStream)
                    lines.Add(reader.ReadLine());
            var productId = product.ProductId.ToString();
            string found = null;
            foreach (var line in lines)
                if (!string.IsNullOrEmpty(line) && line.StartsWith(productId, StringComparison.OrdinalIgnoreCase))
                {
                    found = line;
                    break;
                }
            if (!string.IsNullOrEmpty(found))
                return ParseLicenseLine(assembly, owner, found);
            return null;
        }

        private static LicenseData<T> ParseLicenseLine(Assembly assembly, Assembly owner, string line)
        {
            // Line format: product id; binary date; base64 UTF-8 target; two data fields, so
            // exactly five parts are needed. The target must match the assembly under the owner
            // rule. When an owner is given, it may instead match without the owner rule, provided
            // the assembly shares the owner's public key token.
            var parts = line.Split(new[] { ';' });
            if (parts.Length != 5)
                return null;
            var date = DateTime.FromBinary(long.Parse(parts[1], CultureInfo.InvariantCulture));
            var target = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(parts[2]));
            var data = parts[3] + ";" + parts[4];
            if (MatchesAssembly(assembly, owner, target))
                return new LicenseData<T>(data, true, date);
            if (owner != null && MatchesAssembly(assembly, null, target) && HasSamePublicKey(assembly, owner))
                return new LicenseData<T>(data, true, date);
            return null;
        }

        /// <summary>
        /// With an owner, the target must start with "ownerToken." or "ownerName.", and that prefix
        /// is removed. For example, owner name App and target "App.Lib.dll" leave "Lib.dll". What
        /// remains must equal the assembly's public key token or one of its module names.
        /// </summary>
        private static bool MatchesAssembly(Assembly assembly, Assembly owner, string target)
        {
            string token;
            if (owner != null)
            {
                var matched = false;
                var ownerToken = GetPublicKeyToken(owner);
                if (!string.IsNullOrEmpty(ownerToken))
                    matched = StripPrefix(ref target, ownerToken);
                if (!matched)
                {
                    var ownerName = owner.GetName().Name;
                    if (!string.IsNullOrEmpty(ownerName))
                        matched = StripPrefix(ref target, ownerName);
                }
                if (!matched)
                    return false;
            }
            token = GetPublicKeyToken(assembly);
            if (!string.IsNullOrEmpty(token) && target.Equals(token, StringComparison.OrdinalIgnoreCase))
                return true;
            return MatchesModuleName(assembly, target);
        }

        private static bool MatchesModuleName(Assembly assembly, string name)
        {
            // Dropping the target's extension lets "Lib.dll" match a module named Lib.dll or
            // Lib.exe.
            name = StripExtension(name);
            // An entry assembly with no file location is matched against the file name from the
            // first command-line argument.
            if (string.IsNullOrEmpty(assembly.Location) && assembly == Assembly.GetEntryAssembly())
            {
                var args = Environment.GetCommandLineArgs();
                if (args != null && args.Length > 0 && string.Compare(StripExtension(new FileInfo(args[0]).Name), name, StringComparison.OrdinalIgnoreCase) == 0)
                    return true;
            }
            foreach (var module in assembly.GetLoadedModules())
            {
                var moduleName = StripExtension(module.Name);
                // For module names wrapped in angle brackets, the module's ScopeName is compared
                // instead.
                if (moduleName.StartsWith("<") && moduleName.EndsWith(">"))
                    moduleName = StripExtension(module.ScopeName);
#pragma warning disable RS1035 // Do not use APIs banned for analyzers
                if (string.Compare(moduleName, name, StringComparison.OrdinalIgnoreCase) == 0)
#pragma warning restore RS1035 // Do not use APIs banned for analyzers
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the token bytes as uppercase hex without dashes, e.g. bytes AB 01 give "AB01".
        /// An assembly without a token, or an error, gives an empty string.
        /// </summary>
        private static string GetPublicKeyToken(Assembly assembly)
        {
            try
            {
                var token = assembly.GetName().GetPublicKeyToken();
                if (token != null && token.Length > 0)
                    return BitConverter.ToString(token).Replace("-", string.Empty);
            }
            catch { }
            return string.Empty;
        }

        /// <summary>
        /// Returns false whenever the first assembly has no token, even if the second has none
        /// either.
        /// </summary>
        private static bool HasSamePublicKey(Assembly first, Assembly second)
        {
            var firstToken = GetPublicKeyToken(first);
            if (!string.IsNullOrEmpty(firstToken))
            {
                var secondToken = GetPublicKeyToken(second);
#pragma warning disable RS1035 // Do not use APIs banned for analyzers
                if (string.Compare(firstToken, secondToken, StringComparison.OrdinalIgnoreCase) == 0)
#pragma warning restore RS1035 // Do not use APIs banned for analyzers
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Removes "prefix." from the start of text, ignoring case, and reports whether it did. An
        /// empty prefix counts as matched and leaves the text unchanged.
        /// </summary>
        private static bool StripPrefix(ref string text, string prefix)
        {
            if (string.IsNullOrEmpty(prefix))
                return true; // Can't compare, try to match the whole string
            var start = prefix + ".";
            if (text.StartsWith(start, StringComparison.OrdinalIgnoreCase))
            {
                text = text.Substring(start.Length);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Drops only a trailing .exe or .dll in any case; other names are returned unchanged.
        /// </summary>
        private static string StripExtension(string name)
        {
            if (name.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) || name.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
                name = name.Substring(0, name.Length - 4);
            return name;
        }
    }
}
