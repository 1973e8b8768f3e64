namespace LorlaRel.RENNORIX.WinForms
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	///   The attribute editors of the template designer's object inspector, written from
	///   ShowElement and from the designer form that handles their events: each editor is a label
	///   and a control named after the attribute, placed one row below the other; the designer
	///   reads the control back by its name (TextBox, ComboBox, DRAROVEL_ColorComboBox,
	///   DRAROVEL_SizeComboBox, DRAROVEL_FontNameComboBox, DRAROVEL_PositionPanel,
	///   DRAROVEL_FontStylePanel, T_PathButton).
	/// </summary>
	public partial class T_TemplateObjectInspector
	{
		/// <summary>
		///   Places an editor in the row of its label, from the label column to the right edge,
		///   and moves the context to the next row.
		/// </summary>
		private static void PlaceEditor( ref T_ShowContext _ctx, Label _lbl, Control _control )
		{
			_control.Top = _ctx.t ;
			_lbl.Top = _ctx.t + ( _control.Height - _lbl.Height ) / 2 ;
			__Global.PlaceControl( _ctx.owner.RightToLeft, null, _control, _ctx.rc_left,
			                       _ctx.owner.ClientRectangle.Width - _ctx.rc_left - 1 ) ;
			_ctx.t = _ctx.t + _control.Height + ScaleFromContext( ref _ctx, 2 ) ;
		}

		/// <summary>
		///   A drop-down list drawn by the inspector; a change of the selection raises ChangeEvent.
		/// </summary>
		private static ComboBox NewList( ref T_ShowContext _ctx, string _name )
		{
			ComboBox combo = new ComboBox() ;
			combo.Name = _name ;
			combo.DropDownStyle = ComboBoxStyle.DropDownList ;
			combo.DrawMode = DrawMode.OwnerDrawFixed ;
			combo.DrawItem += _ctx.owner.DrawComboItem ;
			return combo ;
		}

		/// <summary>
		///   Hands the events of an editor on to the inspector's events.
		/// </summary>
		private void HookChange( object _sender, EventArgs _e )
		{
			if ( __ChangeEvent != null ) __ChangeEvent( _sender, _e ) ;
		}

		private void HookClick( object _sender, EventArgs _e )
		{
			if ( __ClickEvent != null ) __ClickEvent( _sender, _e ) ;
		}

		private void HookKeyPress( object _sender, KeyPressEventArgs _e )
		{
			if ( __KeyPressEvent != null ) __KeyPressEvent( _sender, _e ) ;
		}

		private void HookEnter( object _sender, EventArgs _e )
		{
			if ( __EnterEvent != null ) __EnterEvent( _sender, _e ) ;
		}

		private void HookExit( object _sender, EventArgs _e )
		{
			if ( __ExitEvent != null ) __ExitEvent( _sender, _e ) ;
		}

		private string HookCustom( object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e )
		{
			if ( __CustomEvent != null ) return __CustomEvent( _sender, _e ) ;
			return null ;
		}

		/// <summary>
		///   A text box; Enter, KeyPress and leaving it go to the designer, which stores the text.
		/// </summary>
		private static TextBox NewTextBox( ref T_ShowContext _ctx, string _name, string _value )
		{
			TextBox edit = new TextBox() ;
			edit.Name = _name ;
			edit.Text = _value ;
			edit.KeyPress += _ctx.owner.HookKeyPress ;
			edit.Enter += _ctx.owner.HookEnter ;
			edit.Leave += _ctx.owner.HookExit ;
			edit.MouseLeave += _ctx.owner.HideToolTip ;
			return edit ;
		}

		private static void AddTextEdit( ref T_ShowContext _ctx, string _name, string _caption, string _value )
		{
			Label lbl = AddLabel( ref _ctx, _name, _caption ) ;
			TextBox edit = NewTextBox( ref _ctx, _name, _value ) ;
			_ctx.owner.Controls.Add( edit ) ;
			PlaceEditor( ref _ctx, lbl, edit ) ;
			_ctx.owner.InvalidateToolTip( edit ) ;
		}

		/// <summary>
		///   The list of the template objects an element may show; the designer fills it on
		///   InitEvent and selects the element's index.
		/// </summary>
		private static void AddIndexEdit( ref T_ShowContext _ctx, string _lblname, string _caption, string _name, int _index )
		{
			Label lbl = AddLabel( ref _ctx, _lblname, _caption ) ;
			ComboBox combo = NewList( ref _ctx, _name ) ;
			_ctx.owner.Controls.Add( combo ) ;
			PlaceEditor( ref _ctx, lbl, combo ) ;
			if ( _ctx.owner.__InitEvent != null )
				_ctx.owner.__InitEvent( combo, new T_ElementEventArgs( _ctx._element ) ) ;
			combo.SelectedIndexChanged += _ctx.owner.HookChange ;
		}

		/// <summary>
		///   A path text box with a browse button named _btnname beside it.
		/// </summary>
		private static void AddPathEdit( ref T_ShowContext _ctx, string _name, string _caption, string _btnname, string _value )
		{
			Label lbl = AddLabel( ref _ctx, _name, _caption ) ;
			TextBox edit = NewTextBox( ref _ctx, _name, _value ) ;
			_ctx.owner.Controls.Add( edit ) ;
			PlaceEditor( ref _ctx, lbl, edit ) ;
			_ctx.owner.InvalidateToolTip( edit ) ;

			T_PathButton btn = new T_PathButton() ;
			btn.Name = _btnname ;
			btn.Text = "..." ;
			btn.TextBox = edit ;
			btn.Click += _ctx.owner.HookClick ;
			_ctx.owner.Controls.Add( btn ) ;
			btn.Height = edit.Height ;
			btn.Top = _ctx.t ;
			__Global.PlaceControl( _ctx.owner.RightToLeft, null, btn, _ctx.rc_left,
			                       _ctx.owner.ClientRectangle.Width - _ctx.rc_left - 1 ) ;
			_ctx.t = _ctx.t + btn.Height + ScaleFromContext( ref _ctx, 2 ) ;
		}

		/// <summary>
		///   A position panel; a click opens the designer's position form.
		/// </summary>
		private static void AddLocationEdit( ref T_ShowContext _ctx, string _name, string _caption, string _value )
		{
			Label lbl = AddLabel( ref _ctx, _name, _caption ) ;
			DRAROVEL_PositionPanel panel = new DRAROVEL_PositionPanel() ;
			panel.Name = _name ;
			panel.AnchorCache = _ctx.owner.__Cache ;
			panel.Value = _value ;
			panel.Height = ScaleFromContext( ref _ctx, 21 ) ;
			panel.Click += _ctx.owner.HookClick ;
			_ctx.owner.Controls.Add( panel ) ;
			PlaceEditor( ref _ctx, lbl, panel ) ;
		}

		/// <summary>
		///   A No/Yes list; the designer reads item 1 as true.
		/// </summary>
		private static void AddCheckBox( ref T_ShowContext _ctx, string _name, string _caption, bool _value )
		{
			Label lbl = AddLabel( ref _ctx, _name, _caption ) ;
			ComboBox combo = NewList( ref _ctx, _name ) ;
			combo.Items.Add( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_NO ) ) ;
			combo.Items.Add( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_YES ) ) ;
			combo.SelectedIndex = _value ? 1 : 0 ;
			_ctx.owner.Controls.Add( combo ) ;
			PlaceEditor( ref _ctx, lbl, combo ) ;
			combo.SelectedIndexChanged += _ctx.owner.HookChange ;
		}

		/// <summary>
		///   The legend icon styles in the order the designer reads them (Default, Rectangular).
		/// </summary>
		private static void AddIconStyleEdit( ref T_ShowContext _ctx, string _name, string _caption, DRAROVEL_LegendIconStyle _value )
		{
			Label lbl = AddLabel( ref _ctx, _name, _caption ) ;
			ComboBox combo = NewList( ref _ctx, _name ) ;
			combo.Items.Add( DRAROVEL_LegendIconStyle.Default.ToString() ) ;
			combo.Items.Add( DRAROVEL_LegendIconStyle.Rectangular.ToString() ) ;
			combo.SelectedIndex = _value == DRAROVEL_LegendIconStyle.Rectangular ? 1 : 0 ;
			_ctx.owner.Controls.Add( combo ) ;
			PlaceEditor( ref _ctx, lbl, combo ) ;
			combo.SelectedIndexChanged += _ctx.owner.HookChange ;
		}

		private static void AddFontEdit( ref T_ShowContext _ctx, string _name, string _caption, string _value )
		{
			Label lbl = AddLabel( ref _ctx, _name, _caption ) ;
			DRAROVEL_FontNameComboBox combo = new DRAROVEL_FontNameComboBox() ;
			combo.Name = _name ;
			_ctx.owner.Controls.Add( combo ) ;
			combo.Fill() ;
			combo.Value = _value ;
			combo.CustomEvent = _ctx.owner.HookCustom ;
			PlaceEditor( ref _ctx, lbl, combo ) ;
			combo.SelectedIndexChanged += _ctx.owner.HookChange ;
		}

		private static void AddSizeEdit( ref T_ShowContext _ctx, string _name, string _caption, string _value )
		{
			Label lbl = AddLabel( ref _ctx, _name, _caption ) ;
			DRAROVEL_SizeComboBox combo = new DRAROVEL_SizeComboBox() ;
			combo.Name = _name ;
			_ctx.owner.Controls.Add( combo ) ;
			combo.Fill( false, false, false, false ) ;
			combo.Value = _value ;
			combo.CustomEvent += _ctx.owner.HookCustom ;
			PlaceEditor( ref _ctx, lbl, combo ) ;
			combo.SelectedIndexChanged += _ctx.owner.HookChange ;
		}

		/// <summary>
		///   A colour list; _background marks the fill colours of a box or a text (the list offers
		///   the same colours for both).
		/// </summary>
		private static void AddColorEdit( ref T_ShowContext _ctx, string _name, string _caption, string _value, bool _background )
		{
			Label lbl = AddLabel( ref _ctx, _name, _caption ) ;
			DRAROVEL_ColorComboBox combo = new DRAROVEL_ColorComboBox() ;
			combo.Name = _name ;
			_ctx.owner.Controls.Add( combo ) ;
			combo.Fill( false, false ) ;
			combo.Value = _value ;
			combo.CustomEvent += _ctx.owner.HookCustom ;
			PlaceEditor( ref _ctx, lbl, combo ) ;
			combo.SelectedIndexChanged += _ctx.owner.HookChange ;
		}

		/// <summary>
		///   The number of scale dividers; item i holds i + 1 (the scale takes 1 to 100).
		/// </summary>
		private static void AddDividersEdit( ref T_ShowContext _ctx, string _name, string _caption, int _value )
		{
			Label lbl = AddLabel( ref _ctx, _name, _caption ) ;
			ComboBox combo = NewList( ref _ctx, _name ) ;
			for ( int i = 1; i <= 100; i++ )
				combo.Items.Add( i.ToString() ) ;
			if ( _value >= 1 && _value <= 100 )
				combo.SelectedIndex = _value - 1 ;
			_ctx.owner.Controls.Add( combo ) ;
			PlaceEditor( ref _ctx, lbl, combo ) ;
			combo.SelectedIndexChanged += _ctx.owner.HookChange ;
		}

		/// <summary>
		///   The north arrow styles by their parameter names, which the designer parses back.
		/// </summary>
		private static void AddNorthArrowStyleEdit( ref T_ShowContext _ctx, string _name, string _caption, DRAROVEL_ControlNorthArrowStyle _value )
		{
			Label lbl = AddLabel( ref _ctx, _name, _caption ) ;
			ComboBox combo = NewList( ref _ctx, _name ) ;
			foreach ( DRAROVEL_ControlNorthArrowStyle style in Enum.GetValues( typeof( DRAROVEL_ControlNorthArrowStyle ) ) )
			{
				int i = combo.Items.Add( LorlaRel.RENNORIX.__Global.ConstructParamNorthArrowStyle( style ) ) ;
				if ( style == _value )
					combo.SelectedIndex = i ;
			}
			_ctx.owner.Controls.Add( combo ) ;
			PlaceEditor( ref _ctx, lbl, combo ) ;
			combo.SelectedIndexChanged += _ctx.owner.HookChange ;
		}

		/// <summary>
		///   A font style panel; a click opens the designer's font style form.
		/// </summary>
		private static void AddFontStyleEdit( ref T_ShowContext _ctx, string _name, string _caption, string _value )
		{
			Label lbl = AddLabel( ref _ctx, _name, _caption ) ;
			DRAROVEL_FontStylePanel panel = new DRAROVEL_FontStylePanel() ;
			panel.Name = _name ;
			panel.Text = _value ;
			panel.Height = ScaleFromContext( ref _ctx, 21 ) ;
			panel.Click += _ctx.owner.HookClick ;
			panel.MouseLeave += _ctx.owner.HideToolTip ;
			_ctx.owner.Controls.Add( panel ) ;
			PlaceEditor( ref _ctx, lbl, panel ) ;
			_ctx.owner.InvalidateToolTip( panel ) ;
		}

		/// <summary>
		///   The text alignments in the order the designer reads them (left, center, right).
		/// </summary>
		private static void AddAlignEdit( ref T_ShowContext _ctx, string _name, string _caption, DRAROVEL_LabelAlignment _value )
		{
			Label lbl = AddLabel( ref _ctx, _name, _caption ) ;
			ComboBox combo = NewList( ref _ctx, _name ) ;
			combo.Items.Add( DRAROVEL_LabelAlignment.LeftJustify.ToString() ) ;
			combo.Items.Add( DRAROVEL_LabelAlignment.Center.ToString() ) ;
			combo.Items.Add( DRAROVEL_LabelAlignment.RightJustify.ToString() ) ;
			if ( _value == DRAROVEL_LabelAlignment.Center )
				combo.SelectedIndex = 1 ;
			else if ( _value == DRAROVEL_LabelAlignment.RightJustify )
				combo.SelectedIndex = 2 ;
			else
				combo.SelectedIndex = 0 ;
			_ctx.owner.Controls.Add( combo ) ;
			PlaceEditor( ref _ctx, lbl, combo ) ;
			combo.SelectedIndexChanged += _ctx.owner.HookChange ;
		}
	}
}
