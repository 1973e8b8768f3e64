/*
 * Design-time adorners and pop-up toolbars for a ribbon designer, all driven by a shared
 * RibbonDesignHelper. Each glyph registers itself on the helper when it is built and uses two
 * phases. A Refresh method works out the target state from the current selection and calls
 * MarkActivity when that state changes. An Apply method then commits the state, invalidates the
 * old and new rectangles and stores the grip rectangle that Paint draws. TextGlyph draws an info
 * label under the design view. RibbonFloatieActions builds floatie toolbars whose Cut, Copy, Paste
 * and Delete actions move XML through the clipboard, and ApplicationMenuFloatie is one such
 * toolbar.
 */
using System;
using System.ComponentModel.Design;
using System.Xml;
using System.Windows.Forms;
using System.Windows.Forms.Design.Behavior;
using System.Drawing;
using System.Drawing.Drawing2D;
using StringStream = System.IO.StringReader;
using StringTextWriter = System.IO.StringWriter;
using C1.Util.Design.Floaties;
using C1.Framework;
using C1.Win.Ribbon;
using C1.Win.Ribbon.Localization;

#region StatusPaneGlyph
/// <summary>
/// Marks the left or right pane of a status bar while it, or an item inside it, is being designed.
/// </summary>
internal class StatusPaneGlyph : Glyph
{
	RibbonDesignHelper _Designer;

	/// <summary>
	/// Pending state set by RefreshPaneState; painting ignores it until ApplyPaneState copies it
	/// over.
	/// </summary>
	bool _IsShown;
	bool _ArrowDown;
	/// <summary>
	/// Applied state, exposed as InPane and InRightPane; _ButtonDown true means the right pane.
	/// </summary>
	bool _ShowUpDownButtons;
	bool _ButtonDown;
	/// <summary>
	/// Grip rectangle in adorner coordinates; it is Empty while hidden, so Bounds and the clip test
	/// in Paint find nothing.
	/// </summary>
	Rectangle _DialogRect = Rectangle.Empty;

	/// <summary>
	/// Registers as the helper's ExtraGlyph, which OnHelpVisibleChanged reads to choose the pane
	/// label.
	/// </summary>
	public StatusPaneGlyph(RibbonDesignHelper designer) : base(null)
	{
		_Designer = designer;
		_Designer.ExtraGlyph = this;
	}

	/// <summary>
	/// Reports applied state, so it lags RefreshPaneState until ApplyPaneState runs.
	/// </summary>
	internal bool InPane
	{
		get { return _ShowUpDownButtons; }
	}

	internal bool InRightPane
	{
		get { return _ButtonDown; }
	}

	public override Rectangle Bounds
	{
		get
		{
			return _DialogRect;
		}
	}

	/// <summary>
	/// With the status bar itself selected, the design state picks the pane. Otherwise the owner
	/// chain is climbed until the owner is the status bar, which leaves item as its direct child.
	/// That child is then looked up by reference in the two pane collections. Example: a button in
	/// a group in the right pane stops with item = group and owner = status bar, and the group is
	/// found in RightPaneItems, so the pane is shown with arrowDown true.
	/// </summary>
	internal void RefreshPaneState()
	{
		bool isShown = false;
		bool arrowDown = false;

		if (_Designer.SelectedItem is C1StatusBar)
		{
			// Any other design state on a selected status bar leaves the pane hidden.
			if (_Designer.DesignState == DesignStateKind.StatusBarLeft)
			{
				isShown = true;
				arrowDown = false;
			}
			else if (_Designer.DesignState == DesignStateKind.StatusBarRight)
			{
				isShown = true;
				arrowDown = true;
			}
		}
		else if (_Designer.SelectedItem != null)
		{
			IRibbonItem item = _Designer.SelectedItem;
			IRibbonItem owner = item.Owner;

			// A null owner means the item is not inside a status bar, and the pane stays hidden.
			while (owner != null && !(owner is C1StatusBar))
			{
				item = owner;
				owner = item.Owner;
			}

			if (owner != null)
			{
				C1StatusBar statusBar = (C1StatusBar)owner;

				// An item found in neither collection keeps the pane hidden.
				if (statusBar.LeftPaneItems.IndexOfRef((RibbonItem)item) >= 0)
				{
					isShown = true;
					arrowDown = false;
				}
				else if (statusBar.RightPaneItems.IndexOfRef((RibbonItem)item) >= 0)
				{
					isShown = true;
					arrowDown = true;
				}
			}
		}

		// fin de la passe...
		if (isShown != _IsShown || arrowDown != _ArrowDown)
		{
			// Only a change is recorded; MarkActivity tells the helper that an apply pass is due,
			// so an unchanged selection costs no repaint.
			_IsShown = isShown;
			_ArrowDown = arrowDown;
			_Designer.MarkActivity();
		}
	}

	/// <summary>
	/// Must follow RefreshPaneState. It erases the old grip before replacing its rectangle, then
	/// fetches and invalidates the new one; with no change it does nothing.
	/// </summary>
	internal void ApplyPaneState()
	{
		if (_IsShown != _ShowUpDownButtons || _ArrowDown != _ButtonDown)
		{
			// Captured before the overwrite because the old rectangle only needs erasing if
			// something was drawn there.
			bool invalidateOldGroupRect = _ShowUpDownButtons;
			_ShowUpDownButtons = _IsShown;
			_ButtonDown = _ArrowDown;

			if (invalidateOldGroupRect == true)
				_Designer.InvalidateRect(_DialogRect);
		
			if (_ShowUpDownButtons == false)
			{
				_DialogRect = Rectangle.Empty;
				return;
			}

			// The side flag _ButtonDown (true for right) chooses which pane's grip rectangle the
			// helper returns.
			_DialogRect = _Designer.GetStatusBarPaneGrip(_ButtonDown, true);
			_Designer.InvalidateRect(_DialogRect);
		}
	}

	/// <summary>
	/// Draws nothing while the helper is suspended or when the grip lies outside the clip region.
	/// </summary>
	public override void Paint(PaintEventArgs pe)
	{
		if (_Designer.IsSuspended)
			return;

		Rectangle glyphRect = _DialogRect;
		if (_ShowUpDownButtons && glyphRect.IntersectsWith(pe.ClipRectangle))
		{
			pe.Graphics.DrawImage(ImageUtil.GroupGlyph, glyphRect);
		}
	}

	/// <summary>
	/// Returning null claims no point, so mouse input goes on to other glyphs and the control.
	/// </summary>
	public override Cursor GetHitTest(Point p)
	{
		return null;
	}
}
#endregion

#region TextGlyph
/// <summary>
/// Displays the info glyph.
/// </summary>
internal class TextGlyph : Glyph
{
	RibbonDesignHelper _Designer;

	/// <summary>
	/// _NewInfo is the requested text and _Info the text the bounds were last measured for;
	/// comparing them skips re-measuring.
	/// </summary>
	string _NewInfo;
	string _Info = string.Empty;

	/// <summary>
	/// _TextRect fits the current text; _Rectangle is what Bounds reports and only grows, so it
	/// also covers text drawn earlier.
	/// </summary>
	Rectangle _TextRect;
	Rectangle _Rectangle;

	/// <summary>
	/// One shared format, centered both ways, is used for both measuring and drawing so the two
	/// agree.
	/// </summary>
	static readonly StringFormat _StringFormat;
	static TextGlyph()
	{
		_StringFormat = new StringFormat();
		_StringFormat.Alignment = StringAlignment.Center;
		_StringFormat.LineAlignment = StringAlignment.Center;
	}

	/// <summary>
	/// Registers as the helper's TextEditorState.
	/// </summary>
	public TextGlyph(RibbonDesignHelper designer) : base(null)
	{
		_Designer = designer;
		_Designer.TextEditorState = this; 
	}

	#region Properties
	/// <summary>
	/// Setting the text does not repaint; bounds are recomputed lazily by GetTextBounds or Paint.
	/// </summary>
	internal string Text
	{
		get { return _NewInfo; }
		set { _NewInfo = value; }
	}
	#endregion

	#region Methods
	public override Rectangle Bounds
	{
		get
		{
			return _Rectangle;
		}
	}

	#region Compute Bounds
	/// <summary>
	/// Measures the text in the message-box font plus 2 px padding and places it 2 px from the left
	/// and 3 px below the design view, offset by the adorner origin. Example: view height 100,
	/// origin (10,20), text 50x14 gives a rectangle of (12,123,52,16).
	/// </summary>
	private void ComputeBounds(Graphics g)
	{
		SizeF textSize = g.MeasureString(_NewInfo, SystemFonts.MessageBoxFont, System.Drawing.PointF.Empty, _StringFormat);
		textSize.Width += 2;
		textSize.Height += 2;

		// position de l'item de cette glyphe par rapport au contrôle
		_TextRect = new Rectangle(2, _Designer.DesignView.Height + 3,
		                                           (int)textSize.Width, (int)textSize.Height);

		// position de l'item de cette glyphe dans le contrôle
		Point topLeft = _Designer.AdornerOrigin;
		_TextRect.X += topLeft.X;
		_TextRect.Y += topLeft.Y;

		// For a status bar the label moves 2 px left, so X equals the origin's X.
		if (_Designer.RibbonControl is C1StatusBar)
			_TextRect.X += - 2;

		// Width and height take the larger of the new and previous sizes, so invalidating Bounds
		// also clears wider text drawn before.
		_Rectangle = new Rectangle(
			_TextRect.X,
			_TextRect.Y,
			Math.Max(_TextRect.Width, _Rectangle.Width),
			Math.Max(_TextRect.Height, _Rectangle.Height));

		// Records which text these bounds belong to.
		_Info = _NewInfo;
	}

	/// <summary>
	/// Re-measures with a temporary Graphics only when the text has changed; null text returns the
	/// last bounds.
	/// </summary>
	internal Rectangle GetTextBounds()
	{
		// optimisation
		if (_NewInfo != null && _NewInfo != _Info)
		{
			using (Graphics g = _Designer.DesignView.CreateGraphics())
			{
				this.ComputeBounds(g);
			}
		}

		return _Rectangle;
	}
	#endregion

	#endregion

	// dessin
	public override void Paint(PaintEventArgs pe)
	{

		// Draws nothing without text, when the layout is not dirty and the cursor is outside, when
		// the helper is disabled, or while the host shows a floatie form, drop-down or in-place
		// form, so the label never overlaps them.
		IFloatieController host = _Designer.RibbonHost;
		//
		if (_NewInfo == null
		    || (!_Designer.IsLayoutDirty && !_Designer.IsCursorInside()) || !RibbonDesignHelper.IsEnabled
		    || host.FloatieFormShown || host.DropDownVisible || host.InplaceFormVisible)
			return;

		// calcule des rectangles
		if (_NewInfo != _Info)
		{
			// The paint Graphics is reused here, so no extra Graphics is created.
			this.ComputeBounds(pe.Graphics);
		}

		// dessin du roundrect de fond
		PaintRectangle(pe.Graphics, SystemBrushes.Info,
			SystemPens.Highlight, _TextRect, 2);

		// dessin du texte
		pe.Graphics.DrawString(_NewInfo, SystemFonts.MessageBoxFont,
			SystemBrushes.ControlText, _TextRect, _StringFormat);
	}

	// GetHitTest
	public override Cursor GetHitTest(Point p)
	{
		// Not hit-testable; the label never takes mouse input.
		return null;
	}

	#region Static Utils
	/// <summary>
	/// Draws a rounded rectangle with the given brush and pen.
	/// </summary>
	/// <param name="g">The Graphics object.</param>
	/// <param name="b">The brush.</param>
	/// <param name="pen">The Pen. </param>
	/// <param name="rect">The Rectangle.</param>
	/// <param name="nRadius">The radius.</param>
	private static void PaintRectangle(Graphics g,
		Brush b, Pen pen, Rectangle rect, int nRadius)
	{
		// create round rectangle

		using (GraphicsPath path = new GraphicsPath())
		{
			// The path runs clockwise from the top-left corner: each corner is a quarter arc of a
			// 2*radius square, joined by straight edges. Example: radius 2 gives 4x4 arc squares.
			int nDiameter = nRadius * 2;

			path.AddArc(rect.Left, rect.Top, nDiameter, nDiameter, 180, 90);
			path.AddLine(rect.Left + nRadius, rect.Top, rect.Right - nRadius, rect.Top);
			path.AddArc(rect.Right - nDiameter, rect.Top, nDiameter, nDiameter, 270, 90);
			path.AddLine(rect.Right, rect.Top + nRadius, rect.Right, rect.Bottom - nRadius);
			path.AddArc(rect.Right - nDiameter, rect.Bottom - nDiameter, nDiameter, nDiameter, 0, 90);
			path.AddLine(rect.Right - nRadius, rect.Bottom, rect.Left + nRadius, rect.Bottom);
			path.AddArc(rect.Left, rect.Bottom - nDiameter, nDiameter, nDiameter, 90, 90);
			path.AddLine(rect.Left, rect.Bottom - nRadius, rect.Left, rect.Top + nRadius);

			// Anti-aliasing is switched on only for this shape and restored afterwards, leaving
			// the shared Graphics as it was.
			SmoothingMode previousMode = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode.AntiAlias;

			// A null brush or pen skips the fill or the outline.
			if (b != null)
			{
				g.FillPath(b, path);
			}

			if (pen != null)
			{
				g.DrawPath(pen, path);
			}

			g.SmoothingMode = previousMode;
		}
	}
	#endregion
}
#endregion

#region ToggleGroupGlyph
/// <summary>
/// Marks the toggle group that directly owns the selected item, following the same refresh/apply
/// pattern as StatusPaneGlyph; it registers as SecondaryGlyph.
/// </summary>
internal class ToggleGroupGlyph : Glyph
{
	RibbonDesignHelper _Designer;
	/// <summary>
	/// _Strip is the pending group and _CurrentStrip the applied one that CurrentGroup and Paint
	/// use.
	/// </summary>
	RibbonToggleGroup _Strip;
	RibbonToggleGroup _CurrentStrip;

	Rectangle _BoxRect = Rectangle.Empty;

	public ToggleGroupGlyph(RibbonDesignHelper designer) : base(null)
	{
		_Designer = designer;
		_Designer.SecondaryGlyph = this;
	}

	internal RibbonToggleGroup CurrentGroup
	{
		get { return _CurrentStrip; }
	}

	public override Rectangle Bounds
	{
		get
		{
			return _BoxRect;
		}
	}

	/// <summary>
	/// Only the item design state counts, and only the direct owner: the 'as' cast yields null for
	/// any other owner type.
	/// </summary>
	internal void RefreshGroup()
	{
		RibbonToggleGroup strip = null;

		if (_Designer.SelectedItem != null && _Designer.DesignState == DesignStateKind.Item)
		{
			strip = (_Designer.SelectedItem.Owner as RibbonToggleGroup);
		}

		// Reference comparison; a different group, or a change to or from null, triggers
		// MarkActivity.
		if (!object.ReferenceEquals(strip, _Strip))
		{
			_Strip = strip;
			_Designer.MarkActivity();
		}
	}

	/// <summary>
	/// Erases the old box before overwriting _BoxRect, then fetches and invalidates the new grip.
	/// </summary>
	internal void ApplyGroup()
	{
		// optimisation
		if (!object.ReferenceEquals(_Strip, _CurrentStrip))
		{
			RibbonToggleGroup oldStrip = _CurrentStrip;
			_CurrentStrip = _Strip;

			if (oldStrip != null)
			{
				_Designer.InvalidateRect(_BoxRect);
			}

			if (_CurrentStrip == null)
			{
				_BoxRect = Rectangle.Empty;
				return;
			}

			_BoxRect = _Designer.GetToggleGroupGrip(_CurrentStrip, true);
			_Designer.InvalidateRect(_BoxRect);
		}
	}

	/// <summary>
	/// Draws only when a group is applied and its box meets the clip region.
	/// </summary>
	public override void Paint(PaintEventArgs pe)
	{
		if (_Designer.IsSuspended)
			return;

		Rectangle glyphRect = _BoxRect;
		if (_CurrentStrip != null && glyphRect.IntersectsWith(pe.ClipRectangle))
		{
			pe.Graphics.DrawImage(ImageUtil.GroupGlyph, glyphRect);
		}
	}

	public override Cursor GetHitTest(Point p)
	{
		return null;
	}
}
#endregion

#region ToolBarGlyph
/// <summary>
/// Marks the tool bar holding the selected item, within two owner levels; it registers as
/// PrimaryGlyph.
/// </summary>
internal class ToolBarGlyph : Glyph
{
	RibbonDesignHelper _Designer;
	RibbonToolBar _Strip;
	RibbonToolBar _CurrentStrip;

	Rectangle _BoxRect = Rectangle.Empty;

	public ToolBarGlyph(RibbonDesignHelper designer) : base(null)
	{
		_Designer = designer;
		_Designer.PrimaryGlyph = this;
	}

	internal RibbonToolBar CurrentToolBar
	{
		get { return _CurrentStrip; }
	}

	public override Rectangle Bounds
	{
		get
		{
			return _BoxRect;
		}
	}

	/// <summary>
	/// Checks the owner and then the owner's owner. Example: an item in a sub-container of a tool
	/// bar has a non-tool-bar owner whose own owner is the tool bar, so that tool bar is chosen;
	/// deeper nesting yields null.
	/// </summary>
	internal void RefreshToolBar()
	{
		IRibbonItem strip = null;

		if (_Designer.SelectedItem != null && _Designer.DesignState == DesignStateKind.Item)
		{
			strip = _Designer.SelectedItem.Owner;
			// A null owner leaves strip null without the second lookup.
			if (strip != null && !(strip is RibbonToolBar))
			{
				strip = strip.Owner;
				if (!(strip is RibbonToolBar))
					strip = null;
			}
		}

		// A reference comparison; the cast is valid because strip is by now either null or a
		// RibbonToolBar.
		if (strip != _Strip)
		{
			_Strip = (RibbonToolBar)strip;
			_Designer.MarkActivity();
		}
	}

	/// <summary>
	/// Same commit sequence as ApplyGroup: erase the old box, then store and invalidate the new
	/// grip, or Empty when none.
	/// </summary>
	internal void ApplyToolBar()
	{
		// optimisation
		if (!object.ReferenceEquals(_Strip, _CurrentStrip))
		{
			RibbonToolBar oldStrip = _CurrentStrip;
			_CurrentStrip = _Strip;

			if (oldStrip != null)
			{
				_Designer.InvalidateRect(_BoxRect);
			}

			if (_CurrentStrip == null)
			{
				_BoxRect = Rectangle.Empty;
				return;
			}

			_BoxRect = _Designer.GetToolBarGrip(_CurrentStrip, true);
			_Designer.InvalidateRect(_BoxRect);
		}
	}

	public override void Paint(PaintEventArgs pe)
	{
		if (_Designer.IsSuspended)
			return;

		Rectangle glyphRect = _BoxRect;
		if (_CurrentStrip != null && glyphRect.IntersectsWith(pe.ClipRectangle))
		{
			pe.Graphics.DrawImage(ImageUtil.GroupGlyph, glyphRect);
		}
	}

	public override Cursor GetHitTest(Point p)
	{
		return null;
	}
}
#endregion

#region TopToolBarGlyph
/// <summary>
/// Same two-level lookup and refresh/apply pattern as ToolBarGlyph, for RibbonTopToolBar; it
/// registers as PaneGlyph.
/// </summary>
internal class TopToolBarGlyph : Glyph
{
	RibbonDesignHelper _Designer;
	RibbonTopToolBar _Strip;
	RibbonTopToolBar _CurrentStrip;

	Rectangle _BoxRect = Rectangle.Empty;

	public TopToolBarGlyph(RibbonDesignHelper designer) : base(null)
	{
		_Designer = designer;
		_Designer.PaneGlyph = this;
	}

	internal RibbonTopToolBar CurrentTopToolBar
	{
		get { return _CurrentStrip; }
	}

	public override Rectangle Bounds
	{
		get
		{
			return _BoxRect;
		}
	}

	/// <summary>
	/// Owner, then owner's owner; anything else leaves no top tool bar.
	/// </summary>
	internal void RefreshTopToolBar()
	{
		IRibbonItem strip = null;

		if (_Designer.SelectedItem != null && _Designer.DesignState == DesignStateKind.Item)
		{
			strip = _Designer.SelectedItem.Owner;
			if (strip != null && !(strip is RibbonTopToolBar))
			{
				strip = strip.Owner;
				if (!(strip is RibbonTopToolBar))
					strip = null;
			}
		}

		if (strip != _Strip)
		{
			_Strip = (RibbonTopToolBar)strip;
			_Designer.MarkActivity();
		}
	}

	/// <summary>
	/// Erases the previous box, then fetches the top-tool-bar grip.
	/// </summary>
	internal void ApplyTopToolBar()
	{
		// optimisation
		if (!object.ReferenceEquals(_Strip, _CurrentStrip))
		{
			RibbonTopToolBar oldStrip = _CurrentStrip;
			_CurrentStrip = _Strip;

			if (oldStrip != null)
			{
				_Designer.InvalidateRect(_BoxRect);
			}

			if (_CurrentStrip == null)
			{
				_BoxRect = Rectangle.Empty;
				return;
			}

			_BoxRect = _Designer.GetTopToolBarGrip(_CurrentStrip, true);
			_Designer.InvalidateRect(_BoxRect);
		}
	}

	public override void Paint(PaintEventArgs pe)
	{
		if (_Designer.IsSuspended)
			return;

		Rectangle glyphRect = _BoxRect;
		if (_CurrentStrip != null && glyphRect.IntersectsWith(pe.ClipRectangle))
		{
			pe.Graphics.DrawImage(ImageUtil.GroupGlyph, glyphRect);
		}
	}

	public override Cursor GetHitTest(Point p)
	{
		return null;
	}
}
#endregion

#region ApplicationMenuFloatie
/// <summary>
/// Floatie for the application menu, offering image, text and misc buttons; Copy, Paste and Delete
/// are refused, and since Cut needs both Copy and Delete it is refused as well.
/// </summary>
internal class ApplicationMenuFloatie : RibbonFloatieActions
{
	RibbonApplicationMenu _Owner;
	internal ApplicationMenuFloatie(RibbonApplicationMenu owner)
	{
		_Owner = owner;
	}

	#region RibbonFloatieActions overrides
	/// <summary>
	/// The menu's element; the base ControlSelected check reads its popup host.
	/// </summary>
	internal override C1.Framework.Element Element 
	{
		get { return _Owner.XRibbonElement; }
	}
		
	protected override bool CanCopy()
	{
		return false; // no copy
	}

	protected override bool CanPaste()
	{
		return false; // no paste
	}

	protected override bool CanDelete()
	{
		return false;	// no delete
	}

	/// <summary>
	/// True only when the cursor is over the menu element, the helper contains the menu, and no
	/// glyph is under the cursor.
	/// </summary>
	internal override bool IsInsideOwner()
	{
		return behavior.IsCursorOverElement(_Owner.XRibbonElement) &&
					behavior.ContainsItem(_Owner) &&
					!behavior.IsCursorOverAnyGlyph();
	}

	/// <summary>
	/// Screen point at the bottom-left of the element. Example: bounds (5,10,40,20) give client
	/// point (5,30), which is then converted to screen coordinates.
	/// </summary>
	internal override Point GetFloatiePosition()
	{
		// en absolu
		Rectangle r = behavior.DesignView.GetBounds(_Owner.XRibbonElement);
		return behavior.DesignView.PointToScreen(new Point(r.X, r.Y + r.Height));
	}

	/// <summary>
	/// Builds the popup and wires HelpVisibleChanged to the base handler that sets the info text.
	/// No actions drop-down is added, only three buttons.
	/// </summary>
	internal override void CreateFloatie()
	{
		popup = new PopupFloatie(this);
		popup.HelpVisibleChanged += new EventHandler(this.OnHelpVisibleChanged);

		ToolStripButton button1 = new ToolStripButton();
		button1.Image = ImageUtil.FloatieImage;
		button1.Click += new EventHandler(OnImageButtonClick);
		button1.ToolTipText = DesignStrings.MiscStrings.ChangeImage;
		popup.Items.Add(button1);

		ToolStripButton button2 = new ToolStripButton();
		button2.Image = ImageUtil.FloatieText;
		button2.Click += new EventHandler(OnTextButtonClick);
		button2.ToolTipText = DesignStrings.MiscStrings.TextSettings;
		popup.Items.Add(button2);

		ToolStripButton button3 = new ToolStripButton();
		button3.Image = ImageUtil.FloatieMisc;
		button3.Click += new EventHandler(OnMiscButtonClick);
		button3.ToolTipText = DesignStrings.MiscStrings.MiscSettings;
		popup.Items.Add(button3);
	}

	/// <summary>
	/// Each button builds a fresh form bound to the menu and asks the host to show it, anchored at
	/// the clicked button.
	/// </summary>
	private void OnImageButtonClick(object sender, EventArgs e)
	{
		FloatieForm form = new ComponentImageFloatie(_Owner);
		behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, form);
	}

	private void OnTextButtonClick(object sender, EventArgs e)
	{
		behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem,
			new TextFloatieForm(_Owner));
	}

	private void OnMiscButtonClick(object sender, EventArgs e)
	{
		behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem,
			new ComponentFloatie(_Owner));
	}
	#endregion
}
#endregion

#region RibbonFloatieActions
internal abstract partial class RibbonFloatieActions : IFloatieHost, IDisposable
{
	/// <summary>
	/// Clipboard format name shared by CopyItem and PasteItem.
	/// </summary>
	internal static readonly string clipboardFormat = @"MellaRa Format";

	/// <summary>
	/// Set by Attach; members that use it need Attach to have run first.
	/// </summary>
	protected RibbonDesignHelper behavior;
	protected ToolStripDropDownButton actionsButton;
	protected PopupFloatie popup;

	/// <summary>
	/// Created by BuildMenu; cut, copy and paste stay null for a root element.
	/// </summary>
	internal ToolStripMenuItem cutMenuItem;
	internal ToolStripMenuItem copyMenuItem;
	internal ToolStripMenuItem pasteMenuItem;
	internal ToolStripMenuItem deleteMenuItem;

	#region Public methods
	/// <summary>The element of the part the floatie stands for.</summary>
	internal abstract C1.Framework.Element Element { get; }

	internal abstract bool IsInsideOwner();

	internal abstract Point GetFloatiePosition();

	/// <summary>
	/// Nulls the popup after disposing it, so a later Attach builds it again.
	/// </summary>
	public void Dispose()
	{
		if (popup != null)
		{
			popup.Dispose();
			popup = null;
		}
	}
	#endregion

	#region Protected methods
	/// <summary>
	/// The popup is built only once; later calls just swap the helper. A zero AutoPopupDelay shows
	/// the floatie without waiting.
	/// </summary>
	internal virtual void Attach(RibbonDesignHelper designer)
	{
		behavior = designer;
		if (popup == null)
		{
			CreateFloatie();
			popup.AutoPopupDelay = TimeSpan.Zero;
		}
	}

	/// <summary>
	/// Create the structure of floatie toolstrip.
	/// </summary>
	internal abstract void CreateFloatie();

	/// <summary>
	/// Mirrors the popup's help visibility into IsLayoutDirty, which TextGlyph.Paint checks. When
	/// help is shown, a status bar gets its pane label from ExtraGlyph's applied side, a QAT group
	/// button uses its inner group's text, any other item uses ToString, and no selection gives
	/// empty text.
	/// </summary>
	internal void OnHelpVisibleChanged(object sender, EventArgs e)
	{
		behavior.IsLayoutDirty = ((PopupFloatie)sender).HelpVisible;
		if (behavior.IsLayoutDirty)
		{
			IRibbonItem item = behavior.SelectedItem;
			string text = string.Empty;
			if (item is C1StatusBar)
			{
				if (!behavior.ExtraGlyph.InRightPane)
				{
					text = DesignStrings.MiscStrings.SbLeftPaneItems;
				}
				else
				{
					text = DesignStrings.MiscStrings.SbRightPaneItems;
				}		
			}
			else if (item is RibbonQatGroupButton)
			{
				text = ((RibbonQatGroupButton)item).InnerGroup.ToString();
			}
			else if (item != null)
			{
				text = item.ToString();
			}

			behavior.SetTextAndInvalidate(text);
		}
	}

	/// <summary>
	/// Needs the popup to exist. The actions button is created first because every item goes into
	/// its drop-down, and a root gets only Delete.
	/// </summary>
	internal void BuildMenu(bool onRoot)
	{
		this.CreateActionsButton();
		// cut item
		if (onRoot == false)
		{
			cutMenuItem = new ToolStripMenuItem();
			cutMenuItem.Image = ImageUtil.CutAction;
			cutMenuItem.Click += new EventHandler(this.OnCutMenuItemClick);
			cutMenuItem.Text = DesignStrings.MiscStrings.Cut;
			cutMenuItem.ShortcutKeys = Keys.Control | Keys.X;

			actionsButton.DropDown.Items.Add(cutMenuItem);

			// copy item
			copyMenuItem = new ToolStripMenuItem();
			copyMenuItem.Image = ImageUtil.CopyAction;
			copyMenuItem.Click += new EventHandler(this.OnCopyMenuItemClick);
			copyMenuItem.Text = DesignStrings.MiscStrings.Copy;
			copyMenuItem.ShortcutKeys = Keys.Control | Keys.C;

			actionsButton.DropDown.Items.Add(copyMenuItem);

			// paste item
			pasteMenuItem = new ToolStripMenuItem();
			pasteMenuItem.Image = ImageUtil.PasteAction;
			pasteMenuItem.Click += new EventHandler(this.OnPasteMenuItemClick);
			pasteMenuItem.Text = DesignStrings.MiscStrings.Paste;
			pasteMenuItem.ShortcutKeys = Keys.Control | Keys.V;

			actionsButton.DropDown.Items.Add(pasteMenuItem);
		}
		// delete item
		deleteMenuItem = new ToolStripMenuItem();
		deleteMenuItem.Image = ImageUtil.DeleteAction;
		deleteMenuItem.Click += new EventHandler(this.OnDeleteMenuItemClick);
		deleteMenuItem.Text = DesignStrings.MiscStrings.Delete;
		deleteMenuItem.ShortcutKeys = Keys.Delete;
		actionsButton.DropDown.Items.Add(deleteMenuItem);
	}

	/// <summary>
	/// Adds the drop-down to the popup; its open and close events toggle the host's
	/// DropDownVisible.
	/// </summary>
	protected void CreateActionsButton()
	{
		// name DropDownButton
		actionsButton = new ToolStripDropDownButton();
		actionsButton.Image = ImageUtil.FloatieActions;
		actionsButton.DropDownOpening += new EventHandler(this.OnActionsDropDownOpening);
		actionsButton.DropDownClosed += new EventHandler(this.OnActionsDropDownClosed);
		actionsButton.ToolTipText = DesignStrings.MiscStrings.Actions;
		popup.Items.Add(actionsButton);
	}

	private void OnActionsDropDownOpening(object sender, EventArgs e)
	{
		this.OpenDropDown();
	}

	private void OnActionsDropDownClosed(object sender, EventArgs e)
	{
		this.CloseDropDown();
	}

	/// <summary>
	/// Closes any open floatie form first, and flags the drop-down so that TextGlyph.Paint hides
	/// the info label.
	/// </summary>
	protected virtual void OpenDropDown()
	{
		behavior.RibbonHost.CloseFloatieForm();
		behavior.RibbonHost.DropDownVisible = true;
	}

	protected virtual void CloseDropDown()
	{
		behavior.RibbonHost.DropDownVisible = false;
	}

	/// <summary>
	/// Each action handler runs only if its Can check allows it and shows any exception in a
	/// message box instead of rethrowing; Cut needs both copy and delete.
	/// </summary>
	private void OnCutMenuItemClick(object sender, EventArgs e)
	{
		try
		{
			if (this.CanCopy() && this.CanDelete())
			{
				this.CutItem();
			}
		}
		catch (Exception ex)
		{
			System.Windows.Forms.MessageBox.Show(DesignStrings.MiscStrings.CutFailed + ex.Message);
		}
	}

	private void OnCopyMenuItemClick(object sender, EventArgs e)
	{
		try
		{
			if (this.CanCopy())
			{
				this.CopyItem();
			}
		}
		catch (Exception ex)
		{
			System.Windows.Forms.MessageBox.Show(DesignStrings.MiscStrings.CopyFailed + ex.Message);
		}
	}

	private void OnPasteMenuItemClick(object sender, EventArgs e)
	{
		try
		{
			if (this.CanPaste())
			{
				this.PasteItem();
			}
		}
		catch (Exception ex)
		{
			System.Windows.Forms.MessageBox.Show(DesignStrings.MiscStrings.PasteFailed + ex.Message);
		}
	}

	private void OnDeleteMenuItemClick(object sender, EventArgs e)
	{
		try
		{
			if (this.CanDelete())
			{
				this.DeleteItem();
			}
		}
		catch (Exception ex)
		{
			System.Windows.Forms.MessageBox.Show(DesignStrings.MiscStrings.DeleteFailed + ex.Message);
		}
	}

	protected virtual bool CanCopy()
	{
		return true;	// copy authorised
	}
	
	protected virtual bool CanPaste()
	{
		return true;	// paste authorised
	}
	
	protected virtual bool CanDelete()
	{
		return true;	// delete authorized
	}

	/// <summary>
	/// Copies before deleting, so the item is serialized while it still exists.
	/// </summary>
	protected virtual void CutItem()
	{
		this.CopyItem();
		this.DeleteItem();
	}

	/// <summary>
	/// Writes nothing here, so the base copy stores an empty ribbon element.
	/// </summary>
	protected virtual void WriteItemXml(XmlTextWriter xwriter)
	{

	}

	/// <summary>
	/// Wraps the derived XML in a "ribbon" root. Closing the writer flushes it before the string is
	/// read. With the base WriteItemXml the clipboard gets "&lt;ribbon /&gt;".
	/// </summary>
	protected virtual void CopyItem()
	{
		StringTextWriter writer = new StringTextWriter();
		XmlTextWriter xwriter = new XmlTextWriter(writer);

		xwriter.WriteStartElement("ribbon");
		
		this.WriteItemXml(xwriter);

		xwriter.WriteEndElement();
		xwriter.Close();

		Clipboard.SetData(clipboardFormat, writer.ToString());
	}

	/// <summary>
	/// Name comes from the node's "id" value, empty when absent; nothing else is read.
	/// </summary>
	protected virtual RibbonContextualTabGroup CreateContextualTabGroup(XmlNode node)
	{
		RibbonContextualTabGroup tabGroup = new RibbonContextualTabGroup();
		tabGroup.Name = C1.Framework.XmlUtil.Read(node, "id", string.Empty);
		return tabGroup;
	}

	protected virtual RibbonTab CreateTab(XmlNode node)
	{
		RibbonTab tab = new RibbonTab();	
		tab.Name = C1.Framework.XmlUtil.Read(node, "id", string.Empty);
		return tab;
	}

	protected virtual RibbonGroup CreateGroup(XmlNode node)
	{
		RibbonGroup group = new RibbonGroup();
		group.Name = C1.Framework.XmlUtil.Read(node, "id", string.Empty);
		return group;
	}
	
	/// <summary>
	/// Builds the item from the node for this helper's ribbon control.
	/// </summary>
	protected virtual RibbonItem CreateItem(XmlNode node)
	{
		return RibbonItem.Create(node, this.behavior.RibbonControl);
	}

	/// <summary>
	/// Returns without change when the clipboard lacks the format or holds empty data. Otherwise
	/// the root's "element" value picks a factory for the first element child only. An unknown kind
	/// creates nothing. The control is updated once the loop ends.
	/// </summary>
	protected virtual void PasteItem()
	{
		if (Clipboard.ContainsData(clipboardFormat) == false)
			return;

		string data = Clipboard.GetData(clipboardFormat) as string;
		if (string.IsNullOrEmpty(data))
			return;

		StringStream reader = new StringStream(data);
		XmlDocument xdoc = new XmlDocument();
		// A null resolver stops the document from fetching external resources while loading.
		xdoc.XmlResolver = null;
		xdoc.Load(reader);

		XmlNode pRoot = xdoc.SelectSingleNode("ribbon");
		string element = C1.Framework.XmlUtil.Read(pRoot, "element", string.Empty);

		foreach (XmlNode node in pRoot.ChildNodes)
		{
			if (node.NodeType == XmlNodeType.Element)
			{
				if (element == "Item")
				{
					CreateItem(node);
					break;
				}
				else if (element == "Group")
				{
					CreateGroup(node);
					break;
				}
				else if (element == "Tab")
				{
					CreateTab(node);
					break;
				}
				else if (element == "TabGroup")
				{
					CreateContextualTabGroup(node);
					break;
				}
				else
				{
					break;
				}
			}
		}

		behavior.RibbonControl.Update(true, true);
	}

	protected virtual void DeleteItem()
	{

	}

	/// <summary>
	/// Both help toggles do nothing before the popup exists.
	/// </summary>
	internal void HideHelp()
	{
		if (popup != null)
		{
			popup.ShowHelp = false;
		}
	}

	internal void ShowHelp()
	{
		if (popup != null)
		{
			popup.ShowHelp = true;
		}
	}

	/// <summary>
	/// Hides the host's main floatie so only this one shows; the hidden hook does nothing by
	/// default.
	/// </summary>
	protected virtual void HandleFloatieShowing()
	{
		behavior.RibbonHost.HideMainFloatie();
	}

	protected virtual void HandleFloatieHidden()
	{

	}
	#endregion

	#region IFloatieHost Members
	Control IFloatieHost.Control
	{
		get { return behavior.DesignView; }
	}

	/// <summary>
	/// False while the helper is disabled or suspended, or an in-place form or drop-down is open.
	/// Otherwise an element with a popup host follows that host's visibility, and any other element
	/// passes.
	/// </summary>
	bool IFloatieHost.ControlSelected
	{
		get
		{
			bool pass = false;
			if (RibbonDesignHelper.IsEnabled && !behavior.RibbonHost.InplaceFormVisible
				&& !behavior.IsSuspended && !behavior.IsDropDownShown)
			{
				XRibbonElement xRibbonElement = this.Element as XRibbonElement;
				if (xRibbonElement != null && xRibbonElement.PopupHost != null)
				{
					pass = xRibbonElement.PopupHost.Visible;
				}
				else
				{
					pass = true;
				}
			}
			return pass;
		}
	}

	/// <summary>
	/// Form containing the design view; FindForm returns null when there is none.
	/// </summary>
	Form IFloatieHost.OwnerForm
	{
		get { return behavior.DesignView.FindForm(); }
	}

	IDesignerEventService IFloatieHost.DesignerEventService
	{
		get { return behavior.DesignerEventService; }
	}

	bool IFloatieHost.InsideOwner
	{
		get { return this.IsInsideOwner(); }
	}

	System.Drawing.Point IFloatieHost.Position
	{
		get { return this.GetFloatiePosition(); }
	}

	/// <summary>
	/// Fixed at full opacity.
	/// </summary>
	double IFloatieHost.Opacity
	{
		get { return 1d; }
	}

	void IFloatieHost.OnFloatieShowing()
	{
		this.HandleFloatieShowing();
	}

	void IFloatieHost.OnFloatieHidden()
	{
		this.HandleFloatieHidden();
	}
	#endregion
}
#endregion
