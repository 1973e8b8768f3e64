/// <summary>
/// Base for hosts that show a licence through LicenseDialog&lt;T&gt;: ShowLicenseDialog asks the
/// derived class's CanShowAbout whether ShowAboutBox becomes the About callback, and then shows the
/// dialog modally.
/// </summary>
abstract class LicenseDialogHost<T> : LicenseDialogBase<T>
	where T : LicenseUser, new()
{
	#region Methods
	
	protected abstract void ShowAboutBox();
	protected abstract bool CanShowAbout();
	
	protected override void ShowLicenseDialog(T info, LicenseType licenseType, LicenseContext<T> appInfo, object otherInfo)
	{
		LicenseDialog<T> dlg;
		if(this.CanShowAbout())
		{
			dlg = new LicenseDialog<T>(info, appInfo, ShowAboutBox);
		}
		else
		{
			// A null callback keeps the About button hidden.
			dlg = new LicenseDialog<T>(info, appInfo, null);
		}
		dlg.ShowDialog();
	}
	
	#endregion
	
}
