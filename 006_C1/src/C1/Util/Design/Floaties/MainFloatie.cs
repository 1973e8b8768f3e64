/*
 * Implements the main floatie, a popup that shows only an open button while closed and the rest of
 * its tool strip while open. The static constructor decodes two embedded button images once and
 * makes color-inverted copies. Each button then picks the plain or inverted image depending on how
 * dark its background is. The constructor clears the base tool strip, adds the open and close
 * buttons, forces the closed layout through IsOpen, and only then calls FloatieConstructed. IsOpen
 * decides which items show, resizes the strip, and draws or hides the shadow. The timer tick shows
 * the floatie unless another floatie is tracking inside its owner's drop-down, and shows help only
 * while it is open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace C1.Util.Design.Floaties
{
	/// <summary>
	/// This is main floatie. It box can be open or closed, and control
  /// how side floaties appear and disappear.
	/// </summary>
	class MainFloatie : PopupFloatie
	{
    #region Fields (13)

    /// <summary>
    /// Base64 image data for the close and open buttons, decoded only in the static constructor.
    /// </summary>
    private static string s_dataMainMenuClose = "iVBORw0KGgoAAAANSUhEUgAAAAkAAAAQCAYAAADESFVDAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAAgY0hSTQAAeiYAAICEAAD6AAAAgOgAAHUwAADqYAAAOpgAABdwnLpRPAAAAAlwSFlzAAALOgAACzoBZH9XDQAAAE5JREFUKFNj/P//PwNBAFJECBNUALaJkCnkKQJ6AKgR4UYYH24dSABZETIfrAgmANcJ1YBiElGKkE2DuQnDOmQJvA7HF140CkxcVhJlHQDEO2apEwH54AAAAABJRU5ErkJggg==";
    private static string s_dataMainMenuOpen = "iVBORw0KGgoAAAANSUhEUgAAAAkAAAAICAYAAAArzdW1AAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAAgY0hSTQAAeiYAAICEAAD6AAAAgOgAAHUwAADqYAAAOpgAABdwnLpRPAAAAAlwSFlzAAALOgAACzoBZH9XDQAAADdJREFUKFNj/P//PwNBAFUEpP4zwDBQEyofpghZAsRG4SMrgknAFMH5JCtCdhNW6wg6HFkBNjYA40aPcjgSSywAAAAASUVORK5CYII=";
    /// <summary>
    /// Marks transparent pixels in both button images and is set as each button's
    /// ImageTransparentColor. It is the same magenta the popup form uses as its TransparencyKey.
    /// </summary>
    private static Color s_transColor = Color.Magenta;
    /// <summary>
    /// Shared by all instances; the Inv variants are color-inverted copies for dark button
    /// backgrounds, filled in by PrepImages.
    /// </summary>
    private static Bitmap s_mainMenuOpenImage = null;
    private static Bitmap s_mainMenuCloseImage = null;
    private static Bitmap s_mainMenuOpenImageInv = null;
    private static Bitmap s_mainMenuCloseImageInv = null;
    private static Padding s_closedPadding = new Padding(1, 0, 0, 0);
    private static Padding s_openPadding = new Padding(2, 1, 2, 1);

    /// <summary>
    /// Starts false, and the constructor's toggle trick depends on that.
    /// </summary>
    private bool _isOpen;
    private ToolStripButton _openButton;
    /// <summary>
    /// Extra pixels added to the open button size when the closed strip is sized in the IsOpen
    /// setter.
    /// </summary>
    private const int s_openButtonDX = 2;
    private const int s_openButtonDY = 2;
    private ToolStripButton _closeButton;
    private const int s_closeButtonDX = 2;
    private System.ComponentModel.IContainer components;
    #endregion Fields 
		static MainFloatie()
		{
			// The clone is taken before PrepImages changes the source, so the inverted copy starts
			// identical and gets its pixels rewritten in the same pass.
			s_mainMenuCloseImage = new Bitmap(new MemoryStream(Convert.FromBase64String(s_dataMainMenuClose)));
			s_mainMenuCloseImageInv = s_mainMenuCloseImage.Clone() as Bitmap;
			PrepImages(s_mainMenuCloseImage, s_mainMenuCloseImageInv);

			s_mainMenuOpenImage = new Bitmap(new MemoryStream(Convert.FromBase64String(s_dataMainMenuOpen)));
			s_mainMenuOpenImageInv = s_mainMenuOpenImage.Clone() as Bitmap;
			PrepImages(s_mainMenuOpenImage, s_mainMenuOpenImageInv);
		}

		public MainFloatie(IFloatieHost owner) : base(owner, typeof(MainFloatie))
		{
			this.InitializeComponent();

			this.m_toolStrip.SuspendLayout();
			this.m_help.SuspendLayout();
			this.SuspendLayout();

			this.m_toolStrip.Items.Clear();
			this.m_help.Visible = false;
			this.Padding = Padding.Empty;

			_openButton = new ToolStripButton();
      // The inverted image is used when the button's default back color counts as dark, so the
      // glyph stays visible.
      if (IsDarkColor(_openButton.BackColor))
      {
        _openButton.Image = s_mainMenuOpenImageInv;
      }
      else
      {
			  _openButton.Image = s_mainMenuOpenImage;
      }
			_openButton.ImageTransparentColor = s_transColor;
      _openButton.ToolTipText = FloatiesStrings.OpenMainMenu;
			// Fixed size, four pixels larger than the image, with no scaling, so the closed-state
			// size worked out in IsOpen comes straight from the image size.
			_openButton.AutoSize = false;
			_openButton.ImageScaling = ToolStripItemImageScaling.None;
			_openButton.Width = s_mainMenuOpenImage.Width + 4;
			_openButton.Height = s_mainMenuOpenImage.Height + 4;
			_openButton.Padding = Padding.Empty;
			_openButton.Click += new EventHandler(_openButton_Click);
			this.m_toolStrip.Items.Add(_openButton);

			_closeButton = new ToolStripButton();
      if (IsDarkColor(_closeButton.BackColor))
      {
        _closeButton.Image = s_mainMenuCloseImageInv;
      }
      else
      {
			  _closeButton.Image = s_mainMenuCloseImage;
      }
			_closeButton.ImageTransparentColor = s_transColor;
      _closeButton.ToolTipText = FloatiesStrings.CloseMainMenu;
			_closeButton.AutoSize = false;
			_closeButton.ImageScaling = ToolStripItemImageScaling.None;
			_closeButton.Width = s_mainMenuCloseImage.Width + 4;
			_closeButton.Padding = Padding.Empty;
			_closeButton.Click += new EventHandler(_closeButton_Click);
			this.m_toolStrip.Items.Add(_closeButton);

			// make sure we apply the action
			_isOpen = !_isOpen;
			IsOpen = !_isOpen;

			this.m_toolStrip.ResumeLayout(true);
			this.m_help.ResumeLayout(true);
			this.ResumeLayout(true);

      // Runs only after the buttons and the closed layout exist; the protected base constructor
      // used here does not call it.
      FloatieConstructed();
		}

		protected override bool IsMain
		{
			get { return true; }
		}

    /// <summary>
    /// Only an open main floatie casts a shadow, unlike the opacity-based rule in PopupFloatie.
    /// </summary>
    protected override bool HasShadow
    {
      get { return IsOpen; }
    }

		protected override void OnTimerTick()
		{
			try
			{
        // Visible when showing is allowed and no other floatie is tracking inside its owner's
        // drop-down. For example, a different tracking floatie with InOwnerDropDown true hides
        // this one.
        bool newVisible = CanShow() && (TrackingFloatie == null || TrackingFloatie == this || !TrackingFloatie.InOwnerDropDown);
				if (newVisible != this.Visible)
				{
					if (newVisible)
					{
						this.Show();
            DrawShadow();
					}
					else
					{
						this.Hide();
					}
				}
        // Help follows the cursor only while the floatie is visible, help is enabled and the menu
        // is open.
        HandleHelpOnTimerTick(this.Visible && ShowHelp && IsOpen);
			}
			catch
			{
			}
		}
 
    private void _closeButton_Click(object sender, EventArgs e)
		{
      // ShowHelp is cleared first, which hides the help label and redraws the shadow, before the
      // closed layout hides the shadow.
      ShowHelp = false;
			IsOpen = false;
		}

		private void _openButton_Click(object sender, EventArgs e)
    {
			IsOpen = true;
      // Help is turned back on only when the floatie is not inside the owner's drop-down.
      if (!InOwnerDropDown)
      {
        ShowHelp = true;
      }
		}

		public bool IsOpen
		{
			get
			{
				return _isOpen;
			}
			set
			{
				// Setting the current value returns at once; the constructor relies on this check
				// by first flipping _isOpen.
				if (value != _isOpen)
				{
					_isOpen = value;

					this.SuspendLayout();
					this.m_toolStripPanel.SuspendLayout();
					this.m_toolStrip.SuspendLayout();
					this.m_help.SuspendLayout();

					// visibility of toolstrip items
					foreach(ToolStripItem item in m_toolStrip.Items)
					{
						// The open button is the only item hidden while open; every other item,
						// including the close button, is shown only while open.
						if (object.ReferenceEquals(item, _openButton))
						{
							item.Visible = !_isOpen;
						}
						else
						{
							item.Visible = _isOpen;
						}
					}

					// toolstrip size & padding
					if (_isOpen)
					{
						m_toolStrip.AutoSize = true;
						m_toolStrip.Padding = s_openPadding;
					}
					else
					{
						m_toolStrip.AutoSize = false;
						m_toolStrip.CanOverflow = false;
						m_toolStrip.Padding = s_closedPadding;
						// The closed size is the open button size plus padding and the DX/DY
						// constants. With Padding(1, 0, 0, 0), width grows by 1 + 2 = 3 and height
						// by 0 + 2 = 2.
						Size sz = _openButton != null ? _openButton.Size : Size.Empty;
						sz.Width += s_closedPadding.Horizontal + s_openButtonDX;
						sz.Height += s_closedPadding.Vertical + s_openButtonDY;
						m_toolStrip.Size = sz;
					}

					this.m_toolStrip.ResumeLayout(true);
					this.m_toolStripPanel.ResumeLayout(true);
					this.m_help.ResumeLayout(true);

					this.ResumeLayout(false);
					// This layout pass reaches PopupFloatie.OnLayout, which resizes the form and
					// rebuilds its region for the new strip size.
					this.PerformLayout();

					// redraw shadow
					if (_isOpen)
					{
						DrawShadow();
					}
					else
					{
						HideShadow();
					}
				}
			}
		}

    /// <summary>
    /// Checks whether given color is "dark", which means that it is hard to see black
    /// color on it.
    /// </summary>
    private static bool IsDarkColor(Color c)
    {
      // All three channels must be below 64: (63, 63, 63) is dark, while (64, 0, 0) is not.
      return c.R < 64 && c.G < 64 && c.B < 64;
    }

    /// <summary>
    /// Treats the top-left pixel's color as background. Matching pixels become s_transColor in both
    /// bitmaps, and every other pixel is written inverted with full alpha into bmpInverted, e.g.
    /// (0, 0, 0) becomes (255, 255, 255). Both bitmaps need the same size.
    /// </summary>
    private static void PrepImages(Bitmap bmpDirect, Bitmap bmpInverted)
    {
      if (bmpDirect == null || bmpInverted == null)
      {
        return;
      }
      Color clr = bmpDirect.GetPixel(0, 0);
      for(int x = 0; x < bmpDirect.Width; x++)
      {
        for (int y = 0; y < bmpDirect.Height; y++)
        {
          Color c = bmpDirect.GetPixel(x, y);
          if (c == clr)
          {
            bmpDirect.SetPixel(x, y, s_transColor);
            bmpInverted.SetPixel(x, y, s_transColor);
          }
          else
          {
            bmpInverted.SetPixel(x, y, Color.FromArgb(255 - c.R, 255 - c.G, 255 - c.B));
          }
        }
      }
    }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
		}
  }
}
