using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using C1.Win.C1SplitContainer;
using C1.Win.C1SplitContainer.Localization;

#region ** SplitterDefaults

/// <summary>
/// Shared localized texts and sizes, set once when the type is first used.
/// </summary>
internal static class SplitterDefaults
{
	internal static readonly String CloseButtonToolTip;
	internal static readonly String ExpandText;
	internal static readonly String MinimizeText;

	/// <summary>
	/// Ratios are on a 0 to 100 percent scale, matching the SizeRatio * 0.01 used in layout.
	/// HalfRatio is 50 expressed as a fraction.
	/// </summary>
	internal const double DefaultRatio = 50,
								   MinRatio = 0,
								   MaxRatio = 100;
	internal const double HalfRatio = 0.5;
	internal const int LargeSize = 11;
	internal const int SmallSize = 7;
	internal const int NoOffset = 0;

	internal const int UnitSize = 1;
	internal const int ZeroSize = 0;
	internal const int StandardSize = 40;
	internal const int MaxPanelSize = 100;
	internal const int DoubleMaxSize = 200;

	internal const int IconSize = 21;
	internal const int BorderSize = 6;
	internal const int ThinSize = 4;
	internal const int HalfMaxSize = 50;
	internal const int ButtonSize = 20;

	/// <summary>
	/// These are set once in the static constructor from the unscaled constants via ScUtil.Scale
	/// and are never recomputed afterwards.
	/// </summary>
	internal static readonly int ScaledButtonSize;
	internal static readonly int ScaledMaxPanelSize;
	internal static readonly int ScaledHalfMaxSize;

	static SplitterDefaults()
	{
		// The localized strings are copied once here. Later reads of these fields always return
		// the same values.
		CloseButtonToolTip = Strings.CloseButtonToolTip;
		ExpandText = Strings.Expand;
		MinimizeText = Strings.Minimize;

		ScaledButtonSize = ScUtil.Scale(ButtonSize);
		ScaledMaxPanelSize = ScUtil.Scale(MaxPanelSize);
		ScaledHalfMaxSize = ScUtil.Scale(HalfMaxSize);
	}
}
#endregion ** SplitterDefaults

namespace C1.Win.C1SplitContainer
{
	#region ** Arguments

	#region ** DrawHeaderEventArgs

	/// <summary>
	/// Provides data for the <see cref="C1.Win.C1SplitContainer.C1SplitterPanel.DrawHeader"/> event.
	/// </summary>
	public class DrawHeaderEventArgs : EventArgs
	{
		private Graphics _graphics;
		private Rectangle _bounds;
		/// <summary>
		/// Defaults to false, so painting continues after the handler unless the handler sets
		/// Finished.
		/// </summary>
		private bool _isFinished;

		/// <summary>
		/// Initializes a new instance of the <see cref="DrawHeaderEventArgs"/> class.
		/// </summary>
		/// <param name="graphics">The <see cref="System.Drawing.Graphics"/> object.</param>
		/// <param name="bounds">The bounds of panel header.</param>
		public DrawHeaderEventArgs(Graphics graphics, Rectangle bounds)
			: base()
		{
			_graphics = graphics;
			_bounds = bounds;
		}

		/// <summary>
		/// Gets the <see cref="System.Drawing.Graphics"/> object used to paint the panel header.
		/// </summary>
		/// <value>
		/// A <see cref="System.Drawing.Graphics"/> object to draw on.
		/// </value>
		public Graphics Graphics
		{
			get { return _graphics; }
		}

		/// <summary>
		/// Gets the rectangle that represents the panel header bounds.
		/// </summary>
		/// <value>
		/// A <see cref="System.Drawing.Rectangle"/> object indicating the region that should be drawn on.
		/// </value>
		public Rectangle Bounds
		{
			get { return _bounds; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the caller should perform additional painting.
		/// </summary>
		/// <value>
		/// A <b>Boolean</b> value indicating whether the caller should perform additional painting.
		/// A value of <b>true</b> indicates the event handler finished painting.
		/// Otherwise, painting continues on other method.
		/// </value>
		public bool Finished
		{
			get { return _isFinished; }
			set { _isFinished = value; }
		}
	}

	#endregion ** DrawHeaderEventArgs

	#region ** DrawSplitterEventArgs

	/// <summary>
	/// Provides data for the <see cref="C1.Win.C1SplitContainer.C1SplitterPanel.DrawSplitter"/> event.
	/// </summary>
	public class DrawSplitterEventArgs : EventArgs
	{
		private Graphics _graphics;
		private Rectangle _bounds;
		private bool _vertical;

		/// <summary>
		/// Initializes a new instance of the <see cref="DrawSplitterEventArgs"/> class.
		/// </summary>
		/// <param name="graphics">The <see cref="System.Drawing.Graphics"/> object.</param>
		/// <param name="bounds">The bounds of splitter fixed line.</param>
		/// <param name="vertical">
		/// A <b>Boolean</b> value indicating whether the splitter is vertical or horizontal.
		/// Value of <b>true</b> indicates that the splitter is vertical.
		/// Otherwise, the splitter is horizontal.
		/// </param>
		public DrawSplitterEventArgs(Graphics graphics, Rectangle bounds, bool vertical)
			: base()
		{
			_graphics = graphics;
			_bounds = bounds;
			_vertical = vertical;
		}

		/// <summary>
		/// Gets the <see cref="System.Drawing.Graphics"/> object used to paint the splitter fixed line.
		/// </summary>
		/// <value>
		/// A <see cref="System.Drawing.Graphics"/> object to draw on.
		/// </value>
		public Graphics Graphics
		{
			get { return _graphics; }
		}

		/// <summary>
		/// Gets the rectangle that represents the splitter fixed line bounds.
		/// </summary>
		/// <value>
		/// A <see cref="System.Drawing.Rectangle"/> object indicating the region that should be drawn on.
		/// </value>
		public Rectangle Bounds
		{
			get { return _bounds; }
		}

		/// <summary>
		/// Gets a value indicating whether the splitter is vertical or horizontal.
		/// </summary>
		/// <value>
		/// A <b>Boolean</b> value indicating whether the splitter is vertical or horizontal.
		/// Value of <b>true</b> indicates that the splitter is vertical.
		/// Otherwise, the splitter is horizontal.
		/// </value>
		public bool Vertical
		{
			get { return _vertical; }
		}
	}

	#endregion ** DrawSplitterEventArgs

	#endregion ** Arguments

	/// <summary>
	/// Represents the method that handles the <see cref="C1SplitterPanel.DrawHeader"/> event.
	/// </summary>
	public delegate void DrawHeaderEventHandler(object sender, DrawHeaderEventArgs e);

	/// <summary>
	/// Represents the method that handles the <see cref="C1SplitterPanel.DrawSplitter"/> event.
	/// </summary>
	public delegate void DrawSplitterEventHandler(object sender, DrawSplitterEventArgs e);
}
