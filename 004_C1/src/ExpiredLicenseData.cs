/*
 * Wraps another license so that it reads as an expired product license: status ProductExpired, a
 * fixed status text and no active trial. Product, key, names, dates and remaining days still come
 * from the wrapped license. FindProperty uses this wrapper for activated licenses that fail the
 * product check.
 */
using System;
using System.ComponentModel;

sealed class ExpiredLicenseData<T> : ILicenseInfo<T> where T : EditionInfoBase, new()
{
    private ILicenseInfo<T> internalLicenseCheck;
    public ExpiredLicenseData(ILicenseInfo<T> cd)
    {
        internalLicenseCheck = cd;
    }

    public T Product => internalLicenseCheck.Product;
    public LicenseStatus Status => LicenseStatus.ProductExpired;
    public string AssemblyVersion => "Product License, Expired";
    public bool IsExpired => false;
    public string AssemblyName => internalLicenseCheck.AssemblyName;
    public string ProductName => internalLicenseCheck.ProductName;
    public string BuildDate => internalLicenseCheck.BuildDate;
    public string ProductKey => internalLicenseCheck.ProductKey;
    public string BuildMachine => internalLicenseCheck.BuildMachine;
    public bool IsDesignTime => internalLicenseCheck.IsDesignTime;
    /// <summary>
    /// Both reads and writes go through to the wrapped license.
    /// </summary>
    public bool IsLicenseChecked { set { internalLicenseCheck.IsLicenseChecked = value; } get { return internalLicenseCheck.IsLicenseChecked; } }
    public bool IsTrialActive => false;

    public DateTime BaseDate => internalLicenseCheck.BaseDate;

    public int GetRemainingDays()
    {
        return internalLicenseCheck.GetRemainingDays();
    }

    public void GetStatusDetail(out LicenseStatus status, out string statusDetail)
    {
        // The wrapped call fills both values first; they are then overwritten with this wrapper's
        // status and text.
        internalLicenseCheck.GetStatusDetail(out status, out statusDetail);
        status = this.Status;
        statusDetail = this.AssemblyVersion;
    }
}
