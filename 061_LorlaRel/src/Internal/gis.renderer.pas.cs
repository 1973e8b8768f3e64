/*
 * Builds a settings page that edits the renderer parameters held by a controller, and keeps that
 * page in step with the controller. The page has three stacked group boxes: an expression with a
 * rounding value, then two groups of the same shape, each with a zone count, a min/max range,
 * start/end/default colors and start/end/default sizes. init takes the controller from
 * EgxM.ag7Q.Renderer, points its Callback at doCallback, and builds the groups in a fixed order,
 * because each group is placed below the one before it. Read copies ParamsRender into the controls
 * and Write copies the controls back. Edit events go to the controller's Do* methods, and callback
 * codes 1 to 3 come back to enable or disable the dependent controls.
 */
namespace Internal
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using LorlaRel.RENNORIX;
	using LorlaRel.RTL;
	
	/// <inheritdoc/>
	internal class sDh : ceZ
	{
	   /// <summary>
	   /// Controller shared by every method here. It is only assigned in init, so fget_HasPreview,
	   /// Read, Write and all event handlers depend on init having run first.
	   /// </summary>
	   private LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC_Renderer mvc;
	   /// <summary>
	   /// Top group (expression and round). Its final Top and Height set the Top of gpbFirst, which
	   /// in turn sets the Top of gpbSecond.
	   /// </summary>
	   private GroupBox gpbRenderer;
	   private GroupBox gpbFirst;
	   private GroupBox gpbSecond;
	   private Label lblExpression;
	   private Label lblRound;
	   private ComboBox cmbExpression;
	   private TextBox edtRound;
	   /// <summary>
	   /// Each vvl* field wraps the text box created just before it and supplies the numeric Value
	   /// that Read and Write use, so those methods never parse the text themselves.
	   /// </summary>
	   private LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator vvlRound;
	   private Label lblZones1;
	   private Label lblMinVal1;
	   private Label lblMaxVal1;
	   private TextBox edtZones1;
	   private LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator vvlZones1;
	   private TextBox edtMinVal1;
	   private LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator vvlMinVal1;
	   private TextBox edtMaxVal1;
	   private LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator vvlMaxVal1;
	   private Label lblStartColor1;
	   private Label lblEndColor1;
	   private Label lblDefaultColor1;
	   /// <summary>
	   /// Color and size combos are read and written as text through their Value property. Every
	   /// color combo shares the mgxW custom handler and every size combo shares Sg7O.
	   /// </summary>
	   private LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox cmbStartColor1;
	   private LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox cmbEndColor1;
	   private LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox cmbDefaultColor1;
	   private Label lblStartSize1;
	   private Label lblEndSize1;
	   private Label lblDefaultSize1;
	   private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbStartSize1;
	   private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbEndSize1;
	   private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbDefaultSize1;
	   /// <summary>
	   /// The fields ending in 2 mirror the fields ending in 1 one for one. They map to the Ex
	   /// properties of ParamsRender, except the default color and size, which both groups share.
	   /// </summary>
	   private Label lblZones2;
	   private Label lblMinVal2;
	   private Label lblMaxVal2;
	   private TextBox edtZones2;
	   private LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator vvlZones2;
	   private TextBox edtMinVal2;
	   private LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator vvlMinVal2;
	   private TextBox edtMaxVal2;
	   private LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator vvlMaxVal2;
	   private Label lblStartColor2;
	   private Label lblEndColor2;
	   private Label lblDefaultColor2;
	   private LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox cmbStartColor2;
	   private LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox cmbEndColor2;
	   private LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox cmbDefaultColor2;
	   private Label lblStartSize2;
	   private Label lblEndSize2;
	   private Label lblDefaultSize2;
	   private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbStartSize2;
	   private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbEndSize2;
	   private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbDefaultSize2;

	   /// <inheritdoc/>
	   protected internal override bool fget_HasPreview()
	   {
		  // Reads through mvc, so it gives a NullReferenceException if it is called before init
		  // has assigned the controller.
		  bool res = this.mvc.HasPreview;
		  return res;
	   }

	   /// <summary>
	   /// Creates the top group box with the expression combo and the round edit. It must run
	   /// before initFirst, which reads gpbRenderer.Top and Height.
	   /// </summary>
	   internal void initRenderer()
	   {
		  sDh d = this;
		  int i;
		  // The same right-to-left setting passes to every PlaceControl call. Anchoring to the
		  // right edge under RightToLeft.Yes keeps the group attached to its leading side as the
		  // panel resizes.
		  RightToLeft r = EgxM.RightToLeft;
		  AnchorStyles anchor;
		  if (r == RightToLeft.Yes)
		  {
			 anchor = AnchorStyles.Top | AnchorStyles.Right;
		  }
		  else
		  {
			 anchor = AnchorStyles.Top | AnchorStyles.Left;
		  }
		  // The group box is added to the panel before it is given a position, so it already has a
		  // parent when PlaceControl lays it out.
		  gpbRenderer = (GroupBox)new GroupBox();
		  d.Panel.Controls.Add((System.Windows.Forms.Control)gpbRenderer);
		  gpbRenderer.Top = d.kg7U(4);
		  // 512 is only a provisional height that leaves room for the children to be placed. The
		  // real height is set at the end of the method, once the running cursor i knows how much
		  // was used.
		  gpbRenderer.Height = d.kg7U(512);
		  // With a null reference control, the group box is placed from the panel's edge with
		  // offset kg7U(8) and width kg7U(380). The later groups use the same values, so all three
		  // line up in one column.
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, gpbRenderer, d.kg7U(8), d.kg7U(380));
		  gpbRenderer.Anchor = anchor;
		  gpbRenderer.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_RENDERER);
		  this.lblExpression = (Label)new Label();
		  this.lblRound = (Label)new Label();
		  this.cmbExpression = (ComboBox)new ComboBox();
		  this.edtRound = (TextBox)new TextBox();
		  // Layout is suspended while the children are added and positioned, and resumed with
		  // false so no layout pass runs until the height has been corrected.
		  gpbRenderer.SuspendLayout();
		  gpbRenderer.Controls.Add((System.Windows.Forms.Control)this.cmbExpression);
		  gpbRenderer.Controls.Add((System.Windows.Forms.Control)this.edtRound);
		  gpbRenderer.Controls.Add((System.Windows.Forms.Control)this.lblExpression);
		  gpbRenderer.Controls.Add((System.Windows.Forms.Control)this.lblRound);
		  // i is a running vertical cursor in the group's client coordinates. Each row sets Top
		  // from i, then i moves past the row's tallest control plus a gap.
		  i = d.kg7U(24);
		  this.lblExpression.Top = i;
		  this.lblExpression.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_EXPRESSION);
		  // A label is sized to its PreferredSize before it is placed, so the width passed to
		  // PlaceControl is its own text width and not a fixed value.
		  this.lblExpression.Size = this.lblExpression.PreferredSize;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.lblExpression, d.kg7U(16), this.lblExpression.Width);
		  this.lblRound.Top = i;
		  this.lblRound.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ROUND);
		  this.lblRound.Size = this.lblRound.PreferredSize;
		  // Moves the cursor below the label row with a kg7U(2) gap. lblRound already took the old
		  // i, so it lines up with lblExpression on the same row.
		  i = i + this.lblExpression.Height + d.kg7U(2);
		  this.cmbExpression.Top = i;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.cmbExpression, d.kg7U(16), d.kg7U(256));
		  // Starts with no item selected. The text is filled by Read, not by choosing a list item.
		  this.cmbExpression.SelectedIndex = -1;
		  // This drop-down height is a raw value and does not go through kg7U like the other
		  // sizes.
		  this.cmbExpression.DropDownHeight = 105;
		  // Each text change goes to the controller, which can call back with code 1 so that
		  // onExpressionChange enables or disables the zone controls.
		  this.cmbExpression.TextChanged += new EventHandler(this.doExpressionChange);
		  EgxM.rgpB(this.cmbExpression);
		  // Here the reference control is cmbExpression and not null, so lblRound and edtRound are
		  // placed beside the combo, not from the group's edge.
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, this.cmbExpression, this.lblRound, d.kg7U(16), d.kg7U(75));
		  this.edtRound.Top = i;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, this.cmbExpression, this.edtRound, d.kg7U(16), d.kg7U(75));
		  // The validator limits the round value to -10 through 10. Write turns it into an integer
		  // with FloorS.
		  this.vvlRound = (LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator)(object)new LorlaRel.RENNORIX.WinForms.DRAROVEL_ValueValidatorEditHelper(this.edtRound);
		  this.vvlRound.MinVal = -10.0;
		  this.vvlRound.MaxVal = 10.0;
		  gpbRenderer.ResumeLayout(false);
		  // Shrinks the group to fit: the cursor at the combo row, plus the combo height, plus a
		  // kg7U(16) bottom margin.
		  gpbRenderer.Height = i + this.cmbExpression.Height + d.kg7U(16);
	   }

	   /// <summary>
	   /// Builds the first zone group below gpbRenderer. It has a header row and an editor row for
	   /// zones/min/max, then the same for colors, then the same for sizes, in three columns.
	   /// </summary>
	   internal void initFirst()
	   {
		  sDh d = this;
		  int i;
		  RightToLeft r = EgxM.RightToLeft;
		  AnchorStyles anchor;
		  if (r == RightToLeft.Yes)
		  {
			 anchor = AnchorStyles.Top | AnchorStyles.Right;
		  }
		  else
		  {
			 anchor = AnchorStyles.Top | AnchorStyles.Left;
		  }
		  this.gpbFirst = (GroupBox)new GroupBox();
		  d.Panel.Controls.Add((System.Windows.Forms.Control)this.gpbFirst);
		  // Uses gpbRenderer's final height, which initRenderer sets after ResumeLayout. That is
		  // why initRenderer must have run first.
		  this.gpbFirst.Top = this.gpbRenderer.Top + this.gpbRenderer.Height + d.kg7U(8);
		  this.gpbFirst.Height = d.kg7U(512);
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.gpbFirst, d.kg7U(8), d.kg7U(380));
		  this.gpbFirst.Anchor = anchor;
		  this.gpbFirst.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_FIRST);
		  this.lblZones1 = (Label)new Label();
		  this.lblMinVal1 = (Label)new Label();
		  this.lblMaxVal1 = (Label)new Label();
		  this.edtZones1 = (TextBox)new TextBox();
		  this.edtMinVal1 = (TextBox)new TextBox();
		  this.edtMaxVal1 = (TextBox)new TextBox();
		  this.lblStartColor1 = (Label)new Label();
		  this.lblEndColor1 = (Label)new Label();
		  this.lblDefaultColor1 = (Label)new Label();
		  this.cmbStartColor1 = (LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox)new LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox();
		  this.cmbEndColor1 = (LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox)new LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox();
		  this.cmbDefaultColor1 = (LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox)new LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox();
		  this.lblStartSize1 = (Label)new Label();
		  this.lblEndSize1 = (Label)new Label();
		  this.lblDefaultSize1 = (Label)new Label();
		  this.cmbStartSize1 = (LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox)new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox();
		  this.cmbEndSize1 = (LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox)new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox();
		  this.cmbDefaultSize1 = (LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox)new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox();
		  this.gpbFirst.SuspendLayout();
		  this.gpbFirst.Controls.Add((System.Windows.Forms.Control)this.lblZones1);
		  this.gpbFirst.Controls.Add((System.Windows.Forms.Control)this.lblMinVal1);
		  this.gpbFirst.Controls.Add((System.Windows.Forms.Control)this.lblMaxVal1);
		  this.gpbFirst.Controls.Add((System.Windows.Forms.Control)this.edtZones1);
		  this.gpbFirst.Controls.Add((System.Windows.Forms.Control)this.edtMinVal1);
		  this.gpbFirst.Controls.Add((System.Windows.Forms.Control)this.edtMaxVal1);
		  this.gpbFirst.Controls.Add((System.Windows.Forms.Control)this.lblStartColor1);
		  this.gpbFirst.Controls.Add((System.Windows.Forms.Control)this.lblEndColor1);
		  this.gpbFirst.Controls.Add((System.Windows.Forms.Control)this.lblDefaultColor1);
		  this.gpbFirst.Controls.Add((System.Windows.Forms.Control)this.cmbStartColor1);
		  this.gpbFirst.Controls.Add((System.Windows.Forms.Control)this.cmbEndColor1);
		  this.gpbFirst.Controls.Add((System.Windows.Forms.Control)this.cmbDefaultColor1);
		  this.gpbFirst.Controls.Add((System.Windows.Forms.Control)this.lblStartSize1);
		  this.gpbFirst.Controls.Add((System.Windows.Forms.Control)this.lblEndSize1);
		  this.gpbFirst.Controls.Add((System.Windows.Forms.Control)this.lblDefaultSize1);
		  this.gpbFirst.Controls.Add((System.Windows.Forms.Control)this.cmbStartSize1);
		  this.gpbFirst.Controls.Add((System.Windows.Forms.Control)this.cmbEndSize1);
		  this.gpbFirst.Controls.Add((System.Windows.Forms.Control)this.cmbDefaultSize1);
		  // The three columns sit at offsets kg7U(16), kg7U(136) and kg7U(256), each with a field
		  // width of kg7U(107), so every label and its editor share the same left offset.
		  i = d.kg7U(24);
		  this.lblZones1.Top = i;
		  this.lblZones1.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ZONES);
		  this.lblZones1.Size = this.lblZones1.PreferredSize;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.lblZones1, d.kg7U(16), this.lblZones1.Width);
		  this.lblMinVal1.Top = i;
		  this.lblMinVal1.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MINVAL);
		  this.lblMinVal1.Size = this.lblMinVal1.PreferredSize;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.lblMinVal1, d.kg7U(136), this.lblMinVal1.Width);
		  this.lblMaxVal1.Top = i;
		  this.lblMaxVal1.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAXVAL);
		  this.lblMaxVal1.Size = this.lblMaxVal1.PreferredSize;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.lblMaxVal1, d.kg7U(256), this.lblMaxVal1.Width);
		  // Only lblZones1's height moves the cursor. This assumes the three header labels in a
		  // row have the same height, which holds as long as their texts fit on one line.
		  i = i + this.lblZones1.Height + d.kg7U(2);
		  this.edtZones1.Top = i;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.edtZones1, d.kg7U(16), d.kg7U(107));
		  // Edits to the zone count go to the controller. A callback with code 2 then reaches
		  // onZonesChange, which enables the rest of the group only for a non-zero count.
		  this.edtZones1.TextChanged += new EventHandler(this.doZonesChange);
		  this.vvlZones1 = (LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator)(object)new LorlaRel.RENNORIX.WinForms.DRAROVEL_ValueValidatorEditHelper(this.edtZones1);
		  // Zone count is limited to -100 through 100. A negative count is still non-zero, so
		  // onZonesChange would treat it as enabling.
		  this.vvlZones1.MinVal = -100.0;
		  this.vvlZones1.MaxVal = 100.0;
		  this.edtMinVal1.Top = i;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.edtMinVal1, d.kg7U(136), d.kg7U(107));
		  // Both range edits start as the single character "0" before their validators are
		  // attached, so they hold a numeric text before Read runs.
		  this.edtMinVal1.Text = new string('0', 1);
		  this.vvlMinVal1 = (LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator)(object)new LorlaRel.RENNORIX.WinForms.DRAROVEL_ValueValidatorEditHelper(this.edtMinVal1);
		  // The range is ±1.0E+307, a little inside the double limit, so the bounds stay finite.
		  // Precision 99 is passed to the validator as is.
		  this.vvlMinVal1.MinVal = -1.0E+307;
		  this.vvlMinVal1.MaxVal = 1.0E+307;
		  this.vvlMinVal1.Precision = 99;
		  this.edtMaxVal1.Top = i;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.edtMaxVal1, d.kg7U(256), d.kg7U(107));
		  this.edtMaxVal1.Text = new string('0', 1);
		  this.vvlMaxVal1 = (LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator)(object)new LorlaRel.RENNORIX.WinForms.DRAROVEL_ValueValidatorEditHelper(this.edtMaxVal1);
		  this.vvlMaxVal1.MinVal = -1.0E+307;
		  this.vvlMaxVal1.MaxVal = 1.0E+307;
		  this.vvlMaxVal1.Precision = 99;
		  // Moves below the editor row with a kg7U(8) gap, a wider gap than the kg7U(2) between a
		  // label and its editor, so the rows look separated.
		  i = i + this.edtZones1.Height + d.kg7U(8);
		  this.lblStartColor1.Top = i;
		  this.lblStartColor1.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STARTCOLOR);
		  this.lblStartColor1.Size = this.lblStartColor1.PreferredSize;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.lblStartColor1, d.kg7U(16), this.lblStartColor1.Width);
		  this.lblEndColor1.Top = i;
		  this.lblEndColor1.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ENDCOLOR);
		  this.lblEndColor1.Size = this.lblEndColor1.PreferredSize;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.lblEndColor1, d.kg7U(136), this.lblEndColor1.Width);
		  this.lblDefaultColor1.Top = i;
		  this.lblDefaultColor1.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULTCOLOR);
		  this.lblDefaultColor1.Size = this.lblDefaultColor1.PreferredSize;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.lblDefaultColor1, d.kg7U(256), this.lblDefaultColor1.Width);
		  i = i + this.lblStartColor1.Height + d.kg7U(2);
		  this.cmbStartColor1.Top = i;
		  // In this group the color combos get a fixed height of 22 before placement. The next
		  // cursor step uses cmbStartColor1.Height, so this value affects where the size rows go.
		  this.cmbStartColor1.Height = 22;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.cmbStartColor1, d.kg7U(16), d.kg7U(107));
		  // Fill(true, false) fills the list of the color combo. The size combos use the
		  // four-argument Fill(true, false, true, false).
		  this.cmbStartColor1.Fill(true, false);
		  // A change to any color or size combo goes to the controller through doControlChange,
		  // with no per-control detail. The controller works out what changed.
		  this.cmbStartColor1.SelectedIndexChanged += new EventHandler(this.doControlChange);
		  this.cmbStartColor1.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(mgxW);
		  this.cmbEndColor1.Top = i;
		  this.cmbEndColor1.Height = 22;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.cmbEndColor1, d.kg7U(136), d.kg7U(107));
		  this.cmbEndColor1.Fill(true, false);
		  this.cmbEndColor1.SelectedIndexChanged += new EventHandler(this.doControlChange);
		  this.cmbEndColor1.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(mgxW);
		  this.cmbDefaultColor1.Top = i;
		  this.cmbDefaultColor1.Height = 22;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.cmbDefaultColor1, d.kg7U(256), d.kg7U(107));
		  this.cmbDefaultColor1.Fill(true, false);
		  this.cmbDefaultColor1.SelectedIndexChanged += new EventHandler(this.doControlChange);
		  this.cmbDefaultColor1.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(mgxW);
		  // Skips past the color combo row with the same kg7U(8) gap as after the zone row.
		  i = i + this.cmbStartColor1.Height + d.kg7U(8);
		  this.lblStartSize1.Top = i;
		  this.lblStartSize1.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STARTSIZE);
		  this.lblStartSize1.Size = this.lblStartSize1.PreferredSize;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.lblStartSize1, d.kg7U(16), this.lblStartSize1.Width);
		  this.lblEndSize1.Top = i;
		  this.lblEndSize1.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ENDSIZE);
		  this.lblEndSize1.Size = this.lblEndSize1.PreferredSize;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.lblEndSize1, d.kg7U(136), this.lblEndSize1.Width);
		  this.lblDefaultSize1.Top = i;
		  this.lblDefaultSize1.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULTSIZE);
		  this.lblDefaultSize1.Size = this.lblDefaultSize1.PreferredSize;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.lblDefaultSize1, d.kg7U(256), this.lblDefaultSize1.Width);
		  i = i + this.lblStartSize1.Height + d.kg7U(2);
		  this.cmbStartSize1.Top = i;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.cmbStartSize1, d.kg7U(16), d.kg7U(107));
		  // Fill is called after placement, as for the color combos, so the lists are filled once
		  // the combo has its final bounds.
		  this.cmbStartSize1.Fill(true, false, true, false);
		  this.cmbStartSize1.SelectedIndexChanged += new EventHandler(this.doControlChange);
		  this.cmbStartSize1.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(Sg7O);
		  this.cmbEndSize1.Top = i;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.cmbEndSize1, d.kg7U(136), d.kg7U(107));
		  this.cmbEndSize1.Fill(true, false, true, false);
		  this.cmbEndSize1.SelectedIndexChanged += new EventHandler(this.doControlChange);
		  this.cmbEndSize1.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(Sg7O);
		  this.cmbDefaultSize1.Top = i;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.cmbDefaultSize1, d.kg7U(256), d.kg7U(107));
		  this.cmbDefaultSize1.Fill(true, false, true, false);
		  this.cmbDefaultSize1.SelectedIndexChanged += new EventHandler(this.doControlChange);
		  this.cmbDefaultSize1.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(Sg7O);
		  // Here the cursor already includes the kg7U(16) bottom margin, so the height is set
		  // straight from i, unlike initRenderer, which adds the margin when it sets the height.
		  i = i + this.cmbStartSize1.Height + d.kg7U(16);
		  this.gpbFirst.ResumeLayout(false);
		  // The final height of gpbFirst gives the Top of gpbSecond in initSecond.
		  this.gpbFirst.Height = i;
	   }

	   /// <summary>
	   /// Builds the second zone group below gpbFirst with the same layout as initFirst, but its
	   /// zone edit is wired to doZonesExChange and its values map to the Ex properties.
	   /// </summary>
	   internal void initSecond()
	   {
		  sDh d = this;
		  int i;
		  RightToLeft r = EgxM.RightToLeft;
		  AnchorStyles anchor;
		  if (r == RightToLeft.Yes)
		  {
			 anchor = AnchorStyles.Top | AnchorStyles.Right;
		  }
		  else
		  {
			 anchor = AnchorStyles.Top | AnchorStyles.Left;
		  }
		  this.gpbSecond = (GroupBox)new GroupBox();
		  d.Panel.Controls.Add((System.Windows.Forms.Control)this.gpbSecond);
		  // Depends on gpbFirst's final height, so initFirst must run before this method.
		  this.gpbSecond.Top = this.gpbFirst.Top + this.gpbFirst.Height + d.kg7U(8);
		  this.gpbSecond.Height = d.kg7U(512);
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.gpbSecond, d.kg7U(8), d.kg7U(380));
		  this.gpbSecond.Anchor = anchor;
		  this.gpbSecond.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_SECOND);
		  this.lblZones2 = (Label)new Label();
		  this.lblMinVal2 = (Label)new Label();
		  this.lblMaxVal2 = (Label)new Label();
		  this.edtZones2 = (TextBox)new TextBox();
		  this.edtMinVal2 = (TextBox)new TextBox();
		  this.edtMaxVal2 = (TextBox)new TextBox();
		  this.lblStartColor2 = (Label)new Label();
		  this.lblEndColor2 = (Label)new Label();
		  this.lblDefaultColor2 = (Label)new Label();
		  this.cmbStartColor2 = (LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox)new LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox();
		  this.cmbEndColor2 = (LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox)new LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox();
		  this.cmbDefaultColor2 = (LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox)new LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox();
		  this.lblStartSize2 = (Label)new Label();
		  this.lblEndSize2 = (Label)new Label();
		  this.lblDefaultSize2 = (Label)new Label();
		  this.cmbStartSize2 = (LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox)new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox();
		  this.cmbEndSize2 = (LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox)new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox();
		  this.cmbDefaultSize2 = (LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox)new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox();
		  this.gpbSecond.SuspendLayout();
		  this.gpbSecond.Controls.Add((System.Windows.Forms.Control)this.lblZones2);
		  this.gpbSecond.Controls.Add((System.Windows.Forms.Control)this.lblMinVal2);
		  this.gpbSecond.Controls.Add((System.Windows.Forms.Control)this.lblMaxVal2);
		  this.gpbSecond.Controls.Add((System.Windows.Forms.Control)this.edtZones2);
		  this.gpbSecond.Controls.Add((System.Windows.Forms.Control)this.edtMinVal2);
		  this.gpbSecond.Controls.Add((System.Windows.Forms.Control)this.edtMaxVal2);
		  this.gpbSecond.Controls.Add((System.Windows.Forms.Control)this.lblStartColor2);
		  this.gpbSecond.Controls.Add((System.Windows.Forms.Control)this.lblEndColor2);
		  this.gpbSecond.Controls.Add((System.Windows.Forms.Control)this.lblDefaultColor2);
		  this.gpbSecond.Controls.Add((System.Windows.Forms.Control)this.cmbStartColor2);
		  this.gpbSecond.Controls.Add((System.Windows.Forms.Control)this.cmbEndColor2);
		  this.gpbSecond.Controls.Add((System.Windows.Forms.Control)this.cmbDefaultColor2);
		  this.gpbSecond.Controls.Add((System.Windows.Forms.Control)this.lblStartSize2);
		  this.gpbSecond.Controls.Add((System.Windows.Forms.Control)this.lblEndSize2);
		  this.gpbSecond.Controls.Add((System.Windows.Forms.Control)this.lblDefaultSize2);
		  this.gpbSecond.Controls.Add((System.Windows.Forms.Control)this.cmbStartSize2);
		  this.gpbSecond.Controls.Add((System.Windows.Forms.Control)this.cmbEndSize2);
		  this.gpbSecond.Controls.Add((System.Windows.Forms.Control)this.cmbDefaultSize2);
		  i = d.kg7U(24);
		  this.lblZones2.Top = i;
		  this.lblZones2.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ZONES);
		  this.lblZones2.Size = this.lblZones2.PreferredSize;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.lblZones2, d.kg7U(16), this.lblZones2.Width);
		  this.lblMinVal2.Top = i;
		  this.lblMinVal2.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MINVAL);
		  this.lblMinVal2.Size = this.lblMinVal2.PreferredSize;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.lblMinVal2, d.kg7U(136), this.lblMinVal2.Width);
		  this.lblMaxVal2.Top = i;
		  this.lblMaxVal2.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAXVAL);
		  this.lblMaxVal2.Size = this.lblMaxVal2.PreferredSize;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.lblMaxVal2, d.kg7U(256), this.lblMaxVal2.Width);
		  i = i + this.lblZones2.Height + d.kg7U(2);
		  this.edtZones2.Top = i;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.edtZones2, d.kg7U(16), d.kg7U(107));
		  // This edit goes to DoZonesExChange, not DoZonesChange. Its callback code 3 reaches
		  // onZonesExChange, which controls only this group.
		  this.edtZones2.TextChanged += new EventHandler(this.doZonesExChange);
		  this.vvlZones2 = (LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator)(object)new LorlaRel.RENNORIX.WinForms.DRAROVEL_ValueValidatorEditHelper(this.edtZones2);
		  this.vvlZones2.MinVal = -100.0;
		  this.vvlZones2.MaxVal = 100.0;
		  this.edtMinVal2.Top = i;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.edtMinVal2, d.kg7U(136), d.kg7U(107));
		  this.edtMinVal2.Text = new string('0', 1);
		  this.vvlMinVal2 = (LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator)(object)new LorlaRel.RENNORIX.WinForms.DRAROVEL_ValueValidatorEditHelper(this.edtMinVal2);
		  this.vvlMinVal2.MinVal = -1.0E+307;
		  this.vvlMinVal2.MaxVal = 1.0E+307;
		  this.vvlMinVal2.Precision = 99;
		  this.edtMaxVal2.Top = i;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.edtMaxVal2, d.kg7U(256), d.kg7U(107));
		  this.edtMaxVal2.Text = new string('0', 1);
		  this.vvlMaxVal2 = (LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator)(object)new LorlaRel.RENNORIX.WinForms.DRAROVEL_ValueValidatorEditHelper(this.edtMaxVal2);
		  this.vvlMaxVal2.MinVal = -1.0E+307;
		  this.vvlMaxVal2.MaxVal = 1.0E+307;
		  this.vvlMaxVal2.Precision = 99;
		  i = i + this.edtZones2.Height + d.kg7U(8);
		  this.lblStartColor2.Top = i;
		  this.lblStartColor2.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STARTCOLOR);
		  this.lblStartColor2.Size = this.lblStartColor2.PreferredSize;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.lblStartColor2, d.kg7U(16), this.lblStartColor2.Width);
		  this.lblEndColor2.Top = i;
		  this.lblEndColor2.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ENDCOLOR);
		  this.lblEndColor2.Size = this.lblEndColor2.PreferredSize;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.lblEndColor2, d.kg7U(136), this.lblEndColor2.Width);
		  this.lblDefaultColor2.Top = i;
		  this.lblDefaultColor2.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULTCOLOR);
		  this.lblDefaultColor2.Size = this.lblDefaultColor2.PreferredSize;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.lblDefaultColor2, d.kg7U(256), this.lblDefaultColor2.Width);
		  i = i + this.lblStartColor2.Height + d.kg7U(2);
		  // Unlike the first group, no fixed height is set here, so the color combos keep their
		  // own default height for the cursor step at the end of the color row.
		  this.cmbStartColor2.Top = i;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.cmbStartColor2, d.kg7U(16), d.kg7U(107));
		  this.cmbStartColor2.Fill(true, false);
		  this.cmbStartColor2.SelectedIndexChanged += new EventHandler(this.doControlChange);
		  this.cmbStartColor2.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(mgxW);
		  this.cmbEndColor2.Top = i;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.cmbEndColor2, d.kg7U(136), d.kg7U(107));
		  this.cmbEndColor2.Fill(true, false);
		  this.cmbEndColor2.SelectedIndexChanged += new EventHandler(this.doControlChange);
		  this.cmbEndColor2.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(mgxW);
		  this.cmbDefaultColor2.Top = i;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.cmbDefaultColor2, d.kg7U(256), d.kg7U(107));
		  this.cmbDefaultColor2.Fill(true, false);
		  this.cmbDefaultColor2.SelectedIndexChanged += new EventHandler(this.doControlChange);
		  this.cmbDefaultColor2.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(mgxW);
		  i = i + this.cmbStartColor2.Height + d.kg7U(8);
		  this.lblStartSize2.Top = i;
		  this.lblStartSize2.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STARTSIZE);
		  this.lblStartSize2.Size = this.lblStartSize2.PreferredSize;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.lblStartSize2, d.kg7U(16), this.lblStartSize2.Width);
		  this.lblEndSize2.Top = i;
		  this.lblEndSize2.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ENDSIZE);
		  this.lblEndSize2.Size = this.lblEndSize2.PreferredSize;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.lblEndSize2, d.kg7U(136), this.lblEndSize2.Width);
		  this.lblDefaultSize2.Top = i;
		  this.lblDefaultSize2.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULTSIZE);
		  this.lblDefaultSize2.Size = this.lblDefaultSize2.PreferredSize;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.lblDefaultSize2, d.kg7U(256), this.lblDefaultSize2.Width);
		  i = i + this.lblStartSize2.Height + d.kg7U(2);
		  this.cmbStartSize2.Top = i;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.cmbStartSize2, d.kg7U(16), d.kg7U(107));
		  this.cmbStartSize2.Fill(true, false, true, false);
		  this.cmbStartSize2.SelectedIndexChanged += new EventHandler(this.doControlChange);
		  this.cmbStartSize2.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(Sg7O);
		  this.cmbEndSize2.Top = i;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.cmbEndSize2, d.kg7U(136), d.kg7U(107));
		  this.cmbEndSize2.Fill(true, false, true, false);
		  this.cmbEndSize2.SelectedIndexChanged += new EventHandler(this.doControlChange);
		  this.cmbEndSize2.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(Sg7O);
		  this.cmbDefaultSize2.Top = i;
		  LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(r, null, this.cmbDefaultSize2, d.kg7U(256), d.kg7U(107));
		  this.cmbDefaultSize2.Fill(true, false, true, false);
		  this.cmbDefaultSize2.SelectedIndexChanged += new EventHandler(this.doControlChange);
		  this.cmbDefaultSize2.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(Sg7O);
		  // The group is sized the same way as in initFirst: the cursor after the size row plus a
		  // kg7U(16) margin.
		  i = i + this.cmbStartSize2.Height + d.kg7U(16);
		  this.gpbSecond.ResumeLayout(false);
		  this.gpbSecond.Height = i;
	   }

	   /// <summary>
	   /// Enables or disables every control in the first group except lblZones1 and edtZones1. The
	   /// zone count must stay editable so that a count of zero can be changed back to a non-zero
	   /// one.
	   /// </summary>
	   internal void enableFirst(
		  bool enabled)
	   {
		  this.lblMinVal1.Enabled = enabled;
		  this.lblMaxVal1.Enabled = enabled;
		  this.edtMinVal1.Enabled = enabled;
		  this.edtMaxVal1.Enabled = enabled;
		  this.lblStartColor1.Enabled = enabled;
		  this.lblEndColor1.Enabled = enabled;
		  this.lblDefaultColor1.Enabled = enabled;
		  this.cmbStartColor1.Enabled = enabled;
		  this.cmbEndColor1.Enabled = enabled;
		  this.cmbDefaultColor1.Enabled = enabled;
		  this.lblStartSize1.Enabled = enabled;
		  this.lblEndSize1.Enabled = enabled;
		  this.lblDefaultSize1.Enabled = enabled;
		  this.cmbStartSize1.Enabled = enabled;
		  this.cmbEndSize1.Enabled = enabled;
		  this.cmbDefaultSize1.Enabled = enabled;
	   }

	   /// <summary>
	   /// The same as enableFirst, for the second group. lblZones2 and edtZones2 stay under
	   /// onExpressionChange.
	   /// </summary>
	   internal void enableSecond(
		  bool enabled)
	   {
		  this.lblMinVal2.Enabled = enabled;
		  this.lblMaxVal2.Enabled = enabled;
		  this.edtMinVal2.Enabled = enabled;
		  this.edtMaxVal2.Enabled = enabled;
		  this.lblStartColor2.Enabled = enabled;
		  this.lblEndColor2.Enabled = enabled;
		  this.lblDefaultColor2.Enabled = enabled;
		  this.cmbStartColor2.Enabled = enabled;
		  this.cmbEndColor2.Enabled = enabled;
		  this.cmbDefaultColor2.Enabled = enabled;
		  this.lblStartSize2.Enabled = enabled;
		  this.lblEndSize2.Enabled = enabled;
		  this.lblDefaultSize2.Enabled = enabled;
		  this.cmbStartSize2.Enabled = enabled;
		  this.cmbEndSize2.Enabled = enabled;
		  this.cmbDefaultSize2.Enabled = enabled;
	   }

	   /// <inheritdoc/>
	   protected internal override void init()
	   {
		  sDh m = this;
		  // The base initialisation runs before anything here touches the page. Ngxe is then given
		  // the renderer page title from the same resource as the top group box.
		  base.init();
		  m.Ngxe(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_RENDERER));
		  // The controller must be in place before the build methods run, because the event
		  // handlers they attach call into it.
		  this.mvc = EgxM.ag7Q.Renderer;
		  // Registers the callback before the controls exist. A callback that arrives before
		  // initFirst and initSecond finish would find their fields still null.
		  this.mvc.Callback = new LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEvent(m.doCallback);
		  // The order is fixed: each build method positions its group from the one built before
		  // it.
		  m.initRenderer();
		  m.initFirst();
		  m.initSecond();
	   }

	   /// <inheritdoc/>
	   public override void Read()
	   {
		  sDh g = this;
		  // ag7L and Eg75 bracket the loading. Eg75 sits in finally, so it also runs when an
		  // assignment throws partway through.
		  g.ag7L();
		  try
		  {
			 // Setting the text raises TextChanged, so doExpressionChange reaches the controller
			 // during loading, inside the ag7L/Eg75 bracket.
			 this.cmbExpression.Text = this.mvc.ParamsRender.Expression;
			 // Round, Zones and ZonesEx are cast to double to fit the validators. Write turns them
			 // back with FloorS.
			 g.vvlRound.Value = (double) this.mvc.ParamsRender.Round;
			 g.vvlZones1.Value = (double) this.mvc.ParamsRender.Zones;
			 g.vvlMinVal1.Value = this.mvc.ParamsRender.MinVal;
			 g.vvlMaxVal1.Value = this.mvc.ParamsRender.MaxVal;
			 this.cmbStartColor1.Value = this.mvc.ParamsRender.StartColorAsText;
			 this.cmbEndColor1.Value = this.mvc.ParamsRender.EndColorAsText;
			 this.cmbDefaultColor1.Value = this.mvc.ParamsRender.ColorDefaultAsText;
			 this.cmbStartSize1.Value = this.mvc.ParamsRender.StartSizeAsText;
			 this.cmbEndSize1.Value = this.mvc.ParamsRender.EndSizeAsText;
			 this.cmbDefaultSize1.Value = this.mvc.ParamsRender.SizeDefaultAsText;
			 g.vvlZones2.Value = (double) this.mvc.ParamsRender.ZonesEx;
			 g.vvlMinVal2.Value = this.mvc.ParamsRender.MinValEx;
			 g.vvlMaxVal2.Value = this.mvc.ParamsRender.MaxValEx;
			 this.cmbStartColor2.Value = this.mvc.ParamsRender.StartColorExAsText;
			 this.cmbEndColor2.Value = this.mvc.ParamsRender.EndColorExAsText;
			 // The second group's default color and size are loaded from the same
			 // ColorDefaultAsText and SizeDefaultAsText as the first group, so both groups show
			 // one shared default.
			 this.cmbDefaultColor2.Value = this.mvc.ParamsRender.ColorDefaultAsText;
			 this.cmbStartSize2.Value = this.mvc.ParamsRender.StartSizeExAsText;
			 this.cmbEndSize2.Value = this.mvc.ParamsRender.EndSizeExAsText;
			 this.cmbDefaultSize2.Value = this.mvc.ParamsRender.SizeDefaultAsText;
			 // Called last so the enabled state is worked out again from the fully loaded values,
			 // not from the partial state the TextChanged events saw while loading.
			 this.mvc.DoExpressionChange();
		  }
		  finally
		  {
			 g.Eg75();
		  }
	   }

	   /// <inheritdoc/>
	   public override void Write()
	   {
		  // Copies the controls back into ParamsRender field by field. Unlike Read, it makes no
		  // bracketing calls and does not call the controller.
		  this.mvc.ParamsRender.Expression = this.cmbExpression.Text;
		  // FloorS turns the validator's double back into the integer field, mirroring the double
		  // cast in Read.
		  this.mvc.ParamsRender.Round = LorlaRel.RTL.__Global.FloorS(this.vvlRound.Value);
		  this.mvc.ParamsRender.Zones = LorlaRel.RTL.__Global.FloorS(this.vvlZones1.Value);
		  this.mvc.ParamsRender.MinVal = this.vvlMinVal1.Value;
		  this.mvc.ParamsRender.MaxVal = this.vvlMaxVal1.Value;
		  this.mvc.ParamsRender.StartColorAsText = this.cmbStartColor1.Value;
		  this.mvc.ParamsRender.EndColorAsText = this.cmbEndColor1.Value;
		  // The shared default color and size are taken from the first group's combos only. Write
		  // does not read cmbDefaultColor2 or cmbDefaultSize2.
		  this.mvc.ParamsRender.ColorDefaultAsText = this.cmbDefaultColor1.Value;
		  this.mvc.ParamsRender.StartSizeAsText = this.cmbStartSize1.Value;
		  this.mvc.ParamsRender.EndSizeAsText = this.cmbEndSize1.Value;
		  this.mvc.ParamsRender.SizeDefaultAsText = this.cmbDefaultSize1.Value;
		  // The Ex fields take their values from the second group, using the same FloorS
		  // conversion for the zone count.
		  this.mvc.ParamsRender.ZonesEx = LorlaRel.RTL.__Global.FloorS(this.vvlZones2.Value);
		  this.mvc.ParamsRender.MinValEx = this.vvlMinVal2.Value;
		  this.mvc.ParamsRender.MaxValEx = this.vvlMaxVal2.Value;
		  this.mvc.ParamsRender.StartColorExAsText = this.cmbStartColor2.Value;
		  this.mvc.ParamsRender.EndColorExAsText = this.cmbEndColor2.Value;
		  this.mvc.ParamsRender.StartSizeExAsText = this.cmbStartSize2.Value;
		  this.mvc.ParamsRender.EndSizeExAsText = this.cmbEndSize2.Value;
	   }

	   protected internal void doCallback(
		  object sender, LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventArgs args)
	   {
		  // Routes controller notifications to the method that refreshes the enabled state. Any
		  // code other than 1, 2 or 3 is ignored with no effect.
		  switch (args.Code)
		  {
			 case 1:
				this.onExpressionChange();
				break;
			 case 2:
				this.onZonesChange();
				break;
			 case 3:
				this.onZonesExChange();
				break;
		  }
	   }

	   /// <summary>
	   /// Event handlers only forward to the controller. Enabling happens later, when the
	   /// controller calls back through doCallback.
	   /// </summary>
	   protected internal void doExpressionChange(object sender, EventArgs e)
	   {
		  this.mvc.DoExpressionChange();
	   }

	   /// <summary>
	   /// Raised by edtZones1.TextChanged. It tells the controller that the first zone count
	   /// changed.
	   /// </summary>
	   protected internal void doZonesChange(object sender, EventArgs e)
	   {
		  this.mvc.DoZonesChange();
	   }

	   /// <summary>
	   /// Raised by edtZones2.TextChanged. It tells the controller that the second zone count
	   /// changed.
	   /// </summary>
	   protected internal void doZonesExChange(object sender, EventArgs e)
	   {
		  this.mvc.DoZonesExChange();
	   }

	   /// <summary>
	   /// Shared by all twelve color and size combos through SelectedIndexChanged.
	   /// </summary>
	   protected internal void doControlChange(object sender, EventArgs e)
	   {
		  this.mvc.DoControlChange();
	   }

	   /// <summary>
	   /// Only passes the form to the base class and makes one call to mbd.rbKt. Controls and the
	   /// controller are set up later, in init.
	   /// </summary>
	   public sDh(LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegendForm f)
		   : base(f)
	   {
		  mbd.rbKt();
	   }

	   /// <summary>
	   /// Enables both zone edits for a non-empty expression, or disables both whole groups for an
	   /// empty one.
	   /// </summary>
	   internal void onExpressionChange()
	   {
		  sDh b = this;
		  // An expression of only spaces counts as non-empty, because this is an exact comparison
		  // with the empty string.
		  if (this.cmbExpression.Text != "")
		  {
			 this.lblZones1.Enabled = true;
			 this.edtZones1.Enabled = true;
			 // The zone edits are enabled, but the rest of each group is not turned on directly.
			 // The controller is asked to recheck each zone count, so those controls turn on only
			 // if their count is non-zero.
			 this.mvc.DoZonesChange();
			 this.lblZones2.Enabled = true;
			 this.edtZones2.Enabled = true;
			 this.mvc.DoZonesExChange();
		  }
		  else
		  {
			 // With no expression, every zone, range, color and size control in both groups is
			 // disabled. The expression combo stays enabled so the user can enter one.
			 this.lblZones1.Enabled = false;
			 this.edtZones1.Enabled = false;
			 b.enableFirst(enabled: false);
			 this.lblZones2.Enabled = false;
			 this.edtZones2.Enabled = false;
			 b.enableSecond(enabled: false);
		  }
	   }

	   internal void onZonesChange()
	   {
		  sDh b = this;
		  int zones;
		  try
		  {
			 // Parses the text as a whole Int32. For example "5" gives 5 and enables the group,
			 // and "-3" also enables it.
			 zones = Convert.ToInt32(value: this.edtZones1.Text);
		  }
		  catch (Exception)
		  {
			 // Any parse failure counts as zero, which disables the group. For example "", "2.5"
			 // and "99999999999" (format or overflow errors) all end here.
			 zones = 0;
		  }
		  // Only zero disables the group. The zone edit itself stays as it was, so the user can
		  // still change the count.
		  b.enableFirst(enabled: !(zones == 0));
	   }

	   internal void onZonesExChange()
	   {
		  sDh b = this;
		  int zones;
		  try
		  {
			 // Parsed the same way as in onZonesChange, but from the second group's zone edit.
			 zones = Convert.ToInt32(value: this.edtZones2.Text);
		  }
		  catch (Exception)
		  {
			 zones = 0;
		  }
		  // Unparsable text or zero disables the rest of the second group. Any other integer
		  // enables it.
		  b.enableSecond(enabled: !(zones == 0));
	   }
	}
}
