/*
 * Builds and runs a legend-form panel that edits one renderer's parameters: an expression with a
 * rounding value, a default size and color, and two matching blocks of zone settings (zone count,
 * min/max values, start/end sizes, and either a start/end color pair or a color ramp). doCreate
 * must run first, because it creates every control that Place later lays out. Place positions the
 * group boxes top to bottom and then calls initData. initData copies renderer.ParamsRender into
 * the controls, wires the event handlers and hooks doCallback into the renderer. saveData writes
 * the controls back into ParamsRender. The renderer's callback codes route to the validators,
 * which enable or disable whole blocks of controls depending on the expression text and the zone
 * counts.
 */
namespace Internal
{
	using System;
	using LorlaRel.RENNORIX.PVL;
	using LorlaRel.RENNORIX;
	using LorlaRel.RTL;
	
	/// <summary>
	/// The second block mirrors the first field for field, with an Ex suffix on every name; a
	/// change to one block usually needs the same change in the other, in doCreate, Place,
	/// initData, saveData and the enable methods.
	/// </summary>
	internal class weF : DRAROVEL_PvlPanelLegendFormCT
	{
		/// <summary>
		/// Callback codes that doCallback matches against the Code of the renderer's callback
		/// arguments; any other code is ignored.
		/// </summary>
		private const int CallbackValidate = 1;
		private const int CallbackValidateZones = 2;
		private const int CallbackValidateZonesEx = 3;

		/// <summary>
		/// Set from oMVC.Renderer in initData, so saveData, fget_HasPreview and the change handlers
		/// rely on initData having run first.
		/// </summary>
		private LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC_Renderer renderer;
		/// <summary>
		/// initData assigns this name as the Group of rbtnColor and rbtnRamp, and the other name to
		/// the Ex pair, so the two radio pairs are in different groups.
		/// </summary>
		private string rampGroupFirst;
		private string rampGroupSecond;
		/// <summary>
		/// Renderer group: the expression search box and the rounding edit, each with its label
		/// above it.
		/// </summary>
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGroupBox gbxRenderer;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblExpression;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblRound;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSearchBox sbxExpression;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtRound;
		private LorlaRel.RENNORIX.PVL.IGIS_ValueValidator vvlRound;
		/// <summary>
		/// Default group: the default size and default color combos with their labels.
		/// </summary>
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGroupBox gbxDefault;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblDefaultSize;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSizeComboBox cmbDefaultSize;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblDefaultColor;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox cmbDefaultColor;
		/// <summary>
		/// First zone block. Which color controls are active depends on whether rbtnColor or
		/// rbtnRamp is checked.
		/// </summary>
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGroupBox gbxFirst;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblZones;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblMinVal;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblMaxVal;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtZones;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtMinVal;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtMaxVal;
		private LorlaRel.RENNORIX.PVL.IGIS_ValueValidator vvlZones;
		private LorlaRel.RENNORIX.PVL.IGIS_ValueValidator vvlMinVal;
		private LorlaRel.RENNORIX.PVL.IGIS_ValueValidator vvlMaxVal;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton rbtnColor;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblStartColor;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblEndColor;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox cmbStartColor;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox cmbEndColor;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton rbtnRamp;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorRampComboBox cmbRamp;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox chkReverse;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox chkDiscrete;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblStartSize;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblEndSize;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSizeComboBox cmbStartSize;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSizeComboBox cmbEndSize;
		/// <summary>
		/// Second zone block, laid out and loaded in the same way as the first block but stored in
		/// the Ex parameters.
		/// </summary>
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGroupBox gbxSecond;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblZonesEx;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblMinValEx;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblMaxValEx;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtZonesEx;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtMinValEx;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtMaxValEx;
		private LorlaRel.RENNORIX.PVL.IGIS_ValueValidator vvlZonesEx;
		private LorlaRel.RENNORIX.PVL.IGIS_ValueValidator vvlMinValEx;
		private LorlaRel.RENNORIX.PVL.IGIS_ValueValidator vvlMaxValEx;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton rbtnColorEx;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblStartColorEx;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblEndColorEx;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox cmbStartColorEx;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox cmbEndColorEx;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton rbtnRampEx;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorRampComboBox cmbRampEx;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox chkReverseEx;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox chkDiscreteEx;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblStartSizeEx;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblEndSizeEx;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSizeComboBox cmbStartSizeEx;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSizeComboBox cmbEndSizeEx;

		/// <summary>
		/// Passes the context, MVC and form straight to the base. No child controls exist yet;
		/// doCreate creates them.
		/// </summary>
		public weF(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext a, LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC b, LorlaRel.RENNORIX.PVL.DRAROVEL_ControlLegendForm c) : base(a, b, c)
		{
		}

		public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl.MetaClass GetMetaClass()
		{
			// Returns the one shared MetaClass instance instead of creating a new one on each
			// call.
			return weF.MetaClass.Instance;
		}

		public class MetaClass : DRAROVEL_PvlPanelLegendFormCT.MetaClass
		{
			public static readonly MetaClass Instance;
			
			protected internal MetaClass()
			{
			}
			
			static MetaClass()
			{
				Instance = new MetaClass();
			}
			
			public override Type ActualType()
			{
				return typeof(weF);
			}
			
			/// <summary>
			/// Factory entry point that forwards the context, MVC and form unchanged to the weF
			/// constructor.
			/// </summary>
			public object @new(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC _mvc, LorlaRel.RENNORIX.PVL.DRAROVEL_ControlLegendForm _form)
			{
				return new weF(_context, _mvc, _form);
			}
		}

		/// <summary>
		/// Runs the base creation first and then creates the controls. Each group box is created
		/// from the panel's Context, and each control is created from its own box's Context. A box
		/// must therefore exist before its children, so the order of these lines matters.
		/// </summary>
		protected internal override void doCreate(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext a)
		{
			weF l = this;
			base.doCreate(a);
			// Group names for the two radio pairs. initData reads them.
			rampGroupFirst = "Ramp1";
			rampGroupSecond = "Ramp2";
			gbxRenderer = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGroupBox(l.Context);
			lblExpression = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(gbxRenderer.Context);
			lblRound = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(gbxRenderer.Context);
			sbxExpression = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSearchBox(gbxRenderer.Context);
			edtRound = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit(gbxRenderer.Context);
			// vvlRound is paired with edtRound here; initData sets its range and value, and
			// saveData reads it back.
			vvlRound = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEditHelper.zz(edtRound);
			gbxDefault = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGroupBox(l.Context);
			lblDefaultSize = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(gbxDefault.Context);
			cmbDefaultSize = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSizeComboBox(gbxDefault.Context);
			lblDefaultColor = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(gbxDefault.Context);
			cmbDefaultColor = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox(gbxDefault.Context);
			gbxFirst = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGroupBox(l.Context);
			lblZones = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(gbxFirst.Context);
			lblMinVal = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(gbxFirst.Context);
			lblMaxVal = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(gbxFirst.Context);
			edtZones = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit(gbxFirst.Context);
			edtMinVal = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit(gbxFirst.Context);
			edtMaxVal = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit(gbxFirst.Context);
			// One validator for each numeric edit in the first block; initData sets their ranges
			// and values through these fields.
			vvlZones = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEditHelper.zz(edtZones);
			vvlMinVal = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEditHelper.zz(edtMinVal);
			vvlMaxVal = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEditHelper.zz(edtMaxVal);
			rbtnColor = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton(gbxFirst.Context);
			lblStartColor = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(gbxFirst.Context);
			lblEndColor = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(gbxFirst.Context);
			cmbStartColor = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox(gbxFirst.Context);
			cmbEndColor = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox(gbxFirst.Context);
			rbtnRamp = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton(gbxFirst.Context);
			cmbRamp = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorRampComboBox(gbxFirst.Context);
			chkReverse = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox(gbxFirst.Context);
			chkDiscrete = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox(gbxFirst.Context);
			lblStartSize = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(gbxFirst.Context);
			lblEndSize = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(gbxFirst.Context);
			cmbStartSize = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSizeComboBox(gbxFirst.Context);
			cmbEndSize = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSizeComboBox(gbxFirst.Context);
			gbxSecond = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGroupBox(l.Context);
			lblZonesEx = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(gbxSecond.Context);
			lblMinValEx = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(gbxSecond.Context);
			lblMaxValEx = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(gbxSecond.Context);
			edtZonesEx = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit(gbxSecond.Context);
			edtMinValEx = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit(gbxSecond.Context);
			edtMaxValEx = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit(gbxSecond.Context);
			// The validators for the second block's edits, set up the same way as the first
			// block's.
			vvlZonesEx = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEditHelper.zz(edtZonesEx);
			vvlMinValEx = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEditHelper.zz(edtMinValEx);
			vvlMaxValEx = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEditHelper.zz(edtMaxValEx);
			rbtnColorEx = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton(gbxSecond.Context);
			lblStartColorEx = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(gbxSecond.Context);
			lblEndColorEx = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(gbxSecond.Context);
			cmbStartColorEx = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox(gbxSecond.Context);
			cmbEndColorEx = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox(gbxSecond.Context);
			rbtnRampEx = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton(gbxSecond.Context);
			cmbRampEx = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorRampComboBox(gbxSecond.Context);
			chkReverseEx = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox(gbxSecond.Context);
			chkDiscreteEx = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox(gbxSecond.Context);
			lblStartSizeEx = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(gbxSecond.Context);
			lblEndSizeEx = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(gbxSecond.Context);
			cmbStartSizeEx = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSizeComboBox(gbxSecond.Context);
			cmbEndSizeEx = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSizeComboBox(gbxSecond.Context);
		}

		/// <summary>
		/// Lays out the panel with a as the width. Each group box is placed below the previous one
		/// with a temporary height of 200. Its children are then placed against it, and the box
		/// height is reset to the bottom of its last child. g is switched to each box's Context so
		/// that margins and spacing come from that box.
		/// </summary>
		public override void Place(int a, int b, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl c, int d, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl e, int f)
		{
			weF h = this;
			base.Place(a, b, c, d, e, f);
			// The renderer box spans the panel width minus one horizontal margin and sits one
			// vertical margin from the top.
			gbxRenderer.Place(a - h.Context.HMargin, 200, null, 0, null, h.Context.VMargin);
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext g = gbxRenderer.Context;
			// The expression label takes two and a half thirds of the box width, less twice the
			// box's VMargin, rounded. For example, a box 300 wide with VMargin 4 gives 300 / 3 *
			// 2.5 - 8 = 242.
			lblExpression.Place((int)(LorlaRel.RTL.__Global.RoundS(gbxRenderer.Width / 3d * 2.5 - 2 * g.VMargin)), 0, null, g.HMargin, null, g.VMargin);
			// The rounding label gets the width that is left after the expression label, two
			// horizontal margins and one HSpace. With the numbers above and HMargin and HSpace
			// both 4, that is 300 - 242 - 8 - 4 = 46.
			lblRound.Place(+gbxRenderer.Width - lblExpression.Width - 2 * g.HMargin - g.HSpace, 0, lblExpression, g.HSpace, null, g.VMargin);
			// Each input is sized to its label's width and placed below it, so the search box and
			// the rounding edit line up under their captions.
			sbxExpression.Place(lblExpression.Width, 0, null, g.HMargin, lblExpression, g.VSpace);
			edtRound.Place(lblRound.Width, 0, sbxExpression, g.HSpace, lblRound, g.VSpace);
			// Replaces the temporary height of 200 with the bottom of the search box plus a
			// margin.
			gbxRenderer.Height = (sbxExpression.Top + sbxExpression.Height + g.VMargin);
			gbxDefault.Place(gbxRenderer.Width, 200, null, 0, gbxRenderer, h.Context.VSpace);
			g = gbxDefault.Context;
			// Two columns whose widths come from iWidthHalf1 and iWidthHalf2: labels go in the top
			// row, and the combos go under them.
			lblDefaultSize.Place(h.iWidthHalf1, 0, null, g.HMargin, null, g.VMargin);
			cmbDefaultSize.Place(h.iWidthHalf2, 0, null, g.HMargin, lblDefaultSize, g.VSpace);
			lblDefaultColor.Place(h.iWidthHalf1, 0, lblDefaultSize, g.HSpace, null, g.VMargin);
			cmbDefaultColor.Place(h.iWidthHalf2, 0, cmbDefaultSize, g.HSpace, lblDefaultColor, g.VSpace);
			// The group height on the next line reads this combo's height, so this call must stay
			// before it.
			h.customComboBoxHeight(cmbDefaultColor);
			gbxDefault.Height = (cmbDefaultColor.Top + cmbDefaultColor.Height + g.VMargin);
			// Rows of the first block from top to bottom: zones, min/max values, start/end sizes,
			// the color radio with its start/end colors, the ramp radio with its ramp combo, and
			// the reverse/discrete checkboxes.
			gbxFirst.Place(gbxRenderer.Width, 200, null, 0, gbxDefault, h.Context.VSpace);
			g = gbxFirst.Context;
			lblZones.Place(h.iWidthHalf1, 0, null, g.HMargin, null, g.VMargin);
			edtZones.Place(h.iWidthHalf1, 0, null, g.HMargin, lblZones, g.VSpace);
			lblMinVal.Place(h.iWidthHalf1, 0, null, g.HMargin, edtZones, g.VSpace);
			lblMaxVal.Place(h.iWidthHalf2, 0, lblMinVal, g.HSpace, edtZones, g.VSpace);
			edtMinVal.Place(h.iWidthHalf1, 0, null, g.HMargin, lblMinVal, g.VSpace);
			edtMaxVal.Place(h.iWidthHalf2, 0, edtMinVal, g.HSpace, lblMaxVal, g.VSpace);
			lblStartSize.Place(h.iWidthHalf1, 0, null, g.HMargin, edtMinVal, g.VSpace);
			lblEndSize.Place(h.iWidthHalf2, 0, lblStartSize, g.HSpace, edtMaxVal, g.VSpace);
			cmbStartSize.Place(h.iWidthHalf1, 0, null, g.HMargin, lblStartSize, g.VSpace);
			cmbEndSize.Place(h.iWidthHalf2, 0, cmbStartSize, g.HSpace, lblEndSize, g.VSpace);
			// The color radio reaches the right edge of lblMaxVal less four margins, and sits two
			// VSpace gaps below the size combos to set it apart from the rows above.
			rbtnColor.Place(+lblMaxVal.Left + lblMaxVal.Width - 4 * g.HMargin, 0, null, g.HMargin, cmbStartSize, 2 * g.VSpace);
			// The color and ramp controls are indented by four horizontal margins, so they appear
			// nested under their radio buttons.
			lblStartColor.Place(h.iDivHalf1, 0, null, 4 * g.HMargin, rbtnColor, g.VSpace);
			lblEndColor.Place(h.iDivHalf2, 0, lblStartColor, g.HSpace, rbtnColor, g.VSpace);
			cmbStartColor.Place(h.iDivHalf1, 0, null, 4 * g.HMargin, lblStartColor, g.VSpace);
			h.customComboBoxHeight(cmbStartColor);
			cmbEndColor.Place(h.iDivHalf2, 0, cmbStartColor, g.HSpace, lblEndColor, g.VSpace);
			h.customComboBoxHeight(cmbEndColor);
			// The ramp radio takes the same width as the color radio, and the ramp combo then
			// takes the ramp radio's width.
			rbtnRamp.Place(rbtnColor.Width, 0, null, g.HMargin, cmbStartColor, g.VSpace);
			cmbRamp.Place(rbtnRamp.Width, 0, null, 4 * g.HMargin, rbtnRamp, g.VSpace);
			h.rampComboBoxHeight(cmbRamp);
			chkReverse.Place(h.iWidthThird1, 0, null, 4 * g.HMargin, cmbRamp, g.VSpace);
			chkDiscrete.Place(h.iWidthThird2, 0, chkReverse, g.HSpace, cmbRamp, g.VSpace);
			// The block ends one margin below the reverse checkbox, which is its lowest row.
			gbxFirst.Height = (chkReverse.Top + chkReverse.Height + g.VMargin);
			// The second block is placed below the first and follows the same row pattern with the
			// Ex controls.
			gbxSecond.Place(gbxRenderer.Width, 200, null, 0, gbxFirst, h.Context.VSpace);
			g = gbxSecond.Context;
			lblZonesEx.Place(h.iWidthHalf1, 0, null, g.HMargin, null, g.VMargin);
			edtZonesEx.Place(h.iWidthHalf1, 0, null, g.HMargin, lblZonesEx, g.VSpace);
			lblMinValEx.Place(h.iWidthHalf1, 0, null, g.HMargin, edtZonesEx, g.VSpace);
			lblMaxValEx.Place(h.iWidthHalf2, 0, lblMinValEx, g.HSpace, edtZonesEx, g.VSpace);
			edtMinValEx.Place(h.iWidthHalf1, 0, null, g.HMargin, lblMinValEx, g.VSpace);
			edtMaxValEx.Place(h.iWidthHalf2, 0, edtMinValEx, g.HSpace, lblMaxValEx, g.VSpace);
			lblStartSizeEx.Place(h.iWidthHalf1, 0, null, g.HMargin, edtMinValEx, g.VSpace);
			lblEndSizeEx.Place(h.iWidthHalf2, 0, lblStartSizeEx, g.HSpace, edtMaxValEx, g.VSpace);
			cmbStartSizeEx.Place(h.iWidthHalf1, 0, null, g.HMargin, lblStartSizeEx, g.VSpace);
			cmbEndSizeEx.Place(h.iWidthHalf2, 0, cmbStartSizeEx, g.HSpace, lblEndSizeEx, g.VSpace);
			rbtnColorEx.Place(+lblMaxVal.Left + lblMaxVal.Width - g.HMargin, 0, null, g.HMargin, cmbStartSizeEx, 2 * g.VSpace);
			lblStartColorEx.Place(h.iDivHalf1, 0, null, 4 * g.HMargin, rbtnColorEx, g.VSpace);
			lblEndColorEx.Place(h.iDivHalf2, 0, lblStartColorEx, g.HSpace, rbtnColorEx, g.VSpace);
			cmbStartColorEx.Place(h.iDivHalf1, 0, null, 4 * g.HMargin, lblStartColorEx, g.VSpace);
			h.customComboBoxHeight(cmbStartColorEx);
			cmbEndColorEx.Place(h.iDivHalf2, 0, cmbStartColorEx, g.HSpace, lblEndColorEx, g.VSpace);
			h.customComboBoxHeight(cmbEndColorEx);
			rbtnRampEx.Place(rbtnColor.Width, 0, null, g.HMargin, cmbStartColor, g.VSpace);
			cmbRampEx.Place(rbtnRamp.Width, 0, null, 4 * g.HMargin, rbtnRamp, g.VSpace);
			h.rampComboBoxHeight(cmbRampEx);
			chkReverseEx.Place(h.iWidthThird1, 0, null, 4 * g.HMargin, cmbRampEx, g.VSpace);
			chkDiscreteEx.Place(h.iWidthThird2, 0, chkReverseEx, g.HSpace, cmbRampEx, g.VSpace);
			gbxSecond.Height = (chkReverseEx.Top + chkReverseEx.Height + g.VMargin);
			// The panel height ends at the bottom of the last group box, so the caller sees the
			// full stacked height.
			h.Height = (gbxSecond.Top + gbxSecond.Height);
			// Every layout pass reloads the controls from renderer.ParamsRender and rewires the
			// handlers, so any value that saveData has not stored is replaced here.
			initData();
		}

		/// <summary>
		/// Copies the control values into renderer.ParamsRender after the base save. When the MVC
		/// has no sections, nothing is written.
		/// </summary>
		protected internal override void saveData()
		{
			weF h = this;
			base.saveData();
			if (oMVC.SectionCount == 0)
			{
				return;
			}

			h.renderer.ParamsRender.Expression = sbxExpression.Text;
			// Round and Zones are stored as integers: each validator value goes through FloorS and
			// is then cast to int.
			h.renderer.ParamsRender.Round = (int)(LorlaRel.RTL.__Global.FloorS(vvlRound.Value));
			// Colors and sizes are stored as the combo's text value, through the AsText
			// properties.
			h.renderer.ParamsRender.ColorDefaultAsText = cmbDefaultColor.Value;
			h.renderer.ParamsRender.SizeDefaultAsText = cmbDefaultSize.Value;
			h.renderer.ParamsRender.Zones = (int)(LorlaRel.RTL.__Global.FloorS(vvlZones.Value));
			h.renderer.ParamsRender.MinVal = vvlMinVal.Value;
			h.renderer.ParamsRender.MaxVal = vvlMaxVal.Value;
			h.renderer.ParamsRender.StartColorAsText = cmbStartColor.Value;
			h.renderer.ParamsRender.EndColorAsText = cmbEndColor.Value;
			h.renderer.ParamsRender.StartSizeAsText = cmbStartSize.Value;
			h.renderer.ParamsRender.EndSizeAsText = cmbEndSize.Value;
			// A ramp is stored only while the ramp radio is checked; otherwise it is cleared to
			// null. initData treats a null ramp as color mode, so the radio choice survives a save
			// and reload.
			if (rbtnRamp.Checked)
			{
				h.renderer.ParamsRender.ColorRamp = cmbRamp.Value;
			}
			else
			{
				h.renderer.ParamsRender.ColorRamp = null;
			}

			// Same write-back for the second block into the Ex parameters, with the same
			// floor-and-cast for ZonesEx.
			h.renderer.ParamsRender.ZonesEx = (int)(LorlaRel.RTL.__Global.FloorS(vvlZonesEx.Value));
			h.renderer.ParamsRender.MinValEx = vvlMinValEx.Value;
			h.renderer.ParamsRender.MaxValEx = vvlMaxValEx.Value;
			h.renderer.ParamsRender.StartColorExAsText = cmbStartColorEx.Value;
			h.renderer.ParamsRender.EndColorExAsText = cmbEndColorEx.Value;
			h.renderer.ParamsRender.StartSizeExAsText = cmbStartSizeEx.Value;
			h.renderer.ParamsRender.EndSizeExAsText = cmbEndSizeEx.Value;
			// Same ramp rule for the second block: null unless rbtnRampEx is checked.
			if (rbtnRampEx.Checked)
			{
				h.renderer.ParamsRender.ColorRampEx = cmbRampEx.Value;
			}
			else
			{
				h.renderer.ParamsRender.ColorRampEx = null;
			}
		}

		/// <summary>
		/// Loads every control from the renderer parameters between lockUpdates and unlockUpdates.
		/// The unlock is in a finally block, so it runs even if loading throws.
		/// </summary>
		protected internal override void initData()
		{
			weF h = this;
			base.initData();
			h.lockUpdates();
			try
			{
				// The section and renderer are fetched first because every later step reads
				// renderer.ParamsRender.
				h.oSection = h.oMVC.Section;
				h.renderer = h.oMVC.Renderer;
				// Hooks this panel into the renderer, so the renderer can ask for validation
				// through the codes that doCallback handles.
				h.renderer.Callback = new LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEvent(h.doCallback);
				sbxExpression.DropDownParent = h.oForm;
				rbtnRamp.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_RAMP);
				rbtnRamp.Group = rampGroupFirst;
				rbtnColor.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_COLOR);
				rbtnColor.Group = rampGroupFirst;
				// t holds the saved ramp. The combo is filled before its value is set, and the
				// reverse and discrete checkboxes copy the ramp's DefaultReverse and whether its
				// DefaultColorMapMode is Discrete.
				LorlaRel.RENNORIX.DRAROVEL_GradientMap t = h.renderer.ParamsRender.ColorRamp;
				cmbRamp.Fill();
				if (t != null)
				{
					cmbRamp.Value = t;
					chkReverse.Checked = t.DefaultReverse;
					chkDiscrete.Checked = t.DefaultColorMapMode == LorlaRel.RENNORIX.DRAROVEL_ColorMapMode.Discrete;
				}

				// The radio choice comes only from whether a ramp was saved: a non-null ramp
				// selects the ramp radio, and null selects color.
				rbtnRamp.Checked = t != null;
				rbtnColor.Checked = !rbtnRamp.Checked;
				rbtnRampEx.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_RAMP);
				rbtnRampEx.Group = rampGroupSecond;
				rbtnColorEx.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_COLOR);
				rbtnColorEx.Group = rampGroupSecond;
				// t is reused for the second block's ramp, which is loaded with the same rules as
				// the first.
				t = h.renderer.ParamsRender.ColorRampEx;
				cmbRampEx.Fill();
				if (t != null)
				{
					cmbRampEx.Value = t;
					chkReverseEx.Checked = t.DefaultReverse;
					chkDiscreteEx.Checked = t.DefaultColorMapMode == LorlaRel.RENNORIX.DRAROVEL_ColorMapMode.Discrete;
				}

				rbtnRampEx.Checked = t != null;
				rbtnColorEx.Checked = !rbtnRampEx.Checked;
				// All four radios share doRadioClick. These handlers are attached only after the
				// initial Checked values have been set.
				rbtnColor.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(h.doRadioClick);
				rbtnRamp.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(h.doRadioClick);
				rbtnColorEx.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(h.doRadioClick);
				rbtnRampEx.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(h.doRadioClick);
				gbxRenderer.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_RENDERER);
				lblExpression.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_EXPRESSION);
				lblRound.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ROUND);
				// Rounding is limited to -10 through 10 before the saved value is loaded.
				vvlRound.MinValue = -10;
				vvlRound.MaxValue = 10;
				vvlRound.Value = h.renderer.ParamsRender.Round;
				// The search box is filled and given its change handler, its selection is cleared
				// with ItemIndex -1, and then the saved expression text is set.
				h.oForm.fillSearchBox(sbxExpression);
				sbxExpression.OnChange = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(h.doExpressionChange);
				sbxExpression.ItemIndex = -1;
				sbxExpression.Text = h.renderer.ParamsRender.Expression;
				gbxDefault.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_DEFAULT);
				lblDefaultSize.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULTSIZE);
				// The field names are assigned before Fill, and the saved text is applied after
				// Fill. Size combos use the four-flag Fill; color combos use the two-flag Fill.
				cmbDefaultSize.Fields.Assign(h.oMVC.FieldNames);
				cmbDefaultSize.Fill(true, false, true, false);
				cmbDefaultSize.Value = h.renderer.ParamsRender.SizeDefaultAsText;
				lblDefaultColor.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULTCOLOR);
				cmbDefaultColor.Fields.Assign(h.oMVC.FieldNames);
				cmbDefaultColor.Fill(true, false);
				cmbDefaultColor.Value = h.renderer.ParamsRender.ColorDefaultAsText;
				gbxFirst.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_FIRST);
				lblZones.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ZONES);
				lblMinVal.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MINVAL);
				lblMaxVal.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAXVAL);
				chkReverse.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RAMP_REVERSE);
				chkDiscrete.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RAMP_DISCRETE);
				// Checkbox clicks update the ramp combo directly (Reverse or Mode); they do not
				// write to the parameters until saveData.
				chkReverse.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(h.doReverseClick);
				chkDiscrete.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(h.doDiscreteClick);
				edtZones.OnChange = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(h.doZonesChange);
				// The zone count is limited to -100 through 100. The min and max values are
				// limited to plus or minus 1e307, with Precision 99.
				vvlZones.MinValue = -100;
				vvlZones.MaxValue = 100;
				vvlMinVal.MinValue = -1e307;
				vvlMinVal.MaxValue = 1e307;
				vvlMinVal.Precision = 99;
				vvlMaxVal.MinValue = -1e307;
				vvlMaxVal.MaxValue = 1e307;
				vvlMaxVal.Precision = 99;
				lblStartColor.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STARTCOLOR);
				lblEndColor.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ENDCOLOR);
				lblStartSize.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STARTSIZE);
				lblEndSize.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ENDSIZE);
				// The saved zone values are loaded only after the ranges above have been set.
				vvlZones.Value = h.renderer.ParamsRender.Zones;
				vvlMinVal.Value = h.renderer.ParamsRender.MinVal;
				vvlMaxVal.Value = h.renderer.ParamsRender.MaxVal;
				cmbStartColor.Fields.Assign(h.oMVC.FieldNames);
				cmbStartColor.Fill(true, false);
				cmbStartColor.Value = h.renderer.ParamsRender.StartColorAsText;
				cmbEndColor.Fields.Assign(h.oMVC.FieldNames);
				cmbEndColor.Fill(true, false);
				cmbEndColor.Value = h.renderer.ParamsRender.EndColorAsText;
				cmbStartSize.Fields.Assign(h.oMVC.FieldNames);
				cmbStartSize.Fill(true, false, true, false);
				cmbStartSize.Value = h.renderer.ParamsRender.StartSizeAsText;
				cmbEndSize.Fields.Assign(h.oMVC.FieldNames);
				cmbEndSize.Fill(true, false, true, false);
				cmbEndSize.Value = h.renderer.ParamsRender.EndSizeAsText;
				gbxSecond.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_SECOND);
				lblZonesEx.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ZONES);
				lblMinValEx.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MINVAL);
				lblMaxValEx.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAXVAL);
				chkReverseEx.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RAMP_REVERSE);
				chkDiscreteEx.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RAMP_DISCRETE);
				// The second block's handlers, ranges and loaded values follow the first block
				// with the Ex fields.
				chkReverseEx.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(h.doReverseExClick);
				chkDiscreteEx.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(h.doDiscreteExClick);
				edtZonesEx.OnChange = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(h.doZonesExChange);
				vvlZonesEx.MinValue = -100;
				vvlZonesEx.MaxValue = 100;
				vvlMinValEx.MinValue = -1e307;
				vvlMinValEx.MaxValue = 1e307;
				vvlMinValEx.Precision = 99;
				vvlMaxValEx.MinValue = -1e307;
				vvlMaxValEx.MaxValue = 1e307;
				vvlMaxValEx.Precision = 99;
				lblStartColorEx.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STARTCOLOR);
				lblEndColorEx.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ENDCOLOR);
				lblStartSizeEx.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STARTSIZE);
				lblEndSizeEx.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ENDSIZE);
				vvlZonesEx.Value = h.renderer.ParamsRender.ZonesEx;
				vvlMinValEx.Value = h.renderer.ParamsRender.MinValEx;
				vvlMaxValEx.Value = h.renderer.ParamsRender.MaxValEx;
				cmbStartColorEx.Fields.Assign(h.oMVC.FieldNames);
				cmbStartColorEx.Fill(true, false);
				cmbStartColorEx.Value = h.renderer.ParamsRender.StartColorExAsText;
				cmbEndColorEx.Fields.Assign(h.oMVC.FieldNames);
				cmbEndColorEx.Fill(true, false);
				cmbEndColorEx.Value = h.renderer.ParamsRender.EndColorExAsText;
				cmbStartSizeEx.Fields.Assign(h.oMVC.FieldNames);
				cmbStartSizeEx.Fill(true, false, true, false);
				cmbStartSizeEx.Value = h.renderer.ParamsRender.StartSizeExAsText;
				cmbEndSizeEx.Fields.Assign(h.oMVC.FieldNames);
				cmbEndSizeEx.Fill(true, false, true, false);
				cmbEndSizeEx.Value = h.renderer.ParamsRender.EndSizeExAsText;
				// Calls the same zone handlers that an edit would trigger, passing the panel as
				// sender, so the renderer's zone change logic runs for the values just loaded.
				h.doZonesChange(h);
				h.doZonesExChange(h);
			}
			finally
			{
				h.unlockUpdates();
			}
		}

		protected internal override bool fget_HasPreview()
		{
			// Reads the preview flag from the renderer, which is assigned in initData.
			bool a = renderer.HasPreview;
			return a;
		}

		internal void doCallback(object a, LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventArgs b)
		{
			// Code 1 revalidates the whole panel, code 2 the first block and code 3 the second
			// block.
			switch (b.Code)
			{
				case CallbackValidate:
					doValidate();
					break;
				case CallbackValidateZones:
					doValidateZones();
					break;
				case CallbackValidateZonesEx:
					doValidateZonesEx();
					break;
			}
		}

		/// <summary>
		/// Switches the default size and color labels and combos on or off together.
		/// </summary>
		internal void enableDefault(bool a)
		{
			weF b = this;
			b.lblDefaultColor.Enabled = a;
			b.cmbDefaultColor.Enabled = a;
			b.lblDefaultSize.Enabled = a;
			b.cmbDefaultSize.Enabled = a;
		}

		/// <summary>
		/// a gates every control in the first block. The start/end color controls also require
		/// rbtnColor to be checked, and the ramp combo and its checkboxes require rbtnRamp. For
		/// example, with a true and the ramp radio checked, the ramp controls are enabled and the
		/// color pair is disabled. The zones edit is not touched here.
		/// </summary>
		internal void enableFirst(bool a)
		{
			weF b = this;
			b.lblMinVal.Enabled = a;
			b.lblMaxVal.Enabled = a;
			b.edtMinVal.Enabled = a;
			b.edtMaxVal.Enabled = a;
			b.rbtnColor.Enabled = a;
			b.lblStartColor.Enabled = a&&b.rbtnColor.Checked;
			b.lblEndColor.Enabled = a&&b.rbtnColor.Checked;
			b.cmbStartColor.Enabled = a&&b.rbtnColor.Checked;
			b.cmbEndColor.Enabled = a&&b.rbtnColor.Checked;
			b.rbtnRamp.Enabled = a;
			b.cmbRamp.Enabled = a&&b.rbtnRamp.Checked;
			b.chkReverse.Enabled = a&&b.rbtnRamp.Checked;
			b.chkDiscrete.Enabled = a&&b.rbtnRamp.Checked;
			b.lblStartSize.Enabled = a;
			b.lblEndSize.Enabled = a;
			b.cmbStartSize.Enabled = a;
			b.cmbEndSize.Enabled = a;
		}

		/// <summary>
		/// Same rule as enableFirst, applied to the second block's Ex controls.
		/// </summary>
		internal void enableSecond(bool a)
		{
			weF b = this;
			b.lblMinValEx.Enabled = a;
			b.lblMaxValEx.Enabled = a;
			b.edtMinValEx.Enabled = a;
			b.edtMaxValEx.Enabled = a;
			b.rbtnColorEx.Enabled = a;
			b.lblStartColorEx.Enabled = a&&b.rbtnColorEx.Checked;
			b.lblEndColorEx.Enabled = a&&b.rbtnColorEx.Checked;
			b.cmbStartColorEx.Enabled = a&&b.rbtnColorEx.Checked;
			b.cmbEndColorEx.Enabled = a&&b.rbtnColorEx.Checked;
			b.rbtnRampEx.Enabled = a;
			b.cmbRampEx.Enabled = a&&b.rbtnRampEx.Checked;
			b.chkReverseEx.Enabled = a&&b.rbtnRampEx.Checked;
			b.chkDiscreteEx.Enabled = a&&b.rbtnRampEx.Checked;
			b.lblStartSizeEx.Enabled = a;
			b.lblEndSizeEx.Enabled = a;
			b.cmbStartSizeEx.Enabled = a;
			b.cmbEndSizeEx.Enabled = a;
		}

		internal void doReverseClick(object a)
		{
			// Flips the combo's Reverse on each click instead of copying chkReverse.Checked.
			cmbRamp.Reverse = !cmbRamp.Reverse;
		}

		internal void doDiscreteClick(object a)
		{
			// The combo's mode follows the checkbox: Discrete when checked, Continuous when
			// unchecked.
			if (chkDiscrete.Checked)
			{
				cmbRamp.Mode = LorlaRel.RENNORIX.DRAROVEL_ColorMapMode.Discrete;
			}
			else
			{
				cmbRamp.Mode = LorlaRel.RENNORIX.DRAROVEL_ColorMapMode.Continuous;
			}
		}

		internal void doReverseExClick(object a)
		{
			// Toggles Reverse on the second block's ramp combo on each click.
			cmbRampEx.Reverse = !cmbRampEx.Reverse;
		}

		internal void doDiscreteExClick(object a)
		{
			// Sets the second ramp combo to Discrete or Continuous from chkDiscreteEx.
			if (chkDiscreteEx.Checked)
			{
				cmbRampEx.Mode = LorlaRel.RENNORIX.DRAROVEL_ColorMapMode.Discrete;
			}
			else
			{
				cmbRampEx.Mode = LorlaRel.RENNORIX.DRAROVEL_ColorMapMode.Continuous;
			}
		}

		internal void doZonesChange(object a)
		{
			weF b = this;
			// The sender is ignored; the work is forwarded to the renderer.
			b.renderer.DoZonesChange();
		}

		internal void doZonesExChange(object a)
		{
			weF b = this;
			b.renderer.DoZonesExChange();
		}

		internal void doExpressionChange(object a)
		{
			weF b = this;
			// An expression edit is forwarded to the renderer, which can call back with a
			// validation code.
			b.renderer.DoExpressionChange();
		}

		/// <summary>
		/// Recomputes the radio-dependent enable states. In the first block, the color controls and
		/// the default color controls need the color radio checked, a nonzero zone count and a
		/// non-empty expression. The ramp controls need the ramp radio checked and gbxFirst
		/// enabled. The second block's color controls check only the radio and a nonzero ZonesEx.
		/// </summary>
		internal void doRadioClick(object a)
		{
			weF b = this;
			b.cmbStartColor.Enabled = b.rbtnColor.Checked&&!(b.vvlZones.Value == 0)&&!LorlaRel.RTL.__Global.IsStringEmpty(b.sbxExpression.Text);
			b.cmbEndColor.Enabled = b.rbtnColor.Checked&&!(b.vvlZones.Value == 0)&&!LorlaRel.RTL.__Global.IsStringEmpty(b.sbxExpression.Text);
			b.cmbDefaultColor.Enabled = b.rbtnColor.Checked&&!(b.vvlZones.Value == 0)&&!LorlaRel.RTL.__Global.IsStringEmpty(b.sbxExpression.Text);
			b.lblStartColor.Enabled = b.rbtnColor.Checked&&!(b.vvlZones.Value == 0)&&!LorlaRel.RTL.__Global.IsStringEmpty(b.sbxExpression.Text);
			b.lblEndColor.Enabled = b.rbtnColor.Checked&&!(b.vvlZones.Value == 0)&&!LorlaRel.RTL.__Global.IsStringEmpty(b.sbxExpression.Text);
			b.lblDefaultColor.Enabled = b.rbtnColor.Checked&&!(b.vvlZones.Value == 0)&&!LorlaRel.RTL.__Global.IsStringEmpty(b.sbxExpression.Text);
			b.chkReverse.Enabled = b.rbtnColor.Checked&&!(b.vvlZones.Value == 0)&&!LorlaRel.RTL.__Global.IsStringEmpty(b.sbxExpression.Text);
			// The ramp controls depend on the group box's Enabled state rather than on the zone
			// count or the expression.
			b.cmbRamp.Enabled = b.rbtnRamp.Checked&&b.gbxFirst.Enabled;
			b.chkReverse.Enabled = b.rbtnRamp.Checked&&b.gbxFirst.Enabled;
			b.chkDiscrete.Enabled = b.rbtnRamp.Checked&&b.gbxFirst.Enabled;
			b.cmbStartColorEx.Enabled = b.rbtnColorEx.Checked&&!(b.vvlZonesEx.Value == 0);
			b.cmbEndColorEx.Enabled = b.rbtnColorEx.Checked&&!(b.vvlZonesEx.Value == 0);
			b.lblStartColorEx.Enabled = b.rbtnColorEx.Checked&&!(b.vvlZonesEx.Value == 0);
			b.lblEndColorEx.Enabled = b.rbtnColorEx.Checked&&!(b.vvlZonesEx.Value == 0);
			b.chkReverseEx.Enabled = b.rbtnColorEx.Checked&&!(b.vvlZonesEx.Value == 0);
			b.cmbRampEx.Enabled = b.rbtnRampEx.Checked&&b.gbxSecond.Enabled;
			b.chkReverseEx.Enabled = b.rbtnRampEx.Checked&&b.gbxSecond.Enabled;
			b.chkDiscreteEx.Enabled = b.rbtnRampEx.Checked&&b.gbxSecond.Enabled;
		}

		/// <summary>
		/// Uses the expression text as a field name. If the layer has that field, the field's
		/// minimum and maximum are taken from the layer statistics. Otherwise both are 0. The same
		/// pair is written to the min/max edits of both blocks.
		/// </summary>
		internal void readMinMax()
		{
			string field = sbxExpression.Text;
			// The MVC layer is used as a vector layer here, since field lookup and statistics come
			// from DRAROVEL_LayerVector.
			LorlaRel.RENNORIX.DRAROVEL_LayerVector layer = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)oMVC.Layer;
			double min = 0;
			double max = 0;
			// FindField returns -1 when there is no such field. In that case, for example when the
			// text is an expression rather than a plain field name, all four edits get 0.
			if (layer.FindField(field) != -1)
			{
				LorlaRel.RENNORIX.DRAROVEL_StatisticsLayerResult stats = layer.Statistics.Get(field);
				// Statistics are computed only when none are stored for the field or when min or
				// max is not yet Calculated. The function set requests just Min and Max, is
				// registered for the field, is calculated, and then the result is read again.
				if (stats == null || !stats.Min.Calculated || !stats.Max.Calculated)
				{
					LorlaRel.RENNORIX.DRAROVEL_StatisticalFunctions funcs = LorlaRel.RENNORIX.DRAROVEL_StatisticalFunctions.EmptyStatistics();
					funcs.Min = true;
					funcs.Max = true;
					layer.Statistics.Add(field, funcs);
					layer.Statistics.Calculate();
					stats = layer.Statistics.Get(field);
				}
				min = stats.Min.Value;
				max = stats.Max.Value;
			}
			vvlMinVal.Value = min;
			vvlMaxVal.Value = max;
			vvlMinValEx.Value = min;
			vvlMaxValEx.Value = max;
		}

		/// <summary>
		/// With a non-empty expression, this enables the defaults and both zone edits, lets the
		/// renderer recheck both blocks' zones, and then overwrites all four min/max edits from
		/// readMinMax. With an empty expression, every block is disabled, including the zone edits.
		/// </summary>
		internal void doValidate()
		{
			if (!LorlaRel.RTL.__Global.IsStringEmpty(sbxExpression.Text))
			{
				enableDefault(true);
				lblZones.Enabled = true;
				edtZones.Enabled = true;
				renderer.DoZonesChange();
				lblZonesEx.Enabled = true;
				edtZonesEx.Enabled = true;
				renderer.DoZonesExChange();
				readMinMax();
			}
			else
			{
				enableDefault(false);
				lblZones.Enabled = false;
				edtZones.Enabled = false;
				enableFirst(false);
				lblZonesEx.Enabled = false;
				edtZonesEx.Enabled = false;
				enableSecond(false);
			}
		}

		internal void doValidateZones()
		{
			// The first block is enabled only when the zone count is nonzero and the expression is
			// non-empty.
			enableFirst(vvlZones.Value != 0 && !LorlaRel.RTL.__Global.IsStringEmpty(sbxExpression.Text));
		}

		internal void doValidateZonesEx()
		{
			// The second block depends only on a nonzero ZonesEx; the expression text is not
			// checked here.
			enableSecond(!(vvlZonesEx.Value == 0));
		}
	}
}
