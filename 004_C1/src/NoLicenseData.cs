/*
 * Placeholder license used when none is found: status NotExist with the text "No License", null
 * key and name fields, zero remaining days and the minimum base date. IsLicenseChecked reads true
 * and ignores writes.
 */
using System;

sealed class NoLicenseData<T> : ILicenseInfo<T> where T : EditionInfoBase, new()
{
    private T product;
    public NoLicenseData(T product)
    {
        this.product = product;
    }

    public T Product => product;
    public LicenseStatus Status => LicenseStatus.NotExist;
    public string AssemblyVersion => "No License";
    public bool IsExpired => false;
    public string AssemblyName => null;
    public string ProductName => null;
    public string BuildDate => null;
    public string ProductKey => null;
    public string BuildMachine => null;
    public bool IsDesignTime => LicenseMode.IsRuntime;
    public bool IsLicenseChecked { set { } get { return true; } }
    public bool IsTrialActive => false;

    public DateTime BaseDate => DateTime.MinValue;

    public int GetRemainingDays()
    {
        return 0;
    }

    public void GetStatusDetail(out LicenseStatus status, out string statusDetail)
    {
        status = this.Status;
        statusDetail = this.AssemblyVersion;
    }
}
