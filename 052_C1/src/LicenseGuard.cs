using System;
using System.Reflection;
using System.ComponentModel;

internal class LicenseGuard
{
	License _lic;
	bool _rt;
	string _licenseInfo = "none";
	bool _valid = true;

    internal LicenseGuard()
    {
    }
	
    internal LicenseGuard(bool valid)
	{
		_valid = valid;
	}
	internal LicenseGuard(string licenseInfo)
	{
		_licenseInfo = licenseInfo;
	}

	internal bool IsLicensed
	{
		get{return _valid;}
	}
	internal bool IsRestricted
	{
		get{return _rt;}
	}

	internal void Validate(Type ty, object inst)
	{
		ValidateAgainst(ty, inst, null);
	}
	internal void ValidateAgainst(Type ty, object inst, Assembly asm)
	{
		LicenseInfo pi = null;

		if(_licenseInfo == "none")
			pi  = C1.Util.Licensing.ProviderInfo.Validate(ty, inst);
		
		if(pi != null)
		{
			_valid = pi.IsLicensed? pi.IsExpired: true;
			_rt = System.Reflection.Assembly.GetEntryAssembly() != null? false: LicenseManager.UsageMode != LicenseUsageMode.Designtime;
		}
		else
			_valid = true;
	}

	internal string GetProviderName()
	{
		return _licenseInfo;
	}
	internal void ReleaseLicense()
	{
		if (this._lic != null)
		{
			this._lic.Dispose();
			this._lic = null;
		}
	}
}
