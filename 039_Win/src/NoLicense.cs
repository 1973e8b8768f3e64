/*
 * Null-object license for missing data. It reports NotFound with "No License", zero remaining
 * days, no activation or trial, null for every text field and DateTime.MinValue as BaseDate, and
 * it ignores writes to IsValidated. Only Product and IsDesignTime vary, and IsDesignTime returns
 * LicenseChecker.IsRuntimeLicensed.
 */
using System;

internal sealed class NoLicense<T> : LicenseData<T> where T : ProductInfo, new()
{
	private T product;
	public NoLicense(T product)
	{
		this.product = product;
	}

	public T Product
	{
		get { return product; }
	}

	public LicenseStatus Status
	{
		get { return LicenseStatus.NotFound; }
	}

	public string Message
	{
		get { return "No License"; }
	}

	public bool IsTrial
	{
		get { return false; }
	}

	public string VersionTag
	{
		get { return null; }
	}

	public string Edition
	{
		get { return null; }
	}

	public string OrderNumber
	{
		get { return null; }
	}

	public string ProductName
	{
		get { return null; }
	}

	public string Host
	{
		get { return null; }
	}

	public bool IsDesignTime
	{
		get { return LicenseChecker.IsRuntimeLicensed; }
	}

	public bool IsValidated
	{
		get { return true; }
		set { /* nop */ }
	}

	public bool IsActivated
	{
		get { return false; }
	}

	public DateTime BaseDate
	{
		get { return DateTime.MinValue; }
	}

	public int GetRemainingDays()
	{
		return 0;
	}

	public void GetStatus(out LicenseStatus status, out string statusName)
	{
		status = Status;
		statusName = Message;
	}
}
