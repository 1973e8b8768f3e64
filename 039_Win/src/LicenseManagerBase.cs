using System.Windows.Forms;

/// <summary>
/// Shows the license message of product T once its license is validated, with an about box when
/// the product has one.
/// </summary>
internal abstract class LicenseManagerBase<T> : LicenseProviderBase<T> where T : ProductInfo, new()
{
	protected abstract bool HasAboutBox();

	protected abstract void ShowAboutBox();

	/// <summary>
	/// An activated license shows nothing; any other state shows the report (title, icon, text).
	/// </summary>
	protected override void OnLicenseValidated(T product, LicenseStatus status, LicenseData<T> validity, object targetType)
	{
		if (status == LicenseStatus.Activated)
		{
			return;
		}
		var report = BuildLicenseReport(product, status, validity);
		MessageBoxIcon icon = report.Item2 == LicenseBadge.Information ? MessageBoxIcon.Information
			: report.Item2 == LicenseBadge.Warning ? MessageBoxIcon.Warning : MessageBoxIcon.Error;
		if (HasAboutBox())
		{
			if (MessageBox.Show(report.Item3 + "\r\n\r\nShow the about box?", report.Item1, MessageBoxButtons.YesNo, icon) == DialogResult.Yes)
			{
				ShowAboutBox();
			}
		}
		else
		{
			MessageBox.Show(report.Item3, report.Item1, MessageBoxButtons.OK, icon);
		}
	}
}
