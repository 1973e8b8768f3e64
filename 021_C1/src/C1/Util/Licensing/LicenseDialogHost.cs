/*
 * Shows the license dialog modally from the OnLicenseValidated22 override. The About button is
 * wired to ShowAboutBox only when CanShowAboutBox returns true; otherwise the dialog gets a null
 * callback and hides that button.
 */
#pragma warning disable
namespace C1.Util.Licensing
{
    // Encapsulates license validation and user dialogs
    abstract class LicenseDialogHost<T> : LicenseProviderBase<T> where T : ProductInfo, new()
    {
        protected abstract void ShowAboutBox();

        protected abstract bool CanShowAboutBox();

        protected override void OnLicenseValidated22(T product, LicenseEdition edition, ILicenseData<T> licenseData, object context)
        {
            if (CanShowAboutBox())
                new LicenseDialog<T>(product, licenseData, new System.Action(ShowAboutBox)).ShowDialog();
            else
                new LicenseDialog<T>(product, licenseData, null).ShowDialog();
        }
    }
}
