/*
 * Shows the license dialog for this license manager, offering the About button only when the
 * subclass reports an about box, which ShowAboutBox then opens.
 */
using System;
using System.Windows.Forms;

internal abstract class LicenseFormBase<T> : LicenseManager<T> where T : ProductInfo, new()
{
    protected override void ShowLicenseDialog(T productInfo, LicenseType licenseType, LicenseKeyValidator<T> validator, object arg)
    {
        LicenseDialog<T> licenseDialog;
        if (this.HasAboutBox())
        {
            licenseDialog = new LicenseDialog<T>(productInfo, validator, new Action(ShowAboutBox));
        }
        else
        {
            licenseDialog = new LicenseDialog<T>(productInfo, validator, null);
        }
        // Modal call: it blocks until the user closes the dialog.
        licenseDialog.ShowDialog();
    }

    protected abstract void ShowAboutBox();

    protected abstract bool HasAboutBox();
}
