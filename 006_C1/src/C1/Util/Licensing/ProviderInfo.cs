/*
 * Supplies licenses for types through a ProductLicenseManager and maps the returned key text to a
 * LicenseInfo status. The Validate overloads funnel into one path. That path returns the cached
 * full license for types in this assembly, or a full license when ExemptAssemblyAttribute finds an
 * exempt caller on the stack; otherwise it asks the manager and classifies the key by its prefix.
 * The static _gcLicenseInfo is shared by all calls and reused by newLicenseStatus. Nag throws for
 * expired licenses, and the about-box helpers report usage to the manager.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Linq;
using System.Drawing.Design;

namespace C1.Util.Licensing
{
	internal class ProviderInfo : LicenseProvider
	{
		private static ProductLicenseManager gcLicProvider = new ProductLicenseManager();
		private static string _gcLicenseKey = null;
		internal static LicenseInfo _gcLicenseInfo = null;

		#region ** License Provider

		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			return ProviderInfo.Validate(type, instance);
		}

		#endregion

		#region ** Overridable methods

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

			// For C1 Assemblies, just memory cache it
			bool isC1Assembly = (type != null) &&
				(type.Assembly.FullName == System.Reflection.Assembly.GetExecutingAssembly().FullName);
			// The cache is reused only for a full license, so trial and expired results are
			// checked again on every call.
			if (isC1Assembly && _gcLicenseInfo != null && _gcLicenseInfo.IsFullLicense)
				return _gcLicenseInfo;

			if (ExemptAssemblyAttribute.IsExempt())
				return new LicenseInfo(type, AnchorMode.Start);

			LicenseContext licenseContext = LicenseManager.CurrentContext;

			// Get the embedded license string (if any) from the managed module.
			string licenseString = null;

			// Try to get a license from the license provider.
			{
				bool allowException = true;
				// _gcLicenseKey is empty while the manager runs and null afterwards, unless a
				// product key is found below.
				_gcLicenseKey = string.Empty;
				License licFromProvider = gcLicProvider.GetLicense(LicenseManager.CurrentContext, type,
					instance, allowException);
				_gcLicenseKey = null;

				// A "Product License" key gives Start, or throws if it contains "Expired". A
				// "Trial License" key gives Middle if it contains "Expired" and Start otherwise,
				// and RemainingDays from the manager can still turn it to Middle. Any other prefix
				// leaves licInfo null, and a missing license throws.
				if (licFromProvider != null)
				{
					licenseString = licFromProvider.LicenseKey;

					if (licenseString.StartsWith("Product License", StringComparison.Ordinal))
					{
						_gcLicenseKey = licenseString;

						if (licenseString.Contains("Expired"))
							throw new LicenseException(type);

						licInfo = new LicenseInfo(type, AnchorMode.Start);
					}
					else if (licenseString.StartsWith("Trial License", StringComparison.Ordinal))
					{
						if (licenseString.Contains("Expired"))
							licInfo = new LicenseInfo(type, AnchorMode.Middle);
						else
							licInfo = new LicenseInfo(type, AnchorMode.Start);
						licInfo.RemainingDays = gcLicProvider.GetTrialDays(); // init the count
					}
				}
				else
				{
					throw new LicenseException(type);
				}
			}

			// Any result for this assembly's types is cached, including trial results and null.
			if (isC1Assembly)
				_gcLicenseInfo = licInfo;

			return licInfo;
		}

		internal static void _doBreak() { }

		// Display license status & nag dialog if license invalid at designtime
		internal static void Nag(Type type, LicenseInfo li, bool designTime)
		{
			// Because && binds tighter than ||, a remaining-day count of zero or less throws even
			// outside design time. At design time, an expired status that is not full also throws.
			int days = li.RemainingDays;

		    if (designTime && li != null && !li.IsFullLicense && li.IsExpired ||
				li.RemainingDays <= 0)
			{
				throw new LicenseException(li.LicensedType);
			}
		}

		internal static LicenseInfo Validate(Type type, object instance, System.Reflection.Assembly callingAsm, string runtimeKey)
		{
			_doBreak();

			// Returns an End2 status without validating when the calling assembly lacks the
			// product attribute or the runtime key lacks the "c1v01" prefix.
			if (!IsC1Assembly(callingAsm) || !runtimeKey.StartsWith("c1v01"))
				return new LicenseInfo(type, AnchorMode.End2);

			// Perform validation
			return Validate(type, instance);
		}

		/// <summary>
		/// Falls back to the cached license only when none was passed and a key is given.
		/// </summary>
		internal static LicenseInfo newLicenseStatus(LicenseInfo licInfo, string licenseKey)
		{
			if (licInfo == null && licenseKey != null)
				licInfo = _gcLicenseInfo;
			return licInfo;
		}

		internal static void ShowAboutBox(object instance)
		{
			// At design time with no active product, a call for an instance from another assembly
			// is forwarded by reflection to the nonpublic static ShowAboutBox(object) in that
			// assembly's own ProviderInfo. A call from this assembly instead requests a license so
			// the manager's settings load.
			if (gcLicProvider.GetActiveProduct() == null && LicenseManager.UsageMode == LicenseUsageMode.Designtime)
			{
				// Call from another assembly: delegate to the other assembly's ProviderInfo.
				// We only need this workaround for design time dialogs
				if (Assembly.GetExecutingAssembly() != instance.GetType().Assembly)
				{
					System.Reflection.BindingFlags bindingFlags = System.Reflection.BindingFlags.Static |
						System.Reflection.BindingFlags.NonPublic;
					System.Reflection.MethodInfo aboutBoxMethod = GetC1Type(instance).Assembly.
						GetType("C1.Util.Licensing.ProviderInfo").GetMethod("ShowAboutBox", bindingFlags,
						null, new Type[] { typeof(object) }, null);
					aboutBoxMethod?.Invoke(null, new object[] { instance });
					return;
				}
				else if (gcLicProvider.GetActiveProduct() == null && LicenseManager.UsageMode == LicenseUsageMode.Designtime)
				{
					// force settings to get loaded
					License lic = gcLicProvider.GetLicense(LicenseManager.CurrentContext, instance.GetType(), instance, false);
				}
			}

			gcLicProvider.NotifyLicenseUsed(instance);
		}

		private static void ShowAboutBox(Type type, LicenseInfo licInfo)
		{
			// Requires a public parameterless constructor; the new instance is only passed to the
			// manager.
			object instance = type.GetConstructor(Type.EmptyTypes).Invoke(new object[] { });
			gcLicProvider.NotifyLicenseUsed(instance);
		}

		internal static void ShowAboutBox(Type type, LicenseInfo licInfo, bool designTime)
		{
			ShowAboutBox(type, (LicenseInfo) null);
		}

		#endregion

		#region ** private/internal methods

		/// <summary>
		/// Walks up the base types, so a class derived from a product control resolves to the first
		/// type whose assembly is a product assembly; returns null if none matches before Object.
		/// </summary>
		internal static Type GetC1Type(object instance)
		{
			// instance is not necessarily the control type,
			// but may be some subclass; find the base class that matches the C1 assembly,
			// in the case of a 3rd party control that inherit from a C1 control
			for (Type type = instance.GetType(); type != null && type != typeof(Object); type = type.BaseType)
			{
				if (IsC1Assembly(type.Assembly))
					return type;
			}
			return null;
		}

		/// <summary>
		/// Matches on the attribute's simple type name only, so an attribute with that name in any
		/// namespace qualifies.
		/// </summary>
		private static bool IsC1Assembly(System.Reflection.Assembly asm)
		{
			foreach (object attr in asm.GetCustomAttributes(false))
			{
				if (attr.GetType().Name == "C1ProductInfoAttribute")
					return true;
			}
			return false;
		}
        #endregion
    }
}
