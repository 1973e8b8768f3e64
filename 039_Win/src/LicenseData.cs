using System;

/// <summary>
/// State of a product license.
/// </summary>
internal enum LicenseStatus
{
	NotFound = 0,
	Invalid = 1,
	Activated = 2,
	Expired = 3,
	TrialActivated = 4,
	TrialExpired = 5,
}

/// <summary>
/// The icon a license message is shown with.
/// </summary>
internal enum LicenseBadge
{
	Information = 0,
	Warning = 1,
	Error = 2,
}

/// <summary>
/// The error number that an unlicensed message carries (printed as "01-nnn").
/// </summary>
internal struct LicenseErrorInfo
{
	public int Code;
}

/// <summary>
/// What is known of a product license: its product, state, key fields and dates.
/// </summary>
internal interface LicenseData<out T> where T : ProductInfo, new()
{
	T Product { get; }
	LicenseStatus Status { get; }
	string Message { get; }
	bool IsTrial { get; }
	string VersionTag { get; }
	string Edition { get; }
	string OrderNumber { get; }
	string ProductName { get; }
	string Host { get; }
	bool IsDesignTime { get; }
	bool IsValidated { get; set; }
	bool IsActivated { get; }
	DateTime BaseDate { get; }
	int GetRemainingDays();
	void GetStatus(out LicenseStatus status, out string statusName);
}
