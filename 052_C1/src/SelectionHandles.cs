/*
 * Draws the eight-handle selection outline used at design time and holds a selection rectangle.
 */
using System;
using System.Drawing;

internal class SelectionHandles
{
	#region ** fields
	Rectangle m_rect = Rectangle.Empty;
	Rectangle m_rectMove = Rectangle.Empty;
	#endregion	

	#region ** ctor
	public SelectionHandles()
	{
	}
	#endregion

	#region ** property
	/// <summary>
	/// Bounds and ContainsPoint read m_rectMove, which is a separate field from SelectionRect.
	/// </summary>
	public Rectangle Bounds
	{
		get
		{
			return m_rectMove;
		}
	}

	public Rectangle SelectionRect
	{
		get
		{
			return m_rect;
		}
		set
		{
			m_rect = value;
		}
	}
	#endregion
	#region ** public method
	public bool ContainsPoint(System.Drawing.Point pt)
	{
		return m_rectMove.Contains(pt);
	}
	
	/// <summary>
	/// An empty rectangle draws nothing. Otherwise it outlines the rectangle and adds 4x4 white
	/// handles centered on each corner and each edge midpoint. Example: r=(10,10,100,50) has
	/// midpoints x=60 and y=35, so the top-middle handle is at (58,8).
	/// </summary>
	public static void DrawSelectionHandles(Graphics g, Rectangle r)
	{
		if(!r.IsEmpty)
		{
			Pen pen = SystemPens.ControlText;
			g.DrawRectangle(pen,r);
			g.FillRectangle(Brushes.White, r.Left - 2, r.Top - 2, 4, 4);
			g.DrawRectangle(pen, r.Left - 2, r.Top - 2, 4, 4);
			g.FillRectangle(Brushes.White, r.Left - 2, r.Bottom - 2, 4, 4);
			g.DrawRectangle(pen, r.Left - 2, r.Bottom - 2, 4, 4);
			g.FillRectangle(Brushes.White, r.Right - 2, r.Bottom - 2, 4, 4);
			g.DrawRectangle(pen, r.Right - 2, r.Bottom - 2, 4, 4);
			g.FillRectangle(Brushes.White, r.Right - 2, r.Top - 2, 4, 4);
			g.DrawRectangle(pen, r.Right - 2, r.Top - 2, 4, 4);
			int x = r.X + r.Width / 2;
			int y = r.Y + r.Height / 2;
			g.FillRectangle(Brushes.White, r.Left - 2, y - 2, 4, 4);
			g.DrawRectangle(pen, r.Left - 2, y - 2, 4, 4);
			g.FillRectangle(Brushes.White, x - 2, r.Top - 2, 4, 4);
			g.DrawRectangle(pen, x - 2, r.Top - 2, 4, 4);
			g.FillRectangle(Brushes.White, r.Right - 2, y - 2, 4, 4);
			g.DrawRectangle(pen, r.Right - 2, y - 2, 4, 4);
			g.FillRectangle(Brushes.White, x - 2, r.Bottom - 2, 4, 4);
			g.DrawRectangle(pen, x- 2, r.Bottom - 2, 4, 4);

		}
	}
	/// <summary>
	/// Draws SelectionRect; the type argument does not affect the output.
	/// </summary>
	public void Draw(Graphics g, string type)
	{
		SelectionHandles.DrawSelectionHandles(g,m_rect);
	}
	#endregion
}
