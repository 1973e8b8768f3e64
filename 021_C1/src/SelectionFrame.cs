/*
 * Holds a selection rectangle, Frame, and draws it with eight resize handles, while ContainsPoint
 * tests a separate HitBounds rectangle.
 */
using System;
using System.Drawing;

internal class SelectionFrame
{
	private Rectangle m_item = Rectangle.Empty;
	private Rectangle m_itemRect = Rectangle.Empty;
	public SelectionFrame()
	{
	}

	public Rectangle HitBounds
	{
	  get { return m_itemRect; }
	}
	public Rectangle Frame
	{
	  get { return m_item; }
	  set { m_item = value; }
	}
	public bool ContainsPoint(Point point)
	{
	  // Rectangle.Contains excludes the right and bottom edges.
	  return m_itemRect.Contains(point);
	}
	public static void DrawHandles(Graphics G, Rectangle rc)
	{
	  // An empty rectangle draws nothing. Each handle is a white 4 x 4 square with an outline,
	  // centred on a corner or edge midpoint; for (10, 10, 100, 50) the midpoints are x 60 and y
	  // 35, so the top middle handle spans x 58 to 62.
	  if (!rc.IsEmpty)
	    {
	      Pen pen1 = SystemPens.ControlText;
	      G.DrawRectangle(pen1, rc);
	      G.FillRectangle(Brushes.White, rc.Left - 2, rc.Top - 2, 4, 4);
	      G.DrawRectangle(pen1, rc.Left - 2, rc.Top - 2, 4, 4);
	      G.FillRectangle(Brushes.White, rc.Left - 2, rc.Bottom - 2, 4, 4);
	      G.DrawRectangle(pen1, rc.Left - 2, rc.Bottom - 2, 4, 4);
	      G.FillRectangle(Brushes.White, rc.Right - 2, rc.Bottom - 2, 4, 4);
	      G.DrawRectangle(pen1, rc.Right - 2, rc.Bottom - 2, 4, 4);
	      G.FillRectangle(Brushes.White, rc.Right - 2, rc.Top - 2, 4, 4);
	      G.DrawRectangle(pen1, rc.Right - 2, rc.Top - 2, 4, 4);
	      int midx = rc.X + rc.Width / 2;
	      int midy = rc.Y + rc.Height / 2;
	      G.FillRectangle(Brushes.White, rc.Left - 2, midy - 2, 4, 4);
	      G.DrawRectangle(pen1, rc.Left - 2, midy - 2, 4, 4);
	      G.FillRectangle(Brushes.White, midx - 2, rc.Top - 2, 4, 4);
	      G.DrawRectangle(pen1, midx - 2, rc.Top - 2, 4, 4);
	      G.FillRectangle(Brushes.White, rc.Right - 2, midy - 2, 4, 4);
	      G.DrawRectangle(pen1, rc.Right - 2, midy - 2, 4, 4);
	      G.FillRectangle(Brushes.White, midx - 2, rc.Bottom - 2, 4, 4);
	      G.DrawRectangle(pen1, midx - 2, rc.Bottom - 2, 4, 4);
	    }
	}
	public void Draw(Graphics g, string text)
	{
	  // Only the frame and its handles are drawn.
	  SelectionFrame.DrawHandles(g, m_item);
	}
}
