/*
 * Builds a legend-form page for editing a renderer's parameters, loads it from the renderer and
 * stores it back. The parameters are an expression with a rounding value, plus two parallel
 * groups, each holding a zone count, a value range, start, end and default colors, and start, end
 * and default sizes. init takes the renderer from xhKH.Hhsx, registers doCallback on it and builds
 * three group boxes from top to bottom, each one positioned below the one before it. Read copies
 * ParamsRender into the controls and Write copies the control values back. Control edits are
 * forwarded to the renderer's Do*Change methods, and doCallback dispatches the renderer's codes to
 * prepareExpression, prepareZones and prepareZonesEx, which enable or disable the dependent
 * controls.
 */
namespace Internal {
	using LorlaRel.RENNORIX;
	using System;

	using LorlaRel.RTL;
	using LorlaRel.RENNORIX.WinForms;


	using System.Drawing;
	using System.Windows.Forms;
/// <summary>
/// Every control field and oRenderer stays null until init runs, so Read, Write, the event
/// handlers, the prepare methods and fget_HasPreview all need init to have been called first.
/// </summary>
internal class RendererPage : ekI {

		/// <summary>
		/// These codes are matched against e.Code in doCallback: code 1 re-checks state that
		/// depends on the expression, 2 the first group's zone count, and 3 the second group's zone
		/// count; any other code is ignored.
		/// </summary>
		private const int CALLBACK_PREPAREPARAMS = 1 ;
		private const int CALLBACK_ZONES = 2 ;
		private const int CALLBACK_ZONESEX = 3 ;

#pragma warning disable 1591
				/// <summary>
				/// This is the renderer whose ParamsRender this page edits. It is assigned in init
				/// from xhKH.Hhsx.Renderer and used by Read, Write, fget_HasPreview and every
				/// forwarding handler.
				/// </summary>
				internal LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC_Renderer oRenderer ;
		/// <summary>
		/// The three group boxes are stacked vertically. grpFirst's Top is computed from grpMain's
		/// final Top and Height, and grpSecond's from grpFirst's, so they must be created in the
		/// order main, first, second.
		/// </summary>
		internal System.Windows.Forms.GroupBox grpMain ;
		internal System.Windows.Forms.GroupBox grpFirst ;
		internal System.Windows.Forms.GroupBox grpSecond ;
		internal System.Windows.Forms.Label lblExpression ;
		internal System.Windows.Forms.Label lblRound ;
		internal System.Windows.Forms.ComboBox cmbExpression ;
		internal System.Windows.Forms.TextBox edtRound ;
		/// <summary>
		/// Read and Write go through each validator's Value rather than the box's Text;
		/// prepareZones and prepareZonesEx are the exception and parse edtZones.Text and
		/// edtZonesEx.Text directly.
		/// </summary>
		internal LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator vvlRound ;
		internal System.Windows.Forms.Label lblZones ;
		internal System.Windows.Forms.Label lblMinVal ;
		internal System.Windows.Forms.Label lblMaxVal ;
		internal System.Windows.Forms.TextBox edtZones ;
		internal LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator vvlZones ;
		internal System.Windows.Forms.TextBox edtMinVal ;
		internal LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator vvlMinVal ;
		internal System.Windows.Forms.TextBox edtMaxVal ;
		internal LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator vvlMaxVal ;
		internal System.Windows.Forms.Label lblStartColor ;
		internal System.Windows.Forms.Label lblEndColor ;
		internal System.Windows.Forms.Label lblDefaultColor ;
		internal LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox cmbStartColor ;
		internal LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox cmbEndColor ;
		internal LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox cmbDefaultColor ;
		internal System.Windows.Forms.Label lblStartSize ;
		internal System.Windows.Forms.Label lblEndSize ;
		internal System.Windows.Forms.Label lblDefaultSize ;
		internal LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbStartSize ;
		internal LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbEndSize ;
		internal LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbDefaultSize ;
		/// <summary>
		/// The Ex fields mirror the first-group controls one for one and are built by
		/// initSecondGroup and toggled by enableSecondGroup.
		/// </summary>
		internal System.Windows.Forms.Label lblZonesEx ;
		internal System.Windows.Forms.Label lblMinValEx ;
		internal System.Windows.Forms.Label lblMaxValEx ;
		internal System.Windows.Forms.TextBox edtZonesEx ;
		internal LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator vvlZonesEx ;
		internal System.Windows.Forms.TextBox edtMinValEx ;
		internal LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator vvlMinValEx ;
		internal System.Windows.Forms.TextBox edtMaxValEx ;
		internal LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator vvlMaxValEx ;
		internal System.Windows.Forms.Label lblStartColorEx ;
		internal System.Windows.Forms.Label lblEndColorEx ;
		internal System.Windows.Forms.Label lblDefaultColorEx ;
		internal LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox cmbStartColorEx ;
		internal LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox cmbEndColorEx ;
		internal LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox cmbDefaultColorEx ;
		internal System.Windows.Forms.Label lblStartSizeEx ;
		internal System.Windows.Forms.Label lblEndSizeEx ;
		internal System.Windows.Forms.Label lblDefaultSizeEx ;
		internal LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbStartSizeEx ;
		internal LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbEndSizeEx ;
		internal LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbDefaultSizeEx ;
#pragma warning restore 1591

		/// <inheritdoc/>
		protected internal override bool fget_HasPreview () {
				// oRenderer is assigned only in init, so this override is usable only after init
				// has run.
				bool Result = oRenderer.HasPreview ;
				return Result ;
			}

		#region UI Elementes

		/// <summary>
		/// Mandatory parameters.
		/// </summary>
		internal void initMainGroup (
		) {
				RendererPage _local = this;
				int left ;
				// The reading direction chooses the anchor: RightToLeft.Yes pins the group to the
				// top and right edges, and No or Inherit fall to the default top-left anchor.
				System.Windows.Forms.RightToLeft _left_rtl_local = xhKH.RightToLeft;
				AnchorStyles anchor ;
				switch(_left_rtl_local)
				{
				case System.Windows.Forms.RightToLeft.Yes     : anchor = AnchorStyles.Top | AnchorStyles.Right;break;
				default: anchor =AnchorStyles.Top | AnchorStyles.Left;break;
				}

				// The group is added to the container returned by IhKm with a provisional height
				// of ThsA(512); the last line of this method replaces it with the height the
				// content actually needs.
				this.grpMain = new System.Windows.Forms.GroupBox() ;
				this.IhKm ().Controls.Add(this.grpMain) ;
				grpMain.Top = _local.ThsA(4) ;
				grpMain.Height = _local.ThsA(512) ;
				// PlaceControl receives the reading direction, a reference control (null here), a
				// horizontal offset and a width. All three group boxes use offset ThsA(8) and
				// width ThsA(380), so they line up in one column.
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, this.grpMain, _local.ThsA(8), _local.ThsA(380) ) ;
				grpMain.Anchor = anchor ;
				grpMain.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_RENDERER ) ;

				lblExpression = new System.Windows.Forms.Label() ;
				lblRound = new System.Windows.Forms.Label() ;
				cmbExpression = new System.Windows.Forms.ComboBox() ;
				edtRound = new System.Windows.Forms.TextBox() ;

				// Layout is suspended while the children are added and positioned, then resumed
				// with false so that no layout pass is forced before the final height is assigned.
				grpMain.SuspendLayout() ;
				grpMain.Controls.Add(cmbExpression) ;
				grpMain.Controls.Add(edtRound) ;

				grpMain.Controls.Add(lblExpression) ;
				grpMain.Controls.Add(lblRound) ;


				// The variable left serves as the running top position inside the group: labels
				// start at ThsA(24), and the editor row goes below them at label height plus
				// ThsA(2).
				left = _local.ThsA(24) ;

				lblExpression.Top = left ;
				lblExpression.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_EXPRESSION ) ;
				lblExpression.Size = lblExpression.PreferredSize ;
				// Only the expression label is placed here. lblRound is placed after cmbExpression
				// because cmbExpression is its reference control.
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, lblExpression, _local.ThsA(16), lblExpression.Width ) ;

				lblRound.Top = left ;
				lblRound.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ROUND ) ;
				lblRound.Size = lblRound.PreferredSize ;

				left = left + lblExpression.Height + _local.ThsA(  2) ;

				cmbExpression.Top = left ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, cmbExpression, _local.ThsA(16), _local.ThsA(256) ) ;
				// SelectedIndex -1 leaves no item selected, so the combo shows only the text Read
				// assigns later. The drop-down height of 105 is a fixed value that is not passed
				// through ThsA.
				cmbExpression.SelectedIndex = -1 ;
				cmbExpression.DropDownHeight = 105 ;
				// Every text change, including the one Read makes when it loads the expression,
				// reaches doExpressionChange and from there oRenderer.DoExpressionChange.
				cmbExpression.TextChanged += new EventHandler( doExpressionChange ) ;
				xhKH.PhH7( cmbExpression ) ;
				// lblRound and edtRound are both placed with cmbExpression as the reference
				// control, at offset ThsA(16) and width ThsA(75), so they share one column beside
				// the combo and differ only in Top.
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, cmbExpression, lblRound, _local.ThsA(16), _local.ThsA(75) ) ;

				edtRound.Top = left ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, cmbExpression, edtRound, _local.ThsA(16), _local.ThsA(75) ) ;

				// Rounding is limited to -10 through 10. Write passes the value through FloorS and
				// casts it to int before storing it in ParamsRender.Round.
				vvlRound = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ValueValidatorEditHelper( edtRound ) ;
				vvlRound.MinVal = -10 ;
				vvlRound.MaxVal = 10 ;

				grpMain.ResumeLayout(false) ;
				// The final height is the editor row's top plus the combo height plus a ThsA(16)
				// bottom margin; initFirstGroup stacks grpFirst directly below this.
				grpMain.Height =left + cmbExpression.Height +  _local.ThsA(  16) ;
		}


		/// <summary>
		/// Params for first group
		/// </summary>
		internal void initFirstGroup (
		) {
				RendererPage _local = this;
				int left ;
				System.Windows.Forms.RightToLeft _left_rtl_local = xhKH.RightToLeft;
				AnchorStyles anchor ;
				switch(_left_rtl_local)
				{
				case System.Windows.Forms.RightToLeft.Yes     : anchor = AnchorStyles.Top | AnchorStyles.Right;break;
				default: anchor =AnchorStyles.Top | AnchorStyles.Left;break;
				}

				this.grpFirst = new System.Windows.Forms.GroupBox() ;
				this.IhKm ().Controls.Add(this.grpFirst) ;
				// grpFirst is stacked ThsA(8) below grpMain, so grpMain must already exist with
				// its final height; init calls initMainGroup first for this reason.
				grpFirst.Top = grpMain.Top + grpMain.Height + _local.ThsA(  8) ;
				grpFirst.Height = _local.ThsA(512) ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, this.grpFirst, _local.ThsA(8), _local.ThsA(380) ) ;
				grpFirst.Anchor = anchor ;
				grpFirst.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_FIRST ) ;

				// All controls are created and added before any positioning. Each is then placed
				// in one of three columns at offsets ThsA(16), ThsA(136) and ThsA(256), and
				// editors are ThsA(107) wide.
				lblZones = new System.Windows.Forms.Label() ;
				lblMinVal = new System.Windows.Forms.Label() ;
				lblMaxVal = new System.Windows.Forms.Label() ;
				edtZones = new System.Windows.Forms.TextBox() ;
				edtMinVal = new System.Windows.Forms.TextBox() ;
				edtMaxVal = new System.Windows.Forms.TextBox() ;
				lblStartColor = new System.Windows.Forms.Label() ;
				lblEndColor = new System.Windows.Forms.Label() ;
				lblDefaultColor = new System.Windows.Forms.Label() ;
				cmbStartColor = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox() ;
				cmbEndColor = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox() ;
				cmbDefaultColor = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox() ;
				lblStartSize = new System.Windows.Forms.Label() ;
				lblEndSize = new System.Windows.Forms.Label() ;
				lblDefaultSize = new System.Windows.Forms.Label() ;
				cmbStartSize = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox() ;
				cmbEndSize = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox() ;
				cmbDefaultSize = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox() ;

				grpFirst.SuspendLayout() ;
				grpFirst.Controls.Add(lblZones) ;
				grpFirst.Controls.Add(lblMinVal) ;
				grpFirst.Controls.Add(lblMaxVal) ;
				grpFirst.Controls.Add(edtZones) ;
				grpFirst.Controls.Add(edtMinVal) ;
				grpFirst.Controls.Add(edtMaxVal) ;
				grpFirst.Controls.Add(lblStartColor) ;
				grpFirst.Controls.Add(lblEndColor) ;
				grpFirst.Controls.Add(lblDefaultColor) ;
				grpFirst.Controls.Add(cmbStartColor) ;
				grpFirst.Controls.Add(cmbEndColor) ;
				grpFirst.Controls.Add(cmbDefaultColor) ;
				grpFirst.Controls.Add(lblStartSize) ;
				grpFirst.Controls.Add(lblEndSize) ;
				grpFirst.Controls.Add(lblDefaultSize) ;
				grpFirst.Controls.Add(cmbStartSize) ;
				grpFirst.Controls.Add(cmbEndSize) ;
				grpFirst.Controls.Add(cmbDefaultSize) ;


				// Rows stack as follows: labels at ThsA(24); text boxes at label height plus
				// ThsA(2); color labels ThsA(8) below the boxes; color combos ThsA(2) below those
				// labels; size labels ThsA(8) below the color combos; size combos ThsA(2) below
				// those; then a ThsA(16) bottom margin.
				left = _local.ThsA(24) ;

				lblZones.Top = left ;
				lblZones.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ZONES ) ;
				lblZones.Size = lblZones.PreferredSize ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, lblZones, _local.ThsA(16), lblZones.Width ) ;

				lblMinVal.Top = left ;
				lblMinVal.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MINVAL ) ;
				lblMinVal.Size = lblMinVal.PreferredSize ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, lblMinVal, _local.ThsA(136), lblMinVal.Width ) ;

				lblMaxVal.Top = left ;
				lblMaxVal.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAXVAL ) ;
				lblMaxVal.Size = lblMaxVal.PreferredSize ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, lblMaxVal, _local.ThsA(256), lblMaxVal.Width ) ;

				left = left + lblZones.Height + _local.ThsA(  2) ;

				edtZones.Top = left ;
				// Before ThsA, the column offsets 16, 136 and 256 with width 107 end at 123, 243
				// and 363, which leaves 13 between columns and 17 before the group's 380 width.
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, edtZones, _local.ThsA(16), _local.ThsA(107) ) ;
				// Only the zone-count box has a TextChanged handler. A change goes to
				// oRenderer.DoZonesChange, not straight to prepareZones.
				edtZones.TextChanged += new EventHandler( doZonesChange ) ;
				// The validator accepts zone counts from -100 to 100. prepareZones treats only 0,
				// or text that does not parse as an integer, as having no zones.
				vvlZones = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ValueValidatorEditHelper( edtZones ) ;
				vvlZones.MinVal = -100 ;
				vvlZones.MaxVal = 100 ;

				edtMinVal.Top = left ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, edtMinVal, _local.ThsA(136), _local.ThsA(107) ) ;
				// The range boxes start at "0" before their validator is attached; Read later
				// assigns vvlMinVal.Value and vvlMaxVal.Value from ParamsRender.
				edtMinVal.Text = "0" ;
				vvlMinVal = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ValueValidatorEditHelper( edtMinVal ) ;
				// The range bounds accept any value within plus or minus 1e+307, with Precision
				// set to 99.
				vvlMinVal.MinVal = -1e+307 ;
				vvlMinVal.MaxVal = 1e+307 ;
				vvlMinVal.Precision = 99 ;

				edtMaxVal.Top = left ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, edtMaxVal, _local.ThsA(256), _local.ThsA(107) ) ;
				edtMaxVal.Text = "0" ;
				vvlMaxVal = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ValueValidatorEditHelper( edtMaxVal ) ;
				vvlMaxVal.MinVal = -1e+307 ;
				vvlMaxVal.MaxVal = 1e+307 ;
				vvlMaxVal.Precision = 99 ;

				// The colour row starts ThsA(8) below the text boxes, a larger gap than the
				// ThsA(2) between a label and its editor.
				left = left + edtZones.Height +  _local.ThsA(  8) ;

				lblStartColor.Top = left ;
				lblStartColor.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STARTCOLOR ) ;
				lblStartColor.Size = lblStartColor.PreferredSize ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, lblStartColor, _local.ThsA(16), lblStartColor.Width ) ;

				lblEndColor.Top = left ;
				lblEndColor.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ENDCOLOR ) ;
				lblEndColor.Size = lblEndColor.PreferredSize ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, lblEndColor, _local.ThsA(136), lblEndColor.Width ) ;

				lblDefaultColor.Top = left ;
				lblDefaultColor.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULTCOLOR ) ;
				lblDefaultColor.Size = lblDefaultColor.PreferredSize ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, lblDefaultColor, _local.ThsA(256), lblDefaultColor.Width ) ;

				left = left + lblStartColor.Height + _local.ThsA(  2) ;

				cmbStartColor.Top = left ;
				// The color combos get a fixed height of 22 before placement. left then advances
				// by cmbStartColor.Height, so that height sets where the size row goes.
				cmbStartColor.Height = 22 ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, cmbStartColor, _local.ThsA(16), _local.ThsA(107) ) ;
				// Each color combo is filled with Fill(true, true). A selection change goes
				// through doControlChange to oRenderer.DoControlChange, and CustomEvent is routed
				// to UhKX.
				cmbStartColor.Fill( true, true ) ;
				cmbStartColor.SelectedIndexChanged += new EventHandler( doControlChange ) ;
				cmbStartColor.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent( UhKX ) ;

				cmbEndColor.Top = left ;
				cmbEndColor.Height = 22 ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, cmbEndColor, _local.ThsA(136), _local.ThsA(107) ) ;
				cmbEndColor.Fill( true, true ) ;
				cmbEndColor.SelectedIndexChanged += new EventHandler( doControlChange ) ;
				cmbEndColor.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent( UhKX ) ;

				cmbDefaultColor.Top = left ;
				cmbDefaultColor.Height = 22 ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, cmbDefaultColor, _local.ThsA(256), _local.ThsA(107) ) ;
				cmbDefaultColor.Fill( true, true ) ;
				cmbDefaultColor.SelectedIndexChanged += new EventHandler( doControlChange ) ;
				cmbDefaultColor.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent( UhKX ) ;

				left = left + cmbStartColor.Height +  _local.ThsA(  8) ;

				lblStartSize.Top = left ;
				lblStartSize.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STARTSIZE ) ;
				lblStartSize.Size = lblStartSize.PreferredSize ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, lblStartSize, _local.ThsA(16), lblStartSize.Width ) ;

				lblEndSize.Top = left ;
				lblEndSize.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ENDSIZE ) ;
				lblEndSize.Size = lblEndSize.PreferredSize ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, lblEndSize, _local.ThsA(136), lblEndSize.Width ) ;

				lblDefaultSize.Top = left ;
				lblDefaultSize.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULTSIZE ) ;
				lblDefaultSize.Size = lblDefaultSize.PreferredSize ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, lblDefaultSize, _local.ThsA(256), lblDefaultSize.Width ) ;

				left = left + lblStartSize.Height +  _local.ThsA(  2) ;

				cmbStartSize.Top = left ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, cmbStartSize, _local.ThsA(16), _local.ThsA(107) ) ;
				// The size combos use Fill(true, false, true, true) and route CustomEvent to UhsZ
				// instead of UhKX. Their selection changes go to the same doControlChange as the
				// color combos.
				cmbStartSize.Fill( true, false, true, true ) ;
				cmbStartSize.SelectedIndexChanged += new EventHandler( doControlChange ) ;
				cmbStartSize.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent( UhsZ ) ;

				cmbEndSize.Top = left ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, cmbEndSize, _local.ThsA(136), _local.ThsA(107) ) ;
				cmbEndSize.Fill( true, false, true, true ) ;
				cmbEndSize.SelectedIndexChanged += new EventHandler( doControlChange ) ;
				cmbEndSize.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent( UhsZ ) ;

				cmbDefaultSize.Top = left ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, cmbDefaultSize, _local.ThsA(256), _local.ThsA(107) ) ;
				cmbDefaultSize.Fill( true, false, true, true ) ;
				cmbDefaultSize.SelectedIndexChanged += new EventHandler( doControlChange ) ;
				cmbDefaultSize.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent( UhsZ ) ;

				// left already includes the ThsA(16) bottom margin at this point, so it is used
				// directly as the group height.
				left = left + cmbStartSize.Height +  _local.ThsA( 16) ;
				grpFirst.ResumeLayout(false) ;
				grpFirst.Height = left ;
		}


		/// <summary>
		/// Params for second group
		/// </summary>
		internal void initSecondGroup (
		) {
				RendererPage _local = this;
				int left ;
				System.Windows.Forms.RightToLeft _left_rtl_local = xhKH.RightToLeft;
				AnchorStyles anchor ;
				switch(_left_rtl_local)
				{
				case System.Windows.Forms.RightToLeft.Yes     : anchor = AnchorStyles.Top | AnchorStyles.Right;break;
				default: anchor =AnchorStyles.Top | AnchorStyles.Left;break;
				}

				this.grpSecond = new System.Windows.Forms.GroupBox() ;
				this.IhKm ().Controls.Add(this.grpSecond) ;
				// grpSecond is stacked ThsA(8) below grpFirst and uses the height initFirstGroup
				// computed, so this method must run after initFirstGroup.
				grpSecond.Top = grpFirst.Top + grpFirst.Height + _local.ThsA(  8) ;
				grpSecond.Height = _local.ThsA(512) ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, this.grpSecond, _local.ThsA(8), _local.ThsA(380) ) ;
				grpSecond.Anchor = anchor ;
				grpSecond.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_SECOND ) ;

				// This method mirrors initFirstGroup control for control, writing the Ex fields
				// and using the same resource labels, column offsets, widths and validator ranges.
				lblZonesEx = new System.Windows.Forms.Label() ;
				lblMinValEx = new System.Windows.Forms.Label() ;
				lblMaxValEx = new System.Windows.Forms.Label() ;
				edtZonesEx = new System.Windows.Forms.TextBox() ;
				edtMinValEx = new System.Windows.Forms.TextBox() ;
				edtMaxValEx = new System.Windows.Forms.TextBox() ;
				lblStartColorEx = new System.Windows.Forms.Label() ;
				lblEndColorEx = new System.Windows.Forms.Label() ;
				lblDefaultColorEx = new System.Windows.Forms.Label() ;
				cmbStartColorEx = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox() ;
				cmbEndColorEx = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox() ;
				cmbDefaultColorEx = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox() ;
				lblStartSizeEx = new System.Windows.Forms.Label() ;
				lblEndSizeEx = new System.Windows.Forms.Label() ;
				lblDefaultSizeEx = new System.Windows.Forms.Label() ;
				cmbStartSizeEx = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox() ;
				cmbEndSizeEx = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox() ;
				cmbDefaultSizeEx = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox() ;

				grpSecond.SuspendLayout() ;
				grpSecond.Controls.Add(lblZonesEx) ;
				grpSecond.Controls.Add(lblMinValEx) ;
				grpSecond.Controls.Add(lblMaxValEx) ;
				grpSecond.Controls.Add(edtZonesEx) ;
				grpSecond.Controls.Add(edtMinValEx) ;
				grpSecond.Controls.Add(edtMaxValEx) ;
				grpSecond.Controls.Add(lblStartColorEx) ;
				grpSecond.Controls.Add(lblEndColorEx) ;
				grpSecond.Controls.Add(lblDefaultColorEx) ;
				grpSecond.Controls.Add(cmbStartColorEx) ;
				grpSecond.Controls.Add(cmbEndColorEx) ;
				grpSecond.Controls.Add(cmbDefaultColorEx) ;
				grpSecond.Controls.Add(lblStartSizeEx) ;
				grpSecond.Controls.Add(lblEndSizeEx) ;
				grpSecond.Controls.Add(lblDefaultSizeEx) ;
				grpSecond.Controls.Add(cmbStartSizeEx) ;
				grpSecond.Controls.Add(cmbEndSizeEx) ;
				grpSecond.Controls.Add(cmbDefaultSizeEx) ;


				left = _local.ThsA(24) ;

				lblZonesEx.Top = left ;
				lblZonesEx.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ZONES ) ;
				lblZonesEx.Size = lblZonesEx.PreferredSize ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, lblZonesEx, _local.ThsA(16), lblZonesEx.Width ) ;

				lblMinValEx.Top = left ;
				lblMinValEx.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MINVAL ) ;
				lblMinValEx.Size = lblMinValEx.PreferredSize ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, lblMinValEx, _local.ThsA(136), lblMinValEx.Width ) ;

				lblMaxValEx.Top = left ;
				lblMaxValEx.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAXVAL ) ;
				lblMaxValEx.Size = lblMaxValEx.PreferredSize ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, lblMaxValEx, _local.ThsA(256), lblMaxValEx.Width ) ;

				left = left + lblZonesEx.Height + _local.ThsA(  2) ;

				edtZonesEx.Top = left ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, edtZonesEx, _local.ThsA(16), _local.ThsA(107) ) ;
				// Zone-count changes in this group go to oRenderer.DoZonesExChange, the
				// second-group counterpart of doZonesChange.
				edtZonesEx.TextChanged += new EventHandler( doZonesExChange ) ;
				vvlZonesEx = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ValueValidatorEditHelper( edtZonesEx ) ;
				vvlZonesEx.MinVal = -100 ;
				vvlZonesEx.MaxVal = 100 ;

				edtMinValEx.Top = left ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, edtMinValEx, _local.ThsA(136), _local.ThsA(107) ) ;
				edtMinValEx.Text = "0" ;
				vvlMinValEx = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ValueValidatorEditHelper( edtMinValEx ) ;
				vvlMinValEx.MinVal = -1e+307 ;
				vvlMinValEx.MaxVal = 1e+307 ;
				vvlMinValEx.Precision = 99 ;

				edtMaxValEx.Top = left ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, edtMaxValEx, _local.ThsA(256), _local.ThsA(107) ) ;
				edtMaxValEx.Text = "0" ;
				vvlMaxValEx = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ValueValidatorEditHelper( edtMaxValEx ) ;
				vvlMaxValEx.MinVal = -1e+307 ;
				vvlMaxValEx.MaxVal = 1e+307 ;
				vvlMaxValEx.Precision = 99 ;

				left = left + edtZonesEx.Height +  _local.ThsA(  8) ;

				lblStartColorEx.Top = left ;
				lblStartColorEx.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STARTCOLOR ) ;
				lblStartColorEx.Size = lblStartColorEx.PreferredSize ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, lblStartColorEx, _local.ThsA(16), lblStartColorEx.Width ) ;

				lblEndColorEx.Top = left ;
				lblEndColorEx.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ENDCOLOR ) ;
				lblEndColorEx.Size = lblEndColorEx.PreferredSize ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, lblEndColorEx, _local.ThsA(136), lblEndColorEx.Width ) ;

				lblDefaultColorEx.Top = left ;
				lblDefaultColorEx.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULTCOLOR ) ;
				lblDefaultColorEx.Size = lblDefaultColorEx.PreferredSize ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, lblDefaultColorEx, _local.ThsA(256), lblDefaultColorEx.Width ) ;

				left = left + lblStartColorEx.Height + _local.ThsA(  2) ;

				// Unlike the first group, the Ex color combos get no fixed height, so left
				// advances by whatever height cmbStartColorEx has after placement.
				cmbStartColorEx.Top = left ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, cmbStartColorEx, _local.ThsA(16), _local.ThsA(107) ) ;
				cmbStartColorEx.Fill( true, true ) ;
				cmbStartColorEx.SelectedIndexChanged += new EventHandler( doControlChange ) ;
				cmbStartColorEx.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent( UhKX ) ;

				cmbEndColorEx.Top = left ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, cmbEndColorEx, _local.ThsA(136), _local.ThsA(107) ) ;
				cmbEndColorEx.Fill( true, true ) ;
				cmbEndColorEx.SelectedIndexChanged += new EventHandler( doControlChange ) ;
				cmbEndColorEx.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent( UhKX ) ;

				cmbDefaultColorEx.Top = left ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, cmbDefaultColorEx, _local.ThsA(256), _local.ThsA(107) ) ;
				cmbDefaultColorEx.Fill( true, true ) ;
				cmbDefaultColorEx.SelectedIndexChanged += new EventHandler( doControlChange ) ;
				cmbDefaultColorEx.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent( UhKX ) ;

				left = left + cmbStartColorEx.Height +  _local.ThsA(  8) ;

				lblStartSizeEx.Top = left ;
				lblStartSizeEx.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STARTSIZE ) ;
				lblStartSizeEx.Size = lblStartSizeEx.PreferredSize ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, lblStartSizeEx, _local.ThsA(16), lblStartSizeEx.Width ) ;

				lblEndSizeEx.Top = left ;
				lblEndSizeEx.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ENDSIZE ) ;
				lblEndSizeEx.Size = lblEndSizeEx.PreferredSize ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, lblEndSizeEx, _local.ThsA(136), lblEndSizeEx.Width ) ;

				lblDefaultSizeEx.Top = left ;
				lblDefaultSizeEx.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULTSIZE ) ;
				lblDefaultSizeEx.Size = lblDefaultSizeEx.PreferredSize ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, lblDefaultSizeEx, _local.ThsA(256), lblDefaultSizeEx.Width ) ;

				left = left + lblStartSizeEx.Height + _local.ThsA(  2) ;

				cmbStartSizeEx.Top = left ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, cmbStartSizeEx, _local.ThsA(16), _local.ThsA(107) ) ;
				cmbStartSizeEx.Fill( true, false, true, true ) ;
				cmbStartSizeEx.SelectedIndexChanged += new EventHandler( doControlChange ) ;
				cmbStartSizeEx.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent( UhsZ ) ;

				cmbEndSizeEx.Top = left ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, cmbEndSizeEx, _local.ThsA(136), _local.ThsA(107) ) ;
				cmbEndSizeEx.Fill( true, false, true, true ) ;
				cmbEndSizeEx.SelectedIndexChanged += new EventHandler( doControlChange ) ;
				cmbEndSizeEx.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent( UhsZ ) ;

				cmbDefaultSizeEx.Top = left ;
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( _left_rtl_local, null, cmbDefaultSizeEx, _local.ThsA(256), _local.ThsA(107) ) ;
				cmbDefaultSizeEx.Fill( true, false, true, true ) ;
				cmbDefaultSizeEx.SelectedIndexChanged += new EventHandler( doControlChange ) ;
				cmbDefaultSizeEx.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent( UhsZ ) ;

				// As in the first group, the accumulated offset including the ThsA(16) margin
				// becomes the group height.
				left = left + cmbStartSizeEx.Height +  _local.ThsA( 16) ;
				grpSecond.ResumeLayout(false) ;
				grpSecond.Height = left ;
		}


		/// <summary>
		/// Enable or disable parameters in first group.
		/// </summary>
		internal void enableFirstGroup(
			 bool enable
		) {
				// This toggles every first-group control except lblZones and edtZones, so the zone
				// count stays editable and can bring the rest back. prepareExpression sets those
				// two controls itself.
				lblMinVal.Enabled = enable ;
				lblMaxVal.Enabled = enable ;
				edtMinVal.Enabled = enable ;
				edtMaxVal.Enabled = enable ;
				lblStartColor.Enabled = enable ;
				lblEndColor.Enabled = enable ;
				lblDefaultColor.Enabled = enable ;
				cmbStartColor.Enabled = enable ;
				cmbEndColor.Enabled = enable ;
				cmbDefaultColor.Enabled = enable ;
				lblStartSize.Enabled = enable ;
				lblEndSize.Enabled = enable ;
				lblDefaultSize.Enabled = enable ;
				cmbStartSize.Enabled = enable ;
				cmbEndSize.Enabled = enable ;
				cmbDefaultSize.Enabled = enable ;
		}


		/// <summary>
		/// Enable or disable parameters in second group.
		/// </summary>
		internal void enableSecondGroup(
			 bool enable
		) {
				// This is the second-group counterpart of enableFirstGroup. lblZonesEx and
				// edtZonesEx are likewise left to prepareExpression.
				lblMinValEx.Enabled = enable ;
				lblMaxValEx.Enabled = enable ;
				edtMinValEx.Enabled = enable ;
				edtMaxValEx.Enabled = enable ;
				lblStartColorEx.Enabled = enable ;
				lblEndColorEx.Enabled = enable ;
				lblDefaultColorEx.Enabled = enable ;
				cmbStartColorEx.Enabled = enable ;
				cmbEndColorEx.Enabled = enable ;
				cmbDefaultColorEx.Enabled = enable ;
				lblStartSizeEx.Enabled = enable ;
				lblEndSizeEx.Enabled = enable ;
				lblDefaultSizeEx.Enabled = enable ;
				cmbStartSizeEx.Enabled = enable ;
				cmbEndSizeEx.Enabled = enable ;
				cmbDefaultSizeEx.Enabled = enable ;
		}
		#endregion UI Elements


		/// <inheritdoc/>
		protected internal override void init (
		) {
				RendererPage _local = this;
					

				// The base page is initialized first, and ohKM then receives the localized
				// renderer page title.
				base.init() ;


				_local.ohKM( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_RENDERER ) ) ;
				// The renderer is fetched and doCallback registered before the groups are built.
				// The three init calls below must keep their order, because each group's Top
				// depends on the final height of the group above it.
				oRenderer = xhKH.Hhsx.Renderer ;
				oRenderer.Callback = new LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEvent( doCallback );

				// First group - mandatory params
				_local.initMainGroup();

				// Second group - params for custom zone
				_local.initFirstGroup();

				// Third group - params for other zones
				_local.initSecondGroup();
		}


		/// <inheritdoc/>
		public override void Read (
		) {
				RendererPage _local = this;
					
				// NhsU and chsV bracket the whole transfer, and the finally block makes chsV run
				// even if a ParamsRender getter or a control setter throws partway.
				_local.NhsU();
				try
				{

					// Setting cmbExpression.Text can raise TextChanged, and so DoExpressionChange,
					// while the later controls still hold old values; the explicit
					// DoExpressionChange at the end runs again once every value is loaded.
					cmbExpression.Text = oRenderer.ParamsRender.Expression ;
					vvlRound.Value = oRenderer.ParamsRender.Round ;

					vvlZones.Value = oRenderer.ParamsRender.Zones ;
					vvlMinVal.Value = oRenderer.ParamsRender.MinVal ;
					vvlMaxVal.Value = oRenderer.ParamsRender.MaxVal ;
					cmbStartColor.Value = oRenderer.ParamsRender.StartColorAsText ;
					cmbEndColor.Value = oRenderer.ParamsRender.EndColorAsText ;
					cmbDefaultColor.Value = oRenderer.ParamsRender.ColorDefaultAsText ;
					cmbStartSize.Value = oRenderer.ParamsRender.StartSizeAsText ;
					cmbEndSize.Value = oRenderer.ParamsRender.EndSizeAsText ;
					cmbDefaultSize.Value = oRenderer.ParamsRender.SizeDefaultAsText ;

					vvlZonesEx.Value = oRenderer.ParamsRender.ZonesEx ;
					vvlMinValEx.Value = oRenderer.ParamsRender.MinValEx ;
					vvlMaxValEx.Value = oRenderer.ParamsRender.MaxValEx ;
					cmbStartColorEx.Value = oRenderer.ParamsRender.StartColorExAsText ;
					cmbEndColorEx.Value = oRenderer.ParamsRender.EndColorExAsText ;
					// Both default-color combos are loaded from ColorDefaultAsText, and both
					// default-size combos from SizeDefaultAsText.
					cmbDefaultColorEx.Value = oRenderer.ParamsRender.ColorDefaultAsText ;
					cmbStartSizeEx.Value = oRenderer.ParamsRender.StartSizeExAsText ;
					cmbEndSizeEx.Value = oRenderer.ParamsRender.EndSizeExAsText ;
					cmbDefaultSizeEx.Value = oRenderer.ParamsRender.SizeDefaultAsText ;

					oRenderer.DoExpressionChange() ;
				}
				finally
				{
					_local.chsV();
				}
		}

				
		/// <inheritdoc/>
		public override void Write (
		) {
				// Values are copied back in the same order as Read. Round, Zones and ZonesEx pass
				// through FloorS and an int cast; the range bounds keep the validator values
				// unchanged.
				oRenderer.ParamsRender.Expression = cmbExpression.Text ;
				oRenderer.ParamsRender.Round = (int)LorlaRel.RTL.__Global.FloorS( vvlRound.Value ) ;

				oRenderer.ParamsRender.Zones = (int)LorlaRel.RTL.__Global.FloorS( vvlZones.Value ) ;			
				oRenderer.ParamsRender.MinVal = vvlMinVal.Value ;
				oRenderer.ParamsRender.MaxVal = vvlMaxVal.Value ;
				oRenderer.ParamsRender.StartColorAsText = cmbStartColor.Value ;
				oRenderer.ParamsRender.EndColorAsText = cmbEndColor.Value ;
				oRenderer.ParamsRender.ColorDefaultAsText = cmbDefaultColor.Value ;
				oRenderer.ParamsRender.StartSizeAsText = cmbStartSize.Value ;
				oRenderer.ParamsRender.EndSizeAsText = cmbEndSize.Value ;
				oRenderer.ParamsRender.SizeDefaultAsText = cmbDefaultSize.Value ;

				// The second group writes only its start and end colors and sizes; the default
				// color and size are written once, from cmbDefaultColor and cmbDefaultSize.
				oRenderer.ParamsRender.ZonesEx = (int)LorlaRel.RTL.__Global.FloorS( vvlZonesEx.Value);
				oRenderer.ParamsRender.MinValEx = vvlMinValEx.Value ;
				oRenderer.ParamsRender.MaxValEx = vvlMaxValEx.Value ;
				oRenderer.ParamsRender.StartColorExAsText = cmbStartColorEx.Value ;
				oRenderer.ParamsRender.EndColorExAsText = cmbEndColorEx.Value ;
				oRenderer.ParamsRender.StartSizeExAsText = cmbStartSizeEx.Value ;
				oRenderer.ParamsRender.EndSizeExAsText = cmbEndSizeEx.Value ;
		}


		#region Events
		/// <summary>
		/// Drawer callback event.
		/// </summary>
		protected internal void doCallback (
			 Object sender ,
			 LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventArgs e
		) {
				// This dispatches on e.Code using the CALLBACK_ constants. sender is not used, and
				// any other code falls to the default branch and does nothing.
				switch (e.Code)
				{
					case CALLBACK_PREPAREPARAMS :
					{						
						// Code 1 re-evaluates which controls are usable for the current expression
						// text.
						prepareExpression() ;
						break ;
					}

					case CALLBACK_ZONES :
					{
						// Code 2 re-evaluates the first group from the zone count currently in
						// edtZones.
						prepareZones();
						break ;
					}

					case CALLBACK_ZONESEX :
					{
						// Code 3 re-evaluates the second group from the zone count currently in
						// edtZonesEx.
						prepareZonesEx();
						break ;
					}

					default:
					break ;
				}
		}

		/// <summary>
		/// ComboBox.TextChanged event handler.
		/// </summary>
		protected internal void doExpressionChange (
			 Object sender ,
			 EventArgs e
		) {
				// This only forwards the change. Enabling and disabling controls is done in
				// prepareExpression, which this file reaches only through doCallback with code 1.
				oRenderer.DoExpressionChange() ;
		}

		/// <summary>
		/// TextBox.TextChanged event handler.
		/// </summary>
		protected internal void doZonesChange (
			 Object sender ,
			 EventArgs e
		) {
				// This forwards the change without parsing the text; the parsing happens in
				// prepareZones when code 2 comes back through doCallback.
				oRenderer.DoZonesChange() ;
		}

		/// <summary>
		/// TextBox.TextChanged event handler for the second group zones.
		/// </summary>
		protected internal void doZonesExChange (
			 Object sender ,
			 EventArgs e
		) {
				// This forwards the change; the parsing happens in prepareZonesEx when code 3
				// comes back through doCallback.
				oRenderer.DoZonesExChange() ;
		}

		/// <summary>
		/// ComboBox.SelectedIndexChanged event handler.
		/// </summary>
		protected internal void doControlChange (
			 Object sender ,
			 EventArgs e
		) {
				// Every color and size combo in both groups shares this handler, so the renderer
				// is not told which control changed.
				oRenderer.DoControlChange() ;
		}
		#endregion Events	

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="fform">parent form</param>
		public RendererPage (LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegendForm fform) : base (  fform) { 
				NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I( );
				UXQ.Whz0( );	}


		/// <summary>
		/// Prepare params Expression changed.
		/// </summary>
		internal void prepareExpression (
		) {
				RendererPage _local = this;
					
				// Any non-empty text counts as an expression, even a single space. With an
				// expression, only the zone labels and boxes are enabled here, and the renderer is
				// asked to re-check both zone counts through DoZonesChange and DoZonesExChange.
				if (cmbExpression.Text != "")
				{			
					lblZones.Enabled = true ;
					edtZones.Enabled = true ;
					oRenderer.DoZonesChange() ;

					lblZonesEx.Enabled = true ;
					edtZonesEx.Enabled = true ;
					oRenderer.DoZonesExChange() ;
				}
				else
				{
					// With no expression, the zone boxes and every dependent control in both
					// groups are disabled, whatever zone counts they hold.
					lblZones.Enabled = false ;
					edtZones.Enabled = false ;
					_local.enableFirstGroup( false );

					lblZonesEx.Enabled = false ;
					edtZonesEx.Enabled = false ;
					_local.enableSecondGroup( false );
				}
		}

		/// <summary>
		/// Prepare params Zones changed.
		/// </summary>
		internal void prepareZones (
		) {
				RendererPage _local = this;
					
				int Result ;
				try
				{
					// Convert.ToInt32 throws on non-integer text such as "", "2.5" or "abc", and
					// on values outside the int range; the catch maps all of these cases to 0.
					Result = System.Convert.ToInt32( edtZones.Text) ;
				}
				catch
				{
					Result = 0 ;
				}

				// Any non-zero count, negatives included, enables the group: "5" or "-3" enable
				// it, while "0" or "2.5" disable it.
				_local.enableFirstGroup( ( Result != 0 )) ;			
		}

		/// <summary>
		/// Prepare params Zones ext changed.
		/// </summary>
		internal void prepareZonesEx (
		) {
				RendererPage _local = this;
					
				int Result ;
				try
				{
					// This parses the same way as prepareZones, but reads the second group's box;
					// failed parses become 0.
					Result = System.Convert.ToInt32( edtZonesEx.Text) ;
				}
				catch
				{
					Result = 0 ;
				}

				// A count of 0 or unparsable text disables the second group's dependent controls,
				// and any other integer enables them.
				_local.enableSecondGroup( ( Result != 0 )) ;			
		}
}
}
