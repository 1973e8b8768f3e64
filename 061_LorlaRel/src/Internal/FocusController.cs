namespace Internal 
{
	/// <summary>
	/// Internal controller used for propagating focus change to parent form
	/// </summary>
	internal class FocusController
	{
		/// <summary>
		/// Restore focus on the parent form.
		/// </summary>
		public static void RestoreFocus()
		{
            // Puts focus back on the stored control in the stored form; assigning is skipped when
            // it is already active.
            if (LorlaRel.RENNORIX.WinForms.__Global.Settings.Source.ActiveControl != LorlaRel.RENNORIX.WinForms.__Global.Settings.Utils)
                LorlaRel.RENNORIX.WinForms.__Global.Settings.Source.ActiveControl = LorlaRel.RENNORIX.WinForms.__Global.Settings.Utils;
		}
	}
}
