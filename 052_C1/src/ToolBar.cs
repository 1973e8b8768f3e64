/*
 * Lays out and paints a row or column of toolbar items on a parent control and routes clicks and
 * tooltip lookups to them. MeasureLayout must run before Paint, because Paint uses the stored size
 * and each item's computed size. Paint in turn records each visible item's rectangle through its
 * Draw method, and HandleClick and ItemTextAt hit-test against those recorded rectangles.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

internal class Toolbar
{
	const int TbMargin = 2;
	const int TbPadding = 2;

	Control		m_parent;
	bool		m_vertical;

	private System.EventHandler BeforePaint;
	public event System.EventHandler PaintStarting
	{
		add { BeforePaint += value; }
		remove { BeforePaint -= value; }
	}
	
	#region ** fields
	private Point			m_pt = Point.Empty;
	private Size			m_size = Size.Empty;
	private ToolbarItemCollection m_items = new ToolbarItemCollection();
	#endregion

	#region ** ctor

	public Toolbar(Control ctrl)
	{
		m_parent = ctrl;
	}

	#endregion
	#region ** property
	/// <summary>
	/// Specifies whether the tool bar is vertically oriented or not.
	/// </summary>
	public bool Vertical { get { return m_vertical; } set { m_vertical = value; } }

	/// <summary>
	/// 工具栏的Location
	/// </summary>
	public Point Origin
	{
		get{return m_pt;}
		set{m_pt = value;}
	}

	private Font Font
	{
		get{return Control.DefaultFont;}
	}

	/// <summary>
	/// 各ToolbarItem
	/// </summary>
	public ToolbarItemCollection Items
	{
		get{return m_items;}

	}

	#endregion

	#region public method

	#region Paint

	#region 计算ToolBar的宽度~Height
	
	/// <summary>
	/// Hidden items take no space. Example, horizontal: items of 40x20 and 30x24 give w=42+32=74
	/// and h=24, so the size is (76, 28); only one margin is added to the width and two to the
	/// height.
	/// </summary>
	public void MeasureLayout(Graphics g)
	{
		int w = 0, h = 0;
		foreach(ToolbarItem item in m_items)
		{
			if(!item.IsVisible)
				continue;
			Size sz = item.MeasureSize(g,Font);
			if (Vertical)
			{
				if (sz.Width > w) w = sz.Width;
				h += sz.Height + TbPadding;
			}
			else
			{
				if (sz.Height > h) h = sz.Height;
				w += sz.Width + TbPadding;
			}
		}
		
		m_size = new Size(w + TbMargin, h + (TbMargin << 1));
	}
	#endregion

	/// <summary>
	/// Does nothing when the mouse is outside the control's client area; otherwise the cursor
	/// position selects the highlighted item.
	/// </summary>
	public void PaintAtMouse(Graphics g, Control ctrl)
	{
		Point pt = Control.MousePosition;
		pt = ctrl.PointToClient(pt);
		if(!ctrl.ClientRectangle.Contains(pt))
			return;
		Paint(g, pt);
	}

	#region 画整个ToolBar
	/// <summary>
	/// PaintStarting is raised before drawing, so handlers can change items before they are
	/// painted.
	/// </summary>
	public void Paint(Graphics g, Point pt)
	{
		if(BeforePaint != null)
			BeforePaint(this,EventArgs.Empty);

		NumericHelpers.DrawRoundedRectangle(g, SystemBrushes.Control, SystemPens.ControlText, this.Bounds, 2);

		// With the (76, 28) example the inner area is 72x24; each item gets its computed size
		// along the main axis and the full inner extent across it.
		int w = m_size.Width - (TbMargin << 1);
		int h = m_size.Height - (TbMargin << 1);
		int x = m_pt.X + TbMargin;
		int y = m_pt.Y + TbMargin;

		#region 各Item的显示
		foreach(ToolbarItem item in m_items)
		{
			if(!item.IsVisible)continue;
			Rectangle r = Vertical
				? new Rectangle(x, y, w, item.ComputedSize.Height)
				: new Rectangle(x, y, item.ComputedSize.Width, h);
			ButtonState state = ButtonState.Flat;
			// The item under pt is drawn in the checked state as a hover highlight.
			if(r.Contains(pt))
				state |= ButtonState.Checked;

			item.Draw(g, Font, r, state);

			if(Vertical)
				y = r.Bottom + TbPadding;
			else
				x = r.Right + TbPadding;
		}
		#endregion
	}
	#endregion

	#endregion

	#region ClickEvent of Item in the ToolBar
	/// <summary>
	/// The first item whose recorded rectangle contains the point receives the click, with the
	/// parent control as sender. Hidden items report an empty rectangle and so can never be hit.
	/// </summary>
	public void HandleClick(System.Drawing.Point pt)
	{
		foreach(ToolbarItem item in m_items)
		{
			if(item.HitRectangle.Contains(pt))
			{
				item.OnClick(m_parent, System.EventArgs.Empty);
				return;
			}
		}
	}
	#endregion

	public Rectangle Bounds
	{
			get
			{
				return new Rectangle(this.m_pt,this.m_size);
			}
	}

	/// <summary>
	/// Returns an empty string when no item is hit.
	/// </summary>
	public string ItemTextAt(int x,int y)
	{
		string tip = "";
		for(int i=0;i<Items.Count;i++)
		{
			ToolbarItem item = Items[i];
			if(item.HitRectangle.Contains(x,y))
				return item.ToolTipText;
		}
		return tip;
	}
	#endregion

	/// <summary>
	/// Typed wrapper over CollectionBase; the indexer casts the stored objects back to ToolbarItem.
	/// </summary>
	public class ToolbarItemCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// 将ToolItem加入到ToolbarItemCollection当中.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public virtual int Add(ToolbarItem value)
		{
			return (List.Add(value));
		}

		/// <summary>
		///  按索引函数
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public virtual int IndexOf(ToolbarItem value)
		{
			return (List.IndexOf(value));
		}
		
		/// <summary>
		/// 重载的[]函数,获取到第i个ToolbarItem.	
		/// </summary>
		public virtual ToolbarItem this[int i]
		{
			get{ return (ToolbarItem)List[i];}
			set{ List[i] = value;}
		}
	}
}
