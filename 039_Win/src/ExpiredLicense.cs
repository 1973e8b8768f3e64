/*
 * Wraps another license so that it reports an expired, non-trial, non-activated product license.
 * Product, edition, host, dates and remaining days still pass through to the wrapped object.
 * IsValidated reads and writes the wrapped license's flag, so setting it on either object sets it
 * on both.
 */
using System;

internal sealed class ExpiredLicense<T> : LicenseData<T> where T : ProductInfo, new()
{
	private LicenseData<T> inner;

	public ExpiredLicense(LicenseData<T> valid)
	{
		inner = valid;
	}

	public T Product
	{
		get { return inner.Product; }
	}

	public LicenseStatus Status
	{
		get { return LicenseStatus.Expired; }
	}

	public string Message
	{
		get { return "Product License, Expired"; }
	}

	public bool IsTrial
	{
		get { return false; }
	}

	public string VersionTag
	{
		get { return inner.VersionTag; }
	}

	public string Edition
	{
		get { return inner.Edition; }
	}

	public string OrderNumber
	{
		get { return inner.OrderNumber; }
	}

	public string ProductName
	{
		get { return inner.ProductName; }
	}

	public string Host
	{
		get { return inner.Host; }
	}

	public bool IsDesignTime
	{
		get { return inner.IsDesignTime; }
	}

	public bool IsValidated
	{
		get { return inner.IsValidated; }
		set { inner.IsValidated = value; }
	}

	public bool IsActivated
	{
		get { return false; }
	}

	public DateTime BaseDate
	{
		get { return inner.BaseDate; }
	}

	public int GetRemainingDays()
	{
		return inner.GetRemainingDays();
	}

	public void GetStatus(out LicenseStatus status, out string statusName)
	{
		// The inner GetStatus runs first and its results are then overwritten, so callers get
		// Expired and the fixed message even when the inner remaining days are positive.
		inner.GetStatus(out status, out statusName);

		status = Status;
		statusName = Message;
	}
}
