/*
 * Editor control that shows a line setting as a label plus a short preview line, and edits it
 * through a LinePatternEditorForm. A click opens the form seeded with the swatch's color, pattern
 * and width. After RunEditor returns, all three values are copied back whatever the dialog result;
 * Click is then raised and the swatch repaints. PrimaryColor and LineColor read and write the same
 * field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using C1.Win.C1Chart;

internal class LinePatternSwatch : EditorBase
{
	#region Fields
	/// <summary>
	/// Localized labels are shared by all instances and loaded by the first swatch constructed.
	/// </summary>
	static string NoLine;
	static string Line;

	private System.Drawing.SolidBrush _lineBrush;
	private int _lineWidth;
	private LinePatternEnum _linePattern;
	private System.Drawing.Color _lineColor = System.Drawing.Color.Red;
	#endregion

	#region Properties

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
	public System.Drawing.Color PrimaryColor
	{
		get
		{
			return _lineColor;
		}
		set
		{
			_lineColor = value;
			Invalidate();
		}
	}
	
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
	public System.Drawing.Color LineColor
	{
		get
		{
			return _lineColor;
		}
		set
		{
			_lineColor = value;
			Invalidate();
		}
	}
	
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
	public int LineWidth
	{
		get
		{
			return _lineWidth;
		}
		set
		{
			_lineWidth = value;
			Invalidate();
		}
	}
	
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
	public LinePatternEnum LinePattern
	{
		get
		{
			return _linePattern;
		}
		set
		{
			_linePattern = value;
			Invalidate();
		}
	}

	#endregion

	#region Constructor
	public LinePatternSwatch()
	{
		// load the localized string
		if (NoLine == null)
		{
			// NoLine serves as the loaded flag, so both strings are fetched only once.
			Line = Localizer.GetString("Line");
			NoLine = Localizer.GetString("No line");
		}

		// The brush is built from the initial color and released in Dispose.
		_lineBrush = new SolidBrush(_lineColor); 
	}

	#endregion

	#region Internal methods
	private Pen GetLinePen()
	{
		if (_linePattern != LinePatternEnum.None)
		{
			// The pen width is capped to the swatch's client height minus 6. The dash style comes
			// from casting the pattern, so pattern values must match DashStyle's.
			int width = LinePatternEditorForm.ClampToClientHeight(this,_lineWidth);
			return new Pen(_lineColor, width) { DashStyle = (System.Drawing.Drawing2D.DashStyle)_linePattern };
		}
		// Null stands for pattern None, and the caller then draws no line.
		return null;

	}
	#endregion

	#region Base class overrides

	protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
	{
		// Text is set before the base painting runs, so the label matches the current pattern.
		if (_linePattern == LinePatternEnum.None)
			Text = NoLine;
		else
			Text = Line;

		base.OnPaint (e);

		Pen pn = GetLinePen();
		if ( pn != null )
		{
			int y = this.ClientRectangle.Y + this.ClientRectangle.Height / 2;
			// The preview is 30 px long and ends 23 px from the right edge; for a 100 px wide
			// client it runs from x=47 to x=77.
			e.Graphics.DrawLine(pn,this.ClientRectangle.Right-53,y,this.ClientRectangle.Right-23,y);
			pn.Dispose();
		}
	}

	protected override void OnClick(System.EventArgs e)
	{
		LinePatternEditorForm form = new LinePatternEditorForm(this);

		form.LineColor = _lineColor;
		form.LinePattern = _linePattern;
		form.LineWidth = _lineWidth;

		form.RunEditor();
		_lineColor = form.LineColor;
		_linePattern = form.LinePattern;
		_lineWidth = form.LineWidth;

		// Base Click runs after the values are copied, so handlers see the edited settings.
		base.OnClick (e);
		Invalidate();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && _lineBrush != null)
		{
			_lineBrush.Dispose();
			_lineBrush = null;
		}
		base.Dispose(disposing);
	}
	#endregion
}
