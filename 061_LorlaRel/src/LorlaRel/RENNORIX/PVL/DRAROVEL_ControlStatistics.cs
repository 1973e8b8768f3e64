/*
 * Modal dialog that calculates layer statistics with a choice of fast or full scan. Execute stores
 * the layer and preselects the fast scan. The Calculate button, which borrows OK's caption, hides
 * the choice and runs the statistics calculation synchronously while doBusyEvent reports progress
 * in lblMessage. doBusyEvent also passes the _abort flag back so that Cancel can stop the work. OK
 * stays hidden until Calculate is pressed and is enabled only after the calculation returns.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
	public
		class DRAROVEL_ControlStatistics : DRAROVEL_PvlModalForm
	{
		#region Private

		/// <summary>
		/// Shared with the busy handler: set by Cancel, cleared by OK and by each Calculate, and
		/// copied into every progress event.
		/// </summary>
		bool _abort;

		DRAROVEL_Layer _layer;
		DRAROVEL_PvlLabel lblMessage;
		DRAROVEL_PvlButton btnCalculate;
		string stScanGroup;

		DRAROVEL_PvlRadioButton btnFillScan;
		DRAROVEL_PvlRadioButton btnFullScan;

		#endregion

		#region Form events

		protected internal override
		void BtnOKClick(
			Object _sender
		)
		{
			_abort = false;
			base.BtnOKClick(_sender);
		}

		protected internal override
		void BtnCancelClick(
			Object _sender
		)
		{
			_abort = true;
			// Resets the statistics' modified state when the dialog is cancelled.
			_layer.Statistics.ResetModified();
			base.BtnCancelClick(_sender);
		}
		#endregion

		#region Internal events

		public void doBusyEvent(Object _sender, DRAROVEL_BusyEventArgs _args)
		{

			// Pos -1 marks a call that carries no progress value.
			if (_args.Pos != -1)
			{
				// For example, Pos 45 shows "45%".
				lblMessage.Caption = LorlaRel.RTL.__Global.Format(
					"%d%%",
					_args.Pos
				);
			}

			// At 100 the percentage just written is replaced by the "done" text.
			if (_args.Pos == 100)
			{
				lblMessage.Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_BTN_DONE);
			}

			// When both Pos and EndPos are -1, Cancel is disabled and stays disabled for the rest
			// of the dialog.
			if ((_args.Pos == -1) && (_args.EndPos == -1))
				BtnCancel.Enabled = false;

			// Feeds the current cancel request back to the calculation on every progress call.
			_args.Abort = _abort;

			doUpdateGUI();
		}

		void doBtnCalculateClick(Object _sender)
		{
			// Switches from choice mode to progress mode. OK is shown but disabled so the dialog
			// cannot be confirmed during the run.
			btnFillScan.Visible = false;
			btnFullScan.Visible = false;

			BtnOK.Visible    = true;
			BtnOK.Enabled    = false;
			btnCalculate.Visible   = false;
			lblMessage.Visible = true;
			_abort = false;

			((_layer.Statistics as LorlaRel.RENNORIX.DRAROVEL_StatisticsLayer)).BusyEvent += new DRAROVEL_BusyEvent(doBusyEvent);

			// The handler is attached only for the length of this call. This requires Statistics
			// to be a DRAROVEL_StatisticsLayer, because the as-cast yields null otherwise. Removal
			// works with a new delegate because C# delegates of the same target and method compare
			// equal.
			_layer.Statistics.Calculate(_layer.Extent, null, "", btnFillScan.Checked);

			((_layer.Statistics as LorlaRel.RENNORIX.DRAROVEL_StatisticsLayer)).BusyEvent -= new DRAROVEL_BusyEvent(doBusyEvent);

			BtnOK.Enabled = true;
		}
		#endregion

		protected internal override
		void doDestroy()
		{
			base.doDestroy();
		}
		protected internal override
		void DoInitForm()
		{
			Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_STATISTICS_DLG_FORM_NAME);
			ClientHeight = 100;
			ClientWidth = 350;
			Name = "DRAROVEL_ControlStatistics";

		}
		protected internal override
		void DoInitControls()
		{
			BtnOK.Visible = false;

			stScanGroup = "grpScan";

			lblMessage = new DRAROVEL_PvlLabel(Context);
			lblMessage.Visible = false;
			// Spans the client width less a margin on each side. For example, 350 - 2*8 = 334 when
			// HMargin is 8.
			lblMessage.Place(ClientWidth - (2 * Context.HMargin), 30,
				null,
				Context.HMargin,
				null,
				20
			);
			lblMessage.Alignment = DRAROVEL_PvlLabelTextAlignment.Center;
			lblMessage.FontStyle = DRAROVEL_FontStyle.Bold;

			btnFillScan = new DRAROVEL_PvlRadioButton(Context);
			// Both radio buttons share the group name, so only one of them can be checked.
			btnFillScan.Group = stScanGroup;
			btnFillScan.Place(200, 0,
				null,
				80,
				null,
				Context.VMargin
			);
			btnFillScan.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_STATISTICS_DLG_FAST_SCAN);

			btnFullScan = new DRAROVEL_PvlRadioButton(Context);
			btnFullScan.Group = stScanGroup;
			// btnFullScan is placed relative to btnFillScan, directly below it.
			btnFullScan.Place(200, 0,
				null,
				80,
				btnFillScan,
				0
			);
			btnFullScan.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RDBFULLSCAN);

			btnCalculate = new DRAROVEL_PvlButton(Context);
			// Sits left of Cancel at Cancel's top, with OK's size and caption. It takes OK's place
			// until the calculation finishes.
			btnCalculate.Place(BtnOK.Width, BtnOK.Height,
				BtnCancel,
				- Context.HSpace,
				null,
				BtnCancel.Top
			);
			btnCalculate.Caption = BtnOK.Caption;
			btnCalculate.OnClick = doBtnCalculateClick;
		}

		public new DRAROVEL_PvlModalResult Execute(
			DRAROVEL_Layer _layer
		)
		{
			Action<DRAROVEL_PvlModalResult> proc = null;
			return Execute(_layer, proc);
		}
		public new DRAROVEL_PvlModalResult Execute(
			DRAROVEL_Layer _layer, 
			Action<DRAROVEL_PvlModalResult> _proc
		)
		{
			DRAROVEL_HelpEvent help = null;
			return Execute(_layer, help, _proc);
		}
		public new DRAROVEL_PvlModalResult Execute(
			DRAROVEL_Layer _layer,
			DRAROVEL_HelpEvent    _onhelp,
			Action<DRAROVEL_PvlModalResult> _proc
		)
		{
			// The layer must be set before ShowModal, because the Calculate and Cancel handlers
			// use it.
			this._layer = _layer;

			this.OnHelpEvent = _onhelp;
			BtnHelp.Visible = (OnHelpEvent != null);

			// Every Execute resets the choice to fast scan.
			btnFillScan.Checked = true;
			btnFullScan.Checked = !btnFillScan.Checked;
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
				return typeof(LorlaRel.RENNORIX.PVL.DRAROVEL_ControlStatistics);
			}
			public override object @new(object _parent)
			{
				return new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlStatistics(_parent);
			}
		}
		#endregion

		public override
		DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
		public DRAROVEL_ControlStatistics(object _parent) : base(_parent) { }


	}
}
