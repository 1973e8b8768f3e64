/*
 * Implements a component license provider that returns a license whose key is the license message.
 * GetLicense calls GetLicenseData. When exceptions are allowed, a missing result becomes a default
 * license or a LicenseException. Otherwise it reads the state and message and saves the license
 * context at design time. It then notifies and, for design-time data in a rejected state, calls
 * ExitApplication. Subclasses change the outcome through the virtual lookup, notify, exit and
 * host-detection hooks.
 */
using System;
using System.ComponentModel;
using GrapeCity.Common.Resources;
using C1.Util.Licensing;

/// <summary>
/// Its key is the string it was built with, and Dispose releases nothing.
/// </summary>
internal class SimpleLicense : License
{
	string licenseKey;

	public override string LicenseKey => this.licenseKey;
	public SimpleLicense(string licenseKey)
	{
		this.licenseKey = licenseKey;
	}

	public override void Dispose()
	{
	}
}

internal class LicenseProviderBase<T> : LicenseProvider where T : ProductInfo, new()
{
	public sealed override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
	{
		ILicenseData<T> licenseData = null;
		try
		{
			licenseData = this.GetLicenseData(context, type, instance);
		}
		catch (Exception ex)
		{
			// Without allowExceptions the error is swallowed and null is returned below. IO and
			// access errors are rethrown as new exceptions of the same type, which lose the
			// original message and stack.
			if (allowExceptions)
			{
				if (ex is System.IO.IOException)
				{
					throw new System.IO.IOException();
				}
				if (ex is System.UnauthorizedAccessException)
				{
					throw new System.UnauthorizedAccessException();
				}
				throw;
			}
		}
		if (licenseData == null)
		{
			if (allowExceptions)
			{
				string text = null;
				// With a default license, the grant is reported as LicenseEdition.a and the text
				// comes from the license resources. Otherwise a resource message naming the
				// instance's type is used, and with neither the text stays null.
				licenseData = this.CreateDefaultLicenseData();
				if (licenseData != null)
				{
					this.NotifyLicenseGranted(licenseData.Product, LicenseEdition.a, licenseData, instance);
					text = LicenseResource.i((ProductInfo)licenseData.Product, licenseData.IsDesignTime, LicenseEdition.a, 0, out _);
				}
				else if (instance != null)
				{
					var s = LicenseManager.UsageMode == LicenseUsageMode.Runtime ? "RunNotExistBody" : "DesignNotExistBody";
					s = LicenseResource.aw.GetString(s, LicenseResource.ax);
					text = string.Format(s, instance.GetType().ToString());
				}
				throw new LicenseException(type, instance, text);
			}
			return null;
		}
		var product = licenseData.Product;
		licenseData.GetStateAndMessage(out var state, out var message);
		// At design time the context is passed on so the license key can be saved.
		if (context.UsageMode == LicenseUsageMode.Designtime)
		{
			this.ApplyLicenseContext(context);
		}
		if (allowExceptions)
		{
			if (this.ShouldNotify(product, state, licenseData, instance))
			{
				this.NotifyLicenseGranted(product, state, licenseData, instance);
			}
			// Only design-time data can end the process.
			if (licenseData.IsDesignTime && this.ShouldExit(product, state, licenseData, instance))
			{
				this.ExitApplication(product, state, licenseData, instance);
			}
		}
		return new SimpleLicense(message);
	}

	protected virtual ILicenseData<T> GetLicenseData(LicenseContext context, Type type, object instance)
	{
		// At run time, missing data or data in LicenseEdition.a falls back to design-time data
		// only when full trust is granted and the host looks like a designer. A failed demand or
		// any other error keeps the run-time result.
		if (context.UsageMode == LicenseUsageMode.Designtime)
		{
			return this.GetDesignTimeData();
		}
		var licenseData = this.GetRunTimeData();
		if (licenseData == null || licenseData.State == LicenseEdition.a)
		{
			try
			{
				new System.Security.PermissionSet(System.Security.Permissions.PermissionState.Unrestricted).Demand();
				if (this.IsDesignTimeHost())
				{
					return this.GetDesignTimeData();
				}
			}
			catch
			{
			}
		}
		return licenseData;
	}
	protected virtual ILicenseData<T> GetDesignTimeData() => LicenseResolver<T>.DesignTimeLicense;
	protected virtual ILicenseData<T> GetRunTimeData() => LicenseResolver<T>.RunTimeLicense;
	protected virtual void ApplyLicenseContext(LicenseContext context)
	{
		LicenseResolver<T>.SaveLicenseKey(context);
	}
	/// <summary>
	/// The notifier is static per closed type T, so only the first grant for each product type
	/// reaches OnLicenseValidated22.
	/// </summary>
	public virtual void NotifyLicenseGranted(T product, LicenseEdition state, ILicenseData<T> licenseData, object instance)
	{
		if (LicenseProviderBase<T>.grantNotifier == null)
		{
			LicenseProviderBase<T>.grantNotifier = new LicenseGrantNotifier(this, product, state, licenseData, instance);
		}
	}

	/// <summary>
	/// By default, every state except LicenseEdition.c is reported.
	/// </summary>
	protected virtual bool ShouldNotify(T product, LicenseEdition state, ILicenseData<T> licenseData, object instance) => state != LicenseEdition.c;

	protected virtual void OnLicenseValidated22(T product, LicenseEdition state, ILicenseData<T> licenseData, object instance)
	{
	}

	/// <summary>
	/// Returns the caption, the style and a body laid out as: text, blank line, summary, blank
	/// line, a further resource text, a dashed rule, then details with base date, machine and
	/// licensee.
	/// </summary>
	protected System.Tuple<string, LicenseStyle, string> BuildLicenseMessage(T product, LicenseEdition state, ILicenseData<T> licenseData)
	{
		var isDesignTime = licenseData.IsDesignTime;
		var remainingDays = licenseData.GetRemainingDays();
		var caption = LicenseResource.b();
		var style = LicenseResource.a(state);
		var text = LicenseResource.g((ProductInfo)product, isDesignTime, state, remainingDays);
		var summary = LicenseResource.i((ProductInfo)product, isDesignTime, state, remainingDays, out _);
		var c = LicenseResource.f();
		var text2 = LicenseResource.m((ProductInfo)product, isDesignTime, state, new System.DateTime?(licenseData.BaseDate), licenseData.Machine, licenseData.Licensee);
		var format = "{0}{4}{4}{1}{4}{4}{2}{4}--------------------------------------------------------------{4}{3}";
		var arg = System.Environment.NewLine;
		var t2 = string.Format(System.Globalization.CultureInfo.InvariantCulture, format, text, summary, c, text2, arg);
		return new System.Tuple<string, LicenseStyle, string>(caption, style, t2);
	}

	protected virtual bool ShouldExit(T product, LicenseEdition state, ILicenseData<T> licenseData, object instance)
	{
		// Ends the process for any state other than LicenseEdition.c or e.
		return state != LicenseEdition.c && state != LicenseEdition.e;
	}

	protected virtual void ExitApplication(T product, LicenseEdition state, ILicenseData<T> licenseData, object instance)
	{
		System.Environment.Exit(0);
	}

	/// <summary>
	/// Treats the host as a designer when the domain manager type is named VsAppDomainManager or
	/// the entry assembly name starts with UserControlTestContainer.
	/// </summary>
	protected virtual bool IsDesignTimeHost()
	{
		var domainManager = System.AppDomain.CurrentDomain.DomainManager;
		if (domainManager != null){
			if (string.CompareOrdinal(domainManager.GetType().Name, "VsAppDomainManager") == 0)
			{
				return true;
			}
		}
		var entryAssembly = System.Reflection.Assembly.GetEntryAssembly();
		if (entryAssembly != null && entryAssembly.FullName.StartsWith("UserControlTestContainer", System.StringComparison.OrdinalIgnoreCase))
		{
			return true;
		}
		return false;
	}

	protected virtual ILicenseData<T> CreateDefaultLicenseData() => null;

	/// <summary>
	/// Starts the license manager executable under the common application data folder through the
	/// shell, but only if the file exists.
	/// </summary>
	internal static void OpenLicenseManager()
	{
		var text = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "GrapeCity", "gclm", "gclm.exe");
		if (System.IO.File.Exists(text))
		{
			System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
			{
				FileName = text,
				UseShellExecute = true
			});
		}
	}

	static LicenseProviderBase<T>.LicenseGrantNotifier grantNotifier;

	private class LicenseGrantNotifier
	{
		public LicenseGrantNotifier(LicenseProviderBase<T> provider, T product, LicenseEdition state, ILicenseData<T> licenseData, object instance)
		{
			provider.OnLicenseValidated22(product, state, licenseData, instance);
		}
	}
}
