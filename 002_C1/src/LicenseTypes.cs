using System;

/// <summary>
/// State of a license result.
/// </summary>
internal enum LicenseStatus2
{
	NoLicense = 0,
	Valid = 1,
	Evaluation = 2,
	Expired = 3,
}

/// <summary>
/// What a license check found for product TProduct: its key, licensee and state.
/// </summary>
internal interface LicenseResult<TProduct> where TProduct : ProductInfo, new()
{
	TProduct Product { get; }
	LicenseStatus2 Status { get; }
	string StatusMessage { get; }
	bool IsValid { get; }
	string LicenseKey { get; }
	string LicenseeName { get; }
	string LicenseeEmail { get; }
	string LicenseeCompany { get; }
	string LicenseMessage { get; }
	bool IsRuntimeLicensed { get; }
	bool IsLicensed { get; set; }
	bool IsEvaluation { get; }
	DateTime BaseDate { get; }
	int GetRemainingDays();
	void GetStatus(out LicenseStatus2 status, out string message);
}
