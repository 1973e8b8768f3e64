/*
 * Draws and drives the help, minimize, maximize and close caption buttons that sit inside the
 * ribbon, and also declares an empty RowPanel subclass. The constructor builds four
 * FormButtonElement children in a fixed order, and the index-based accessors depend on that order.
 * SetButtonStates and UpdateWindowState only store flags; ApplyStyle2 later reads them for
 * visibility, size, enabled state and tooltips, and UpdateStyle reads them for each button's glyph
 * and colour. The non-client message handlers route raw mouse messages to the maximize button
 * alone, hit-testing in screen coordinates. The click handlers release mouse capture, clear the
 * pressed and hot states, and then call into the owner's renderer.
 */
#nullable disable
using C1.Framework;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using C1.Util.Win;
using System.Security;
using C1.Win.Ribbon;
using C1.Win.Ribbon.Localization;

#region -->WindowButtonsElement
internal class WindowButtonsElement : XRibbonElement
{
	/// <summary>
	/// Standard Win32 non-client hit-test code for the maximize box; HandleNcHitTest returns it as
	/// the message result.
	/// </summary>
	private const int HTMAXBUTTON = 9;

	/// <summary>
	/// Children must be added in this order: help, minimize, maximize, close. The accessors cast
	/// Children[0..3], so reordering or inserting a child breaks them. Minimize and maximize get no
	/// tooltip here because ApplyStyle2 sets theirs from the window state.
	/// </summary>
	internal WindowButtonsElement( IRibbonItem owner ) : base( owner )
	{

		// add help button
		FormButtonElement help = new FormButtonElement( FormButtonStyle.Help );
		help.ToolTipText = Strings.WindowButtons.Help;
		help.Click += new EventHandler( OnHelpButtonClick );
		Children.Add( help );

		// add minimize button
		FormButtonElement minimize = new FormButtonElement( FormButtonStyle.Minimize );
		minimize.Click += new EventHandler( OnMinimizeButtonClick );
		Children.Add( minimize );

		// add maximize button
		FormButtonElement maximize = new FormButtonElement( FormButtonStyle.Maximize );
		maximize.Click += new EventHandler( OnMaximizeButtonClick );
		Children.Add( maximize );

		// add close button
		FormButtonElement close = new FormButtonElement( FormButtonStyle.Close );
		close.ToolTipText = Strings.WindowButtons.Close;
		close.Click += new EventHandler( OnCloseButtonClick );
		Children.Add( close );
	}

	/// <summary>
	/// Caption buttons are never dragged as ribbon elements.
	/// </summary>
	public override bool IsDraggable
	{
		get { return false; }
	}

	#region ** access to form buttons

	/// <summary>
	/// Index 0 matches the help button added first in the constructor; the next three accessors
	/// follow the same order.
	/// </summary>
	internal ButtonElement HelpButton
	{
		get { return ( ButtonElement )Children[ 0 ]; }
	}
	internal ButtonElement MinimizeButton
	{
		get { return ( ButtonElement )Children[ 1 ]; }
	}
	internal ButtonElement MaximizeButton
	{
		get { return ( ButtonElement )Children[ 2 ]; }
	}
	internal ButtonElement CloseButton
	{
		get { return ( ButtonElement )Children[ 3 ]; }
	}
	#endregion

	#region ** methods
	/// <summary>
	/// Only stores the flags and repaints nothing. The change shows after the next ApplyStyle2 and
	/// style refresh. Until this is called every flag is false, so all four buttons are hidden.
	/// </summary>
	internal void SetButtonStates(
		bool help, bool minimize, bool minimizeEnabled,
		bool maximize, bool maximizeEnabled,
		bool close, bool closeEnabled )
	{
		_helpVis = help;
		_minimizeVis = minimize;
		_minimizeEnabled = minimizeEnabled;
		_maximizeVis = maximize;
		_maximizeEnabled = maximizeEnabled;
		_closeVis = close;
		_closeEnabled = closeEnabled;
	}

	/// <summary>
	/// A Normal state clears both flags. Minimized swaps the minimize glyph to restore and its
	/// tooltip to RestoreUp; Maximized does the same for the maximize button with RestoreDown.
	/// </summary>
	internal void UpdateWindowState( FormWindowState topLevel )
	{
		this._minimized = topLevel == FormWindowState.Minimized;
		this._maximized = topLevel == FormWindowState.Maximized;
	}

	#region ** work with non client messages

	/// <summary>
	/// Returns false, leaving default handling to the caller, unless the point lies on a visible,
	/// enabled maximize button. The lParam coordinates are screen coordinates, which IsHit also
	/// uses.
	/// </summary>
	internal bool HandleNcLButtonDown( ref Message m )
	{
		int x = Win32.GET_X_LPARAM( m.LParam );
		int y = Win32.GET_Y_LPARAM( m.LParam );

		ButtonElement be = this.MaximizeButton;
		XView view = ( XView )HostControl;
		if ( !be.Visible || !be.Enabled || !IsHit( be, x, y ) )
			return false;

		MouseEventArgs e = new MouseEventArgs( MouseButtons.Left, 1, x, y, 1 );
		if ( !view.ContainsFocus )
		{
			// The button state is read before Focus. If the left button was down then but is up
			// once Focus returns, the press is swallowed and no button press starts.
			bool clicked = ( Control.MouseButtons & MouseButtons.Left ) == MouseButtons.Left;

			// focus element with mouse button still down
			base.Focus();

			if ( clicked && ( Control.MouseButtons & MouseButtons.Left ) != MouseButtons.Left )
			{
				m.Result = IntPtr.Zero;
				return true;
			}
		}

		// Capturing the maximize button sends later moves and the button-up to it. Focus may reset
		// CapturedElement, which is why it is checked for null afterwards.
		view.CapturedElement = be;
		view.Focus( be );
		if ( view.CapturedElement != null )
		{
			view.CapturedElement.OnMouseDown( e );
			if ( be.IsDirty )
				Invalidate();
		}
		be.OnMouseDown( e );
		m.Result = IntPtr.Zero;
		return true;
	}

	/// <summary>
	/// Handles the release only when it lands on the visible, enabled maximize button. It then
	/// drops the capture and re-evaluates hover so other elements pick up the cursor again.
	/// </summary>
	internal bool HandleNcLButtonUp( ref Message m )
	{
		int x = Win32.GET_X_LPARAM( m.LParam );
		int y = Win32.GET_Y_LPARAM( m.LParam );
		ButtonElement e = this.MaximizeButton;
		if ( !e.Visible || !e.Enabled || !IsHit( e, x, y ) )
			return false;

		e.OnMouseUp( new MouseEventArgs( MouseButtons.Left, 1, x, y, 1 ) );
		if ( e.IsDirty )
			Invalidate();
		XView v = ( XView )HostControl;
		v.CapturedElement = null;
		v.CheckHover();
		m.Result = IntPtr.Zero;
		return true;
	}

	/// <summary>
	/// Only visibility is checked here, not Enabled. When the cursor is off the button, hover is
	/// re-checked so a stale hot state elsewhere clears, and false is returned.
	/// </summary>
	internal bool HandleNcMouseMove( ref Message m )
	{
		int x = Win32.GET_X_LPARAM( m.LParam );
		int y = Win32.GET_Y_LPARAM( m.LParam );

		ButtonElement be = this.MaximizeButton;

		XView view = HostControl as XView;
		if ( view == null )
			return false;

		if ( !be.Visible || !IsHit( be, x, y ) )
		{
			view.CheckHover();
			return false;
		}

		// OnMouseEnter fires only on the first move over the button, while it is not yet hot.
		if ( !be.IsHot )
			be.OnMouseEnter( EventArgs.Empty );
		be.OnMouseMove( new MouseEventArgs( MouseButtons.None, 0, x, y, 0 ) );
		if ( be.IsDirty )
			Invalidate();

		// When the view reports no hovered element, the ribbon, or else a hover-handler view, gets
		// a chance to refresh its own hover state.
		if ( view.HoveredElement == null )
		{
			MellaRa ribbon = view as MellaRa;
			if ( ribbon != null )
			{
				ribbon.CheckRibbonHover();
			}
			else
			{
				AppButtonAccessible.HoverHandler handler = view as AppButtonAccessible.HoverHandler;
				if ( handler != null )
					handler.UpdateHover();
			}
		}

		view.CheckHover();

		m.Result = IntPtr.Zero;
		return true;
	}

	/// <summary>
	/// Answering HTMAXBUTTON lets the system treat the area as the maximize box. On a miss, any
	/// leftover hot or pressed state is cleared so the button does not stay highlighted.
	/// </summary>
	internal bool HandleNcHitTest( ref Message m )
	{
		int x = Win32.GET_X_LPARAM( m.LParam );
		int y = Win32.GET_Y_LPARAM( m.LParam );
		ButtonElement be = this.MaximizeButton;
		if ( be.Visible && IsHit( be, x, y ) )
		{
			be.Invalidate();
			m.Result = new IntPtr( HTMAXBUTTON );
			return true;
		}

		if ( be.IsHot )
			be.OnMouseLeave( EventArgs.Empty );
		if ( be.IsPressed )
			be.OnMouseLeaveHover( EventArgs.Empty );

		return false;
	}

	/// <summary>
	/// The bounds come from the ribbon in client coordinates and are converted to screen space.
	/// Example: bounds Y=0, Height=30 become Y=1, Height=28, so only client rows 1 through 28 count
	/// as a hit.
	/// </summary>
	private bool IsHit( Element e, int x, int y )
	{
		MellaRa owner = ( MellaRa )RibbonItem.RibbonControl;
		Rectangle rc = owner.GetBounds( e );

		// reduce height to grant capture when mouse is
		// captured while dragging boundary
		rc.Y += 1;
		rc.Height -= 2;

		return owner.RectangleToScreen( rc ).Contains( x, y );
	}
	#endregion

	/// <summary>
	/// While the ribbon is disabled, the buttons themselves are not drawn. Instead the renderer
	/// draws the frame, but only when at least one button is meant to be visible.
	/// </summary>
	public override void RenderChildren( Graphics g, Rectangle clipRect )
	{
		MellaRa owner = ( MellaRa )RibbonItem.RibbonControl;
		if ( owner.Enabled )
		{
			base.RenderChildren( g, clipRect );
		}
		else
		{
			if ( _helpVis || _maximizeVis || _minimizeVis || _closeVis )
			{
				IRibbonRenderer renderer = owner.Renderer;
				if ( renderer != null )
					renderer.DrawFrame( g, owner.Left, owner.Top );
			}
		}
	}
	#endregion

	#region ** styling

	/// <summary>
	/// The glyph depends on ButtonStyle and, for minimize and maximize, on the stored window state.
	/// Colour precedence is pressed, then hot, then normal. The enabled flags affect only the
	/// normal colour. Example: maximized, enabled, not hot or pressed, outside the app menu, with
	/// content visible gives RestoreDownButton drawn in FormTitle.
	/// </summary>
	protected override bool UpdateStyle( DynamicStyle style, Element e )
	{
		// get references
		RibbonStyle app = ( ( XStyleSet )style.Owner ).RibbonStyle;
		StyleColorSet colors = app.ColorSet;
		StyleGlyph glyph = StyleGlyph.None;
		bool enabled = true;

		FormButtonElement btn = e as FormButtonElement;
		switch ( btn.ButtonStyle )
		{
			case FormButtonStyle.Help:
				glyph = StyleGlyph.HelpButton;
				break;

			case FormButtonStyle.Close:
				glyph = StyleGlyph.CloseButton;
				enabled = _closeEnabled;
				break;

			case FormButtonStyle.Minimize:
				glyph = _minimized ? StyleGlyph.RestoreDownButton : StyleGlyph.MinimizeButton;
				enabled = _minimizeEnabled;
				break;

			case FormButtonStyle.Maximize:
				glyph = _maximized ? StyleGlyph.RestoreDownButton : StyleGlyph.MaximizeButton;
				enabled = _maximizeEnabled;
				break;
		}

		Color color;
		if ( e.IsPressed )
		{
			// Buttons hosted in the app menu or app button pane use their own colour keys, except
			// Close, which uses the same pressed colour in both places.
			if ( this.IsInAppMenu || this.IsInAppButtonPane )
			{
				if ( btn.ButtonStyle == FormButtonStyle.Close )
				{
					color = colors[ StyleColor.FormPressedCloseButton ];
					style.BackBrushProvider = app.BrushSet.CreateProvider( StyleBrush.FormPressedCloseButton );
				}
				else
				{
					color = colors[ StyleColor.FormAppMenuPressedGlyph ];
					style.BackBrushProvider = app.BrushSet.CreateProvider( StyleBrush.FormAppMenuPressedButton );
				}
			}
			else if ( btn.ButtonStyle == FormButtonStyle.Close )
			{
				color = colors[ StyleColor.FormPressedCloseButton ];
				style.BackBrushProvider = app.BrushSet.CreateProvider( StyleBrush.FormPressedCloseButton );
			}
			else
			{
				color = colors[ StyleColor.FormPressedGlyph ];
				style.BackBrushProvider = app.BrushSet.CreateProvider( StyleBrush.FormPressedButton );
			}
		}
		else if ( e.IsHot )
		{
			if ( this.IsInAppMenu || this.IsInAppButtonPane )
			{
				if ( btn.ButtonStyle == FormButtonStyle.Close )
				{
					// For hot buttons, IsFormInteractive picks between two colour and brush pairs.
					// Close always keeps its dedicated close keys.
					color = colors[ IsFormInteractive ? StyleColor.FormCloseButton : StyleColor.FormHotCloseButton ];
					style.BackBrushProvider = app.BrushSet.CreateProvider( IsFormInteractive ? StyleBrush.FormCloseButton : StyleBrush.FormHotCloseButton );
				}
				else
				{
					color = colors[ StyleColor.FormAppMenuHotGlyph ];
					style.BackBrushProvider = app.BrushSet.CreateProvider( StyleBrush.FormAppMenuHotButton );
				}
			}
			else if ( btn.ButtonStyle == FormButtonStyle.Close )
			{
				color = colors[ IsFormInteractive ? StyleColor.FormCloseButton : StyleColor.FormHotCloseButton ];
				style.BackBrushProvider = app.BrushSet.CreateProvider( IsFormInteractive ? StyleBrush.FormCloseButton : StyleBrush.FormHotCloseButton );
			}
			else
			{
				color = colors[ IsFormInteractive ? StyleColor.FormHotGlyph : StyleColor.FormHotButton ];
				style.BackBrushProvider = app.BrushSet.CreateProvider( IsFormInteractive ? StyleBrush.FormHotGlyph : StyleBrush.FormHotButton );
			}
		}
		else
		{
			RibbonLayout layout = ( ( MellaRa )RibbonItem.RibbonControl ).LayoutRoot;

			if ( this.IsInAppMenu || this.IsInAppButtonPane )
				color = colors[enabled ? ( layout.IsContentVisible ? StyleColor.IsdTab : StyleColor.Tab) : StyleColor.DisabledTab];
			else
				color = colors[enabled ? ( layout.IsContentVisible ? StyleColor.FormTitle : StyleColor.FormNormalTitle) : StyleColor.FormDisabledTitle];

		}

		// Falls back to drawing the glyph from its path icon when the glyph set has no
		// ready-coloured image.
		style.BackImage = app.GlyphSet.GetColored( glyph, color, style.RightToLeft );
		if (style.BackImage == null)
		{
			btn.UpdateGlyph(glyph, app, color);
			Image img = btn.GetImage();
			if (img != null)
				style.BackImage = img;
		}

		// Only the top border is set, by FormButtonOffsetY, which shifts the glyph down inside the
		// taller button.
		style.Border = RibbonItem.LogicalToDeviceUnits( 0, app.ConstSet[ StyleConst.FormButtonOffsetY ], 0, 0 );
		return true;
	}

	/// <summary>
	/// Button height is FormButtonOffsetY plus FormButtonHeight, which leaves room for the top
	/// border set in UpdateStyle. Hidden buttons keep their previous size and style, because only
	/// visible ones are updated.
	/// </summary>
	internal override void ApplyStyle2( XStyleSet styles )
	{
		RibbonStyle app = styles.RibbonStyle;

		// update area size
		this.Height = RibbonItem.LogicalToDeviceUnits( app.ConstSet[ StyleConst.FormTitleHeight ] );

		// update area style
		base.Style = styles[ XFormAreaStyles.WindowButtonArea ];

		// update buttons
		Size btnSize = RibbonItem.LogicalToDeviceUnits(
			new Size( app.ConstSet[ StyleConst.FormButtonWidth ],
			app.ConstSet[ StyleConst.FormButtonOffsetY ] +
			app.ConstSet[ StyleConst.FormButtonHeight ] ) );

		ButtonElement be = HelpButton;
		if ( !_helpVis )
		{
			be.Visible = false;
		}
		else
		{
			be.Size = btnSize;
			be.Style = styles[ XFormAreaStyles.WindowButton ];
			be.Visible = true;
		}

		be = MinimizeButton;
		if ( !_minimizeVis )
		{
			be.Visible = false;
		}
		else
		{
			be.Enabled = _minimizeEnabled;
			be.Size = btnSize;
			be.Style = styles[ XFormAreaStyles.WindowButton ];
			be.Visible = true;
			if ( !_minimized )
				be.ToolTipText = Strings.WindowButtons.Minimize;
			else
				be.ToolTipText = Strings.WindowButtons.RestoreUp;
		}

		be = MaximizeButton;
		if ( !_maximizeVis )
		{
			be.Visible = false;
		}
		else
		{
			be.Enabled = _maximizeEnabled;
			be.Size = btnSize;
			be.Style = styles[ XFormAreaStyles.WindowButton ];
			be.Visible = true;
			if ( !_maximized )
				be.ToolTipText = Strings.WindowButtons.Maximize;
			else
				be.ToolTipText = Strings.WindowButtons.RestoreDown;
		}

		be = CloseButton;
		if ( !_closeVis )
		{
			be.Visible = false;
		}
		else
		{
			be.Enabled = _closeEnabled;
			be.Size = btnSize;
			be.Style = styles[ XFormAreaStyles.WindowButton ];
			be.Visible = true;
		}
	}

	/// <summary>
	/// True when any ancestor is an AppMenuPanel; UpdateStyle uses this to choose the app-menu
	/// colour keys.
	/// </summary>
	private bool IsInAppMenu
	{
		get { return GetParentOfType( typeof( AppMenuPanel ) ) != null; }
	}

	private bool IsInAppButtonPane
	{
		get { return GetParentOfType( typeof( AppButtonPane ) ) != null; }
	}

	#endregion

	#region ** members
	/// <summary>
	/// Written only by SetButtonStates and read by ApplyStyle2 and UpdateStyle.
	/// </summary>
	private bool _helpVis, _minimizeVis, _maximizeVis, _closeVis;
	private bool _minimizeEnabled, _maximizeEnabled, _closeEnabled;
	/// <summary>
	/// Set only by UpdateWindowState; they select the restore glyphs and tooltips.
	/// </summary>
	private bool _minimized, _maximized;

	#endregion

	#region ** event handlers
	/// <summary>
	/// Each click handler does nothing when the ribbon has no renderer. Otherwise it releases
	/// capture and resets the button's visual state before calling the renderer.
	/// </summary>
	void OnHelpButtonClick( object sender, EventArgs e )
	{
		IRibbonRenderer owner = ( ( MellaRa )RibbonItem.RibbonControl ).Renderer;
		if ( owner != null )
		{
			Win32.ReleaseCapture();
			HelpButton.IsPressed = false;
			HelpButton.IsHot = false;
			owner.DrawBackground();
		}
	}

	void OnMinimizeButtonClick( object sender, EventArgs e )
	{
		IRibbonRenderer owner = ( ( MellaRa )RibbonItem.RibbonControl ).Renderer;
		if ( owner != null )
		{
			Win32.ReleaseCapture();
			MinimizeButton.IsPressed = false;
			MinimizeButton.IsHot = false;
			owner.DrawBorder();
		}
	}

	void OnMaximizeButtonClick( object sender, EventArgs e )
	{
		IRibbonRenderer owner = ( ( MellaRa )RibbonItem.RibbonControl ).Renderer;
		if ( owner != null )
		{
			Win32.ReleaseCapture();
			MaximizeButton.IsPressed = false;
			MaximizeButton.IsHot = false;
			owner.DrawText();
		}
	}

	void OnCloseButtonClick( object sender, EventArgs e )
	{
		IRibbonRenderer owner = ( ( MellaRa )RibbonItem.RibbonControl ).Renderer;
		if ( owner != null )
		{
			Win32.ReleaseCapture();
			CloseButton.IsPressed = false;
			CloseButton.IsHot = false;
			owner.DrawIcon();
		}
	}
	#endregion

	#region ** form button element
	/// <summary>
	/// Caption button that exposes itself for accessibility and tracks a left-button press, so a
	/// click fires only if the press both starts and ends over the button.
	/// </summary>
	private class FormButtonElement : ButtonElement, IAccessibleItem, IDisposable
	{
		internal FormButtonStyle ButtonStyle;
		private FloatieAccessibleObject _accessible;
		private bool _tracking;
		private C1PathIcon _icon;
		private PathIconRenderer _renderer;
		private StyleGlyph _glyph;
		private bool _disposed;

		/// <summary>
		/// Created without a style; ApplyStyle2 assigns one once the button is visible.
		/// </summary>
		internal FormButtonElement( FormButtonStyle style ) : base( ( Style )null, ( object[] )null )
		{
			ButtonStyle = style;
		}

		Element IAccessibleItem.Element
		{
			get { return this; }
		}

		AccessibleObject IAccessibleItem.AccessibilityObject
		{
			get
			{
				// The accessible object is created on first request and reused afterwards.
				if ( _accessible == null )
					_accessible = new FloatieAccessibleObject( this );
				return _accessible;
			}
		}

		AccessibleRole IAccessibleItem.AccessibilityRole
		{
			get { return AccessibleRole.PushButton; }
		}

		string IAccessibleItem.Name
		{
			// The accessible name is the enum name, for example "Maximize".
			get { return ButtonStyle.ToString(); }
		}

		string IAccessibleItem.Value
		{
			get { return string.Empty; }
			set { }
		}

		AccessibleStates IAccessibleItem.AccessibilityStates
		{
			get
			{
				AccessibleStates states = AccessibleStates.None;
				if ( !this.IsEnabled )
					states |= AccessibleStates.Unavailable;
				return states;
			}
		}

		ArrayList IAccessibleItem.ChildAccessibles
		{
			get { return null; }
		}

		string IAccessibleItem.HelpText
		{
			get { return "Click"; }
		}

		void IAccessibleItem.Invoke2()
		{
			OnClick();
		}

		void IAccessibleItem.Select()
		{
		}

		public override void OnMouseMove( MouseEventArgs e )
		{
			base.OnMouseMove( e );
			// While tracking, hot and pressed both follow the cursor. Leaving the button clears
			// them, and returning sets them again.
			if ( _tracking )
				IsHot = IsPressed = RibbonUtil.IsCursorOverElement( this );
		}

		public override void OnMouseDown( MouseEventArgs e )
		{
			// A press is accepted only when the button is enabled and already hot; tracking starts
			// only for the left button.
			if ( this.IsEnabled && IsHot )
			{
				if ( e.Button == MouseButtons.Left )
					_tracking = true;
				base.OnMouseDown( e );
			}
		}

		public override void OnMouseUp( MouseEventArgs e )
		{
			// Click needs all of these: enabled, pressed, left button, tracking, and the cursor
			// still over the button. A left release always ends tracking, whether or not a click
			// fired.
			if ( this.IsEnabled && IsPressed && e.Button == MouseButtons.Left && _tracking && RibbonUtil.IsCursorOverElement( this ) )
				OnClick();
			if ( e.Button == MouseButtons.Left )
				_tracking = false;
		}

		public override void OnMouseLostCapture( MouseEventArgs e )
		{
			_tracking = false;
		}

		/// <summary>
		/// The icon and renderer are recreated only when the glyph changes, and the old renderer is
		/// disposed first. Colour, DPI and direction are refreshed on every call. The renderer is
		/// created at a 96 DPI base and scaled through DeviceDpi.
		/// </summary>
		public void UpdateGlyph( StyleGlyph glyph, RibbonStyle style, Color color )
		{
			if ( _glyph != glyph )
			{
				_glyph = glyph;
				_icon = style.GlyphSet.CreateIcon( glyph );
				_renderer?.Dispose();
				_renderer = new PathIconRenderer( _icon, 96 );
			}
			_renderer.Color = color;
			_renderer.DeviceDpi = GetDeviceDPI();
			_renderer.RightToLeft = RightToLeft;
		}

		public Image GetImage()
		{
			// Returns null until UpdateGlyph has created a renderer.
			return _renderer?.GetImage();
		}

		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		protected virtual void Dispose( bool disposing )
		{
			// A repeated Dispose returns at once, so the renderer is disposed only once.
			if ( _disposed )
				return;
			if ( disposing )
			{
				_renderer?.Dispose();
				_glyph = StyleGlyph.None;
			}
			_disposed = true;
		}
	}
	#endregion
}
#endregion

#region -->EmptyRowPanel

/// <summary>
/// Adds nothing to RowPanel beyond a parameterless internal constructor.
/// </summary>
internal class EmptyRowPanel : RowPanel
{
	internal EmptyRowPanel()
	{
	}

}

#endregion
