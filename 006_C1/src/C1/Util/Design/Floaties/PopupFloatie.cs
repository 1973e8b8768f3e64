/*
 * Implements the base popup floatie form: a tool strip inside a bordered panel, with an optional
 * help label below it. _layout sizes the panel to the strip, places the label underneath and sizes
 * the form to fit both. It then sets the window Region to their union, so only those areas are
 * visible, and OnLayout reruns it once an owner exists. OnTimerTick drives the life cycle: it
 * waits AutoPopupDelay while the owner is hovered before showing, mirrors the owner's opacity
 * along with shadow changes, and feeds HandleHelpOnTimerTick. That method shows the tooltip text
 * of the item under the cursor in the help label, and GetRectangles reports the same outline for
 * shadow drawing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Util.Design.Floaties
{
	/// <summary>
	/// Popup floatie - base for all floaties
	/// </summary>
	partial class PopupFloatie : FloatieBase
	{
    #region Fields (3)

    /// <summary>
    /// MinValue means the hover wait has not started; the first tick inside the owner stores the
    /// current time.
    /// </summary>
    private DateTime _insideOwner = DateTime.MinValue;
    private TimeSpan _autoPopupDelay = TimeSpan.FromMilliseconds(500);
    private bool _showHelp = true;
    /// <summary>
    /// Below this owner opacity the popup is hidden rather than faded.
    /// </summary>
    private const double MinOpacity = 0.01;
    /// <summary>
    /// Owner opacity at or above this value snaps the popup to fully opaque; a shadow needs opacity
    /// strictly above it.
    /// </summary>
    private const double MinShadowedOpacity = 0.8;
    #endregion Fields 

		#region Superclass overrides

    public event EventHandler HelpVisibleChanged;

		/// <summary>
		/// Public construction calls FloatieConstructed here. Subclasses use the protected
		/// constructor and call it themselves once their own setup is done.
		/// </summary>
		public PopupFloatie(IFloatieHost owner) : this(owner, null)
		{
      FloatieConstructed();
		}

    protected PopupFloatie(IFloatieHost owner, Type inheritor) : base(owner)
		{
			this.InitializeComponent();

			m_toolStrip.SuspendLayout();
			m_help.SuspendLayout();
			this.SuspendLayout();

			this.Padding = Padding.Empty;

			m_toolStrip.Items.Clear();
			m_toolStrip.ShowItemToolTips = false;
      // The initial layout also moves the panel and strip to the top-left corner, replacing the
      // designer locations.
      _layout(true);

			m_toolStrip.ResumeLayout(true);
			m_help.ResumeLayout(true);
			this.ResumeLayout(true);

			// converge to tool tip changed - just needs alignment
			m_help.VisibleChanged += new EventHandler(m_help_VisibleChanged);
    }

    private void _layout(bool initial)
    {
      this.SuspendLayout();
      if (initial)
      {
        m_toolStripPanel.Location = Point.Empty;
        m_toolStrip.Location = Point.Empty;
      }
      m_toolStrip.PerformLayout();
      // The panel's client area is one pixel smaller than the strip in each direction; e.g. a
      // 60x25 strip gives a 59x24 client area.
      Size sz = new Size(m_toolStrip.Width - 1, m_toolStrip.Height - 1);
      if (m_toolStripPanel.ClientSize != sz)
      {
        m_toolStripPanel.ClientSize = sz;
      }
      // The label sits under the panel, offset by its margin. With the designer margin (0, 4, 0,
      // 0) and a panel bottom of 26, it lands at (0, 30).
      Point location = new Point(m_help.Margin.Left, m_toolStripPanel.Bottom + m_help.Margin.Top);
      if (m_help.Location != location)
      {
        m_help.Location = location;
      }
      int width, height;
      // With help, the form is as wide as the wider of panel and label, and as tall as both plus
      // the gap; without help it is just the panel.
      if (ShowingHelp)
      {
        width = Math.Max(m_toolStripPanel.Width, m_help.Width + m_help.Margin.Left);
        height = m_toolStripPanel.Height + m_help.Height + m_help.Margin.Top;
      }
      else
      {
        width = m_toolStripPanel.Width;
        height = m_toolStripPanel.Height;
      }
      sz = new Size(width, height);
      // Sizes and locations are assigned only when they change, which avoids extra layout passes.
      if (Size != sz)
      {
        Size = sz;
      }
      this.ResumeLayout(false);
      // The region is rebuilt after every layout so the window shape follows the new sizes.
      _updateRegion();
    }
    private void _updateRegion()
    {
      // Only the panel and label rectangles belong to the window; everything else, including the
      // gap between them, is cut away.
      Region r = new Region();
      r.MakeEmpty();
      r.Union(new Rectangle(m_toolStripPanel.Location, m_toolStripPanel.Size));
      r.Union(new Rectangle(m_help.Location, m_help.Size));
      Region = r;
    }

    private bool ShowingHelp
    {
      get
      {
        // Help counts as showing only when it is enabled and the label has text; GetRectangles
        // uses the same test.
        return ShowHelp && !string.IsNullOrEmpty(m_help.Text);
      }
    }

    public bool ShowHelp
    {
      get
      {
        return _showHelp;
      }
      set
      {
        // Turning help off hides and clears the label. In both directions the shadow is redrawn,
        // because the outline may change.
        if (value != _showHelp)
        {
          _showHelp = value;
          if (!_showHelp)
          {
            HideHelp();
          }
          DrawShadow();
        }
      }
    }

		private bool _helpVisible;

		public bool HelpVisible
		{
			get { return _helpVisible; }
		}

    /// <summary>
    /// Clearing the text makes ShowingHelp false, so the next layout drops the label from the form
    /// size and region.
    /// </summary>
    protected void HideHelp()
    {
      m_help.Hide();
      m_help.Text = string.Empty;
    }

    /// <summary>
    /// Does nothing when show is false. Otherwise it takes the tooltip of the item under the
    /// cursor, or the form's own Text when there is no item or the item's drop-down is open. New
    /// non-empty text is shown with a shadow redraw; empty text hides the label, and the shadow is
    /// redrawn only if the label had been visible.
    /// </summary>
    protected void HandleHelpOnTimerTick(bool show)
    {
      if (show)
      {
        // The cursor is converted to this form's client coordinates before hit-testing the strip.
        Point pt = this.PointToClient(Cursor.Position);
        ToolStripItem item = ToolStrip.GetItemAt(pt);
        if (item is ToolStripDropDownItem && ((ToolStripDropDownItem)item).DropDown.Visible)
        {
          item = null;
        }
        string text = item == null ? Text : item.ToolTipText;
        if (!string.IsNullOrEmpty(text))
        {
          if (m_help.Text != text)
          {
            this.SuspendLayout();
            m_help.SuspendLayout();
            m_help.Text = text;
            if (!m_help.Visible)
            {
              m_help.Show();
            }
            m_help.ResumeLayout(true);
            this.ResumeLayout(true);
            DrawShadow();
          }
        }
        else
        {
          bool helpIsVisible = m_help.Visible;
          HideHelp();
          if (helpIsVisible)
          {
            DrawShadow();
          }
        }
      }
    }

		/// <summary>
		/// Keeps HelpVisible in step with the label and notifies HelpVisibleChanged listeners.
		/// </summary>
		private void m_help_VisibleChanged(object sender, EventArgs e)
		{
			_helpVisible = m_help.Visible;
			if (HelpVisibleChanged != null)
			{
				HelpVisibleChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// A child control reports Visible as false while its form is hidden. Refreshing here
		/// therefore clears HelpVisible and raises the event when help had been visible.
		/// </summary>
		protected override void OnHidden()
		{
			base.OnHidden();

			if (_helpVisible)
			{
				m_help_VisibleChanged(this, EventArgs.Empty);
			}
		}

    /// <summary>
    /// Always 1x1, so automatic sizing never grows the form; its real size comes from _layout.
    /// </summary>
    public override Size GetPreferredSize(Size proposedSize)
    {
      return new Size(1, 1);
    }

    public override NoActivateToolStrip ToolStrip
    {
      get { return m_toolStrip; }
    }

		/// <summary>
		/// Outline used for the shadow: the strip bounds, plus the label bounds when help is
		/// showing.
		/// </summary>
		protected override Rectangle[] GetRectangles()
		{
			if (_showHelp && !string.IsNullOrEmpty(m_help.Text))
			{
				return new Rectangle[] { ToolStrip.Bounds, m_help.Bounds };
			}
			else
			{
				return new Rectangle[] { ToolStrip.Bounds };
			}
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);

			// Layout is rerun only after an owner is set.
			if (FloatieOwner != null)
			{
				_layout(false);
			}
		}

    protected override bool HasShadow
    {
      get { return Opacity > MinShadowedOpacity; }
    }

    public TimeSpan AutoPopupDelay
		{
			get { return _autoPopupDelay; }
			set { _autoPopupDelay = value; }
		}

		protected override void OnTimerTick()
		{
			try
			{
				// Hides the popup and resets the hover wait when showing is not allowed, or when
				// nothing is tracking and the cursor is outside the owner.
				if (!CanShow() || (!IsTracking && !FloatieOwner.InsideOwner))
				{
					_insideOwner = DateTime.MinValue;
					if (this.Visible)
					{
						this.Hide();
					}
				}
				else if (!this.Visible && FloatieOwner.Opacity >= MinOpacity)
				{
					// The popup is shown only after the owner stays hovered for AutoPopupDelay.
					// With 500 ms, it appears on the first tick at least 500 ms after the first
					// hovered tick.
					if (_insideOwner == DateTime.MinValue)
					{
						_insideOwner = DateTime.Now;
					}
					if (DateTime.Now - _insideOwner >= AutoPopupDelay)
					{
						this.Show();
            DrawShadow();
					}
				}
				else if (!IsTracking)
				{
					// While not tracking, the popup follows the owner's opacity. An owner opacity
					// of 0.85 becomes 1; 0.5 is applied and drops the shadow because HasShadow
					// needs more than 0.8; 0.005 hides the popup.
					double newOpacity = FloatieOwner.Opacity;
					if (newOpacity >= MinShadowedOpacity)
					{
						newOpacity = 1;
					}
					if (newOpacity != Opacity)
					{
            if (newOpacity >= MinOpacity)
            {
              bool wasHasShadow = HasShadow;
              Opacity = newOpacity;
              if (HasShadow != wasHasShadow)
              {
                if (HasShadow)
                {
                  DrawShadow();
                }
                else
                {
                  HideShadow();
                }
              }
            }
            else
            {
              Hide();
            }
					}
				}
				else if (Opacity != 1)
				{
					// While tracking, the popup is kept fully opaque with its shadow.
					Opacity = 1;
          DrawShadow();
				}

        // Help is updated on every tick while the popup is visible and help is enabled.
        HandleHelpOnTimerTick(this.Visible && ShowHelp);
			}
			catch
			{
			}
		}
		#endregion Superclass overrides
  }
}
