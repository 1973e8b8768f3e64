/*
 * Supplies the localized texts and icon streams for license dialogs and messages, all read from
 * one lazily created ResourceManager under an optional shared Culture. Every text goes through
 * GetString, which returns the key itself when no resource is found. Every image goes through
 * GetObject, and GetImage and BlankIcon build blank substitutes when nothing comes back.
 * GetHeaderMessage and GetBodyMessage choose a resource key from the design-time or runtime flag
 * and the LicenseState. GetBodyMessage also reports a LinkKind, which GetLinkText turns into link
 * text for every kind except None. BuildRunDetails assembles the assembly, version, build and
 * product-key lines, using FormatProductKey for the key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;

namespace GrapeCity.Common.Resources
{
    /// <summary>
    /// Localized resource strings for C1 licenses.
    /// </summary>
    internal static class LicenseResource
    {
        /// <summary>
        /// Null until Culture is set, and a null culture passed to ResourceManager makes it use the
        /// current thread's CurrentUICulture. GetObject reads this field directly and GetString
        /// reads it through Culture, so both see the same value.
        /// </summary>
        private static System.Globalization.CultureInfo resourceCulture;
        /// <summary>
        /// Created on first use by the ResourceManager getter and shared by every lookup in this
        /// class.
        /// </summary>
        private static System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Each key's text equals its own name. Some methods pass the same text as a literal
        /// instead of the constant, and both reach the same resource entry.
        /// </summary>
        private const string DialogText = "DialogText";
        private const string OKButtonText = "OKButtonText";
        private const string AboutButtonText = "AboutButtonText";
        private const string DesignNotExistHeader = "DesignNotExistHeader";
        private const string DesignNotExistBody = "DesignNotExistBody";
        private const string DesignInvalidHeader = "DesignInvalidHeader";
        private const string DesignInvalidBody = "DesignInvalidBody";
        private const string DesignTrialNotExpiredHeader = "DesignTrialNotExpiredHeader";
        private const string DesignTrialNotExpiredBodyFAQ = "DesignTrialNotExpiredBodyFAQ";
        private const string DesignTrialNotExpiredBodyActivation = "DesignTrialNotExpiredBodyActivation";
        private const string DesignTrialNotExpiredBodyShop = "DesignTrialNotExpiredBodyShop";
        private const string DesignTrialExpiredHeader = "DesignTrialExpiredHeader";
        private const string DesignTrialExpiredBody = "DesignTrialExpiredBody";
        private const string DesignProductExpiredHeader = "DesignProductExpiredHeader";
        private const string DesignProductExpiredBody = "DesignProductExpiredBody";
        private const string DesignProductActivatedHeader = "DesignProductActivatedHeader";
        private const string DesignProductActivatedBody = "DesignProductActivatedBody";
        private const string DesignLinkRunActivateTool = "DesignLinkRunActivateTool";
        private const string DesignLinkFAQ = "DesignLinkFAQ";
        private const string DesignLinkActivation = "DesignLinkActivation";
        private const string DesignLinkShop = "DesignLinkShop";
        private const string DesignLinkHowToActivate = "DesignLinkHowToActivate";
        private const string DesignLinkLicenseRenewal = "DesignLinkLicenseRenewal";
        private const string RunNotExistHeader = "RunNotExistHeader";
        private const string RunNotExistBody = "RunNotExistBody";
        private const string RunInvalidHeader = "RunInvalidHeader";
        private const string RunInvalidBody = "RunInvalidBody";
        private const string RunTrialNotExpiredHeader = "RunTrialNotExpiredHeader";
        private const string RunTrialNotExpiredBody = "RunTrialNotExpiredBody";
        private const string RunTrialExpiredHeader = "RunTrialExpiredHeader";
        private const string RunTrialExpiredBody = "RunTrialExpiredBody";
        private const string RunProductExpiredHeader = "RunProductExpiredHeader";
        private const string RunProductExpiredBody = "RunProductExpiredBody";
        private const string RunProductActivatedHeader = "RunProductActivatedHeader";
        private const string RunProductActivatedBody = "RunProductActivatedBody";
        private const string RunBodyDetailHeader = "RunBodyDetailHeader";
        private const string RunBodyDetailAssembly = "RunBodyDetailAssembly";
        private const string RunBodyDetailAssemblyVersion = "RunBodyDetailAssemblyVersion";
        private const string RunBodyDetailBuildDate = "RunBodyDetailBuildDate";
        private const string RunBodyDetailBuildMachine = "RunBodyDetailBuildMachine";
        private const string RunBodyDetailProductKey = "RunBodyDetailProductKey";
        private const string ErrorCodeMessage = "ErrorCodeMessage";
        private const string Exception_NoLicense = "Exception_NoLicense";
        private const string Exception_LicenseNotExist = "Exception_LicenseNotExist";
        private const string Exception_LicenseInvalid = "Exception_LicenseInvalid";
        private const string Exception_LicenseExpired = "Exception_LicenseExpired";

        /// <summary>Returns the cached ResourceManager instance.</summary>
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // ResourceManager(Type) looks for resources named after this class's full name in
                // the class's assembly.
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager(typeof(LicenseResource));
                }
                return resourceMan;
            }
            // Replaces the manager only when none exists yet or the base names differ, compared
            // ignoring case. For example, a current base name of A.Res and a new one of a.res
            // keeps the current manager.
            set { if (resourceMan == null || string.Compare(resourceMan.BaseName, value.BaseName, true) != 0) { resourceMan = value; } }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>Gets the error icon.</summary>
        internal static MemoryStream ErrorImage
        {
            // Each read calls GetImage again and returns a new stream, which the caller then owns.
            get
            {
                return GetImage("error");
            }
        }

        /// <summary>Gets the information icon.</summary>
        internal static MemoryStream InfoImage
        {
            get
            {
                return GetImage("info");
            }
        }

        /// <summary>Gets the warning icon.</summary>
        internal static MemoryStream WarningImage
        {
            get
            {
                return GetImage("warning");
            }
        }

        /// <summary>Gets the logomark icon.</summary>
        internal static MemoryStream LogomarkImage
        {
            get
            {
                // The fallback here is BlankIcon's .ico stream, while the error, info and warning
                // images fall back to GetImage's PNG.
                return GetObject("C1_Logomark") ?? BlankIcon();
            }
        }

        // The resource table is not in the tree: a missing table or entry gives the key itself for
        // a text and a blank placeholder for an image.
        private static MemoryStream GetObject(string name)
        {
            try
            {
                // The as cast turns a resource of any other type into null, which callers treat
                // like a missing resource. Only MissingManifestResourceException is caught, so
                // other lookup errors propagate.
                return ResourceManager.GetObject(name, resourceCulture) as MemoryStream;
            }
            catch (System.Resources.MissingManifestResourceException)
            {
                return null;
            }
        }

        private static MemoryStream GetImage(string name)
        {
            MemoryStream stream = GetObject(name);
            if (stream != null)
                return stream;
            // The substitute image is an empty 16x16 bitmap encoded as PNG into a new stream.
            var blank = new MemoryStream();
            using (var bmp = new System.Drawing.Bitmap(16, 16))
                bmp.Save(blank, System.Drawing.Imaging.ImageFormat.Png);
            // Rewinds to the start, because Save leaves the position at the end, and a reader
            // would otherwise get no bytes.
            blank.Position = 0;
            return blank;
        }

        /// <summary>
        /// A blank 16x16 icon: one 32-bit image with a clear AND mask, in the .ico layout.
        /// </summary>
        private static MemoryStream BlankIcon()
        {
            // pixelBytes is 16 × 16 × 4 = 1024 for 32-bit pixels. maskBytes is 64 because each
            // 16-pixel mask row takes 2 bytes at one bit per pixel, padded to 4, over 16 rows.
            const int size = 16, pixelBytes = size * size * 4, maskBytes = size * 4;
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            // Icon directory header, written little-endian by BinaryWriter: reserved 0, type 1 for
            // an icon, and a count of one image.
            w.Write((short)0); w.Write((short)1); w.Write((short)1);
            // Directory entry: width and height of 16, 0 palette colors and a reserved 0.
            w.Write((byte)size); w.Write((byte)size); w.Write((byte)0); w.Write((byte)0);
            // Entry continued: one plane, 32 bits per pixel, an image size of 40 + 1024 + 64 =
            // 1128 bytes, and an image offset of 22, which is the 6-byte header plus this one
            // 16-byte entry.
            w.Write((short)1); w.Write((short)32); w.Write(40 + pixelBytes + maskBytes); w.Write(6 + 16);
            // BITMAPINFOHEADER: a 40-byte header, width 16 and height 32, because an icon bitmap's
            // height counts the color rows and the mask rows together.
            w.Write(40); w.Write(size); w.Write(size * 2); w.Write((short)1); w.Write((short)32);
            // No compression, 1024 + 64 = 1088 bytes of image data, and zero for the resolution
            // and palette counts.
            w.Write(0); w.Write(pixelBytes + maskBytes); w.Write(0); w.Write(0); w.Write(0); w.Write(0);
            // All-zero bytes give pixels with zero alpha and a mask of zeros.
            w.Write(new byte[pixelBytes + maskBytes]);
            // Flushed rather than disposed, because disposing the BinaryWriter would also close
            // the stream being returned.
            w.Flush();
            // The finished stream is 22 + 1128 = 1150 bytes, rewound so it reads from the start.
            stream.Position = 0;
            return stream;
        }

        private static string GetString(string name)
        {
            try
            {
                // A null lookup result falls back to the key just as a missing manifest does, so
                // an absent entry shows its key instead of null.
                return ResourceManager.GetString(name, Culture) ?? name;
            }
            catch (System.Resources.MissingManifestResourceException)
            {
                return name;
            }
        }

        private static string GetString(string name, params object[] args)
        {
            string format = GetString(name);
            // When the lookup fell back to the key, the key is returned unformatted and args are
            // ignored. Otherwise string.Format uses CurrentCulture and throws FormatException if a
            // localized text names a placeholder beyond the arguments passed. Each text must
            // therefore fit its callers' argument list; for example, RunTrialExpiredHeader
            // receives only {0}.
            return format == name ? name : string.Format(CultureInfo.CurrentCulture, format, args);
        }

        /// <summary>Returns whether the specified license state grants or denies use of the product.</summary>
        public static LicenseOutcome GetOutcome(LicenseState state)
        {
            // ProductActivated and TrialNotExpired grant use, and ProductExpired and TrialExpired
            // deny it. NotExist, Valid or any undefined value give Unknown.
            switch (state)
            {
                case LicenseState.ProductActivated:
                case LicenseState.TrialNotExpired:
                    return LicenseOutcome.Granted;
                case LicenseState.ProductExpired:
                case LicenseState.TrialExpired:
                    return LicenseOutcome.Denied;
                default:
                    return LicenseOutcome.Unknown;
            }
        }

        /// <summary>Returns the localized dialog title.</summary>
        public static string GetDialogText()
        {
            return GetString("DialogText");
        }

        /// <summary>Returns a localized string of a OK button text.</summary>
        /// <returns>A localized string of a OK button text.</returns>
        public static string GetOkButtonText()
        {
            return GetString("OKButtonText");
        }

        /// <summary>Returns a localized string of an about button text with the default access key.</summary>
        public static string GetDefaultAboutButtonText()
        {
            // '&' is the WinForms marker that turns the character after it into an access key.
            return GetAboutButtonText('&');
        }

        /// <summary>Returns a localized string of an about button text.</summary>
        /// <param name="accessKey">The character that marks the access key.</param>
        public static string GetAboutButtonText(char accessKey)
        {
            // The access-key character is format argument {0} of the about-button text.
            return GetString("AboutButtonText", accessKey);
        }

        /// <summary>Returns the localized header of the detailed information.</summary>
        public static string GetRunBodyDetailHeader()
        {
            return GetString(LicenseResource.RunBodyDetailHeader);
        }

        /// <summary>Returns a localized header message for the specified license state.</summary>
        public static string GetDefaultHeaderMessage(ProductBase product, bool isRuntime, LicenseState state, int trialPeriod)
        {
            return GetHeaderMessage(product, isRuntime, state, trialPeriod, Environment.NewLine);
        }

        /// <summary>Returns a localized header message for the specified license state.</summary>
        /// <param name="delimiter">A text that is put between a first sentence and a following sentence.</param>
        public static string GetHeaderMessage(ProductBase product, bool isRuntime, LicenseState state, int trialPeriod, string delimiter)
        {
            // Every branch of the design-time switch returns, so the runtime texts below are
            // reached only when isRuntime is true.
            if (!isRuntime)
            {
                // The default label catches Valid and undefined values and gives the
                // invalid-license header; it matches the same way wherever it sits among the
                // cases. Every design-time branch reads product.ProductName, so product must not
                // be null here.
                switch (state)
                {
                    case LicenseState.NotExist:
                        return GetString("DesignNotExistHeader", product.ProductName, delimiter);
                    default:
                        return GetString("DesignInvalidHeader", product.ProductName, delimiter);
                    case LicenseState.TrialExpired:
                        return GetString("DesignTrialExpiredHeader", product.ProductName, delimiter);
                    case LicenseState.TrialNotExpired:
                        // Arguments map to placeholders by position: the product name is {0},
                        // delimiter is {1} and trialPeriod is {2}.
                        return GetString("DesignTrialNotExpiredHeader", product.ProductName, delimiter, trialPeriod);
                    case LicenseState.ProductExpired:
                        return GetString("DesignProductExpiredHeader", product.ProductName);
                    case LicenseState.ProductActivated:
                        return GetString("DesignProductActivatedHeader", product.ProductName);
                }
            }
            switch (state)
            {
                case LicenseState.NotExist:
                    return GetString(LicenseResource.RunNotExistHeader, product.ProductName, delimiter);
                default:
                    return GetString(LicenseResource.RunInvalidHeader, product.ProductName, delimiter);
                case LicenseState.TrialExpired:
                    // The two runtime trial headers get no product name. delimiter is {0}, and for
                    // TrialNotExpired, trialPeriod is {1}.
                    return GetString(LicenseResource.RunTrialExpiredHeader, delimiter);
                case LicenseState.TrialNotExpired:
                    return GetString(LicenseResource.RunTrialNotExpiredHeader, delimiter, trialPeriod);
                case LicenseState.ProductExpired:
                    return GetString(LicenseResource.RunProductExpiredHeader, product.ProductName);
                case LicenseState.ProductActivated:
                    return GetString(LicenseResource.RunProductActivatedHeader, product.ProductName);
            }
        }

        /// <summary>
        /// Returns a localized body message for the specified license state.
        /// </summary>
        public static string GetDefaultBodyMessage(ProductBase product, bool isRuntime, LicenseState state, int trialPeriod, out LinkKind linkKind)
        {
            return GetBodyMessage(product, isRuntime, state, trialPeriod, Environment.NewLine, out linkKind);
        }

        /// <summary>
        /// Returns a localized body message for the specified license state and the kind of link to show with it.
        /// </summary>
        public static string GetBodyMessage(ProductBase product, bool isRuntime, LicenseState state, int trialPeriod, string delimiter, out LinkKind linkKind)
        {
            // Set before branching because an out parameter must be assigned on every path, and
            // branches that don't change it report None.
            linkKind = LinkKind.None;
            if (!isRuntime)
            {
                switch (state)
                {
                    case LicenseState.NotExist:
                        linkKind = LinkKind.HowToActivate;
                        return GetString("DesignNotExistBody");
                    default:
                        linkKind = LinkKind.HowToActivate;
                        return GetString("DesignInvalidBody");
                    case LicenseState.TrialExpired:
                        linkKind = LinkKind.Shop;
                        return GetString("DesignTrialExpiredBody", delimiter, delimiter, delimiter);
                    case LicenseState.TrialNotExpired:
                        // With trialPeriod above 3, such as 4, the FAQ or activation text is
                        // picked at random. At 3 or less, the shop text is shown.
                        if (trialPeriod > 3)
                        {
                            DateTime dt = DateTime.Now;
                            // Seeded with the current second (0 to 59), so calls within the same
                            // second pick the same branch. Next(0, 2) returns 0 or 1.
                            int x = new Random(dt.Second).Next(0, 2);
                            switch (x)
                            {
                                case 0:
                                    linkKind = LinkKind.Faq;
                                    return GetString("DesignTrialNotExpiredBodyFAQ");
                                default:
                                    linkKind = LinkKind.Activation;
                                    return GetString("DesignTrialNotExpiredBodyActivation");
                            }
                        }
                        linkKind = LinkKind.Shop;
                        return GetString("DesignTrialNotExpiredBodyShop");
                    case LicenseState.ProductExpired:
                        linkKind = LinkKind.LicenseRenewal;
                        return GetString("DesignProductExpiredBody");
                    case LicenseState.ProductActivated:
                        // No link is set, so an activated product's design-time body comes with
                        // LinkKind.None.
                        return GetString(LicenseResource.DesignProductActivatedBody, product.ProductName);
                }
            }
            // No runtime branch sets linkKind, so every runtime body comes with LinkKind.None.
            switch (state)
            {
                case LicenseState.NotExist:
                    return GetString(LicenseResource.RunNotExistBody, product.ProductName);
                default:
                    return GetString(LicenseResource.RunInvalidBody, product.ProductName);
                case LicenseState.TrialExpired:
                    return GetString(LicenseResource.RunTrialExpiredBody, product.ProductName);
                case LicenseState.TrialNotExpired:
                    return GetString(LicenseResource.RunTrialNotExpiredBody, product.ProductName);
                case LicenseState.ProductExpired:
                    return GetString(LicenseResource.RunProductExpiredBody);
                case LicenseState.ProductActivated:
                    return GetString(LicenseResource.RunProductActivatedBody, product.ProductName);
            }
        }

        /// <summary>Returns the localized text of the link that runs the activation tool.</summary>
        public static string GetRunActivateToolText()
        {
            return GetString(LicenseResource.DesignLinkRunActivateTool);
        }

        /// <summary>Returns a string that is displayed in the license message line.</summary>
        /// <param name="kind">The kind of the link.</param>
        /// <returns>A string that is displayed in the license message line.</returns>
        public static string GetLinkText(LinkKind kind)
        {
            // Only the five kinds besides None that GetBodyMessage can report have text. None and
            // any other value throw InvalidOperationException, so callers check for None first.
            switch (kind)
            {
                case LinkKind.Faq:
                    return GetString(LicenseResource.DesignLinkFAQ);
                case LinkKind.Activation:
                    return GetString(LicenseResource.DesignLinkActivation);
                case LinkKind.Shop:
                    return GetString(LicenseResource.DesignLinkShop);
                case LinkKind.HowToActivate:
                    return GetString(LicenseResource.DesignLinkHowToActivate);
                case LinkKind.LicenseRenewal:
                    return GetString(LicenseResource.DesignLinkLicenseRenewal);
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Returns the localized detailed information about the license.
        /// </summary>
        public static string GetRunDetails(ProductBase product, bool isRuntime, LicenseState state, System.Nullable<System.DateTime> buildDate, string buildMachine, string licenseJsonFormatString)
        {
            return BuildRunDetails(product, isRuntime, state, buildDate, buildMachine, licenseJsonFormatString, Environment.NewLine);
        }

        /// <summary>
        /// Returns the localized detailed information about the license.
        /// </summary>
        public static string BuildRunDetails(ProductBase product, bool isRuntime, LicenseState state, System.Nullable<System.DateTime> buildDate, string buildMachine, string licenseJsonFormatString, string delimiter)
        {
            // Every line except the product-key line ends with delimiter, so any result without a
            // key line ends with a trailing delimiter.
            var bodyDetail = new StringBuilder();

            // The assembly and version lines are written for every state.
            bodyDetail.Append(GetString(LicenseResource.RunBodyDetailAssembly, GetAssemblySimpleName(product.GetType().Assembly)));
            bodyDetail.Append(delimiter);

            bodyDetail.Append(GetString(LicenseResource.RunBodyDetailAssemblyVersion, product.Version));
            bodyDetail.Append(delimiter);
            // NotExist and Valid stop after those two lines. All other states may add the build
            // machine, the build date and the key.
            if (state != LicenseState.NotExist && state != LicenseState.Valid)
            {
                if (!string.IsNullOrEmpty(buildMachine))
                {
                    bodyDetail.Append(GetString(LicenseResource.RunBodyDetailBuildMachine, buildMachine));
                    bodyDetail.Append(delimiter);
                }
                if (buildDate.HasValue)
                {
                    // A date that is present but equal to DateTime.MinValue is treated like no
                    // date and skipped.
                    if (buildDate.Value != DateTime.MinValue)
                    {
                        // The date is formatted with the invariant culture as yyyy-MM-dd, so its
                        // shape doesn't follow the user's locale.
                        bodyDetail.Append(GetString(LicenseResource.RunBodyDetailBuildDate, buildDate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        bodyDetail.Append(delimiter);
                    }
                }
                // The key line is added only for the two trial states and ProductActivated.
                // ProductExpired shows the build details but no key.
                if (state == LicenseState.TrialNotExpired ||
                    state == LicenseState.TrialExpired ||
                    state == LicenseState.ProductActivated)
                {
                    if (!string.IsNullOrEmpty(licenseJsonFormatString))
                    {
                        // The key line is the last one appended and gets no trailing delimiter.
                        bodyDetail.Append(GetString(LicenseResource.RunBodyDetailProductKey, FormatProductKey(licenseJsonFormatString)));
                    }
                }
            }
            return bodyDetail.ToString();
        }

        /// <summary>
        /// Gets the version of a .NET assembly.
        /// </summary>
        /// <param name="asm">The target assembly.</param>
        /// <returns>The version of <paramref name="asm"/>.</returns>
        internal static string GetAssemblyFileVersion(Assembly asm)
        {
            if (asm != null)
            {
                // The first AssemblyFileVersionAttribute found supplies the version text exactly
                // as declared.
                var attrs = asm.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true);
                if (attrs.Length > 0)
                {
                    var fileVersionAttr = attrs[0] as System.Reflection.AssemblyFileVersionAttribute;
                    if (fileVersionAttr != null)
                        return fileVersionAttr.Version;
                }
                try
                {
                    // Without that attribute, the version from the assembly name is used, and a
                    // SecurityException there leads to the empty string below.
                    return asm.GetName().Version.ToString();
                }
                catch (System.Security.SecurityException)
                {
                }
            }
            // A null assembly or a failed lookup gives an empty string rather than null.
            return string.Empty;
        }

        /// <summary>
        /// Gets the simple name of an assembly.
        /// </summary>
        /// <param name="asm">The target assembly.</param>
        /// <returns>The assembly name.</returns>
        internal static string GetAssemblySimpleName(Assembly asm)
        {
            // An assembly's full name lists the simple name first, followed by Version, Culture
            // and PublicKeyToken after commas; for example, "MyLib, Version=…" gives MyLib.
            return asm.FullName.Split(',')[0];
        }

        /// <summary>
        /// Converts <paramref name="originalString"/> to a hyphen-inserted format.
        /// </summary>
        /// <param name="originalString">The original product key.</param>
        /// <returns>The product key. (Format: "XXXX-XXXX-XXXX-XXXX-....")</returns>
        internal static string FormatProductKey(string originalString)
        {
            if (string.IsNullOrEmpty(originalString))
                return string.Empty;

            var tokens = new List<string>();
            // Takes four characters at a time, and the last chunk may be shorter: ABCDEFGHIJ gives
            // ABCD, EFGH and IJ, joined as ABCD-EFGH-IJ.
            for (int i = 0; i < originalString.Length; i += 4)
            {
                tokens.Add(originalString.Substring(i, Math.Min(4, originalString.Length - i)));
            }
            return string.Join("-", tokens);
        }

        /// <summary>
        /// Returns the localized error code message.
        /// </summary>
        public static string GetErrorCodeMessage(int innerErrorCode)
        {
            // The code is formatted with the invariant culture as a two-digit 01, a hyphen, and
            // innerErrorCode padded to at least three digits: 7 gives 01-007 and 1234 gives
            // 01-1234. That code becomes argument {0} of the localized message.
            return GetString(LicenseResource.ErrorCodeMessage, string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:D2}-{1:D3}", 1, innerErrorCode));
        }
    }
}
