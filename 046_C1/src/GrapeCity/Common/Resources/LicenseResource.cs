/*
 * Supplies the localized texts, icons and formatted details of a licence dialog, reading all of
 * them through one lazily built ResourceManager and the optional Culture. Callers pass a
 * LicenseUser, a validity flag, a LicenseType and a grace period. GetHeaderTextWithSeparator and
 * GetBodyTextWithSeparator map these to resource keys and format arguments, and the body method
 * also returns a LinkKind that GetWebLinkText later turns into link text. BuildDetailText writes
 * assembly name, version, build machine, build date and a hyphen-grouped product key, one per
 * line. The overloads without a separator pass Environment.NewLine.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace GrapeCity.Common.Resources
{
	#region LicenseResource
	
	/// <summary>
	/// Static, so the manager and culture below are shared by every caller.
	/// </summary>
	static class LicenseResource
	{	
		#region Fields
		
		/// <summary>
		/// Null until the ResourceManager getter first reads it or the setter supplies one.
		/// </summary>
		private static global::System.Resources.ResourceManager resourceManager;
		
		/// <summary>
		/// Null by default, in which case ResourceManager looks strings up in the current UI
		/// culture.
		/// </summary>
		private static global::System.Globalization.CultureInfo culture;
		
		/// <summary>
		/// Keys into the embedded resource set. A missing key makes the plain lookup return null,
		/// and makes the formatting lookup throw ArgumentNullException from string.Format.
		/// </summary>
		private const string DialogTextKey = "DialogText";
		private const string OkButtonTextKey = "OKButtonText";
		private const string AboutButtonTextKey = "AboutButtonText";
		private const string DesignNotExistHeaderKey = "DesignNotExistHeader";
		private const string DesignNotExistBodyKey = "DesignNotExistBody";
		private const string DesignInvalidHeaderKey = "DesignInvalidHeader";
		private const string DesignInvalidBodyKey = "DesignInvalidBody";
		private const string DesignTrialNotExpiredHeaderKey = "DesignTrialNotExpiredHeader";
		private const string DesignTrialNotExpiredBodyFaqKey = "DesignTrialNotExpiredBodyFAQ";
		private const string DesignTrialNotExpiredBodyActivationKey = "DesignTrialNotExpiredBodyActivation";
		private const string DesignTrialNotExpiredBodyShopKey = "DesignTrialNotExpiredBodyShop";
		private const string DesignTrialExpiredHeaderKey = "DesignTrialExpiredHeader";
		private const string DesignTrialExpiredBodyKey = "DesignTrialExpiredBody";
		private const string DesignProductExpiredHeaderKey = "DesignProductExpiredHeader";
		private const string DesignProductExpiredBodyKey = "DesignProductExpiredBody";
		private const string DesignProductActivatedHeaderKey = "DesignProductActivatedHeader";
		private const string DesignProductActivatedBodyKey = "DesignProductActivatedBody";
		private const string DesignLinkRunActivateToolKey = "DesignLinkRunActivateTool";
		private const string DesignLinkFaqKey = "DesignLinkFAQ";
		private const string DesignLinkActivationKey = "DesignLinkActivation";
		private const string DesignLinkShopKey = "DesignLinkShop";
		private const string DesignLinkHowToActivateKey = "DesignLinkHowToActivate";
		private const string DesignLinkLicenseRenewalKey = "DesignLinkLicenseRenewal";
		/// <summary>
		/// The Run* keys serve the branches taken when isValidLicense is true; the Design* keys
		/// above serve the false branches and the link texts.
		/// </summary>
		private const string RunNotExistHeaderKey = "RunNotExistHeader";
		private const string RunNotExistBodyKey = "RunNotExistBody";
		private const string RunInvalidHeaderKey = "RunInvalidHeader";
		private const string RunInvalidBodyKey = "RunInvalidBody";
		private const string RunTrialNotExpiredHeaderKey = "RunTrialNotExpiredHeader";
		private const string RunTrialNotExpiredBodyKey = "RunTrialNotExpiredBody";
		private const string RunTrialExpiredHeaderKey = "RunTrialExpiredHeader";
		private const string RunTrialExpiredBodyKey = "RunTrialExpiredBody";
		private const string RunProductExpiredHeaderKey = "RunProductExpiredHeader";
		private const string RunProductExpiredBodyKey = "RunProductExpiredBody";
		private const string RunProductActivatedHeaderKey = "RunProductActivatedHeader";
		private const string RunProductActivatedBodyKey = "RunProductActivatedBody";
		/// <summary>
		/// Labels of the lines that BuildDetailText writes.
		/// </summary>
		private const string RunBodyDetailHeaderKey = "RunBodyDetailHeader";
		private const string RunBodyDetailAssemblyKey = "RunBodyDetailAssembly";
		private const string RunBodyDetailAssemblyVersionKey = "RunBodyDetailAssemblyVersion";
		private const string RunBodyDetailBuildDateKey = "RunBodyDetailBuildDate";
		private const string RunBodyDetailBuildMachineKey = "RunBodyDetailBuildMachine";
		private const string RunBodyDetailProductKeyKey = "RunBodyDetailProductKey";
		private const string ErrorCodeMessageKey = "ErrorCodeMessage";
		
		#endregion
		
		#region Constructors
		
		#endregion
		
		#region Properties
		
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if ((resourceManager == null))
				{
					// The base name and this class's assembly locate the embedded resources;
					// nothing is loaded until the first lookup.
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GrapeCity.Common.Resources.LicenseResource", typeof(LicenseResource).Assembly);
					resourceManager = temp;
				}
				return resourceManager;
			}
			set
			{
				// Replaces the manager only when none is set or the new base name differs,
				// ignoring case, so assigning one with the same base name keeps the old instance.
				// A null value throws once a manager exists.
				if (((resourceManager == null) 
							|| (string.Compare(resourceManager.BaseName, value.BaseName, true) != 0)))
				{
					resourceManager = value;
				}
			}
		}
		
		/// <summary>
		/// Set this before reading texts or icons to force a language.
		/// </summary>
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return culture;
			}
			set
			{
				culture = value;
			}
		}
		
		internal static global::System.IO.MemoryStream ErrorIcon
		{
			get
			{
				// Image resources are read as streams: a missing name yields null, and a resource
				// of another type throws InvalidCastException.
				object obj = ResourceManager.GetObject("error", culture);
				return ((global::System.IO.MemoryStream)(obj));
			}
		}
		
		internal static global::System.IO.MemoryStream InfoIcon
		{
			get
			{
				object obj = ResourceManager.GetObject("info", culture);
				return ((global::System.IO.MemoryStream)(obj));
			}
		}
		
		internal static global::System.IO.MemoryStream WarningIcon
		{
			get
			{
				object obj = ResourceManager.GetObject("warning", culture);
				return ((global::System.IO.MemoryStream)(obj));
			}
		}
		
		internal static global::System.IO.MemoryStream LogoIcon
		{
			get
			{
				// The dialog turns this stream into its form icon, so the resource must hold icon
				// data.
				object obj = ResourceManager.GetObject("C1_Logomark", culture);
				return ((global::System.IO.MemoryStream)(obj));
			}
		}
		
		#endregion
		
		#region Methods
		
		private static string GetString(string name)
		{
			return ResourceManager.GetString(name, Culture);
		}
		
		/// <summary>
		/// The format text comes from Culture, while numbers inside it are formatted with the
		/// thread's current culture.
		/// </summary>
		private static string GetString(string name, params object[] args)
		{
			string str = ResourceManager.GetString(name, Culture);
			return string.Format(CultureInfo.CurrentCulture, str, args);
		}
		
		/// <summary>
		/// Maps kinds c and e to IconKind.a, kinds d and f to IconKind.b, and any other kind, a and
		/// b included, to IconKind.c.
		/// </summary>
		public static IconKind ToIconKind(LicenseType lk)
		{
			switch(lk)
			{
				default:
					return IconKind.c;
				case LicenseType.c:
				case LicenseType.e:
					return IconKind.a;
				case LicenseType.d:
				case LicenseType.f:
					return IconKind.b;
			}
		}
		
		public static string GetDialogText()
		{
			return GetString(LicenseResource.DialogTextKey);
		}
		
		public static string GetOkButtonText()
		{
			return GetString(LicenseResource.OkButtonTextKey);
		}
		
		public static string GetAboutButtonText()
		{
			// '&' is the Windows Forms access-key marker and is passed as the format argument.
			return LicenseResource.GetAboutButtonTextWithMnemonic('&');
		}
		
		public static string GetAboutButtonTextWithMnemonic(char mnemonic)
		{
			return GetString(LicenseResource.AboutButtonTextKey, mnemonic);
		}
		
		public static string GetRunDetailHeader()
		{
			return GetString(LicenseResource.RunBodyDetailHeaderKey);
		}
		
		public static string GetHeaderText(LicenseUser info, bool isValidLicense, LicenseType lk, int gracePeriod)
		{
			return LicenseResource.GetHeaderTextWithSeparator(info, isValidLicense, lk, gracePeriod, Environment.NewLine);
		}
		
		/// <summary>
		/// isValidLicense false picks a Design*Header key and true picks a Run*Header key, chosen
		/// by lk; unlisted kinds such as b fall to the invalid text. Argument lists differ per key:
		/// kind e adds gracePeriod, and kinds d and c pass only info.k. Each resource string may
		/// therefore use only the placeholder indices its call supplies, or string.Format throws
		/// FormatException.
		/// </summary>
		public static string GetHeaderTextWithSeparator(LicenseUser info, bool isValidLicense, LicenseType lk, int gracePeriod, string lineBreak)
		{
			if(!isValidLicense)
			{
				switch(lk)
				{
					default:
						return GetString(LicenseResource.DesignInvalidHeaderKey, new object[] {info.k, lineBreak});
					case LicenseType.a:
						return GetString(LicenseResource.DesignNotExistHeaderKey, new object[] {info.k, lineBreak});
					case LicenseType.e:
						return GetString(LicenseResource.DesignTrialNotExpiredHeaderKey, new object[] {info.k, lineBreak, gracePeriod});
					case LicenseType.f:
						return GetString(LicenseResource.DesignTrialExpiredHeaderKey, new object[] {info.k, lineBreak});
					case LicenseType.d:
						return GetString(LicenseResource.DesignProductExpiredHeaderKey, new object[] {info.k});
					case LicenseType.c:
						return GetString(LicenseResource.DesignProductActivatedHeaderKey, new object[] {info.k});
				}
			}
			
			switch(lk)
			{
				default:
					return GetString(LicenseResource.RunInvalidHeaderKey, new object[] {info.k, lineBreak});
				case LicenseType.a:
					return GetString(LicenseResource.RunNotExistHeaderKey, new object[] {info.k, lineBreak});
				case LicenseType.e:
					// Here lineBreak is argument 0 and gracePeriod is argument 1, unlike the
					// Design branch where info.k comes first.
					return GetString(LicenseResource.RunTrialNotExpiredHeaderKey, new object[] {lineBreak, gracePeriod});
				case LicenseType.f:
					return GetString(LicenseResource.RunTrialExpiredHeaderKey, new object[] {lineBreak});
				case LicenseType.d:
					return GetString(LicenseResource.RunProductExpiredHeaderKey, new object[] {info.k});
				case LicenseType.c:
					return GetString(LicenseResource.RunProductActivatedHeaderKey, new object[] {info.k});
			}
		}
		
		public static string GetBodyText(LicenseUser info, bool isValidLicense, LicenseType lk, int gracePeriod, out LinkKind linkState)
		{
			return GetBodyTextWithSeparator(info, isValidLicense, lk, gracePeriod, Environment.NewLine, out linkState);
		}
		
		public static string GetBodyTextWithSeparator(LicenseUser info, bool isValidLicense, LicenseType lk, int gracePeriod, string lineBreak, out LinkKind linkState)
		{
			// LinkKind.a is the default and tells the dialog to show no web link; all Run branches
			// and the Design c branch keep it.
			linkState = LinkKind.a;
			
			if(!isValidLicense)
			{
				switch(lk)
				{
					default:
						linkState = LinkKind.e;
						return GetString(LicenseResource.DesignInvalidBodyKey);
					case LicenseType.a:
						linkState = LinkKind.e;
						return GetString(LicenseResource.DesignNotExistBodyKey);
					case LicenseType.e:
						// A grace period of 3 or less, zero and negatives included, always shows
						// the shop text and link.
						if(gracePeriod <= 3)
						{
							linkState = LinkKind.d;
							return GetString(LicenseResource.DesignTrialNotExpiredBodyShopKey);
						}
						
						// Otherwise a Random seeded with the current second picks 0 (FAQ text,
						// LinkKind.b) or 1 (activation text, LinkKind.c). Calls within the same
						// second get the same seed and so the same choice.
						var current = DateTime.Now;
						switch(new Random(current.Second).Next(0, 2))
						{
							default:
								linkState = LinkKind.c;
								return GetString(LicenseResource.DesignTrialNotExpiredBodyActivationKey);
							case 0:
								linkState = LinkKind.b;
								return GetString(LicenseResource.DesignTrialNotExpiredBodyFaqKey);
						}
					case LicenseType.f:
						linkState = LinkKind.d;
						// The separator is passed three times, as arguments 0, 1 and 2.
						return GetString(LicenseResource.DesignTrialExpiredBodyKey, new object[] {lineBreak, lineBreak, lineBreak});
					case LicenseType.d:
						linkState = LinkKind.f;
						return GetString(LicenseResource.DesignProductExpiredBodyKey);
					case LicenseType.c:
						return GetString(LicenseResource.DesignProductActivatedBodyKey, new object[] {info.k});
				}
			}
			
			switch(lk)
			{
				default:
					return GetString(LicenseResource.RunInvalidBodyKey, new object[] {info.k});
				case LicenseType.a:
					return GetString(LicenseResource.RunNotExistBodyKey, new object[] {info.k});
				case LicenseType.e:
					return GetString(LicenseResource.RunTrialNotExpiredBodyKey, new object[] {info.k});
				case LicenseType.f:
					return GetString(LicenseResource.RunTrialExpiredBodyKey, new object[] {info.k});
				case LicenseType.d:
					return GetString(LicenseResource.RunProductExpiredBodyKey);
				case LicenseType.c:
					return GetString(LicenseResource.RunProductActivatedBodyKey, new object[] {info.k});
			}
		}
		
		public static string GetActivateLinkText()
		{
			return GetString(LicenseResource.DesignLinkRunActivateToolKey);
		}

		/// <summary>
		/// Turns the LinkKind from GetBodyTextWithSeparator into link text. LinkKind.a and any
		/// other unlisted value throw InvalidOperationException, so callers check for a first.
		/// </summary>
		public static string GetWebLinkText(LinkKind linkState)
		{
			switch(linkState)
			{
				default:
					throw new InvalidOperationException();
				case LinkKind.b:
					return GetString(LicenseResource.DesignLinkFaqKey);
				case LinkKind.c:
					return GetString(LicenseResource.DesignLinkActivationKey);
				case LinkKind.d:
					return GetString(LicenseResource.DesignLinkShopKey);
				case LinkKind.e:
					return GetString(LicenseResource.DesignLinkHowToActivateKey);
				case LinkKind.f:
					return GetString(LicenseResource.DesignLinkLicenseRenewalKey);
			}
		}
		
		public static string GetDetailText(LicenseUser info, bool isValidLicense, LicenseType lk, DateTime? baseDate, string buildMachine, string productKey)
		{
			return LicenseResource.BuildDetailText(info, isValidLicense, lk, baseDate, buildMachine, productKey, Environment.NewLine);
		}
		
		/// <summary>
		/// The assembly and version lines are always written. The machine, date and key lines
		/// appear only when lk is neither a nor b, and each only when its value is present. The key
		/// line also needs lk e, f or c, and it is the only line written without a trailing
		/// separator.
		/// </summary>
		public static string BuildDetailText(LicenseUser info, bool isValidLicense, LicenseType lk, DateTime? baseDate, string buildMachine, string productKey, string lineBreak)
		{
			var sb = new StringBuilder();
			// Uses the assembly of info's runtime type, so a derived LicenseUser reports its own
			// assembly.
			sb.Append(GetString(LicenseResource.RunBodyDetailAssemblyKey, new object[] {LicenseResource.GetAssemblyName(info.GetType().Assembly)}));
			sb.Append(lineBreak);
			sb.Append(GetString(LicenseResource.RunBodyDetailAssemblyVersionKey, new object[] {info.l}));
			sb.Append(lineBreak);
			if(lk != LicenseType.a && lk != LicenseType.b)
			{
				if(!string.IsNullOrEmpty(buildMachine))
				{
					sb.Append(GetString(LicenseResource.RunBodyDetailBuildMachineKey, new object[] {buildMachine}));
					sb.Append(lineBreak);
				}
				
				// A null date or DateTime.MinValue is skipped; any other date prints as yyyy-MM-dd
				// in the invariant culture, whatever Culture is.
				if(baseDate.HasValue && baseDate.GetValueOrDefault() != DateTime.MinValue)
				{
					sb.Append(GetString(LicenseResource.RunBodyDetailBuildDateKey, new object[] {baseDate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}));
					sb.Append(lineBreak);
				}
				
				if(lk == LicenseType.e || lk == LicenseType.f || lk == LicenseType.c)
				{
					if(!string.IsNullOrEmpty(productKey))
					{
						sb.Append(GetString(LicenseResource.RunBodyDetailProductKeyKey, new object[] {LicenseResource.FormatProductKey(productKey)}));
					}
				}
			}
			
			return sb.ToString();
		}
		
		/// <summary>
		/// Returns the AssemblyFileVersionAttribute text when present, else the version from the
		/// assembly name; a null assembly or a SecurityException from GetName yields an empty
		/// string.
		/// </summary>
		internal static string GetAssemblyFileVersion(Assembly asm)
		{
			if(asm != null)
			{
				var array = asm.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true);
				if((array.Length != 0))
				{
					var fileVersion = (array[0] as AssemblyFileVersionAttribute);
					if(fileVersion != null)
					{
						return fileVersion.Version;
					}
				}
				try
				{
					return asm.GetName().Version.ToString();
				}
				catch(System.Security.SecurityException)
				{
				}
			}

			return string.Empty;
		}
		
		internal static string GetAssemblyName(Assembly asm)
		{
			// Keeps the text before the first comma of the full name, dropping version, culture
			// and public key token.
			return asm.FullName.Split(new char[] {','})[0];
		}
		
		/// <summary>
		/// Groups the key in fours joined by hyphens, with the last group holding the remainder:
		/// ABCDEFGHIJ becomes ABCD-EFGH-IJ. Null or empty input gives an empty string.
		/// </summary>
		internal static string FormatProductKey(string pkey)
		{
			if (string.IsNullOrEmpty(pkey))
				return string.Empty;

			var list = new List<string>();
			var i = 0;
			while (i < pkey.Length)
			{
				list.Add(pkey.Substring(i, Math.Min(4, pkey.Length - i)));

				i += 4;
			}
			return string.Join("-", list);
		}
		
		public static string GetErrorCodeMessage(int code)
		{
			// The code is the prefix 01 plus the number padded to three digits: 7 gives 01-007,
			// 1234 keeps all four digits after the hyphen, and -7 gives -007.
			return GetString(LicenseResource.ErrorCodeMessageKey, new object[] {1.ToString("D2", CultureInfo.InvariantCulture) + "-" + code.ToString("D3", CultureInfo.InvariantCulture)});
		}
		
		#endregion
		
	}
	
	#endregion
	
}
