/*
 * Implements the LicenseProvider hook. GetLicense asks ResolveLicense for license data, chosen as
 * design-time or run-time data from the LicenseContext, and returns a SimpleLicense whose key is
 * the status text. When exceptions are allowed, a non-activated status triggers a one-time
 * OnLicenseValidated notification, and an invalid design-time license ends the process. Missing
 * data either returns null or throws a LicenseException whose message comes from the fallback
 * license or from a resource string. Subclasses change each step through the protected virtual
 * hooks.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using GrapeCity.Common.Resources;

internal class LicenseProviderBase<T> : LicenseProvider where T : ProductInfo, new()
{
	/// <summary>
	/// The field is static per closed generic type, so OnLicenseValidated runs at most once per T
	/// in the process. The LicenseNotifier constructor makes the call, and the stored instance only
	/// records that it has happened.
	/// </summary>
	private static LicenseNotifier notifier;

	#region License Validation
	public sealed override License GetLicense(LicenseContext context, Type type, object targetType,
		bool allowExceptions)
	{
		LicenseData<T> validity = null;

		try
		{
			validity = ResolveLicense(context, type, targetType);
		}
		catch (Exception ex)
		{
			// When allowExceptions is false, any failure is swallowed and handled as no license.
			// IO and access failures are rethrown as new exceptions without the original message;
			// all other exceptions are rethrown unchanged.
			if (allowExceptions)
			{
				if (ex is IOException)
				{
					throw new IOException();
				}
				if (ex is UnauthorizedAccessException)
				{
					throw new UnauthorizedAccessException();
				}
				throw;
			}
		}

		// check result value
		if (validity == null)
		{
			if (allowExceptions)
			{
				string msg = null;
				var infoGetter = CreateFallbackLicense();
				if (infoGetter != null)
				{
					NotifyLicenseActivated(infoGetter.Product, LicenseStatus.NotFound, infoGetter, targetType);
					LicenseErrorInfo errorInfo;
					msg = LicenseResource.GetUnlicensedMessage(infoGetter.Product,
						infoGetter.IsDesignTime,
						LicenseStatus.NotFound, 0, out errorInfo);
				}
				else if (targetType != null)
				{
					// The resource key is either RunNotExistBody or DesignNotExistBody, chosen by
					// the global LicenseManager usage mode rather than by the context; the message
					// names the runtime type of the object in targetType.
					var key = (LicenseManager.UsageMode == LicenseUsageMode.Runtime ? "Run" : "Design") +
							  "NotExistBody";
					key = LicenseResource.Resources.GetString(key, LicenseResource.Culture);
					msg = string.Format(key, targetType.GetType().ToString());
				}
				throw new LicenseException(type, targetType, msg);
			}
			else
			{
				return null;
			}
		}

		var product = validity.Product;
		validity.GetStatus(out LicenseStatus status, out string statusName);
		// Design-time contexts are also passed to WriteLicenseContext, and this happens before any
		// notification or exit.
		if (context.UsageMode == LicenseUsageMode.Designtime)
		{
			WriteLicenseContext(context);
		}

		if (allowExceptions)
		{
			if (IsRegistrationNeeded(product, status, validity, targetType))
			{
				NotifyLicenseActivated(product, status, validity, targetType);
			}

			// Only design-time data can end the process; an invalid run-time license still returns
			// a SimpleLicense.
			if (validity.IsDesignTime)
			{
				if (IsLicenseInvalid(product, status, validity, targetType))
				{
					ExitApplication(product, status, validity, targetType);
				}
			}
		}

		// statusName becomes LicenseKey, e.g. "Trial License, Activated (12 days left)".
		return new SimpleLicense(statusName);
	}

	/// <summary>
	/// Get License Data
	/// </summary>
	/// <param name="context"></param>
	/// <param name="type"></param>
	/// <param name="targetType"></param>
	/// <returns></returns>
	protected virtual LicenseData<T> ResolveLicense(LicenseContext context, Type type, object targetType)
	{
		if (context.UsageMode == LicenseUsageMode.Designtime)
		{
			return GetDesignTimeLicense();
		}

		var validity = GetRunTimeLicense();
		// When no run-time license is found, a full-trust demand guards the designer check. If the
		// demand fails or no designer is detected, the null or NotFound run-time result is
		// returned.
		if (validity == null || validity.Status == LicenseStatus.NotFound)
		{
			try
			{
				new PermissionSet(PermissionState.Unrestricted).Demand();
				if (IsDesignerHosted())
				{
					return GetDesignTimeLicense();
				}
			}
			catch
			{
				/* nop */
			}
		}

		return validity;
	}

	protected virtual LicenseData<T> GetDesignTimeLicense()
	{
		return LicenseRegistry<T>.DesignTimeLicense;
	}

	protected virtual LicenseData<T> GetRunTimeLicense()
	{
		return LicenseRegistry<T>.RunTimeLicense;
	}

	protected virtual void WriteLicenseContext(LicenseContext context)
	{
		LicenseRegistry<T>.SetLicenseContext(context);
	}

	public virtual void NotifyLicenseActivated(T product, LicenseStatus status, LicenseData<T> validity, object targetType)
	{
		if (notifier == null)
		{
			notifier = new LicenseNotifier(this, product, status, validity, targetType);
		}
	}

	protected virtual bool IsRegistrationNeeded(T product, LicenseStatus status, LicenseData<T> validity, object targetType)
	{
		// Every status other than Activated asks for a notification, TrialActivated included.
		return (!(status == LicenseStatus.Activated));
	}

	protected virtual void OnLicenseValidated(T product, LicenseStatus status, LicenseData<T> validity, object targetType)
	{
	}

	/// <summary>
	/// Builds a tuple of dialog title, badge and body. The body is the primary message, the
	/// unlicensed message and the machine-code text, followed by a dashed rule and the licensed-to
	/// text.
	/// </summary>
	protected Tuple<string, LicenseBadge, string> BuildLicenseReport(T product, LicenseStatus status,
		LicenseData<T> validity)
	{
		var designTime = validity.IsDesignTime;
		var remaining = validity.GetRemainingDays();
		var dialogTitle = LicenseResource.GetDialogTitle();
		var messageType = LicenseResource.GetMessageType(status);
		var primaryMessagePart = LicenseResource.GetPrimaryMessagePart(product, designTime, status,
			remaining);
		LicenseErrorInfo errorInfo;
		var unlicensedMessage = LicenseResource.GetUnlicensedMessage(product, designTime, status,
			remaining, out errorInfo);
		var machineCodeMessage = LicenseResource.GetMachineCodeMessage();
		var licenseToDateMessage = LicenseResource.GetLicenseToMessage(product, designTime, status,
			validity.BaseDate,
			validity.Host,
			validity.ProductName);
		var detailed = string.Format(System.Globalization.CultureInfo.InvariantCulture,
			"{0}" + Environment.NewLine + Environment.NewLine
			+ "{1}" + Environment.NewLine + Environment.NewLine
			+ "{2}" + Environment.NewLine
			+ "--------------------------------------------------------------" + Environment.NewLine + "{3}",
			primaryMessagePart, unlicensedMessage, machineCodeMessage, licenseToDateMessage);
		return new Tuple<string, LicenseBadge, string>(dialogTitle, messageType, detailed);
	}

	protected virtual bool IsLicenseInvalid(T product, LicenseStatus status, LicenseData<T> validity, object targetType)
	{
		// Only Activated and TrialActivated pass; NotFound, Invalid, Expired and TrialExpired all
		// count as invalid.
		return status != LicenseStatus.Activated && !(status == LicenseStatus.TrialActivated);
	}

	protected virtual void ExitApplication(T product, LicenseStatus status, LicenseData<T> validity, object targetType)
	{
		// Ends the process with exit code 0 and does not return.
		Environment.Exit(0);
	}

	protected virtual bool IsDesignerHosted()
	{
		AppDomainManager domainManager = AppDomain.CurrentDomain.DomainManager;
		// A host is treated as a designer when the AppDomain manager's type is named
		// VsAppDomainManager or when the entry assembly's name begins with
		// UserControlTestContainer.
		if (domainManager != null && string.CompareOrdinal(domainManager.GetType().Name, "VsAppDomainManager") == 0)
		{
			return true;
		}

		Assembly entry = Assembly.GetEntryAssembly();
		if (entry != null && entry.FullName.StartsWith("UserControlTestContainer", StringComparison.OrdinalIgnoreCase))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Null here makes GetLicense build its message from resources, or throw without a message when
	/// targetType is null.
	/// </summary>
	protected virtual LicenseData<T> CreateFallbackLicense()
	{
		return null;
	}

	internal static void LaunchLicenseManager()
	{
		// Starts the license manager executable from the common application data folder through
		// the shell, and only if the file exists.
		var exec = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
			"GrapeCity", "gclm", "gclm.exe");
		if (File.Exists(exec))
		{
			System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
			{
				FileName = exec,
				UseShellExecute = true
			});
		}
	}
	#endregion License Validation

	private class LicenseNotifier
	{
		public LicenseNotifier(LicenseProviderBase<T> owner, T product, LicenseStatus status, LicenseData<T> validity, object targetType)
		{
			owner.OnLicenseValidated(product, status, validity, targetType);
		}
	}
}
