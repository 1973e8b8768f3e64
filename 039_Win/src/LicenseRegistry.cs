using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;

/// <summary>
/// Finds the license key of product T: at design time in the license folder
/// ("&lt;folder&gt;/&lt;productId&gt;/.license"), at run time in the license context that the
/// build saved it to. No key gives NoLicense. Each result is kept per thread.
/// </summary>
internal static class LicenseRegistry<T> where T : ProductInfo, new()
{
	[ThreadStatic]
	private static LicenseData<T> designTimeLicense;
	[ThreadStatic]
	private static LicenseData<T> runTimeLicense;

	public static LicenseData<T> DesignTimeLicense
	{
		get
		{
			if (designTimeLicense == null)
			{
				string key = ReadDesignTimeKey();
				designTimeLicense = string.IsNullOrEmpty(key)
					? (LicenseData<T>)new NoLicense<T>(new T())
					: new NativeLicense<T>(key, true, DateTime.MinValue);
			}
			return designTimeLicense;
		}
	}

	public static LicenseData<T> RunTimeLicense
	{
		get
		{
			if (runTimeLicense == null)
			{
				runTimeLicense = (LicenseData<T>)ReadSavedKey(LicenseManager.CurrentContext) ?? new NoLicense<T>(new T());
			}
			return runTimeLicense;
		}
	}

	/// <summary>
	/// Write-only: assigning a context saves the design-time key into it.
	/// </summary>
	public static LicenseContext WriteLicenseContextProp
	{
		set { SetLicenseContext(value); }
	}

	/// <summary>
	/// Saves the design-time key as "&lt;binary date&gt;;&lt;key&gt;"; nothing without a key.
	/// </summary>
	public static void SetLicenseContext(LicenseContext context)
	{
		string key = ReadDesignTimeKey();
		if (context == null || string.IsNullOrEmpty(key))
		{
			return;
		}
		context.SetSavedLicenseKey(typeof(T), DateTime.Today.ToBinary().ToString(CultureInfo.InvariantCulture) + ";" + key);
	}

	private static NativeLicense<T> ReadSavedKey(LicenseContext context)
	{
		string saved = context == null ? null : context.GetSavedLicenseKey(typeof(T), null);
		if (string.IsNullOrEmpty(saved))
		{
			return null;
		}
		int separator = saved.IndexOf(';');
		long binaryDate;
		if (separator < 0 || !long.TryParse(saved.Substring(0, separator), NumberStyles.Integer, CultureInfo.InvariantCulture, out binaryDate))
		{
			return null;
		}
		return new NativeLicense<T>(saved.Substring(separator + 1), false, DateTime.FromBinary(binaryDate));
	}

	private static string ReadDesignTimeKey()
	{
		bool unix = Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX;
		string folder = Path.Combine(Environment.GetFolderPath(unix ? Environment.SpecialFolder.LocalApplicationData : Environment.SpecialFolder.CommonApplicationData), "GrapeCity");
		string path = Path.Combine(Path.Combine(folder, new T().ProductId.ToString()), ".license");
		return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
	}
}
