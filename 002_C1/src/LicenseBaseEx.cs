/*
 * Defines two license results that stand in for a product license. ExpiredProductLicense wraps an
 * existing result and forwards its key, licensee fields, base date and remaining days, but always
 * reports Expired, not valid and not evaluation. NoLicenseProduct holds only a product and reports
 * NoLicense, not valid, null licensee data, a minimum base date and zero remaining days. Its
 * IsLicensed reads true and ignores writes, and its runtime flag comes from LicenseChecker.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Cryptography;
using System.Runtime;
using System.Resources;

#region "*** postview5 - expired license description ***"

internal sealed class ExpiredProductLicense<TProduct> : LicenseResult<TProduct> where TProduct:ProductInfo, new()
{
	private LicenseResult<TProduct> license;

	public ExpiredProductLicense(LicenseResult<TProduct> license)
	{
		this.license = license;
	}

	public TProduct Product
	{
		get
		{
			return this.license.Product;
		}
	}

	public LicenseStatus2 Status
	{
		get
		{
			return LicenseStatus2.Expired;
		}
	}

	public string StatusMessage
	{
		get
		{
			return "Product License, Expired";
		}
	}

	public bool IsValid
	{
		get
		{
			return false;
		}
	}

	public string LicenseKey
	{
		get
		{
			return this.license.LicenseKey;
		}
	}

	public string LicenseeName
	{
		get
		{
			return this.license.LicenseeName;
		}
	}

	public string LicenseeEmail
	{
		get
		{
			return this.license.LicenseeEmail;
		}
	}

	public string LicenseeCompany
	{
		get
		{
			return this.license.LicenseeCompany;
		}
	}

	public string LicenseMessage
	{
		get
		{
			return this.license.LicenseMessage;
		}
	}

	public bool IsRuntimeLicensed
	{
		get
		{
			return this.license.IsRuntimeLicensed;
		}
	}

	public bool IsLicensed
	{
		get
		{
			return this.license.IsLicensed;
		}
		set
		{
			// Writes go through to the wrapped result, so setting this also changes the license
			// that was passed to the constructor.
			this.license.IsLicensed = value;
		}
	}

	public bool IsEvaluation
	{
		get
		{
			return false;
		}
	}

	public DateTime BaseDate
	{
		get
		{
			return this.license.BaseDate;
		}
	}

	public int GetRemainingDays()
	{
		return this.license.GetRemainingDays();
	}

	public void GetStatus(out LicenseStatus2 status, out string message)
	{
		// The wrapped result fills both outputs first, and they are then overwritten, so callers
		// always get Expired and this class's fixed message whatever the wrapped status was.
		this.license.GetStatus(out status, out message);
		status = this.Status;
		message = this.StatusMessage;
	}
}

internal sealed class NoLicenseProduct<TProduct>: LicenseResult<TProduct> where TProduct:ProductInfo, new()
{
	private TProduct product;

	public NoLicenseProduct(TProduct product)
	{
		this.product = product;
	}

	public TProduct Product
	{
		get
		{
			return this.product;
		}
	}

	public LicenseStatus2 Status
	{
		get
		{
			return LicenseStatus2.NoLicense;
		}
	}

	public string StatusMessage
	{
		get
		{
			return "No License";
		}
	}

	public bool IsValid
	{
		get
		{
			return false;
		}
	}

	public string LicenseKey
	{
		get
		{
			return null;
		}
	}

	public string LicenseeName
	{
		get
		{
			return null;
		}
	}

	public string LicenseeEmail
	{
		get
		{
			return null;
		}
	}

	public string LicenseeCompany
	{
		get
		{
			return null;
		}
	}

	public string LicenseMessage
	{
		get
		{
			return null;
		}
	}

	public bool IsRuntimeLicensed
	{
		get
		{
			// Reads LicenseChecker's cached usage mode, so this is true only when the process was
			// judged to be at run time.
			return LicenseChecker.IsRuntimeLicensed;
		}
	}

	public bool IsLicensed
	{
		get
		{
			return true;
		}
		set
		{
		}
	}

	public bool IsEvaluation
	{
		get
		{
			return false;
		}
	}

	public DateTime BaseDate
	{
		get
		{
			// The minimum date serves as the base date because no license supplies a real one,
			// which matches the zero from GetRemainingDays.
			return DateTime.MinValue;
		}
	}

	public int GetRemainingDays()
	{
		return 0;
	}

	public void GetStatus(out LicenseStatus2 status, out string message)
	{
		status = this.Status;
		message = this.StatusMessage;
	}
}

#endregion "*** postview5 - expired license description ***"
