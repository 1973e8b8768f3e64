/*
 * Edits the time-of-day part of a DateTime through a text box, optionally flanked by up and down
 * spin buttons in a docked container. The shown text is built from a list of segments parsed from
 * a format string: hour, minute, second, AM/PM designator, time separator and literal text. All
 * segments share one TimePickerState that holds hour, minute, second and the cleared and
 * pending-commit flags, while the element keeps the last committed value in _time. Keys, spin
 * clicks and the mouse wheel act on the selected segment, which edits a temporary value and writes
 * it into the shared state on commit; ModifyText then rebuilds the text and reselects that
 * segment. Return or validation copies the state into _time, and Escape reloads the state from
 * _time.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;

/// <summary>
/// The date part is dropped when a value is set; when the value is read, the date comes from
/// RetrieveDate.
/// </summary>
internal class TimePickerElement : XInputElement
{
	private DockPanel _container;
	private InputTextBoxElement _updownTextBox;
	private DockPanel _spinPanel;
	private HotRepeatButton _spinUpButton;
	private HotRepeatButton _spinDownButton;
	private RowPanel _spinUpElement;
	private RowPanel _spinDownElement;
	private HorizontalAlignment _textAlign;
	/// <summary>
	/// Last committed value. The TimeValue setter and CommitTextToValue both store it with year 1,
	/// month 1, day 1, so only its time of day carries meaning.
	/// </summary>
	private DateTime _time;
	/// <summary>
	/// Working state shared by every segment; ParseFormat points each segment's state field at this
	/// same instance, so a commit in one segment is seen by the others on the next ModifyText.
	/// </summary>
	private TimePickerState _info;

	/// <summary>
	/// Differs from Unknown only while ModifyText assigns the text box's Text. This lets
	/// OnTextFieldTextChanged tell its own rewrites apart from user typing or pasting, which must
	/// be reparsed.
	/// </summary>
	private DateTimeTextChangeMode _textUpdateMode = DateTimeTextChangeMode.Unknown;
	/// <summary>
	/// Kept in step with _selectedFieldIndex by the Select* methods; null means no segment is being
	/// edited. TryKeepValue clears this field but leaves the index as it was.
	/// </summary>
	private TimeSegment _selectedField;
	private string _format = string.Empty;
	/// <summary>
	/// Segments in display order. Appending each one in turn yields the full text, and each segment
	/// records its own start and length within that text.
	/// </summary>
	private List<TimeSegment> _fields = new List<TimeSegment>();
	private int _selectedFieldIndex = -1;

	/// <summary>
	/// The state starts cleared, because the TimePickerState constructor calls SetTime with isEmpty
	/// true; _time starts at InputUtil.TimeAsDateTime.
	/// </summary>
	internal TimePickerElement( InputTimePicker owner )
		: base( owner )
	{
		_time = InputUtil.TimeAsDateTime;
		_info = new TimePickerState();
	}

	/// <summary>
	/// Builds the element tree: the container docks the spin panel to the right and the text box to
	/// fill, and each spin button hosts one arrow row panel. This must run before any property that
	/// reads the child fields.
	/// </summary>
	protected override void Initialize()
	{
		base.Initialize();
		_container = new InputElementDock( this );
		_updownTextBox = new InputTextBoxElement( this );
		_spinPanel = new DockPanel();
		_spinUpButton = new HotRepeatButton();
		_spinUpButton.Click += this.OnSpinUp;
		// Repeat timing defaults for both buttons; SpinDelay and SpinInterval later write the same
		// value to both.
		_spinUpButton.Delay = 500;
		_spinUpButton.Interval = 150;
		_spinDownButton = new HotRepeatButton();
		_spinDownButton.Click += this.OnSpinDown;
		_spinDownButton.Delay = 500;
		_spinDownButton.Interval = 150;
		_spinUpElement = new RowPanel();
		_spinDownElement = new RowPanel();

		_spinPanel.AddChild( _spinUpButton, DockStyle.Top );
		_spinPanel.AddChild( _spinDownButton, DockStyle.Bottom );
		_spinUpButton.Children.Add( _spinUpElement );
		_spinDownButton.Children.Add( _spinDownElement );

		_container.AddChild( _spinPanel, DockStyle.Right );
		_container.AddChild( _updownTextBox, DockStyle.Fill );

		this.Children.Add( _container );

		// The inner text box is kept single line and passes Tab and Return on, and all of its
		// input events are routed to the handlers below.
		TextBox textField = _updownTextBox.TextBox;
		textField.AcceptsTab = false;
		textField.TabStop = false;
		textField.AcceptsReturn = false;
		textField.Multiline = false;
		textField.Click += this.OnTextFieldClick;
		textField.DoubleClick += this.OnTextFieldDoubleClick;
		textField.TextChanged += this.OnTextFieldTextChanged;
		textField.GotFocus += this.OnTextFieldGotFocus;
		textField.LostFocus += this.OnTextFieldLostFocus;
		textField.KeyDown += this.OnTextFieldKeyDown;
		textField.KeyUp += this.OnTextFieldKeyUp;
		textField.KeyPress += this.OnTextFieldKeyPress;
		textField.MouseDown += this.OnTextFieldMouseDown;
		textField.MouseMove += this.OnTextFieldMouseMove;
		textField.MouseUp += this.OnTextFieldMouseUp;
	}

	protected override Control HostedControl
	{
		get { return _updownTextBox.TextBox; }
	}

	internal DateTime TimeValue
	{
		get
		{
			// Reading commits the selected segment's typed digits through CurrentTimeOfDay first.
			// For example, a bound date at midnight plus 14:30:00 gives that date at 14:30.
			return this.RetrieveDate().Add( this.CurrentTimeOfDay );
		}
		set
		{
			// Ends the current segment edit without committing, so half-typed digits do not
			// overwrite the value being set, and then keeps only the time of day on a year-1 date.
			this.TryKeepValue( false );
			DateTime nullDate = new DateTime( 1, 1, 1, 0, 0, 0, 0 );
			value = nullDate.Add( value.TimeOfDay );
			this.IsFocusSuppressed = false;
			// UpdateFields passes IsFocusSuppressed, which is false here, to SetTime as isEmpty,
			// and then rewrites the text.
			_time = value;
			this.UpdateFields();
		}
	}

	internal TimeSpan CurrentTimeOfDay
	{
		get
		{
			// Passing false keeps IsDirty set, so the segment still shows its digits as typed.
			// When the state is cleared, ToDateTime returns MinValue and the result is a zero
			// TimeSpan.
			if ( _selectedField != null )
				_selectedField.CommitValue( false );
			return _info.ToDateTime().TimeOfDay;
		}
	}

	internal bool HasValue
	{
		get
		{
			// Returns IsFocusSuppressed unless IsHoverPending or IsScrollingIntoView is set; in
			// those two cases it returns the state's isCleared flag instead.
			return !this.IsHoverPending && !this.IsScrollingIntoView ? this.IsFocusSuppressed : _info.isCleared;
		}
		set
		{
			this.TryKeepValue( false );
			// _time is reset to InputUtil.TimeAsDateTime only when the flag goes from true to
			// false. The new flag then reaches SetTime as the isEmpty argument through
			// UpdateFields.
			if ( this.IsFocusSuppressed && !value )
				_time = InputUtil.TimeAsDateTime;
			this.IsFocusSuppressed = value;
			this.UpdateFields();
		}
	}

	internal string CustomFormat
	{
		get { return _format; }
		set
		{
			// Null is stored as an empty string, which ParseFormat treats like "t" and replaces
			// with the culture's short time pattern.
			if ( value == null )
				value = string.Empty;

			if ( value != _format )
			{
				_format = value;
				// While notifications are suppressed the segments are not rebuilt, but the
				// format-changed notification is still raised.
				if ( !InputComponent.SuppressNotifications )
					this.ParseFormat();
				TimePicker.OnCustomFormatChanged();
			}
		}
	}

	internal bool ReadOnly
	{
		get { return _updownTextBox.ReadOnly; }
		set
		{
			// Disabling the spin panel keeps the buttons from changing a read-only value; the
			// getter reads only the text box.
			_spinPanel.Enabled = !value;
			_updownTextBox.ReadOnly = value;
		}
	}

	internal bool ShowSpinButtons
	{
		get { return _spinPanel.Visible; }
		set
		{
			// The theme is reapplied only on a real change, because ApplyStyles picks different
			// styles depending on whether the spin panel is visible.
			if ( _spinPanel.Visible != value )
			{
				_spinPanel.Visible = value;
				this.ReapplyTheme();
			}
		}
	}

	internal int SpinDelay
	{
		get { return _spinUpButton.Delay; }
		set
		{
			_spinUpButton.Delay = value;
			_spinDownButton.Delay = value;
		}
	}

	internal int SpinInterval
	{
		get { return _spinUpButton.Interval; }
		set
		{
			_spinUpButton.Interval = value;
			_spinDownButton.Interval = value;
		}
	}

	internal HorizontalAlignment TextAlignment
	{
		get { return _textAlign; }
		set
		{
			if ( _textAlign != value )
			{
				// The new alignment takes effect when ReapplyTheme runs ApplyStyles, which maps it
				// to a content alignment.
				_textAlign = value;
				this.ReapplyTheme();
			}
		}
	}

	internal DateTimeFormatInfo FormatInfo
	{
		// This is the state's own copy of the current culture's format info;
		// OnTextFieldTextChanged parses typed text with it.
		get { return _info.DateFormatInfo; }
	}

	internal TextBox EditBox
	{
		get { return _updownTextBox.TextBox; }
	}

	internal string EditorText
	{
		// The editor text is stored as the inner text box's cue banner.
		get { return _updownTextBox.CueBanner; }
		set { _updownTextBox.CueBanner = value; }
	}

	internal InitialSelection InitialSelectionMode
	{
		get { return _updownTextBox.SelectionMode; }
		set { _updownTextBox.SelectionMode = value; }
	}

	internal override int ElementHeight
	{
		// Returns -1 when the container sizes itself; otherwise returns the fixed size. The width
		// property below follows the same rule.
		get { return !_container.AutoHeight ? _container.Height : -1; }
		set { _container.Height = value; }
	}

	internal override int ElementWidth
	{
		get { return !_container.AutoWidth ? _container.Width : -1; }
		set { _container.Width = value; }
	}

	internal override Element LayoutElement
	{
		get { return _container; }
	}

	protected override bool UpdateStyle( DynamicStyle styleItem, Element stateElement )
	{
		// Resolves brushes and glyphs for each named style item from the current element states.
		// It returns true for the names it handles and false for any other name.
		InputStyle style = ( (InputPanelStyles)styleItem.Owner ).InputStyle;
		StyleColorSet cs = style.ColorSet;

		switch ( styleItem.Name )
		{
			case "BoxElement":
				styleItem.Border = new Thickness( 1, 1, 1, 1 );
				if ( !this.IsEnabled )
				{
					styleItem.BorderBrush = cs.GetBrush( StyleColor.BoxDisabledBorder );
					styleItem.BackBrushProvider = cs.GetBrushProvider( StyleColor.BoxDisabledBackground );
				}
				else if ( _container.IsHot || this.IsScrollingIntoView )
				{
					styleItem.BorderBrush = cs.GetBrush( StyleColor.BoxHotBorder );
					styleItem.BackBrushProvider = cs.GetBrushProvider( StyleColor.BoxBackground );
				}
				else
				{
					styleItem.BorderBrush = cs.GetBrush( StyleColor.BoxBorder );
					styleItem.BackBrushProvider = cs.GetBrushProvider( StyleColor.BoxBackground );
				}
				return true;
			case "UpDownTextBox":
				if ( !this.IsEnabled )
				{
					styleItem.ForeColor = cs[StyleColor.BoxDisabledText];
					styleItem.BackBrushProvider = cs.GetBrushProvider( StyleColor.BoxDisabledBackground );
				}
				else
				{
					styleItem.ForeColor = InputComponent.Style.ResolveForeColor( cs[StyleColor.BoxText] );
					styleItem.BackBrushProvider = cs.GetBrushProvider( StyleColor.BoxBackground );
				}
				return true;
			case "SpinPanel":
				if ( _spinPanel.IsEnabled && _spinPanel.IsHot )
					styleItem.BackBrushProvider = cs.GetBrushProvider( StyleColor.BoxHotBorder );
				return true;
			case "SpinUpButton":
				if ( !_spinUpButton.IsEnabled )
					styleItem.BackBrushProvider = cs.GetBrushProvider( StyleColor.BoxDisabledBackground );
				else if ( _spinUpButton.IsPressed )
					styleItem.BackBrushProvider = style.BrushSet.GetBrushProvider( StyleBrush.ButtonPressed );
				else if ( _spinUpButton.IsHot )
					styleItem.BackBrushProvider = style.BrushSet.GetBrushProvider( StyleBrush.ButtonHot );
				else
					styleItem.BackBrushProvider = cs.GetBrushProvider( StyleColor.BoxBackground );
				return true;
			case "SpinDownButton":
				if ( !_spinDownButton.IsEnabled )
					styleItem.BackBrushProvider = cs.GetBrushProvider( StyleColor.BoxDisabledBackground );
				else if ( _spinDownButton.IsPressed )
					styleItem.BackBrushProvider = style.BrushSet.GetBrushProvider( StyleBrush.ButtonPressed );
				else if ( _spinDownButton.IsHot )
					styleItem.BackBrushProvider = style.BrushSet.GetBrushProvider( StyleBrush.ButtonHot );
				else
					styleItem.BackBrushProvider = cs.GetBrushProvider( StyleColor.BoxBackground );
				return true;
			case "SpinUpArrow":
				// The arrow colour is chosen in this order: disabled uses ButtonDisabledBorder,
				// pressed uses ButtonPressedBorder, hot uses ButtonHotBorder, and otherwise Text
				// is used.
				styleItem.BackImage = style.GlyphSet.GetColored( StyleGlyph.SmallArrowUp,
					cs[_spinUpButton.IsEnabled ? _spinUpButton.IsPressed ? StyleColor.ButtonPressedBorder : _spinUpButton.IsHot ? StyleColor.ButtonHotBorder : StyleColor.Text : StyleColor.ButtonDisabledBorder], false );
				return true;
			case "SpinDownArrow":
				styleItem.BackImage = style.GlyphSet.GetColored( StyleGlyph.SmallArrowDown,
					cs[_spinDownButton.IsEnabled ? _spinDownButton.IsPressed ? StyleColor.ButtonPressedBorder : _spinDownButton.IsHot ? StyleColor.ButtonHotBorder : StyleColor.Text : StyleColor.ButtonDisabledBorder], false );
				return true;
		}
		return false;
	}

	internal override void ApplyStyles( InputPanelStyles styles )
	{
		// Styles from the InputPanelStyles set; spin-part styles are assigned only while the spin
		// panel is visible.
		this.ApplyComponentSize();
		InputStyle inputStyle = styles.InputStyle;
		InputStyleAdapter adapter = InputComponent.Style;
		this.Style = adapter.ApplyElementStyle( this, styles[XCoreStyles.TopAlignedContents] );
		_container.Style = styles[XCoreStyles.BoxElement];
		if ( _spinPanel.Visible )
		{
			_spinPanel.Style = styles[XElementStyles.SpinPanel];
			// Width -1 is the same value ElementWidth reports for automatic width.
			_spinUpButton.Width = -1;
			_spinUpButton.Style = styles[XElementStyles.SpinUpButton];
			_spinDownButton.Width = -1;
			_spinDownButton.Style = styles[XElementStyles.SpinDownButton];
			_spinUpElement.Style = styles[XElementStyles.SpinUpArrow];
			// Each arrow element takes the glyph's size, scaled by the style set and inflated by
			// the arrow's own style.
			_spinUpElement.Size = _spinUpElement.Style.Inflate( styles.ScaleSize( inputStyle.GlyphSet.GetSize( StyleGlyph.SmallArrowUp ) ) );
			_spinDownElement.Style = styles[XElementStyles.SpinDownArrow];
			_spinDownElement.Size = _spinDownElement.Style.Inflate( styles.ScaleSize( inputStyle.GlyphSet.GetSize( StyleGlyph.SmallArrowDown ) ) );
		}
		Style style1 = adapter.ApplyFontOverrides( styles[XElementStyles.UpDownTextBox], true );
		// Left, Center and Right map to Near, Center and Far; any other value leaves the style's
		// alignment as it is.
		switch ( this.TextAlignment )
		{
			case HorizontalAlignment.Left:
				style1.HorizontalAlignment = C1.Framework.Alignment.Near;
				break;
			case HorizontalAlignment.Center:
				style1.HorizontalAlignment = C1.Framework.Alignment.Center;
				break;
			case HorizontalAlignment.Right:
				style1.HorizontalAlignment = C1.Framework.Alignment.Far;
				break;
		}
		_updownTextBox.Style = style1;
	}

	internal override void ApplyStyles( StyleHost.StyleSet core )
	{
		this.ApplyComponentSize();
		InputStyleAdapter adapter = InputComponent.Style;
		// Alternate styling path from a core style set. It differs in that the spin buttons take
		// their hot and pressed images from the theme.
		this.Style = adapter.ApplyToAllStates( core[CoreStyles.TopAlignedElement] );
		this.GetPaddedStyle();
		// The container gets a clone, so OnHotChanged can later swap its back image and brush
		// without changing the shared core style.
		_container.Style = core[CoreStyles.UpDownTextBox].Clone();
		InputStyleAdapter set1 = adapter.CreateClone();
		set1.VerticalAlignment = InputContentAlignment.Near;
		switch ( this.TextAlignment )
		{
			case HorizontalAlignment.Left:
				set1.HorizontalAlignment = InputContentAlignment.Near;
				break;
			case HorizontalAlignment.Center:
				set1.HorizontalAlignment = InputContentAlignment.Center;
				break;
			case HorizontalAlignment.Right:
				set1.HorizontalAlignment = InputContentAlignment.Far;
				break;
		}
		if ( !_spinPanel.Visible )
			_updownTextBox.Style = set1.ApplyToAllStates( core[CoreStyles.UpDownTextBoxElementNoUpDown] );
		else
		{
			_updownTextBox.Style = set1.ApplyToAllStates( core[CoreStyles.UpDownTextBoxElement] );
			_spinPanel.Style = core[CoreStyles.OuterElement];
			// Theme images are set on a cloned style, so they go onto this button's copy rather
			// than the core set's style. The button is sized from the scaled hot image.
			_spinUpButton.Style = core[CoreStyles.SpinUpButton].Clone();
			_spinUpButton.Style.Hot.BackImage = core.Theme.SpinUpHotImage;
			_spinUpButton.Style.Pressed.BackImage = core.Theme.SpinUpPressedImage;
			_spinUpButton.Size = core.ScaleSize( core.Theme.SpinUpHotImage.Size );
			_spinDownButton.Style = core[CoreStyles.SpinDownButton].Clone();
			_spinDownButton.Style.Hot.BackImage = core.Theme.SpinDownHotImage;
			_spinDownButton.Style.Pressed.BackImage = core.Theme.SpinDownPressedImage;
			_spinDownButton.Size = core.ScaleSize( core.Theme.SpinDownHotImage.Size );
			_spinUpElement.Style = core[CoreStyles.SpinUpArrow];
			_spinUpElement.Size = core.ScaleSize( _spinUpElement.Style.BackImage.Size );
			_spinDownElement.Style = core[CoreStyles.SpinDownArrow];
			_spinDownElement.Size = core.ScaleSize( _spinDownElement.Style.BackImage.Size );
		}
	}

	protected override void LayoutChildren( Graphics g )
	{
		if ( _spinPanel.Visible )
		{
			// This flag is set before base layout because the spin heights are assigned below,
			// after the container height is known.
			_spinUpButton.SetFlags( ElementFlags.NoDockAutoHeightUsed, true );
			_spinDownButton.SetFlags( ElementFlags.NoDockAutoHeightUsed, true );
			_spinPanel.SetFlags( ElementFlags.NoDockAutoHeightUsed, true );
		}
		base.LayoutChildren( g );

		if ( _spinPanel.Visible )
		{
			int cch;

			// With the focus border, the panel height is the container's inner height, and the
			// buttons share the panel's inner height minus one pixel, with the up button taking
			// the larger half. For example, 21 pixels gives the up button 11 and the down button
			// 10.
			if ( this.IsPanelFocusBorderEnabled )
			{
				cch = _container.Height;
				cch = _container.Style.DeflateHeight( cch );
				_spinPanel.Height = cch;
				// deflate height for the spin panel's border and leave one pixel spare
				cch = _spinPanel.Style.DeflateHeight( cch ) - 1;

				_spinUpButton.Height = cch - ( cch >> 1 );
				_spinDownButton.Height = cch >> 1;
			}
			else
			{
				// Without the focus border, both buttons get half of the panel height and an odd
				// pixel is dropped; for example, 21 gives 10 and 10.
				int HalfHeight = _spinPanel.Height >> 1;
				_spinDownButton.Height = HalfHeight;
				_spinUpButton.Height = HalfHeight;
			}

		}
	}

	internal override void OnHotChanged()
	{
		// With the focus border, repainting is enough, because UpdateStyle derives the colours
		// from the current state.
		if ( this.IsPanelFocusBorderEnabled )
			this.Invalidate();
		else
		{
			// Otherwise the container, text box and spin buttons switch between the hot and normal
			// UpDownTextBox entries of the panel's PointerState set. This needs both the panel and
			// the text box style to exist.
			BrataRel panel = InputComponent.InputPanel;
			if ( panel != null && _updownTextBox.Style != null )
			{
				StyleHost.StyleSet styles = panel.PointerState;
				C1.Framework.Style updownTextBoxElement = styles[CoreStyles.UpDownTextBox];
				bool spinPanelVisible = _spinPanel.Visible;
				if ( _container.IsHot || this.IsScrollingIntoView )
				{
					_container.Style.BackImage = updownTextBoxElement.Hot.BackImage;
					_container.Style.BackBrush = updownTextBoxElement.Hot.BackBrush;
					_updownTextBox.Style.BackBrush = updownTextBoxElement.Hot.BackBrush;
					if ( spinPanelVisible )
					{
						_spinUpButton.Style.BackImage = styles.Theme.SpinUpEditorHotImage;
						_spinDownButton.Style.BackImage = styles.Theme.SpinDownEditorHotImage;
					}
				}
				else
				{
					_container.Style.BackImage = updownTextBoxElement.BackImage;
					_container.Style.BackBrush = updownTextBoxElement.BackBrush;
					_updownTextBox.Style.BackBrush = updownTextBoxElement.BackBrush;
					if ( spinPanelVisible )
					{
						// Clearing the image leaves the button showing its normal style again.
						_spinUpButton.Style.BackImage = null;
						_spinDownButton.Style.BackImage = null;
					}
				}
				this.Invalidate();
			}
		}
	}

	protected override void OnStateChanged( ElementFlags flags )
	{
		// Repaints when Enabled agrees with the flags, that is, enabled with NotEnabled clear or
		// disabled with it set. The null check covers calls made before Initialize.
		if ( _updownTextBox != null && this.Enabled != ( ( flags & ElementFlags.NotEnabled ) == ElementFlags.NotEnabled ) )
			this.Invalidate();
	}

	public override void OnValidating( CancelEventArgs args )
	{
		// Commits the selected segment's edit first, so typed digits become part of the pending
		// state that is about to be validated.
		this.TryKeepValue( true );
		this.Validated = true;
		// Base validation runs only when a commit is pending or IsClickPending is set; otherwise
		// the element just stays marked as validated.
		if ( _info.isPendingCommit || this.IsClickPending )
		{
			this.IsClickPending = false;
			base.OnValidating( args );
			if ( args.Cancel )
			{
				// On cancel, the pending-click flag is set again and Validated is cleared, so the
				// next attempt validates again.
				this.IsClickPending = true;
				this.Validated = false;
			}
			else if ( _info.isPendingCommit )
				this.CommitTextToValue();
		}
	}

	public override bool IsInputKey( Keys keyData )
	{
		// While editable, the arrow, Delete, Home and End keys are claimed, so they reach
		// OnTextFieldKeyDown instead of moving focus.
		if ( !this.ReadOnly )
		{
			switch ( keyData )
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Delete:
				case Keys.Home:
				case Keys.End:
					return true;
			}
		}

		// Return and Escape are claimed only while IsScrollingIntoView is set and a change is
		// pending, so the save and cancel handling in KeyDown receives them.
		if ( this.IsScrollingIntoView && _info.isPendingCommit )
		{
			if ( keyData == Keys.Return || keyData == Keys.Escape )
				return true;
		}
		return base.IsInputKey( keyData );
	}

	public override void OnGotFocus( EventArgs e )
	{
		base.OnGotFocus( e );
		BrataRel panel = this.HostControl as BrataRel;
		// The component's GotFocus is raised unless the host panel reports a pending lost focus;
		// focus is then passed to the inner text box.
		if ( panel == null || !panel.IsLostFocusPending )
			InputComponent.RaiseGotFocus();
		_updownTextBox.TextBox.Focus();
	}

	public override void OnLostFocus( EventArgs e )
	{
		this.RaiseLostFocus( e );
		InputComponent.RaiseLostFocus();
	}

	internal override bool TryHandleMouseDown( MouseEventArgs e )
	{
		// Uses the wheel Delta: a negative value spins down, a positive value spins up, and zero
		// returns false without spinning.
		if ( e.Delta < 0 )
			return this.SpinDown();
		return e.Delta > 0 && this.SpinUp();
	}

	internal override void OnLayoutChanged()
	{
		// ParseFormat reapplies the current culture, so relayout also picks up culture changes to
		// the patterns and separator.
		this.ParseFormat();
	}

	private InputTimePicker TimePicker
	{
		get { return (InputTimePicker)this.InputComponent; }
	}

	internal void StepUp()
	{
		// The +1 step is offered to OnSpinButtonClick handlers first; if a handler sets Handled,
		// nothing spins. Spinning also requires TryFocus to succeed. StepDown does the same with
		// -1.
		SpinButtonClickEventArgs args = new SpinButtonClickEventArgs( 1 );
		this.TimePicker.OnSpinButtonClick( args );
		if ( !args.Handled && this.TryFocus( false ) )
			this.SpinUp();
	}

	internal void StepDown()
	{
		SpinButtonClickEventArgs args = new SpinButtonClickEventArgs( -1 );
		this.TimePicker.OnSpinButtonClick( args );
		if ( !args.Handled && this.TryFocus( false ) )
			this.SpinDown();
	}

	private bool SpinUp()
	{
		bool rslt = false;
		if ( !this.ReadOnly )
		{
			// On a cleared value, CheckCommitNull fills in the current time and the step is
			// skipped, so the first spin shows now rather than now plus one.
			bool needCommitNull = this.CheckCommitNull();
			// With no selection, the first editable segment receives the step.
			if ( _selectedField == null )
				this.SelectFirstField();

			if ( !needCommitNull && _selectedField != null )
				_selectedField.Increment();

			this.ModifyText( DateTimeTextChangeMode.ValueUpdated );

			// Returns true whenever the element is editable, even when no editable segment exists.
			rslt = true;
		}
		return rslt;
	}

	private bool SpinDown()
	{
		bool rslt = false;
		if ( !this.ReadOnly )
		{
			bool needCommitNull = this.CheckCommitNull();
			if ( _selectedField == null )
				this.SelectFirstField();

			if ( !needCommitNull && _selectedField != null )
				_selectedField.Decrement();

			this.ModifyText( DateTimeTextChangeMode.ValueUpdated );

			rslt = true;
		}
		return rslt;
	}

	private void CommitTextToValue()
	{
		// Copies the working state into the committed value: when cleared, _time becomes MinValue.
		// TextUpdated mode keeps the text rewrite from raising OnValueChanged again before
		// ChangeCommitted is raised.
		this.IsFocusSuppressed = _info.isCleared;
		_time = _info.ToDateTime();
		_info.isPendingCommit = false;
		this.ModifyText( DateTimeTextChangeMode.TextUpdated );
		InputComponent.RaiseChangeCommitted();
	}

	private void RestoreLastValue()
	{
		// UpdateFields reloads the state from _time through SetTime, which also clears
		// isPendingCommit.
		this.UpdateFields();
		InputComponent.RaiseChangeCanceled();
		_updownTextBox.ApplyInitialSelection();
	}

	private DateTime RetrieveDate()
	{
		object dataSource = null;
		string dataMember = null;

		// Uses the first active "BoundValue" binding on this component; without one, the date
		// falls back to year 1.
		foreach ( Binding binding in this.InputComponent.DataBindings )
		{
			if ( binding.PropertyName == "BoundValue" && binding.IsBinding )
			{
				dataSource = binding.DataSource;
				BindingMemberInfo memberinfo = binding.BindingMemberInfo;
				dataMember = memberinfo.BindingMember;
				break;
			}
		}

		if ( dataSource != null && dataMember != null )
		{
			BrataRel panel = this.InputComponent.InputPanel;
			if ( panel != null )
			{
				// Looks on the same panel for a date picker bound (BoundValue or Value) to the
				// same data source object, compared by reference, and the same member name. The
				// first match supplies its date, or today's date when it has no value.
				for ( int i = 0; i < panel.Items.Count; i++ )
				{
					InputDatePicker item = panel.Items[i] as InputDatePicker;
					if ( item != null )
					{
						bool isMatch = false;
						foreach ( Binding binding in item.DataBindings )
						{
							if ( binding.IsBinding )
							{
								if ( binding.PropertyName == "BoundValue" || binding.PropertyName == "Value" )
								{
									object ds = binding.DataSource;
									BindingMemberInfo memberinfo = binding.BindingMemberInfo;
									string dm = memberinfo.BindingMember;
									if ( ds == dataSource && dm == dataMember )
									{
										isMatch = true;
										break;
									}
								}
							}
						}
						if ( isMatch )
						{
							return item.ValueIsNull ? DateTime.Now.Date : item.Value.Date;
						}
					}
				}

				// Without a matching picker, the binding manager's current item is used when it is
				// a DateTime.
				BindingManagerBase manager = panel.BindingContext[dataSource, dataMember];
				if ( manager != null && manager.Current is DateTime )
					return ( (DateTime)manager.Current ).Date;
			}
		}
		return new DateTime( 1, 1, 1, 0, 0, 0, 0 );
	}

	private bool CheckCommitNull()
	{
		bool rslt = false;
		// Only a cleared, editable value is filled with the current time and marked pending. The
		// true result tells SpinUp and SpinDown to skip their step.
		if ( _info.isCleared && !this.ReadOnly )
		{
			_info.StoreTime( DateTime.Now );
			_info.isCleared = false;
			_info.isPendingCommit = true;
			rslt = true;
		}
		return rslt;
	}

	private void UpdateFields()
	{
		// The IsFocusSuppressed flag is passed as the isEmpty argument, so it decides whether the
		// state shows as cleared.
		_info.SetTime( _time, this.IsFocusSuppressed );
		this.ModifyText( DateTimeTextChangeMode.ValueUpdated );
	}

	private void ModifyText( DateTimeTextChangeMode mode )
	{
		// A cleared state shows as empty text, and the selection is left as the text box sets it.
		if ( _info.isCleared )
		{
			_textUpdateMode = mode;
			_updownTextBox.Text = string.Empty;
			_textUpdateMode = DateTimeTextChangeMode.Unknown;
			return;
		}

		StringBuilder sb = new StringBuilder();
		// Each segment writes its text and records its start and length. For example, "HH:mm" at
		// 9:05 with a ':' separator gives "09" at 0 with length 2, ":" at 2, and "05" at 3 with
		// length 2.
		for ( int index = 0; index < _fields.Count; index++ )
			_fields[index].AppendTo( sb );

		// The mode is set only around the assignment, so the TextChanged it fires can tell this
		// rewrite from user input.
		_textUpdateMode = mode;
		_updownTextBox.Text = sb.ToString();
		_textUpdateMode = DateTimeTextChangeMode.Unknown;

		// Re-selects the edited segment's range, so the next keystroke replaces it; otherwise the
		// caret goes to position 0.
		if ( _selectedField != null )
			this.EditBox.Select( _selectedField.start, _selectedField.length );
		else
			this.EditBox.Select( 0, 0 );
	}

	private void ParseFormat()
	{
		// Takes a fresh copy of the current culture before choosing patterns, so "t" and "T"
		// follow the culture in effect now.
		_info.ApplyCulture( CultureInfo.CurrentCulture );

		this.TimePicker.OnFormatChanged();

		string format = _format;
		// Empty and "t" use the short time pattern and "T" uses the long time pattern; any other
		// string is read as a custom pattern.
		if ( format.Length == 0 || format == "t" )
			format = _info.DateFormatInfo.ShortTimePattern;
		else if ( format == "T" )
			format = _info.DateFormatInfo.LongTimePattern;

		_fields.Clear();
		StringBuilder formatString = new StringBuilder( format );
		StringBuilder literalBuilder = new StringBuilder( 30 );
		TimeSegment segment;

		int formatStringLength = formatString.Length;

		// Each pass builds one segment from the front of the pattern and then removes the field
		// characters it consumed.
		while ( formatStringLength > 0 )
		{
			// A '%' before 't' or 'T' is dropped, so "%t" yields a one-letter designator; any
			// other '%' is read as literal text.
			if ( formatString[0] == '%' && formatStringLength > 1 )
			{
				if ( formatString[1] == 't' || formatString[1] == 'T' )
				{
					formatString.Remove( 0, 1 );
					formatStringLength--;
				}
			}
			// Counts a run of the same letter. A run longer than one means a leading zero for h,
			// H, m and s, while a single t means a short designator. For example, "h:mm tt" gives
			// hour (12-hour, no zero), separator, minute (with zero), literal " " and full
			// designator.
			int field = 1;
			switch ( formatString[0] )
			{
				// 12-hour field.
				case 'h':
					while ( field < formatStringLength && formatString[field] == 'h' )
						field++;
					segment = new HourSegment( false, field > 1 );
					break;
				// 24-hour field.
				case 'H':
					while ( field < formatStringLength && formatString[field] == 'H' )
						field++;
					segment = new HourSegment( true, field > 1 );
					break;
				// minute field.
				case 'm':
					while ( field < formatStringLength && formatString[field] == 'm' )
						field++;
					segment = new MinuteSegment( field > 1 );
					break;
				// second field.
				case 's':
					while ( field < formatStringLength && formatString[field] == 's' )
						field++;
					segment = new SecondSegment( field > 1 );
					break;
				// AM/PM field designator.
				case 't':
					while ( field < formatStringLength && formatString[field] == 't' )
						field++;
					segment = new AmPmSegment( field == 1 );
					break;
				// time separator
				case ':':
					segment = new TimeSeparatorSegment();
					break;

				default:
					literalBuilder.Length = 0;
					field = 0;
					// A literal runs up to the next field letter, ':' or '%'. The field > 0 test
					// makes the first character always count, so the loop always moves forward.
					while ( field < formatStringLength )
					{
						char ch = formatString[field];
						if ( field > 0 && ( ch == 'h' || ch == 'H' || ch == 'm' || ch == 's' || ch == 't' || ch == ':' || ch == '%' ) )
							break;
						field++;
						// A backslash takes the next character as literal text.
						if ( ch == '\\' && field < formatStringLength )
						{
							literalBuilder.Append( formatString[field] );
							field++;
						}
						else if ( ch == '\"' )
						{
							// Quoted text is copied without its quotes; an unterminated quote
							// takes the rest of the pattern.
							while ( field < formatStringLength && formatString[field] != '\"' )
							{
								literalBuilder.Append( formatString[field] );
								field++;
							}
							if ( field < formatStringLength )
								field++;
						}
						else if ( ch == '\'' )
						{
							while ( field < formatStringLength && formatString[field] != '\'' )
							{
								literalBuilder.Append( formatString[field] );
								field++;
							}
							if ( field < formatStringLength )
								field++;
						}
						else
							literalBuilder.Append( ch );
					}
					segment = new LiteralSegment( literalBuilder.ToString() );
					break;
			}
			segment.state = _info;
			_fields.Add( segment );
			formatString.Remove( 0, field );
			formatStringLength -= field;
		}
		// The old selection pointed into the discarded list, so it is reset before the text is
		// rebuilt.
		_selectedFieldIndex = -1;
		_selectedField = null;

		this.ModifyText( DateTimeTextChangeMode.TextUpdated );
	}

	private void TryKeepValue( bool release )
	{
		// With release true, the segment's temporary value is written into the state; with false,
		// it is dropped. Either way, the selection is cleared.
		if ( _selectedField != null )
		{
			_selectedField.EndEdit( release );
			_selectedField = null;
		}
	}

	private void SelectFirstField()
	{
		// Picks the first editable segment and starts editing it. Literal-only formats end with no
		// selection. It does not end the previous edit, so callers run TryKeepValue first when one
		// may be active. SelectLastField below does the same from the end.
		for ( int index = 0; index < _fields.Count; index++ )
		{
			_selectedField = _fields[index];
			if ( _selectedField.IsEditable )
			{
				_selectedFieldIndex = index;
				_selectedField.BeginEdit();
				return;
			}
		}
		_selectedFieldIndex = -1;
		_selectedField = null;
	}

	private void SelectLastField()
	{
		for ( int index = _fields.Count - 1; index >= 0; index-- )
		{
			_selectedField = _fields[index];
			if ( _selectedField.IsEditable )
			{
				_selectedFieldIndex = index;
				_selectedField.BeginEdit();
				return;
			}
		}
		_selectedFieldIndex = -1;
		_selectedField = null;
	}

	private void SelectNextField( bool cycle )
	{
		// With no selection, this starts at the first editable segment.
		if ( _selectedField == null )
		{
			this.SelectFirstField();
			return;
		}
		for ( int i = _selectedFieldIndex + 1; i < _fields.Count; i++ )
		{
			if ( _fields[i].IsEditable )
			{
				this.TryKeepValue( true );
				_selectedField = _fields[i];
				_selectedFieldIndex = i;
				_selectedField.BeginEdit();
				return;
			}
		}
		// Past the last editable segment, cycle true wraps to the first one, and false re-selects
		// the last one. For example, typing a complete minute in "HH:mm" leaves minute selected.
		this.TryKeepValue( true );
		if ( cycle )
			this.SelectFirstField();
		else
			this.SelectLastField();
	}

	private void SelectPrevField( bool cycle )
	{
		if ( _selectedField == null )
		{
			this.SelectLastField();
			return;
		}
		// Mirror image of SelectNextField: cycle true wraps to the last editable segment, and
		// false stays at the first.
		for ( int i = _selectedFieldIndex - 1; i >= 0; i-- )
		{
			if ( _fields[i].IsEditable )
			{
				this.TryKeepValue( true );
				_selectedField = _fields[i];
				_selectedFieldIndex = i;
				_selectedField.BeginEdit();
				return;
			}
		}
		this.TryKeepValue( true );
		if ( cycle )
			this.SelectLastField();
		else
			this.SelectFirstField();
	}

	private void SelectFieldFromPos( int textPos )
	{
		int fieldPos = 0;
		for ( int index = 0; index < _fields.Count; index++ )
		{
			TimeSegment field = _fields[index];
			// Uses running end offsets, so a caret on a boundary belongs to the segment on its
			// left. With "09:05", position 2 picks the hour; position 3 lands on ':', which is not
			// editable, so the scan goes on to the minute.
			fieldPos += field.length;
			if ( textPos <= fieldPos )
			{
				if ( field.IsEditable )
				{
					// Clicking the segment already being edited keeps its typed digits and edit
					// state.
					if ( (object)field == (object)_selectedField )
						break;
					this.TryKeepValue( true );
					_selectedField = field;
					_selectedFieldIndex = index;
					_selectedField.BeginEdit();
					break;
				}
			}
		}
		// The text is rewritten even when nothing was hit, which restores the segment highlight
		// over the text box's own selection.
		this.ModifyText( DateTimeTextChangeMode.TextUpdated );
	}

	private void HandleTimePickerValidation( bool perform )
	{
		this.Validated = true;
		CancelEventArgs args = new CancelEventArgs( false );
		InputComponent.RaiseValidating( args );
		// On cancel, nothing is committed and Validated is not raised.
		if ( args.Cancel )
		{
			this.Validated = false;
			return;
		}
		if ( perform )
		{
			this.CommitTextToValue();
			_updownTextBox.ApplyInitialSelection();
		}
		InputComponent.RaiseValidated( EventArgs.Empty );
	}

	private void OnSpinUp( object sender, EventArgs e )
	{
		this.StepUp();
	}

	private void OnSpinDown( object sender, EventArgs e )
	{
		this.StepDown();
	}

	private void OnTextFieldClick( object sender, EventArgs e )
	{
		InputComponent.RaiseClick( true );
	}

	private void OnTextFieldDoubleClick( object sender, EventArgs e )
	{
		InputComponent.RaiseDoubleClick( true );
	}

	private void OnTextFieldTextChanged( object sender, EventArgs e )
	{
		InputComponent.RaiseTextChanged();
		// Only Unknown mode means the user changed the text directly, so the whole text is
		// reparsed; ValueUpdated only raises OnValueChanged, and TextUpdated does nothing more.
		if ( _textUpdateMode == DateTimeTextChangeMode.Unknown )
		{
			string text = this.EditBox.Text;
			if ( text.Length == 0 )
			{
				// While IsScrollingIntoView is set, emptied text becomes a pending cleared state;
				// otherwise HasValue is set to true.
				if ( this.IsScrollingIntoView )
				{
					// reset to predefined empty value.
					this.TryKeepValue( false );
					_info.isCleared = true;
					_info.isPendingCommit = true;
					TimePicker.OnValueChanged();
				}
				else
					this.HasValue = true;
			}
			else
			{
				DateTime dt;
				// NoCurrentDateDefault gives a year-1 date when the text holds only a time, which
				// matches how values are stored here.
				if ( DateTime.TryParse( text, this.FormatInfo, DateTimeStyles.NoCurrentDateDefault, out dt ) )
				{
					if ( this.IsScrollingIntoView )
					{
						// keep the input pending until it is validated.
						this.TryKeepValue( false );
						_info.SetTime( dt, false );
						_info.isPendingCommit = true;
						TimePicker.OnValueChanged();
						_updownTextBox.ApplyInitialSelection();
					}
					else
						this.TimeValue = dt;
				}
				else
					this.ModifyText( DateTimeTextChangeMode.TextUpdated );
			}
		}
		else if ( _textUpdateMode == DateTimeTextChangeMode.ValueUpdated )
			TimePicker.OnValueChanged();
	}

	private void OnTextFieldKeyDown( object sender, KeyEventArgs e )
	{
		InputComponent.RaiseKeyDown( e );
		// Component KeyDown handlers run first and can suppress the built-in keys by setting
		// Handled.
		if ( !e.Handled )
		{
			Keys key = e.KeyData;
			switch ( key )
			{
				case Keys.Return:
					{ // Save
						// Commits the segment, then validates and commits only if a change is
						// pending.
						this.TryKeepValue( true );
						if ( _info.isPendingCommit )
							this.HandleTimePickerValidation( true );
						e.Handled = true;
					}
					break;
				case Keys.Escape:
					{ // Cancel 
						// Drops the segment edit; a pending change is then reloaded from _time,
						// and with a pending click the Validating and Validated events are raised
						// without committing.
						this.TryKeepValue( false );
						if ( _info.isPendingCommit )
						{
							this.RestoreLastValue();
							if ( this.IsClickPending )
								this.HandleTimePickerValidation( false );
						}
						e.Handled = true;
					}
					break;
				case Keys.Control | Keys.A:
					{ // Select All
						// Commits the segment, then applies the text box's initial-selection rule
						// instead of selecting a segment.
						this.TryKeepValue( true );
						_updownTextBox.ApplyInitialSelection();
						e.Handled = true;
					}
					break;
				case Keys.Up:
					{ // Up
						this.SpinUp();
						e.Handled = true;
					}
					break;
				case Keys.Down:
					{ // Down
						this.SpinDown();
						e.Handled = true;
					}
					break;
				case Keys.Left:
					{ // Cycle left
						// When read-only, returning without Handled lets the text box move the
						// caret itself. Home and End below follow the same rule.
						if ( this.ReadOnly ) return;
						// Left and Right wrap around the editable segments.
						this.SelectPrevField( true );
						this.ModifyText( DateTimeTextChangeMode.ValueUpdated );
						e.Handled = true;
					}
					break;
				case Keys.Right:
					{ // Cycle right
						if ( this.ReadOnly ) return;
						this.SelectNextField( true );
						this.ModifyText( DateTimeTextChangeMode.ValueUpdated );
						e.Handled = true;
					}
					break;
				case Keys.Home:
					{ // Select first
						if ( this.ReadOnly ) return;
						this.TryKeepValue( true );
						// A cleared value is first filled with the current time, so Home and End
						// have segments to select.
						this.CheckCommitNull();
						this.SelectFirstField();
						this.ModifyText( DateTimeTextChangeMode.ValueUpdated );
						e.Handled = true;
					}
					break;
				case Keys.End:
					{ // Select last
						if ( this.ReadOnly ) return;
						this.TryKeepValue( true );
						this.CheckCommitNull();
						this.SelectLastField();
						this.ModifyText( DateTimeTextChangeMode.ValueUpdated );
						e.Handled = true;
					}
					break;
				case Keys.Delete:
					{ // on Del press, if the whole text is selected
						// Only a selection covering the whole text clears the value, as a pending
						// change. Delete is always marked handled, so a partial selection is never
						// deleted.
						if ( !this.ReadOnly && this.EditBox.SelectionStart == 0 )
						{
							int textLength = this.EditBox.Text.Length;
							if ( textLength > 0 && this.EditBox.SelectionLength == textLength )
							{ // the value is cleared.
								this.TryKeepValue( false );
								_info.isCleared = true;
								_info.isPendingCommit = true;
								this.ModifyText( DateTimeTextChangeMode.ValueUpdated );
							}
						}
						e.Handled = true;
					}
					break;
			}
		}
	}

	private void OnTextFieldKeyPress( object sender, KeyPressEventArgs e )
	{
		InputComponent.RaiseKeyPress( e );
		if ( !e.Handled )
		{
			int keyChar = e.KeyChar;
			switch ( keyChar )
			{
				// Ctrl+A
				case 1:
				// Enter
				case 13:
				// Escape
				case 27:
					{
						e.Handled = true;
						return;
					}
			}

			// Ctrl+C (3) is left to the text box, so copying works even when read-only.
			if ( keyChar != 3 && !this.ReadOnly )
			{
				// On a cleared value, control characters are ignored; any other character first
				// fills in the current time and then goes to the segment.
				if ( !_info.isCleared || !char.IsControl( e.KeyChar ) )
				{
					this.CheckCommitNull();
					if ( _selectedField == null )
						this.SelectFirstField();
					if ( _selectedField != null )
					{
						// Compact keeps the segment selected, Expanded means the segment is
						// complete and selection moves on without wrapping, and Default means the
						// segment ignored the key.
						PanelMode property = _selectedField.HandleKeyPress( e );
						if ( property == PanelMode.Compact )
						{
							_info.isPendingCommit = true;
							e.Handled = true;
						}
						else if ( property == PanelMode.Expanded )
						{
							_info.isPendingCommit = true;
							this.SelectNextField( false );
							e.Handled = true;
						}
						else
						{
							// Backspace on a segment that ignored it is swallowed; other control
							// characters pass to the text box, and the text is not rewritten.
							if ( char.IsControl( e.KeyChar ) )
							{
								if ( keyChar == 8 )
									e.Handled = true;
								return;
							}
							// A printable character that starts the next segment, such as the
							// separator typed after the hour, moves the selection there. Other
							// unhandled printable characters reach the text box, whose TextChanged
							// reparses the text.
							if ( _selectedFieldIndex + 1 < _fields.Count && _fields[_selectedFieldIndex + 1].MatchesChar( e.KeyChar ) )
							{
								// the key starts the next field, thus selecting further
								this.SelectNextField( false );
								e.Handled = true;
							}
						}
					}
					this.ModifyText( DateTimeTextChangeMode.ValueUpdated );
				}
			}
		}
	}

	private void OnTextFieldKeyUp( object sender, KeyEventArgs e )
	{
		InputComponent.RaiseKeyUp( e );
	}

	private void OnTextFieldGotFocus( object sender, EventArgs e )
	{
		// Does nothing when IsFocusRequested is set or TakeFocus returns true.
		if ( this.IsFocusRequested || this.TakeFocus() )
			return;

		if ( !this.IsScrollingIntoView )
		{
			// IsScrollingIntoView is set here and cleared on lost focus, and OnHotChanged updates
			// the visuals to match.
			this.IsScrollingIntoView = true;
			this.OnHotChanged();
		}

		if ( this.IsSettingFocus )
		{
			// When focus is being set, or the mouse is down in the text box, IsValidating is set
			// so mouse up applies the initial selection instead of mouse down selecting a segment.
			this.IsValidating = true;
			return;
		}
		else if ( !InputUtil.IsMouseDownInControl( this.EditBox ) )
		{
			// focused from the keyboard - apply the initial selection.
			_updownTextBox.ApplyInitialSelection();
		}
		else
		{
			// mouse is down - the selection is handled on mouse up.
			this.IsValidating = true;
		}
	}

	private void OnTextFieldLostFocus( object sender, EventArgs e )
	{
		// Leaving commits the segment's typed digits and collapses the selection.
		this.TryKeepValue( true );
		this.EditBox.Select( 0, 0 );
		if ( this.IsScrollingIntoView )
		{
			this.IsScrollingIntoView = false;
			this.OnHotChanged();
		}
	}

	private void OnTextFieldMouseDown( object sender, MouseEventArgs e )
	{
		this.RaisePanelMouseDown( e, this.EditBox );

		this.IsSelectionChanged = false;
		if ( e.Button == MouseButtons.Left )
		{
			// Marks a left press so mouse up knows to finish the selection.
			this.IsLayoutPending = true;
			if ( !this.IsValidating )
			{
				// A double click commits the segment, fills a cleared value with the current time,
				// and applies the initial selection on mouse up.
				if ( e.Clicks > 1 )
				{
					this.TryKeepValue( true );
					if ( this.CheckCommitNull() )
						this.ModifyText( DateTimeTextChangeMode.ValueUpdated );
					_updownTextBox.ApplyInitialSelection();
					this.IsSelectionChanged = true;
					return;
				}
				else if ( !_info.isCleared )
					this.SelectFieldFromPos( this.EditBox.SelectionStart );
			}
		}
	}

	private void OnTextFieldMouseMove( object sender, MouseEventArgs e )
	{
		this.RaisePanelMouseMove( e, this.EditBox );
	}

	private void OnTextFieldMouseUp( object sender, MouseEventArgs e )
	{
		this.RaisePanelMouseUp( e, this.EditBox );

		if ( this.IsLayoutPending && e.Button == MouseButtons.Left )
		{
			this.IsLayoutPending = false;

			// A click that gave focus, or a double click, gets the initial selection; otherwise
			// the text is rewritten, so a drag selection snaps back to the edited segment.
			if ( this.IsValidating || this.IsSelectionChanged )
			{
				_updownTextBox.ApplyInitialSelection();
				this.IsSelectionChanged = false;
			}
			else if ( !_info.isCleared )
				this.ModifyText( DateTimeTextChangeMode.TextUpdated );
		}
		// Always reset, so only the click that gave focus skips segment selection.
		this.IsValidating = false;
	}

	/// <summary>
	/// time holds the last stored full value, and hour, minute and second are its components.
	/// Segments write one component and then rebuild the value through ToDateTime.
	/// </summary>
	private sealed class TimePickerState
	{
		private TextInfo _textInfo;
		private DateTimeFormatInfo _dateTimeFormat;
		internal DateTime time;
		internal int hour;
		internal int minute;
		internal int second;
		internal bool isCleared;
		internal bool isPendingCommit;

		internal TimePickerState()
		{
			this.ApplyCulture( CultureInfo.CurrentCulture );
			this.SetTime( DateTime.MinValue, true );
		}

		internal TextInfo TextInfo
		{
			get { return _textInfo; }
		}

		internal DateTimeFormatInfo DateFormatInfo
		{
			get { return _dateTimeFormat; }
		}

		internal void ApplyCulture( CultureInfo info )
		{
			_textInfo = info.TextInfo;
			// Cloning gives a writable format info independent of the culture object.
			_dateTimeFormat = (DateTimeFormatInfo)info.DateTimeFormat.Clone();
		}

		internal void SetTime( DateTime value, bool isEmpty )
		{
			// Also clears any pending commit, so SetTime marks the state as matching the given
			// value.
			this.StoreTime( value );
			this.isCleared = isEmpty;
			this.isPendingCommit = false;
		}

		internal void StoreTime( DateTime value )
		{
			this.hour = value.Hour;
			this.minute = value.Minute;
			this.second = value.Second;
			this.time = value;
		}

		internal DateTime ToDateTime()
		{
			// A cleared state returns MinValue; otherwise the result is a year-1 date with the
			// stored components and no milliseconds.
			return !this.isCleared ? new DateTime( 1, 1, 1, this.hour, this.minute, this.second, 0 ) : DateTime.MinValue;
		}

		internal bool CharsEqualIgnoreCase( char firstChar, char secondChar )
		{
			// Compares characters case-insensitively by upper-casing both with the culture's
			// TextInfo.
			return firstChar == secondChar || this.TextInfo.ToUpper( firstChar ) == this.TextInfo.ToUpper( secondChar );
		}
	}

	/// <summary>
	/// A segment loads a temporary value from the state in BeginEdit, changes it with Increment,
	/// Decrement or HandleKeyPress, and writes it back in CommitValue. AppendTo records start and
	/// length for selection and hit testing.
	/// </summary>
	private abstract class TimeSegment
	{
		internal TimePickerState state;
		internal int start;
		internal int length;

		/// <summary>
		/// Each constant below is a single-bit mask into this vector, so the flags are independent
		/// booleans.
		/// </summary>
		private BitVector32 m_flags;
		private const int EditableFlag = 0x01;
		private const int HasFocusFlag = 0x02;
		private const int DirtyFlag = 0x04;
		private const int PendingDigitFlag = 0x08;
		private const int Uses24HourClockFlag = 0x10;
		private const int ShowLeadingZeroFlag = 0x20;
		private const int PmFlag = 0x40;
		private const int ShortDesignatorFlag = 0x80;

		internal abstract void AppendTo( StringBuilder sb );

		internal bool IsEditable
		{
			get { return m_flags[EditableFlag]; }
			set { m_flags[EditableFlag] = value; }
		}

		internal bool HasFocus
		{
			get { return m_flags[HasFocusFlag]; }
			set { m_flags[HasFocusFlag] = value; }
		}

		internal bool IsDirty
		{
			get { return m_flags[DirtyFlag]; }
			set { m_flags[DirtyFlag] = value; }
		}

		internal bool HasPendingDigit
		{
			get { return m_flags[PendingDigitFlag]; }
			set { m_flags[PendingDigitFlag] = value; }
		}

		internal bool Uses24HourClock
		{
			get { return m_flags[Uses24HourClockFlag]; }
			set { m_flags[Uses24HourClockFlag] = value; }
		}

		internal bool ShowLeadingZero
		{
			get { return m_flags[ShowLeadingZeroFlag]; }
			set { m_flags[ShowLeadingZeroFlag] = value; }
		}

		internal bool IsPm
		{
			get { return m_flags[PmFlag]; }
			set { m_flags[PmFlag] = value; }
		}

		internal bool UseShortDesignator
		{
			get { return m_flags[ShortDesignatorFlag]; }
			set { m_flags[ShortDesignatorFlag] = value; }
		}

		internal virtual void BeginEdit()
		{
			// BeginEdit clears IsDirty and the pending digit, so the first digit typed replaces
			// the field instead of being appended.
			this.HasFocus = true;
			this.IsDirty = false;
			this.HasPendingDigit = false;
		}

		/// <summary>
		/// Ends editing of the field, optionally committing the edited value.
		/// </summary>
		internal void EndEdit( bool release )
		{
			// release true commits the temporary value; false drops it. The edit flags are cleared
			// in both cases.
			if ( release )
				this.CommitValue( true );
			this.HasFocus = false;
			this.IsDirty = false;
			this.HasPendingDigit = false;
		}

		internal virtual void CommitValue( bool allowDemand )
		{
			// With allowDemand false, IsDirty stays set, so the field keeps showing the digits as
			// typed.
			if ( allowDemand )
				this.IsDirty = false;
			DateTime result;
			// If the components form no valid time, the state falls back to the last stored time.
			// A cleared state yields MinValue, which stores zeros.
			try
			{
				result = this.state.ToDateTime();
			}
			catch ( ArgumentOutOfRangeException )
			{
				result = this.state.time;
			}
			this.state.StoreTime( result );
			this.HasPendingDigit = false;
		}

		/// <summary>
		/// The base segment ignores steps and keys; literal and separator segments keep these
		/// defaults.
		/// </summary>
		internal virtual void Increment()
		{
		}

		internal virtual void Decrement()
		{
		}

		internal virtual PanelMode HandleKeyPress( KeyPressEventArgs keyEvent )
		{
			return PanelMode.Default;
		}

		internal virtual bool MatchesChar( char ch )
		{
			return false;
		}
	}

	/// <summary>
	/// Not editable, because the editable flag is never set; this segment only matters for typing
	/// ahead.
	/// </summary>
	private class LiteralSegment : TimeSegment
	{
		private string _literalString;

		internal LiteralSegment( string value )
		{
			_literalString = value;
		}

		internal override void AppendTo( StringBuilder sb )
		{
			start = sb.Length;
			sb.Append( _literalString );
			length = sb.Length - start;
		}

		internal override bool MatchesChar( char ch )
		{
			// Matches the first character, or, when the literal starts with whitespace, its first
			// non-space character. For example, "  at" matches 'a' or 'A'.
			if ( string.IsNullOrEmpty( _literalString ) )
				return false;
			if ( this.state.CharsEqualIgnoreCase( ch, _literalString[0] ) )
				return true;
			// whitespaces
			if ( char.IsWhiteSpace( _literalString, 0 ) )
			{
				int char_pos = 1, length = _literalString.Length;
				for ( ; char_pos < length && char.IsWhiteSpace( _literalString, char_pos ); char_pos++ ) ;
				if ( char_pos < length && this.state.CharsEqualIgnoreCase( ch, _literalString[char_pos] ) )
					return true;
			}
			return false;
		}
	}

	private class TimeSeparatorSegment : TimeSegment
	{
		internal override void AppendTo( StringBuilder sb )
		{
			start = sb.Length;
			// Uses the culture's separator, not the ':' from the pattern.
			sb.Append( this.state.DateFormatInfo.TimeSeparator );
			length = sb.Length - start;
		}

		internal override bool MatchesChar( char ch )
		{
			string timeSeparator = this.state.DateFormatInfo.TimeSeparator;
			return !string.IsNullOrEmpty( timeSeparator ) && this.state.CharsEqualIgnoreCase( ch, timeSeparator[0] );
		}
	}

	private class HourSegment : TimeSegment
	{
		/// <summary>
		/// _tmpHour is kept as 0 to 23, and _defaultHour is the displayed hour.
		/// </summary>
		private int _tmpHour;
		private int _defaultHour;

		internal HourSegment( bool is24Hour, bool useLeadingZero )
		{
			this.Uses24HourClock = is24Hour;
			this.ShowLeadingZero = useLeadingZero;
			this.IsEditable = true;
		}

		/// <summary>
		/// In 12-hour mode, 0 shows as 12 AM, 12 as 12 PM and 15 as 3 PM, and IsPm is set to match.
		/// </summary>
		private void AdjustTempHour()
		{
			if ( this.Uses24HourClock )
				_defaultHour = _tmpHour;
			else
			{
				if ( _tmpHour < 12 )
				{
					this.IsPm = false;
					_defaultHour = _tmpHour;
				}
				else
				{
					this.IsPm = true;
					_defaultHour = _tmpHour - 12;
				}
				if ( _defaultHour == 0 )
					_defaultHour = 12;
			}
		}

		internal override void AppendTo( StringBuilder sb )
		{
			start = sb.Length;
			// Outside an edit, the hour is refreshed from the state each time the text is built.
			if ( !this.HasFocus )
			{
				_tmpHour = this.state.hour;
				this.AdjustTempHour();
			}
			// The leading zero is left out while dirty, so a first typed "1" shows as "1" rather
			// than "01". The minute and second segments follow the same rule.
			if ( !this.IsDirty && this.ShowLeadingZero && _defaultHour < 10 )
				sb.Append( '0' );
			sb.Append( _defaultHour );
			length = sb.Length - start;
		}

		internal override void BeginEdit()
		{
			base.BeginEdit();
			_tmpHour = this.state.hour;
			this.AdjustTempHour();
		}

		internal override void CommitValue( bool allowDemand )
		{
			if ( this.IsDirty )
			{
				this.state.hour = _tmpHour;
				base.CommitValue( allowDemand );
				_tmpHour = this.state.hour;
				this.AdjustTempHour();
			}
		}

		internal override void Increment()
		{
			// wrap around to 0, instead of 12.
			if ( _tmpHour < 23 )
				this._tmpHour++;
			else
				_tmpHour = 0;

			this.IsDirty = true;
			this.state.isPendingCommit = true;

			this.CommitValue( true );
		}

		internal override void Decrement()
		{
			// wrap around to 23, instead of 12.
			if ( _tmpHour > 0 )
				this._tmpHour--;
			else
				_tmpHour = 23;

			this.IsDirty = true;
			this.state.isPendingCommit = true;

			this.CommitValue( true );
		}

		internal override PanelMode HandleKeyPress( KeyPressEventArgs keyEvent )
		{
			PanelMode rslt = PanelMode.Compact;
			bool finish = false;
			bool evaluateTempHour = true;
			if ( keyEvent.KeyChar >= '0' && keyEvent.KeyChar <= '9' )
			{
				// Subtracting 48, the code of '0', gives the digit's value.
				int lastEditValue = keyEvent.KeyChar - 48;

				// In 12-hour mode, hours past noon are reduced first, so typed digits build on the
				// displayed hour.
				if ( !this.Uses24HourClock && _tmpHour > 12 )
					_tmpHour -= 12;

				int newValue = ( _tmpHour * 10 ) + lastEditValue;
				bool prevWasZero = this.HasPendingDigit;

				// A second digit is appended only when the result stays under 24; otherwise the
				// digit starts over. For example, in 24-hour mode '1' gives 1 (Compact) and then
				// '5' gives 15 (Expanded).
				if ( this.IsDirty && newValue < 24 )
					_tmpHour = newValue;
				else
				{
					_tmpHour = lastEditValue;
					// A leading '0' waits for a second digit: '0' then '7' gives 7, and the
					// pending digit completes the field.
					if ( lastEditValue == 0 )
					{
						prevWasZero = false;
						this.HasPendingDigit = true;
					}
				}
				this.IsDirty = true;
				// A first digit above 2 cannot start a two-digit hour, so the field is complete.
				if ( prevWasZero || _tmpHour > 2 )
				{
					this.HasPendingDigit = false;
					rslt = PanelMode.Expanded;
				}
				finish = true;
			}
			else if ( ( keyEvent.KeyChar == (char)8 ) && this.IsDirty )
			{
				this.HasPendingDigit = false;

				// Backspace works on the displayed hour: values above 10 drop their last digit,
				// for example 15 becomes 1, and other values revert to the state's hour.
				if ( !this.Uses24HourClock )
					_tmpHour = _defaultHour;

				if ( _tmpHour > 10 )
				{
					_tmpHour /= 10;
					finish = true;
				}
				else
				{
					this.IsDirty = false;
					_tmpHour = this.state.hour;
				}
			}
			else
			{
				evaluateTempHour = false;
				rslt = PanelMode.Default;
			}

			// Adds back the half of the day chosen by the designator. For example, on a PM field,
			// typing '1' gives 13, which shows as 1.
			if ( finish && !this.Uses24HourClock && this.IsPm && _tmpHour < 12 )
				_tmpHour += 12;
			else if ( finish && !this.Uses24HourClock && !this.IsPm && _tmpHour == 12 )
				_tmpHour = 0;
			if ( evaluateTempHour )
				this.AdjustTempHour();
			return rslt;
		}
	}

	private class MinuteSegment : TimeSegment
	{
		private int _tmpMinute;

		internal MinuteSegment( bool useLeadingZero )
		{
			this.ShowLeadingZero = useLeadingZero;
			this.IsEditable = true;
		}

		internal override void AppendTo( StringBuilder sb )
		{
			start = sb.Length;
			// Like the hour, the minute is refreshed from the state outside an edit.
			if ( !this.HasFocus )
				_tmpMinute = this.state.minute;
			if ( !this.IsDirty && this.ShowLeadingZero && _tmpMinute < 10 )
				sb.Append( '0' );
			sb.Append( _tmpMinute );
			length = sb.Length - start;
		}

		internal override void BeginEdit()
		{
			base.BeginEdit();
			_tmpMinute = this.state.minute;
		}

		internal override void CommitValue( bool allowDemand )
		{
			if ( this.IsDirty )
			{
				this.state.minute = _tmpMinute;
				base.CommitValue( allowDemand );
				_tmpMinute = this.state.minute;
			}
		}

		internal override void Increment()
		{
			// Wraps from 59 to 0 and from 0 to 59, without carrying into the hour.
			if ( _tmpMinute < 59 )
				this._tmpMinute++;
			else
				_tmpMinute = 0;

			this.IsDirty = true;
			this.state.isPendingCommit = true;

			this.CommitValue( true );
		}

		internal override void Decrement()
		{
			if ( _tmpMinute > 0 )
				this._tmpMinute--;
			else
				_tmpMinute = 59;

			this.IsDirty = true;
			this.state.isPendingCommit = true;

			this.CommitValue( true );
		}

		internal override PanelMode HandleKeyPress( KeyPressEventArgs keyEvent )
		{
			PanelMode rslt = PanelMode.Compact;
			if ( keyEvent.KeyChar >= '0' && keyEvent.KeyChar <= '9' )
			{
				int lastEditValue = keyEvent.KeyChar - 48;
				int newValue = ( _tmpMinute * 10 ) + lastEditValue;
				bool prevWasZero = this.HasPendingDigit;

				// For example, '4' then '5' gives 45, while '7' alone gives 7 and completes the
				// field.
				if ( this.IsDirty && newValue < 60 )
					_tmpMinute = newValue;
				else
				{
					_tmpMinute = lastEditValue;
					if ( lastEditValue == 0 )
					{
						prevWasZero = false;
						this.HasPendingDigit = true;
					}
				}

				this.IsDirty = true;
				// above 5 no further digit can follow, the field is complete.
				if ( prevWasZero || _tmpMinute > 5 )
				{
					this.HasPendingDigit = false;
					rslt = PanelMode.Expanded;
				}
			}
			else if ( ( keyEvent.KeyChar == (char)8 ) && this.IsDirty )
			{
				this.HasPendingDigit = false;
				// Values above 10 drop their last digit; other values revert to the state's minute
				// and are no longer dirty.
				if ( _tmpMinute > 10 )
					_tmpMinute /= 10;
				else
				{
					this.IsDirty = false;
					_tmpMinute = this.state.minute;
				}
			}
			else
				rslt = PanelMode.Default;
			return rslt;
		}
	}

	/// <summary>
	/// Seconds behave like minutes: they wrap between 59 and 0, append a second digit below 60, and
	/// a first digit above 5 completes the field.
	/// </summary>
	private class SecondSegment : TimeSegment
	{
		private int _tmpSecond;

		internal SecondSegment( bool useLeadingZero )
		{
			this.ShowLeadingZero = useLeadingZero;
			this.IsEditable = true;
		} 

		internal override void AppendTo( StringBuilder sb )
		{
			start = sb.Length;
			if ( !this.HasFocus )
				_tmpSecond = this.state.second;
			if ( !this.IsDirty && this.ShowLeadingZero && _tmpSecond < 10 )
				sb.Append( '0' );
			sb.Append( _tmpSecond );
			length = sb.Length - start;
		}

		internal override void BeginEdit()
		{
			base.BeginEdit();
			_tmpSecond = this.state.second;
		}

		internal override void CommitValue( bool allowDemand )
		{
			if ( this.IsDirty )
			{
				this.state.second = _tmpSecond;
				base.CommitValue( allowDemand );
				_tmpSecond = this.state.second;
			}
		}

		internal override void Increment()
		{
			if ( _tmpSecond < 59 )
				this._tmpSecond++;
			else
				_tmpSecond = 0;

			this.IsDirty = true;
			this.state.isPendingCommit = true;

			this.CommitValue( true );
		}

		internal override void Decrement()
		{
			if ( _tmpSecond > 0 )
				this._tmpSecond--;
			else
				_tmpSecond = 59;

			this.IsDirty = true;
			this.state.isPendingCommit = true;

			this.CommitValue( true );
		}

		internal override PanelMode HandleKeyPress( KeyPressEventArgs keyEvent )
		{
			PanelMode rslt = PanelMode.Compact;
			if ( keyEvent.KeyChar >= '0' && keyEvent.KeyChar <= '9' )
			{
				int lastEditValue = keyEvent.KeyChar - 48;
				int newValue = ( _tmpSecond * 10 ) + lastEditValue;

				bool prevWasZero = this.HasPendingDigit;
				if ( this.IsDirty && newValue < 60 )
					_tmpSecond = newValue;
				else
				{
					_tmpSecond = lastEditValue;
					if ( lastEditValue == 0 )
					{
						prevWasZero = false;
						this.HasPendingDigit = true;
					}
				}

				this.IsDirty = true;
				// above 5 no further digit can follow, the field is complete.
				if ( prevWasZero || _tmpSecond > 5 )
				{
					this.HasPendingDigit = false;
					rslt = PanelMode.Expanded;
				}
			}
			else if ( ( keyEvent.KeyChar == (char)8 ) && this.IsDirty )
			{
				this.HasPendingDigit = false;
				if ( _tmpSecond > 10 )
					_tmpSecond /= 10;
				else
				{
					this.IsDirty = false;
					_tmpSecond = this.state.second;
				}
			}
			else
				rslt = PanelMode.Default;
			return rslt;
		}
	}

	/// <summary>
	/// AM/PM designator key (t)
	/// </summary>
	private class AmPmSegment : TimeSegment
	{
		/// <summary>
		/// Keeps the full 0 to 23 hour, so the designator can be chosen and toggled without a
		/// separate flag.
		/// </summary>
		private int _tmpHour;

		internal AmPmSegment( bool useLetter )
		{
			this.UseShortDesignator = useLetter;
			this.IsEditable = true;
		}

		internal override void AppendTo( StringBuilder sb )
		{
			start = sb.Length;
			if ( !this.HasFocus )
				_tmpHour = this.state.hour;
			DateTimeFormatInfo info = this.state.DateFormatInfo;
			// Appends nothing when the culture has no AM designator, leaving the segment with
			// length 0; the short form is the designator's first character.
			if ( !string.IsNullOrEmpty( info.AMDesignator ) )
			{
				string desingator = _tmpHour < 12 ?
					info.AMDesignator :
					info.PMDesignator;
				if ( this.UseShortDesignator )
					sb.Append( desingator[0] );
				else
					sb.Append( desingator );
			}
			length = sb.Length - start;
		}

		internal override void BeginEdit()
		{
			base.BeginEdit();
			_tmpHour = this.state.hour;
		}

		internal override void CommitValue( bool allowDemand )
		{
			if ( this.IsDirty )
			{
				// Writes the hour with its new half of the day into the state; the hour segment
				// picks it up the next time the text is built while it is not focused.
				this.state.hour = _tmpHour;
				base.CommitValue( allowDemand );
				_tmpHour = this.state.hour;
			}
		}

		internal override void Increment()
		{
			// Both directions move the hour 12 hours into the other half of the day, for example 9
			// becomes 21 and 21 becomes 9.
			this._tmpHour += _tmpHour < 12 ? 12 : -12;
			this.IsDirty = true;
			this.state.isPendingCommit = true;
			this.CommitValue( true );
		}

		internal override void Decrement()
		{
			this._tmpHour += _tmpHour < 12 ? 12 : -12;
			this.IsDirty = true;
			this.state.isPendingCommit = true;
			this.CommitValue( true );
		}

		internal override PanelMode HandleKeyPress( KeyPressEventArgs keyEvent )
		{
			// 'A' and 'P' are used when the culture has no AM designator; otherwise the first
			// characters of the designators are used.
			char am = 'A';
			char pm = 'P';
			DateTimeFormatInfo info = this.state.DateFormatInfo;
			if ( !string.IsNullOrEmpty( info.AMDesignator ) )
			{
				am = info.AMDesignator[0];
				pm = info.PMDesignator[0];
			}
			PanelMode rslt = PanelMode.Default;
			if ( this.state.CharsEqualIgnoreCase( keyEvent.KeyChar, am ) )
			{
				if ( _tmpHour >= 12 )
					_tmpHour -= 12;
				this.IsDirty = true;
				// Expanded moves the selection on, since the designator is complete after one key.
				rslt = PanelMode.Expanded;
			}
			else if ( this.state.CharsEqualIgnoreCase( keyEvent.KeyChar, pm ) )
			{
				if ( _tmpHour < 12 )
					_tmpHour += 12;

				this.IsDirty = true;
				rslt = PanelMode.Expanded;
			}
			else if ( keyEvent.KeyChar == (char)8 && this.IsDirty )
			{
				// Backspace reverts to the state's hour and keeps this segment selected.
				this.IsDirty = false;
				_tmpHour = this.state.hour;
				rslt = PanelMode.Compact;
			}
			return rslt;
		}
	}
}
