using System;
using System.ComponentModel;

/// <summary>
/// License is an abstract base class from which all licenses derive.
/// 
/// It encapsulates a license, which is granted to a particular instance of a component. 
/// The disposal of a License being the revocation of the license. 
/// </summary>
internal class LicenseInfo : License
{
	/// <summary>
	/// Length of the trial period in days, used when no remaining count has been set.
	/// </summary>
	internal const int TrialDays = 30;

	string _licenseKey;
	ComponentLevel _licenseStatus;
	Type _licenseType;
	bool _isValidated;
	bool _nagShown;

	/// <summary>Implements Dispose</summary>
	public override void Dispose()
	{
	}

	/// <summary>The Key for this License</summary>
	public override string LicenseKey
	{
		get
		{
			return _licenseKey;
		}
	}

	internal string Key
	{
		get
		{
			return _licenseKey;
		}
		set
		{
			_licenseKey = value;
		}
	}
	
	internal LicenseInfo(Type editedType, ComponentLevel status)
	{
		this.TargetType = editedType;
		this.State = status;
	}

	internal ComponentLevel State
	{
		get
		{
			return _licenseStatus;
		}
		set
		{
			_licenseStatus = value;
		}
	}

	internal Type TargetType
	{
		get
		{
			return _licenseType;
		}
		set
		{
			_licenseType = value;
		}
	}

	/// <summary>
	/// Returns daysLimit, which defaults to int.MaxValue, when the state is not Valid; -1 when it
	/// is Valid.
	/// </summary>
	internal int LicensedDays
	{
		get
		{
			if (this.State != ComponentLevel.Valid)
			{
				return daysLimit;
			}
			else
			{
				return -1;
			}
		}
	}

	internal bool IsValidated
	{
		get
		{
			return _isValidated;
		}
		set
		{
			_isValidated = value;
		}
	}

	internal bool IsLicensed
	{
		get
		{
			return _licenseStatus == ComponentLevel.Valid;
		}
	}

	internal bool IsExpired
	{
		get
		{
			return _licenseStatus == ComponentLevel.Expired;
		}
	}

	internal bool NagShown
	{
		get
		{
			return _nagShown;
		}
		set
		{
			_nagShown = value;
		}
	}

	internal int daysLimit = int.MaxValue;
	/// <summary>
	/// int.MinValue marks the count as not yet computed or set.
	/// </summary>
	int _remaining = int.MinValue;

	internal int RemainingDays
	{
		get
		{
			if (_remaining == int.MinValue)
				_remaining = LicenseInfo.TrialDays - LicensedDays;
			return _remaining;
		}
		set
		{
			_remaining = value;
			// Zero is stored as -1, so a stored count is never zero, and any count of zero or less
			// marks the licence Expired.
			if (_remaining <= 0) 
			{
				if (_remaining == 0)
					_remaining = -1;
				_licenseStatus = ComponentLevel.Expired;
			}
		}
	}
}
