/*
 * Builds a small modal dialog for picking a field, a numeric factor with its unit, or a colour
 * format, and returns the dialog result. DoInitControls lays the controls out from the top using
 * one running vertical position, with the factor/units pair and the format combo sharing one row.
 * Callers fill the lists through FillFields and FillUnits, and FillUnits decides which of the two
 * row sets is visible, then resizes the form and moves the buttons to fit. Every Execute overload
 * ends in the three-argument one, which binds the help handler and opens the form through
 * ShowModal.
 */
using System;
using System.Drawing;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
	// Provide facility to calculate field formula
	public class DRAROVEL_ControlFieldFactor : DRAROVEL_PvlModalForm
	{
		/// <summary>
		/// Lists the names given to FillFields; the first is selected whenever that list is not
		/// empty.
		/// </summary>
		public DRAROVEL_PvlComboBox cmbFields;

		public DRAROVEL_PvlLabel lblFields;

		public DRAROVEL_PvlLabel lblFactor;

		public DRAROVEL_PvlLabel lblUnits;

		/// <summary>
		/// Edit for the factor, started at "1" in DoInitControls; FillUnits shows it only for unit
		/// types other than NoScale and Color.
		/// </summary>
		public DRAROVEL_PvlEdit spnFactor;

		/// <summary>
		/// Unit names chosen by FillUnits from the numeric value of the units type.
		/// </summary>
		public DRAROVEL_PvlComboBox cmbUnits;

		public DRAROVEL_PvlLabel lblFormat;

		/// <summary>
		/// Colour format list, filled only when FillUnits gets Color; it shares the row of
		/// spnFactor and cmbUnits and is shown only in their place.
		/// </summary>
		public DRAROVEL_PvlComboBox cmbFormat;

        protected internal override void DoInitForm()
		{
			DRAROVEL_ControlFieldFactor controlFieldFactor = this;
			controlFieldFactor.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_FIELDFACTOR);
			// These sizes are a starting point: FillUnits sets ClientHeight again from the
			// controls it leaves visible.
			controlFieldFactor.ClientHeight = 150;
			controlFieldFactor.ClientWidth = 280;
			controlFieldFactor.Name = "DRAROVEL_ControlFieldFactor";
		}

        protected internal override void DoInitControls()
		{
			DRAROVEL_ControlFieldFactor controlFieldFactor = this;
			// vMargin is the running top edge for the next row; after a row is placed it grows by
			// that row's height plus a spacing.
			int vMargin = controlFieldFactor.Context.VMargin;
			controlFieldFactor.lblFields = new DRAROVEL_PvlLabel(controlFieldFactor.Context);
			controlFieldFactor.lblFields.Place(controlFieldFactor.Context.ClientWidth() - 2 * controlFieldFactor.Context.HMargin, 0, null, controlFieldFactor.Context.HMargin, null, vMargin);
			controlFieldFactor.lblFields.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_FIELDFACTOR_FIELD);
			vMargin += controlFieldFactor.lblFields.Height + controlFieldFactor.Context.LSpace;
			controlFieldFactor.cmbFields = new DRAROVEL_PvlComboBox(controlFieldFactor.Context);
			controlFieldFactor.cmbFields.Place(controlFieldFactor.Context.ClientWidth() - controlFieldFactor.Context.HMargin * 2, 0, null, controlFieldFactor.Context.HMargin, null, vMargin);
			controlFieldFactor.cmbFields.TabOrder = 0;
			vMargin += controlFieldFactor.cmbFields.Height + 2 * controlFieldFactor.Context.VSpace;
			controlFieldFactor.lblFactor = new DRAROVEL_PvlLabel(controlFieldFactor.Context);
			// Half of the usable width less one horizontal gap, so the factor column and the units
			// column fit side by side. For example, with ClientWidth 280, HMargin 8 and HSpace 4:
			// (280 - 16) / 2 = 132, minus 4 gives 128.
			controlFieldFactor.lblFactor.Place((int)(LorlaRel.RTL.__Global.RoundS((double)(controlFieldFactor.Context.ClientWidth() - controlFieldFactor.Context.HMargin * 2) / 2d) - (double)(controlFieldFactor.Context.HSpace)), 0, null, controlFieldFactor.Context.HMargin, null, vMargin);
			controlFieldFactor.lblFactor.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_FIELDFACTOR_FACTOR);
			controlFieldFactor.lblFormat = new DRAROVEL_PvlLabel(controlFieldFactor.Context);
			// lblFormat takes exactly the place of lblFactor; FillUnits makes at most one of them
			// visible.
			controlFieldFactor.lblFormat.Place((int)(LorlaRel.RTL.__Global.RoundS((double)(controlFieldFactor.Context.ClientWidth() - controlFieldFactor.Context.HMargin * 2) / 2d) - (double)(controlFieldFactor.Context.HSpace)), 0, null, controlFieldFactor.Context.HMargin, null, vMargin);
			controlFieldFactor.lblFormat.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_FIELDFACTOR_FORMAT);
			controlFieldFactor.lblUnits = new DRAROVEL_PvlLabel(controlFieldFactor.Context);
			// Placed relative to lblFactor at the same vMargin, so the units label shares the
			// factor row; vMargin is advanced once for that whole row just below.
			controlFieldFactor.lblUnits.Place(-controlFieldFactor.Context.VMargin, 0, controlFieldFactor.lblFactor, controlFieldFactor.Context.HSpace, null, vMargin);
			controlFieldFactor.lblUnits.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_FIELDFACTOR_UNITS);
			vMargin += controlFieldFactor.lblUnits.Height + controlFieldFactor.Context.LSpace;
			controlFieldFactor.spnFactor = new DRAROVEL_PvlEdit(controlFieldFactor.Context);
			controlFieldFactor.spnFactor.Place((int)(LorlaRel.RTL.__Global.RoundS((double)(controlFieldFactor.Context.ClientWidth() - controlFieldFactor.Context.HMargin * 2) / 2d) - (double)(controlFieldFactor.Context.HSpace)), 0, null, controlFieldFactor.Context.HMargin, null, vMargin);
			controlFieldFactor.spnFactor.TabOrder = 1;
			controlFieldFactor.spnFactor.Text = new string('1', 1);
			// cmbFormat is on the same row as spnFactor but spans the full usable width, so it
			// must not be visible together with spnFactor and cmbUnits.
			controlFieldFactor.cmbFormat = new DRAROVEL_PvlComboBox(controlFieldFactor.Context);
			controlFieldFactor.cmbFormat.Place(controlFieldFactor.Context.ClientWidth() - controlFieldFactor.Context.HMargin * 2, 0, null, controlFieldFactor.Context.HMargin, null, vMargin);
			controlFieldFactor.cmbFormat.TabOrder = 1;
			controlFieldFactor.cmbUnits = new DRAROVEL_PvlComboBox(controlFieldFactor.Context);
			controlFieldFactor.cmbUnits.Place(-controlFieldFactor.Context.HMargin, 0, controlFieldFactor.spnFactor, controlFieldFactor.Context.HSpace, null, vMargin);
			controlFieldFactor.cmbUnits.TabOrder = 2;
			// Each label is bound to the input control beside or below it.
			controlFieldFactor.lblUnits.FocusControl = controlFieldFactor.cmbUnits;
			controlFieldFactor.lblFactor.FocusControl = controlFieldFactor.spnFactor;
			controlFieldFactor.lblFields.FocusControl = controlFieldFactor.cmbFields;
			controlFieldFactor.lblFormat.FocusControl = controlFieldFactor.cmbFormat;
			// The help button shows only if a help handler is already bound; the Execute overloads
			// set this again for their own handler.
			controlFieldFactor.BtnHelp.Visible = controlFieldFactor.OnHelpEvent != null;
			controlFieldFactor.BtnHelp.TabOrder = 3;
			controlFieldFactor.BtnCancel.TabOrder = 5;
			controlFieldFactor.BtnOK.TabOrder = 4;
		}

		// Fill variable list
		public void FillFields(TStrings _list)
		{
			// Items are added between BeginUpdate and EndUpdate, and the finally block ends the
			// update even if reading the list throws.
			this.cmbFields.BeginUpdate();
			try
			{
				// Old items are cleared first, so an empty list leaves the combo empty with
				// nothing selected.
				this.cmbFields.ItemsClear();
				int num = 0;
				int num1 = _list.Count - 1;
				// Copies items 0 to Count - 1 in order; this check skips the loop when the list is
				// empty.
				if (num <= num1)
				{
					do
					{
						this.cmbFields.ItemsAdd(_list[num]);
						num++;
					}
					while (num != num1 + 1);
				}
			}
			finally
			{
				this.cmbFields.EndUpdate();
			}
			// A filled list opens with its first field selected.
			if (this.cmbFields.ItemsCount > 0)
			{
				this.cmbFields.ItemIndex = 0;
			}
		}

		// Fill factor unit list
		public void FillUnits(DRAROVEL_FieldFactorUnitsType _unitsType)
		{
			DRAROVEL_ControlFieldFactor controlFieldFactor = this;
			controlFieldFactor.cmbUnits.BeginUpdate();
			try
			{
				// The units list is cleared on every call; a value other than 0, 1 or 2 leaves it
				// empty.
				controlFieldFactor.cmbUnits.ItemsClear();
				DRAROVEL_FieldFactorUnitsType _unitsType1 = _unitsType;
				// Cases go by numeric value: 0 gives angle units, 1 a length list that includes
				// screen units such as px and pt, 2 a length list without them.
				switch ((int)_unitsType1)
				{
					case 0:
					{
						controlFieldFactor.cmbUnits.ItemsAdd("deg");
						controlFieldFactor.cmbUnits.ItemsAdd("rad");
						break;
					}
					case 1:
					{
						controlFieldFactor.cmbUnits.ItemsAdd("px");
						controlFieldFactor.cmbUnits.ItemsAdd("dip");
						controlFieldFactor.cmbUnits.ItemsAdd("twips");
						controlFieldFactor.cmbUnits.ItemsAdd("pt");
						controlFieldFactor.cmbUnits.ItemsAdd("mm");
						controlFieldFactor.cmbUnits.ItemsAdd("cm");
						controlFieldFactor.cmbUnits.ItemsAdd(new string('m', 1));
						controlFieldFactor.cmbUnits.ItemsAdd("km");
						controlFieldFactor.cmbUnits.ItemsAdd("in");
						controlFieldFactor.cmbUnits.ItemsAdd("ft");
						controlFieldFactor.cmbUnits.ItemsAdd("yd");
						controlFieldFactor.cmbUnits.ItemsAdd("mi");
						controlFieldFactor.cmbUnits.ItemsAdd("nm");
						break;
					}
					case 2:
					{
						controlFieldFactor.cmbUnits.ItemsAdd("in");
						controlFieldFactor.cmbUnits.ItemsAdd("ft");
						controlFieldFactor.cmbUnits.ItemsAdd("yd");
						controlFieldFactor.cmbUnits.ItemsAdd("mi");
						controlFieldFactor.cmbUnits.ItemsAdd("mm");
						controlFieldFactor.cmbUnits.ItemsAdd("cm");
						controlFieldFactor.cmbUnits.ItemsAdd(new string('m', 1));
						controlFieldFactor.cmbUnits.ItemsAdd("km");
						controlFieldFactor.cmbUnits.ItemsAdd("nm");
						break;
					}
				}
			}
			finally
			{
				controlFieldFactor.cmbUnits.EndUpdate();
			}
			// Three layouts follow: NoScale hides everything below the field list, Color shows
			// only the format label and combo, and any other type shows the factor and units pair.
			if (_unitsType != DRAROVEL_FieldFactorUnitsType.NoScale)
			{
				if (_unitsType != DRAROVEL_FieldFactorUnitsType.Color)
				{
					controlFieldFactor.lblFactor.Visible = true;
					controlFieldFactor.spnFactor.Visible = true;
					controlFieldFactor.lblUnits.Visible = true;
					controlFieldFactor.cmbUnits.Visible = true;
					controlFieldFactor.lblFormat.Visible = false;
					controlFieldFactor.cmbFormat.Visible = false;
					// Height reaches the bottom of the last visible row plus two button heights
					// and a margin. For example, cmbUnits at top 80 with height 21, button height
					// 25 and VMargin 8 give 80 + 21 + 50 + 8 = 159.
					controlFieldFactor.ClientHeight = controlFieldFactor.cmbUnits.Top + controlFieldFactor.cmbUnits.Height + controlFieldFactor.BtnOK.Height * 2 + controlFieldFactor.Context.VMargin;
					if (controlFieldFactor.cmbUnits.ItemsCount > 0)
					{
						controlFieldFactor.cmbUnits.ItemIndex = 0;
					}
				}
				else
				{
					// The format list is rebuilt on each Color call and its first entry selected.
					controlFieldFactor.cmbFormat.BeginUpdate();
					try
					{
						controlFieldFactor.cmbFormat.ItemsClear();
						controlFieldFactor.cmbFormat.ItemsAdd("BGR");
						controlFieldFactor.cmbFormat.ItemsAdd("ABGR");
						controlFieldFactor.cmbFormat.ItemsAdd("RGB");
						controlFieldFactor.cmbFormat.ItemsAdd("ARGB");
						controlFieldFactor.cmbFormat.ItemsAdd("CSS");
					}
					finally
					{
						controlFieldFactor.cmbFormat.EndUpdate();
					}
					controlFieldFactor.lblFactor.Visible = false;
					controlFieldFactor.spnFactor.Visible = false;
					controlFieldFactor.lblUnits.Visible = false;
					controlFieldFactor.cmbUnits.Visible = false;
					controlFieldFactor.lblFormat.Visible = true;
					controlFieldFactor.cmbFormat.Visible = true;
					// Same rule as the units layout, measured from the format combo instead.
					controlFieldFactor.ClientHeight = controlFieldFactor.cmbFormat.Top + controlFieldFactor.cmbFormat.Height + controlFieldFactor.BtnOK.Height * 2 + controlFieldFactor.Context.VMargin;
					if (controlFieldFactor.cmbFormat.ItemsCount > 0)
					{
						controlFieldFactor.cmbFormat.ItemIndex = 0;
					}
				}
			}
			else
			{
				controlFieldFactor.lblFactor.Visible = false;
				controlFieldFactor.spnFactor.Visible = false;
				controlFieldFactor.lblUnits.Visible = false;
				controlFieldFactor.cmbUnits.Visible = false;
				controlFieldFactor.lblFormat.Visible = false;
				controlFieldFactor.cmbFormat.Visible = false;
				// With nothing below the field list, the height is measured from cmbFields.
				controlFieldFactor.ClientHeight = controlFieldFactor.cmbFields.Top + controlFieldFactor.cmbFields.Height + controlFieldFactor.BtnOK.Height * 2 + controlFieldFactor.Context.VMargin;
			}
			// Buttons are moved up from the new bottom by their height and a margin; in the
			// example above, 159 - 25 - 8 = 126, leaving a gap of one button height under the last
			// row when the buttons have equal height.
			controlFieldFactor.BtnHelp.Top = controlFieldFactor.ClientHeight - controlFieldFactor.BtnHelp.Height - controlFieldFactor.Context.VMargin;
			controlFieldFactor.BtnCancel.Top = controlFieldFactor.BtnHelp.Top;
			controlFieldFactor.BtnOK.Top = controlFieldFactor.BtnHelp.Top;
		}

		// Show form
		// 
		// Returns:
		//   ModalResult of dialog
		public DRAROVEL_PvlModalResult Execute()
		{
			DRAROVEL_ControlFieldFactor controlFieldFactor = this;
			// Delegates with no callback, so the form runs in blocking mode.
			return controlFieldFactor.Execute((Action<DRAROVEL_PvlModalResult>)null);
		}

		// Show form
		// 
		// Parameters:
		//   proc - procedural parameter
		//          set to non-null to run execution in non-blocking mode
		// 
		// Returns:
		//   ModalResult of dialog
		//  
		// Remarks:
		//   procedural execution (non-nil proc) may be ignored on certain
		//   platforms
		public DRAROVEL_PvlModalResult Execute(Action<DRAROVEL_PvlModalResult> _proc)
		{
			DRAROVEL_ControlFieldFactor controlFieldFactor = this;
			DRAROVEL_HelpEvent draroVelHelpEvent = null;
			// A null help handler also hides the help button.
			return controlFieldFactor.Execute(draroVelHelpEvent, _proc);
		}

		// Show form
		// 
		// Parameters:
		//   _onhelp - bind to DRAROVEL_PvlEvent type event to show Help context
		//   proc - procedural parameter
		//          set to non-null to run execution in non-blocking mode
		// 
		// Returns:
		//   ModalResult of dialog
		//  
		// Remarks:
		//   procedural execution (non-nil proc) may be ignored on certain
		//   platforms
		public DRAROVEL_PvlModalResult Execute(DRAROVEL_HelpEvent _onhelp, Action<DRAROVEL_PvlModalResult> _proc)
		{
			DRAROVEL_ControlFieldFactor onHelpEvent = this;
			// The handler is stored before ShowModal so BtnHelp visibility matches it; the second
			// ShowModal argument is true exactly when a callback was passed.
			onHelpEvent.OnHelpEvent = _onhelp;
			onHelpEvent.BtnHelp.Visible = onHelpEvent.OnHelpEvent != null;
			return onHelpEvent.ShowModal(_proc, _proc != null);
		}

        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			// Returns the single shared MetaClass instance.
			return DRAROVEL_ControlFieldFactor.MetaClass.Instance;
		}

		public DRAROVEL_ControlFieldFactor(object _parent) : base(_parent)
		{
		}

		public new class MetaClass : DRAROVEL_PvlModalForm.MetaClass
		{
			public readonly static DRAROVEL_ControlFieldFactor.MetaClass Instance;
			
			protected internal MetaClass()
			{
			}
			
			static MetaClass()
			{
				// The static constructor creates the one Instance before the class is first used.
				DRAROVEL_ControlFieldFactor.MetaClass.Instance = new DRAROVEL_ControlFieldFactor.MetaClass();
			}
			
			public override Type ActualType()
			{
				return typeof(DRAROVEL_ControlFieldFactor);
			}
			
			public override object @new(object _parent)
			{
				return new DRAROVEL_ControlFieldFactor(_parent);
			}
		}
	}
}
