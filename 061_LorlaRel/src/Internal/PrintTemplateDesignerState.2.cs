/*
 * Keeps the print template designer's Active and Modified flags, the designer form, its parent
 * control, a TextBox editor and whether that editor is shown. Copies of the struct share the same
 * control objects.
 */
using LorlaRel.RENNORIX;

namespace Internal {
	internal struct PrintTemplateDesignerState {
		internal bool Active ;
		internal bool Modified ;
		internal LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintTemplateDesignerForm Designer ;
		internal System.Windows.Forms.Control ParentControl ;
		internal System.Windows.Forms.TextBox Editor ;
		internal bool EditorVisible ;
	}
}
