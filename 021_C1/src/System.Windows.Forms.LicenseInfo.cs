/*
 * Runs a license check for a type through ProviderInfo.Validate and keeps its outcome in two
 * flags. IsLicensed reports true when no result comes back or the result is unlicensed or a trial.
 * IsRuntime reports whether the check ran with no entry assembly outside design time.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using C1.Util.Licensing;

internal class LicenseValidator
{
    private License _license;
    private bool _expires_with_runtime;
    /// <summary>
    /// Any key other than "none" makes ValidateWithAssembly skip the provider check and set
    /// IsLicensed to true.
    /// </summary>
    private string _currentKey = "none";
    private bool _validate_keys = true;

    internal LicenseValidator()
    {
    }

    internal LicenseValidator(bool validate_keys)
    {
        _validate_keys = validate_keys;
    }

    internal LicenseValidator(string key)
    {
        _currentKey = key;
    }

    internal bool IsLicensed
    {
        get
        {
            return _validate_keys;
        }
    }

    internal bool IsRuntime
    {
        get
        {
            return _expires_with_runtime;
        }
    }

    internal void Validate(Type t, object instance)
    {
        ValidateWithAssembly(t, instance, null);
    }

    /// <summary>
    /// Validates the license of the given type and records the result.
    /// </summary>
    internal void ValidateWithAssembly(Type t, object instance, Assembly asm)
    {
        LicenseInfo info = null;

        if (_currentKey == "none")
        {
            info = ProviderInfo.Validate(t, instance);
        }

        if (info != null)
        {
            // Licensed and not trial gives false; unlicensed or trial gives true.
            _validate_keys = (!info.IsLicensed) || info.IsTrial;
            _expires_with_runtime = (Assembly.GetEntryAssembly() == null && !(LicenseManager.UsageMode == LicenseUsageMode.Designtime));
            return;
        }

        // Reached when the check was skipped or returned null.
        _validate_keys = true;
    }

    internal string GetLicenseMode()
    {
        return _currentKey;
    }

    /// <summary>
    /// Dispose _license, if the variable is not null.
    /// </summary>
    internal void ReleaseLicense()
    {
        if (_license != null)
        {
            _license.Dispose();
            _license = null;
        }
    }
}
