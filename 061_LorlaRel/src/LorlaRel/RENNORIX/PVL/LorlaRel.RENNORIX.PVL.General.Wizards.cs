namespace LorlaRel.RENNORIX.PVL
{
	/// <summary>
	/// General purpose visual wizard.
	/// </summary>
	public class DRAROVEL_PvlModalWizard : DRAROVEL_PvlBaseForm, IGIS_PvlModalWizard
	{
		internal DRAROVEL_PvlModalButton FBtnOK;
		internal DRAROVEL_PvlModalButton FBtnCancel;
		internal DRAROVEL_PvlModalButton FBtnNext;
		internal DRAROVEL_PvlModalButton FBtnPrevious;
		internal DRAROVEL_PvlModalButton FBtnHelp;
		internal DRAROVEL_PvlPages FPages;
		internal DRAROVEL_HelpEvent FOnHelp;

		internal IGIS_PvlModalWizard platformWizard()
		{
			#region -> statement

			// Casts the object created in doCreate. An InvalidCastException is thrown if that
			// object does not implement IGIS_PvlModalWizard.
			IGIS_PvlModalWizard RESULT = (IGIS_PvlModalWizard)this.oForm;

			#endregion <- statement

			return RESULT;
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <returns>
		/// See ancestor method for more details.
		/// </returns>
		protected internal DRAROVEL_PvlModalButton fget_BtnOK()
		{
			#region -> statement

			DRAROVEL_PvlModalButton RESULT = this.FBtnOK;

			#endregion <- statement

			return RESULT;
		}

		/// <summary>
		/// Explicit interface members only forward to the protected getters, so both paths return
		/// the same field.
		/// </summary>
		DRAROVEL_PvlModalButton IGIS_PvlModalForm.fget_BtnOK()
		{
			#region -> statement

			DRAROVEL_PvlModalButton RESULT = this.fget_BtnOK();

			#endregion <- statement

			return RESULT;
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <returns>
		/// See ancestor method for more details.
		/// </returns>
		protected internal DRAROVEL_PvlModalButton fget_BtnCancel()
		{
			#region -> statement

			DRAROVEL_PvlModalButton RESULT = this.FBtnCancel;

			#endregion <- statement

			return RESULT;
		}

		DRAROVEL_PvlModalButton IGIS_PvlModalForm.fget_BtnCancel()
		{
			#region -> statement

			DRAROVEL_PvlModalButton RESULT = this.fget_BtnCancel();

			#endregion <- statement

			return RESULT;
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <returns>
		/// See ancestor method for more details.
		/// </returns>
		protected internal DRAROVEL_PvlModalButton fget_BtnHelp()
		{
			#region -> statement

			DRAROVEL_PvlModalButton RESULT = this.FBtnHelp;

			#endregion <- statement

			return RESULT;
		}

		DRAROVEL_PvlModalButton IGIS_PvlModalForm.fget_BtnHelp()
		{
			#region -> statement

			DRAROVEL_PvlModalButton RESULT = this.fget_BtnHelp();

			#endregion <- statement

			return RESULT;
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <returns>
		/// See ancestor method for more details.
		/// </returns>
		protected internal virtual DRAROVEL_PvlModalButton fget_btnNext()
		{
			#region -> statement

			DRAROVEL_PvlModalButton RESULT = this.FBtnNext;

			#endregion <- statement

			return RESULT;
		}

		DRAROVEL_PvlModalButton IGIS_PvlModalWizard.fget_btnNext()
		{
			#region -> statement

			DRAROVEL_PvlModalButton RESULT = this.fget_btnNext();

			#endregion <- statement

			return RESULT;
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <returns>
		/// See ancestor method for more details.
		/// </returns>
		protected internal virtual DRAROVEL_PvlModalButton fget_btnPrevious()
		{
			#region -> statement

			DRAROVEL_PvlModalButton RESULT = this.FBtnPrevious;

			#endregion <- statement

			return RESULT;
		}

		DRAROVEL_PvlModalButton IGIS_PvlModalWizard.fget_btnPrevious()
		{
			#region -> statement

			DRAROVEL_PvlModalButton RESULT = this.fget_btnPrevious();

			#endregion <- statement

			return RESULT;
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <returns>
		/// See ancestor method for more details.
		/// </returns>
		protected internal DRAROVEL_PvlPages fget_Pages()
		{
			#region -> Prolog

			DRAROVEL_PvlModalWizard oObj = this;

			#endregion <- Prolog

			// Pages are built lazily on first access. They are placed above the Next button, so
			// the buttons must already be placed; the constructor calls doPlaceButtons before
			// DoInitControls for this reason.
			if (this.FPages == null)
			{
				this.FPages = new DRAROVEL_PvlPages(oObj.Context);
				// Width leaves a margin on both sides and height ends one margin above the
				// buttons. For example, a client width of 400 with HMargin 8 gives 384, and
				// Next.Top 269 with VMargin 8 gives 253.
				this.FPages.Place(
					oObj.ClientWidth - (2 * oObj.Context.HMargin),
					this.FBtnNext.Top - (2 * oObj.Context.VMargin),
					null,
					oObj.Context.HMargin,
					null,
					oObj.Context.VMargin
				);
			}

			#region -> Result

			DRAROVEL_PvlPages RESULT = this.FPages;

			return RESULT;

			#endregion <- Result
		}

		DRAROVEL_PvlPages IGIS_PvlModalWizard.fget_Pages()
		{
			#region -> statement

			DRAROVEL_PvlPages RESULT = this.fget_Pages();

			#endregion <- statement

			return RESULT;
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <returns>
		/// See ancestor method for more details.
		/// </returns>
		protected internal DRAROVEL_HelpEvent fget_OnHelp()
		{
			#region -> statement

			DRAROVEL_HelpEvent RESULT = this.FOnHelp;

			#endregion <- statement

			return RESULT;
		}

		DRAROVEL_HelpEvent IGIS_PvlModalForm.fget_OnHelp()
		{
			#region -> statement

			DRAROVEL_HelpEvent RESULT = this.fget_OnHelp();

			#endregion <- statement

			return RESULT;
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <param name="_value"></param>
		protected internal void fset_OnHelp(DRAROVEL_HelpEvent _value)
		{
			#region -> statement

			this.FOnHelp = _value;

			#endregion <- statement
		}

		void IGIS_PvlModalForm.fset_OnHelp(DRAROVEL_HelpEvent _value)
		{
			#region -> statement

			this.fset_OnHelp(_value);

			#endregion <- statement
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <param name="_sender"></param>
		protected internal virtual void BtnOKClick(object _sender)
		{
			#region -> Prolog

			DRAROVEL_PvlModalWizard oObj = this;

			#endregion <- Prolog

			#region -> statement

			// OK sets the result only while it is shown. A click while it is hidden still closes
			// the form, without an OK result.
			if (oObj.BtnOK.Visible)
				oObj.ModalResult = DRAROVEL_PvlModalResult.OK;

			// The form is freed whether or not a result was set.
			oObj.FreeForm();

			#endregion <- statement
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <param name="_sender"></param>
		protected internal virtual void BtnCancelClick(object _sender)
		{
			#region -> Prolog

			DRAROVEL_PvlModalWizard oObj = this;

			#endregion <- Prolog

			#region -> statement

			// Cancel follows the same rule as OK: the result is set only while visible, and the
			// form is always freed.
			if (oObj.BtnCancel.Visible)
				oObj.ModalResult = DRAROVEL_PvlModalResult.Cancel;

			oObj.FreeForm();

			#endregion <- statement
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <param name="_sender"></param>
		protected internal virtual void BtnHelpClick(object _sender)
		{
			#region -> Prolog

			DRAROVEL_PvlModalWizard oObj = this;

			#endregion <- Prolog

			#region -> statement

			// Help is raised only when the button is shown and a handler is assigned. The form's
			// Name identifies the topic.
			if (oObj.BtnHelp.Visible)
				if (this.FOnHelp != null)
					this.FOnHelp(this, new DRAROVEL_HelpEventArgs(oObj.Name));

			#endregion <- statement
		}

		/// <summary>
		/// Next page.
		/// </summary>
		/// <param name="_sender">
		/// event values
		/// </param>
		protected internal void btnNextClick(object _sender)
		{
			#region -> Prolog

			DRAROVEL_PvlModalWizard oSelf = this;

			#endregion <- Prolog

			#region -> statement

			// Nothing happens on the last page, so there is no step beyond the end.
			if (oSelf.platformWizard().fget_Pages().IsLast()) return;

			// Both click handlers are detached while the page changes, so a click raised during
			// the change cannot start a second step.
			DRAROVEL_PvlEvent oSaveNextClick = oSelf.BtnNext.OnClick;
			DRAROVEL_PvlEvent oSavePreviousClick = oSelf.BtnPrevious.OnClick;
			oSelf.BtnNext.OnClick = null;
			oSelf.BtnPrevious.OnClick = null;

			try
			{
				oSelf.platformWizard().fget_Pages().Next(oSelf.BtnNext);
			}
			finally
			{
				// Restored in finally so the buttons keep working even if the page change throws.
				oSelf.BtnNext.OnClick = oSaveNextClick;
				oSelf.BtnPrevious.OnClick = oSavePreviousClick;
			}

			// On the last page Next is hidden and OK takes its place; on every other page the
			// reverse holds. Previous is disabled only on the first page.
			oSelf.BtnNext.Visible = !(oSelf.platformWizard().fget_Pages().IsLast());
			oSelf.BtnOK.Visible = oSelf.platformWizard().fget_Pages().IsLast();
			oSelf.BtnPrevious.Enabled = !oSelf.Pages.IsFirst();

			#endregion <- statement
		}

		/// <summary>
		/// Previous page.
		/// </summary>
		/// <param name="_sender">
		/// event values
		/// </param>
		protected internal void btnPreviousClick(object _sender)
		{
			#region -> Prolog

			DRAROVEL_PvlModalWizard oSelf = this;

			#endregion <- Prolog

			#region -> statement

			// Nothing happens on the first page, so there is no step before the start.
			if (oSelf.platformWizard().fget_Pages().IsFirst()) return;

			// Same detach and restore guard as btnNextClick, for the same reason.
			DRAROVEL_PvlEvent oSaveNextClick = oSelf.BtnNext.OnClick;
			DRAROVEL_PvlEvent oSavePreviousClick = oSelf.BtnPrevious.OnClick;
			oSelf.BtnNext.OnClick = null;
			oSelf.BtnPrevious.OnClick = null;

			try
			{
				oSelf.platformWizard().fget_Pages().Previous(oSelf.BtnPrevious);
			}
			finally
			{
				oSelf.BtnNext.OnClick = oSaveNextClick;
				oSelf.BtnPrevious.OnClick = oSavePreviousClick;
			}

			// Recomputes the same button states as btnNextClick after moving back.
			oSelf.BtnNext.Visible = !(oSelf.platformWizard().fget_Pages().IsLast());
			oSelf.BtnOK.Visible = oSelf.platformWizard().fget_Pages().IsLast();
			oSelf.BtnPrevious.Enabled = !(oSelf.platformWizard().fget_Pages().IsFirst());

			#endregion <- statement
		}

		/// <summary>
		/// Create an object.
		/// </summary>
		/// <param name="_parent">
		/// parent object
		/// </param>
		public DRAROVEL_PvlModalWizard(object _parent)
			: base(_parent)
		{
			#region -> Prolog

			DRAROVEL_PvlModalWizard oSelf = this;

			#endregion <- Prolog

			#region -> statement

			// parent object is given only to define who is the owner;
			// it will be adapted by the actual control creation mechanism
			// depending on the platform used
			doCreate(_parent, DRAROVEL_PvlBorderStyle.Sizeable, 0);

			DoInitForm();

			// Buttons are initialised, then placed, before controls. The pages placed by
			// fget_Pages read Next.Top.
			doInitButtons();
			doPlaceButtons();

			DoInitControls();

			#endregion <- statement
		}

		/// <summary>
		/// 	<para>
		/// See ancestor method for more details.
		/// </para>
		/// </summary>
		/// <param name="_parent"></param>
		/// <param name="_style"></param>
		/// <param name="_icons"></param>
		protected internal override void doCreate(object _parent, DRAROVEL_PvlBorderStyle _style, int _icons)
		{
			#region -> Prolog

			// Stored before DoBeforeCreate so the hooks can see them.
			this.oBorderStyle = _style;
			this.iBorderIcons = _icons;

			#endregion <- Prolog

			#region -> statement

			DoBeforeCreate();

			DRAROVEL_PvlContext ctx = new DRAROVEL_PvlContext(_parent);
			try
			{
				oPlatform = ctx.Platform.CreateObject(this, "ModalWizard");
				this.oForm = (IGIS_PvlForm)oPlatform;
			}
			finally
			{
				// The temporary context is freed even if platform creation throws; in that case
				// DoAfterCreate is not reached.
				ctx.FreeContext();
			}

			DoAfterCreate();

			#endregion <- statement
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		protected internal override void doInitButtons()
		{
			#region -> Prolog

			DRAROVEL_PvlModalWizard oObj = this;

			#endregion <- Prolog

			#region -> statement

			oObj.Context.Refresh();

			this.FBtnHelp = new DRAROVEL_PvlModalButton(oObj.Context);
			this.FBtnHelp.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BTN_HELP);
			oObj.BtnHelp.OnClick = new DRAROVEL_PvlEvent(this.BtnHelpClick);
			// A newly built wizard never carries a help handler over; callers assign one after
			// construction.
			this.FOnHelp = null;

			this.FBtnCancel = new DRAROVEL_PvlModalButton(oObj.Context);
			this.FBtnCancel.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BTN_CANCEL);
			this.FBtnCancel.OnClick = new DRAROVEL_PvlEvent(this.BtnCancelClick);

			this.FBtnOK = new DRAROVEL_PvlModalButton(oObj.Context);
			this.FBtnOK.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BTN_OK);
			this.FBtnOK.OnClick = new DRAROVEL_PvlEvent(this.BtnOKClick);

			this.FBtnNext = new DRAROVEL_PvlModalButton(oObj.Context);
			this.FBtnNext.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BTN_NEXT);
			this.FBtnNext.OnClick = new DRAROVEL_PvlEvent(this.btnNextClick);

			this.FBtnPrevious = new DRAROVEL_PvlModalButton(oObj.Context);
			this.FBtnPrevious.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BTN_PREVIOUS);
			// The wizard opens on its first page, so going back starts out disabled until a Next
			// moves forward.
			this.FBtnPrevious.Enabled = false;
			this.FBtnPrevious.OnClick = new DRAROVEL_PvlEvent(this.btnPreviousClick);

			// Runs only after all five button fields are assigned, so the platform step sees every
			// button.
			oForm.doInitButtons();

			#endregion <- statement
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		protected internal override void doPlaceButtons()
		{
			#region -> Prolog

			DRAROVEL_PvlModalWizard oObj = this;

			#endregion <- Prolog

			#region -> statement

			// Every button is 75 wide and aligned on one row: top = ClientHeight - Height -
			// VMargin. For example, 300 - 23 - 8 gives 269.
			this.FBtnHelp.Place(
				75,
				0,
				null,
				oObj.Context.HMargin,
				null,
				oObj.ClientHeight - oObj.BtnHelp.Height - oObj.Context.VMargin);

			// A negative distance with no sibling places Cancel against the right margin.
			this.FBtnCancel.Place(
				75,
				0,
				null,
				-oObj.Context.HMargin,
				null,
				oObj.ClientHeight - oObj.BtnCancel.Height - oObj.Context.VMargin);

			// OK and Next share the slot left of Cancel. Only one of them is visible at a time,
			// depending on whether the last page is shown.
			this.FBtnOK.Place(
				75,
				0,
				oObj.BtnCancel,
				-oObj.Context.HSpace,
				null,
				oObj.ClientHeight - oObj.BtnCancel.Height - oObj.Context.VMargin
			);

			this.FBtnNext.Place(
				75,
				0,
				this.FBtnCancel,
				-oObj.Context.HSpace,
				null,
				oObj.ClientHeight - oObj.BtnCancel.Height - oObj.Context.VMargin
			);

			// Previous sits one HSpace left of Next.
			this.FBtnPrevious.Place(
				75,
				0,
				this.FBtnNext,
				-oObj.Context.HSpace,
				null,
				oObj.ClientHeight - oObj.BtnCancel.Height - oObj.Context.VMargin
			);

			// Platform placement runs after the generic placement above.
			oForm.doPlaceButtons();

			#endregion <- statement
		}

		/// <summary>
		/// Control for BtnOK.
		/// </summary>
		public DRAROVEL_PvlModalButton BtnOK
		{
			get
			{
				#region -> Prolog

				DRAROVEL_PvlModalWizard oSelf = this;

				#endregion <- Prolog

				#region -> Result

				DRAROVEL_PvlModalButton RESULT = oSelf.fget_BtnOK();

				return RESULT;

				#endregion <- Result
			}
		}

		/// <summary>
		/// Control for BtnCancel.
		/// </summary>
		public DRAROVEL_PvlModalButton BtnCancel
		{
			get
			{
				#region -> Prolog

				DRAROVEL_PvlModalWizard oSelf = this;

				#endregion <- Prolog

				#region -> Result

				DRAROVEL_PvlModalButton RESULT = oSelf.fget_BtnCancel();

				return RESULT;

				#endregion <- Result
			}
		}

		/// <summary>
		/// Control for BtnHelp.
		/// </summary>
		public DRAROVEL_PvlModalButton BtnHelp
		{
			get
			{
				#region -> Prolog

				DRAROVEL_PvlModalWizard oSelf = this;

				#endregion <- Prolog

				#region -> Result

				DRAROVEL_PvlModalButton RESULT = oSelf.fget_BtnHelp();

				return RESULT;

				#endregion <- Result
			}
		}

		/// <summary>
		/// Control for BtnNext.
		/// </summary>
		public DRAROVEL_PvlModalButton BtnNext
		{
			get
			{
				#region -> Prolog

				DRAROVEL_PvlModalWizard oSelf = this;

				#endregion <- Prolog

				#region -> Result

				DRAROVEL_PvlModalButton RESULT = oSelf.fget_btnNext();

				return RESULT;

				#endregion <- Result
			}
		}

		/// <summary>
		/// Control for BtnPrevious.
		/// </summary>
		public DRAROVEL_PvlModalButton BtnPrevious
		{
			get
			{
				#region -> Prolog

				DRAROVEL_PvlModalWizard oSelf = this;

				#endregion <- Prolog

				#region -> Result

				DRAROVEL_PvlModalButton RESULT = oSelf.fget_btnPrevious();

				return RESULT;

				#endregion <- Result
			}
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		public DRAROVEL_HelpEvent OnHelpEvent
		{
			get
			{
				#region -> Prolog

				DRAROVEL_PvlModalWizard oSelf = this;

				#endregion <- Prolog

				#region -> Result

				DRAROVEL_HelpEvent RESULT = this.FOnHelp;

				return RESULT;

				#endregion <- Result
			}

			set
			{
				#region -> Prolog

				DRAROVEL_PvlModalWizard oSelf = this;

				#endregion <- Prolog

				#region -> Result

				this.FOnHelp = value;

				#endregion <- Result
			}
		}

		/// <summary>
		/// Page definition.
		/// </summary>
		public DRAROVEL_PvlPages Pages
		{
			// Goes through fget_Pages, so the first read creates and places the pages.
			get
			{
				return this.fget_Pages();
			}
		}
		/// <summary>
		/// Get MetaClass.
		/// </summary>
		/// <returns>
		/// MetaClass.
		/// </returns>
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return DRAROVEL_PvlModalWizard.MetaClass.Instance;
		}

		/// <summary>
		/// Metaclass.
		/// </summary>
		public new class MetaClass : DRAROVEL_PvlBaseForm.MetaClass
		{
			/// <summary>
			/// Construction is internal; use Instance.
			/// </summary>
			internal protected MetaClass()
			{ }

			/// <summary>
			/// Instance of metaclass.
			/// </summary>
			public static readonly DRAROVEL_PvlModalWizard.MetaClass Instance;

			static MetaClass()
			{
				Instance = new DRAROVEL_PvlModalWizard.MetaClass();
			}

			/// <summary>
			/// Type of actual class.
			/// </summary>
			/// <returns>
			/// Type
			/// </returns>
			public override System.Type ActualType()
			{
				return typeof(DRAROVEL_PvlModalWizard);
			}

			/// <summary>
			///  Create new class.
			/// </summary>
			/// <param name="_parent">
			///  parent
			/// </param>
			/// <returns>
			///  new object
			/// </returns>
			public override object @new(object _parent)
			{
				#region -> Result

				// The parent goes to the wizard constructor, which builds the whole form including
				// buttons.
				return new DRAROVEL_PvlModalWizard(_parent);

				#endregion <- Result
			}

		}
	}
}
