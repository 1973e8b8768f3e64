// Stand-in for this assembly's licence provider: the vendor's key store and licence manager are not
// available here. Like the copies in 002/046/052 it finds no licence key, so every check is answered
// as an evaluation whose trial time is used up (an Expired licence); no key is made and nothing passes
// the check.
using System;
using System.ComponentModel;

namespace C1.Util.Licensing
{
	/// <summary>
	/// State of a licence check.
	/// </summary>
	internal enum ComponentLevel
	{
		Invalid,
		Valid,
		Expired
	}

	/// <summary>
	/// The result of a licence check for a component type.
	/// </summary>
	internal class LicenseInfo : License
	{
		int _remainingDays = int.MaxValue;

		internal LicenseInfo(Type type, ComponentLevel state)
		{
			TargetType = type;
			State = state;
		}

		internal Type TargetType { get; private set; }
		internal ComponentLevel State { get; private set; }

		/// <summary>
		/// Days left of the trial; a count of zero or less makes the licence Expired.
		/// </summary>
		internal int RemainingDays
		{
			get { return _remainingDays; }
			set
			{
				_remainingDays = value;
				if (value <= 0)
				{
					State = ComponentLevel.Expired;
				}
			}
		}

		internal bool IsLicensed
		{
			get { return State == ComponentLevel.Valid && _remainingDays == int.MaxValue; }
		}

		internal bool IsExpired
		{
			get { return State == ComponentLevel.Expired; }
		}

		public override string LicenseKey
		{
			get { return IsLicensed ? "Product License" : "Trial License"; }
		}

		public override void Dispose()
		{
		}
	}

	/// <summary>
	/// Licence provider of the chart controls.
	/// </summary>
	internal class ProviderInfo : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			return Validate(type, instance);
		}

		/// <summary>
		/// Checks the licence of a component. No licence key is installed, so the answer is the trial
		/// licence with no days left, i.e. Expired; the component still runs as an evaluation.
		/// </summary>
		internal static LicenseInfo Validate(Type type, object instance)
		{
			var info = new LicenseInfo(type, ComponentLevel.Valid);
			info.RemainingDays = 0;
			return info;
		}

		/// <summary>
		/// The about box belongs to the licence manager, which is not available: nothing is shown.
		/// </summary>
		internal static void ShowAboutBox(object instance)
		{
		}
	}
}
