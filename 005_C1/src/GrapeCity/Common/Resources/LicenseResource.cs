/*
 * Looks up the license dialog's localized strings and images in an embedded resource set, choosing
 * keys by license state, by whether the license is valid, and by the days left. All lookups go
 * through one lazily created ResourceManager and an optional culture, both static and shared by
 * every caller. Header, body and detail text each come in two forms: a Get form that uses the
 * environment newline, and a Build form that takes the newline as a parameter. The body builder
 * also reports, through an out parameter, which kind of web link goes with the text, and the link
 * lookup must be given a kind other than None.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Globalization;
using System.IO;

namespace GrapeCity.Common.Resources
{
    internal static class LicenseResource
    {
        #region fields

        /// <summary>
        /// Culture passed to every lookup; while it is null, ResourceManager falls back to the
        /// current UI culture.
        /// </summary>
        private static CultureInfo _culture;
        /// <summary>
        /// Backing field for ResourceManager, created on first read.
        /// </summary>
        private static System.Resources.ResourceManager __resourceManager;

        /// <summary>
        /// These are resource key names, not the texts themselves. GetString returns null for a key
        /// missing from the resource set, and GetFormatString would then fail inside string.Format.
        /// </summary>
        private const string resource_DialogText = "DialogText";
        private const string resource_ButtonOKText = "OKButtonText";
        private const string resource_LinkHotKeyAbout = "AboutButtonText";

        #region Design Resource Key
        /// <summary>
        /// Keys used when the license check reports not valid; each state has its own header and
        /// body pair.
        /// </summary>
        private const string resource_Design_Header_NotExist = "DesignNotExistHeader";
        private const string resource_Design_Body_NotExist = "DesignNotExistBody";
        private const string resource_Design_Header_Invalid = "DesignInvalidHeader";
        private const string resource_Design_Body_Invalid = "DesignInvalidBody";
        private const string resource_Design_Header_TrailNotExpire = "DesignTrialNotExpiredHeader";
        /// <summary>
        /// Three alternative bodies for an unexpired trial; BuildBodyText picks one from the days
        /// left and a random draw.
        /// </summary>
        private const string resource_Design_Body_TrailNotExpire_FAQ = "DesignTrialNotExpiredBodyFAQ";
        private const string resource_Design_Body_TrailNotExpire_Activation = "DesignTrialNotExpiredBodyActivation";
        private const string resource_Design_Body_TrailNotExpire_Shop = "DesignTrialNotExpiredBodyShop";
        private const string resource_Design_Header_TrailExpire = "DesignTrialExpiredHeader";
        private const string resource_Design_Body_TrailExpire = "DesignTrialExpiredBody";
        private const string resource_Design_Header_ProductExpired = "DesignProductExpiredHeader";
        private const string resource_Design_Body_ProductExpired = "DesignProductExpiredBody";
        private const string resource_Design_Header_Activated = "DesignProductActivatedHeader";
        private const string resource_Design_Body_Activated = "DesignProductActivatedBody";
        #endregion

        /// <summary>
        /// Text of the link that starts the activation tool in the dialog.
        /// </summary>
        private const string resource_Design_LinkRunActivateTool = "DesignLinkRunActivateTool";

        #region Web Link
        /// <summary>
        /// Texts shown by GetLinkText for each LinkKind.
        /// </summary>
        private const string resource_FAQWebLink = "DesignLinkFAQ";
        private const string resource_OnlineActivationWebLink = "DesignLinkActivation";
        private const string resource_ReorderWebLink = "DesignLinkShop";
        private const string resource_HowToActivateWebLink = "DesignLinkHowToActivate";
        private const string resource_LicenseRenewalWebLink = "DesignLinkLicenseRenewal";
        #endregion

        #region Run Resource Key
        /// <summary>
        /// Keys used when the license check reports valid.
        /// </summary>
        private const string resource_Header_NotExist = "RunNotExistHeader";
        private const string resource_Body_NotExist = "RunNotExistBody";
        private const string resource_Header_Invalid = "RunInvalidHeader";
        private const string resource_Body_Invalid = "RunInvalidBody";
        private const string resource_Header_TrailNotExpire = "RunTrialNotExpiredHeader";
        private const string resource_Body_TrailNotExpire = "RunTrialNotExpiredBody";
        private const string resource_Header_TrailExpire = "RunTrialExpiredHeader";
        private const string resource_Body_TrailExpire = "RunTrialExpiredBody";
        private const string resource_Header_ProductExpired = "RunProductExpiredHeader";
        private const string resource_Body_ProductExpired = "RunProductExpiredBody";
        private const string resource_Header_Activated = "RunProductActivatedHeader";
        private const string resource_Body_Activated = "RunProductActivatedBody";
        #endregion

        #region Get Text Product Detail Resource Key
        /// <summary>
        /// Line formats for the detail block built by BuildDetailText.
        /// </summary>
        private const string resource_Body_ProductDetailHeader = "RunBodyDetailHeader";
        private const string resource_Body_ProductDetailAssembly = "RunBodyDetailAssembly";
        private const string resource_Body_ProductDetailAssemblyVersion = "RunBodyDetailAssemblyVersion";
        private const string resource_Body_ProductDetailBuildDate = "RunBodyDetailBuildDate";
        private const string resource_Body_ProductDetailBuildMachine = "RunBodyDetailBuildMachine";
        private const string resource_Body_ProductDetailProductKey = "RunBodyDetailProductKey";
        #endregion

        /// <summary>
        /// Format that wraps the code produced by GetErrorCodeMessage.
        /// </summary>
        private const string resource_LicenseErrorCodeMessage = "ErrorCodeMessage";

        private const string resource_Exception_NoLicense = "Exception_NoLicense";
        private const string resource_Exception_LicenseNotExist = "Exception_LicenseNotExist";
        private const string resource_Exception_LicenseInvalid = "Exception_LicenseInvalid";
        private const string resource_Exception_LicenseExpired = "Exception_LicenseExpired";
        #endregion

        #region properties
        /// <summary>
        /// The manager is created from this type on first read, so resources are found by the
        /// type's namespace-qualified name in its own assembly.
        /// </summary>
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(__resourceManager, null))
                {
                    __resourceManager = new System.Resources.ResourceManager(typeof(LicenseResource));
                }
                return __resourceManager;
            }
            set
            {
                // A new manager replaces the current one only when none exists yet or the base
                // names differ, ignoring case. Assigning a manager with the same base name keeps
                // the existing instance.
                if (object.ReferenceEquals(__resourceManager, null) || (string.Compare(__resourceManager.BaseName, value.BaseName, true) != 0))
                {
                    __resourceManager = value;
                }
            }
        }

        /// <summary>
        /// The field is static, so setting this changes the culture of every later lookup in the
        /// process.
        /// </summary>
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return _culture;
            }
            set
            {
                _culture = value;
            }
        }

        #region Image Resources

        /// <summary>
        /// Each image is returned as the MemoryStream stored in the resources, and callers wrap it
        /// in a Bitmap or Icon. A missing entry gives null, and the cast fails if the entry is not
        /// a MemoryStream.
        /// </summary>
        internal static System.IO.MemoryStream ErrorImage
        {
            get
            {
                return ((System.IO.MemoryStream)(ResourceManager.GetObject("error", _culture)));
            }
        }

        internal static System.IO.MemoryStream InfoImage
        {
            get
            {
                return ((System.IO.MemoryStream)(ResourceManager.GetObject("info", _culture)));
            }
        }

        internal static System.IO.MemoryStream WarningImage
        {
            get
            {
                return ((System.IO.MemoryStream)(ResourceManager.GetObject("warning", _culture)));
            }
        }

        internal static System.IO.MemoryStream LogoImage
        {
            get
            {
                return ((System.IO.MemoryStream)(ResourceManager.GetObject("C1_Logomark", _culture)));
            }
        }
        #endregion

        #endregion

        #region methods

        /// <summary>
        /// Plain lookup with the shared culture; the raw text comes back with no placeholders
        /// filled.
        /// </summary>
        private static string GetString(string resource)
        {
            return LicenseResource.ResourceManager.GetString(resource, _culture);
        }

        /// <summary>
        /// The text is looked up in the resource culture, but numbers and dates in args are
        /// formatted with the current culture.
        /// </summary>
        private static string GetFormatString(string resource, params object[] args)
        {
            string format = ResourceManager.GetString(resource, _culture);
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, format, args);
        }

        /// <summary>
        /// An active product or running trial maps to Info and an expired product or trial to
        /// Warning. NotExist, Invalid and any other value map to Error, and the dialog picks its
        /// icon and colors from the result.
        /// </summary>
        public static MessageSeverity MapStateToSeverity(LicenseState designType)
        {
            switch (designType)
            {
                case LicenseState.ProductActivated:
                case LicenseState.TrialNotExpired:
                    return MessageSeverity.Info;
                case LicenseState.ProductExpired:
                case LicenseState.TrialExpired:
                    return MessageSeverity.Warning;
                default:
                    return MessageSeverity.Error;
            }
        }

        #region get texts for header, footer, and dialog title

        public static string GetDialogTitle()
        {
            return GetString(resource_DialogText);
        }
        public static string GetOkButtonText()
        {
            return GetString(resource_ButtonOKText);
        }
        /// <summary>
        /// Passes '&amp;' as the only format argument, so the placeholder becomes a WinForms
        /// mnemonic marker. If the text were "{0}About", the button would read "&amp;About" and
        /// respond to Alt+A.
        /// </summary>
        public static string GetAboutButtonText()
        {
            return GetAboutButtonTextWithMnemonic('&');
        }
        public static string GetAboutButtonTextWithMnemonic(char accel)
        {
            return GetFormatString(resource_LinkHotKeyAbout, accel);
        }
        public static string GetBodyDetailHeader()
        {
            return GetString(resource_Body_ProductDetailHeader);
        }
        #endregion

        #region get text headers
        public static string GetHeaderText(BrandingComponent component, bool valid, LicenseState designType, int days)
        {
            return BuildHeaderText(component, valid, designType, days, Environment.NewLine);
        }

        /// <summary>
        /// The valid flag picks one of two key sets, then the state picks the key. In the not-valid
        /// set, arguments are the product name, then the newline, then the days for an unexpired
        /// trial. In the valid set, the trial headers take the newline first and the days second.
        /// Expired and activated headers take only the name. Edited resource texts must keep their
        /// placeholders in this order.
        /// </summary>
        public static string BuildHeaderText(BrandingComponent component, bool valid, LicenseState designType, int days, string newline)
        {
            if (valid == false)
            {
                switch (designType)
                {
                    case LicenseState.NotExist:
                        return GetFormatString(resource_Design_Header_NotExist, component.ProductName, newline);
                    // Any state not listed, including Invalid, lands here; C# allows the default
                    // label to sit between cases.
                    default:
                        return GetFormatString(resource_Design_Header_Invalid, component.ProductName, newline);
                    case LicenseState.TrialExpired:
                        return GetFormatString(resource_Design_Header_TrailExpire, component.ProductName, newline);
                    case LicenseState.TrialNotExpired:
                        return GetFormatString(resource_Design_Header_TrailNotExpire, component.ProductName, newline, days);
                    case LicenseState.ProductExpired:
                        return GetFormatString(resource_Design_Header_ProductExpired, component.ProductName);
                    case LicenseState.ProductActivated:
                        return GetFormatString(resource_Design_Header_Activated, component.ProductName);
                }
            }
            else
            {
                switch (designType)
                {
                    case LicenseState.NotExist:
                        return GetFormatString(resource_Header_NotExist, component.ProductName, newline);
                    default:
                        return GetFormatString(resource_Header_Invalid, component.ProductName, newline);
                    case LicenseState.TrialExpired:
                        return GetFormatString(resource_Header_TrailExpire, newline);
                    case LicenseState.TrialNotExpired:
                        return GetFormatString(resource_Header_TrailNotExpire, newline, days);
                    case LicenseState.ProductExpired:
                        return GetFormatString(resource_Header_ProductExpired, component.ProductName);
                    case LicenseState.ProductActivated:
                        return GetFormatString(resource_Header_Activated, component.ProductName);
                }
            }
        }
        #endregion

        #region get text bodies

        public static string GetBodyText(BrandingComponent component, bool valid, LicenseState designType, int days, out LinkKind resourceType)
        {
            return BuildBodyText(component, valid, designType, days, Environment.NewLine, out resourceType);
        }

        /// <summary>
        /// Returns the body text and sets resourceType to the link the dialog should offer with it.
        /// Only the not-valid branch sets a link, and even there an activated product leaves None;
        /// the valid branch always leaves None.
        /// </summary>
        public static string BuildBodyText(BrandingComponent component, bool valid, LicenseState designType, int days, string newline, out LinkKind resourceType)
        {
            // Default for every path that sets no link.
            resourceType = LinkKind.None;

            if (valid == false)
            {
                switch (designType)
                {
                    case LicenseState.NotExist:
                        resourceType = LinkKind.HowToActivate;
                        return GetString(resource_Design_Body_NotExist);
                    default:
                        resourceType = LinkKind.HowToActivate;
                        return GetString(resource_Design_Body_Invalid);
                    case LicenseState.TrialExpired:
                        resourceType = LinkKind.Shop;
                        // The same newline fills three placeholders, letting the expired-trial
                        // text break at three places.
                        return GetFormatString(resource_Design_Body_TrailExpire, newline, newline, newline);
                    case LicenseState.TrialNotExpired:
                        // Three days or fewer, including zero or negative, always point to the
                        // shop. For example, days = 3 gives Shop, while days = 4 goes on to the
                        // random choice.
                        if (days <= 3)
                        {
                            resourceType = LinkKind.Shop;
                            return GetString(resource_Design_Body_TrailNotExpire_Shop);
                        }
                        // The generator is seeded with the current second (0 to 59), and Next(0,
                        // 2) returns 0 or 1, so the FAQ and activation bodies vary between calls.
                        // Two calls within the same second get the same seed and therefore the
                        // same body. The default arm only makes the switch complete.
                        switch (new Random(System.DateTime.Now.Second).Next(0, 2))
                        {
                            case 0:
                                resourceType = LinkKind.Faq;
                                return GetString(resource_Design_Body_TrailNotExpire_FAQ);
                            case 1:
                            default:
                                resourceType = LinkKind.Activation;
                                return GetString(resource_Design_Body_TrailNotExpire_Activation);
                        }
                    case LicenseState.ProductExpired:
                        resourceType = LinkKind.Renewal;
                        return GetString(resource_Design_Body_ProductExpired);
                    case LicenseState.ProductActivated:
                        return GetFormatString(resource_Design_Body_Activated, component.ProductName);
                }
            }
            else
            {
                // Valid branch: the bodies receive the product name, except the expired-product
                // body, which is returned as it is.
                switch (designType)
                {
                    case LicenseState.NotExist:
                        return GetFormatString(resource_Body_NotExist, component.ProductName);
                    default:
                        return GetFormatString(resource_Body_Invalid, component.ProductName);
                    case LicenseState.TrialExpired:
                        return GetFormatString(resource_Body_TrailExpire, component.ProductName);
                    case LicenseState.TrialNotExpired:
                        return GetFormatString(resource_Body_TrailNotExpire, component.ProductName);
                    case LicenseState.ProductExpired:
                        return GetString(resource_Body_ProductExpired);
                    case LicenseState.ProductActivated:
                        return GetFormatString(resource_Body_Activated, component.ProductName);
                }
            }
        }

        #endregion

        #region get text web link
        public static string GetActivateToolLinkText()
        {
            return GetString(resource_Design_LinkRunActivateTool);
        }

        /// <summary>
        /// Maps each link kind to its text. None or any unknown value throws, so callers must check
        /// for None first, as the dialog does.
        /// </summary>
        public static string GetLinkText(LinkKind designType)
        {
            switch (designType)
            {
                case LinkKind.Faq:
                    return GetString(resource_FAQWebLink);
                case LinkKind.Activation:
                    return GetString(resource_OnlineActivationWebLink);
                case LinkKind.Shop:
                    return GetString(resource_ReorderWebLink);
                case LinkKind.HowToActivate:
                    return GetString(resource_HowToActivateWebLink);
                case LinkKind.Renewal:
                    return GetString(resource_LicenseRenewalWebLink);
                default:
                    throw new InvalidOperationException();
            }
        }
        #endregion

        #region get text product detail
        public static string GetDetailText(BrandingComponent component, bool valid, LicenseState designType, DateTime? biuldDate, string userName, string productKey)
        {
            return BuildDetailText(component, valid, designType, biuldDate, userName, productKey, Environment.NewLine);
        }

        /// <summary>
        /// The assembly name and version lines always appear. Build machine, build date and key are
        /// added only when the state is neither NotExist nor Invalid, and the key only for a trial
        /// or an activated product; a null or empty value skips its line.
        /// </summary>
        public static string BuildDetailText(BrandingComponent component, bool valid, LicenseState designType, DateTime? biuldDate, string userName, string productKey, string newline)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The name comes from the concrete component type's assembly, so a derived component
            // reports its own assembly.
            sb.Append(GetFormatString(resource_Body_ProductDetailAssembly, GetAssemblyName(component.GetType().Assembly)));
            sb.Append(newline);
            sb.Append(GetFormatString(resource_Body_ProductDetailAssemblyVersion, component.ProductVersion));
            sb.Append(newline);
            
            if (designType != LicenseState.NotExist && designType != LicenseState.Invalid)
            {
                // The userName argument fills the build machine line.
                if (!string.IsNullOrEmpty(userName))
                {
                    sb.Append(GetFormatString(resource_Body_ProductDetailBuildMachine, userName));
                    sb.Append(newline);
                }

                // MinValue counts as no date. The date is written as year-month-day with the
                // invariant culture, so it reads the same in every locale.
                if (biuldDate.HasValue && (biuldDate != DateTime.MinValue))
                {
                    sb.Append(GetFormatString(resource_Body_ProductDetailBuildDate, biuldDate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)));
                    sb.Append(newline);
                }

                if (designType == LicenseState.TrialNotExpired || designType == LicenseState.TrialExpired || designType == LicenseState.ProductActivated)
                {
                    if (!string.IsNullOrEmpty(productKey))
                    {
                        // No newline follows, because nothing is appended after the key.
                        sb.Append(GetFormatString(resource_Body_ProductDetailProductKey, FormatProductKey(productKey)));
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Prefers the AssemblyFileVersion attribute and falls back to the assembly version.
        /// Returns an empty string for a null assembly or when reading the name raises a
        /// SecurityException.
        /// </summary>
        internal static string GetFileVersion(System.Reflection.Assembly assembly)
        {
            if (assembly != null)
            {
                var attr = assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true);
                if (attr.Length != 0)
                {
                    var fileVersionAttribute = attr[0] as AssemblyFileVersionAttribute;
                    if (fileVersionAttribute != null)
                    {
                        return fileVersionAttribute.Version;
                    };
                }

                try
                {
                    return assembly.GetName().Version.ToString();
                }
                catch (System.Security.SecurityException)
                {
                    // return below...
                }
            }
            return string.Empty;
        }

        internal static string GetAssemblyName(System.Reflection.Assembly assembly)
        {
            // The full name starts with the simple name, followed by comma-separated parts;
            // "MyLib, Version=..., Culture=neutral" gives "MyLib".
            return assembly.FullName.Split(',')[0];
        }

        /// <summary>
        /// Splits the key into groups of four characters joined by hyphens, with a shorter last
        /// group. For example, "ABCDEFGHIJ" gives "ABCD-EFGH-IJ", and null or empty input gives an
        /// empty string.
        /// </summary>
        internal static string FormatProductKey(string productKey)
        {
            if (string.IsNullOrEmpty(productKey))
            {
                return string.Empty;
            }

            System.Collections.Generic.List<string> parts = new List<string>();
            for (int i = 0; i < productKey.Length; i += 4)
            {
                parts.Add(productKey.Substring(i, Math.Min(4, productKey.Length - i)));
            }
            return string.Join("-", parts);
        }
        #endregion

        #region get error code message

        public static string GetErrorCodeMessage(int errorId)
        {
            // Builds a code with a fixed leading 01 and the id padded to at least three digits,
            // then inserts it into the error message format. For example, errorId 7 gives "01-007"
            // and 1234 gives "01-1234".
            return GetFormatString(resource_LicenseErrorCodeMessage, string.Format(CultureInfo.InvariantCulture, "{0:D2}-{1:D3}", 1, errorId));
        }

        #endregion

        #endregion
    }
}
