using System;
using System.Globalization;
using System.Resources;

namespace GrapeCity.Common.Resources
{
	/// <summary>
	/// Texts of the license messages. Resources is the manager of the localized texts (the Japanese
	/// one is set by ProductLicenseManager); the English texts are built in.
	/// </summary>
	internal static class LicenseResource
	{
		/// <summary>
		/// Resources and Culture can be replaced; every text below is the built-in English one,
		/// formatted with CurrentCulture or InvariantCulture.
		/// </summary>
		public static ResourceManager Resources { get; set; } = new ResourceManager("GrapeCity.Common.Resources.LicenseResource", typeof(LicenseResource).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string GetDialogTitle()
		{
			return "License";
		}

		public static LicenseBadge GetMessageType(LicenseStatus status)
		{
			// Only a full license is informational and a running evaluation only warns; every
			// other status, including any not named here, is shown as an error.
			switch (status)
			{
				case LicenseStatus.Activated:
					return LicenseBadge.Information;
				case LicenseStatus.TrialActivated:
					return LicenseBadge.Warning;
				default:
					return LicenseBadge.Error;
			}
		}

		public static string GetPrimaryMessagePart(ProductInfo product, bool designTime, LicenseStatus status, int remaining)
		{
			switch (status)
			{
				case LicenseStatus.Activated:
					return string.Format(CultureInfo.CurrentCulture, "{0} is licensed.", product.ProductName);
				case LicenseStatus.TrialActivated:
					// remaining is printed as given, so zero or a negative count shows as it is.
					return string.Format(CultureInfo.CurrentCulture, "{0}: evaluation, {1} days left.", product.ProductName, remaining);
				case LicenseStatus.TrialExpired:
					return string.Format(CultureInfo.CurrentCulture, "{0}: the evaluation has expired.", product.ProductName);
				case LicenseStatus.Expired:
					return string.Format(CultureInfo.CurrentCulture, "{0}: the license does not cover this version.", product.ProductName);
				case LicenseStatus.Invalid:
					return string.Format(CultureInfo.CurrentCulture, "{0}: the license key is invalid.", product.ProductName);
			}
			// Any status not matched above ends here with the not-found text.
			return string.Format(CultureInfo.CurrentCulture, "{0}: no license was found.", product.ProductName);
		}

		/// <summary>
		/// Empty for a valid license or a running evaluation; otherwise what to do, with its error number.
		/// </summary>
		public static string GetUnlicensedMessage(ProductInfo product, bool designTime, LicenseStatus status, int remaining, out LicenseErrorInfo errorInfo)
		{
			// The code is the status's enum value. It is set even when the message is empty, so
			// callers always get an errorInfo.
			errorInfo = new LicenseErrorInfo { Code = (int)status };
			if (status == LicenseStatus.Activated || status == LicenseStatus.TrialActivated)
			{
				return string.Empty;
			}
			// D3 pads the code to three digits: status value 4 prints "Error 01-004", and a code
			// of 1000 or more prints all its digits.
			return string.Format(CultureInfo.CurrentCulture, "{0} is not licensed on this machine ({1}). Activate a license key with the license manager. Error 01-{2:D3}.",
				product.ProductName, designTime ? "design time" : "run time", errorInfo.Code);
		}

		public static string GetMachineCodeMessage()
		{
			return "Machine: " + Environment.MachineName;
		}

		public static string GetLicenseToMessage(ProductInfo product, bool designTime, LicenseStatus status, DateTime baseDate, string host, string productName)
		{
			// Only a valid license or a running evaluation has a licensee line.
			if (status != LicenseStatus.Activated && status != LicenseStatus.TrialActivated)
			{
				return string.Empty;
			}
			// The invariant culture keeps the date as yyyy-MM-dd under any user culture. A null
			// productName falls back to the product's own name.
			return string.Format(CultureInfo.InvariantCulture, "Licensed to {0} on {1} since {2:yyyy-MM-dd}", productName ?? product.ProductName, host, baseDate);
		}
	}
}
