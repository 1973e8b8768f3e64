/// <summary>
/// Windows.Forms にダイアログボックスを提供するライセンスチェッカー
/// </summary>
/// <typeparam name="T"></typeparam>
internal abstract class LicenseDialogPresenter<T> : LicenseProviderBase<T> where T : ProductBase, new()
{
    /// <summary>
    /// Passed to the dialog as the About callback, but only when HasAboutBox returns true.
    /// </summary>
    protected abstract void ShowAboutBox();
    protected abstract bool HasAboutBox();

    /// <summary>
    /// インスタンス生成時に顧客に表示するダイアログボックス
    /// </summary>
    /// <param name="product"></param>
    /// <param name="type"></param>
    /// <param name="license"></param>
    /// <param name="designmode"></param>
    protected override void OnLicenseActivated22(T product, LicenseState type, ILicense<T> license, object designmode)
    {
        LicenseDialog<T> dlg;
        if (this.HasAboutBox())
        {
            dlg = new LicenseDialog<T>(product, license, this.ShowAboutBox);
        }
        else
        {
            dlg = new LicenseDialog<T>(product, license, null);
        }

        // Blocks until the user closes the dialog with OK, Enter or Esc.
        dlg.ShowDialog();
    }
}
