/*
 * Finds, parses and caches license data for product T. The design-time license comes from a
 * per-product folder under a data root. The run-time license is looked up first in the
 * LicenseManager context, then in ".gclicx" manifest resources of the loaded assemblies, and falls
 * back to an empty placeholder. An embedded key is accepted only when its origin text matches the
 * assembly by public key token or module/file name, optionally prefixed with the origin assembly's
 * token or name. SaveLicenseKey writes the design-time key into a LicenseContext as "date;key",
 * which ReadFromContext reads back. Both caches are per thread.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

internal static class ProductLicense<T> where T : ProductBase, new()
{
    /// <summary>
    /// ThreadStatic gives each thread its own cache, so a new thread repeats the file or resource
    /// lookup once.
    /// </summary>
    [ThreadStatic]
    private static LicenseData<T> designTimeLicense;

    [ThreadStatic]
    private static LicenseData<T> runTimeLicense;

    public static LicenseData<T> DesignTimeLicense
    {
        get
        {
            if (designTimeLicense == null)
            {
                // The new() constraint on T lets a fresh product instance supply the ProductId
                // used to locate the files.
                designTimeLicense = ReadDesignTimeLicense(Activator.CreateInstance<T>());
            }
            return designTimeLicense;
        }
    }

    public static LicenseData<T> RunTimeLicense
    {
        get
        {
            if (runTimeLicense == null)
            {
                LicenseData<T> lic = null;

                // License Key from License Context
                try
                {
                    // Clearing the context makes the LicenseManager getter supply its default
                    // context for the read; any exception skips both the read and the restore,
                    // leaving lic null.
                    var current = LicenseManager.CurrentContext;
                    LicenseManager.CurrentContext = null;
                    lic = ReadFromContext(LicenseManager.CurrentContext);
                    LicenseManager.CurrentContext = current;
                }
                catch
                {
                }

                // License Key from embedded resources
                if (lic == null || lic.LicenseState == LicenseState.TrialExpired)
                {
                    var l2 = FindRunTimeLicense(Activator.CreateInstance<T>());
                    // An expired context license is replaced only by a resource license flagged
                    // IsDesignTime; a resource license without that flag leaves the expired one in
                    // place.
                    if (lic == null || (l2 != null && l2.IsDesignTime))
                    {
                        lic = l2;
                    }
                }

                // Invalid
                if (lic == null)
                {
                    // Placeholder when nothing was found: null key, the same true flag as the
                    // other run-time paths, and DateTime.MinValue as its date.
                    lic = new LicenseData<T>(null, true, DateTime.MinValue);
                }

                // LM Log
                try
                {
                    // The log root defaults to the license root if no one set it earlier.
                    if (SupportLog.DataRoot == null)
                    {
                        SupportLog.DataRoot = GetLicenseRoot();
                    }

                    // Logging happens only when the log folder exists, and any logging failure is
                    // swallowed so it cannot change the license result.
                    if (SupportLog.IsLogEnabled())
                    {
                        SupportLog.WriteLog(Activator.CreateInstance<T>());
                    }
                }
                catch
                {
                }

                // Even the placeholder is cached, so this thread never searches again.
                runTimeLicense = lic;
            }
            return runTimeLicense;
        }
    }

    internal static string GetLicenseRoot()
    {
        // On Unix, MacOSX or raw platform value 128, the root is the per-user local application
        // data folder; elsewhere it is the machine-wide common application data folder.
        var specialFolder =
            Environment.OSVersion.Platform == PlatformID.Unix ||
            Environment.OSVersion.Platform == PlatformID.MacOSX ||
            (int)Environment.OSVersion.Platform == 128
            ? Environment.SpecialFolder.LocalApplicationData
            : Environment.SpecialFolder.CommonApplicationData;

        // Appends a fixed subfolder name to the chosen special folder.
        return Path.Combine(Environment.GetFolderPath(specialFolder), "GrapeCity");
    }

    private static LicenseData<T> ReadDesignTimeLicense(T product)
    {
        // ライセンスファイルからライセンスキーを読み込む
        string text = null;
        string base2 = null;

        var folder = ProductLicense<T>.GetLicenseRoot();

        // Path.Combine yields root/<product id>/.license, a file literally named ".license" inside
        // the per-product folder.
        var filename = Path.Combine(folder, product.ProductId.ToString(), ".license");
        if (File.Exists(filename))
        {
            text = File.ReadAllText(filename);
            // A missing or empty file leaves text null or empty, and it is passed on as the key
            // without trimming.
            if (!string.IsNullOrEmpty(text))
            {
                text = text.Trim();
            }
        }

        filename = Path.Combine(folder, product.ProductId.ToString(), ".data");
        if (File.Exists(filename))
        {
            base2 = File.ReadAllText(filename);
            if (!string.IsNullOrEmpty(base2))
            {
                base2 = base2.Trim();
            }
        }

        // A missing or empty ".data" file yields DateTime.MinValue from DecodeDate.
        var dt = DecodeDate(product.ProductId, base2);
        return new LicenseData<T>(text, false, dt);
    }

    /// <summary>
    /// XORs the 16 bytes of the product GUID with those of the salt GUID and reads them as 8 pairs.
    /// Each agreeing pair contributes one byte of a little-endian long, which DateTime.FromBinary
    /// turns into the date. A parse or conversion failure returns DateTime.MinValue.
    /// </summary>
    private static DateTime DecodeDate(Guid basedata, string salt)
    {
        if (string.IsNullOrEmpty(salt))
        {
            return DateTime.MinValue;
        }

        var dt = DateTime.MinValue;

        try
        {
            var baseId = basedata;
            var lic = Guid.Parse(salt);

            var a_bin = baseId.ToByteArray();
            var lic_bin = lic.ToByteArray();
            long dt_value = 0;

            for (int i = 0; i < 8; i++)
            {
                long dt_part = 255; // 不正な場合 FF に補正する。
                // Both bytes of pair i must give the same XOR. For example, 0x12 and 0x12 give
                // byte 0x12, but 0x12 and 0x13 give the fallback 0xFF.
                if ((a_bin[i * 2] ^ lic_bin[i * 2]) == (a_bin[i * 2 + 1] ^ lic_bin[i * 2 + 1]))
                {
                    dt_part = (byte)(a_bin[i * 2] ^ lic_bin[i * 2]);
                }
                // dt_part is a long, so shifts up to 56 bits for i = 7 stay within 64 bits.
                dt_value |= (dt_part & 0xff) << (8 * i);
            }

            dt = DateTime.FromBinary(dt_value);
        }
        catch
        {
        }

        return dt;
    }

    /// <summary>
    /// Write-only alias that forwards the assigned context to SaveLicenseKey.
    /// </summary>
    public static LicenseContext WriteLicenseContextProp
    {
        set
        {
            SaveLicenseKey(value);
        }
    }

    //LicenseContext にデータを格納
    public static void SaveLicenseKey(LicenseContext context)
    {
        var lic = DesignTimeLicense;
        var data = lic?.NativeData;

        // Nothing is written when no design-time key was read.
        if (string.IsNullOrEmpty(data))
        {
            return;
        }

        // [0] 記録日付のバイナリ値の文字列
        // [1] LicenseKey　ライセンスキー
        var dl = new System.Collections.Generic.List<string>();

        // An expired trial is stored with DateTime.MinValue, any other state with today's date,
        // both as the ToBinary long in invariant decimal text.
        var zeroPoint = (lic.LicenseState == LicenseState.TrialExpired) ? DateTime.MinValue : DateTime.Today;
        dl.Add(zeroPoint.ToBinary().ToString(CultureInfo.InvariantCulture));
        // ReadFromContext needs exactly three ';' tokens, so the key must itself contain exactly
        // one ';' to be read back.
        dl.Add(data);

        // LicenseContextへの保存データ
        var value = string.Join(";", dl);

        // 保存データの識別用のデータ
        var type = new LicenseKeyType();

        // 保存
        context.SetSavedLicenseKey(type, value);
    }

    // LicenseContext からライセンスキーを読み込む
    private static LicenseData<T> ReadFromContext(LicenseContext context)
    {
        var thirdPartyLicense = false;

        // LicenseContext から読み込む
        var type = new LicenseKeyType();
        // LicenseKeyType reports the product id as its qualified name, so the key is stored and
        // looked up under the product id.
        var license = context.GetSavedLicenseKey(type, null);

        // 自身のライセンスがない時は、他のアセンブリのライセンスキーのなかから該当ライセンスキーを探す
        if (string.IsNullOrEmpty(license))
        {
            // If the entry assembly is null, or the key-bearing assembly is unsigned or has a
            // different token, HasSamePublicKeyToken returns false and the key counts as
            // third-party.
            var entry = Assembly.GetEntryAssembly();
            var assemblies = System.AppDomain.CurrentDomain.GetAssemblies();
            foreach (var asm in assemblies)
            {
                license = context.GetSavedLicenseKey(type, asm);
                if (!string.IsNullOrEmpty(license))
                {
                    if (HasSamePublicKeyToken(asm, entry))
                    {
                        // The first assembly with a saved key ends the search, whether or not its
                        // token matches.
                        break;
                    }

                    thirdPartyLicense = true;
                    break;
                }
            }
        }

        // LicenseContext に保存されたデータがない
        if (string.IsNullOrEmpty(license))
        {
            return null;
        }

        var license_token = license.Split(';');
        // Expected form is date;keyPart1;keyPart2; any other token count is treated as no license.
        if (license_token.Length != 3)
        {
            return null;
        }

        // Unparsable date text throws here, and RunTimeLicense's catch turns that into "not found
        // in context".
        var dt = DateTime.FromBinary(long.Parse(license_token[0], CultureInfo.InvariantCulture));
        var licenseInfo = new LicenseData<T>(license_token[1] + ";" + license_token[2], true, dt);
        // A third-party key is accepted only if the product allows evaluation or its ActivationUrl
        // contains "[plugin-lic]".
        if (thirdPartyLicense)
        {
            var product = Activator.CreateInstance<T>();
            if (product.AllowsEvaluation)
            {
                return licenseInfo;
            }

            var key = licenseInfo.ActivationUrl;
            if (!string.IsNullOrEmpty(key))
            {
                if (key.Contains("[plugin-lic]")) // プラグインライセンスならOK
                {
                    return licenseInfo;
                }
            }

            return null;
        }

        return licenseInfo;
    }

    /// <summary>
    /// LicenseManager.CurrentContext に登録されたライセンスキーが存在しないとき、実行。
    /// アセンブリに埋め込まれたライセンスキーを検索し、由来アセンブリの情報も含め検閲を行う。
    /// </summary>
    /// <param name="product"></param>
    /// <returns>見つからない場合は null</returns>
    private static LicenseData<T> FindRunTimeLicense(T product)
    {
        // Search order: the entry assembly with no origin check; then all assemblies whose
        // embedded origin names the entry assembly; then all assemblies with no origin check,
        // accepted only under the evaluation or plugin rule. Without an entry assembly, the first
        // match from any assembly is returned unchecked.
        var entry = System.Reflection.Assembly.GetEntryAssembly();
        if (entry != null)
        {
            // Get LicenseKey from Assembly.GetEntryAssembly()
            var lic = FindInAssembly(product, entry, null);
            if (lic != null)
            {
                return lic;
            }

            // Get LicenseKey from AppDomain.CurrentDomain.GetAssemblies()
            lic = FindInAssemblies(product, entry);
            if (lic != null)
            {
                return lic;
            }

            // Get LicenseKey from AppDomain.CurrentDomain.GetAssemblies() without third party check
            lic = FindInAssemblies(product, null);
            if (lic != null)
            {
                if (product.AllowsEvaluation)
                {
                    return lic;
                }

                var key = lic.ActivationUrl;
                if (!string.IsNullOrEmpty(key))
                {
                    if (key.Contains("[plugin-lic]"))
                    {
                        return lic;
                    }
                }
            }

            return null;
        }

        return FindInAssemblies(product, null);
    }

    /// <summary>
    /// AppDoaminのCurrentDomain.GetAssembliesのなかから製品アセンブリ内に埋め込まれたライセンスキーを探す
    /// </summary>
    /// <param name="product"></param>
    /// <param name="third"></param>
    /// <returns></returns>
    private static LicenseData<T> FindInAssemblies(T product, Assembly third)
    {
        // すべてのアセンブリを舐める
        var assemblies = System.AppDomain.CurrentDomain.GetAssemblies();
        foreach (var asm in assemblies)
        {
            // 製品 ライセンスキー検索
            var lic = FindInAssembly(product, asm, third);
            if (lic != null)
            {
                return lic;
            }
        }

        return null;
    }

    /// <summary>
    /// 製品アセンブリ内に埋め込まれたライセンスキーを探す
    /// </summary>
    /// <param name="product"></param>
    /// <param name="asm"></param>
    /// <param name="third"></param>
    private static LicenseData<T> FindInAssembly(T product, Assembly asm, Assembly third)
    {
        // The first ".gclicx" resource that yields a license wins; resources that fail to load or
        // parse are skipped.
        LicenseData<T> result = null;

        // ダイナミックアセンブリからは取れない
        if (asm.IsDynamic)
        {
            return result;
        }

        // すべての埋込みリソースを舐める
        var resources = asm.GetManifestResourceNames();
        foreach (var rname in resources)
        {
            // 埋込みリソースファイルの拡張子 gclicx
            if (rname.EndsWith(".gclicx", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    var stream = asm.GetManifestResourceStream(rname);
                    // ReadLicenseStream disposes its StreamReader, which also closes this stream.
                    result = ReadLicenseStream(product, asm, third, stream);
                }
                catch
                {
                    // File Load error or Assembly.GetManifestResourceStream error.  Goto next resource.
                }

                if (result != null)
                {
                    break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// 埋込みリソースの各行から製品IDで始まる行を探し、ライセンスキーとみなして検査
    /// </summary>
    /// <param name="product"></param>
    /// <param name="asm"></param>
    /// <param name="third"></param>
    /// <param name="data"></param>
    /// <returns>見つからない場合は null</returns>
    private static LicenseData<T> ReadLicenseStream(T product, Assembly asm, Assembly third, Stream data)
    {
        // 埋込みリソースのファイル形式 テキストファイル
        // 行ごとに読み込む
        var license_contents = new System.Collections.Generic.List<string>();
        using (var sr = new StreamReader(data))
        {
            while (!sr.EndOfStream)
            {
                license_contents.Add(sr.ReadLine());
            }
        }

        // 製品IDで始まる行を探す
        var id = product.ProductId.ToString();
        string license = null;

        foreach (var lc in license_contents)
        {
            // Only the first line that starts with the product id, compared case-insensitively, is
            // tried; later matching lines are ignored even if that one fails.
            if (!string.IsNullOrEmpty(lc) && lc.StartsWith(id, StringComparison.OrdinalIgnoreCase))
            {
                license = lc;
                break;
            }
        }

        if (!string.IsNullOrEmpty(license))
        {
            return ParseLicenseLine(asm, third, license);
        }

        return null;
    }

    /// <summary>
    /// 製品アセンブリからライセンスキー(dt+X+key)とみなして、開発者情報検査
    /// </summary>
    /// <param name="asm"></param>
    /// <param name="third"></param>
    /// <param name="license"></param>
    /// <returns></returns>
    private static LicenseData<T> ParseLicenseLine(Assembly asm, Assembly third, string license)
    {
        // セミコロン区切りの文字列を分割する
        var license_token = license.Split(';');
        // Expects five ';' tokens: a leading id, the ToBinary date, base64 UTF-8 origin text, and
        // two key parts. For example, "id;123;T3JpZ2lu;A;B" gives the key "A;B".
        if (license_token.Length != 5)
        {
            return null;
        }

        // dt
        var dt = DateTime.FromBinary(long.Parse(license_token[1], CultureInfo.InvariantCulture));

        // 埋込みリソースのライセンスキ情報 base64 String
        var token = Encoding.UTF8.GetString(Convert.FromBase64String(license_token[2]));

        // register licenseinfo
        var key = license_token[3] + ";" + license_token[4];

        // 由来アセンブリの条件が一致
        if (MatchesAssembly(asm, third, token))
        {
            return new LicenseData<T>(key, true, dt);
        }

        // 由来アセンブリの条件なしで一致し、公開キートークンが同じ場合
        if (third != null)
        {
            if (MatchesAssembly(asm, null, token) && HasSamePublicKeyToken(asm, third))
            {
                return new LicenseData<T>(key, true, dt);
            }
        }

        return null;
    }

    /// <summary>
    /// 埋め込み情報(asmAssm.Name)
    /// </summary>
    /// <param name="asm"></param>
    /// <param name="third"></param>
    /// <param name="license"></param>
    /// <returns></returns>
    private static bool MatchesAssembly(Assembly asm, Assembly third, string license)
    {
        string assm;
        // With an origin assembly, the text must start with "<its token>." or "<its name>."; that
        // prefix is removed before matching, and without either prefix the match fails.
        if (third != null)
        {
            // license の先頭に由来アセンブリの公開キートークンか名前 + "." が付いている

            var isSuccess = false;

            // 公開キートークンが製品アセンブリに詰まっているか比較する。
            var publicKeyToken = GetPublicKeyToken(third);
            if (!string.IsNullOrEmpty(publicKeyToken))
            {
                isSuccess = TrimPrefix(ref license, publicKeyToken);
            }

            // 公開キートークンが製品アセンブリないに詰まっていない場合、アセンブリ名が製品アセンブリに詰まっているか比較する。
            if (!isSuccess)
            {
                var pname = third.GetName().Name;
                if (!string.IsNullOrEmpty(pname))
                {
                    isSuccess = TrimPrefix(ref license, pname);
                }
            }

            // どちらかに詰まっていればメソッドを抜ける
            if (!isSuccess)
            {
                return false;
            }
        }

        // The remaining text matches if it equals this assembly's token; otherwise it is compared
        // with file or module names. For example, "0123456789ABCDEF.MyApp" with that origin token
        // leaves "MyApp", which matches a module "MyApp.dll".
        assm = GetPublicKeyToken(asm);
        if (!string.IsNullOrEmpty(assm) && license.Equals(assm, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return MatchesFileName(asm, license);
    }

    /// <summary>
    /// 起動ファイル名またはモジュール名がライセンスの名前と一致するかの検閲.
    /// </summary>
    /// <param name="asm"></param>
    /// <param name="license"></param>
    /// <returns></returns>
    private static bool MatchesFileName(Assembly asm, string license)
    {
        license = TrimExtension(license);
        // An entry assembly with an empty Location is also compared by the file name of
        // command-line argument 0.
        if (string.IsNullOrEmpty(asm.Location) && asm == Assembly.GetEntryAssembly())
        {
            // 起動ファイルによっては、アセンブリのロケーションではなく、コマンドラインにファイル名が有る。
            var args = Environment.GetCommandLineArgs();
            if (args != null && args.Length > 0 && string.Compare(TrimExtension(new FileInfo(args[0]).Name), license, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }
        }

        var modules = asm.GetLoadedModules();
        foreach (var module in modules)
        {
            var modname = TrimExtension(module.Name);
            // Module names in angle brackets fall back to the module's ScopeName.
            if (modname.StartsWith("<") && modname.EndsWith(">"))
            {
                modname = TrimExtension(module.ScopeName);
            }

            if (string.Compare(modname, license, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }
        }

        return false;
    }

    private static string GetPublicKeyToken(Assembly asm)
    {
        // 公開キーのトークンを取得。
        try
        {
            var bytes = asm.GetName().GetPublicKeyToken();
            if (bytes != null && bytes.Length > 0)
            {
                // Formats the token as uppercase hex with the dashes removed, such as 16
                // characters for an 8-byte token; an unsigned assembly or an error gives an empty
                // string.
                return BitConverter.ToString(bytes).Replace("-", string.Empty);
            }
        }
        catch
        {
        }

        return string.Empty;
    }

    private static bool HasSamePublicKeyToken(Assembly asm, Assembly third)
    {
        var pub_key = GetPublicKeyToken(asm);
        // Two unsigned assemblies never count as the same, because an empty first token returns
        // false.
        if (!string.IsNullOrEmpty(pub_key))
        {
            var thirdPub_key = GetPublicKeyToken(third);

            if (string.Compare(pub_key, thirdPub_key, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 文字列product_lcの先頭に、文字列third + "." が付いていればそれを文字列product_lcから削る
    /// </summary>
    /// <param name="product_lc"></param>
    /// <param name="third"></param>
    /// <returns></returns>
    private static bool TrimPrefix(ref string product_lc, string third)
    {
        // An empty prefix counts as a match and leaves the string unchanged.
        if (string.IsNullOrEmpty(third))
        {
            return true;
        }

        // 頭に第三者条件の文字列 + "." が付いているか
        var head = third + ".";
        if (product_lc.StartsWith(head, StringComparison.OrdinalIgnoreCase))
        {
            // product_lcの先頭文字列を削る
            product_lc = product_lc.Substring(head.Length);
            return true;
        }

        return false;
    }

    /// <summary>
    /// 入力文字列から.exeか.dllを切る
    /// </summary>
    /// <param name="name"></param>
    private static string TrimExtension(string name)
    {
        // Removes only a trailing ".exe" or ".dll", ignoring case; for example, "App.DLL" becomes
        // "App".
        if (name.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) || name.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
        {
            // .exeか.dllがあったら切る
            name = name.Substring(0, name.Length - 4);
        }

        return name;
    }

    // ライセンス情報
    private class LicenseKeyType : TypeDelegator
    {
        /// <summary>
        /// Wraps T, but overrides only the qualified name that LicenseContext uses as its storage
        /// key.
        /// </summary>
        public LicenseKeyType()
            : base(typeof(T))
        {
        }

        // ライセンスキー格納場所キー
        public override string AssemblyQualifiedName
        {
            get
            {
                return Activator.CreateInstance<T>().ProductId.ToString();
            }
        }
    }
}
