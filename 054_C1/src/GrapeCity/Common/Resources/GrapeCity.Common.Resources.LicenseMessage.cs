/*
 * Supplies the resource key names that LicenseResource passes to ResourceStore.GetString; each
 * constant's value equals its own name and must match a key in the resources. GetHeaderMessage and
 * GetBodyMessage choose a Design* key when designerSupported is false and a Run* key otherwise,
 * switching on LicenseState; GetHelpLink maps a HelpLinkKind to a DesignLink* key.
 */
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Resources;
using System.Windows.Forms;

namespace GrapeCity.Common.Resources
{
    internal static partial class LicenseResource
    {
        private const string DialogText = "DialogText";
        private const string OKButtonText = "OKButtonText";
        /// <summary>
        /// This key is formatted with the access key prefix as its only argument;
        /// GetAboutButtonText passes '&amp;'.
        /// </summary>
        private const string AboutButtonText = "AboutButtonText";
        /// <summary>
        /// Header keys receive the product name and separator as arguments, while the NotExist and
        /// Invalid bodies are read without arguments.
        /// </summary>
        private const string DesignNotExistHeader = "DesignNotExistHeader";
        private const string DesignNotExistBody = "DesignNotExistBody";
        private const string DesignInvalidHeader = "DesignInvalidHeader";
        private const string DesignInvalidBody = "DesignInvalidBody";
        /// <summary>
        /// The trial header also takes the remaining days. For more than three days, the body is
        /// FAQ or Activation, chosen by a Random seeded with the current second; for three days or
        /// fewer it is Shop, so trialDays 2 gives DesignTrialNotExpiredBodyShop.
        /// </summary>
        private const string DesignTrialNotExpiredHeader = "DesignTrialNotExpiredHeader";
        private const string DesignTrialNotExpiredBodyFAQ = "DesignTrialNotExpiredBodyFAQ";
        private const string DesignTrialNotExpiredBodyActivation = "DesignTrialNotExpiredBodyActivation";
        private const string DesignTrialNotExpiredBodyShop = "DesignTrialNotExpiredBodyShop";
        private const string DesignTrialExpiredHeader = "DesignTrialExpiredHeader";
        /// <summary>
        /// GetBodyMessage formats this with the separator three times and sets HelpLinkKind.Shop.
        /// </summary>
        private const string DesignTrialExpiredBody = "DesignTrialExpiredBody";
        private const string DesignProductExpiredHeader = "DesignProductExpiredHeader";
        private const string DesignProductExpiredBody = "DesignProductExpiredBody";
        private const string DesignProductActivatedHeader = "DesignProductActivatedHeader";
        private const string DesignProductActivatedBody = "DesignProductActivatedBody";
        private const string DesignLinkRunActivateTool = "DesignLinkRunActivateTool";
        /// <summary>
        /// GetHelpLink chooses these keys. HelpLinkKind.None, which run-time bodies and the
        /// activated design body leave in place, makes it throw InvalidOperationException.
        /// </summary>
        private const string DesignLinkFAQ = "DesignLinkFAQ";
        private const string DesignLinkActivation = "DesignLinkActivation";
        private const string DesignLinkShop = "DesignLinkShop";
        private const string DesignLinkHowToActivate = "DesignLinkHowToActivate";
        private const string DesignLinkLicenseRenewal = "DesignLinkLicenseRenewal";
        /// <summary>
        /// Unknown states fall to the Invalid key in both families through the default label.
        /// </summary>
        private const string RunNotExistHeader = "RunNotExistHeader";
        private const string RunNotExistBody = "RunNotExistBody";
        private const string RunInvalidHeader = "RunInvalidHeader";
        private const string RunInvalidBody = "RunInvalidBody";
        private const string RunTrialNotExpiredHeader = "RunTrialNotExpiredHeader";
        private const string RunTrialNotExpiredBody = "RunTrialNotExpiredBody";
        /// <summary>
        /// The run-time trial headers omit the product name.
        /// </summary>
        private const string RunTrialExpiredHeader = "RunTrialExpiredHeader";
        private const string RunTrialExpiredBody = "RunTrialExpiredBody";
        private const string RunProductExpiredHeader = "RunProductExpiredHeader";
        private const string RunProductExpiredBody = "RunProductExpiredBody";
        private const string RunProductActivatedHeader = "RunProductActivatedHeader";
        private const string RunProductActivatedBody = "RunProductActivatedBody";
        private const string RunBodyDetailHeader = "RunBodyDetailHeader";
        private const string RunBodyDetailAssembly = "RunBodyDetailAssembly";
        private const string RunBodyDetailAssemblyVersion = "RunBodyDetailAssemblyVersion";
        /// <summary>
        /// The machine and date lines are skipped for NotExist and Invalid, for an empty machine
        /// name, and for a null or MinValue date; the date is formatted as yyyy-MM-dd.
        /// </summary>
        private const string RunBodyDetailBuildDate = "RunBodyDetailBuildDate";
        private const string RunBodyDetailBuildMachine = "RunBodyDetailBuildMachine";
        /// <summary>
        /// The product key is shown only for the trial and activated states, split into groups of
        /// four; for example, ABCDEFGHIJ becomes ABCD-EFGH-IJ.
        /// </summary>
        private const string RunBodyDetailProductKey = "RunBodyDetailProductKey";
        /// <summary>
        /// The code is 01, a hyphen, then the id padded to three digits; for example, id 7 gives
        /// 01-007.
        /// </summary>
        private const string ErrorCodeMessage = "ErrorCodeMessage";
        private const string Exception_NoLicense = "Exception_NoLicense";
        private const string Exception_LicenseNotExist = "Exception_LicenseNotExist";
        private const string Exception_LicenseInvalid = "Exception_LicenseInvalid";
        private const string Exception_LicenseExpired = "Exception_LicenseExpired";
    }
}
