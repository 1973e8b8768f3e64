namespace C1.Util.Licensing
{
	using System;
	using System.ComponentModel;
	using Microsoft.Win32;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;

	/// <summary>
	/// LicenseProvider is an abstract base class from which ComponentLicenseProviders 
	/// inherit. A LicenseProvider has one method, called GetLicense, which returns an 
	/// instance of a License, or null if no license could be returned.
	/// </summary>
	internal class ProviderInfo : LicenseProvider
	{
		private static LicenseKeyProvider gcLicProvider = new LicenseKeyProvider();

		private static string _gcLicenseKey = null;

		internal static LicenseInfo _gcLicenseInfo = null;

		/// <summary>
		/// GetLicense must be implemented by the inheriting class. See LicenseProvider
		/// for a description on how a custom LicenseProvider might be implemented
		/// </summary>
		public override System.ComponentModel.License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			return ProviderInfo.Validate(type, instance);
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
			LicenseInfo info = null;
			// Results are cached only when the requested type lives in this assembly; other
			// callers are validated on every call.
			bool cacheInfo = (type != null) && (type.Assembly.FullName == Assembly.GetExecutingAssembly().FullName);
			// -- do we  have a valid cached value?
			if (cacheInfo && _gcLicenseInfo != null && _gcLicenseInfo.IsLicensed)
			{
				return _gcLicenseInfo;
			}

			// A trusted assembly in the call chain gets a Valid result that is neither cached nor
			// backed by a key.
			if (AssemblyTrustAttribute.IsCallerTrusted())
			{
				return new LicenseInfo(type, ComponentLevel.Valid);
			}

			string gcLicClassName = null;
			bool allowExceptions = true;
			// The key is empty during the provider call and reset to null afterwards; only a
			// product licence leaves it set.
			_gcLicenseKey = String.Empty;

			License lic = gcLicProvider.GetLicense(LicenseManager.CurrentContext, type, instance, allowExceptions);
			_gcLicenseKey = null;

			if (lic != null)
			{
				gcLicClassName = lic.LicenseKey;

				// The prefix is matched ordinally, but "Expired" is matched anywhere in the key
				// text.
				if(gcLicClassName.StartsWith("Product License", StringComparison.Ordinal))
				{
					_gcLicenseKey = gcLicClassName;
					if (gcLicClassName.Contains("Expired"))
					{
						// An expired product licence throws instead of returning an Expired
						// result, unlike the trial branch below.
						throw new LicenseException(type);
					}
					info = new LicenseInfo(type, ComponentLevel.Valid);
				}
				else if(gcLicClassName.StartsWith("Trial License", StringComparison.Ordinal))
				{
					if (gcLicClassName.Contains("Expired"))
						info = new LicenseInfo(type, ComponentLevel.Expired);
					else
						info = new LicenseInfo(type, ComponentLevel.Valid);
					// Setting a count of zero or less also forces the state to Expired, even if
					// the key did not say so.
					info.RemainingDays = gcLicProvider.GetTrialDaysLeft();
				}
			}
			else
			{
				// A null licence from the provider always throws, so a null return comes only from
				// a key that matches neither prefix.
				throw new LicenseException(type);
			}

			// A null info is cached as well; the cache check above then ignores it.
			if (cacheInfo)
			{
				_gcLicenseInfo = info;
			}
			return info;
		}

		
		internal static void _doBreak()
		{
		}

		/// <summary>
		/// Throws when an unlicensed, expired result is seen at design time, or whenever the
		/// remaining days are zero or fewer.
		/// </summary>
		internal static void Nag(Type type, LicenseInfo li, bool designTime)
		{
			// This reads li before the null test on the next line, so a null li throws here.
			int days = li.RemainingDays;
			if (designTime && li != null && !li.IsLicensed && li.IsExpired || days <= 0)
			{
				throw new LicenseException(li.TargetType);
			}
		}

		internal static LicenseInfo Validate(Type type, object instance, Assembly callingAsm, String runtimeKey)
		{
			_doBreak();
			// Callers must come from an assembly carrying C1ProductInfoAttribute and pass a key
			// with the expected prefix; otherwise an Invalid result is returned without
			// validating.
			if (!IsC1Assembly(callingAsm) || !runtimeKey.StartsWith("c1v01"))
				return new LicenseInfo(type, ComponentLevel.Invalid);
			return Validate(type, instance);
		}

		internal static LicenseInfo newLicenseStatus(LicenseInfo licInfo, string licenseKey)
		{
			// Falls back to the cached result only when no info is given but a key is.
			if (licInfo == null && licenseKey != null)
				licInfo = _gcLicenseInfo;
			return licInfo;
		}

		internal static void ShowAboutBox(object instance)
		{
			if (gcLicProvider.GetLicenseStatus() == null)
			{
				if (LicenseManager.UsageMode == LicenseUsageMode.Designtime && Assembly.GetExecutingAssembly() != instance.GetType().Assembly)
				{
					/* -- call an identical method in the source asseembly if it is not ourselves
                     * - the code is identical, but in the source assembly, any all LicenseProvider 
                     * calls will be correctly initialized in the source AppDOmain, and correctly 
                     * determine the source UsageMode. (Fixed IZTE#19736)
                     */
					Type instanceType = ProviderInfo.GetC1Type(instance);
					// Looks up the same private static overload by name in the instance's
					// assembly; if that type is absent, GetType returns null and GetMethod throws.
					MethodInfo mi = instanceType.Assembly.GetType("C1.Util.Licensing.ProviderInfo").GetMethod("ShowAboutBox", BindingFlags.NonPublic | BindingFlags.Static, null, new Type[] { typeof(object) }, null);
					if (mi != null)
					{
						mi.Invoke(null, new object[] { instance });
					}
					return;
				}
				// Loads the key through the provider with exceptions off so that the about box has
				// status to show.
				if (gcLicProvider.GetLicenseStatus() == null && LicenseManager.UsageMode == LicenseUsageMode.Designtime)
					gcLicProvider.GetLicense(LicenseManager.CurrentContext, instance.GetType(), instance, false);	// load the license key, no nag dialog
			}

			gcLicProvider.showAbout(instance);
		}

        private static void ShowAboutBox(Type type, LicenseInfo licInfo)
		{
			// The type needs a public parameterless constructor, or GetConstructor returns null
			// and the call throws.
			object instance = type.GetConstructor(Type.EmptyTypes).Invoke(new object[0]);
			gcLicProvider.showAbout(instance);
		}
		

		/// <summary>
		/// Called from control constructors at design-time -- the C1 control
		/// may not be the first thing instantiated if it is derived
		/// from another C1 control
		/// </summary>
		internal static void ShowAboutBox(Type type, LicenseInfo licInfo, bool designTime)
		{
			// The licInfo and designTime arguments are not used.
			ProviderInfo.ShowAboutBox(type, null);
		}

		// The About dlg MUST have the name of the base class of a type we support to show correctly
		// I.e., if a control is derived C1FlexGrid, we need to have the abount dlg be C1FlexGrid
		internal static Type GetC1Type(object instance)
		{
			// Walks from the most derived type up to, but not including, object, and returns the
			// first type whose assembly is a C1 assembly.
			for (Type type = instance.GetType(); type != null && type != typeof(object); type = type.BaseType)
			{
				if (ProviderInfo.IsC1Assembly(type.Assembly))
					return type;
			}
			return null;
		}

		/// <summary>
		/// Matches the attribute by simple type name, so any attribute class with that name counts,
		/// whatever its namespace.
		/// </summary>
		private static bool IsC1Assembly(Assembly asm)
		{
			object[] infos = asm.GetCustomAttributes(false);
			foreach (object attr in infos)
			{
				if (attr.GetType().Name == "C1ProductInfoAttribute")
					return true;
			}
			return false;
		}
	}
}
