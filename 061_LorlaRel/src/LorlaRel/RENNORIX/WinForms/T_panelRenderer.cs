/*
 * Builds and runs the renderer page of a legend form: a scrollable panel with one group box for
 * the expression and rounding, and below it two matching groups of zone count, minimum and
 * maximum, and start, end and default color and size controls. init takes the Renderer controller
 * from the parent window, registers doCallback on it, and then builds the three groups in order,
 * because each group's Top is computed from the final height of the one above it. Read copies the
 * controller's ParamsRender values into the controls while updates are locked, and Write copies
 * them back. Control events are forwarded to the controller, and the controller's callback codes
 * decide which controls are enabled, based on whether an expression is set and whether each zone
 * count is nonzero.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorlaRel.RTL;
 
namespace LorlaRel.RENNORIX.WinForms
{
	internal partial class T_panelRenderer : T_scrollablePanel {
		/// <summary>
		/// Renderer controller taken from oParentWindow.cLFMVC in init. Every handler, Read, Write
		/// and fget_HasPreview go through it, so none of them may run before init.
		/// </summary>
		internal DRAROVEL_ControlLegendFormMVC_Renderer mvc;
		internal GroupBox gpbRender;
		internal GroupBox gpbFirst;
		internal GroupBox gpbSecond;
		internal Label lblExpression;
		internal Label lblRounding;
		internal ComboBox cmbExpression;
		internal TextBox speRounding;
		/// <summary>
		/// Validator attached to speRounding in initSelf with bounds -10 to 10. Read and Write move
		/// the rounding value through it, not through the raw text.
		/// </summary>
		internal IGIS_ValueValidator vvspeRounding;
		internal Label lblNumOfZones1;
		internal Label lblMinVal1;
		internal Label lblMaxVal1;
		internal TextBox speNumOfZones1;
		internal IGIS_ValueValidator vvspeNumOfZones1;
		internal TextBox edtMinVal1;
		internal IGIS_ValueValidator vvedtMinVal1;
		internal TextBox edtMaxVal1;
		internal IGIS_ValueValidator vvedtMaxVal1;
		internal Label lblStartColor1;
		internal Label lblEndColor1;
		internal Label lblDefaultColor1;
		internal DRAROVEL_ColorComboBox cmbStartColor1;
		internal DRAROVEL_ColorComboBox cmbEndColor1;
		internal DRAROVEL_ColorComboBox cmbDefaultColor1;
		internal Label lblStartSize1;
		internal Label lblEndSize1;
		internal Label lblDefaultSize1;
		internal DRAROVEL_SizeComboBox cmbStartSize1;
		internal DRAROVEL_SizeComboBox cmbEndSize1;
		internal DRAROVEL_SizeComboBox cmbDefaultSize1;
		/// <summary>
		/// The second group mirrors the first but maps to the Ex properties of ParamsRender
		/// (ZonesEx, MinValEx, StartColorEx and so on), apart from the default color and size,
		/// which both groups share.
		/// </summary>
		internal Label lblNumOfZones2;
		internal Label lblMinVal2;
		internal Label lblMaxVal2;
		internal TextBox speNumOfZones2;
		internal IGIS_ValueValidator vvspeNumOfZones2;
		internal TextBox edtMinVal2;
		internal IGIS_ValueValidator vvedtMinVal2;
		internal TextBox edtMaxVal2;
		internal IGIS_ValueValidator vvedtMaxVal2;
		internal Label lblStartColor2;
		internal Label lblEndColor2;
		internal Label lblDefaultColor2;
		internal DRAROVEL_ColorComboBox cmbStartColor2;
		internal DRAROVEL_ColorComboBox cmbEndColor2;
		internal DRAROVEL_ColorComboBox cmbDefaultColor2;
		internal Label lblStartSize2;
		internal Label lblEndSize2;
		internal Label lblDefaultSize2;
		internal DRAROVEL_SizeComboBox cmbStartSize2;
		internal DRAROVEL_SizeComboBox cmbEndSize2;
		internal DRAROVEL_SizeComboBox cmbDefaultSize2;
		/// <summary>
		/// Answers from the controller's HasPreview, so it needs mvc to have been assigned by init.
		/// </summary>
		protected internal override bool fget_HasPreview() {
				bool result;
			 {
				result = mvc.HasPreview;
				return result;
			}
		}
		/// <summary>
		/// Builds the top group with the expression combo and the rounding box. The group is
		/// provisionally 512 high and is shrunk at the end to fit its content.
		/// </summary>
		internal void initSelf() {
			T_panelRenderer pnl = this;
			int i;
			RightToLeft _r2l = oParentWindow.RightToLeft;
			AnchorStyles _astyle;
			// The anchor follows the parent window's reading direction, so the group stays pinned
			// to the top corner where reading starts when the panel is resized.
			if (_r2l == RightToLeft.Yes) {
				_astyle = AnchorStyles.Top | AnchorStyles.Right;
			}
			else {
				_astyle = AnchorStyles.Top | AnchorStyles.Left;
			}
			gpbRender = new GroupBox();
			pnl.Panel.Controls.Add(gpbRender);
			gpbRender.Top = pnl.ppiFix(4);
			gpbRender.Height = pnl.ppiFix(512);
			// PlaceControl is given the direction flag, no reference control, the left offset and
			// the width. It is called the same way for every group box on this page, at offset 8
			// and width 380.
			__Global.PlaceControl(_r2l, null, gpbRender, pnl.ppiFix(8), pnl.ppiFix(380));
			gpbRender.Anchor = _astyle;
			gpbRender.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_RENDERER);
			lblExpression = new Label();
			lblRounding = new Label();
			cmbExpression = new ComboBox();
			speRounding = new TextBox();
			gpbRender.SuspendLayout();
			gpbRender.Controls.Add(cmbExpression);
			gpbRender.Controls.Add(speRounding);
			gpbRender.Controls.Add(lblExpression);
			gpbRender.Controls.Add(lblRounding);
			// i is the running vertical position inside the group box. Every design pixel value
			// goes through ppiFix before it is used.
			i = pnl.ppiFix(24);
			lblExpression.Top = i;
			lblExpression.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_EXPRESSION);
			lblExpression.Size = lblExpression.PreferredSize;
			__Global.PlaceControl(_r2l, null, lblExpression, pnl.ppiFix(16), lblExpression.Width);
			// lblRounding gets its Top here, but its horizontal placement waits until
			// cmbExpression has been positioned, because that placement passes cmbExpression as
			// the reference control.
			lblRounding.Top = i;
			lblRounding.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ROUND);
			lblRounding.Size = lblRounding.PreferredSize;
			// The input row starts below the label row with a 2 pixel gap. For example, with
			// ppiFix leaving values unchanged and a 13 pixel label, i goes from 24 to 39.
			i = i + lblExpression.Height + pnl.ppiFix(2);
			cmbExpression.Top = i;
			__Global.PlaceControl(_r2l, null, cmbExpression, pnl.ppiFix(16), pnl.ppiFix(256));
			// Clears any selection before the field list is loaded, so the combo starts with no
			// chosen field.
			cmbExpression.SelectedIndex = -1;
			cmbExpression.DropDownHeight = 105;
			// The TextChanged handler is attached before getFieldNames fills the combo. Any text
			// change from this point on, including one made while the list is filled, calls
			// mvc.DoExpressionChange, which works because init assigns mvc before calling
			// initSelf.
			cmbExpression.TextChanged += new EventHandler(this.doExpressionChange);
			oParentWindow.getFieldNames(cmbExpression);
			__Global.PlaceControl(_r2l, cmbExpression, lblRounding, pnl.ppiFix(16), pnl.ppiFix(75));
			speRounding.Top = i;
			// The rounding box shares the rounding label's reference, offset and width, so the
			// label and the box line up in one column beside the expression combo.
			__Global.PlaceControl(_r2l, cmbExpression, speRounding, pnl.ppiFix(16), pnl.ppiFix(75));
			vvspeRounding = (IGIS_ValueValidator)(new DRAROVEL_ValueValidatorEditHelper(speRounding));
			vvspeRounding.MinVal = (double)-10;
			vvspeRounding.MaxVal = (double)10;
			// ResumeLayout(false) requests no immediate layout pass, because every position has
			// already been set explicitly.
			gpbRender.ResumeLayout(false);
			// Final height is the input row's top plus the combo height plus a 16 pixel bottom
			// margin. For example, i = 39 with a 21 pixel combo gives 76, and initFirst positions
			// gpbFirst from this value.
			gpbRender.Height = i + cmbExpression.Height + pnl.ppiFix(16);
		}
		/// <summary>
		/// Builds the first zone group below gpbRender, so initSelf must already have run and set
		/// the final height of gpbRender. Controls sit in three columns at offsets 16, 136 and 256,
		/// each 107 wide, in rows of label and then input. Rows are 2 pixels below their labels and
		/// 8 pixels apart.
		/// </summary>
		internal void initFirst() {
			T_panelRenderer pnl = this;
			int i;
			RightToLeft _r2l = oParentWindow.RightToLeft;
			AnchorStyles _astyle;
			if (_r2l == RightToLeft.Yes) {
				_astyle = AnchorStyles.Top | AnchorStyles.Right;
			}
			else {
				_astyle = AnchorStyles.Top | AnchorStyles.Left;
			}
			gpbFirst = new GroupBox();
			pnl.Panel.Controls.Add(gpbFirst);
			// Sits 8 pixels below the measured bottom of the render group. Running this before
			// initSelf would fail on the null gpbRender.
			gpbFirst.Top = gpbRender.Top + gpbRender.Height + pnl.ppiFix(8);
			gpbFirst.Height = pnl.ppiFix(512);
			__Global.PlaceControl(_r2l, null, gpbFirst, pnl.ppiFix(8), pnl.ppiFix(380));
			gpbFirst.Anchor = _astyle;
			gpbFirst.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_FIRST);
			lblNumOfZones1 = new Label();
			lblMinVal1 = new Label();
			lblMaxVal1 = new Label();
			speNumOfZones1 = new TextBox();
			edtMinVal1 = new TextBox();
			edtMaxVal1 = new TextBox();
			lblStartColor1 = new Label();
			lblEndColor1 = new Label();
			lblDefaultColor1 = new Label();
			cmbStartColor1 = new DRAROVEL_ColorComboBox();
			cmbEndColor1 = new DRAROVEL_ColorComboBox();
			cmbDefaultColor1 = new DRAROVEL_ColorComboBox();
			lblStartSize1 = new Label();
			lblEndSize1 = new Label();
			lblDefaultSize1 = new Label();
			cmbStartSize1 = new DRAROVEL_SizeComboBox();
			cmbEndSize1 = new DRAROVEL_SizeComboBox();
			cmbDefaultSize1 = new DRAROVEL_SizeComboBox();
			// Layout is suspended while the eighteen children are added and positioned, and
			// resumed without a layout pass at the end.
			gpbFirst.SuspendLayout();
			gpbFirst.Controls.Add(lblNumOfZones1);
			gpbFirst.Controls.Add(lblMinVal1);
			gpbFirst.Controls.Add(lblMaxVal1);
			gpbFirst.Controls.Add(speNumOfZones1);
			gpbFirst.Controls.Add(edtMinVal1);
			gpbFirst.Controls.Add(edtMaxVal1);
			gpbFirst.Controls.Add(lblStartColor1);
			gpbFirst.Controls.Add(lblEndColor1);
			gpbFirst.Controls.Add(lblDefaultColor1);
			gpbFirst.Controls.Add(cmbStartColor1);
			gpbFirst.Controls.Add(cmbEndColor1);
			gpbFirst.Controls.Add(cmbDefaultColor1);
			gpbFirst.Controls.Add(lblStartSize1);
			gpbFirst.Controls.Add(lblEndSize1);
			gpbFirst.Controls.Add(lblDefaultSize1);
			gpbFirst.Controls.Add(cmbStartSize1);
			gpbFirst.Controls.Add(cmbEndSize1);
			gpbFirst.Controls.Add(cmbDefaultSize1);
			i = pnl.ppiFix(24);
			lblNumOfZones1.Top = i;
			lblNumOfZones1.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ZONES);
			lblNumOfZones1.Size = lblNumOfZones1.PreferredSize;
			__Global.PlaceControl(_r2l, null, lblNumOfZones1, pnl.ppiFix(16), lblNumOfZones1.Width);
			lblMinVal1.Top = i;
			lblMinVal1.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MINVAL);
			lblMinVal1.Size = lblMinVal1.PreferredSize;
			__Global.PlaceControl(_r2l, null, lblMinVal1, pnl.ppiFix(136), lblMinVal1.Width);
			lblMaxVal1.Top = i;
			lblMaxVal1.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAXVAL);
			lblMaxVal1.Size = lblMaxVal1.PreferredSize;
			__Global.PlaceControl(_r2l, null, lblMaxVal1, pnl.ppiFix(256), lblMaxVal1.Width);
			i = i + lblNumOfZones1.Height + pnl.ppiFix(2);
			speNumOfZones1.Top = i;
			__Global.PlaceControl(_r2l, null, speNumOfZones1, pnl.ppiFix(16), pnl.ppiFix(107));
			// Editing the zone count forwards to the controller's DoZonesChange. The validator
			// bounds below are -100 to 100, so negative counts are accepted as input.
			speNumOfZones1.TextChanged += new EventHandler(this.doNumberOfZones1Change);
			vvspeNumOfZones1 = (IGIS_ValueValidator)(new DRAROVEL_ValueValidatorEditHelper(speNumOfZones1));
			vvspeNumOfZones1.MinVal = (double)-100;
			vvspeNumOfZones1.MaxVal = (double)100;
			edtMinVal1.Top = i;
			__Global.PlaceControl(_r2l, null, edtMinVal1, pnl.ppiFix(136), pnl.ppiFix(107));
			// Text is set to "0" before the validator is attached. The bounds of plus or minus
			// 1E+307 with Precision 99 leave the range of a double almost entirely open.
			edtMinVal1.Text = "0";
			vvedtMinVal1 = (IGIS_ValueValidator)(new DRAROVEL_ValueValidatorEditHelper(edtMinVal1));
			vvedtMinVal1.MinVal = (double)-1E+307;
			vvedtMinVal1.MaxVal = (double)1E+307;
			vvedtMinVal1.Precision = 99;
			edtMaxVal1.Top = i;
			__Global.PlaceControl(_r2l, null, edtMaxVal1, pnl.ppiFix(256), pnl.ppiFix(107));
			edtMaxVal1.Text = "0";
			vvedtMaxVal1 = (IGIS_ValueValidator)(new DRAROVEL_ValueValidatorEditHelper(edtMaxVal1));
			vvedtMaxVal1.MinVal = (double)-1E+307;
			vvedtMaxVal1.MaxVal = (double)1E+307;
			vvedtMaxVal1.Precision = 99;
			i = i + speNumOfZones1.Height + pnl.ppiFix(8);
			lblStartColor1.Top = i;
			lblStartColor1.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STARTCOLOR);
			lblStartColor1.Size = lblStartColor1.PreferredSize;
			__Global.PlaceControl(_r2l, null, lblStartColor1, pnl.ppiFix(16), lblStartColor1.Width);
			lblEndColor1.Top = i;
			lblEndColor1.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ENDCOLOR);
			lblEndColor1.Size = lblEndColor1.PreferredSize;
			__Global.PlaceControl(_r2l, null, lblEndColor1, pnl.ppiFix(136), lblEndColor1.Width);
			lblDefaultColor1.Top = i;
			lblDefaultColor1.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULTCOLOR);
			lblDefaultColor1.Size = lblDefaultColor1.PreferredSize;
			__Global.PlaceControl(_r2l, null, lblDefaultColor1, pnl.ppiFix(256), lblDefaultColor1.Width);
			i = i + lblStartColor1.Height + pnl.ppiFix(2);
			cmbStartColor1.Top = i;
			cmbStartColor1.Height = (int)22;
			__Global.PlaceControl(_r2l, null, cmbStartColor1, pnl.ppiFix(16), pnl.ppiFix(107));
			// Each color combo reports selection changes through doControlChange and its
			// CustomEvent to doCustomColor. All three color combos in this group are wired the
			// same way.
			cmbStartColor1.Fill(true, true);
			cmbStartColor1.SelectedIndexChanged += new EventHandler(this.doControlChange);
			cmbStartColor1.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(this.doCustomColor);
			cmbEndColor1.Top = i;
			cmbEndColor1.Height = (int)22;
			__Global.PlaceControl(_r2l, null, cmbEndColor1, pnl.ppiFix(136), pnl.ppiFix(107));
			cmbEndColor1.Fill(true, true);
			cmbEndColor1.SelectedIndexChanged += new EventHandler(this.doControlChange);
			cmbEndColor1.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(this.doCustomColor);
			cmbDefaultColor1.Top = i;
			cmbDefaultColor1.Height = (int)22;
			__Global.PlaceControl(_r2l, null, cmbDefaultColor1, pnl.ppiFix(256), pnl.ppiFix(107));
			cmbDefaultColor1.Fill(true, true);
			cmbDefaultColor1.SelectedIndexChanged += new EventHandler(this.doControlChange);
			cmbDefaultColor1.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(this.doCustomColor);
			// The next row starts from the color combo's actual height plus 8, so a taller combo
			// pushes the size row down.
			i = i + cmbStartColor1.Height + pnl.ppiFix(8);
			lblStartSize1.Top = i;
			lblStartSize1.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STARTSIZE);
			lblStartSize1.Size = lblStartSize1.PreferredSize;
			__Global.PlaceControl(_r2l, null, lblStartSize1, pnl.ppiFix(16), lblStartSize1.Width);
			lblEndSize1.Top = i;
			lblEndSize1.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ENDSIZE);
			lblEndSize1.Size = lblEndSize1.PreferredSize;
			__Global.PlaceControl(_r2l, null, lblEndSize1, pnl.ppiFix(136), lblEndSize1.Width);
			lblDefaultSize1.Top = i;
			lblDefaultSize1.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULTSIZE);
			lblDefaultSize1.Size = lblDefaultSize1.PreferredSize;
			__Global.PlaceControl(_r2l, null, lblDefaultSize1, pnl.ppiFix(256), lblDefaultSize1.Width);
			i = i + lblStartSize1.Height + pnl.ppiFix(2);
			cmbStartSize1.Top = i;
			__Global.PlaceControl(_r2l, null, cmbStartSize1, pnl.ppiFix(16), pnl.ppiFix(107));
			// Each size combo reports selection changes through doControlChange and its
			// CustomEvent to doCustomSize.
			cmbStartSize1.Fill(true, false, true, true);
			cmbStartSize1.SelectedIndexChanged += new EventHandler(this.doControlChange);
			cmbStartSize1.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(this.doCustomSize);
			cmbEndSize1.Top = i;
			__Global.PlaceControl(_r2l, null, cmbEndSize1, pnl.ppiFix(136), pnl.ppiFix(107));
			cmbEndSize1.Fill(true, false, true, true);
			cmbEndSize1.SelectedIndexChanged += new EventHandler(this.doControlChange);
			cmbEndSize1.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(this.doCustomSize);
			cmbDefaultSize1.Top = i;
			__Global.PlaceControl(_r2l, null, cmbDefaultSize1, pnl.ppiFix(256), pnl.ppiFix(107));
			cmbDefaultSize1.Fill(true, false, true, true);
			cmbDefaultSize1.SelectedIndexChanged += new EventHandler(this.doControlChange);
			cmbDefaultSize1.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(this.doCustomSize);
			// The 16 pixel bottom margin is added to i, and the total becomes the group height
			// that initSecond stacks against.
			i = i + cmbStartSize1.Height + pnl.ppiFix(16);
			gpbFirst.ResumeLayout(false);
			gpbFirst.Height = i;
		}
		/// <summary>
		/// Builds the second zone group in the same layout as initFirst, placed 8 pixels below
		/// gpbFirst, so it must run after initFirst. The zone box here forwards to DoZonesExChange.
		/// </summary>
		internal void initSecond() {
			T_panelRenderer pnl = this;
			int i;
			RightToLeft _r2l = oParentWindow.RightToLeft;
			AnchorStyles _astyle;
			if (_r2l == RightToLeft.Yes) {
				_astyle = AnchorStyles.Top | AnchorStyles.Right;
			}
			else {
				_astyle = AnchorStyles.Top | AnchorStyles.Left;
			}
			gpbSecond = new GroupBox();
			pnl.Panel.Controls.Add(gpbSecond);
			// Depends on gpbFirst already having its final height from initFirst.
			gpbSecond.Top = gpbFirst.Top + gpbFirst.Height + pnl.ppiFix(8);
			gpbSecond.Height = pnl.ppiFix(512);
			__Global.PlaceControl(_r2l, null, gpbSecond, pnl.ppiFix(8), pnl.ppiFix(380));
			gpbSecond.Anchor = _astyle;
			gpbSecond.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_SECOND);
			lblNumOfZones2 = new Label();
			lblMinVal2 = new Label();
			lblMaxVal2 = new Label();
			speNumOfZones2 = new TextBox();
			edtMinVal2 = new TextBox();
			edtMaxVal2 = new TextBox();
			lblStartColor2 = new Label();
			lblEndColor2 = new Label();
			lblDefaultColor2 = new Label();
			cmbStartColor2 = new DRAROVEL_ColorComboBox();
			cmbEndColor2 = new DRAROVEL_ColorComboBox();
			cmbDefaultColor2 = new DRAROVEL_ColorComboBox();
			lblStartSize2 = new Label();
			lblEndSize2 = new Label();
			lblDefaultSize2 = new Label();
			cmbStartSize2 = new DRAROVEL_SizeComboBox();
			cmbEndSize2 = new DRAROVEL_SizeComboBox();
			cmbDefaultSize2 = new DRAROVEL_SizeComboBox();
			gpbSecond.SuspendLayout();
			gpbSecond.Controls.Add(lblNumOfZones2);
			gpbSecond.Controls.Add(lblMinVal2);
			gpbSecond.Controls.Add(lblMaxVal2);
			gpbSecond.Controls.Add(speNumOfZones2);
			gpbSecond.Controls.Add(edtMinVal2);
			gpbSecond.Controls.Add(edtMaxVal2);
			gpbSecond.Controls.Add(lblStartColor2);
			gpbSecond.Controls.Add(lblEndColor2);
			gpbSecond.Controls.Add(lblDefaultColor2);
			gpbSecond.Controls.Add(cmbStartColor2);
			gpbSecond.Controls.Add(cmbEndColor2);
			gpbSecond.Controls.Add(cmbDefaultColor2);
			gpbSecond.Controls.Add(lblStartSize2);
			gpbSecond.Controls.Add(lblEndSize2);
			gpbSecond.Controls.Add(lblDefaultSize2);
			gpbSecond.Controls.Add(cmbStartSize2);
			gpbSecond.Controls.Add(cmbEndSize2);
			gpbSecond.Controls.Add(cmbDefaultSize2);
			i = pnl.ppiFix(24);
			lblNumOfZones2.Top = i;
			lblNumOfZones2.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ZONES);
			lblNumOfZones2.Size = lblNumOfZones2.PreferredSize;
			__Global.PlaceControl(_r2l, null, lblNumOfZones2, pnl.ppiFix(16), lblNumOfZones2.Width);
			lblMinVal2.Top = i;
			lblMinVal2.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MINVAL);
			lblMinVal2.Size = lblMinVal2.PreferredSize;
			__Global.PlaceControl(_r2l, null, lblMinVal2, pnl.ppiFix(136), lblMinVal2.Width);
			lblMaxVal2.Top = i;
			lblMaxVal2.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAXVAL);
			lblMaxVal2.Size = lblMaxVal2.PreferredSize;
			__Global.PlaceControl(_r2l, null, lblMaxVal2, pnl.ppiFix(256), lblMaxVal2.Width);
			i = i + lblNumOfZones2.Height + pnl.ppiFix(2);
			speNumOfZones2.Top = i;
			__Global.PlaceControl(_r2l, null, speNumOfZones2, pnl.ppiFix(16), pnl.ppiFix(107));
			// Changes to the second zone count go to DoZonesExChange, which is separate from the
			// first group's DoZonesChange.
			speNumOfZones2.TextChanged += new EventHandler(this.doNumberOfZones2Change);
			vvspeNumOfZones2 = (IGIS_ValueValidator)(new DRAROVEL_ValueValidatorEditHelper(speNumOfZones2));
			vvspeNumOfZones2.MinVal = (double)-100;
			vvspeNumOfZones2.MaxVal = (double)100;
			edtMinVal2.Top = i;
			__Global.PlaceControl(_r2l, null, edtMinVal2, pnl.ppiFix(136), pnl.ppiFix(107));
			edtMinVal2.Text = "0";
			vvedtMinVal2 = (IGIS_ValueValidator)(new DRAROVEL_ValueValidatorEditHelper(edtMinVal2));
			vvedtMinVal2.MinVal = (double)-1E+307;
			vvedtMinVal2.MaxVal = (double)1E+307;
			vvedtMinVal2.Precision = 99;
			edtMaxVal2.Top = i;
			__Global.PlaceControl(_r2l, null, edtMaxVal2, pnl.ppiFix(256), pnl.ppiFix(107));
			edtMaxVal2.Text = "0";
			vvedtMaxVal2 = (IGIS_ValueValidator)(new DRAROVEL_ValueValidatorEditHelper(edtMaxVal2));
			vvedtMaxVal2.MinVal = (double)-1E+307;
			vvedtMaxVal2.MaxVal = (double)1E+307;
			vvedtMaxVal2.Precision = 99;
			i = i + speNumOfZones2.Height + pnl.ppiFix(8);
			lblStartColor2.Top = i;
			lblStartColor2.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STARTCOLOR);
			lblStartColor2.Size = lblStartColor2.PreferredSize;
			__Global.PlaceControl(_r2l, null, lblStartColor2, pnl.ppiFix(16), lblStartColor2.Width);
			lblEndColor2.Top = i;
			lblEndColor2.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ENDCOLOR);
			lblEndColor2.Size = lblEndColor2.PreferredSize;
			__Global.PlaceControl(_r2l, null, lblEndColor2, pnl.ppiFix(136), lblEndColor2.Width);
			lblDefaultColor2.Top = i;
			lblDefaultColor2.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULTCOLOR);
			lblDefaultColor2.Size = lblDefaultColor2.PreferredSize;
			__Global.PlaceControl(_r2l, null, lblDefaultColor2, pnl.ppiFix(256), lblDefaultColor2.Width);
			i = i + lblStartColor2.Height + pnl.ppiFix(2);
			cmbStartColor2.Top = i;
			__Global.PlaceControl(_r2l, null, cmbStartColor2, pnl.ppiFix(16), pnl.ppiFix(107));
			cmbStartColor2.Fill(true, true);
			cmbStartColor2.SelectedIndexChanged += new EventHandler(this.doControlChange);
			cmbStartColor2.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(this.doCustomColor);
			cmbEndColor2.Top = i;
			__Global.PlaceControl(_r2l, null, cmbEndColor2, pnl.ppiFix(136), pnl.ppiFix(107));
			cmbEndColor2.Fill(true, true);
			cmbEndColor2.SelectedIndexChanged += new EventHandler(this.doControlChange);
			cmbEndColor2.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(this.doCustomColor);
			cmbDefaultColor2.Top = i;
			__Global.PlaceControl(_r2l, null, cmbDefaultColor2, pnl.ppiFix(256), pnl.ppiFix(107));
			cmbDefaultColor2.Fill(true, true);
			cmbDefaultColor2.SelectedIndexChanged += new EventHandler(this.doControlChange);
			cmbDefaultColor2.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(this.doCustomColor);
			i = i + cmbStartColor2.Height + pnl.ppiFix(8);
			lblStartSize2.Top = i;
			lblStartSize2.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STARTSIZE);
			lblStartSize2.Size = lblStartSize2.PreferredSize;
			__Global.PlaceControl(_r2l, null, lblStartSize2, pnl.ppiFix(16), lblStartSize2.Width);
			lblEndSize2.Top = i;
			lblEndSize2.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ENDSIZE);
			lblEndSize2.Size = lblEndSize2.PreferredSize;
			__Global.PlaceControl(_r2l, null, lblEndSize2, pnl.ppiFix(136), lblEndSize2.Width);
			lblDefaultSize2.Top = i;
			lblDefaultSize2.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULTSIZE);
			lblDefaultSize2.Size = lblDefaultSize2.PreferredSize;
			__Global.PlaceControl(_r2l, null, lblDefaultSize2, pnl.ppiFix(256), lblDefaultSize2.Width);
			i = i + lblStartSize2.Height + pnl.ppiFix(2);
			cmbStartSize2.Top = i;
			__Global.PlaceControl(_r2l, null, cmbStartSize2, pnl.ppiFix(16), pnl.ppiFix(107));
			cmbStartSize2.Fill(true, false, true, true);
			cmbStartSize2.SelectedIndexChanged += new EventHandler(this.doControlChange);
			cmbStartSize2.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(this.doCustomSize);
			cmbEndSize2.Top = i;
			__Global.PlaceControl(_r2l, null, cmbEndSize2, pnl.ppiFix(136), pnl.ppiFix(107));
			cmbEndSize2.Fill(true, false, true, true);
			cmbEndSize2.SelectedIndexChanged += new EventHandler(this.doControlChange);
			cmbEndSize2.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(this.doCustomSize);
			cmbDefaultSize2.Top = i;
			__Global.PlaceControl(_r2l, null, cmbDefaultSize2, pnl.ppiFix(256), pnl.ppiFix(107));
			cmbDefaultSize2.Fill(true, false, true, true);
			cmbDefaultSize2.SelectedIndexChanged += new EventHandler(this.doControlChange);
			cmbDefaultSize2.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(this.doCustomSize);
			i = i + cmbStartSize2.Height + pnl.ppiFix(16);
			gpbSecond.ResumeLayout(false);
			gpbSecond.Height = i;
		}
		/// <summary>
		/// Toggles every control of the first group except the zone count label and box.
		/// doExpressionChangeCallback manages those two on their own, so a zone count can still be
		/// entered while the rest of the group is disabled.
		/// </summary>
		internal void enableFirst(bool _enable) {
			lblMinVal1.Enabled = _enable;
			lblMaxVal1.Enabled = _enable;
			edtMinVal1.Enabled = _enable;
			edtMaxVal1.Enabled = _enable;
			lblStartColor1.Enabled = _enable;
			lblEndColor1.Enabled = _enable;
			lblDefaultColor1.Enabled = _enable;
			cmbStartColor1.Enabled = _enable;
			cmbEndColor1.Enabled = _enable;
			cmbDefaultColor1.Enabled = _enable;
			lblStartSize1.Enabled = _enable;
			lblEndSize1.Enabled = _enable;
			lblDefaultSize1.Enabled = _enable;
			cmbStartSize1.Enabled = _enable;
			cmbEndSize1.Enabled = _enable;
			cmbDefaultSize1.Enabled = _enable;
		}
		/// <summary>
		/// Same as enableFirst for the second group, again leaving the zone count label and box
		/// alone.
		/// </summary>
		internal void enableSecond(bool _enable) {
			lblMinVal2.Enabled = _enable;
			lblMaxVal2.Enabled = _enable;
			edtMinVal2.Enabled = _enable;
			edtMaxVal2.Enabled = _enable;
			lblStartColor2.Enabled = _enable;
			lblEndColor2.Enabled = _enable;
			lblDefaultColor2.Enabled = _enable;
			cmbStartColor2.Enabled = _enable;
			cmbEndColor2.Enabled = _enable;
			cmbDefaultColor2.Enabled = _enable;
			lblStartSize2.Enabled = _enable;
			lblEndSize2.Enabled = _enable;
			lblDefaultSize2.Enabled = _enable;
			cmbStartSize2.Enabled = _enable;
			cmbEndSize2.Enabled = _enable;
			cmbDefaultSize2.Enabled = _enable;
		}
		/// <summary>
		/// Order matters: the base panel is set up first, then the controller and its callback are
		/// attached, and only then are the groups built top to bottom. This is because the control
		/// handlers and the layout chain both depend on what came before.
		/// </summary>
		protected internal override void init() {
			T_panelRenderer pnl = this;
			base.init();
			pnl.ItemText = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_RENDERER);
			mvc = oParentWindow.cLFMVC.Renderer;
			// The callback is registered before any control exists. The controller's codes 1 to 3
			// reach doCallback, which touches the controls, so those controls must be built before
			// the controller reports anything.
			mvc.Callback = new DRAROVEL_ControlLegendCallbackEvent(this.doCallback);
			pnl.initSelf();
			pnl.initFirst();
			pnl.initSecond();
		}
		/// <summary>
		/// Loads every control from mvc.ParamsRender between lockUpdates and unlockUpdates. The
		/// finally block makes sure the lock is released even if a setter throws partway through.
		/// </summary>
		public override void Read() {
			T_panelRenderer pnl = this;
			pnl.lockUpdates();
			try {
				cmbExpression.Text = mvc.ParamsRender.Expression;
				// Round and Zones are converted to double because the validators hold their values
				// as double.
				vvspeRounding.Value = (double)mvc.ParamsRender.Round;
				vvspeNumOfZones1.Value = (double)mvc.ParamsRender.Zones;
				vvedtMinVal1.Value = mvc.ParamsRender.MinVal;
				vvedtMaxVal1.Value = mvc.ParamsRender.MaxVal;
				cmbStartColor1.Value = (string)mvc.ParamsRender.StartColorAsText;
				cmbEndColor1.Value = (string)mvc.ParamsRender.EndColorAsText;
				cmbDefaultColor1.Value = (string)mvc.ParamsRender.ColorDefaultAsText;
				cmbStartSize1.Value = (string)mvc.ParamsRender.StartSizeAsText;
				cmbEndSize1.Value = (string)mvc.ParamsRender.EndSizeAsText;
				cmbDefaultSize1.Value = (string)mvc.ParamsRender.SizeDefaultAsText;
				vvspeNumOfZones2.Value = (double)mvc.ParamsRender.ZonesEx;
				vvedtMinVal2.Value = mvc.ParamsRender.MinValEx;
				vvedtMaxVal2.Value = mvc.ParamsRender.MaxValEx;
				cmbStartColor2.Value = (string)mvc.ParamsRender.StartColorExAsText;
				cmbEndColor2.Value = (string)mvc.ParamsRender.EndColorExAsText;
				// The second group's default color and size are loaded from the same
				// ColorDefaultAsText and SizeDefaultAsText as the first group, since ParamsRender
				// has no Ex variant for them.
				cmbDefaultColor2.Value = (string)mvc.ParamsRender.ColorDefaultAsText;
				cmbStartSize2.Value = (string)mvc.ParamsRender.StartSizeExAsText;
				cmbEndSize2.Value = (string)mvc.ParamsRender.EndSizeExAsText;
				cmbDefaultSize2.Value = (string)mvc.ParamsRender.SizeDefaultAsText;
				// Runs once all values are loaded, so the controller evaluates the expression
				// against the final state rather than against half-filled controls.
				mvc.DoExpressionChange();
			}
			finally {
				pnl.unlockUpdates();
			}
		}
		/// <summary>
		/// Copies the controls back into mvc.ParamsRender, the reverse of Read. Round, Zones and
		/// ZonesEx pass through FloorS to get from the validators' doubles to the integer
		/// properties.
		/// </summary>
		public override void Write() {
			mvc.ParamsRender.Expression = cmbExpression.Text;
			mvc.ParamsRender.Round = LorlaRel.RTL.__Global.FloorS(vvspeRounding.Value);
			mvc.ParamsRender.Zones = LorlaRel.RTL.__Global.FloorS(vvspeNumOfZones1.Value);
			mvc.ParamsRender.MinVal = vvedtMinVal1.Value;
			mvc.ParamsRender.MaxVal = vvedtMaxVal1.Value;
			mvc.ParamsRender.StartColorAsText = (string)cmbStartColor1.Value;
			mvc.ParamsRender.EndColorAsText = (string)cmbEndColor1.Value;
			// The shared default color, and the default size two lines below, are written from the
			// first group's combos. The second group's default combos have no assignment in this
			// method.
			mvc.ParamsRender.ColorDefaultAsText = (string)cmbDefaultColor1.Value;
			mvc.ParamsRender.StartSizeAsText = (string)cmbStartSize1.Value;
			mvc.ParamsRender.EndSizeAsText = (string)cmbEndSize1.Value;
			mvc.ParamsRender.SizeDefaultAsText = (string)cmbDefaultSize1.Value;
			mvc.ParamsRender.ZonesEx = LorlaRel.RTL.__Global.FloorS(vvspeNumOfZones2.Value);
			mvc.ParamsRender.MinValEx = vvedtMinVal2.Value;
			mvc.ParamsRender.MaxValEx = vvedtMaxVal2.Value;
			mvc.ParamsRender.StartColorExAsText = (string)cmbStartColor2.Value;
			mvc.ParamsRender.EndColorExAsText = (string)cmbEndColor2.Value;
			mvc.ParamsRender.StartSizeExAsText = (string)cmbStartSize2.Value;
			mvc.ParamsRender.EndSizeExAsText = (string)cmbEndSize2.Value;
		}
		/// <summary>
		/// Dispatches controller callbacks: code 1 refreshes enabling after an expression change,
		/// and codes 2 and 3 refresh the first and second groups. Any other code is ignored.
		/// </summary>
		protected internal void doCallback(Object _sender, DRAROVEL_ControlLegendCallbackEventArgs _e) {
			switch (_e.Code) {
				case 1: 
					this.doExpressionChangeCallback();
					break;
				case 2: 
					this.doControls1Callback();
					break;
				case 3: 
					this.doControls2Callback();
					break;
			}
		}
		/// <summary>
		/// Expression text edits go straight to the controller. The panel keeps no state of its own
		/// for them.
		/// </summary>
		protected internal void doExpressionChange(Object _sender, EventArgs _e) {
			mvc.DoExpressionChange();
		}
		protected internal void doNumberOfZones1Change(Object _sender, EventArgs _e) {
			mvc.DoZonesChange();
		}
		protected internal void doNumberOfZones2Change(Object _sender, EventArgs _e) {
			mvc.DoZonesExChange();
		}
		/// <summary>
		/// Shared by every color and size combo in both groups. The controller is only told that
		/// something changed, not which control changed.
		/// </summary>
		protected internal void doControlChange(Object _sender, EventArgs _e) {
			mvc.DoControlChange();
		}
		/// <summary>
		/// Only hands the parent form to the base class. No controls exist until init runs.
		/// </summary>
		public T_panelRenderer(DRAROVEL_ControlLegendForm _pwnd) : base(_pwnd) {
		}
		/// <summary>
		/// With an expression, the zone count inputs of both groups are enabled and the controller
		/// is asked to re-evaluate both zone counts. With an empty expression, both groups are
		/// disabled entirely, zone count inputs included.
		/// </summary>
		public void doExpressionChangeCallback() {
			T_panelRenderer pnl = this;
			if (cmbExpression.Text != "") {
				lblNumOfZones1.Enabled = true;
				speNumOfZones1.Enabled = true;
				mvc.DoZonesChange();
				lblNumOfZones2.Enabled = true;
				speNumOfZones2.Enabled = true;
				mvc.DoZonesExChange();
			}
			else {
				lblNumOfZones1.Enabled = false;
				speNumOfZones1.Enabled = false;
				pnl.enableFirst(false);
				lblNumOfZones2.Enabled = false;
				speNumOfZones2.Enabled = false;
				pnl.enableSecond(false);
			}
		}
		/// <summary>
		/// Parses the first zone count from the raw box text. Text that is not a plain integer,
		/// such as "" or "2.5", makes Convert.ToInt32 throw, is treated as 0, and disables the
		/// group. Any nonzero value, for example "-3", enables it.
		/// </summary>
		public void doControls1Callback() {
			T_panelRenderer pnl = this;
			int zones;
			try {
				zones = Convert.ToInt32(speNumOfZones1.Text);
			}
			catch (Exception) {
				zones = 0;
			}
			pnl.enableFirst(zones != 0);
		}
		/// <summary>
		/// Same rule as doControls1Callback, applied to the second zone count box and the second
		/// group.
		/// </summary>
		public void doControls2Callback() {
			T_panelRenderer pnl = this;
			int zones;
			try {
				zones = Convert.ToInt32(speNumOfZones2.Text);
			}
			catch (Exception) {
				zones = 0;
			}
			pnl.enableSecond(zones != 0);
		}
	}
}
