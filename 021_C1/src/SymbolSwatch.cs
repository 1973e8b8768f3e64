/*
 * Editor control that shows a chart symbol as a label plus a small marker preview, and edits it
 * through a SymbolEditorDialog. A click seeds the dialog with all five symbol settings. After
 * RunDialog returns, all five are copied back whatever the result; Click is then raised and the
 * swatch repaints. An empty OutlineColor means the marker is drawn without an outline.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using C1.Win.C1Chart;

internal class SymbolSwatch : EditorBase
{
	#region Fields
	static string NoSymbol;
	static string Symbol;

	private Color _symbolColor = Color.Red;
	/// <summary>
	/// The outline starts red, so a new swatch shows a red outline until the color is set to empty.
	/// </summary>
	private Color _outlineColor = Color.Red;
	private int _symbolSize;
	private int _outlineWidth;
	SymbolShapeEnum _symbolShape;
	#endregion

	#region Properties

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
	public Color LineColor
	{
		get
		{
			return _symbolColor;
		}
		set
		{
			_symbolColor = value;
			Invalidate();
		}
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
	public Color OutlineColor
	{
		get
		{
			return _outlineColor;
		}
		set
		{
			_outlineColor = value;
			Invalidate();
		}
	}
	
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
	public int SymbolSize
	{
		get
		{
			return _symbolSize;
		}
		set
		{
			_symbolSize = value;
			Invalidate();
		}
	}
	
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
	public int OutlineWidth
	{
		get
		{
			return _outlineWidth;
		}
		set
		{
			_outlineWidth = value;
			Invalidate();
		}
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
	public SymbolShapeEnum SymbolShape
	{
		get
		{
			return _symbolShape;
		}
		set
		{
			_symbolShape = value;
			Invalidate();
		}
	}

	#endregion

	#region Constructor
	public SymbolSwatch()
	{
		// load the localized string
		if (NoSymbol == null)
		{
			// NoSymbol serves as the loaded flag, so the localized labels are fetched only by the
			// first swatch.
			Symbol = Localizer.GetString("Symbol");
			NoSymbol = Localizer.GetString("No symbol");
		}
	}
	#endregion

	#region Base class overrides


	protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
	{
		if (_symbolShape == SymbolShapeEnum.None)
			Text = NoSymbol;
		else
			Text = Symbol;

		base.OnPaint (e);
		// The marker's center sits 36 px left of the right edge and at half the client height.
		int x = this.ClientRectangle.Right-36;
		int y = this.ClientRectangle.Y + this.ClientRectangle.Height / 2;

		if (_symbolShape != SymbolShapeEnum.None)
		{
			Marker sym = new Marker((SymbolShape)_symbolShape,_symbolColor,_symbolSize);

			// The outline width is applied only when an outline color is set.
			if (!_outlineColor.IsEmpty)
			{
				sym.OutlineColor = _outlineColor;
				sym.OutlineWidth = _outlineWidth;
			}

			// The preview caps keep the marker inside the swatch: a size of 20 draws at 12 and an
			// outline width of 4 draws at 2, while the stored values stay as they are.
			if (sym.Size > 12) sym.Size = 12;
			if (sym.OutlineWidth > 2) sym.OutlineWidth = 2;					

			sym.DrawAtPoint(e.Graphics,new Point(x,y));
			sym.ReleaseResources();
		}
	}

	protected override void OnClick(System.EventArgs e)
	{
		SymbolEditorDialog form = new SymbolEditorDialog(this);
		form.LineColor = _symbolColor;
		form.SymbolShape = _symbolShape;
		form.OutlineColor = _outlineColor;
		form.SymbolSize = _symbolSize;
		form.OutlineWidth = _outlineWidth;
		form.RunDialog();
		_symbolColor = form.LineColor;
		_symbolShape = form.SymbolShape;
		_outlineColor = form.OutlineColor;
		_symbolSize = form.SymbolSize;
		_outlineWidth = form.OutlineWidth;
		// Base Click runs after the values are copied, so handlers see the edited symbol.
		base.OnClick (e);
		Invalidate();
	}
	#endregion
}
