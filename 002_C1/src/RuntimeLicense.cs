using System;
using System.ComponentModel;

/// <summary>
/// Runtime license class.
/// </summary>
class RuntimeLicense : License
{
	#region Constants

	/// <summary>
	/// Length of the trial in days. DaysLeft subtracts RemainingDays from it when no value has been
	/// set.
	/// </summary>
	internal const int TrialPeriodDays = 30;

	#endregion

	#region Private fields
	string licenseKey;
	LicenseStatus state;

	Type licensedType;

	bool isChecked;
	bool isLocked;
	#endregion Private fields

	#region Constructor/Disposer
	/// <summary>
	/// Simple constructor.
	/// </summary>
	internal RuntimeLicense(Type type, LicenseStatus status)
	{
		LicensedType = type;
		State = status;
	}
	#endregion

	#region Interface implementation of License

	/// <summary>
	/// Get Product key.
	/// </summary>
	public override string LicenseKey
	{
		get
		{
			return LicenseKeyValue;
		}
	}

	/// <summary>
	/// Cancel allocations.
	/// </summary>
	public override void Dispose()
	{
		// do nothing
	}
	#endregion Interface implementation of License

	#region Properties

	/// <summary>
	/// Product key.
	/// </summary>
	internal string LicenseKeyValue
	{
		get { return licenseKey; }
		set { licenseKey = value; }
	}

	/// <summary>
	/// Valid days of the license.
	/// </summary>
	internal int DaysValid = Int32.MaxValue;

	/// <summary>
	/// Remainder of valid trial execution days.
	/// </summary>
	private int daysLeft = Int32.MinValue;

	/// Status that is expressed state of license.
	internal LicenseStatus State
	{
		get { return state; }
		set { state = value; }
	}

	/// Licensed type.
	internal Type LicensedType
	{
		get { return licensedType; }
		set { licensedType = value; }
	}

	/// Valid days. (Empty of trial)
	internal int RemainingDays
	{
		get
		{
			// A trial always reports -1 here, so DaysLeft computes 30 - (-1) = 31 for a trial. Any
			// other state yields DaysValid, which defaults to Int32.MaxValue.
			return (State != LicenseStatus.Trial) ?
				DaysValid : (-1);
		}
	}

	internal bool IsChecked
	{
		get { return isChecked; }
		set { isChecked = value; }
	}

	internal bool IsValid
	{
		get { return State == LicenseStatus.Valid; }
	}

	internal bool IsInvalid
	{
		get { return State == LicenseStatus.Invalid; }
	}

	internal bool IsLocked
	{
		get { return isLocked; }
		set { isLocked = value; }
	}

	/// Remainder days. (Valid days of message)
	internal int DaysLeft
	{
		get
		{
			// Int32.MinValue marks "not yet computed", so the value is derived once and then
			// cached. For a non-trial license with the default DaysValid, the result is 30 -
			// 2147483647 = -2147483617, which does not overflow.
			if (daysLeft == Int32.MinValue)
			{
				daysLeft = TrialPeriodDays - RemainingDays;
			}

			return daysLeft;
		}
		set
		{
			daysLeft = value;
			// Zero and negative values both make the license Invalid. Zero is stored as -1, so a
			// stored 0 never appears.
			if (daysLeft <= (0))
			{
				if (daysLeft == 0)
				{
					daysLeft = (-1);
				}
				State = LicenseStatus.Invalid;
			}
		}
	}
	#endregion Properties
}
