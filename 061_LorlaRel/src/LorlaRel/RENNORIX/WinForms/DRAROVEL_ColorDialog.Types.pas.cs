/*
 * Declares the dialog's child controls and the shared state read by the handlers in the other part
 * of the class. The wheel, sliders and palette are typed as Control and cast to their concrete
 * types where they are used.
 */
namespace LorlaRel.RENNORIX.WinForms {
	using System.Windows.Forms;

	public partial class DRAROVEL_ColorDialog : DRAROVEL_ModalForm
	{
		internal System.Windows.Forms.Button btnExpand;
		internal System.Windows.Forms.Control pnlWheel;
		internal System.Windows.Forms.Control pnlBrightness;
		internal System.Windows.Forms.Control pnlAlpha;
		internal System.Windows.Forms.Label lblPreview;
		internal DRAROVEL_ColorPreview cpPreview;
		internal System.Windows.Forms.Label lblAlpha;
		internal System.Windows.Forms.TextBox txtAlpha;
		internal System.Windows.Forms.Label lblRed;
		internal System.Windows.Forms.TextBox txtRed;
		internal System.Windows.Forms.Label lblGreen;
		internal System.Windows.Forms.TextBox txtGreen;
		internal System.Windows.Forms.Label lblBlue;
		internal System.Windows.Forms.TextBox txtBlue;
		internal System.Windows.Forms.Label lblHue;
		internal System.Windows.Forms.TextBox txtHue;
		internal System.Windows.Forms.Label lblSat;
		internal System.Windows.Forms.TextBox txtSat;
		internal System.Windows.Forms.Label lblLum;
		internal System.Windows.Forms.TextBox txtLum;
		internal System.Windows.Forms.Label lblHex;
		internal System.Windows.Forms.TextBox txtHex;
		internal System.Windows.Forms.RadioButton rbnPalette1;
		internal System.Windows.Forms.RadioButton rbnPalette2;
		internal System.Windows.Forms.Control pnlPalette;
		/// <summary>
		/// True while code is writing the controls. The text-box handlers return at once while it
		/// is set.
		/// </summary>
		internal  bool fUpdating;
		/// <summary>
		/// Client widths computed in initControls for the collapsed and the expanded palette.
		/// </summary>
		internal  int iNarrowWidth;
		internal  int iWideWidth;
	}
}
