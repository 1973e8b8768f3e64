using System;
using System.ComponentModel;

namespace C1.Util.Licensing
{
	/// <summary>
	/// Checks the licence of the split container's types through the product licence manager: a
	/// missing or invalid licence is reported by the manager (its message, or a LicenseException).
	/// </summary>
	internal class ProviderInfo : LicenseProvider
	{
		private static readonly ProductLicenseManager gcLicProvider = new ProductLicenseManager();

		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			return gcLicProvider.GetLicense(context, type, instance, allowExceptions);
		}

		/// <summary>
		/// Validates the licence of <paramref name="type"/> for <paramref name="instance"/> in the
		/// current licence context.
		/// </summary>
		internal static License Validate(Type type, object instance)
		{
			return gcLicProvider.GetLicense(LicenseManager.CurrentContext, type, instance, true);
		}

		/// <summary>
		/// Shows the licence report of the last validated licence for <paramref name="instance"/>.
		/// </summary>
		internal static void ShowAboutBox(object instance)
		{
			gcLicProvider.NotifyLicensed(instance);
		}
	}
}
