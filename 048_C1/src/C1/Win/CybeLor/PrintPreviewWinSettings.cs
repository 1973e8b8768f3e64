using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using C1.Win.CybeLor.Localization;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// Represents settings of the pinted preview window.
	/// </summary>
	[TypeConverter(typeof(GenericTypeConverter))]
    [Localizable(true)]
    public class PrintPreviewWinSettings
	{
		/// <summary>
		/// The caption is taken from the localized resource string, and this always overwrites the
		/// field initializer.
		/// </summary>
		internal PrintPreviewWinSettings()
		{
			_caption = Strings.PrintPreviewWindow;
		}

		/// <summary>
		/// Returns an empty string.
		/// </summary>
		public override string ToString()
		{
			// Empty text is shown wherever this object is converted to a string.
			return "";
		}

		string _caption = String.Empty;
		/// <summary>
		/// Sets or retrieves the caption of the preview window.
		/// </summary>
		[DefaultValue("PrintPreview Window"), Localizable(true)]
		[C1Description("PrintPreviewWinSettings.Caption", "Sets or retrieves the caption of the preview window.")]
		public string Caption
		{
			get { return _caption; }
			set { _caption = value; }
		}

		DockStyle _navigationPaneDockingStyle = DockStyle.Left;
		/// <summary>
		/// Specifies the position and manner in which a control is docked in 
		/// the navigation pane.
		/// </summary>
		[DefaultValue(DockStyle.Left)]
		[C1Description("PrintPreviewWinSettings.NavigationPaneDockingStyle", "Specifies the position and manner in which a control is docked in the navigation pane.")]
		public DockStyle NavigationPaneDockingStyle
		{
			get { return _navigationPaneDockingStyle; }
			set { _navigationPaneDockingStyle = value; }
		}

		/// <summary>
		/// Location and Size have no DefaultValue attribute, so designer serialization treats them
		/// as always set.
		/// </summary>
		Point _location = new Point(0,0);
		/// <summary>
		/// Sets or retrieves the coordinates of the upper-left corner of the preview window.
		/// </summary>
		[C1Description("PrintPreviewWinSettings.Location", "Sets or retrieves the coordinates of the upper-left corner of the preview window.")]
		public Point Location
		{
			get { return _location; }
			set { _location = value; }
		}

		bool _allowSizing = true;
		/// <summary>
		/// Specifies whether the user has the ability to size the preview window.
		/// </summary>
		[DefaultValue(true), Localizable(true)]
		[C1Description("PrintPreviewWinSettings.AllowSizing", "Specifies whether the user has the ability to size the preview window.")]
		public bool AllowSizing
		{
			get { return _allowSizing; }
			set { _allowSizing = value; }
		}

		/// <summary>
		/// No range check is made, so any double is stored as given.
		/// </summary>
		double _zoomFactor = 75;
		/// <summary>
		/// Sets or retrieves the current zoom level of the page.
		/// </summary>
		[DefaultValue(75)]
		[C1Description("PrintPreviewWinSettings.ZoomFactor", "Sets or retrieves the current zoom level of the page.")]
		public double ZoomFactor
		{
			get { return _zoomFactor; }
			set { _zoomFactor = value; }
		}

		Size _size = new Size(0,0);
		/// <summary>
		/// Sets or retrieves the size of the form.
		/// </summary>
		[C1Description("PrintPreviewWinSettings.Size", "Sets or retrieves the size of the form.")]
		public Size Size
		{
			get { return _size; }
			set { _size = value; }
		}

		/// <summary>
		/// Stored as given, and this is the only place the value is kept.
		/// </summary>
		private bool _toolBars = true;
		/// <summary>
		/// Determines whether the toolbar is visible.
		/// </summary>
		[C1Description("PrintPreviewWinSettings.ToolBars", "Determines whether the toolbar is visible."), DefaultValue(true), Localizable(true)]
		public bool ToolBars
		{
			get { return this._toolBars; }
			set { this._toolBars = value; }
		}
	}
}
