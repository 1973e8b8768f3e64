using System;
using System.ComponentModel;

namespace C1.Util.Licensing
{
	/// <summary>
	/// Stand-in for the vendor's key provider, which reads and verifies the installed product keys.
	/// This build holds no key store and no verifier, so it finds no key: it answers with an expired
	/// trial, which ProviderInfo handles as the evaluation (not licensed) case.
	/// </summary>
	internal class C1LicenseProvider : LicenseProvider
	{
		private License cachedLicense;

		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			cachedLicense = new TrialLicense();
			return cachedLicense;
		}

		/// <summary>
		/// The license of the last GetLicense call; null before the first.
		/// </summary>
		public License GetCachedLicense()
		{
			return cachedLicense;
		}

		/// <summary>
		/// Names the component's assembly, its version and the license state.
		/// </summary>
		public void ShowAboutBox(object instance)
		{
			var name = (instance == null ? GetType() : instance.GetType()).Assembly.GetName();
			string state = cachedLicense == null ? "not checked" : cachedLicense.LicenseKey;
			System.Windows.Forms.MessageBox.Show(name.Name + " " + name.Version + "\r\n" + state, "About");
		}

		/// <summary>
		/// Days left of the trial: none.
		/// </summary>
		public int GetDaysLeft()
		{
			return 0;
		}

		private sealed class TrialLicense : License
		{
			public override string LicenseKey
			{
				get { return "Trial License Expired"; }
			}

			public override void Dispose()
			{
			}
		}
	}
}
