namespace LorlaRel.RENNORIX.PVL
{
	/// <summary>
	/// Group of controls with predefined Label and Edit.
	/// </summary>
	public class DRAROVEL_PvlLabeledEdit : DRAROVEL_PvlControl, IGIS_PvlControl
	{
		internal DRAROVEL_PvlLabel FLabel;
		internal DRAROVEL_PvlEdit FEdit;
		internal DRAROVEL_PvlPanel FPanel;

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <param name="_width">see ancestor method for more details</param>
		/// <param name="_height">see ancestor method for more details</param>
		/// <param name="_xsibling">see ancestor method for more details</param>
		/// <param name="_xdistance">see ancestor method for more details</param>
		/// <param name="_ysibling">see ancestor method for more details</param>
		/// <param name="_ydistance">see ancestor method for more details</param>
		public override void Place(
			int _width,
			int _height,
			DRAROVEL_PvlControl _xsibling,
			int _xdistance,
			DRAROVEL_PvlControl _ysibling,
			int _ydistance
		)
		{
			#region -> Prolog

			DRAROVEL_PvlLabeledEdit oSelf = this;

			#endregion <- Prolog

			#region -> statement

			// The base placement runs first so Width is known before the children are sized to it.
			base.Place(_width, _height, _xsibling, _xdistance, _ysibling, _ydistance);

			// The label sits at the top left of the panel, full width; height 0 lets it keep its
			// natural height.
			FLabel.Place(oSelf.Width, 0, null, 0, null, 0);
			// The edit is stacked directly under the label, with no gap, across the full width.
			FEdit.Place(oSelf.Width, 0, null, 0, FLabel, 0);

			// Height is derived only when the caller passed 0; an explicit height is kept. For
			// example, an edit of 21, PPIFix 1.5 times HSpace 4 rounding to 6, and a label of 13
			// gives 40.
			if (_height == 0)
				oSelf.Height = (int)(FEdit.Height + LorlaRel.RTL.__Global.RoundS(oSelf.Context.PPIFix * oSelf.Context.HSpace) + FLabel.Height);

			#endregion <- statement
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <param name="_value"></param>
		protected internal override void fset_Enabled(System.Boolean _value)
		{
			#region -> Prolog

			DRAROVEL_PvlLabeledEdit oSelf = this;

			#endregion <- Prolog

			#region -> statement

			// Only the edit follows the enabled state; the label is left as it is.
			base.fset_Enabled(_value);
			FEdit.Enabled = _value;

			#endregion <- statement
		}

		/// <summary>
		/// The Label component of the control.
		/// </summary>
		public DRAROVEL_PvlLabel Label
		{
			get
			{
				#region -> Prolog

				DRAROVEL_PvlLabeledEdit oSelf = this;

				#endregion <- Prolog

				#region -> Result

				DRAROVEL_PvlLabel RESULT = FLabel;

				return RESULT;

				#endregion <- Result
			}
			// The setter swaps the reference only. It does not re-place or free the previous
			// label.
			set
			{
				#region -> Prolog

				DRAROVEL_PvlLabeledEdit oSelf = this;

				#endregion <- Prolog

				#region -> Result

				FLabel = value;

				#endregion <- Result
			}
		}

		/// <summary>
		/// The Edit component of the control.
		/// </summary>
		public DRAROVEL_PvlEdit Edit
		{
			get
			{
				#region -> Prolog

				DRAROVEL_PvlLabeledEdit oSelf = this;

				#endregion <- Prolog

				#region -> Result

				DRAROVEL_PvlEdit RESULT = FEdit;

				return RESULT;

				#endregion <- Result
			}
			// The setter swaps the reference only; Place must run again to lay out a new edit.
			set
			{
				#region -> Prolog

				DRAROVEL_PvlLabeledEdit oSelf = this;

				#endregion <- Prolog

				#region -> Result

				FEdit = value;

				#endregion <- Result
			}
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <param name="_context"></param>
		protected internal override void doCreate(DRAROVEL_PvlContext _context)
		{
			#region -> Prolog

			DRAROVEL_PvlLabeledEdit oSelf = this;

			#endregion <- Prolog

			#region -> statement

			// The panel is the platform object of this composite. Its children are created in the
			// panel's context, so they live inside it.
			FPanel = new DRAROVEL_PvlPanel(_context);
			oPlatform = FPanel.Platform;

			FLabel = new DRAROVEL_PvlLabel(FPanel.Context);
			FEdit = new DRAROVEL_PvlEdit(FPanel.Context);

			#endregion <- statement
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		protected internal override void doDestroy()
		{
			#region -> Prolog

			DRAROVEL_PvlLabeledEdit oSelf = this;

			#endregion <- Prolog

			#region -> statement

			// The shared panel platform object is detached from this control before the base
			// teardown runs.
			oPlatform = null;
			base.doDestroy();

			#endregion <- statement
		}

		/// <summary>
		/// Create an instance.
		/// </summary>
		/// <param name="_context">
		/// platform independent context
		/// </param>
		public DRAROVEL_PvlLabeledEdit(DRAROVEL_PvlContext _context)
			: base(_context)
		{
			#region -> Prolog

			// Children are built in doCreate, not here.
			DRAROVEL_PvlLabeledEdit oSelf = this;

			#endregion <- Prolog
		}

		/// <summary>
		/// Get MetaClass.
		/// </summary>
		/// <returns>
		/// MetaClass.
		/// </returns>
		public override DRAROVEL_PvlControl.MetaClass GetMetaClass()
		{
			return DRAROVEL_PvlLabeledEdit.MetaClass.Instance;
		}

		/// <summary>
		/// Metaclass.
		/// </summary>
		public new class MetaClass : DRAROVEL_PvlControl.MetaClass
		{
			internal protected MetaClass()
			{ }

			/// <summary>
			/// Instance of metaclass.
			/// </summary>
			public static readonly DRAROVEL_PvlLabeledEdit.MetaClass Instance;

			static MetaClass()
			{
				Instance = new DRAROVEL_PvlLabeledEdit.MetaClass();
			}

			/// <summary>
			/// Type of actual class.
			/// </summary>
			/// <returns>
			/// Type.
			/// </returns>
			public override System.Type ActualType()
			{
				return typeof(DRAROVEL_PvlLabeledEdit);
			}

			/// <summary>
			///  Create new class.
			/// </summary>
			/// <param name="_context">
			///  platform independent context
			/// </param>
			/// <returns>
			///  new object
			/// </returns>
			public new object @new(DRAROVEL_PvlContext _context)
			{
				#region -> Result

				return new DRAROVEL_PvlLabeledEdit(_context);

				#endregion <- Result
			}
		}
	}

	/// <summary>
	/// Group of controls with predefined Label and Combo read only box.
	/// </summary>
	public class DRAROVEL_PvlLabeledSelectCombo : DRAROVEL_PvlControl, IGIS_PvlControl
	{
		internal DRAROVEL_PvlLabel FLabel;
		internal DRAROVEL_PvlComboBox FComboBox;
		internal DRAROVEL_PvlPanel FPanel;

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <param name="_width">see ancestor method for more details</param>
		/// <param name="_height">see ancestor method for more details</param>
		/// <param name="_xsibling">see ancestor method for more details</param>
		/// <param name="_xdistance">see ancestor method for more details</param>
		/// <param name="_ysibling">see ancestor method for more details</param>
		/// <param name="_ydistance">see ancestor method for more details</param>
		public override void Place(
			int _width,
			int _height,
			DRAROVEL_PvlControl _xsibling,
			int _xdistance,
			DRAROVEL_PvlControl _ysibling,
			int _ydistance
		)
		{
			#region -> Prolog

			DRAROVEL_PvlLabeledSelectCombo oSelf = this;

			#endregion <- Prolog

			#region -> statement

			// The same layout as DRAROVEL_PvlLabeledEdit applies: base first, then label, then the
			// combo under it.
			base.Place(_width, _height, _xsibling, _xdistance, _ysibling, _ydistance);

			FLabel.Place(oSelf.Width, 0, null, 0, null, 0);
			FComboBox.Place(oSelf.Width, 0, null, 0, FLabel, 0);

			// Height is derived only when 0 was passed: combo height plus the scaled HSpace plus
			// label height.
			if (_height == 0)
				oSelf.Height = (int)(FComboBox.Height +
					LorlaRel.RTL.__Global.RoundS(oSelf.Context.PPIFix * oSelf.Context.HSpace) + FLabel.Height);

			#endregion <- statement
		}

		/// <summary>
		/// The Label component of the control.
		/// </summary>
		public DRAROVEL_PvlLabel Label
		{
			get
			{
				#region -> Prolog

				DRAROVEL_PvlLabeledSelectCombo oSelf = this;

				#endregion <- Prolog

				#region -> Result

				DRAROVEL_PvlLabel RESULT = FLabel;

				return RESULT;

				#endregion <- Result
			}
			// The setter swaps the reference only; Place must run again.
			set
			{
				#region -> Prolog

				DRAROVEL_PvlLabeledSelectCombo oSelf = this;

				#endregion <- Prolog

				#region -> Result

				FLabel = value;

				#endregion <- Result
			}
		}

		/// <summary>
		/// The ComboBox component of the control.
		/// </summary>
		public DRAROVEL_PvlComboBox ComboBox
		{
			get
			{
				#region -> Prolog

				DRAROVEL_PvlLabeledSelectCombo oSelf = this;

				#endregion <- Prolog

				#region -> Result

				DRAROVEL_PvlComboBox RESULT = FComboBox;

				return RESULT;

				#endregion <- Result
			}
			set
			{
				#region -> Prolog

				DRAROVEL_PvlLabeledSelectCombo oSelf = this;

				#endregion <- Prolog

				#region -> Result

				FComboBox = value;

				#endregion <- Result
			}
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <param name="_context"></param>
		protected internal override void doCreate(DRAROVEL_PvlContext _context)
		{
			#region -> Prolog

			DRAROVEL_PvlLabeledSelectCombo oSelf = this;

			#endregion <- Prolog

			#region -> statement

			// The panel hosts the label and the read-only combo, and serves as this control's
			// platform object.
			FPanel = new DRAROVEL_PvlPanel(_context);
			oPlatform = FPanel.Platform;

			FLabel = new DRAROVEL_PvlLabel(FPanel.Context);
			FComboBox = new DRAROVEL_PvlComboBox(FPanel.Context);

			#endregion <- statement
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		protected internal override void doDestroy()
		{
			#region -> Prolog

			DRAROVEL_PvlLabeledSelectCombo oSelf = this;

			#endregion <- Prolog

			#region -> statement

			// Cleared before the base teardown, as in the other composites.
			oPlatform = null;
			base.doDestroy();

			#endregion <- statement
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <param name="_value"></param>
		protected internal override void fset_Enabled(System.Boolean _value)
		{
			#region -> Prolog

			DRAROVEL_PvlLabeledSelectCombo oSelf = this;

			#endregion <- Prolog

			#region -> statement

			base.fset_Enabled(_value);
			// Only the combo follows the enabled state.
			FComboBox.Enabled = _value;

			#endregion <- statement
		}

		/// <summary>
		/// Create an instance.
		/// </summary>
		/// <param name="_context">
		/// platform independent context
		/// </param>
		public DRAROVEL_PvlLabeledSelectCombo(DRAROVEL_PvlContext _context)
			: base(_context)
		{
			#region -> Prolog

			DRAROVEL_PvlLabeledSelectCombo oSelf = this;

			#endregion <- Prolog
		}

		/// <summary>
		/// Get MetaClass.
		/// </summary>
		/// <returns>
		/// MetaClass.
		/// </returns>
		public override DRAROVEL_PvlControl.MetaClass GetMetaClass()
		{
			return DRAROVEL_PvlLabeledSelectCombo.MetaClass.Instance;
		}

		/// <summary>
		/// Metaclass.
		/// </summary>
		public new class MetaClass : DRAROVEL_PvlControl.MetaClass
		{
			internal protected MetaClass()
			{ }

			/// <summary>
			/// Instance of metaclass.
			/// </summary>
			public static readonly DRAROVEL_PvlLabeledSelectCombo.MetaClass Instance;

			static MetaClass()
			{
				Instance = new DRAROVEL_PvlLabeledSelectCombo.MetaClass();
			}

			/// <summary>
			/// Type of actual class.
			/// </summary>
			/// <returns>
			/// Type.
			/// </returns>
			public override System.Type ActualType()
			{
				return typeof(DRAROVEL_PvlLabeledSelectCombo);
			}

			/// <summary>
			///  Create new class.
			/// </summary>
			/// <param name="_context">
			///  platform independent context
			/// </param>
			/// <returns>
			///  new object
			/// </returns>
			public new object @new(DRAROVEL_PvlContext _context)
			{
				#region -> Result

				return new DRAROVEL_PvlLabeledSelectCombo(_context);

				#endregion <- Result
			}
		}
	}

	/// <summary>
	/// Group of controls with predefined Label and Combo.
	/// </summary>
	public class DRAROVEL_PvlLabeledEditCombo : DRAROVEL_PvlControl, IGIS_PvlControl
	{
		internal DRAROVEL_PvlLabel FLabel;
		internal DRAROVEL_PvlComboEdit FComboBox;
		internal DRAROVEL_PvlPanel FPanel;

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <param name="_width">see ancestor method for more details</param>
		/// <param name="_height">see ancestor method for more details</param>
		/// <param name="_xsibling">see ancestor method for more details</param>
		/// <param name="_xdistance">see ancestor method for more details</param>
		/// <param name="_ysibling">see ancestor method for more details</param>
		/// <param name="_ydistance">see ancestor method for more details</param>
		public override void Place(
			int _width,
			int _height,
			DRAROVEL_PvlControl _xsibling,
			int _xdistance,
			DRAROVEL_PvlControl _ysibling,
			int _ydistance
		)
		{
			#region -> Prolog

			DRAROVEL_PvlLabeledEditCombo oSelf = this;

			#endregion <- Prolog

			#region -> statement

			// Base placement comes first so the width is known for the label and the editable
			// combo.
			base.Place(_width, _height, _xsibling, _xdistance, _ysibling, _ydistance);

			FLabel.Place(oSelf.Width, 0, null, 0, null, 0);
			FComboBox.Place(oSelf.Width, 0, null, 0, FLabel, 0);

			// Height is derived only when 0 was passed. An explicit height is kept even if the
			// children overflow it.
			if (_height == 0)
				oSelf.Height = (int)(FComboBox.Height +
					LorlaRel.RTL.__Global.RoundS(oSelf.Context.PPIFix * oSelf.Context.HSpace) + FLabel.Height);
			#endregion <- statement
		}

		/// <summary>
		/// The Label component of the control.
		/// </summary>
		public DRAROVEL_PvlLabel Label
		{
			get
			{
				#region -> Prolog

				DRAROVEL_PvlLabeledEditCombo oSelf = this;

				#endregion <- Prolog

				#region -> Result

				DRAROVEL_PvlLabel RESULT = FLabel;

				return RESULT;

				#endregion <- Result
			}
			set
			{
				#region -> Prolog

				DRAROVEL_PvlLabeledEditCombo oSelf = this;

				#endregion <- Prolog

				#region -> Result

				FLabel = value;

				#endregion <- Result
			}
		}

		/// <summary>
		/// The ComboBox component of the control.
		/// </summary>
		public DRAROVEL_PvlComboEdit ComboBox
		{
			get
			{
				#region -> Prolog

				DRAROVEL_PvlLabeledEditCombo oSelf = this;

				#endregion <- Prolog

				#region -> Result

				DRAROVEL_PvlComboEdit RESULT = FComboBox;

				return RESULT;

				#endregion <- Result
			}
			// The setter swaps the reference only, without re-placing.
			set
			{
				#region -> Prolog

				DRAROVEL_PvlLabeledEditCombo oSelf = this;

				#endregion <- Prolog

				#region -> Result

				FComboBox = value;

				#endregion <- Result
			}
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <param name="_context"></param>
		protected internal override void doCreate(DRAROVEL_PvlContext _context)
		{
			#region -> Prolog

			DRAROVEL_PvlLabeledEditCombo oSelf = this;

			#endregion <- Prolog

			#region -> statement

			// The panel is this control's platform object; the children are created inside it.
			FPanel = new DRAROVEL_PvlPanel(_context);
			oPlatform = FPanel.Platform;

			FLabel = new DRAROVEL_PvlLabel(FPanel.Context);
			FComboBox = new DRAROVEL_PvlComboEdit(FPanel.Context);

			#endregion <- statement
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		protected internal override void doDestroy()
		{
			#region -> Prolog

			DRAROVEL_PvlLabeledEditCombo oSelf = this;

			#endregion <- Prolog

			#region -> statement

			// Cleared before the base teardown, as in the other composites.
			oPlatform = null;
			base.doDestroy();

			#endregion <- statement
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <param name="_value"></param>
		protected internal override void fset_Enabled(System.Boolean _value)
		{
			#region -> Prolog

			DRAROVEL_PvlLabeledEditCombo oSelf = this;

			#endregion <- Prolog

			#region -> statement

			base.fset_Enabled(_value);
			// Only the combo follows the enabled state; the label does not.
			FComboBox.Enabled = _value;

			#endregion <- statement
		}

		/// <summary>
		/// Create an instance.
		/// </summary>
		/// <param name="_context">
		/// platform independent context
		/// </param>
		public DRAROVEL_PvlLabeledEditCombo(DRAROVEL_PvlContext _context)
			: base(_context)
		{
			#region -> Prolog

			DRAROVEL_PvlLabeledEditCombo oSelf = this;

			#endregion <- Prolog
		}

		/// <summary>
		/// Get MetaClass.
		/// </summary>
		/// <returns>
		/// MetaClass.
		/// </returns>
		public override DRAROVEL_PvlControl.MetaClass GetMetaClass()
		{
			return DRAROVEL_PvlLabeledEditCombo.MetaClass.Instance;
		}

		/// <summary>
		/// Metaclass.
		/// </summary>
		public new class MetaClass : DRAROVEL_PvlControl.MetaClass
		{
			internal protected MetaClass()
			{ }

			/// <summary>
			/// Instance of metaclass.
			/// </summary>
			public static readonly DRAROVEL_PvlLabeledEditCombo.MetaClass Instance;

			static MetaClass()
			{
				Instance = new DRAROVEL_PvlLabeledEditCombo.MetaClass();
			}

			/// <summary>
			/// Type of actual class.
			/// </summary>
			/// <returns>
			/// Type.
			/// </returns>
			public override System.Type ActualType()
			{
				return typeof(DRAROVEL_PvlLabeledEditCombo);
			}

			/// <summary>
			///  Create new class.
			/// </summary>
			/// <param name="_context">
			///  platform independent context
			/// </param>
			/// <returns>
			///  new object
			/// </returns>
			public new object @new(DRAROVEL_PvlContext _context)
			{
				#region -> Result

				return new DRAROVEL_PvlLabeledEditCombo(_context);

				#endregion <- Result
			}
		}
	}

	/// <summary>
	/// Group of controls with predefined Label and Color Combo.
	/// </summary>
	public class DRAROVEL_PvlLabeledColorCombo : DRAROVEL_PvlControl, IGIS_PvlControl
	{
		internal DRAROVEL_PvlLabel FLabel;
		internal DRAROVEL_PvlColorComboBox FComboBox;
		internal DRAROVEL_PvlPanel FPanel;

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <param name="_width">see ancestor method for more details</param>
		/// <param name="_height">see ancestor method for more details</param>
		/// <param name="_xsibling">see ancestor method for more details</param>
		/// <param name="_xdistance">see ancestor method for more details</param>
		/// <param name="_ysibling">see ancestor method for more details</param>
		/// <param name="_ydistance">see ancestor method for more details</param>
		public override void Place(
			int _width,
			int _height,
			DRAROVEL_PvlControl _xsibling,
			int _xdistance,
			DRAROVEL_PvlControl _ysibling,
			int _ydistance
		)
		{
			#region -> Prolog

			DRAROVEL_PvlLabeledColorCombo oSelf = this;

			#endregion <- Prolog

			#region -> statement

			// Same layout as the other composites: base first, the label on top, and the colour
			// combo under it.
			base.Place(_width, _height, _xsibling, _xdistance, _ysibling, _ydistance);

			FLabel.Place(oSelf.Width, 0, null, 0, null, 0);
			FComboBox.Place(oSelf.Width, 0, null, 0, FLabel, 0);

			// Height is derived only when 0 was passed: combo height plus the rounded PPIFix times
			// HSpace plus label height.
			if (_height == 0)
				oSelf.Height = (int)(FComboBox.Height +
					LorlaRel.RTL.__Global.RoundS(oSelf.Context.PPIFix * oSelf.Context.HSpace) + FLabel.Height);

			// The colour list is filled here, after sizing, so it is refilled on every Place call.
			FComboBox.Fill(false, false);

			#endregion <- statement
		}

		/// <summary>
		/// The Label component of the control.
		/// </summary>
		public DRAROVEL_PvlLabel Label
		{
			get
			{
				#region -> Prolog

				DRAROVEL_PvlLabeledColorCombo oSelf = this;

				#endregion <- Prolog

				#region -> Result

				DRAROVEL_PvlLabel RESULT = FLabel;

				return RESULT;

				#endregion <- Result
			}
			set
			{
				#region -> Prolog

				DRAROVEL_PvlLabeledColorCombo oSelf = this;

				#endregion <- Prolog

				#region -> Result

				FLabel = value;

				#endregion <- Result
			}
		}

		/// <summary>
		/// The ComboBox component of the control.
		/// </summary>
		public DRAROVEL_PvlColorComboBox ComboBox
		{
			get
			{
				#region -> Prolog

				DRAROVEL_PvlLabeledColorCombo oSelf = this;

				#endregion <- Prolog

				#region -> Result

				DRAROVEL_PvlColorComboBox RESULT = FComboBox;

				return RESULT;

				#endregion <- Result
			}
			// The setter swaps the reference only. A new combo is not filled until Place runs
			// again.
			set
			{
				#region -> Prolog

				DRAROVEL_PvlLabeledColorCombo oSelf = this;

				#endregion <- Prolog

				#region -> Result

				FComboBox = value;

				#endregion <- Result
			}
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <param name="_context"></param>
		protected internal override void doCreate(DRAROVEL_PvlContext _context)
		{
			#region -> Prolog

			DRAROVEL_PvlLabeledColorCombo oSelf = this;

			#endregion <- Prolog

			#region -> statement

			// The panel hosts the label and the colour combo and is this control's platform
			// object.
			FPanel = new DRAROVEL_PvlPanel(_context);
			oPlatform = FPanel.Platform;

			FLabel = new DRAROVEL_PvlLabel(FPanel.Context);
			FComboBox = new DRAROVEL_PvlColorComboBox(FPanel.Context);

			#endregion <- statement
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		protected internal override void doDestroy()
		{
			#region -> Prolog

			DRAROVEL_PvlLabeledColorCombo oSelf = this;

			#endregion <- Prolog

			#region -> statement

			// Cleared before the base teardown, as in the other composites.
			oPlatform = null;
			base.doDestroy();

			#endregion <- statement
		}

		/// <summary>
		/// See ancestor method for more details.
		/// </summary>
		/// <param name="_value"></param>
		protected internal override void fset_Enabled(System.Boolean _value)
		{
			#region -> Prolog

			DRAROVEL_PvlLabeledColorCombo oSelf = this;

			#endregion <- Prolog

			#region -> statement

			base.fset_Enabled(_value);
			// Only the combo follows the enabled state.
			FComboBox.Enabled = _value;

			#endregion <- statement
		}

		/// <summary>
		/// Create an instance.
		/// </summary>
		/// <param name="_context">
		/// platform independent context
		/// </param>
		public DRAROVEL_PvlLabeledColorCombo(DRAROVEL_PvlContext _context)
			: base(_context)
		{
			#region -> Prolog

			DRAROVEL_PvlLabeledColorCombo oSelf = this;

			#endregion <- Prolog
		}

		/// <summary>
		/// Get MetaClass.
		/// </summary>
		/// <returns>
		/// MetaClass.
		/// </returns>
		public override DRAROVEL_PvlControl.MetaClass GetMetaClass()
		{
			return DRAROVEL_PvlLabeledColorCombo.MetaClass.Instance;
		}

		/// <summary>
		/// Metaclass.
		/// </summary>
		public new class MetaClass : DRAROVEL_PvlControl.MetaClass
		{
			internal protected MetaClass()
			{ }

			/// <summary>
			/// Instance of metaclass.
			/// </summary>
			public static readonly DRAROVEL_PvlLabeledColorCombo.MetaClass Instance;

			static MetaClass()
			{
				Instance = new DRAROVEL_PvlLabeledColorCombo.MetaClass();
			}

			/// <summary>
			/// Type of actual class.
			/// </summary>
			/// <returns>
			/// Type.
			/// </returns>
			public override System.Type ActualType()
			{
				return typeof(DRAROVEL_PvlLabeledColorCombo);
			}

			/// <summary>
			///  Create new class.
			/// </summary>
			/// <param name="_context">
			///  platform independent context
			/// </param>
			/// <returns>
			///  new object
			/// </returns>
			public new object @new(DRAROVEL_PvlContext _context)
			{
				#region -> Result

				return new DRAROVEL_PvlLabeledColorCombo(_context);

				#endregion <- Result
			}
		}
	}
}
