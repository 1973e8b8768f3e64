namespace Internal
{
using System.Windows.Forms ;

using LorlaRel.RENNORIX ;
using LorlaRel.RENNORIX.WinForms ;
using LorlaRel.RTL;

internal class rE8 : System.Windows.Forms.TabControl
{
	///<summary>
	///   Marks the left and right arrow keys as handled.
	///</summary>
	protected override void OnKeyDown( KeyEventArgs _e )
	{
		// Left and Right are marked handled before the base handler runs, which is meant to keep
		// them from switching tabs.
		switch (_e.KeyCode)
		{
			case Keys.Left:
			case Keys.Right:
				_e.Handled = true;
				break;
		}
		base.OnKeyDown(_e);
	}
  }
}
