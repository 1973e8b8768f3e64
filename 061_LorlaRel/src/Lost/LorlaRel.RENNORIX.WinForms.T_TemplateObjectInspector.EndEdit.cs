namespace LorlaRel.RENNORIX.WinForms
{
	using System.Windows.Forms;

	public partial class T_TemplateObjectInspector
	{
		/// <summary>
		///   Ends a pending edit: if an editor of the inspector holds the focus, the focus moves to
		///   _control, so the editor's Leave raises ExitEvent and the designer takes its value.
		/// </summary>
		/// <param name="_control">
		///   control that takes the focus
		/// </param>
		public void EndEdit(
		    Control _control
		)
		{
			if ( ( _control == null ) || !ContainsFocus )
				return ;

			_control.Focus() ;
		}
	}
}
