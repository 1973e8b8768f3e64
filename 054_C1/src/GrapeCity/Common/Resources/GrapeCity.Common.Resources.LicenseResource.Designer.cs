namespace GrapeCity.Common.Resources {
    using System;
    using System.Text;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal static partial class LicenseResource {
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        private static global::System.Resources.ResourceManager resourceMan;
    
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceStore {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(typeof(GrapeCity.Common.Resources.LicenseResource));
                    resourceMan = temp;
                }
                return resourceMan;
            }
            set {
                if (resourceMan == null || string.Compare(resourceMan.BaseName, value.BaseName, true) != 0)
                {
                    resourceMan = value;
                }
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentCulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

		internal static global::System.IO.MemoryStream ErrorIcon {
			get {
				object obj = ResourceStore.GetObject("error", resourceCulture);
				return ((global::System.IO.MemoryStream)(obj));
			}
		}
		
        internal static global::System.IO.MemoryStream InfoIcon {
            get {
                object obj = ResourceStore.GetObject("info", resourceCulture);
                return ((global::System.IO.MemoryStream)(obj));
            }
        }
		
		internal static global::System.IO.MemoryStream WarningIcon {
			get {
				object obj = ResourceStore.GetObject("warning", resourceCulture);
				return ((global::System.IO.MemoryStream)(obj));
			}
		}
		
		internal static global::System.IO.MemoryStream Logomark {
			get {
				object obj = ResourceStore.GetObject("C1_Logomark", resourceCulture);
				return ((global::System.IO.MemoryStream)(obj));
			}
		}
        
        /// <summary>
        ///   Returns the formatted resource string .
        /// </summary>
        private static string GetString(string name) {
            return ResourceStore.GetString(name, resourceCulture);
        }
        
        /// <summary>
        ///   Returns the formatted resource string .
        /// </summary>
        private static string GetString(string name, params object[] args) {
            string resourceFormat = ResourceStore.GetString(name, resourceCulture);
            return string.Format(global::System.Globalization.CultureInfo.CurrentCulture, resourceFormat, args);
        }

        public static LicenseAccess GetLicenseAccess(LicenseState errorLevel) {
            switch (errorLevel) {
                case LicenseState.ProductActivated:
                case LicenseState.TrialNotExpired:
                    return LicenseAccess.Granted;
                case LicenseState.ProductExpired:
                case LicenseState.TrialExpired:
                    return LicenseAccess.Expired;
                default:
                    return LicenseAccess.Denied;
            }
        }

        /// <summary>
        /// Gets the value of "DialogText" resource.
        /// </summary>
        public static string GetDialogText() {
            return GetString(LicenseResource.DialogText);
        }

        /// <summary>
        /// Gets the value of "OKButtonText" resource.
        /// </summary>
        public static string GetOKButtonText() {
            return GetString(LicenseResource.OKButtonText);
        }

        /// <summary>
        /// Gets the value of "AboutButtonText" resource.
        /// </summary>
        public static string GetAboutButtonText() {
            return GetAboutButtonTextWithAccelerator('&');
        }

        /// <summary>
        /// Gets the value of "AboutButtonText" resource.
        /// </summary>
        public static string GetAboutButtonTextWithAccelerator(char accessKeyPrefix) {
            return GetString(LicenseResource.AboutButtonText, accessKeyPrefix);
        }

        /// <summary>
        /// Gets the value of "RunBodyDetailHeader" resource.
        /// </summary>
        public static string GetRunBodyDetailHeader() {
            return GetString(LicenseResource.RunBodyDetailHeader);
        }

        /// <summary>
        /// Gets the value of "DesignNotExistHeader" or
        /// "DesignInvalidHeader" or "DesignTrialNotExpiredHeader" or
        /// "DesignTrialExpiredHeader" or
        /// "DesignProductExpiredHeader" or "DesignProductActivatedHeader" resource.
        /// </summary>
        public static string GetHeaderMessage(LicensedComponent productInfo, bool designerSupported, LicenseState errorLevel, int trialDays) {
            return GetHeaderMessage(productInfo, designerSupported, errorLevel, trialDays, Environment.NewLine);
        }

        /// <summary>
        /// Gets the value of "DesignNotExistHeader" or
        /// "DesignInvalidHeader" or "DesignTrialNotExpiredHeader" or
        /// "DesignTrialExpiredHeader" or
        /// "DesignProductExpiredHeader" or "DesignProductActivatedHeader" resource.
        /// </summary>
        public static string GetHeaderMessage(LicensedComponent productInfo, bool designerSupported, LicenseState errorLevel, int trialDays, string separator) {
            if (!designerSupported) {
                switch (errorLevel) {
                    case LicenseState.NotExist:
                        return GetString(LicenseResource.DesignNotExistHeader, productInfo.Name, separator);
                    case LicenseState.Invalid:
                    default:
                        return GetString(LicenseResource.DesignInvalidHeader, productInfo.Name, separator);
                    case LicenseState.TrialExpired:
                        return GetString(LicenseResource.DesignTrialExpiredHeader, productInfo.Name, separator);
                    case LicenseState.TrialNotExpired:
                        return GetString(LicenseResource.DesignTrialNotExpiredHeader, productInfo.Name, separator, trialDays);
                    case LicenseState.ProductExpired:
                        return GetString(LicenseResource.DesignProductExpiredHeader, productInfo.Name);
                    case LicenseState.ProductActivated:
                        return GetString(LicenseResource.DesignProductActivatedHeader, productInfo.Name);
                }
            }
            switch (errorLevel) {
                case LicenseState.NotExist:
                    return GetString(LicenseResource.RunNotExistHeader, productInfo.Name, separator);
                case LicenseState.Invalid:
                default:
                    return GetString(LicenseResource.RunInvalidHeader, productInfo.Name, separator);
                case LicenseState.TrialExpired:
                    return GetString(LicenseResource.RunTrialExpiredHeader, separator);
                case LicenseState.TrialNotExpired:
                    return GetString(LicenseResource.RunTrialNotExpiredHeader, separator, trialDays);
                case LicenseState.ProductExpired:
                    return GetString(LicenseResource.RunProductExpiredHeader, productInfo.Name);
                case LicenseState.ProductActivated:
                    return GetString(LicenseResource.RunProductActivatedHeader, productInfo.Name);
            }
        }

        /// <summary>
        /// Gets the value of "DesignNotExistBody" or
        /// "DesignInvalidBody" or "DesignTrialNotExpiredBody" or
        /// "DesignTrialExpiredBody" or
        /// "DesignProductExpiredBody" or "DesignProductActivatedBody" resource.
        /// </summary>
        public static string GetBodyMessage(LicensedComponent productInfo, bool designerSupported, LicenseState errorLevel, int trialDays, out HelpLinkKind readmeItemType) {
            return GetBodyMessage(productInfo, designerSupported, errorLevel, trialDays, Environment.NewLine, out readmeItemType);
        }

        /// <summary>
        /// Gets the value of "DesignNotExistBody" or
        /// "DesignInvalidBody" or "DesignTrialNotExpiredBody" or
        /// "DesignTrialExpiredBody" or
        /// "DesignProductExpiredBody" or "DesignProductActivatedBody" resource.
        /// </summary>
        public static string GetBodyMessage(LicensedComponent productInfo, bool designerSupported, LicenseState errorLevel, int trialDays, string separator, out HelpLinkKind readmeItemType) {
            readmeItemType = HelpLinkKind.None;

            if (!designerSupported) {
                switch (errorLevel) {
                    case LicenseState.NotExist:
                        readmeItemType = HelpLinkKind.HowToActivate;
                        return GetString(LicenseResource.DesignNotExistBody);
                    case LicenseState.Invalid:
                    default:
                        readmeItemType = HelpLinkKind.HowToActivate;
                        return GetString(LicenseResource.DesignInvalidBody);
                    case LicenseState.TrialExpired:
                        readmeItemType = HelpLinkKind.Shop;
                        return GetString(LicenseResource.DesignTrialExpiredBody, separator, separator, separator);
                    case LicenseState.TrialNotExpired:
                        if (trialDays > 3) {
                            DateTime currentTime = DateTime.Now;
                            switch (new Random(currentTime.Second).Next(0, 2)) {
                                case 0:
                                    // faq
                                    readmeItemType = HelpLinkKind.Faq;
                                    return GetString(LicenseResource.DesignTrialNotExpiredBodyFAQ);
                                case 1:
                                default:
                                    // activation
                                    readmeItemType = HelpLinkKind.Activation;
                                    return GetString(LicenseResource.DesignTrialNotExpiredBodyActivation);
                            }
                        }
                        // shop only
                        readmeItemType = HelpLinkKind.Shop;
                        return GetString(LicenseResource.DesignTrialNotExpiredBodyShop);
                    case LicenseState.ProductExpired:
                        readmeItemType = HelpLinkKind.LicenseRenewal;
                        return GetString(LicenseResource.DesignProductExpiredBody);
                    case LicenseState.ProductActivated:
                        return GetString(LicenseResource.DesignProductActivatedBody, productInfo.Name);
                }
            }
            switch (errorLevel) {
                case LicenseState.NotExist:
                    return GetString(LicenseResource.RunNotExistBody, productInfo.Name);
                case LicenseState.Invalid:
                default:
                    return GetString(LicenseResource.RunInvalidBody, productInfo.Name);
                case LicenseState.TrialExpired:
                    return GetString(LicenseResource.RunTrialExpiredBody, productInfo.Name);
                case LicenseState.TrialNotExpired:
                    return GetString(LicenseResource.RunTrialNotExpiredBody, productInfo.Name);
                case LicenseState.ProductExpired:
                    return GetString(LicenseResource.RunProductExpiredBody);
                case LicenseState.ProductActivated:
                    return GetString(LicenseResource.RunProductActivatedBody, productInfo.Name);
            }
        }

        /// <summary>
        /// Gets the value of "DesignLinkRunActivateTool" resource.
        /// </summary>
        public static string GetRunActivateToolLink() {
            return GetString(LicenseResource.DesignLinkRunActivateTool);
        }

        /// <summary>
        /// Gets the value of "DesignLinkFAQ" or
        /// "DesignLinkActivation" or "DesignLinkShop"
        /// or "DesignLinkHowToActivate" or "DesignLinkLicenseRenewal" resource.
        /// </summary>
        public static string GetHelpLink(HelpLinkKind readmeItemType) {
            switch (readmeItemType) {
                case HelpLinkKind.Faq:
                    return GetString(LicenseResource.DesignLinkFAQ);
                case HelpLinkKind.Activation:
                    return GetString(LicenseResource.DesignLinkActivation);
                case HelpLinkKind.Shop:
                    return GetString(LicenseResource.DesignLinkShop);
                case HelpLinkKind.HowToActivate:
                    return GetString(LicenseResource.DesignLinkHowToActivate);
                case HelpLinkKind.LicenseRenewal:
                    return GetString(LicenseResource.DesignLinkLicenseRenewal);
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Gets the value of "RunBodyDetailAssembly"
        /// and "RunBodyDetailAssemblyVersion", "RunBodyDetailBuildMachine",
        /// "RunBodyDetailBuildDate" or "RunBodyDetailProductKey" resource.
        /// </summary>
        public static string GetDetailMessage(LicensedComponent productInfo, bool designerSupported, LicenseState errorLevel, DateTime? buildDate, string buildMachineName, string productKey) {
            return GetDetailMessage(productInfo, designerSupported, errorLevel, buildDate, buildMachineName, productKey, Environment.NewLine);
        }

        /// <summary>
        /// Gets the value of "RunBodyDetailAssembly"
        /// and "RunBodyDetailAssemblyVersion", "RunBodyDetailBuildMachine",
        /// "RunBodyDetailBuildDate" or "RunBodyDetailProductKey" resource.
        /// </summary>
        public static string GetDetailMessage(LicensedComponent productInfo, bool designerSupported, LicenseState errorLevel, DateTime? buildDate, string buildMachineName, string productKey, string separator) {
            StringBuilder sb = new StringBuilder();
            sb.Append(GetString(LicenseResource.RunBodyDetailAssembly, GetAssemblyName(productInfo.GetType().Assembly)));
            sb.Append(separator);
            sb.Append(GetString(LicenseResource.RunBodyDetailAssemblyVersion, productInfo.Version));
            sb.Append(separator);

            if (!(errorLevel == LicenseState.NotExist || errorLevel == LicenseState.Invalid)) {
                if (!string.IsNullOrEmpty(buildMachineName)) {
                    sb.Append(GetString(LicenseResource.RunBodyDetailBuildMachine, buildMachineName));
                    sb.Append(separator);
                }
                if (buildDate.HasValue && buildDate != DateTime.MinValue) {
                    sb.Append(GetString(LicenseResource.RunBodyDetailBuildDate, buildDate.Value.ToString("yyyy-MM-dd", global::System.Globalization.CultureInfo.InvariantCulture)));
                    sb.Append(separator);
                }

                if (errorLevel == LicenseState.TrialNotExpired || errorLevel == LicenseState.TrialExpired || errorLevel == LicenseState.ProductActivated) {
                    if (!string.IsNullOrEmpty(productKey)) {
                        sb.Append(GetString(LicenseResource.RunBodyDetailProductKey, FormatProductKey(productKey)));
                    }
                }
            }

            return sb.ToString();
        }

        internal static string GetAssemblyVersion(global::System.Reflection.Assembly assembly) {
            if (assembly != null) {
                var attrs = assembly.GetCustomAttributes(typeof(global::System.Reflection.AssemblyFileVersionAttribute), true);
                if (attrs.Length > 0) {
                    var attr = attrs[0] as global::System.Reflection.AssemblyFileVersionAttribute;
                    if (attr != null) {
                        return attr.Version;
                    }
                }
                try {
                    return assembly.GetName().Version.ToString();
                } catch (System.Security.SecurityException) { }
            }
            return string.Empty;
        }

        internal static string GetAssemblyName(global::System.Reflection.Assembly assembly) {
            return assembly.FullName.Split(',')[0];
        }

        internal static string FormatProductKey(string productKey) {
            if (string.IsNullOrEmpty(productKey)) {
                return string.Empty;
            }
            var data = new global::System.Collections.Generic.List<string>();

            for (int i = 0; i < productKey.Length; i += 4) {
                data.Add(productKey.Substring(i, global::System.Math.Min(4, productKey.Length - i)));
            }
            
            return string.Join("-", data);
        }

        /// <summary>
        /// Gets the value of "ErrorCodeMessage" resource.
        /// </summary>
        public static string GetErrorCodeMessage(int exceptionId) {
            return GetString(LicenseResource.ErrorCodeMessage, string.Format(global::System.Globalization.CultureInfo.InvariantCulture, "{0:D2}-{1:D3}", 1, exceptionId));
        }
    }
}
