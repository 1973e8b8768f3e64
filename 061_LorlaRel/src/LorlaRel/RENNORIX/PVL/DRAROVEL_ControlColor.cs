/*
 * Implements a modal color picker: a hue wheel with value and alpha bars, a hex edit, an alpha
 * edit, numeric edits for RGB and for HSL, HSV, CMYK and HCL on panels that swap with the notation
 * combo, and a grid of palette swatches that a second combo refills. The chosen color is held by
 * the pnlColorPriview swatch, which the Color property reads and writes. Most input paths write
 * the RGB edits; refreshColor then rebuilds the swatch and bars from them, and updateCoords
 * refills the other notations. The __loopChange flag is raised by lockChange and dropped by
 * unlockChange, and it keeps edit handlers from reacting to text the code itself writes. Execute
 * seeds every control from a starting color under that flag and then shows the form modally.
 */
using System;

namespace LorlaRel.RENNORIX.PVL
{
	/// <summary>
	/// Color-picker form built on the modal form base. It keeps no color state of its own apart
	/// from the re-entrancy flag, the remembered notation caption and the layout sizes. The current
	/// color lives in the pnlColorPriview swatch, and the other controls are refreshed from the RGB
	/// edits or from that swatch.
	/// </summary>
	public class DRAROVEL_ControlColor
		: DRAROVEL_PvlModalForm
	{
		#region MetaClass
        #pragma warning disable 1591
		/// <summary>
		/// Type descriptor for the dialog: it reports DRAROVEL_ControlColor as the actual type and
		/// creates instances for a given parent, so code that holds only the descriptor can build
		/// this form.
		/// </summary>
		public new class MetaClass : DRAROVEL_PvlModalForm.MetaClass
		{
			/// <summary>
			/// One shared descriptor; GetMetaClass hands out this same object for every dialog.
			/// </summary>
			public static readonly DRAROVEL_ControlColor.MetaClass
				Instance = new DRAROVEL_ControlColor.MetaClass();

            protected internal MetaClass() : base()
			{
			}

			public override System.Type ActualType()
			{
				return typeof(DRAROVEL_ControlColor);
			}

			/// <summary>
			/// Builds a new dialog owned by _parent, exactly as the public constructor does.
			/// </summary>
			public override object @new(object _parent)
			{
				return new DRAROVEL_ControlColor(_parent);
			}
		}
		#pragma warning restore 1591
		#endregion

		#region Constants

		/// <summary>
		/// Side of one palette swatch before scaling. It also sizes the palette area: the combo is
		/// eleven swatch widths wide with half a horizontal margin after each, so with HMargin 8 it
		/// gets round(11 * (17 + 4)) = 231.
		/// </summary>
		public const int PREVIEW_SIZE = 17;

		#endregion

		#region Variables

		/// <summary>
		/// Re-entrancy flag. While it is true, every edit handler (RGB, alpha, hex, hue,
		/// saturation, lightness, value, CMYK, HCL) returns at once. Text that one handler writes
		/// into another edit therefore does not start a second conversion that feeds back into the
		/// edits being written.
		/// </summary>
		private bool							__loopChange;
		/// <summary>
		/// Caption of the notation selected before the last change. cmbColorTypeChange compares it
		/// with the new caption to skip repeats and to tell whether the alpha edit already holds a
		/// percentage or still a 0 to 255 byte.
		/// </summary>
		private string							__oldCmbText;

		/// <summary>
		/// Swatch grid indexed [row][column]. Rows may be shorter than the widest row in use; cells
		/// that no palette fills keep DRAROVEL_Color.None, and previewClick ignores them.
		/// </summary>
		private	DRAROVEL_PvlColorPreview    [][]	preview;
		private	DRAROVEL_PvlColorWheel				colorWheel;
		private	DRAROVEL_PvlLabel					lblColorValue;
		private	DRAROVEL_PvlColorBar				clrValue;
		private	DRAROVEL_PvlLabel					lblColorAlpha;
		private	DRAROVEL_PvlColorBar				clrAlpha;
		private	DRAROVEL_PvlLabel					lblColorPriviewLeft;
		/// <summary>
		/// The swatch that holds the dialog's result: getColor, and through it the Color property,
		/// read its color including alpha.
		/// </summary>
		private	DRAROVEL_PvlColorPreview            pnlColorPriview;
		private	DRAROVEL_PvlLabel					lblColorPriviewRight;
		/// <summary>
		/// Only Execute writes this swatch, so it keeps the color the dialog was opened with while
		/// pnlColorPriview follows the edits.
		/// </summary>
		private	DRAROVEL_PvlColorPreview            pnlColorPriviewEdit;
		private	DRAROVEL_PvlLabel					lblColorPriviewEdit;
		/// <summary>
		/// Hex edit showing the current ARGB value as eight hex digits; typing into it goes through
		/// edtColorEditChange.
		/// </summary>
		private	DRAROVEL_PvlEdit					edtColorPriviewEdit;
		private	DRAROVEL_PvlLabel					lblColorType;
		/// <summary>
		/// Notation selector. Every switch on its ItemIndex here relies on the item order 0 RGB, 1
		/// HSL, 2 HSV, 3 CMYK, 4 HCL.
		/// </summary>
		private	DRAROVEL_PvlComboBox				cmbColorType;
		/// <summary>
		/// One of five panels stacked at the same spot; cmbColorTypeChange shows one of them and
		/// hides the rest.
		/// </summary>
		private	DRAROVEL_PvlPanel					pnlRGB;
		private	DRAROVEL_PvlLabel					lblColorAlpha1;
		/// <summary>
		/// Alpha entry whose scale follows the notation: a 0 to 255 byte while RGB is selected, a 0
		/// to 100 percentage otherwise.
		/// </summary>
		private	DRAROVEL_PvlEdit					edtColorAlpha;
		private	DRAROVEL_PvlLabel					lblColorRGB_R;
		private	DRAROVEL_PvlEdit					edtColorRGB_R;
		private	DRAROVEL_PvlLabel					lblColorRGB_G;
		private	DRAROVEL_PvlEdit					edtColorRGB_G;
		private	DRAROVEL_PvlLabel					lblColorRGB_B;
		private	DRAROVEL_PvlEdit					edtColorRGB_B;
		private	DRAROVEL_PvlLabel					lblColorHSL_H;
		/// <summary>
		/// Hue edit shared by the HSL, HSV and HCL panels; cmbColorTypeChange moves it between them
		/// by reassigning its Context.
		/// </summary>
		private	DRAROVEL_PvlEdit					edtColorHSL_H;
		private	DRAROVEL_PvlLabel					lblColorHSL_S;
		/// <summary>
		/// Saturation edit shared by the HSL and HSV panels in the same way.
		/// </summary>
		private	DRAROVEL_PvlEdit					edtColorHSL_S;
		private	DRAROVEL_PvlPanel					pnlHSL;
		private	DRAROVEL_PvlLabel					lblColorHSL_L;
		private	DRAROVEL_PvlEdit					edtColorHSL_L;
		private	DRAROVEL_PvlPanel					pnlHSV;
		private	DRAROVEL_PvlLabel					lblColorHSV_V;
		private	DRAROVEL_PvlEdit					edtColorHSV_V;
		private	DRAROVEL_PvlPanel					pnlCMYK;
		private	DRAROVEL_PvlLabel					lblColorCMYK_C;
		private	DRAROVEL_PvlEdit					edtColorCMYK_C;
		private	DRAROVEL_PvlLabel					lblColorCMYK_M;
		private	DRAROVEL_PvlEdit					edtColorCMYK_M;
		private	DRAROVEL_PvlLabel					lblColorCMYK_Y;
		private	DRAROVEL_PvlEdit					edtColorCMYK_Y;
		private	DRAROVEL_PvlLabel					lblColorCMYK_K;
		private	DRAROVEL_PvlEdit					edtColorCMYK_K;
		private	DRAROVEL_PvlPanel					pnlHCL;
		private	DRAROVEL_PvlLabel					lblColorHCL_C;
		private	DRAROVEL_PvlEdit					edtColorHCL_C;
		private	DRAROVEL_PvlLabel					lblColorHCL_L;
		private	DRAROVEL_PvlEdit					edtColorHCL_L;
		private	DRAROVEL_PvlComboBox				cmbColorPalette;
		/// <summary>
		/// Panel that hosts the palette swatch grid; createGrids empties and refills it.
		/// </summary>
		private	DRAROVEL_PvlPanel					pnlPreview;

		/// <summary>
		/// Minimum client height and width. DoInitForm seeds them, and DoInitControls raises them
		/// until the tallest column and the buttons fit.
		/// </summary>
		private	int			        			defMinHeight;
		/// <summary>
		/// Scratch values for the size checks at the end of DoInitControls.
		/// </summary>
		private int				        		tmpHeight;
		private int				        		defMinWidth;
		private int				        		tmpWidth;

		#endregion

		#region Constructors

		public DRAROVEL_ControlColor(object _parent) : base(_parent)
		{
		}

		#endregion

		#region Events

		/// <summary>
		/// Gives the preview swatch a starting color once the form exists. Only pnlColorPriview is
		/// set here; the wheel, bars and edits are filled when Execute runs.
		/// </summary>
		protected internal override void DoAfterCreate()
		{
			base.DoAfterCreate();

			Color = DRAROVEL_Color.FromRGB(0xFFC0C0C0);
		}

		#endregion

		#region Form

		/// <summary>
		/// Sets the caption and a first minimum client size of 380 by 280. DoInitControls later
		/// enlarges that size if the controls need more room.
		/// </summary>
		protected internal override void DoInitForm()
		{
			base.DoInitForm();

			defMinHeight   = 280;
			defMinWidth    = 380;

			Caption        = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_COLOR);
			ClientHeight   = defMinHeight;
			ClientWidth    = defMinWidth;
			Name           = "DRAROVEL_ControlColor";
		}

		#pragma warning disable 168, 108

		/// <summary>
		/// Builds every control in three groups: the left column (wheel and bars), the right column
		/// (previews, hex, notation selector, alpha and the five notation panels) and the palette
		/// area beside it, then fixes the form size. Each Place call anchors a control to
		/// neighbouring controls with a gap. Resizing one control therefore shifts everything
		/// anchored after it, and statement order matters because an anchor must already be placed.
		/// </summary>
		protected internal override void DoInitControls()
		{
			base.DoInitControls();

			// create left panel

				colorWheel               = new DRAROVEL_PvlColorWheel(Context);
				// The wheel sets the left column: the bars below reuse colorWheel.Width, and the
				// right column is anchored five VSpace units to the wheel's right.
				colorWheel.Place( (int)(RTL.__Global.RoundS(140    ) *1  ), (int)(RTL.__Global.RoundS(140    ) *1  ), null, Context.HMargin, null, 0 );
				// Dragging on the wheel goes to colorWheelOnChange, which rewrites the preview,
				// the bars and the RGB edits.
				colorWheel.OnChange      = new DRAROVEL_PvlEvent                           ( this.colorWheelOnChange );

				lblColorValue            = new DRAROVEL_PvlLabel(Context);
				lblColorValue.Place( colorWheel.Width, 0, null, Context.HMargin, colorWheel, 0 );
				lblColorValue.Caption    = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_VALUE );

				clrValue                 = new DRAROVEL_PvlColorBar(Context);
				// Value bar, as wide as the wheel and 20 high; colorWheelOnChange and
				// clrValueChange multiply the wheel color's channels by its Value.
				clrValue.Place( colorWheel.Width, (int)(RTL.__Global.RoundS(20    ) *1  ), null, Context.HMargin, lblColorValue, 0 );
				clrValue.OnChange        = new DRAROVEL_PvlEvent                           ( this.clrValueChange );

				lblColorAlpha            = new DRAROVEL_PvlLabel(Context);
				lblColorAlpha.Place( colorWheel.Width, 0, null, Context.HMargin, clrValue, 0 );
				lblColorAlpha.Caption    = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_ALPHA );

				clrAlpha                 = new DRAROVEL_PvlColorBar(Context);
				clrAlpha.Place( colorWheel.Width, (int)(RTL.__Global.RoundS(20    ) *1  ), null, Context.HMargin, lblColorAlpha, 0 );
				// Its Value is read as opacity from 0 to 1: clrAlphaChange multiplies it by 255.
				clrAlpha.Alpha           = true;
				clrAlpha.OnChange        = new DRAROVEL_PvlEvent                           ( this.clrAlphaChange );

				lblColorPriviewLeft      = new DRAROVEL_PvlLabel(Context);
				// First row of the right column, top-aligned with the wheel plus a margin.
				lblColorPriviewLeft.Place( 60    , 0    , colorWheel, 5  * Context.VSpace, null, (colorWheel.Top +  Context.HMargin));
				lblColorPriviewLeft.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_PREVIEW );

				pnlColorPriview          = new DRAROVEL_PvlColorPreview(Context);
				// The swatch is 125 minus the label width wide, so label and swatch always span
				// 125 together; a 60-wide label leaves a 65-wide swatch.
				pnlColorPriview.Place( 125-lblColorPriviewLeft.Width, 22    , lblColorPriviewLeft, 0, null, (colorWheel.Top +  Context.HMargin));
				pnlColorPriview.Border   = true;

				// The label takes the swatch height so that its row ends where the swatch ends.
				// The next row is anchored on this label's bottom and so starts just below it.
				lblColorPriviewLeft.Height = pnlColorPriview.Height;

				lblColorPriviewRight     = new DRAROVEL_PvlLabel(Context);
				lblColorPriviewRight.Place( lblColorPriviewLeft.Width, 0, colorWheel, 5  * Context.VSpace, null, (lblColorPriviewLeft.Top + lblColorPriviewLeft.Height) );
				lblColorPriviewRight.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_CURRENT );

				pnlColorPriviewEdit      = new DRAROVEL_PvlColorPreview(Context);
				// Same width as the swatch above, so both preview rows line up.
				pnlColorPriviewEdit.Place( pnlColorPriview.Width, 22    , lblColorPriviewRight, 0, null, (lblColorPriviewLeft.Top + lblColorPriviewLeft.Height));
				pnlColorPriviewEdit.Border = true;

				lblColorPriviewRight.Height = pnlColorPriviewEdit.Height;

				lblColorPriviewEdit      = new DRAROVEL_PvlLabel(Context);
				lblColorPriviewEdit.Place( lblColorPriviewLeft.Width, 0, colorWheel, 5  * Context.VSpace, pnlColorPriviewEdit, 0);
				lblColorPriviewEdit.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_HEX );

				edtColorPriviewEdit      = new DRAROVEL_PvlEdit(Context);
				// The hex label matches the preview labels, so this edit ends up as wide as the
				// swatch and the row spans the same 125 as the rows above.
				edtColorPriviewEdit.Place( pnlColorPriviewEdit.Width + lblColorPriviewRight.Width - lblColorPriviewEdit.Width , 0    , lblColorPriviewEdit, 0, pnlColorPriviewEdit, 0);
				edtColorPriviewEdit.OnChange       = new DRAROVEL_PvlEvent                          ( this.edtColorEditChange );

				lblColorPriviewEdit.Height = edtColorPriviewEdit.Height;

				lblColorType               = new DRAROVEL_PvlLabel(Context);
				// Label as wide as the rows above. The combo below copies its width, and the
				// notation panels copy the combo's width.
				lblColorType.Place( 125    , 0    , colorWheel, 5  * Context.VSpace, edtColorPriviewEdit, 0);
				lblColorType.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_TYPE );

				cmbColorType                  = new DRAROVEL_PvlComboBox(Context);
				cmbColorType.Place( lblColorType.Width, 0, colorWheel, 5  * Context.VSpace, lblColorType, 0);
				// Items must stay in this order: cmbColorTypeChange, refreshColor, updateCoords
				// and the alpha handlers read ItemIndex 0 to 4 as RGB, HSL, HSV, CMYK, HCL.
				cmbColorType.ItemsAdd(          LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_RGB   ) );
				cmbColorType.ItemsAdd(          LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_HSL   ) );
				cmbColorType.ItemsAdd(          LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_HSV   ) );
				cmbColorType.ItemsAdd(          LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_CMYK  ) );
				cmbColorType.ItemsAdd(          LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_HCL   ) );
				cmbColorType.OnChange         = new DRAROVEL_PvlEvent                     ( this.cmbColorTypeChange );

				lblColorAlpha1                = new DRAROVEL_PvlLabel(Context);
				lblColorAlpha1.Place( 80    , 0    , colorWheel, 5  * Context.VSpace, cmbColorType, 0);
				lblColorAlpha1.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_ALPHA );

				edtColorAlpha                 = new DRAROVEL_PvlEdit(Context);
				// Label, one VSpace gap and edit together make the same width as the rows above:
				// 80 plus the gap plus the rest of 125.
				edtColorAlpha.Place( pnlColorPriviewEdit.Width + lblColorPriviewRight.Width - lblColorAlpha1.Width - Context.VSpace, 0    , lblColorAlpha1, Context.VSpace, cmbColorType, 0);
				edtColorAlpha.OnChange        = new DRAROVEL_PvlEvent  ( this.edtColorAlphaChange );

				lblColorAlpha1.Height         = edtColorAlpha.Height;

				pnlRGB                        = new DRAROVEL_PvlPanel(Context);
				// The starting height of 75 is only a placeholder; each panel's height is
				// recomputed from its last edit once its rows exist.
				pnlRGB.Place( cmbColorType.Width, 75    , (DRAROVEL_PvlControl)(colorWheel), 5  * Context.VSpace, (DRAROVEL_PvlControl)(edtColorAlpha), 0);

				pnlHSL                        = new DRAROVEL_PvlPanel(Context);
				// The HSL, HSV, CMYK and HCL panels take the RGB panel's position and size, so
				// switching replaces one panel with another in place.
				pnlHSL.Place( cmbColorType.Width, pnlRGB.Height, (DRAROVEL_PvlControl)(colorWheel), 5  * Context.VSpace, (DRAROVEL_PvlControl)(edtColorAlpha), 0);
				// Hidden at start, since RGB is the first selected notation.
				pnlHSL.Visible                = false;

				pnlHSV                        = new DRAROVEL_PvlPanel(Context);
				pnlHSV.Place( cmbColorType.Width, pnlRGB.Height, (DRAROVEL_PvlControl)(colorWheel), 5  * Context.VSpace, (DRAROVEL_PvlControl)(edtColorAlpha), 0);
				pnlHSV.Visible                = false;

				pnlCMYK                       = new DRAROVEL_PvlPanel(Context);
				pnlCMYK.Place( cmbColorType.Width, pnlRGB.Height, (DRAROVEL_PvlControl)(colorWheel), 5  * Context.VSpace, (DRAROVEL_PvlControl)(edtColorAlpha), 0);
				pnlCMYK.Visible               = false;

				pnlHCL                        = new DRAROVEL_PvlPanel(Context);
				pnlHCL.Place( cmbColorType.Width, pnlRGB.Height, (DRAROVEL_PvlControl)(colorWheel), 5  * Context.VSpace, (DRAROVEL_PvlControl)(edtColorAlpha), 0);
				pnlHCL.Visible                = false;

				// Rows are built on the panel's own Context, so their positions are relative to
				// the panel.
				lblColorRGB_R                 = new DRAROVEL_PvlLabel(pnlRGB.Context);
				lblColorRGB_R.Place( lblColorAlpha1.Width, 0, null, 0, null, 0);
				lblColorRGB_R.Caption         = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_RED );

				edtColorRGB_R                 = new DRAROVEL_PvlEdit(pnlRGB.Context);
				// The edit fills the panel width after the label and a VSpace gap.
				edtColorRGB_R.Place( cmbColorType.Width-lblColorRGB_R.Width-pnlRGB.Context.VSpace, 0    , lblColorRGB_R, pnlRGB.Context.VSpace, null, 0);
				// All three channel edits share one handler, which tells them apart by sender.
				edtColorRGB_R.OnChange        = new DRAROVEL_PvlEvent( this.edtClickChange );

				// The label matches the edit height, so the next row, anchored on the edit, starts
				// below both.
				lblColorRGB_R.Height          = edtColorRGB_R.Height;

				lblColorRGB_G                 = new DRAROVEL_PvlLabel(pnlRGB.Context);
				lblColorRGB_G.Place( lblColorAlpha1.Width, 0, null, 0, edtColorRGB_R, 0);
				lblColorRGB_G.Caption         = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_GREEN );

				edtColorRGB_G                 = new DRAROVEL_PvlEdit(pnlRGB.Context);
				edtColorRGB_G.Place( cmbColorType.Width-lblColorRGB_G.Width-pnlRGB.Context.VSpace, 0    , lblColorRGB_G, pnlRGB.Context.VSpace, edtColorRGB_R, 0);
				edtColorRGB_G.OnChange        = new DRAROVEL_PvlEvent( this.edtClickChange );

				lblColorRGB_G.Height          = edtColorRGB_G.Height;

				lblColorRGB_B                 = new DRAROVEL_PvlLabel(pnlRGB.Context);
				lblColorRGB_B.Place( lblColorAlpha1.Width, 0, null, 0, edtColorRGB_G, 0);
				lblColorRGB_B.Caption         = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_BLUE );

				edtColorRGB_B                 = new DRAROVEL_PvlEdit(pnlRGB.Context);
				edtColorRGB_B.Place( cmbColorType.Width-lblColorRGB_B.Width-pnlRGB.Context.VSpace, 0    , lblColorRGB_B, pnlRGB.Context.VSpace, edtColorRGB_G, 0);
				edtColorRGB_B.OnChange        = new DRAROVEL_PvlEvent( this.edtClickChange );

				lblColorRGB_B.Height          = edtColorRGB_B.Height;

				// The panel grows to end one margin below its last edit.
				pnlRGB.Height                = edtColorRGB_B.Top + edtColorRGB_B.Height + Context.VMargin;


				// The hue and saturation rows are built once and moved later: cmbColorTypeChange
				// reassigns their Context to whichever of the HSL, HSV or HCL panels is shown.
				lblColorHSL_H                 = new DRAROVEL_PvlLabel(pnlHSV.Context);
				lblColorHSL_H.Place( lblColorAlpha1.Width, 0, null, 0, null, 0);
				// Hue is entered in whole degrees; the handlers accept 0 to 360.
				lblColorHSL_H.Caption         = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_HUE ) + " (°)";

				edtColorHSL_H                 = new DRAROVEL_PvlEdit(pnlHSV.Context);
				edtColorHSL_H.Place( cmbColorType.Width-lblColorHSL_H.Width-pnlHSV.Context.VSpace, 0    , lblColorHSL_H, pnlHSV.Context.VSpace, null, 0);
				edtColorHSL_H.OnChange        = new DRAROVEL_PvlEvent( this.edtHSL_HClick );

				lblColorHSL_H.Height          = edtColorHSL_H.Height;

				lblColorHSL_S                 = new DRAROVEL_PvlLabel(pnlHSV.Context);
				lblColorHSL_S.Place( lblColorAlpha1.Width, 0, null, 0, edtColorHSL_H, 0);
				// Saturation is entered as a whole percentage from 0 to 100.
				lblColorHSL_S.Caption         = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_SAT ) + " (%)";

				edtColorHSL_S                 = new DRAROVEL_PvlEdit(pnlHSV.Context);
				edtColorHSL_S.Place( cmbColorType.Width-lblColorHSL_H.Width-pnlHSV.Context.VSpace, 0    , lblColorHSL_S, pnlHSV.Context.VSpace, edtColorHSL_H, 0);
				edtColorHSL_S.OnChange        = new DRAROVEL_PvlEvent( this.edtHSL_SClick );

				lblColorHSL_S.Height          = edtColorHSL_S.Height;

				lblColorHSL_L                 = new DRAROVEL_PvlLabel(pnlHSL.Context);
				// The lightness row sits below saturation and exists only on the HSL panel; its
				// handler always converts through HSL.
				lblColorHSL_L.Place( lblColorAlpha1.Width, 0, null, 0, edtColorHSL_S, 0);
				lblColorHSL_L.Caption         = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_LIGHTNESS ) + " (%)";

				edtColorHSL_L                 = new DRAROVEL_PvlEdit(pnlHSL.Context);
				edtColorHSL_L.Place( cmbColorType.Width-lblColorHSL_H.Width-pnlHSL.Context.VSpace, 0    , lblColorHSL_L, pnlHSL.Context.VSpace, edtColorHSL_S, 0);
				edtColorHSL_L.OnChange        = new DRAROVEL_PvlEvent( this.edtHSL_LClick );

				lblColorHSL_L.Height          = edtColorHSL_L.Height;

				// Height is taken from the third row, so the two shared rows above it fit as well.
				pnlHSL.Height                = edtColorHSL_L.Top + edtColorHSL_L.Height + pnlHSL.Context.VMargin;


				// The HSV panel's own third row; hue and saturation above it are the shared edits.
				lblColorHSV_V                 = new DRAROVEL_PvlLabel(pnlHSV.Context);
				lblColorHSV_V.Place( lblColorAlpha1.Width, 0, null, 0, edtColorHSL_S, 0);
				lblColorHSV_V.Caption         = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_VALUE ) + " (%)";

				edtColorHSV_V                 = new DRAROVEL_PvlEdit(pnlHSV.Context);
				edtColorHSV_V.Place( cmbColorType.Width-lblColorHSL_H.Width-pnlHSV.Context.VSpace, 0    , lblColorHSL_L, pnlHSV.Context.VSpace, edtColorHSL_S, 0);
				edtColorHSV_V.OnChange        = new DRAROVEL_PvlEvent( this.edtHSV_VClick );

				lblColorHSV_V.Height          = edtColorHSV_V.Height;

				// As on the HSL panel, the height is measured to the third row.
				pnlHSV.Height                = edtColorHSV_V.Top + edtColorHSV_V.Height + pnlHSV.Context.VMargin;

				// Four CMYK rows, each a whole percentage from 0 to 100.
				lblColorCMYK_C                = new DRAROVEL_PvlLabel(pnlCMYK.Context);
				lblColorCMYK_C.Place( lblColorAlpha1.Width, 0, null, 0, null, 0);
				lblColorCMYK_C.Caption        = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_CYAN ) + " (%)";

				edtColorCMYK_C                = new DRAROVEL_PvlEdit(pnlCMYK.Context);
				edtColorCMYK_C.Place( cmbColorType.Width-lblColorCMYK_C.Width-pnlCMYK.Context.VSpace, 0    , lblColorCMYK_C, pnlCMYK.Context.VSpace, null, 0);
				// All four CMYK edits share edtCMYKClick, which reads them all at once.
				edtColorCMYK_C.OnChange       = new DRAROVEL_PvlEvent( this.edtCMYKClick );

				lblColorCMYK_C.Height         = edtColorCMYK_C.Height;

				lblColorCMYK_M                = new DRAROVEL_PvlLabel(pnlCMYK.Context);
				lblColorCMYK_M.Place( lblColorAlpha1.Width, 0, null, 0, edtColorCMYK_C, 0);
				lblColorCMYK_M.Caption        = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_MAGENTA ) + " (%)";

				edtColorCMYK_M                = new DRAROVEL_PvlEdit(pnlCMYK.Context);
				edtColorCMYK_M.Place( cmbColorType.Width-lblColorCMYK_C.Width-pnlCMYK.Context.VSpace, 0    , lblColorCMYK_M, pnlCMYK.Context.VSpace, edtColorCMYK_C, 0);
				edtColorCMYK_M.OnChange       = new DRAROVEL_PvlEvent( this.edtCMYKClick );

				lblColorCMYK_M.Height         = edtColorCMYK_M.Height;


				lblColorCMYK_Y                = new DRAROVEL_PvlLabel(pnlCMYK.Context);
				lblColorCMYK_Y.Place( lblColorAlpha1.Width, 0, null, 0, edtColorCMYK_M, 0);
				lblColorCMYK_Y.Caption        = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_YELLOW ) + " (%)";

				edtColorCMYK_Y                = new DRAROVEL_PvlEdit(pnlCMYK.Context);
				edtColorCMYK_Y.Place( cmbColorType.Width-lblColorCMYK_C.Width-pnlCMYK.Context.VSpace, 0    , lblColorCMYK_Y, pnlCMYK.Context.VSpace, edtColorCMYK_M, 0);
				edtColorCMYK_Y.OnChange       = new DRAROVEL_PvlEvent( this.edtCMYKClick );

				lblColorCMYK_Y.Height         = edtColorCMYK_Y.Height;

				lblColorCMYK_K                = new DRAROVEL_PvlLabel(pnlCMYK.Context);
				lblColorCMYK_K.Place( lblColorAlpha1.Width, 0, null, 0, edtColorCMYK_Y, 0);
				lblColorCMYK_K.Caption        = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_KEY ) + " (%)";

				edtColorCMYK_K                = new DRAROVEL_PvlEdit(pnlCMYK.Context);
				edtColorCMYK_K.Place( cmbColorType.Width-lblColorCMYK_C.Width-pnlCMYK.Context.VSpace, 0    , lblColorCMYK_K, pnlCMYK.Context.VSpace, edtColorCMYK_Y, 0);
				edtColorCMYK_K.OnChange       = new DRAROVEL_PvlEvent( this.edtCMYKClick );

				lblColorCMYK_K.Height         = edtColorCMYK_K.Height;

				// This bottom edge is the one the minimum-height check below measures for the
				// right column.
				pnlCMYK.Height               = edtColorCMYK_K.Top + edtColorCMYK_K.Height + pnlCMYK.Context.VMargin;

				lblColorHCL_C                 = new DRAROVEL_PvlLabel(pnlHCL.Context);
				lblColorHCL_C.Place( lblColorAlpha1.Width, 0, null, 0, edtColorHSL_H, 0);
				lblColorHCL_C.Caption         = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_CHROMA + " (°)" );

				edtColorHCL_C                 = new DRAROVEL_PvlEdit(pnlHCL.Context);
				edtColorHCL_C.Place( cmbColorType.Width-lblColorHCL_C.Width-pnlHCL.Context.VSpace, 0    , lblColorHSL_H, pnlHCL.Context.HSpace, edtColorHSL_H, 0);
				lblColorHCL_C.Height          = edtColorHCL_C.Height;
				// Chroma is the one notation value allowed above 100: its handler and
				// updateFromHCL accept 0 to 134.
				edtColorHCL_C.OnChange        = new DRAROVEL_PvlEvent( this.edtHCL_CClick );

				lblColorHCL_L                 = new DRAROVEL_PvlLabel(pnlHCL.Context);
				// Luminance row below chroma, as wide as the chroma label.
				lblColorHCL_L.Place( lblColorHCL_C.Width, 0, null, 0, edtColorHCL_C, 0);
				lblColorHCL_L.Caption         = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_LUM + " (%)" );

				edtColorHCL_L                 = new DRAROVEL_PvlEdit(pnlHCL.Context);
				edtColorHCL_L.Place( edtColorHCL_C.Width, 0    , lblColorHCL_L, pnlHCL.Context.HSpace, edtColorHCL_C, 0);
				lblColorHCL_L.Height          = edtColorHCL_L.Height;
				edtColorHCL_L.OnChange        = new DRAROVEL_PvlEvent( this.edtHCL_LClick );

				cmbColorType.OnChange        = new DRAROVEL_PvlEvent( this.cmbColorTypeChange );

			// create center panel
				cmbColorPalette                 = new DRAROVEL_PvlComboBox(Context);
				// The palette combo sits to the right of the preview swatch and is as wide as
				// eleven swatches with half-margin gaps.
				cmbColorPalette.Place( (int)(RTL.__Global.RoundS( 11 * ( PREVIEW_SIZE + ( Context.HMargin / 2.0 ) ) ) ), 0    , pnlColorPriview, 5  * Context.VSpace, null, Context.HMargin);
				// Item order must match the cases in cmbColorPaletteChange: index 0 is the
				// standard palette that is loaded first, and 6 is the last.
				cmbColorPalette.ItemsAdd(          LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_PALETTE_STANDARD ) );
				cmbColorPalette.ItemsAdd(          LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_PALETTE_SEQUENTIAL_1 ) );
				cmbColorPalette.ItemsAdd(          LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_PALETTE_SEQUENTIAL_2 ) );
				cmbColorPalette.ItemsAdd(          LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_PALETTE_SEQUENTIAL_3 ) );
				cmbColorPalette.ItemsAdd(          LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_PALETTE_DIVERGING   ) );
				cmbColorPalette.ItemsAdd(          LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_PALETTE_QUALITATIVE ) );
				cmbColorPalette.ItemsAdd(          LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_PALETTE_COLORBLIND   ) );


				pnlPreview                   = new DRAROVEL_PvlPanel(Context);
				// The preview panel is half a margin wider than the combo and tall enough for
				// eleven swatch rows with half-margin gaps; its height is reset to the remaining
				// space at the end of this method.
				pnlPreview.Place( (int)(cmbColorPalette.Width + RTL.__Global.RoundS( Context.HMargin / 2.0 )), (int)(RTL.__Global.RoundS( 11 * ( PREVIEW_SIZE + ( Context.VMargin / 2.0 ) ) ) ), (DRAROVEL_PvlControl)(pnlColorPriview), 5  * Context.VSpace, (DRAROVEL_PvlControl)(cmbColorPalette), 0);

				cmbColorPalette.OnChange        = new DRAROVEL_PvlEvent( this.cmbColorPaletteChange );

			// settle down
				cmbColorType.ItemIndex        = 0;
				cmbColorPalette.ItemIndex     = 0;
				__oldCmbText                  = cmbColorType[cmbColorType.ItemIndex];

				// Fills the grid for the first palette directly rather than through the combo
				// handler.
				xpal_COLOR_CONTROL_PALETTE_STANDARD();

				// The help button shows only when a help handler is set; Execute sets it again for
				// its own handler.
				BtnHelp.Visible               = (OnHelpEvent != null);
				// Tab order puts Help first among the buttons, then OK, then Cancel.
				BtnHelp.TabOrder              = 2;
				BtnCancel.TabOrder            = 4;
				BtnOK.TabOrder                = 3;

			// checking space for buttons
				tmpHeight   = pnlCMYK.Top + pnlCMYK.Height + Context.VSpace + BtnOK                               .Height + Context.VMargin;
				if (defMinHeight < tmpHeight) defMinHeight = tmpHeight;

				// Same check for the bottom of the palette panel; the larger of the two needs
				// wins.
				tmpHeight   = pnlPreview.Top + pnlPreview.Height + Context.VSpace + BtnOK                               .Height + Context.VMargin;
				if (defMinHeight < tmpHeight) defMinHeight = tmpHeight;

				// Left-to-right: the width runs to the palette panel's right edge plus a margin.
				if ( !Context.RightToLeft)
					tmpWidth   = pnlPreview.Left + pnlPreview.Width + Context.HMargin;
				else {
					// Right-to-left: the width runs from the palette panel's left edge to the
					// wheel's right edge, plus a margin and two HSpace gaps. This branch therefore
					// measures a layout where the wheel sits to the right of the palette.
					tmpWidth   = -pnlPreview.Left + colorWheel.Left + colorWheel.Width + Context.HMargin + (2* Context.HSpace);

					if ( defMinWidth < tmpWidth ) {
						// When that width exceeds the minimum, every control moves right by the
						// shortfall; a need of 420 against 380 shifts each one by 40.
						int shift = tmpWidth - defMinWidth ;
						// Only the form's direct controls are moved. A null list means there is
						// nothing to shift, and items that are not DRAROVEL_PvlControl have no
						// Left to change.
						LorlaRel.RTL.TList<DRAROVEL_PvlBase> list = Context.Controls;
						if ( list != null )
							foreach ( DRAROVEL_PvlBase c in list )
							{
								if ( c is DRAROVEL_PvlControl )
									(c as DRAROVEL_PvlControl).Left = (c as DRAROVEL_PvlControl).Left + shift;
							}
					}
				}

			// Applies the larger width in both directions; in right-to-left mode the controls were
			// already shifted to fill it.
			if (defMinWidth  < tmpWidth ) defMinWidth  = tmpWidth ;

			ClientHeight   = defMinHeight;
			ClientWidth    = defMinWidth;

		   // Runs only after the final client size is set, so the buttons are placed against that
		   // size.
		   doPlaceButtons();

		   // Stretches the palette panel down into the space left: the final height minus the
		   // combo's bottom, HSpace, VMargin and a fixed 30. With a height of 300, a combo bottom
		   // of 40, HSpace 4 and VMargin 8, the panel becomes 218 high.
		   pnlPreview.Height                = defMinHeight - (cmbColorPalette.Top + cmbColorPalette.Height + Context.HSpace + Context.VMargin + 30   );

		}

		#pragma warning restore 168, 108

		protected internal override void DoRedraw()
		{
			base.DoRedraw();

		}

		protected internal override void doDestroy()
		{
			base.doDestroy();
		}

		#endregion

		#region Private functions

		/// <summary>
		///   Set the default color to pnlColorPriview.
		/// </summary>
		/// <param name="_color">color</param>
		internal void setColor(DRAROVEL_Color _color)
		{
			// Only the preview swatch changes. The wheel, bars and edits keep their old values
			// until Execute or a handler resyncs them.
			pnlColorPriview.Color = _color;
		}

		/// <summary>
		///   Return selected color from pnlColorPriview component.
		/// </summary>
		/// <returns>Color</returns>
		internal DRAROVEL_Color getColor()
		{
			// The returned color carries the alpha set in the preview, not only RGB.
			DRAROVEL_Color _color = pnlColorPriview.Color;
			return _color;
		}

		internal void lockChange()
		{
			// The handlers pair this with unlockChange in a finally block, so an early return or
			// an exception still releases the flag.
			__loopChange = true;
		}

		internal void unlockChange()
		{
			__loopChange = false;
		}

		internal bool getLockChange()
		{
			// Each edit handler reads this before it does any work.
			bool ret = __loopChange;
			return ret;
		}

		/// <summary>
		/// Refills the HSL edits from the RGB edits. If any RGB edit is not a whole number from 0
		/// to 255 it returns without touching anything, so half-typed input leaves the HSL values
		/// as they were.
		/// </summary>
		private void updateHSL()
		{
			byte l_r;
			byte l_g;
			byte l_b;
			DRAROVEL_Color l_color;
			double h = 0.0;
			double s = 0.0;
			double l = 0.0;
			int vi;

			// Validation only: each call overwrites vi, and the values are parsed again below.
			if ( !(tryStringToInt( edtColorRGB_R.Text, 255, out vi) && tryStringToInt( edtColorRGB_G.Text, 255, out vi) && tryStringToInt( edtColorRGB_B.Text, 255, out vi))) return;

			// The byte cast cannot wrap, because each text passed the 0 to 255 check.
			l_r = (byte)RTL.__Global.StrToInt( edtColorRGB_R.Text );
			l_g = (byte)RTL.__Global.StrToInt( edtColorRGB_G.Text );
			l_b = (byte)RTL.__Global.StrToInt( edtColorRGB_B.Text );

			l_color = DRAROVEL_Color.FromRGB(l_r, l_g, l_b);
			// ToHSL fills h, s and l as fractions, which the lines below scale to degrees and
			// percentages.
			l_color.ToHSL(ref h, ref s, ref l);

			// A hue of 0.5 becomes 180 degrees, and a saturation of 0.25 becomes 25 percent.
			edtColorHSL_H.Text = RTL.__Global.IntToStr( RTL.__Global.RoundS(360 *h) );
			edtColorHSL_S.Text = RTL.__Global.IntToStr( RTL.__Global.RoundS(100 *s) );
			edtColorHSL_L.Text = RTL.__Global.IntToStr( RTL.__Global.RoundS(100 *l) );
		}

		/// <summary>
		/// Same as updateHSL but through ToHSV. Value goes into its own edit, while hue and
		/// saturation go into the shared edits, where they overwrite the HSL figures.
		/// </summary>
		private void updateHSV()
		{
			byte l_r;
			byte l_g;
			byte l_b;
			DRAROVEL_Color l_color;
			double h = 0.0;
			double s = 0.0;
			double v = 0.0;
			int vi;

			if ( !(tryStringToInt( edtColorRGB_R.Text, 255, out vi) && tryStringToInt( edtColorRGB_G.Text, 255, out vi) && tryStringToInt( edtColorRGB_B.Text, 255, out vi))) return;

			l_r = (byte)RTL.__Global.StrToInt( edtColorRGB_R.Text );
			l_g = (byte)RTL.__Global.StrToInt( edtColorRGB_G.Text );
			l_b = (byte)RTL.__Global.StrToInt( edtColorRGB_B.Text );

			l_color = DRAROVEL_Color.FromRGB(l_r, l_g, l_b);
			l_color.ToHSV(ref h, ref s, ref v);

			edtColorHSL_H.Text = RTL.__Global.IntToStr( RTL.__Global.RoundS(360 *h) );
			edtColorHSL_S.Text = RTL.__Global.IntToStr( RTL.__Global.RoundS(100 *s) );
			edtColorHSV_V.Text = RTL.__Global.IntToStr( RTL.__Global.RoundS(100 *v) );
		}

		/// <summary>
		/// Refills the four CMYK edits from the RGB edits, with the same silent return on invalid
		/// RGB text.
		/// </summary>
		private void updateCMYK()
		{
			byte l_r;
			byte l_g;
			byte l_b;
			DRAROVEL_Color l_color;
			double c = 0.0;
			double m = 0.0;
			double y = 0.0;
			double k = 0.0;
			int vi;

			if ( !(tryStringToInt( edtColorRGB_R.Text, 255, out vi) && tryStringToInt( edtColorRGB_G.Text, 255, out vi) && tryStringToInt( edtColorRGB_B.Text, 255, out vi))) return;

			l_r = (byte)RTL.__Global.StrToInt( edtColorRGB_R.Text );
			l_g = (byte)RTL.__Global.StrToInt( edtColorRGB_G.Text );
			l_b = (byte)RTL.__Global.StrToInt( edtColorRGB_B.Text );

			l_color = DRAROVEL_Color.FromRGB(l_r, l_g, l_b);
			l_color.ToCMYK(ref c, ref m, ref y, ref k);
			// Each component is scaled from a fraction to a whole percentage, so k = 0.25 shows as
			// 25.
			edtColorCMYK_C.Text = RTL.__Global.IntToStr( RTL.__Global.RoundS(c * 100 )  );
			edtColorCMYK_M.Text = RTL.__Global.IntToStr( RTL.__Global.RoundS(m * 100 )  );
			edtColorCMYK_Y.Text = RTL.__Global.IntToStr( RTL.__Global.RoundS(y * 100 )  );
			edtColorCMYK_K.Text = RTL.__Global.IntToStr( RTL.__Global.RoundS(k * 100 )  );
		}

		/// <summary>
		/// Fills the HCL edits from RGB. It writes hue into the shared hue edit; updateCoords
		/// rewrites that edit afterwards when HSL or HSV is selected.
		/// </summary>
		private void updateHCL()
		{
			byte l_r;
			byte l_g;
			byte l_b;
			DRAROVEL_Color l_color;
			double c = 0.0;
			double h = 0.0;
			double l = 0.0;
			int vi;

			if ( !(tryStringToInt( edtColorRGB_R.Text, 255, out vi) && tryStringToInt( edtColorRGB_G.Text, 255, out vi) && tryStringToInt( edtColorRGB_B.Text, 255, out vi))) return;

			l_r = (byte)RTL.__Global.StrToInt( edtColorRGB_R.Text );
			l_g = (byte)RTL.__Global.StrToInt( edtColorRGB_G.Text );
			l_b = (byte)RTL.__Global.StrToInt( edtColorRGB_B.Text );

			l_color = DRAROVEL_Color.FromRGB(l_r, l_g, l_b);

			// Note the argument order: hue, chroma, luminance.
			l_color.ToHCL(ref h, ref c, ref l);

			edtColorHSL_H.Text = RTL.__Global.IntToStr(RTL.__Global.RoundS(h * 360))  ;
			// Chroma is scaled by 100 like the others, but its value may pass 100, which is why
			// the chroma edit accepts up to 134.
			edtColorHCL_C.Text = RTL.__Global.IntToStr(RTL.__Global.RoundS(c * 100))  ;
			edtColorHCL_L.Text = RTL.__Global.IntToStr(RTL.__Global.RoundS(l * 100))  ;
		}

		/// <summary>
		/// Parses whole-number text and accepts it only from 0 to max inclusive. On failure res is
		/// 0 and the result is false: "300" with max 255 fails, "-1" fails, and "255" passes.
		/// </summary>
		internal bool tryStringToInt(string value, int max, out int res)
		{
			int l = 0;
			bool result  = false;
			res = 0;


			if ( !RTL.__Global.TryStrToInt( value, out l ) )
				return result;

			if ( ( l < 0 ) || ( l > max ) )
				return result;

			res = l;
			return true;
		}

		/// <summary>
		/// Like tryStringToInt for decimal text. The text first goes through DotStrToFloat and back
		/// through DotFloatToStr, and that normalised string is what gets parsed and range-checked;
		/// "50.5" with max 100 gives 50.5.
		/// </summary>
		internal bool tryStringToFloat(string value, double max, out double res)
		{
			double l = 0;
			string dotFloat;
			Boolean result = false;
			res = 0;

			dotFloat = RTL.__Global.DotFloatToStr(RTL.__Global.DotStrToFloat(value));

			if ( !RTL.__Global.TryStrToFloat( dotFloat, out l ) ) 
				return result;
			
			if ( ( l < 0 ) || ( l > max ) ) 
				return result;

			res = l;

			return true;
		}

		/// <summary>
		/// Recomputes every alternative notation from the RGB edits. Hue and saturation are
		/// overwritten in turn, with the selected notation's values last.
		/// </summary>
		private void updateCoords()
		{
			// HSL and HSV both write the shared hue and saturation edits, and HCL writes hue
			// again. After these four calls, hue comes from HCL and saturation from HSV.
			updateHSL();
			updateHSV();
			updateCMYK();
			updateHCL();
			// Re-runs the selected notation's conversion so the shared edits show its own figures.
			// For HCL, HCL already ran last; for RGB and CMYK, the shared edits are not on the
			// visible panel.
			if ( cmbColorType.ItemIndex == 1 ) updateHSL();
			else if ( cmbColorType.ItemIndex == 2 ) updateHSV();
		}

		/// <summary>
		/// Builds the preview color from the RGB and alpha edits, then syncs the wheel and both
		/// bars to it. It returns without any change when an RGB edit or the alpha edit fails
		/// validation, so callers must write the RGB edits first.
		/// </summary>
		private void refreshColor()
		{
			int l_a, l_r = 0, l_g = 0, l_b = 0;
			int vi;
			double dv;
			double h = 0.0;
			double s = 0.0;
			double v = 0.0;

			l_a = 255;

			if ( !(tryStringToInt( edtColorRGB_R.Text, 255, out l_r) && tryStringToInt( edtColorRGB_G.Text, 255, out l_g) && tryStringToInt( edtColorRGB_B.Text, 255, out l_b)))
				return;

			// The alpha edit is read on the notation's scale: a byte for RGB, otherwise a
			// percentage that may have decimals. 40 percent becomes round(255 * 40 / 100) = 102.
			switch (cmbColorType.ItemIndex)
			{
				case 0:
					if ( !tryStringToInt( edtColorAlpha.Text, 255, out vi) ) return;
					l_a = vi;
					break;

				default:              // %
					if ( !tryStringToFloat( edtColorAlpha.Text, 100, out dv ) ) return;
					l_a = (int)RTL.__Global.RoundS(255 * dv / 100);
					break;
			}

			pnlColorPriview.Color = DRAROVEL_Color.FromARGB((byte)l_a, (byte)l_r, (byte)l_g, (byte)l_b);

			// The preview's HSV value positions the value bar, while the wheel takes the full
			// color.
			pnlColorPriview.Color.ToHSV(ref h, ref s, ref v);
			colorWheel.Color = pnlColorPriview.Color;
			clrValue.Color   = colorWheel.Color;
			clrValue.Value   = v;
			clrAlpha.Color   = pnlColorPriview.Color;
			// The alpha bar takes the byte as a fraction, so 102 becomes 0.4.
			clrAlpha.Value   = l_a / 255.0;
		}

		/// <summary>
		/// Turns the hue, saturation and lightness edits into RGB edits, then refreshes the
		/// preview. Hue comes from the wheel's hue-to-RGB mapping. Chroma is C = (1 - |2L - 1|) *
		/// S; each hue channel is scaled by C / 255 and offset by m = L - C / 2.
		/// </summary>
		private void updateFromHSL()
		{
			DRAROVEL_PvlRGBVal rgb;
			int vi, vi1, vi2;
			double r1;

			// All three must be whole numbers (hue 0 to 360, saturation and lightness 0 to 100),
			// or nothing changes.
			if ( !( tryStringToInt( edtColorHSL_H.Text, 360, out vi )  && tryStringToInt( edtColorHSL_S.Text, 100, out vi1 )  && tryStringToInt( edtColorHSL_L.Text, 100, out vi2 ) ))
				return;

			rgb   = colorWheel.HueToRGB(vi * 1.0);
			double S = vi1 / 100.0;
			double v = vi2 / 100.0;
			double C = (1 - RTL.__Global.Abs(2 * v - 1)) * S;
			double m1 = v - C / 2;
			r1 = C * rgb.R / 255;
			double g = C * rgb.G / 255;
			double b = C * rgb.B / 255;

			// With hue channels 255,0,0, S = 50 and L = 50: C = 0.5 and m = 0.25. R = 255 * 0.75 =
			// 191.25 shows as 191, and G and B = 255 * 0.25 = 63.75 show as 64.
			edtColorRGB_R.Text = RTL.__Global.IntToStr(RTL.__Global.RoundS(255 * (r1 + m1)))  ;
			edtColorRGB_G.Text = RTL.__Global.IntToStr(RTL.__Global.RoundS(255 * (g + m1)))  ;
			edtColorRGB_B.Text = RTL.__Global.IntToStr(RTL.__Global.RoundS(255 * (b + m1)))  ;
			// refreshColor picks up the rewritten RGB edits; without it only the text would
			// change.
			refreshColor();
		}

		/// <summary>
		/// Converts to RGB by blending the hue's channels toward 255 by 1 - S and scaling by V.
		/// Example: S = 100, V = 50 with hue channels 255,0,0 gives 128 (127.5 rounded),0,0.
		/// </summary>
		private void updateFromHSV()
		{
			DRAROVEL_PvlRGBVal rgb;
			int vi, vi1, vi2;
			double r;
			double g;
			double b;
			// Hue must be 0 to 360 and saturation and value 0 to 100; any failure leaves the RGB
			// edits alone.
			if ( !(tryStringToInt( edtColorHSL_H.Text, 360, out vi )  && tryStringToInt( edtColorHSL_S.Text, 100, out vi1 )  && tryStringToInt( edtColorHSV_V.Text, 100, out vi2 )))
				return;
			rgb   = colorWheel.HueToRGB(vi * 1.0);

			double v = vi2 / 100.0;
			double S = vi1 / 100.0;
			r = v * (S * rgb.R + (1 - S) * 255);
			g = v * (S * rgb.G + (1 - S) * 255);
			b = v * (S * rgb.B + (1 - S) * 255);
			edtColorRGB_R.Text = RTL.__Global.IntToStr(RTL.__Global.RoundS(r))  ;
			edtColorRGB_G.Text = RTL.__Global.IntToStr(RTL.__Global.RoundS(g))  ;
			edtColorRGB_B.Text = RTL.__Global.IntToStr(RTL.__Global.RoundS(b))  ;
			refreshColor();
		}

		/// <summary>
		/// Turns the hue, chroma and luminance edits into RGB edits through FromHCL, then refreshes
		/// the preview.
		/// </summary>
		private void updateFromHCL()
		{
			int h, c, l;
			DRAROVEL_Color color;
			
			// Chroma may go up to 134, so FromHCL can receive up to 1.34 for it; hue is passed as
			// a fraction of 360 and luminance as a fraction of 100.
			if ( !( tryStringToInt( edtColorHSL_H.Text, 360, out h ) && tryStringToInt( edtColorHCL_C.Text, 134, out c ) && tryStringToInt( edtColorHCL_L.Text, 100, out l ) )) return;
				color = DRAROVEL_Color.FromHCL( h / 360.0, c / 100.0, l / 100.0);

			// FromHCL already yields byte channels, which are written as they are.
			edtColorRGB_R.Text = RTL.__Global.IntToStr( color.R );
			edtColorRGB_G.Text = RTL.__Global.IntToStr( color.G );
			edtColorRGB_B.Text = RTL.__Global.IntToStr( color.B );
			refreshColor();
		}

		/// <summary>
		/// Turns the four CMYK percentages into RGB edits through FromCMYK, then refreshes the
		/// preview. All four edits must be whole numbers from 0 to 100, so one empty or invalid
		/// edit stops the conversion silently.
		/// </summary>
		private void updateFromCMYK()
		{
			DRAROVEL_Color color;
			int vci, vmi, vyi, vki;
			
			if ( !( tryStringToInt( edtColorCMYK_C.Text, 100, out vci ) && tryStringToInt( edtColorCMYK_M.Text, 100, out vmi ) && tryStringToInt( edtColorCMYK_Y.Text, 100, out vyi ) && tryStringToInt( edtColorCMYK_K.Text, 100, out vki ) )) return;

			// Each percentage becomes a fraction passed as a float: 25 gives 0.25.
			float c = (float)(vci / 100.0);
			float m = (float)(vmi / 100.0);
			float y = (float)(vyi / 100.0);
			float k = (float)(vki / 100.0);

			color = DRAROVEL_Color.FromCMYK( c, m, y, k);

			int tmpR = color.R;
			int tmpG = color.G;
			int tmpB = color.B;

			edtColorRGB_R.Text = RTL.__Global.IntToStr(RTL.__Global.RoundS(tmpR));
			edtColorRGB_G.Text = RTL.__Global.IntToStr(RTL.__Global.RoundS(tmpG));
			edtColorRGB_B.Text = RTL.__Global.IntToStr(RTL.__Global.RoundS(tmpB));
			refreshColor();
		}

		/// <summary>
		/// Rebuilds the swatch grid with verticalGRIDS rows of horizontalGRIDS swatches. Old swatch
		/// controls are removed from the panel and the jagged array is resized. Every cell then
		/// gets a fresh bordered swatch with no color, wired to previewClick. Window updates stay
		/// locked for the rebuild and are unlocked in finally.
		/// </summary>
		internal void createGrids(int verticalGRIDS, int horizontalGRIDS)
		{
			int i, j;
			int tmp = 0;
			LockWindow();
			try {
				pnlPreview.RemoveAllComponents();
				tmp = 0;
				
				// tmp counts the rows whose arrays already exist and can be kept.
				if (preview != null) tmp = preview.GetLength(0);

				// After this method all rows share one length, so the first row's length stands
				// for all of them. When the width changes, tmp drops to 0 and every row array is
				// resized; going from 6x9 to 11x10 resizes all eleven rows to ten entries.
				if ((tmp > 0) && (preview[0].GetLength(0) != horizontalGRIDS)) tmp = 0;

				// Keeps the first rows and drops or adds rows at the end. Going from 11x9 to 6x9
				// keeps six rows of nine, and the loop below has nothing to resize because it
				// starts at 11.
				System.Array.Resize<DRAROVEL_PvlColorPreview[]>(ref preview, verticalGRIDS);

				for ( i = tmp; i <= verticalGRIDS-1; i++ )
				{
					// Added rows start as null, which Array.Resize turns into a fresh array of the
					// given length.
					System.Array.Resize<DRAROVEL_PvlColorPreview>(ref preview[i], horizontalGRIDS);
				}

				for ( i = 0; i <= verticalGRIDS-1; i++ )
				{
					for ( j = 0; j <= horizontalGRIDS-1; j++ )
					{
						// A new control is made even for cells that already had one, since all the
						// old ones were removed from the panel above.
						preview[i][j]                          = new DRAROVEL_PvlColorPreview(pnlPreview.Context);
						preview[i][j].Border                   = true                                      ;
						// None marks a cell that no palette color fills; previewClick ignores
						// clicks on it.
						preview[i][j].Color                    = DRAROVEL_Color.None                                     ;
						preview[i][j].OnClick                       = new DRAROVEL_PvlEvent                              ( this.previewClick );

						// The first swatch anchors the grid. The rest of row 0 chains to the
						// right, and each later row hangs below the row above it.
						if ( i == 0 && j == 0 ) 
							preview[i][j].Place( PREVIEW_SIZE, PREVIEW_SIZE, null, 0, null, 0);
						else if ( i == 0 )
							preview[i][j].Place( PREVIEW_SIZE, PREVIEW_SIZE, null, 0, preview[i][j - 1], 0);
						else if ( j == 0 )
							preview[i][j].Place( PREVIEW_SIZE, PREVIEW_SIZE, preview[i - 1][j], (int)(RTL.__Global.RoundS((pnlPreview.Context.VMargin / 2.0) / pnlPreview.Context.PPIFix)), null, 0);
						else
							preview[i][j].Place( PREVIEW_SIZE, PREVIEW_SIZE, preview[i - 1][j], (int)(RTL.__Global.RoundS((pnlPreview.Context.VMargin / 2.0) / pnlPreview.Context.PPIFix)), preview[i][j - 1], 0);
					}
				}
			}
			finally {
				UnlockWindow();
			}
		}

		/// <summary>
		/// Loads the first palette: eleven rows of nine, with every cell assigned, so no swatch
		/// stays empty. Every index that a palette method writes must lie inside the grid size it
		/// passes to createGrids, or the array access throws.
		/// </summary>
		internal void xpal_COLOR_CONTROL_PALETTE_STANDARD()
		{
			createGrids(11, 9);

			preview[0][0].Color                    = DRAROVEL_Color.FromRGB(0xFFCDD2);
			preview[0][1].Color                    = DRAROVEL_Color.FromRGB(0xEF9A9A);
			preview[0][2].Color                    = DRAROVEL_Color.FromRGB(0xE57373);
			preview[0][3].Color                    = DRAROVEL_Color.FromRGB(0xEF5350);
			preview[0][4].Color                    = DRAROVEL_Color.FromRGB(0xF44336);
			preview[0][5].Color                    = DRAROVEL_Color.FromRGB(0xE53935);
			preview[0][6].Color                    = DRAROVEL_Color.FromRGB(0xD32F2F);
			preview[0][7].Color                    = DRAROVEL_Color.FromRGB(0xC62828);
			preview[0][8].Color                    = DRAROVEL_Color.FromRGB(0xB71C1C);

			preview[1][0].Color                    = DRAROVEL_Color.FromRGB(0xE1BEE7);
			preview[1][1].Color                    = DRAROVEL_Color.FromRGB(0xCE93D8);
			preview[1][2].Color                    = DRAROVEL_Color.FromRGB(0xBA68C8);
			preview[1][3].Color                    = DRAROVEL_Color.FromRGB(0xAB47BC);
			preview[1][4].Color                    = DRAROVEL_Color.FromRGB(0x9C27B0);
			preview[1][5].Color                    = DRAROVEL_Color.FromRGB(0x8E24AA);
			preview[1][6].Color                    = DRAROVEL_Color.FromRGB(0x7B1FA2);
			preview[1][7].Color                    = DRAROVEL_Color.FromRGB(0x6A1B9A);
			preview[1][8].Color                    = DRAROVEL_Color.FromRGB(0x4A148C);

			preview[2][0].Color                    = DRAROVEL_Color.FromRGB(0xC5CAE9);
			preview[2][1].Color                    = DRAROVEL_Color.FromRGB(0x9FA8DA);
			preview[2][2].Color                    = DRAROVEL_Color.FromRGB(0x7986CB);
			preview[2][3].Color                    = DRAROVEL_Color.FromRGB(0x5C6BC0);
			preview[2][4].Color                    = DRAROVEL_Color.FromRGB(0x3F51B5);
			preview[2][5].Color                    = DRAROVEL_Color.FromRGB(0x3949AB);
			preview[2][6].Color                    = DRAROVEL_Color.FromRGB(0x303F9F);
			preview[2][7].Color                    = DRAROVEL_Color.FromRGB(0x283593);
			preview[2][8].Color                    = DRAROVEL_Color.FromRGB(0x1A237E);

			preview[3][0].Color                    = DRAROVEL_Color.FromRGB(0xBBDEFB);
			preview[3][1].Color                    = DRAROVEL_Color.FromRGB(0x90CAF9);
			preview[3][2].Color                    = DRAROVEL_Color.FromRGB(0x64B5F6);
			preview[3][3].Color                    = DRAROVEL_Color.FromRGB(0x42A5F5);
			preview[3][4].Color                    = DRAROVEL_Color.FromRGB(0x2196F3);
			preview[3][5].Color                    = DRAROVEL_Color.FromRGB(0x1E88E5);
			preview[3][6].Color                    = DRAROVEL_Color.FromRGB(0x1976D2);
			preview[3][7].Color                    = DRAROVEL_Color.FromRGB(0x1565C0);
			preview[3][8].Color                    = DRAROVEL_Color.FromRGB(0x0D47A1);

			preview[4][0].Color                    = DRAROVEL_Color.FromRGB(0xB2EBF2);
			preview[4][1].Color                    = DRAROVEL_Color.FromRGB(0x80DEEA);
			preview[4][2].Color                    = DRAROVEL_Color.FromRGB(0x4DD0E1);
			preview[4][3].Color                    = DRAROVEL_Color.FromRGB(0x26C6DA);
			preview[4][4].Color                    = DRAROVEL_Color.FromRGB(0x00BCD4);
			preview[4][5].Color                    = DRAROVEL_Color.FromRGB(0x00ACC1);
			preview[4][6].Color                    = DRAROVEL_Color.FromRGB(0x0097A7);
			preview[4][7].Color                    = DRAROVEL_Color.FromRGB(0x00838F);
			preview[4][8].Color                    = DRAROVEL_Color.FromRGB(0x006064);

			preview[5][0].Color                    = DRAROVEL_Color.FromRGB(0xC8E6C9);
			preview[5][1].Color                    = DRAROVEL_Color.FromRGB(0xA5D6A7);
			preview[5][2].Color                    = DRAROVEL_Color.FromRGB(0x81C784);
			preview[5][3].Color                    = DRAROVEL_Color.FromRGB(0x66BB6A);
			preview[5][4].Color                    = DRAROVEL_Color.FromRGB(0x4CAF50);
			preview[5][5].Color                    = DRAROVEL_Color.FromRGB(0x43A047);
			preview[5][6].Color                    = DRAROVEL_Color.FromRGB(0x388E3C);
			preview[5][7].Color                    = DRAROVEL_Color.FromRGB(0x2E7D32);
			preview[5][8].Color                    = DRAROVEL_Color.FromRGB(0x1B5E20);

			preview[6][0].Color                    = DRAROVEL_Color.FromRGB(0xDCEDC8);
			preview[6][1].Color                    = DRAROVEL_Color.FromRGB(0xC5E1A5);
			preview[6][2].Color                    = DRAROVEL_Color.FromRGB(0xAED581);
			preview[6][3].Color                    = DRAROVEL_Color.FromRGB(0x9CCC65);
			preview[6][4].Color                    = DRAROVEL_Color.FromRGB(0x8BC34A);
			preview[6][5].Color                    = DRAROVEL_Color.FromRGB(0x7CB342);
			preview[6][6].Color                    = DRAROVEL_Color.FromRGB(0x689F38);
			preview[6][7].Color                    = DRAROVEL_Color.FromRGB(0x558B2F);
			preview[6][8].Color                    = DRAROVEL_Color.FromRGB(0x33691E);

			preview[7][0].Color                    = DRAROVEL_Color.FromRGB(0xF0F4C3);
			preview[7][1].Color                    = DRAROVEL_Color.FromRGB(0xE6EE9C);
			preview[7][2].Color                    = DRAROVEL_Color.FromRGB(0xDCE775);
			preview[7][3].Color                    = DRAROVEL_Color.FromRGB(0xD4E157);
			preview[7][4].Color                    = DRAROVEL_Color.FromRGB(0xCDDC39);
			preview[7][5].Color                    = DRAROVEL_Color.FromRGB(0xC0CA33);
			preview[7][6].Color                    = DRAROVEL_Color.FromRGB(0xAFB42B);
			preview[7][7].Color                    = DRAROVEL_Color.FromRGB(0x9E9D24);
			preview[7][8].Color                    = DRAROVEL_Color.FromRGB(0x827717);

			preview[8][0].Color                    = DRAROVEL_Color.FromRGB(0xFFF9C4);
			preview[8][1].Color                    = DRAROVEL_Color.FromRGB(0xFFF59D);
			preview[8][2].Color                    = DRAROVEL_Color.FromRGB(0xFFF176);
			preview[8][3].Color                    = DRAROVEL_Color.FromRGB(0xFFEE58);
			preview[8][4].Color                    = DRAROVEL_Color.FromRGB(0xFFEB3B);
			preview[8][5].Color                    = DRAROVEL_Color.FromRGB(0xFDD835);
			preview[8][6].Color                    = DRAROVEL_Color.FromRGB(0xFBC02D);
			preview[8][7].Color                    = DRAROVEL_Color.FromRGB(0xF9A825);
			preview[8][8].Color                    = DRAROVEL_Color.FromRGB(0xF57F17);

			preview[9][0].Color                    = DRAROVEL_Color.FromRGB(0xFFECB3);
			preview[9][1].Color                    = DRAROVEL_Color.FromRGB(0xFFE082);
			preview[9][2].Color                    = DRAROVEL_Color.FromRGB(0xFFD54F);
			preview[9][3].Color                    = DRAROVEL_Color.FromRGB(0xFFCA28);
			preview[9][4].Color                    = DRAROVEL_Color.FromRGB(0xFFC107);
			preview[9][5].Color                    = DRAROVEL_Color.FromRGB(0xFFB300);
			preview[9][6].Color                    = DRAROVEL_Color.FromRGB(0xFFA000);
			preview[9][7].Color                    = DRAROVEL_Color.FromRGB(0xFF8F00);
			preview[9][8].Color                    = DRAROVEL_Color.FromRGB(0xFF6F00);

			preview[10][0].Color                    = DRAROVEL_Color.FromRGB(0xF5F5F5);
			preview[10][1].Color                    = DRAROVEL_Color.FromRGB(0xEEEEEE);
			preview[10][2].Color                    = DRAROVEL_Color.FromRGB(0xE0E0E0);
			preview[10][3].Color                    = DRAROVEL_Color.FromRGB(0xBDBDBD);
			preview[10][4].Color                    = DRAROVEL_Color.FromRGB(0x9E9E9E);
			preview[10][5].Color                    = DRAROVEL_Color.FromRGB(0x757575);
			preview[10][6].Color                    = DRAROVEL_Color.FromRGB(0x616161);
			preview[10][7].Color                    = DRAROVEL_Color.FromRGB(0x424242);
			preview[10][8].Color                    = DRAROVEL_Color.FromRGB(0x212121);

		}

		/// <summary>
		/// Six rows of nine, with all cells filled.
		/// </summary>
		internal void xpal_COLOR_CONTROL_PALETTE_SEQUENTIAL_1()
		{
			createGrids(6, 9);

			preview[0][0].Color    = DRAROVEL_Color.FromRGB((byte)  247, (byte)251, (byte)255);
			preview[0][1].Color    = DRAROVEL_Color.FromRGB((byte)  222, (byte)235, (byte)247);
			preview[0][2].Color    = DRAROVEL_Color.FromRGB((byte)  198, (byte)219, (byte)239);
			preview[0][3].Color    = DRAROVEL_Color.FromRGB((byte)  158, (byte)202, (byte)225);
			preview[0][4].Color    = DRAROVEL_Color.FromRGB((byte)  107, (byte)174, (byte)214);
			preview[0][5].Color    = DRAROVEL_Color.FromRGB((byte)  66,  (byte)146, (byte)198);
			preview[0][6].Color    = DRAROVEL_Color.FromRGB((byte)  33,  (byte)113, (byte)181);
			preview[0][7].Color    = DRAROVEL_Color.FromRGB((byte)  8,   (byte)81,  (byte)156);
			preview[0][8].Color    = DRAROVEL_Color.FromRGB((byte)  8,   (byte)48,  (byte)107);

			preview[1][0].Color    = DRAROVEL_Color.FromRGB((byte)  247, (byte)252, (byte)245);
			preview[1][1].Color    = DRAROVEL_Color.FromRGB((byte)  229, (byte)245, (byte)224);
			preview[1][2].Color    = DRAROVEL_Color.FromRGB((byte)  199, (byte)233, (byte)192);
			preview[1][3].Color    = DRAROVEL_Color.FromRGB((byte)  161, (byte)217, (byte)155);
			preview[1][4].Color    = DRAROVEL_Color.FromRGB((byte)  116, (byte)196, (byte)118);
			preview[1][5].Color    = DRAROVEL_Color.FromRGB((byte)  65,  (byte)171, (byte)93);
			preview[1][6].Color    = DRAROVEL_Color.FromRGB((byte)  35,  (byte)139, (byte)69);
			preview[1][7].Color    = DRAROVEL_Color.FromRGB((byte)  0,   (byte)109, (byte)44);
			preview[1][8].Color    = DRAROVEL_Color.FromRGB((byte)  0,   (byte)68,  (byte)27);

			preview[2][0].Color    = DRAROVEL_Color.FromRGB((byte)  255, (byte)255, (byte)255);
			preview[2][1].Color    = DRAROVEL_Color.FromRGB((byte)  240, (byte)240, (byte)240);
			preview[2][2].Color    = DRAROVEL_Color.FromRGB((byte)  217, (byte)217, (byte)217);
			preview[2][3].Color    = DRAROVEL_Color.FromRGB((byte)  189, (byte)189, (byte)189);
			preview[2][4].Color    = DRAROVEL_Color.FromRGB((byte)  150, (byte)150, (byte)150);
			preview[2][5].Color    = DRAROVEL_Color.FromRGB((byte)  115, (byte)115, (byte)115);
			preview[2][6].Color    = DRAROVEL_Color.FromRGB((byte)  82,  (byte)82,  (byte)82);
			preview[2][7].Color    = DRAROVEL_Color.FromRGB((byte)  37,  (byte)37,  (byte)37);
			preview[2][8].Color    = DRAROVEL_Color.FromRGB((byte)  0,   (byte)0,   (byte)0);

			preview[3][0].Color    = DRAROVEL_Color.FromRGB((byte)  255, (byte)245, (byte)235);
			preview[3][1].Color    = DRAROVEL_Color.FromRGB((byte)  254, (byte)230, (byte)206);
			preview[3][2].Color    = DRAROVEL_Color.FromRGB((byte)  253, (byte)208, (byte)162);
			preview[3][3].Color    = DRAROVEL_Color.FromRGB((byte)  253, (byte)174, (byte)107);
			preview[3][4].Color    = DRAROVEL_Color.FromRGB((byte)  253, (byte)141, (byte)60);
			preview[3][5].Color    = DRAROVEL_Color.FromRGB((byte)  241, (byte)105, (byte)19);
			preview[3][6].Color    = DRAROVEL_Color.FromRGB((byte)  217, (byte)72,  (byte)1);
			preview[3][7].Color    = DRAROVEL_Color.FromRGB((byte)  166, (byte)54,  (byte)3);
			preview[3][8].Color    = DRAROVEL_Color.FromRGB((byte)  127, (byte)39,   (byte)4);

			preview[4][0].Color    = DRAROVEL_Color.FromRGB((byte) 252, (byte)251, (byte)253);
			preview[4][1].Color    = DRAROVEL_Color.FromRGB((byte) 239, (byte)237, (byte)245);
			preview[4][2].Color    = DRAROVEL_Color.FromRGB((byte) 218, (byte)218, (byte)235);
			preview[4][3].Color    = DRAROVEL_Color.FromRGB((byte) 188, (byte)189, (byte)220);
			preview[4][4].Color    = DRAROVEL_Color.FromRGB((byte) 158, (byte)154, (byte)200);
			preview[4][5].Color    = DRAROVEL_Color.FromRGB((byte) 128, (byte)125, (byte)186);
			preview[4][6].Color    = DRAROVEL_Color.FromRGB((byte) 106, (byte)81,  (byte)163);
			preview[4][7].Color    = DRAROVEL_Color.FromRGB((byte)  84, (byte)39,  (byte)143);
			preview[4][8].Color    = DRAROVEL_Color.FromRGB((byte)  63, (byte)0,  (byte)125);

			preview[5][0].Color    = DRAROVEL_Color.FromRGB((byte) 255, (byte)245, (byte)240);
			preview[5][1].Color    = DRAROVEL_Color.FromRGB((byte) 254, (byte)224, (byte)210);
			preview[5][2].Color    = DRAROVEL_Color.FromRGB((byte) 252, (byte)187, (byte)161);
			preview[5][3].Color    = DRAROVEL_Color.FromRGB((byte) 252, (byte)146, (byte)114);
			preview[5][4].Color    = DRAROVEL_Color.FromRGB((byte) 251, (byte)106, (byte)74);
			preview[5][5].Color    = DRAROVEL_Color.FromRGB((byte) 239, (byte)59,  (byte)44);
			preview[5][6].Color    = DRAROVEL_Color.FromRGB((byte) 203, (byte)24,  (byte)29);
			preview[5][7].Color    = DRAROVEL_Color.FromRGB((byte) 165, (byte)15,  (byte)21);
			preview[5][8].Color    = DRAROVEL_Color.FromRGB((byte) 103, (byte)0,   (byte)13);

		}

		/// <summary>
		/// Eight rows of nine, with all cells filled.
		/// </summary>
		internal void xpal_COLOR_CONTROL_PALETTE_SEQUENTIAL_2()
		{
			createGrids(8, 9);

			preview[0][0].Color = DRAROVEL_Color.FromRGB((byte)  247, (byte)252, (byte)253);
			preview[0][1].Color = DRAROVEL_Color.FromRGB((byte)  229, (byte)245, (byte)249);
			preview[0][2].Color = DRAROVEL_Color.FromRGB((byte)  204, (byte)236, (byte)230);
			preview[0][3].Color = DRAROVEL_Color.FromRGB((byte)  153, (byte)216, (byte)201);
			preview[0][4].Color = DRAROVEL_Color.FromRGB((byte)  102, (byte)194, (byte)164);
			preview[0][5].Color = DRAROVEL_Color.FromRGB((byte)  65,  (byte)174, (byte)118);
			preview[0][6].Color = DRAROVEL_Color.FromRGB((byte)  35,  (byte)139, (byte)69);
			preview[0][7].Color = DRAROVEL_Color.FromRGB((byte)  0,   (byte)109, (byte)44);
			preview[0][8].Color = DRAROVEL_Color.FromRGB((byte)  0,   (byte)68,  (byte)27);

			preview[1][0].Color = DRAROVEL_Color.FromRGB((byte)  247, (byte)252, (byte)253);
			preview[1][1].Color = DRAROVEL_Color.FromRGB((byte)  224, (byte)236, (byte)244);
			preview[1][2].Color = DRAROVEL_Color.FromRGB((byte)  191, (byte)211, (byte)230);
			preview[1][3].Color = DRAROVEL_Color.FromRGB((byte)  158, (byte)188, (byte)218);
			preview[1][4].Color = DRAROVEL_Color.FromRGB((byte)  140, (byte)150, (byte)198);
			preview[1][5].Color = DRAROVEL_Color.FromRGB((byte)  140, (byte)107, (byte)177);
			preview[1][6].Color = DRAROVEL_Color.FromRGB((byte)  136, (byte)65,  (byte)157);
			preview[1][7].Color = DRAROVEL_Color.FromRGB((byte)  129, (byte)15,  (byte)124);
			preview[1][8].Color = DRAROVEL_Color.FromRGB((byte)  77, (byte)0,  (byte)75);

			preview[2][0].Color = DRAROVEL_Color.FromRGB((byte)  247, (byte)252, (byte)240);
			preview[2][1].Color = DRAROVEL_Color.FromRGB((byte)  224, (byte)243, (byte)219);
			preview[2][2].Color = DRAROVEL_Color.FromRGB((byte)  204, (byte)235, (byte)197);
			preview[2][3].Color = DRAROVEL_Color.FromRGB((byte)  168, (byte)221, (byte)181);
			preview[2][4].Color = DRAROVEL_Color.FromRGB((byte)  123, (byte)204, (byte)196);
			preview[2][5].Color = DRAROVEL_Color.FromRGB((byte)  78,  (byte)179, (byte)211);
			preview[2][6].Color = DRAROVEL_Color.FromRGB((byte)  43,  (byte)140, (byte)190);
			preview[2][7].Color = DRAROVEL_Color.FromRGB((byte)  8,   (byte)104, (byte)172);
			preview[2][8].Color = DRAROVEL_Color.FromRGB((byte)  8,   (byte)64,  (byte)129);

			preview[3][0].Color = DRAROVEL_Color.FromRGB((byte)  255, (byte)247, (byte)236);
			preview[3][1].Color = DRAROVEL_Color.FromRGB((byte)  254, (byte)232, (byte)200);
			preview[3][2].Color = DRAROVEL_Color.FromRGB((byte)  253, (byte)212, (byte)158);
			preview[3][3].Color = DRAROVEL_Color.FromRGB((byte)  253, (byte)187, (byte)132);
			preview[3][4].Color = DRAROVEL_Color.FromRGB((byte)  252, (byte)141, (byte)89);
			preview[3][5].Color = DRAROVEL_Color.FromRGB((byte)  239, (byte)101, (byte)72);
			preview[3][6].Color = DRAROVEL_Color.FromRGB((byte)  215, (byte)48,  (byte)31);
			preview[3][7].Color = DRAROVEL_Color.FromRGB((byte)  179, (byte)0,   (byte)0);
			preview[3][8].Color = DRAROVEL_Color.FromRGB((byte)  127, (byte)0,   (byte)0);

			preview[4][0].Color = DRAROVEL_Color.FromRGB((byte)  255, (byte)247, (byte)251);
			preview[4][1].Color = DRAROVEL_Color.FromRGB((byte)  236, (byte)231, (byte)242);
			preview[4][2].Color = DRAROVEL_Color.FromRGB((byte)  208, (byte)209, (byte)230);
			preview[4][3].Color = DRAROVEL_Color.FromRGB((byte)  166, (byte)189, (byte)219);
			preview[4][4].Color = DRAROVEL_Color.FromRGB((byte)  116, (byte)169, (byte)207);
			preview[4][5].Color = DRAROVEL_Color.FromRGB((byte)  54,  (byte)144, (byte)192);
			preview[4][6].Color = DRAROVEL_Color.FromRGB((byte)  5,   (byte)112, (byte)176);
			preview[4][7].Color = DRAROVEL_Color.FromRGB((byte)  4,   (byte)90,  (byte)141);
			preview[4][8].Color = DRAROVEL_Color.FromRGB((byte)  2,   (byte)56,  (byte)88);

			preview[5][0].Color = DRAROVEL_Color.FromRGB((byte)  247, (byte)244, (byte)249);
			preview[5][1].Color = DRAROVEL_Color.FromRGB((byte)  231, (byte)225, (byte)239);
			preview[5][2].Color = DRAROVEL_Color.FromRGB((byte)  212, (byte)185, (byte)218);
			preview[5][3].Color = DRAROVEL_Color.FromRGB((byte)  201, (byte)148, (byte)199);
			preview[5][4].Color = DRAROVEL_Color.FromRGB((byte)  223, (byte)101, (byte)176);
			preview[5][5].Color = DRAROVEL_Color.FromRGB((byte)  231, (byte)41,  (byte)138);
			preview[5][6].Color = DRAROVEL_Color.FromRGB((byte)  206, (byte)18,  (byte)86);
			preview[5][7].Color = DRAROVEL_Color.FromRGB((byte)  152, (byte)0,   (byte)67);
			preview[5][8].Color = DRAROVEL_Color.FromRGB((byte)  103, (byte)0,   (byte)31);

			preview[6][0].Color = DRAROVEL_Color.FromRGB((byte)  255, (byte)247, (byte)243);
			preview[6][1].Color = DRAROVEL_Color.FromRGB((byte)  253, (byte)224, (byte)221);
			preview[6][2].Color = DRAROVEL_Color.FromRGB((byte)  252, (byte)197, (byte)192);
			preview[6][3].Color = DRAROVEL_Color.FromRGB((byte)  250, (byte)159, (byte)181);
			preview[6][4].Color = DRAROVEL_Color.FromRGB((byte)  247, (byte)104, (byte)161);
			preview[6][5].Color = DRAROVEL_Color.FromRGB((byte)  221, (byte)52,  (byte)151);
			preview[6][6].Color = DRAROVEL_Color.FromRGB((byte)  174, (byte)1,   (byte)126);
			preview[6][7].Color = DRAROVEL_Color.FromRGB((byte)  122, (byte)1,   (byte)119);
			preview[6][8].Color = DRAROVEL_Color.FromRGB((byte)  73,  (byte)0,   (byte)106);

			preview[7][0].Color = DRAROVEL_Color.FromRGB((byte)  255, (byte)255, (byte)229);
			preview[7][1].Color = DRAROVEL_Color.FromRGB((byte)  247, (byte)252, (byte)185);
			preview[7][2].Color = DRAROVEL_Color.FromRGB((byte)  217, (byte)240, (byte)163);
			preview[7][3].Color = DRAROVEL_Color.FromRGB((byte)  173, (byte)221, (byte)142);
			preview[7][4].Color = DRAROVEL_Color.FromRGB((byte)  120, (byte)198, (byte)121);
			preview[7][5].Color = DRAROVEL_Color.FromRGB((byte)  65,  (byte)171, (byte)93);
			preview[7][6].Color = DRAROVEL_Color.FromRGB((byte)  35,  (byte)132, (byte)67);
			preview[7][7].Color = DRAROVEL_Color.FromRGB((byte)  0,   (byte)104, (byte)55);
			preview[7][8].Color = DRAROVEL_Color.FromRGB((byte)  0,   (byte)69,  (byte)41);
		}
		/// <summary>
		/// Four rows of nine, with all cells filled.
		/// </summary>
		internal void xpal_COLOR_CONTROL_PALETTE_SEQUENTIAL_3()
		{
			createGrids(4, 9);

			preview[0][0].Color = DRAROVEL_Color.FromRGB((byte)255, (byte)255, (byte)217);
			preview[0][1].Color = DRAROVEL_Color.FromRGB((byte)237, (byte)248, (byte)177);
			preview[0][2].Color = DRAROVEL_Color.FromRGB((byte)199, (byte)233, (byte)180);
			preview[0][3].Color = DRAROVEL_Color.FromRGB((byte)127, (byte)205, (byte)187);
			preview[0][4].Color = DRAROVEL_Color.FromRGB((byte)65,  (byte)182, (byte)196);
			preview[0][5].Color = DRAROVEL_Color.FromRGB((byte)  29,  (byte)145, (byte)192);
			preview[0][6].Color = DRAROVEL_Color.FromRGB((byte)  34,  (byte)94,  (byte)168);
			preview[0][7].Color = DRAROVEL_Color.FromRGB((byte)  37,  (byte)52,  (byte)148);
			preview[0][8].Color = DRAROVEL_Color.FromRGB((byte)  8,   (byte)29,  (byte)88);
										   
			preview[1][0].Color = DRAROVEL_Color.FromRGB((byte)255, (byte)255, (byte)229);
			preview[1][1].Color = DRAROVEL_Color.FromRGB((byte)255, (byte)247, (byte)188);
			preview[1][2].Color = DRAROVEL_Color.FromRGB((byte)254, (byte)227, (byte)145);
			preview[1][3].Color = DRAROVEL_Color.FromRGB((byte)254, (byte)196, (byte)79);
			preview[1][4].Color = DRAROVEL_Color.FromRGB((byte)254, (byte)153, (byte)41);
			preview[1][5].Color = DRAROVEL_Color.FromRGB((byte)  236, (byte)112, (byte)20);
			preview[1][6].Color = DRAROVEL_Color.FromRGB((byte)  204, (byte)76,  (byte)2);
			preview[1][7].Color = DRAROVEL_Color.FromRGB((byte)  153, (byte)52,  (byte)4);
			preview[1][8].Color = DRAROVEL_Color.FromRGB((byte)  102, (byte)37,   (byte)6);
										   
			preview[2][0].Color = DRAROVEL_Color.FromRGB((byte)255, (byte)255, (byte)204);
			preview[2][1].Color = DRAROVEL_Color.FromRGB((byte)255, (byte)237, (byte)160);
			preview[2][2].Color = DRAROVEL_Color.FromRGB((byte)254, (byte)217, (byte)118);
			preview[2][3].Color = DRAROVEL_Color.FromRGB((byte)254, (byte)178, (byte)76);
			preview[2][4].Color = DRAROVEL_Color.FromRGB((byte)253, (byte)141, (byte)60);
			preview[2][5].Color = DRAROVEL_Color.FromRGB((byte)252, (byte)78, (byte)42);
			preview[2][6].Color = DRAROVEL_Color.FromRGB((byte)227, (byte)26, (byte)28);
			preview[2][7].Color = DRAROVEL_Color.FromRGB((byte)189, (byte)0,  (byte)38);
			preview[2][8].Color = DRAROVEL_Color.FromRGB((byte)128, (byte)0, (byte)38);
										   
			preview[3][0].Color = DRAROVEL_Color.FromRGB((byte)255, (byte)247, (byte)251);
			preview[3][1].Color = DRAROVEL_Color.FromRGB((byte)236, (byte)226, (byte)240);
			preview[3][2].Color = DRAROVEL_Color.FromRGB((byte)208, (byte)209, (byte)230);
			preview[3][3].Color = DRAROVEL_Color.FromRGB((byte)166, (byte)189, (byte)219);
			preview[3][4].Color = DRAROVEL_Color.FromRGB((byte)103, (byte)169, (byte)207);
			preview[3][5].Color = DRAROVEL_Color.FromRGB((byte)54,  (byte)144, (byte)192);
			preview[3][6].Color = DRAROVEL_Color.FromRGB((byte)2,   (byte)129, (byte)138);
			preview[3][7].Color = DRAROVEL_Color.FromRGB((byte)1,   (byte)108, (byte)89);
			preview[3][8].Color = DRAROVEL_Color.FromRGB((byte) 1,   (byte)70,  (byte)54);
		}

		/// <summary>
		/// Nine rows of nine, with all cells filled.
		/// </summary>
		internal void xpal_COLOR_CONTROL_PALETTE_DIVERGING()
		{
			createGrids(9, 9);

			preview[0][0].Color = DRAROVEL_Color.FromRGB((byte)  140, (byte)81,  (byte)10);
			preview[0][1].Color = DRAROVEL_Color.FromRGB((byte)  191, (byte)129, (byte)45);
			preview[0][2].Color = DRAROVEL_Color.FromRGB((byte)  223, (byte)194, (byte)125);
			preview[0][3].Color = DRAROVEL_Color.FromRGB((byte)  246, (byte)232, (byte)195);
			preview[0][4].Color = DRAROVEL_Color.FromRGB((byte)  245, (byte)245, (byte)245);
			preview[0][5].Color = DRAROVEL_Color.FromRGB((byte)  199, (byte)234, (byte)229);
			preview[0][6].Color = DRAROVEL_Color.FromRGB((byte)  128, (byte)205, (byte)193);
			preview[0][7].Color = DRAROVEL_Color.FromRGB((byte)  53,  (byte)151, (byte)143);
			preview[0][8].Color = DRAROVEL_Color.FromRGB((byte)   1,  (byte)102, (byte)94);

			preview[1][0].Color = DRAROVEL_Color.FromRGB((byte)  197, (byte)27,  (byte)125);
			preview[1][1].Color = DRAROVEL_Color.FromRGB((byte)  222, (byte)119, (byte)174);
			preview[1][2].Color = DRAROVEL_Color.FromRGB((byte)  241, (byte)182, (byte)218);
			preview[1][3].Color = DRAROVEL_Color.FromRGB((byte)  253, (byte)224, (byte)239);
			preview[1][4].Color = DRAROVEL_Color.FromRGB((byte)  247, (byte)247, (byte)247);
			preview[1][5].Color = DRAROVEL_Color.FromRGB((byte)  230, (byte)245, (byte)208);
			preview[1][6].Color = DRAROVEL_Color.FromRGB((byte)  184, (byte)225, (byte)134);
			preview[1][7].Color = DRAROVEL_Color.FromRGB((byte)  127, (byte)188, (byte)65);
			preview[1][8].Color = DRAROVEL_Color.FromRGB((byte)  77, (byte)146, (byte)33);

			preview[2][0].Color = DRAROVEL_Color.FromRGB((byte)  118, (byte)42,  (byte)131);
			preview[2][1].Color = DRAROVEL_Color.FromRGB((byte)  153, (byte)112, (byte)171);
			preview[2][2].Color = DRAROVEL_Color.FromRGB((byte)  194, (byte)165, (byte)207);
			preview[2][3].Color = DRAROVEL_Color.FromRGB((byte)  231, (byte)212, (byte)232);
			preview[2][4].Color = DRAROVEL_Color.FromRGB((byte)  247, (byte)247, (byte)247);
			preview[2][5].Color = DRAROVEL_Color.FromRGB((byte)  217, (byte)240, (byte)211);
			preview[2][6].Color = DRAROVEL_Color.FromRGB((byte)  166, (byte)219, (byte)160);
			preview[2][7].Color = DRAROVEL_Color.FromRGB((byte)  90,  (byte)174, (byte)97);
			preview[2][8].Color = DRAROVEL_Color.FromRGB((byte)  27,  (byte)120, (byte)55);

			preview[3][0].Color = DRAROVEL_Color.FromRGB((byte)  179, (byte)88,  (byte)6);
			preview[3][1].Color = DRAROVEL_Color.FromRGB((byte)  224, (byte)130, (byte)20);
			preview[3][2].Color = DRAROVEL_Color.FromRGB((byte)  253, (byte)184, (byte)99);
			preview[3][3].Color = DRAROVEL_Color.FromRGB((byte)  254, (byte)224, (byte)182);
			preview[3][4].Color = DRAROVEL_Color.FromRGB((byte)  247, (byte)247, (byte)247);
			preview[3][5].Color = DRAROVEL_Color.FromRGB((byte)  216, (byte)218, (byte)235);
			preview[3][6].Color = DRAROVEL_Color.FromRGB((byte)  178, (byte)171, (byte)210);
			preview[3][7].Color = DRAROVEL_Color.FromRGB((byte)  128, (byte)115, (byte)172);
			preview[3][8].Color = DRAROVEL_Color.FromRGB((byte)  84, (byte)39,  (byte)136);

			preview[4][0].Color = DRAROVEL_Color.FromRGB((byte)  178, (byte)24,  (byte)43);
			preview[4][1].Color = DRAROVEL_Color.FromRGB((byte)  214, (byte)96,  (byte)77);
			preview[4][2].Color = DRAROVEL_Color.FromRGB((byte)  244, (byte)165, (byte)130);
			preview[4][3].Color = DRAROVEL_Color.FromRGB((byte)  253, (byte)219, (byte)199);
			preview[4][4].Color = DRAROVEL_Color.FromRGB((byte)  247, (byte)247, (byte)247);
			preview[4][5].Color = DRAROVEL_Color.FromRGB((byte)  209, (byte)229, (byte)240);
			preview[4][6].Color = DRAROVEL_Color.FromRGB((byte)  146, (byte)197, (byte)222);
			preview[4][7].Color = DRAROVEL_Color.FromRGB((byte)  67,  (byte)147, (byte)195);
			preview[4][8].Color = DRAROVEL_Color.FromRGB((byte)  33,  (byte)102, (byte)172);

			preview[5][0].Color = DRAROVEL_Color.FromRGB((byte)  178, (byte)24,  (byte)43);
			preview[5][1].Color = DRAROVEL_Color.FromRGB((byte)  214, (byte)96,  (byte)77);
			preview[5][2].Color = DRAROVEL_Color.FromRGB((byte)  244, (byte)165, (byte)130);
			preview[5][3].Color = DRAROVEL_Color.FromRGB((byte)  253, (byte)219, (byte)199);
			preview[5][4].Color = DRAROVEL_Color.FromRGB((byte)  255, (byte)255, (byte)255);
			preview[5][5].Color = DRAROVEL_Color.FromRGB((byte)  224, (byte)224, (byte)224);
			preview[5][6].Color = DRAROVEL_Color.FromRGB((byte)  186, (byte)186, (byte)186);
			preview[5][7].Color = DRAROVEL_Color.FromRGB((byte)  135, (byte)135, (byte)135);
			preview[5][8].Color = DRAROVEL_Color.FromRGB((byte)  77,  (byte)77,  (byte)77);

			preview[6][0].Color = DRAROVEL_Color.FromRGB((byte)  215, (byte)48,  (byte)39);
			preview[6][1].Color = DRAROVEL_Color.FromRGB((byte)  244, (byte)109, (byte)67);
			preview[6][2].Color = DRAROVEL_Color.FromRGB((byte)  253, (byte)174, (byte)97);
			preview[6][3].Color = DRAROVEL_Color.FromRGB((byte)  254, (byte)224, (byte)144);
			preview[6][4].Color = DRAROVEL_Color.FromRGB((byte)  255, (byte)255, (byte)191);
			preview[6][5].Color = DRAROVEL_Color.FromRGB((byte)  224, (byte)243, (byte)248);
			preview[6][6].Color = DRAROVEL_Color.FromRGB((byte)  171, (byte)217, (byte)233);
			preview[6][7].Color = DRAROVEL_Color.FromRGB((byte)  116, (byte)173, (byte)209);
			preview[6][8].Color = DRAROVEL_Color.FromRGB((byte)  69,  (byte)117, (byte)180);
											   
			preview[7][0].Color = DRAROVEL_Color.FromRGB((byte)  215, (byte)48,  (byte)39);
			preview[7][1].Color = DRAROVEL_Color.FromRGB((byte)  244, (byte)109, (byte)67);
			preview[7][2].Color = DRAROVEL_Color.FromRGB((byte)  253, (byte)174, (byte)97);
			preview[7][3].Color = DRAROVEL_Color.FromRGB((byte)  254, (byte)224, (byte)139);
			preview[7][4].Color = DRAROVEL_Color.FromRGB((byte)  255, (byte)255, (byte)191);
			preview[7][5].Color = DRAROVEL_Color.FromRGB((byte)  217, (byte)239, (byte)139);
			preview[7][6].Color = DRAROVEL_Color.FromRGB((byte)  166, (byte)217, (byte)106);
			preview[7][7].Color = DRAROVEL_Color.FromRGB((byte)  102, (byte)189, (byte)99);
			preview[7][8].Color = DRAROVEL_Color.FromRGB((byte)  26,  (byte)152, (byte)80);
											   
			preview[8][0].Color = DRAROVEL_Color.FromRGB((byte)  213, (byte)62,  (byte)79);
			preview[8][1].Color = DRAROVEL_Color.FromRGB((byte)  244, (byte)109, (byte)67);
			preview[8][2].Color = DRAROVEL_Color.FromRGB((byte)  253, (byte)174, (byte)97);
			preview[8][3].Color = DRAROVEL_Color.FromRGB((byte)  254, (byte)224, (byte)139);
			preview[8][4].Color = DRAROVEL_Color.FromRGB((byte)  255, (byte)255, (byte)191);
			preview[8][5].Color = DRAROVEL_Color.FromRGB((byte)  230, (byte)245, (byte)152);
			preview[8][6].Color = DRAROVEL_Color.FromRGB((byte)  171, (byte)221, (byte)164);
			preview[8][7].Color = DRAROVEL_Color.FromRGB((byte)  102, (byte)194, (byte)165);
			preview[8][8].Color = DRAROVEL_Color.FromRGB((byte)  50,  (byte)136, (byte)189);
		}

		/// <summary>
		/// Eight rows of nine. Rows 0, 1, 4 and 5 fill only eight cells, so their last swatch keeps
		/// None and cannot be picked.
		/// </summary>
		internal void xpal_COLOR_CONTROL_PALETTE_QUALITATIVE()
		{
			createGrids(8, 9);

			preview[0][0].Color = DRAROVEL_Color.FromRGB((byte)  127, (byte)201, (byte)127);
			preview[0][1].Color = DRAROVEL_Color.FromRGB((byte)  190, (byte)174, (byte)212);
			preview[0][2].Color = DRAROVEL_Color.FromRGB((byte)  253, (byte)192, (byte)134);
			preview[0][3].Color = DRAROVEL_Color.FromRGB((byte)  255, (byte)255, (byte)153);
			preview[0][4].Color = DRAROVEL_Color.FromRGB((byte)  56,  (byte)108, (byte)176);
			preview[0][5].Color = DRAROVEL_Color.FromRGB((byte)  240, (byte)2,   (byte)127);
			preview[0][6].Color = DRAROVEL_Color.FromRGB((byte)  191, (byte)91,  (byte)23);
			preview[0][7].Color = DRAROVEL_Color.FromRGB((byte)  102, (byte)102, (byte)102);

			preview[1][0].Color = DRAROVEL_Color.FromRGB((byte)  27,  (byte)158, (byte)119);
			preview[1][1].Color = DRAROVEL_Color.FromRGB((byte)  217, (byte)95,  (byte)2);
			preview[1][2].Color = DRAROVEL_Color.FromRGB((byte)  117, (byte)112, (byte)179);
			preview[1][3].Color = DRAROVEL_Color.FromRGB((byte)  231, (byte)41,  (byte)138);
			preview[1][4].Color = DRAROVEL_Color.FromRGB((byte)  102, (byte)166, (byte)30);
			preview[1][5].Color = DRAROVEL_Color.FromRGB((byte)  230, (byte)171, (byte)2);
			preview[1][6].Color = DRAROVEL_Color.FromRGB((byte)  166, (byte)118, (byte)29);
			preview[1][7].Color = DRAROVEL_Color.FromRGB((byte)  102, (byte)102, (byte)102);

			preview[2][0].Color = DRAROVEL_Color.FromRGB((byte)  166, (byte)206, (byte)227);
			preview[2][1].Color = DRAROVEL_Color.FromRGB((byte)  31,  (byte)120, (byte)180);
			preview[2][2].Color = DRAROVEL_Color.FromRGB((byte)  178, (byte)223, (byte)138);
			preview[2][3].Color = DRAROVEL_Color.FromRGB((byte)  51,  (byte)160, (byte)44);
			preview[2][4].Color = DRAROVEL_Color.FromRGB((byte)  251, (byte)154, (byte)153);
			preview[2][5].Color = DRAROVEL_Color.FromRGB((byte)  227, (byte)26,  (byte)28);
			preview[2][6].Color = DRAROVEL_Color.FromRGB((byte)  253, (byte)191, (byte)111);
			preview[2][7].Color = DRAROVEL_Color.FromRGB((byte)  255, (byte)127, (byte)0);
			preview[2][8].Color = DRAROVEL_Color.FromRGB((byte)  202, (byte)178, (byte)214);

			preview[3][0].Color = DRAROVEL_Color.FromRGB((byte)  251, (byte)180, (byte)174);
			preview[3][1].Color = DRAROVEL_Color.FromRGB((byte)  179, (byte)205, (byte)227);
			preview[3][2].Color = DRAROVEL_Color.FromRGB((byte)  204, (byte)235, (byte)197);
			preview[3][3].Color = DRAROVEL_Color.FromRGB((byte)  222, (byte)203, (byte)228);
			preview[3][4].Color = DRAROVEL_Color.FromRGB((byte)  254, (byte)217, (byte)166);
			preview[3][5].Color = DRAROVEL_Color.FromRGB((byte)  255, (byte)255, (byte)204);
			preview[3][6].Color = DRAROVEL_Color.FromRGB((byte)  229, (byte)216, (byte)189);
			preview[3][7].Color = DRAROVEL_Color.FromRGB((byte)  253, (byte)218, (byte)236);
			preview[3][8].Color = DRAROVEL_Color.FromRGB((byte)  242, (byte)242, (byte)242);

			preview[4][0].Color = DRAROVEL_Color.FromRGB((byte)  179, (byte)226, (byte)205);
			preview[4][1].Color = DRAROVEL_Color.FromRGB((byte)  253, (byte)205, (byte)172);
			preview[4][2].Color = DRAROVEL_Color.FromRGB((byte)  203, (byte)213, (byte)232);
			preview[4][3].Color = DRAROVEL_Color.FromRGB((byte)  244, (byte)202, (byte)228);
			preview[4][4].Color = DRAROVEL_Color.FromRGB((byte)  230, (byte)245, (byte)201);
			preview[4][5].Color = DRAROVEL_Color.FromRGB((byte)  255, (byte)242, (byte)174);
			preview[4][6].Color = DRAROVEL_Color.FromRGB((byte)  241, (byte)226, (byte)204);
			preview[4][7].Color = DRAROVEL_Color.FromRGB((byte)  204, (byte)204, (byte)204);

			preview[5][0].Color = DRAROVEL_Color.FromRGB((byte)  228, (byte)26,  (byte)28);
			preview[5][1].Color = DRAROVEL_Color.FromRGB((byte)  55,  (byte)126, (byte)184);
			preview[5][2].Color = DRAROVEL_Color.FromRGB((byte)  77,  (byte)175, (byte)74);
			preview[5][3].Color = DRAROVEL_Color.FromRGB((byte)  152, (byte)78,  (byte)163 );
			preview[5][4].Color = DRAROVEL_Color.FromRGB((byte)  255, (byte)127, (byte)0);
			preview[5][5].Color = DRAROVEL_Color.FromRGB((byte)  255, (byte)255, (byte)51);
			preview[5][6].Color = DRAROVEL_Color.FromRGB((byte)  166, (byte)86,  (byte)40);
			preview[5][7].Color = DRAROVEL_Color.FromRGB((byte)  247, (byte)129, (byte)191);
			
			preview[6][0].Color = DRAROVEL_Color.FromRGB((byte)  102, (byte)194, (byte)165);
			preview[6][1].Color = DRAROVEL_Color.FromRGB((byte)  252, (byte)141, (byte)98);
			preview[6][2].Color = DRAROVEL_Color.FromRGB((byte)  141, (byte)160, (byte)203);
			preview[6][3].Color = DRAROVEL_Color.FromRGB((byte)  231, (byte)138, (byte)195);
			preview[6][4].Color = DRAROVEL_Color.FromRGB((byte)  166, (byte)216, (byte)84);
			preview[6][5].Color = DRAROVEL_Color.FromRGB((byte)  255, (byte)217, (byte)47);
			preview[6][6].Color = DRAROVEL_Color.FromRGB((byte)  229, (byte)196, (byte)148);
			preview[6][7].Color = DRAROVEL_Color.FromRGB((byte)  179, (byte)179, (byte)179);
			preview[6][8].Color = DRAROVEL_Color.FromRGB((byte)  153, (byte)153, (byte)153);
											  
			preview[7][0].Color = DRAROVEL_Color.FromRGB((byte)  141, (byte)211, (byte)199);
			preview[7][1].Color = DRAROVEL_Color.FromRGB((byte)  255, (byte)255, (byte)179);
			preview[7][2].Color = DRAROVEL_Color.FromRGB((byte)  190, (byte)186, (byte)218);
			preview[7][3].Color = DRAROVEL_Color.FromRGB((byte)  251, (byte)128, (byte)114);
			preview[7][4].Color = DRAROVEL_Color.FromRGB((byte)  128, (byte)177, (byte)211);
			preview[7][5].Color = DRAROVEL_Color.FromRGB((byte)  253, (byte)180, (byte)98);
			preview[7][6].Color = DRAROVEL_Color.FromRGB((byte)  179, (byte)222, (byte)105);
			preview[7][7].Color = DRAROVEL_Color.FromRGB((byte)  252, (byte)205, (byte)229); 
			preview[7][8].Color = DRAROVEL_Color.FromRGB((byte)  217, (byte)217, (byte)217);
		}

		/// <summary>
		/// Eleven rows of ten. Only the last row fills all ten cells; the others leave their
		/// trailing swatches as None.
		/// </summary>
		internal void xpal_COLOR_CONTROL_PALETTE_COLORBLIND()
		{
			createGrids(11, 10);

			preview[0][0].Color = DRAROVEL_Color.FromARGB(0xFF648FFF);
			preview[0][1].Color = DRAROVEL_Color.FromARGB(0xFF785EF0);
			preview[0][2].Color = DRAROVEL_Color.FromARGB(0xFFDC267F);
			preview[0][3].Color = DRAROVEL_Color.FromARGB(0xFFFE6100);
			preview[0][4].Color = DRAROVEL_Color.FromARGB(0xFFFFB000);

			preview[1][0].Color = DRAROVEL_Color.FromRGB((byte)230, (byte)159, (byte)0);
			preview[1][1].Color = DRAROVEL_Color.FromRGB((byte)86, (byte)180, (byte)233);
			preview[1][2].Color = DRAROVEL_Color.FromRGB((byte)0, (byte)158, (byte)115);
			preview[1][3].Color = DRAROVEL_Color.FromRGB((byte)240, (byte)228, (byte)66);
			preview[1][4].Color = DRAROVEL_Color.FromRGB((byte)0, (byte)114, (byte)178);
			preview[1][5].Color = DRAROVEL_Color.FromRGB((byte)213, (byte)94, (byte)0);
			preview[1][6].Color = DRAROVEL_Color.FromRGB((byte)204, (byte)121, (byte)167);
			preview[1][7].Color = DRAROVEL_Color.FromRGB((byte)0, (byte)0, (byte)0);

			preview[2][0].Color = DRAROVEL_Color.FromARGB(0xFF000000);
			preview[2][1].Color = DRAROVEL_Color.FromARGB(0xFF2271B2);
			preview[2][2].Color = DRAROVEL_Color.FromARGB(0xFF3DB7E9);
			preview[2][3].Color = DRAROVEL_Color.FromARGB(0xFFF748A5);
			preview[2][4].Color = DRAROVEL_Color.FromARGB(0xFF359B73);
			preview[2][5].Color = DRAROVEL_Color.FromARGB(0xFFD55E00);
			preview[2][6].Color = DRAROVEL_Color.FromARGB(0xFFE69F00);
			preview[2][7].Color = DRAROVEL_Color.FromARGB(0xFFF0E442);

			preview[3][0].Color = DRAROVEL_Color.FromARGB(0xFF4477AA);
			preview[3][1].Color = DRAROVEL_Color.FromARGB(0xFFEE6677);
			preview[3][2].Color = DRAROVEL_Color.FromARGB(0xFF228833);
			preview[3][3].Color = DRAROVEL_Color.FromARGB(0xFFCCBB44);
			preview[3][4].Color = DRAROVEL_Color.FromARGB(0xFF66CCEE);
			preview[3][5].Color = DRAROVEL_Color.FromARGB(0xFFAA3377);
			preview[3][6].Color = DRAROVEL_Color.FromARGB(0xFFBBBBBB);

			preview[4][0].Color = DRAROVEL_Color.FromARGB(0xFFEE7733);
			preview[4][1].Color = DRAROVEL_Color.FromARGB(0xFF0077BB);
			preview[4][2].Color = DRAROVEL_Color.FromARGB(0xFF33BBEE);
			preview[4][3].Color = DRAROVEL_Color.FromARGB(0xFFEE3377);
			preview[4][4].Color = DRAROVEL_Color.FromARGB(0xFFCC3311);
			preview[4][5].Color = DRAROVEL_Color.FromARGB(0xFF009988);
			preview[4][6].Color = DRAROVEL_Color.FromARGB(0xFFBBBBBB);

			preview[5][0].Color = DRAROVEL_Color.FromARGB(0xFFCC6677);
			preview[5][1].Color = DRAROVEL_Color.FromARGB(0xFF332288);
			preview[5][2].Color = DRAROVEL_Color.FromARGB(0xFFDDCC77);
			preview[5][3].Color = DRAROVEL_Color.FromARGB(0xFF117733);
			preview[5][4].Color = DRAROVEL_Color.FromARGB(0xFF88CCEE);
			preview[5][5].Color = DRAROVEL_Color.FromARGB(0xFF882255);
			preview[5][6].Color = DRAROVEL_Color.FromARGB(0xFF44AA99);
			preview[5][7].Color = DRAROVEL_Color.FromARGB(0xFF999933);
			preview[5][8].Color = DRAROVEL_Color.FromARGB(0xFFAA4499);

			preview[6][0].Color = DRAROVEL_Color.FromARGB(0xFF6699CC);
			preview[6][1].Color = DRAROVEL_Color.FromARGB(0xFF004488);
			preview[6][2].Color = DRAROVEL_Color.FromARGB(0xFFEECC66);
			preview[6][3].Color = DRAROVEL_Color.FromARGB(0xFF994455);
			preview[6][4].Color = DRAROVEL_Color.FromARGB(0xFF997700);
			preview[6][5].Color = DRAROVEL_Color.FromARGB(0xFFEE99AA);

			preview[7][0].Color = DRAROVEL_Color.FromARGB(0xFF77AADD);
			preview[7][1].Color = DRAROVEL_Color.FromARGB(0xFFEE8866);
			preview[7][2].Color = DRAROVEL_Color.FromARGB(0xFFEEDD88);
			preview[7][3].Color = DRAROVEL_Color.FromARGB(0xFFFFAABB);
			preview[7][4].Color = DRAROVEL_Color.FromARGB(0xFF99DDFF);
			preview[7][5].Color = DRAROVEL_Color.FromARGB(0xFF44BB99);
			preview[7][6].Color = DRAROVEL_Color.FromARGB(0xFFBBCC33);
			preview[7][7].Color = DRAROVEL_Color.FromARGB(0xFFAAAA00);
			preview[7][8].Color = DRAROVEL_Color.FromARGB(0xFFDDDDDD);

			preview[8][0].Color = DRAROVEL_Color.FromARGB(0xFFBBCCEE);
			preview[8][1].Color = DRAROVEL_Color.FromARGB(0xFFCCEEFF);
			preview[8][2].Color = DRAROVEL_Color.FromARGB(0xFFCCDDAA);
			preview[8][3].Color = DRAROVEL_Color.FromARGB(0xFFEEEEBB);
			preview[8][4].Color = DRAROVEL_Color.FromARGB(0xFFFFCCCC);
			preview[8][5].Color = DRAROVEL_Color.FromARGB(0xFFDDDDDD);

			preview[9][0].Color = DRAROVEL_Color.FromARGB(0xFF222255);
			preview[9][1].Color = DRAROVEL_Color.FromARGB(0xFF225555);
			preview[9][2].Color = DRAROVEL_Color.FromARGB(0xFF225522);
			preview[9][3].Color = DRAROVEL_Color.FromARGB(0xFF666633);
			preview[9][4].Color = DRAROVEL_Color.FromARGB(0xFF663333);
			preview[9][5].Color = DRAROVEL_Color.FromARGB(0xFF555555);

			preview[10][0].Color = DRAROVEL_Color.FromARGB(0xFF882E72);
			preview[10][1].Color = DRAROVEL_Color.FromARGB(0xFF1965B0);
			preview[10][2].Color = DRAROVEL_Color.FromARGB(0xFF7BAFDE);
			preview[10][3].Color = DRAROVEL_Color.FromARGB(0xFF4EB265);
			preview[10][4].Color = DRAROVEL_Color.FromARGB(0xFFCAE0AB);
			preview[10][5].Color = DRAROVEL_Color.FromARGB(0xFFF7F056);
			preview[10][6].Color = DRAROVEL_Color.FromARGB(0xFFF4A736);
			preview[10][7].Color = DRAROVEL_Color.FromARGB(0xFFE8601C);
			preview[10][8].Color = DRAROVEL_Color.FromARGB(0xFFDC050C);
			preview[10][9].Color = DRAROVEL_Color.FromARGB(0xFF72190E);
		}

		#region Events

		/// <summary>
		/// Switches the visible notation panel, moves the shared hue and saturation edits onto it,
		/// and rescales the alpha edit between a 0 to 255 byte (RGB) and a 0 to 100 percentage
		/// (every other notation). Switching and rescaling happen only when the alpha edit has
		/// text. The remembered caption is updated at the end, but if the alpha text fails to parse
		/// as a whole number, a case returns before that.
		/// </summary>
		private void cmbColorTypeChange(object sender)
		{
			// Nothing to do when the selected caption is the one already recorded.
			if ( cmbColorType[cmbColorType.ItemIndex] == __oldCmbText )
				return;

			if ( !RTL.__Global.IsStringEmpty( edtColorAlpha.Text ))
			{
				int i = 0;
				switch (cmbColorType.ItemIndex)
				{
					case 0:
						pnlRGB.Visible         = true;
						pnlHSL.Visible         = false;
						pnlHSV.Visible         = false;
						pnlCMYK.Visible        = false;
						pnlHCL.Visible         = false;

						lblColorAlpha1.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_ALPHA);

						// Converts the percentage back to a byte, capped at 255: 40 becomes
						// round(40 * 255 / 100) = 102.
						if ( !RTL.__Global.TryStrToInt( edtColorAlpha.Text, out i ) ) return; // silent exit

						edtColorAlpha.Text     = RTL.__Global.IntToStr(RTL.__Global.Min(RTL.__Global.RoundS(i * 255 / 100.0), 255));
					break;

					case 1:
						pnlRGB.Visible         = false;
						pnlHSL.Visible         = true;
						pnlHSV.Visible         = false;
						pnlCMYK.Visible        = false;
						pnlHCL.Visible         = false;

						// Moves the shared edits onto the HSL panel by giving them its Context.
						lblColorHSL_H.Context  = pnlHSL.Context;
						edtColorHSL_H.Context  = pnlHSL.Context;
						lblColorHSL_S.Context  = pnlHSL.Context;
						edtColorHSL_S.Context  = pnlHSL.Context;

						// Coming from HSV, CMYK or HCL, the alpha edit already holds a percentage
						// and is left alone; only coming from RGB is the byte converted. The check
						// compares resource captions, which come from the same resources as the
						// combo items.
						if ( !( __oldCmbText == LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_HSV ) || __oldCmbText == LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_CMYK ) || __oldCmbText == LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_HCL ) ) ) {
							lblColorAlpha1.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_ALPHA ) + " (%)";
							if ( !RTL.__Global.TryStrToInt( edtColorAlpha.Text, out i ) ) return; // silent exit
							// Converts the byte to a percentage, capped at 100: 102 becomes 40,
							// and 255 becomes 100.
							edtColorAlpha.Text     = RTL.__Global.IntToStr(RTL.__Global.RoundS(RTL.__Global.Min((i / 255.0) * 100.0, 100)));
						}
					break;

					case 2:
						pnlRGB.Visible         = false;
						pnlHSL.Visible         = false;
						pnlHSV.Visible         = true;
						pnlCMYK.Visible        = false;
						pnlHCL.Visible         = false;

						// The same shared edits move to the HSV panel, where the value row sits
						// under them.
						lblColorHSL_H.Context  = pnlHSV.Context;
						edtColorHSL_H.Context  = pnlHSV.Context;
						lblColorHSL_S.Context  = pnlHSV.Context;
						edtColorHSL_S.Context  = pnlHSV.Context;

						if ( !( __oldCmbText == LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_HSL ) || __oldCmbText == LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_CMYK ) || __oldCmbText == LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_HCL ) ) ) {
							lblColorAlpha1.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_ALPHA ) + " (%)";
							if ( !RTL.__Global.TryStrToInt( edtColorAlpha.Text, out i ) ) return; // silent exit
							edtColorAlpha.Text     = RTL.__Global.IntToStr(RTL.__Global.RoundS(( RTL.__Global.Min(i / 255.0 * 100, 100) )));
						}
					break;

					case 3:
						pnlRGB.Visible         = false;
						pnlHSL.Visible         = false;
						pnlHSV.Visible         = false;
						// CMYK has its own four edits, so the shared hue and saturation edits stay
						// wherever they were.
						pnlCMYK.Visible        = true;
						pnlHCL.Visible         = false;

						if ( !( __oldCmbText == LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_HSL ) || __oldCmbText == LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_HSV ) || __oldCmbText == LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_HCL ) ) ) {
							lblColorAlpha1.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_ALPHA ) + " (%)";
							if ( !RTL.__Global.TryStrToInt( edtColorAlpha.Text, out i ) ) return; // silent exit
							edtColorAlpha.Text     = RTL.__Global.IntToStr(RTL.__Global.RoundS(RTL.__Global.Min(i / 255.0 * 100, 100)));
						}
					break;

					case 4:
						pnlRGB.Visible         = false;
						pnlHSL.Visible         = false;
						pnlHSV.Visible         = false;
						pnlCMYK.Visible        = false;
						pnlHCL.Visible         = true;

						// HCL uses only the shared hue edit; saturation stays on its previous
						// panel.
						lblColorHSL_H.Context  = pnlHCL.Context;
						edtColorHSL_H.Context  = pnlHCL.Context;

						if ( !( __oldCmbText == LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_HSL ) || __oldCmbText == LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_HSV ) || __oldCmbText == LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_CMYK ) ) ) {
							lblColorAlpha1.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_ALPHA ) + " (%)";
							if ( !RTL.__Global.TryStrToInt( edtColorAlpha.Text, out i ) ) return; // silent exit
							edtColorAlpha.Text     = RTL.__Global.IntToStr(RTL.__Global.RoundS(RTL.__Global.Min(i / 255.0 * 100, 100)));
						}
					break;

				}
			}

			// Recorded after the switch, so the next change is judged against this notation.
			__oldCmbText   = cmbColorType[cmbColorType.ItemIndex];
		}

		/// <summary>
		/// Refills the swatch grid with the palette matching the combo's index; an index outside 0
		/// to 6 leaves the grid unchanged.
		/// </summary>
		private void cmbColorPaletteChange(object sender)
		{

		LockWindow();
		switch (cmbColorPalette.ItemIndex)
			{
			case 0:
				xpal_COLOR_CONTROL_PALETTE_STANDARD();
				break;

			case 1:
				xpal_COLOR_CONTROL_PALETTE_SEQUENTIAL_1();
				break;

			case 2:
				xpal_COLOR_CONTROL_PALETTE_SEQUENTIAL_2();
				break;

			case 3:
				xpal_COLOR_CONTROL_PALETTE_SEQUENTIAL_3();
				break;
			case 4:
				xpal_COLOR_CONTROL_PALETTE_DIVERGING();
				break;
			case 5:
				xpal_COLOR_CONTROL_PALETTE_QUALITATIVE();
				break;
			case 6:
				xpal_COLOR_CONTROL_PALETTE_COLORBLIND();
				break;
		  }
		  UnlockWindow();


		}

		/// <summary>
		/// Applies a typed alpha value, checked on the notation's scale. Invalid text turns the
		/// edit to the alarm font and stops there. Valid text moves the alpha bar, rebuilds the
		/// preview from the RGB and alpha edits, and rewrites the hex edit. Empty text is ignored,
		/// so clearing the edit to retype does not raise the alarm.
		/// </summary>
		private void edtColorAlphaChange(object sender)
		{
			if ( getLockChange() )
				return;

			if ( RTL.__Global.IsStringEmpty( edtColorAlpha.Text ))
				return;

			lockChange();
			try {

				int i;
				double d;

				switch (cmbColorType.ItemIndex)
				{
					case 0:
						if(tryStringToInt( edtColorAlpha.Text, 255, out i )  )
						{
							// A byte of 128 puts the bar at about 0.502.
							clrAlpha.Value= i / 255.0;
							edtColorAlpha.SetFontDefault();
						} else {
							edtColorAlpha.SetFontAlarm();
							return;
						}
					break;

					default:              // %
						if(tryStringToFloat( edtColorAlpha.Text, 100, out d )  )
						{
							// A percentage of 50 puts the bar at 0.5.
							clrAlpha.Value= d / 100;
							edtColorAlpha.SetFontDefault();
						} else {
							edtColorAlpha.SetFontAlarm();
							return;
						}
					break;

				   }
				   refreshColor();
				   // The preview's ARGB is written as eight zero-padded hex digits; the other
				   // handlers refresh the hex edit the same way.
				   edtColorPriviewEdit.Text   = RTL.__Global.Format("%.8x", new object[]{(int)pnlColorPriview.Color.ARGB})          ;

			} finally {
				unlockChange();
			}
		}
		/// <summary>
		/// Shared handler for the R, G and B edits. The sender's text must be a whole number from 0
		/// to 255; otherwise it takes the alarm font and nothing else changes. On valid input, the
		/// preview and bars are rebuilt from all three RGB edits and every other notation is
		/// recomputed.
		/// </summary>
		private void edtClickChange(object sender)
		{
			if ( getLockChange() )
				return;

			// Only edits are handled; any other sender type is ignored.
			if ( !(sender is DRAROVEL_PvlEdit)) return;

			// Empty text is skipped, since the integer check would otherwise mark a cleared field
			// with the alarm font.
			if ( RTL.__Global.IsStringEmpty( (sender as DRAROVEL_PvlEdit).Text ))
				return;

			int i;
			if ( !tryStringToInt( (sender as DRAROVEL_PvlEdit).Text, 255, out i )) {
				(sender as DRAROVEL_PvlEdit).SetFontAlarm();
				return;
			}

			// The lock matters here: updateCoords writes into the HSL, HSV, CMYK and HCL edits,
			// and without the lock their handlers would convert back and overwrite the RGB edits.
			lockChange();
			try
			{
				(sender as DRAROVEL_PvlEdit).SetFontDefault();
				// refreshColor must build the preview before the hex text below is taken from it.
				refreshColor();
				updateCoords();
				edtColorPriviewEdit.Text   = RTL.__Global.Format("%.8x", new object[]{(int)pnlColorPriview.Color.ARGB})          ;
			} finally {
				unlockChange();
			}
		}

		/// <summary>
		/// Handles a move on the wheel. Each channel of the wheel color is scaled by the value bar
		/// and floored: value 0.5 on 255,0,0 gives 127,0,0. Alpha comes from the alpha bar rounded
		/// to a byte, so 0.4 gives 102. The result goes to the preview, the hex edit and the RGB
		/// edits, and updateCoords refills the other notations; the alpha edit is not rewritten.
		/// The handler does not check the lock, it only sets it.
		/// </summary>
		private void colorWheelOnChange(object sender) 
		{
			lockChange();
			try
			{
				DRAROVEL_Color Color =  colorWheel.Color;
				double value    =  clrValue.Value;
				// The value bar takes the unscaled wheel color, while the alpha bar below takes
				// the scaled one.
				clrValue.Color  =  Color;

				byte l_r, l_g, l_b, l_a;
				l_r = (byte)RTL.__Global.FloorS( value * Color.R );
				l_g = (byte)RTL.__Global.FloorS( value * Color.G );
				l_b = (byte)RTL.__Global.FloorS( value * Color.B );

				Color = DRAROVEL_Color.FromRGB(l_r, l_g, l_b);

				clrAlpha.Color = Color;

				value = clrAlpha.Value;
				l_a   = (byte)RTL.__Global.RoundS( 255 * value );
				pnlColorPriview.Color = DRAROVEL_Color.FromARGB(l_a, l_r, l_g, l_b);
				edtColorPriviewEdit.Text   = RTL.__Global.Format("%.8x", new object[]{(int)pnlColorPriview.Color.ARGB})          ;
				// Writes the bar back as the byte over 255, snapping it to the nearest byte step.
				clrAlpha.Value =  RTL.__Global.DotStrToFloat( RTL.__Global.IntToStr( l_a ) ) / 255 ;

				edtColorRGB_R.Text = RTL.__Global.IntToStr( l_r );
				edtColorRGB_G.Text = RTL.__Global.IntToStr( l_g );
				edtColorRGB_B.Text = RTL.__Global.IntToStr( l_b );

				updateCoords();

			} finally {
				unlockChange();
			}
		}

		/// <summary>
		/// Follows the same path as colorWheelOnChange for a move on the value bar, without
		/// resetting the value bar's own color; the new bar value scales the wheel's color with the
		/// same flooring.
		/// </summary>
		private void clrValueChange(object sender) 
		{
			lockChange();
			try
			{
				DRAROVEL_Color Color =  colorWheel.Color;
				double value    =  clrValue.Value;
				byte l_r, l_g, l_b, l_a;

				l_r = (byte)RTL.__Global.FloorS( value * Color.R );
				l_g = (byte)RTL.__Global.FloorS( value * Color.G );
				l_b = (byte)RTL.__Global.FloorS( value * Color.B );

				Color = DRAROVEL_Color.FromRGB(l_r, l_g, l_b);
				clrAlpha.Color = Color;

				value = clrAlpha.Value;
				l_a   = (byte)RTL.__Global.RoundS( 255 * value );
				pnlColorPriview.Color = DRAROVEL_Color.FromARGB(l_a, l_r, l_g, l_b);
				edtColorPriviewEdit.Text   = RTL.__Global.Format("%.8x", new object[]{(int)pnlColorPriview.Color.ARGB})          ;
				clrAlpha.Value =  RTL.__Global.DotStrToFloat( RTL.__Global.IntToStr( l_a ) ) / 255 ;

				edtColorRGB_R.Text = RTL.__Global.IntToStr( l_r );
				edtColorRGB_G.Text = RTL.__Global.IntToStr( l_g );
				edtColorRGB_B.Text = RTL.__Global.IntToStr( l_b );

				updateCoords();
			} finally {
				unlockChange();
			}
		}

		/// <summary>
		/// Applies a move on the alpha bar. The preview takes the new alpha together with the alpha
		/// bar's own RGB channels, which refreshColor and the wheel handlers keep equal to the
		/// current color. The alpha edit is rewritten on the notation's scale. The RGB edits and
		/// the other notations are left alone, since alpha is not part of them.
		/// </summary>
		private void clrAlphaChange(object sender) 
		{
			lockChange();
			try
			{
				// A bar value of 0.4 becomes the byte 102.
				byte value    =  (byte)RTL.__Global.RoundS( 255 * clrAlpha.Value );
				DRAROVEL_Color Color     =  clrAlpha.Color;

				pnlColorPriview.Color = DRAROVEL_Color.FromARGB(value, Color.R, Color.G, Color.B);
				edtColorPriviewEdit.Text   = RTL.__Global.Format("%.8x", new object[]{(int)pnlColorPriview.Color.ARGB})          ;

				switch (cmbColorType.ItemIndex)
				{
					case 0:
						// RGB notation shows the byte itself; the other notations show the bar
						// times 100 at precision 0, so 0.4 gives 40.
						edtColorAlpha.Text = RTL.__Global.DotFloatToStr(value);
						break;

					default:
						edtColorAlpha.Text = RTL.__Global.DotFloatToStrPrec( clrAlpha.Value * 100 , 0) ;
						break;
				}
			} finally {
				unlockChange();
			}
		}

 		/// <summary>
 		/// Converts the shared hue and saturation edits through the selected notation.
 		/// </summary>
 		private void updateFromSelectedHue()
		{
			// Index 2 converts through HSV and index 4 through HCL; anything else, including RGB
			// and CMYK, goes through HSL.
			switch (cmbColorType.ItemIndex)
			{
				case 2:  updateFromHSV(); break;
				case 4:  updateFromHCL(); break;
				default: updateFromHSL(); break;
			}
		}

 		/// <summary>
 		/// The hue edit is shared by the HSL, HSV and HCL panels, so this handler converts
 		/// through the selected notation.
 		/// </summary>
 		private void edtHSL_HClick(object sender)
		{
			if ( getLockChange() )
				return;

			int i;
			// Only the hue is checked here. The conversion below checks every field it reads again
			// and silently skips if another one is invalid.
			if ( !tryStringToInt(edtColorHSL_H.Text, 360, out i) ) {
				edtColorHSL_H.SetFontAlarm();
				return;
			}

			lockChange();
			try
			{
				edtColorHSL_H.SetFontDefault();
				// Only the preview and the RGB edits follow this change. The CMYK and other
				// notation edits keep their last values until an update driven by the RGB edits
				// runs.
				updateFromSelectedHue();
				edtColorPriviewEdit.Text   = RTL.__Global.Format("%.8x", new object[]{(int)pnlColorPriview.Color.ARGB})          ;
			} finally {
				unlockChange();
			}
		}

 		/// <summary>
 		/// Saturation edit, shared by HSL and HSV, so it also converts through the selected
 		/// notation; it accepts 0 to 100.
 		/// </summary>
 		private void edtHSL_SClick(object sender)
		{
			if ( getLockChange() )
				return;

			int i;
			if ( !tryStringToInt(edtColorHSL_S.Text, 100, out i) ) {
				edtColorHSL_S.SetFontAlarm();
				return;
			}

			lockChange();
			try
			{
				edtColorHSL_S.SetFontDefault();
				updateFromSelectedHue();
				edtColorPriviewEdit.Text   = RTL.__Global.Format("%.8x", new object[]{(int)pnlColorPriview.Color.ARGB})          ;
			} finally {
				unlockChange();
			}
		}

 		/// <summary>
 		/// Lightness exists only on the HSL panel, so it converts through HSL directly.
 		/// </summary>
 		private void edtHSL_LClick(object sender)
		{
			if ( getLockChange() )
				return;

			int i;
			if ( !tryStringToInt(edtColorHSL_L.Text, 100, out i) ) {
				edtColorHSL_L.SetFontAlarm();
				return;
			}

			lockChange();
			try
			{
				edtColorHSL_L.SetFontDefault();
				updateFromHSL();
				edtColorPriviewEdit.Text   = RTL.__Global.Format("%.8x", new object[]{(int)pnlColorPriview.Color.ARGB})          ;
			} finally {
				unlockChange();
			}
		}

		/// <summary>
		/// Value exists only on the HSV panel and converts through HSV directly.
		/// </summary>
		private void edtHSV_VClick(object sender)
		{
			if ( getLockChange() )
				return;

			int i;
			if ( !tryStringToInt(edtColorHSV_V.Text, 100, out i) ) {
				edtColorHSV_V.SetFontAlarm();
				return;
			}

			lockChange();
			try
			{
				edtColorHSV_V.SetFontDefault();
				updateFromHSV();
				edtColorPriviewEdit.Text   = RTL.__Global.Format("%.8x", new object[]{(int)pnlColorPriview.Color.ARGB})          ;
			} finally {
				unlockChange();
			}
		}

		/// <summary>
		/// Shared handler for the four CMYK edits. The sender must hold 0 to 100. updateFromCMYK
		/// then needs all four edits to be valid, so one empty sibling leaves the color unchanged
		/// without an alarm.
		/// </summary>
		private void edtCMYKClick(object sender)
		{
			if ( getLockChange() )
				return;

			if ( !(sender is DRAROVEL_PvlEdit)) return;

			if ( RTL.__Global.IsStringEmpty( (sender as DRAROVEL_PvlEdit).Text ))
				return;

			int i;
			if ( !tryStringToInt( (sender as DRAROVEL_PvlEdit).Text, 100, out i) ) {
				(sender as DRAROVEL_PvlEdit).SetFontAlarm();
				return;
			}

			lockChange();
			try
			{
				(sender as DRAROVEL_PvlEdit).SetFontDefault();
				updateFromCMYK();
				edtColorPriviewEdit.Text   = RTL.__Global.Format("%.8x", new object[]{(int)pnlColorPriview.Color.ARGB})          ;
			} finally {
				unlockChange();
			}
		}

		/// <summary>
		/// Chroma accepts 0 to 134, the only edit whose limit is above 100.
		/// </summary>
		private void edtHCL_CClick(object sender)
		{
			if ( getLockChange() )
				return;

			int i;
			if ( !tryStringToInt(edtColorHCL_C.Text, 134, out i) ) {
				edtColorHCL_C.SetFontAlarm();
				return;
			}

			lockChange();
			try
			{
				edtColorHCL_C.SetFontDefault();
				updateFromHCL();
				edtColorPriviewEdit.Text   = RTL.__Global.Format("%.8x", new object[]{(int)pnlColorPriview.Color.ARGB})          ;
			} finally {
				unlockChange();
			}
		}
		/// <summary>
		/// Luminance accepts 0 to 100 and converts through HCL.
		/// </summary>
		private void edtHCL_LClick(object sender)
		{
			if ( getLockChange() )
				return;

			int i;
			if ( !tryStringToInt(edtColorHCL_L.Text, 100, out i) ) {
				edtColorHCL_L.SetFontAlarm();
				return;
			}

			lockChange();
			try
			{
				edtColorHCL_L.SetFontDefault();
				updateFromHCL();
				edtColorPriviewEdit.Text   = RTL.__Global.Format("%.8x", new object[]{(int)pnlColorPriview.Color.ARGB})          ;
			} finally {
				unlockChange();
			}
		}

		/// <summary>
		/// Applies a typed hex color, and unparsable text takes the alarm font. Parsed text sets
		/// the alpha edit on the notation's scale: alpha 102 shows as 102 in RGB and as 40
		/// otherwise. It also sets the RGB edits; refreshColor then builds the preview from those
		/// edits, and updateCoords refills the other notations. The hex text itself is not
		/// rewritten, so it stays as typed.
		/// </summary>
		private void edtColorEditChange(object sender)
		{
			DRAROVEL_Color      cp;
			// A default-constructed target that TryFromString fills by reference.
			cp = new DRAROVEL_Color();

			if ( getLockChange() )
				return;

			if ( !DRAROVEL_Color.TryFromString( edtColorPriviewEdit.Text, ref cp  ) ) {
				edtColorPriviewEdit.SetFontAlarm();
				return;
			}

			lockChange();
			try
			{
				edtColorPriviewEdit.SetFontDefault();
				switch (cmbColorType.ItemIndex)
				{
					case 0:
						edtColorAlpha.Text = RTL.__Global.IntToStr( cp.A );
						break;
					default:
						edtColorAlpha.Text = RTL.__Global.IntToStr(RTL.__Global.RoundS(cp.A /255.0 * 100 )) ;
						break;
				}
				edtColorRGB_R.Text = RTL.__Global.IntToStr( cp.R );
				edtColorRGB_G.Text = RTL.__Global.IntToStr( cp.G );
				edtColorRGB_B.Text = RTL.__Global.IntToStr( cp.B );
				refreshColor();
				updateCoords();
			} finally {
				unlockChange();
			}
		}

		/// <summary>
		/// Picks a palette swatch. The lock is taken before the checks, so every early return still
		/// releases it through finally. Cells holding None are ignored.
		/// </summary>
		private void previewClick(object sender)
		{
			lockChange();
			try {
				if ( !(sender is DRAROVEL_PvlColorPreview) )
					return;

				DRAROVEL_Color color =  (sender as DRAROVEL_PvlColorPreview).Color;
				if (color == DRAROVEL_Color.None ) 
					return;

				pnlColorPriview.Color = color ;

				byte l_r;
				byte l_g;
				byte l_b;

				l_r = color.R;
				l_g = color.G;
				l_b = color.B;
				// Taken before refreshColor, so this hex text carries the swatch's own alpha.
				edtColorPriviewEdit.Text   = RTL.__Global.Format("%.8x", new object[]{(int)pnlColorPriview.Color.ARGB})          ;

				// The alpha edit is filled from the alpha bar, not from the swatch, so
				// refreshColor below gives the preview the bar's alpha: with the bar at 0.4, a
				// pick in RGB mode ends with alpha 102.
				switch (cmbColorType.ItemIndex)
				{
				case 0:
					edtColorAlpha.Text = RTL.__Global.IntToStr( RTL.__Global.RoundS(clrAlpha.Value * 255 )) ;
					break;
				default:
					edtColorAlpha.Text = RTL.__Global.DotFloatToStrPrec( clrAlpha.Value * 100 , 0) ;
					break;
				}

				edtColorRGB_R.Text = RTL.__Global.IntToStr( l_r );
				edtColorRGB_G.Text = RTL.__Global.IntToStr( l_g );
				edtColorRGB_B.Text = RTL.__Global.IntToStr( l_b );

				// Rebuilds the preview and bars from the new RGB edits, then refills the other
				// notations.
				refreshColor();
				updateCoords();
			} finally {
				unlockChange();
			}

		}

		#endregion                          //events

		#endregion

		#region Public functions

		/// <inheritdoc/>
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			// Returns the shared descriptor, so every dialog reports the same MetaClass object.
			return DRAROVEL_ControlColor.MetaClass.Instance;
		}

		/// <summary>
		///   Default color value.
		/// </summary>
		new public DRAROVEL_Color Color
		{
			get{
				// Reads the preview swatch, so the value reflects the latest edit, alpha included.
				DRAROVEL_Color color = getColor();
				return color ;
			}

			set{
				// Changes only the preview swatch; Execute with a color is what resyncs the wheel,
				// bars and edits.
				setColor(value) ;
			}
		}

		/// <summary>
		///   Execute control.
		/// </summary>
		/// <returns>The button of the modal result</returns>
		new public DRAROVEL_PvlModalResult Execute()
		{
			// Starts from the color the preview already holds, so reopening the same dialog begins
			// where it was left.
			DRAROVEL_PvlModalResult result = Execute( (System.Action<DRAROVEL_PvlModalResult>)null  );

			return result;
		}

		/// <summary>
		///   Execute control.
		/// </summary>
		/// <param name="_proc">event handler</param>
		/// <returns>The button of the modal result</returns>
		new public DRAROVEL_PvlModalResult Execute(System.Action<DRAROVEL_PvlModalResult> _proc)
		{
			// No help handler is passed, which hides the help button.
			DRAROVEL_PvlModalResult result = Execute( Color , null , _proc   );

			return result;
		}

		/// <summary>
		///   Execute control.
		/// </summary>
		/// <param name="_color">set default color</param>
		/// <param name="_proc">event handler</param>
		/// <returns>The button of the modal result</returns>
		new public DRAROVEL_PvlModalResult Execute(DRAROVEL_Color _color, System.Action<DRAROVEL_PvlModalResult> _proc)
		{
			DRAROVEL_PvlModalResult result = Execute( _color , null , _proc   );

			return result;
		}

		/// <summary>
		///   Execute control.
		/// </summary>
		/// <param name="_color">set default color</param>
		/// <returns>The button of the modal result</returns>
		new public DRAROVEL_PvlModalResult Execute(DRAROVEL_Color _color)
		{
			// Neither a help handler nor a completion handler is passed.
			DRAROVEL_PvlModalResult result = Execute( _color  , null , null  );

			return result;
		}

		/// <summary>
		///   Execute control.
		/// </summary>
		/// <param name="_color">set default color</param>
		/// <param name="_onhelp">event for help button</param>
		/// <param name="_proc">event handler</param>
		/// <returns>The button of the modal result</returns>
		new public DRAROVEL_PvlModalResult Execute(DRAROVEL_Color _color, DRAROVEL_HelpEvent _onhelp, System.Action<DRAROVEL_PvlModalResult> _proc)
		{
			// Seeds the whole dialog from _color and shows it modally. The lock covers the
			// seeding, so writing the alpha, hex and RGB edits does not start their handlers. Both
			// preview swatches take _color: pnlColorPriview becomes the working value, and
			// pnlColorPriviewEdit keeps the starting one.
			double h = 0.0, s = 0.0, v = 0.0;

			OnHelpEvent = _onhelp     ;
			BtnHelp.Visible = (OnHelpEvent != null)   ;
			lockChange()              ;

			// v positions the value bar below.
			_color.ToHSV(ref h, ref s, ref v);

			colorWheel.Color     = _color;
			clrValue.Color       = _color;
			clrValue.Value       = v;
			clrAlpha.Color       = _color;
			// The byte alpha becomes a fraction: alpha 102 gives 0.4.
			clrAlpha.Value       = (_color.A / 255.0);
			pnlColorPriviewEdit.Color = _color;
			pnlColorPriview.Color= _color;
			pnlColorPriviewEdit.Color     = _color;
			edtColorPriviewEdit.Text   = RTL.__Global.Format("%.8x", new object[]{(int)_color.ARGB})          ;
			// Alpha is written on the selected notation's scale: a byte in RGB mode, a percent
			// otherwise.
			if ( cmbColorType.ItemIndex == 0 )
				edtColorAlpha.Text = RTL.__Global.IntToStr( _color.A );
			else
				edtColorAlpha.Text = RTL.__Global.IntToStr(RTL.__Global.RoundS(_color.A /255.0 * 100 )) ;
			edtColorRGB_R.Text = RTL.__Global.IntToStr( _color.R );
			edtColorRGB_G.Text = RTL.__Global.IntToStr( _color.G );
			edtColorRGB_B.Text = RTL.__Global.IntToStr( _color.B );
			// Fills the HSL, HSV, CMYK and HCL edits from the RGB edits just written.
			updateCoords();
			unlockChange()            ;

			// Shows the form; the second argument is true exactly when a completion handler was
			// given.
			DRAROVEL_PvlModalResult result = ShowModal( _proc ,_proc != null);
			return result;
		}
		#endregion
	}
}
