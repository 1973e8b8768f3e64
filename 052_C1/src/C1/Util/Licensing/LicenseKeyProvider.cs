// Stand-in for the vendor's licence key provider, which is not available here. It holds no key
// store and finds no licence key, so every request is answered as an evaluation whose trial time
// is used up; ProviderInfo turns that into an Expired licence the way it handles any trial.
using System;
using System.ComponentModel;

namespace C1.Util.Licensing
{
	internal class LicenseKeyProvider : LicenseProvider
	{
		private string _status;

		private class EvaluationLicense : License
		{
			public override string LicenseKey
			{
				get { return "Trial License"; }
			}

			public override void Dispose()
			{
			}
		}

		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			// Nothing is installed, so the only answer is the evaluation licence.
			_status = "Trial License";
			return new EvaluationLicense();
		}

		/// <summary>
		/// Days left of the evaluation: no record of a trial start exists, so none are left.
		/// </summary>
		internal int GetTrialDaysLeft()
		{
			return 0;
		}

		/// <summary>
		/// Null until a licence has been requested.
		/// </summary>
		internal string GetLicenseStatus()
		{
			return _status;
		}

		internal void showAbout(object instance)
		{
		}
	}
}
