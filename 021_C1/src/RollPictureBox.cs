/*
 * Picture box that can roll between an expanded rectangle (normalBounds) and a collapsed one
 * (rolledBounds). A click on the 16-pixel scroll button at the top right, or anywhere while
 * collapsed, switches state. The control then moves and resizes to the stored rectangle and raises
 * RollStateChanged. While collapsed it shows a single border, the centred caption and an up arrow.
 * Hit tests on mouse move, hover and leave decide when the highlight is repainted.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

internal class RollPictureBox : System.Windows.Forms.PictureBox
{
	private enum HitArea
	{
		Outside,
		Body,
		ScrollButton
	}

	private enum RollState
	{
		Collapsed,
		Expanded
	}

	/// <summary>
	/// Expanded position and size in parent coordinates. If unset, the first Collapse fills it from
	/// the current bounds.
	/// </summary>
	private Rectangle normalBounds = Rectangle.Empty;
	/// <summary>
	/// Collapsed position and size. Collapse does nothing while this is empty, so it must be set
	/// before the control can roll up.
	/// </summary>
	private Rectangle rolledBounds = Rectangle.Empty;
	private string caption;
	private RollState state = RollState.Expanded;
	private HitArea hitArea;
	private bool rollEnabled = true;
	/// <summary>
	/// Border style to restore on Expand, because BorderStyle is forced to FixedSingle while
	/// collapsed.
	/// </summary>
	private BorderStyle savedBorderStyle;

	public event EventHandler RollStateChanged;

	public RollPictureBox()
	{
	}

	public string Caption
	{
		get
		{
			return caption;
		}
		set
		{
			caption = value;
		}
	}

	public Rectangle NormalBounds
	{
		get
		{
			return normalBounds;
		}
		set
		{
			normalBounds = value;
		}
	}
	public Rectangle RolledBounds
	{
		get
		{
			return rolledBounds;
		}
		set
		{
			rolledBounds = value;
		}
	}

	public bool IsRollEnabled
	{
		get
		{
			return rollEnabled;
		}
		set
		{
			rollEnabled = value;
		}
	}

	public BorderStyle EffectiveBorderStyle
	{
		get
		{
			// While collapsed, reads and writes go to the saved style, so the forced single border
			// is neither reported nor overwritten.
			if (state == RollState.Expanded)
			{
				return BorderStyle;
			}
			return savedBorderStyle;
		}
		set
		{
			savedBorderStyle = value;
			if (state == RollState.Expanded)
			{
				BorderStyle = value;
			}
		}
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		if (!rollEnabled)
		{
			base.OnPaint(e);
			return;
		}
		if (state == RollState.Collapsed)
		{
			ControlPaint.DrawBorder(e.Graphics, this.Bounds, SystemColors.ControlText, ButtonBorderStyle.Solid);
		}
		else
		{
			base.OnPaint(e);
		}
		Rectangle rect = this.ClientRectangle;
		// A collapsed control under the pointer is filled with a light colour.
		if (state == RollState.Collapsed && hitArea != HitArea.Outside)
		{
			e.Graphics.FillRectangle(SystemBrushes.ControlLightLight, rect);
		}
		if (hitArea != HitArea.Outside || state == RollState.Collapsed)
		{
			Rectangle scroll = Rectangle.Empty;
			if (state == RollState.Expanded)
			{
				scroll = new Rectangle(rect.Right - 16, 0, 16, 16);
			}
			else
			{
				// When collapsed, the arrow strip runs the full rolled height; when expanded it is
				// a 16x16 square.
				scroll = new Rectangle(rect.Right - 16, 0, 16, RolledBounds.Height - 1);
			}
			ScrollButton direction = state == RollState.Expanded ? ScrollButton.Down : ScrollButton.Up;
			if (hitArea == HitArea.ScrollButton)
			{
				// Uses a pushed look while the left button is held over the arrow, and a checked
				// look when the pointer only hovers.
				if ((Control.MouseButtons & MouseButtons.Left) > 0)
				{
					ControlPaint.DrawScrollButton(e.Graphics, scroll, direction, ButtonState.Flat | ButtonState.Pushed);
				}
				else
				{
					ControlPaint.DrawScrollButton(e.Graphics, scroll, direction, ButtonState.Checked | ButtonState.Flat);
				}
			}
			else
			{
				ControlPaint.DrawScrollButton(e.Graphics, scroll, direction, ButtonState.Flat);
			}
		}

		if (state == RollState.Collapsed)
		{
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			e.Graphics.DrawString(this.caption, DefaultFont, SystemBrushes.ControlText, rect, format);
		}
	}

	protected override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);
		UpdateHitArea();
	}
	protected override void OnMouseDown(MouseEventArgs e)
	{
		base.OnMouseDown(e);
		if (hitArea == HitArea.ScrollButton)
		{
			Invalidate();
		}
	}
	protected override void OnMouseHover(EventArgs e)
	{
		base.OnMouseHover(e);
		UpdateHitArea();
	}
	protected override void OnMouseLeave(EventArgs e)
	{
		base.OnMouseLeave(e);
		UpdateHitArea();
	}

	private void ScaleBounds(ref Rectangle current, ref Rectangle other)
	{
		// Runs only when the stored rectangle no longer matches the actual bounds, for example
		// after the parent has moved or resized the control.
		if (!current.IsEmpty && current != this.Bounds && current.Height > 0)
		{
			RectangleF rectf = new RectangleF(Left, Top, Width, Height);
			// The other rectangle keeps the same left edge and width, has its height scaled by the
			// same ratio, and shares the current bottom edge. The ratio uses the old stored height
			// before current is overwritten. Example: stored collapsed height 20, actual 30 and
			// expanded height 100 give 150, with Y = bottom - 150.
			float size = (float)Height / current.Height * other.Height;
			current = Rectangle.Round(rectf);
			rectf.Y = rectf.Bottom - size;
			rectf.Height = size;
			other = Rectangle.Round(rectf);
		}
	}

	protected override void OnClick(EventArgs e)
	{
		if (rollEnabled)
		{
			if (hitArea == HitArea.ScrollButton || state == RollState.Collapsed)
			{
				// ScaleChildren is the inherited Control flag; when it is true, the stored
				// rectangle for the other state is adjusted before switching.
				if (ScaleChildren)
				{
					if (state == RollState.Collapsed)
					{
						this.ScaleBounds(ref rolledBounds, ref normalBounds);
					}
					else
					{
						this.ScaleBounds(ref normalBounds, ref rolledBounds);
					}
				}
				if (state == RollState.Collapsed)
				{
					Expand();
				}
				else
				{
					Collapse();
				}
				// RollStateChanged is raised after the Expand or Collapse call, even when that
				// call changed nothing.
				OnRollChanged();
				return;
			}
		}
		base.OnClick(e);
	}

	protected void Expand()
	{
		// Requires normalBounds; the collapsed rectangle is recorded here if it was never set.
		if (state == RollState.Collapsed && !normalBounds.IsEmpty)
		{
			if (rolledBounds.IsEmpty)
			{
				rolledBounds = new Rectangle(this.Location, this.Size);
			}
			BorderStyle = savedBorderStyle;
			this.Location = normalBounds.Location;
			this.Size = normalBounds.Size;
			state = RollState.Expanded;
			UpdateHitArea();
			Invalidate();
		}
	}

	protected void Collapse()
	{
		if (state == RollState.Expanded && !rolledBounds.IsEmpty)
		{
			if (normalBounds.IsEmpty)
			{
				normalBounds = new Rectangle(this.Location, this.Size);
			}
			savedBorderStyle = BorderStyle;
			BorderStyle = BorderStyle.FixedSingle;
			this.Location = rolledBounds.Location;
			this.Size = rolledBounds.Size;
			state = RollState.Collapsed;
			UpdateHitArea();
			Invalidate();
		}
	}

	protected virtual void OnRollChanged()
	{
		if (RollStateChanged != null)
		{
			RollStateChanged(this, EventArgs.Empty);
		}
	}

	private void UpdateHitArea()
	{
		HitArea area = GetHitArea();
		// Repaints only when the hit area changes.
		if (area != hitArea)
		{
			hitArea = area;
			Invalidate();
		}
	}

	private HitArea GetHitArea()
	{
		Point p = Control.MousePosition;
		p = PointToClient(p);
		Rectangle client = ClientRectangle;
		if (client.Contains(p))
		{
			// The hit target is the 16x16 top-right square in both states.
			Rectangle button = new Rectangle(client.Right - 16, 0, 16, 16);
			if (button.Contains(p))
			{
				return HitArea.ScrollButton;
			}
			return HitArea.Body;
		}
		return HitArea.Outside;
	}

	protected override void ScaleCore(float dx, float dy)
	{
		base.ScaleCore(dx, dy);
		// Keeps both stored rectangles in step with form scaling: with dx = 1.25, an X of 8 and a
		// Width of 100 become 10 and 125.
		rolledBounds.X = (int)Math.Round(dx * rolledBounds.X);
		rolledBounds.Width = (int)Math.Round(dx * rolledBounds.Width);
		rolledBounds.Y = (int)Math.Round(dy * rolledBounds.Y);
		rolledBounds.Height = (int)Math.Round(dy * rolledBounds.Height);
		normalBounds.X = (int)Math.Round(dx * normalBounds.X);
		normalBounds.Width = (int)Math.Round(dx * normalBounds.Width);
		normalBounds.Y = (int)Math.Round(dy * normalBounds.Y);
		normalBounds.Height = (int)Math.Round(dy * normalBounds.Height);
	}
}
