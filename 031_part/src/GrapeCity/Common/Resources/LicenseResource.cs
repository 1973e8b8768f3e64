using System;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace GrapeCity.Common.Resources
{
    /// <summary>
    /// Texts and icons of the license dialog.
    /// </summary>
    internal static class LicenseResource
    {
        public static Image InformationIcon
        {
            // ToBitmap makes a new Bitmap on every get, so each caller owns the image it receives
            // and disposes it.
            get { return SystemIcons.Information.ToBitmap(); }
        }

        public static Image WarningIcon
        {
            get { return SystemIcons.Warning.ToBitmap(); }
        }

        public static Image ErrorIcon
        {
            get { return SystemIcons.Error.ToBitmap(); }
        }

        /// <summary>
        /// The dialog's icon as an .ico stream.
        /// </summary>
        public static Stream DialogIcon
        {
            get
            {
                // A new stream on every get, owned and disposed by the caller. It is rewound to 0
                // after Save so a reader starts at the icon's first byte.
                var stream = new MemoryStream();
                SystemIcons.Shield.Save(stream);
                stream.Position = 0;
                return stream;
            }
        }

        /// <summary>
        /// Any type not listed here, including a value outside the enum, gets LicenseSeverity.None.
        /// </summary>
        public static LicenseSeverity GetSeverity(LicenseType type)
        {
            switch (type)
            {
                case LicenseType.Runtime:
                case LicenseType.Design:
                    return LicenseSeverity.Information;
                case LicenseType.Evaluation:
                    return LicenseSeverity.Warning;
                case LicenseType.None:
                case LicenseType.Invalid:
                case LicenseType.EvaluationExpired:
                    return LicenseSeverity.Error;
            }
            return LicenseSeverity.None;
        }

        public static string GetDialogTitle()
        {
            return "License";
        }

        /// <summary>
        /// product must not be null. daysLeft shows only for Evaluation. Runtime, Design and any
        /// other type fall through to the licensed text.
        /// </summary>
        public static string GetHeaderText(ProductInfo product, bool isTrial, LicenseType type, int daysLeft)
        {
            switch (type)
            {
                case LicenseType.Evaluation:
                    return string.Format(CultureInfo.CurrentCulture, "{0}: evaluation, {1} days left.", product.ProductName, daysLeft);
                case LicenseType.EvaluationExpired:
                    return string.Format(CultureInfo.CurrentCulture, "{0}: the evaluation has expired.", product.ProductName);
                case LicenseType.Invalid:
                    return string.Format(CultureInfo.CurrentCulture, "{0}: the license key is invalid.", product.ProductName);
                case LicenseType.None:
                    return string.Format(CultureInfo.CurrentCulture, "{0}: no license key, the license is invalid.", product.ProductName);
            }
            return string.Format(CultureInfo.CurrentCulture, "{0} is licensed.", product.ProductName);
        }

        public static string GetBodyText(ProductInfo product, bool isTrial, LicenseType type, int daysLeft, out LinkKind linkKind)
        {
            // A trial takes the purchase text whatever the type is. linkKind is set on every path,
            // and for a licensed copy the body is empty.
            if (isTrial)
            {
                linkKind = LinkKind.Purchase;
                return "This copy runs for evaluation. Purchase a license and activate it to go on using it.";
            }
            if (type == LicenseType.Invalid || type == LicenseType.None)
            {
                linkKind = LinkKind.Support;
                return "No valid license key was found for this product. Activate a purchased key, or ask support.";
            }
            linkKind = LinkKind.None;
            return string.Empty;
        }

        public static string GetActivateLinkText()
        {
            return "Activate a license key";
        }

        public static string GetWebLinkText(LinkKind kind)
        {
            // LinkKind.None or any unlisted kind gives an empty caption.
            switch (kind)
            {
                case LinkKind.HomePage: return "Home page";
                case LinkKind.Support: return "Support";
                case LinkKind.Documentation: return "Documentation";
                case LinkKind.Forum: return "Forum";
                case LinkKind.Purchase: return "Purchase";
            }
            return string.Empty;
        }

        public static string GetAboutButtonText()
        {
            // The ampersand makes Alt+A the button's mnemonic.
            return "&About";
        }

        public static string GetDetailHeaderText()
        {
            return "Details:";
        }

        public static string GetDetailText(ProductInfo product, bool isTrial, LicenseType type, DateTime baseDate, Calendar calendar, TimeZoneInfo timeZone)
        {
            // Invariant culture keeps the text the same in every locale. The year, month and day
            // come from the given calendar, and month 3 day 5 prints as 03-05. baseDate is not
            // converted: the time zone's Id is only printed.
            return string.Format(CultureInfo.InvariantCulture, "Product: {0}\r\nProduct id: {1}\r\nLicense: {2}\r\nSince: {3}-{4:00}-{5:00} ({6})",
                product.ProductName, product.ProductId, type, calendar.GetYear(baseDate), calendar.GetMonth(baseDate), calendar.GetDayOfMonth(baseDate), timeZone.Id);
        }

        public static string GetOkButtonText()
        {
            return "OK";
        }
    }
}
