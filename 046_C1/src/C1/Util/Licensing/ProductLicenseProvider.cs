using System;
using System.ComponentModel;

namespace C1.Util.Licensing
{
	/// <summary>
	/// Stand-in for the vendor's product licensing engine, which is not part of this build. No licence
	/// key is installed here, so it answers as the engine does for an evaluation copy past its trial:
	/// a "Trial License Expired" licence with no days remaining. <see cref="ProviderInfo"/> turns that
	/// into the TrialExpired state; no key is made and no check is passed.
	/// </summary>
	internal class ProductLicenseProvider
	{
		private sealed class EvaluationLicense : License
		{
			public override string LicenseKey
			{
				get { return "Trial License Expired"; }
			}

			public override void Dispose()
			{
			}
		}

		/// <summary>The evaluation licence (no key is installed).</summary>
		public License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			return new EvaluationLicense();
		}

		/// <summary>The installed licence key: none.</summary>
		public string GetLicenseKey()
		{
			return null;
		}

		/// <summary>Days left of the evaluation: none.</summary>
		public int GetRemaining()
		{
			return 0;
		}

		/// <summary>The engine's about box is not available; nothing is shown.</summary>
		public void ShowAboutBox(object instance)
		{
		}
	}
}
