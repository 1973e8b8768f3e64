/*
 * Opens the license dialog for a component, passing the About box action only when a subclass says
 * it can show one.
 */
using System.Windows.Forms;
using GrapeCity.Common.Resources;

internal abstract class LicenseDialogLauncher<T> : BrandingLicenser<T> where T : BrandingComponent, new()
{
    protected abstract void ShowAboutBox();
    protected abstract bool CanShowAboutBox();

    protected override void ShowDialog(T component, LicenseState designType, ILicenseSource<T> licenser, object user)
    {
        LicenseDialog<T> dialog;
        if (this.CanShowAboutBox())
        {
            dialog = new LicenseDialog<T>(component, licenser, ShowAboutBox);
        }
        else
        {
            // A null action hides the About button.
            dialog = new LicenseDialog<T>(component, licenser, null);
        }
        // Blocks until the dialog closes.
        dialog.ShowDialog();
    }
}
