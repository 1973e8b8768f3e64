/*
 * Makes the Settings.Utils control the active control of Settings.Source, and assigns it only when
 * some other control is active.
 */
namespace Internal
{
using System.Windows.Forms;

using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using LorlaRel.RTL;

	internal class AED
	{
		public static void ActivateControl()
		{
			if (LorlaRel.RENNORIX.WinForms.__Global.Settings.Source.ActiveControl != LorlaRel.RENNORIX.WinForms.__Global.Settings.Utils)
				LorlaRel.RENNORIX.WinForms.__Global.Settings.Source.ActiveControl = LorlaRel.RENNORIX.WinForms.__Global.Settings.Utils;
		}
	}
}
