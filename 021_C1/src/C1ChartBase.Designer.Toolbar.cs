using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A row of ToolbarButtons that the chart designer paints over the chart at design time: it lays
/// the buttons out from its Location, paints them, finds the button under a point for clicks and
/// tooltips.
/// </summary>
internal class Toolbar
{
	private readonly Control _owner;
	private readonly List<ToolbarButton> _buttons = new List<ToolbarButton>();
	private Point _location;
	private Rectangle _bounds;

	internal Toolbar(Control owner)
	{
		_owner = owner;
	}

	/// <summary>Raised before the buttons are measured, so their images can be brought up to date.</summary>
	internal event EventHandler Layouting;

	internal List<ToolbarButton> Buttons
	{
		get { return _buttons; }
	}

	internal List<ToolbarButton> Items
	{
		get { return _buttons; }
	}

	internal Point Location
	{
		get { return _location; }
		set { _location = value; _bounds.Location = value; }
	}

	/// <summary>The whole row as last laid out.</summary>
	internal Rectangle Bounds
	{
		get { return _bounds; }
	}

	/// <summary>The part of the row covered by enabled buttons: the area that takes clicks.</summary>
	internal Rectangle HitBounds
	{
		get
		{
			Rectangle r = Rectangle.Empty;
			foreach (ToolbarButton b in _buttons)
			{
				Rectangle vb = b.VisibleBounds;
				if (vb.IsEmpty)
					continue;
				r = r.IsEmpty ? vb : Rectangle.Union(r, vb);
			}
			return r;
		}
	}

	private Font Font
	{
		get { return _owner != null ? _owner.Font : Control.DefaultFont; }
	}

	/// <summary>Measures the buttons and places them side by side from Location.</summary>
	internal void Layout(Graphics g)
	{
		if (Layouting != null)
			Layouting(this, EventArgs.Empty);
		int x = _location.X, height = 0;
		foreach (ToolbarButton b in _buttons)
		{
			Size sz = b.MeasureContent(g, Font);
			b.Location = new Point(x, _location.Y);
			x += sz.Width;
			height = Math.Max(height, sz.Height);
		}
		_bounds = new Rectangle(_location, new Size(x - _location.X, height));
	}

	internal void Draw(Graphics g, Control owner)
	{
		Draw(g, Point.Empty);
	}

	/// <summary>Paints the enabled buttons, shifted by offset.</summary>
	internal void Draw(Graphics g, Point offset)
	{
		Layout(g);
		foreach (ToolbarButton b in _buttons)
		{
			Rectangle r = b.Enabled ? new Rectangle(new Point(b.Location.X + offset.X, b.Location.Y + offset.Y), new Size(b.MeasuredSize.Width, _bounds.Height)) : Rectangle.Empty;
			b.Paint(g, Font, r, ButtonState.Flat);
		}
	}

	private ToolbarButton ButtonAt(Point pt)
	{
		foreach (ToolbarButton b in _buttons)
			if (b.VisibleBounds.Contains(pt))
				return b;
		return null;
	}

	/// <summary>Clicks the button under the point.</summary>
	internal void OnButtonEvent(Point pt)
	{
		ToolbarButton b = ButtonAt(pt);
		if (b != null)
			b.OnClick(_owner, EventArgs.Empty);
	}

	internal string GetToolTipText(int x, int y)
	{
		ToolbarButton b = ButtonAt(new Point(x, y));
		return b != null ? b.ToolTipText : "";
	}
}
