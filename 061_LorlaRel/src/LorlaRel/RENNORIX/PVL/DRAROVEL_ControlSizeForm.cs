/*
 * Modal dialog that asks for a numeric size or angle plus a unit. DoInitForm sets the caption and
 * starting client size, and DoInitControls builds two header labels, an edit with a value
 * validator and a units combo, then grows the form to fit the button row. The caller fills the
 * combo with one of the Fill methods, which also records in isRotation whether angle units are
 * listed, and then shows the dialog through an Execute overload. The Execute overloads all end in
 * the three-argument one.
 */
using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
	public
		class DRAROVEL_ControlSizeForm : DRAROVEL_PvlModalForm
	{
		public DRAROVEL_PvlLabel lblValue;
		public DRAROVEL_PvlLabel lblUnits;
		public DRAROVEL_PvlEdit spnFactor;
		public DRAROVEL_PvlComboBox cmbUnits;
		/// <summary>
		/// Every Fill method sets this: true only after FillUnits(true), false after any other
		/// fill.
		/// </summary>
		public bool isRotation;
		public IGIS_ValueValidator vvedtValue;
		/// <summary>
		/// Write-only and forwarded to vvedtValue, so it can be set only after DoInitControls has
		/// created the validator. The value is cast to byte, so it must lie in 0..255.
		/// </summary>
		public int Precision
		{
			set
			{
				vvedtValue.fset_Precision((byte)value);
			}
		}
		protected internal override void DoInitForm()
		{
			Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_CUSTOMSIZE);
			ClientHeight = 104;
			ClientWidth = 275;
			Name = "DRAROVEL_ControlSizeForm";

		}
		protected internal override void DoInitControls()
		{

			// Rows are laid out top-down: top starts at the vertical margin and moves down by one
			// label height plus line spacing before the edit row.
			int top = Context.VMargin;
			lblValue = new DRAROVEL_PvlLabel(Context);
			lblValue.Place(115, 0,
				null,
				Context.HMargin,
				null,
				top
			);
			lblValue.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_CUSTOMSIZE_VALUE);

			lblUnits = new DRAROVEL_PvlLabel(Context);
			// lblValue is passed as the reference control here, so lblValue must already exist and
			// be placed.
			lblUnits.Place(-Context.VMargin, 0,
				lblValue,
				Context.HSpace,
				null,
				top
			);
			lblUnits.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_CUSTOMSIZE_UNITS);

			top = top + lblValue.Height + Context.LSpace;

			spnFactor = new DRAROVEL_PvlEdit(Context);
			spnFactor.Place(115, 0,
				null,
				Context.HMargin,
				null,
				top
			);
			spnFactor.TabOrder = 0;
			// The edit starts with the text "1", and the value label's focus control points at it.
			spnFactor.Text = new string('1', 1);
			lblValue.FocusControl = spnFactor;
			// The validator obtained here is the object the Precision setter writes to, and its
			// range limits are set on the next lines.
			vvedtValue = DRAROVEL_PvlEditHelper.se(spnFactor);
			vvedtValue.fset_MinValue(-66535);
			vvedtValue.fset_MaxValue(65535);

			cmbUnits = new DRAROVEL_PvlComboBox(Context);
			cmbUnits.Place(-Context.HMargin, 0,
				spnFactor,
				Context.HSpace,
				null,
				top
			);
			cmbUnits.TabOrder = 1;
			// The help button shows only when a handler already exists; Execute checks this again
			// after it assigns the handler.
			BtnHelp.Visible = (OnHelpEvent != null);
			BtnHelp.TabOrder = 2;
			// Tab order is edit, combo, Help, OK, Cancel, even though Cancel is assigned before
			// OK.
			BtnCancel.TabOrder = 4;
			BtnOK.TabOrder = 3;


			// Runs after vvedtValue exists, which the Precision setter requires.
			Precision = 2;

			// Leaves a gap of one button height between the combo and the buttons. For example,
			// with combo Top 30, combo Height 21, button Height 25 and VMargin 8, ClientHeight is
			// 30+21+50+8 = 109.
			ClientHeight = cmbUnits.Top + cmbUnits.Height + BtnOK.Height*2 + Context.VMargin;

			// Continuing the example, the buttons go to Top 109-25-8 = 76, which is 25 below the
			// combo's bottom edge at 51. All three buttons share that row.
			BtnHelp.Top = ClientHeight - BtnHelp.Height - Context.VMargin;
			BtnCancel.Top = BtnHelp.Top;
			BtnOK.Top = BtnHelp.Top;
		}

		public void FillUnits(
			bool _rotation
		)
		{
			isRotation = _rotation;
			// Each Fill method clears and refills the combo between BeginUpdate and EndUpdate. The
			// finally block makes sure EndUpdate runs even if an add throws.
			cmbUnits.BeginUpdate();
			try
			{
				cmbUnits.ItemsClear();
				if (_rotation)
				{
					cmbUnits.ItemsAdd("deg");
					cmbUnits.ItemsAdd("rad");
				}
				else
				{
					cmbUnits.ItemsAdd("px");
					cmbUnits.ItemsAdd("dip");
					cmbUnits.ItemsAdd("twips");
					cmbUnits.ItemsAdd("pt");
					cmbUnits.ItemsAdd("mm");
					cmbUnits.ItemsAdd("cm");
					cmbUnits.ItemsAdd(new string('m', 1));
					cmbUnits.ItemsAdd("km");
					cmbUnits.ItemsAdd("in");
					cmbUnits.ItemsAdd("ft");
					cmbUnits.ItemsAdd("yd");
					cmbUnits.ItemsAdd("mi");
					cmbUnits.ItemsAdd("nm");
				}
				// Selects the first entry, so the default unit is "deg" for rotation or "px"
				// otherwise. Every Fill method resets the selection to index 0 in the same way.
				cmbUnits.ItemIndex = 0;
			}
			finally
			{
				cmbUnits.EndUpdate();
			}
		}
		/// <summary>
		/// Lists only length units, with no screen units, and defaults to "in".
		/// </summary>
		public void FillRealWorldUnits()
		{
			isRotation = false;
			cmbUnits.BeginUpdate();
			try
			{
				cmbUnits.ItemsClear();
				cmbUnits.ItemsAdd("in");
				cmbUnits.ItemsAdd("ft");
				cmbUnits.ItemsAdd("yd");
				cmbUnits.ItemsAdd("mi");
				cmbUnits.ItemsAdd("mm");
				cmbUnits.ItemsAdd("cm");
				cmbUnits.ItemsAdd(new string('m', 1));
				cmbUnits.ItemsAdd("km");
				cmbUnits.ItemsAdd("nm");
				cmbUnits.ItemIndex = 0;
			}
			finally
			{
				cmbUnits.EndUpdate();
			}
		}

		/// <summary>
		/// Defaults to "px".
		/// </summary>
		public void FillPrintWidthUnits()
		{
			isRotation = false;
			cmbUnits.BeginUpdate();
			try
			{
				cmbUnits.ItemsClear();
				cmbUnits.ItemsAdd("px");
				cmbUnits.ItemsAdd("twips");
				cmbUnits.ItemsAdd("pt");
				cmbUnits.ItemsAdd("mm");
				cmbUnits.ItemsAdd("cm");
				cmbUnits.ItemsAdd("in");
				cmbUnits.ItemIndex = 0;
			}
			finally
			{
				cmbUnits.EndUpdate();
			}
		}

		/// <summary>
		/// Lists a single unit, "pt", so the combo offers no real choice.
		/// </summary>
		public void FillPrintFontSizeUnits()
		{
			isRotation = false;
			cmbUnits.BeginUpdate();
			try
			{
				cmbUnits.ItemsClear();
				cmbUnits.ItemsAdd("pt");
				cmbUnits.ItemIndex = 0;
			}
			finally
			{
				cmbUnits.EndUpdate();
			}
		}

		/// <summary>
		/// Defaults to "cm".
		/// </summary>
		public void FillSnapUnits()
		{
			isRotation = false;
			cmbUnits.BeginUpdate();
			try
			{
				cmbUnits.ItemsClear();
				cmbUnits.ItemsAdd("cm");
				cmbUnits.ItemsAdd("mm");
				cmbUnits.ItemsAdd("pt");
				cmbUnits.ItemsAdd("in");
				cmbUnits.ItemsAdd("px");
				cmbUnits.ItemIndex = 0;
			}
			finally
			{
				cmbUnits.EndUpdate();
			}
		}

		/// <summary>
		/// With no callback, Execute passes false as the second ShowModal argument.
		/// </summary>
		public new DRAROVEL_PvlModalResult Execute()
		{
			Action<DRAROVEL_PvlModalResult> proc = null;
			return Execute(proc);
		}
		public new DRAROVEL_PvlModalResult Execute(
			Action<DRAROVEL_PvlModalResult> _proc
		)
		{
			DRAROVEL_HelpEvent help = null;
			return Execute(help, _proc);
		}
		/// <summary>
		/// Stores the help handler before showing, because the help button's visibility depends on
		/// it.
		/// </summary>
		public new DRAROVEL_PvlModalResult Execute(
			DRAROVEL_HelpEvent _onhelp,
			Action<DRAROVEL_PvlModalResult> _proc
		)
		{
			this.OnHelpEvent = _onhelp;
			BtnHelp.Visible = (OnHelpEvent != null);
			// The second argument is true only when a callback was supplied.
			DRAROVEL_PvlModalResult mr = ShowModal(_proc, _proc != null);
			return mr;
		}

		#region MetaFactory

		public new class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm.MetaClass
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
				return typeof(LorlaRel.RENNORIX.PVL.DRAROVEL_ControlSizeForm);
			}
			public override object @new(object _parent)
			{
				return new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlSizeForm(_parent);
			}
		}
		#endregion

		public override
		DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
		public DRAROVEL_ControlSizeForm(object _parent) : base(_parent) { }

	}
}
