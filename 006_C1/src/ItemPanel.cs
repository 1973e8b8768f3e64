/*
 * Lays gallery items out in a fixed twenty-column grid of 38-pixel cells inside a scroll bar
 * panel, and rebuilds the grid from the visible items whenever the items or their visibility
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using C1.Framework;

internal class ItemPanel : BasePanel
{
	GridPanel grid;
	GalleryItem2[] items;
	public ItemPanel()
	{
		grid = new GridPanel();
		(grid as Element).Style = new Style() { BackColor = System.Drawing.Color.WhiteSmoke };
		ScrollBarPanel sp = new ScrollBarPanel();
		sp.ContentElement = (grid as Element);
		Children.Add(sp);
	}

	public void SetItems(GalleryItem2[] children)
	{
		items = children;
		Rebuild();
	}
	public void Rebuild()
	{
		foreach (Element item in grid.Rows)
			item.Children.Clear();
		grid.Rows.Clear();
		grid.Columns.Clear();
		var children = this.Items.Where(x => x.Visible).ToList();
		int columnCount = 20;
		// There is always one row more than the number of full rows: 45 visible items give 45 / 20
		// + 1 = 3 rows, which leaves cells 45 to 59 empty.
		int rowCount = children.Count / columnCount + 1;

		for (int i = 0; i < columnCount; i++)
		{
			grid.Columns.Add(new GridColumn()
			{
				Width = 38
			});
		}
		for (int i = 0; i < rowCount; i++)
		{
			grid.Rows.Add(new GridRow()
			{
				Height = 38
			});
		}

		for (int i = 0; i < rowCount; i++)
		{
			for (int j = 0; j < columnCount; j++)
			{
				if (j + i * columnCount < children.Count)
					grid[i, j].Element = children[j + i * columnCount];

			}
		}
	}

	public IEnumerable<GalleryItem2> Items
	{
		get { return items; }
	}

	public override void Layout(System.Drawing.Graphics g)
	{
		if (this.IsDirty)
		{
			base.SizeToParent();
			this.LayoutChildren(g);
			base.SetDirty(false);
		}
	}

	/// <summary>
	/// Layout children.
	/// </summary>
	/// <param name="g">Graphics object used for fonts measuring.</param>
	protected override void LayoutChildren(System.Drawing.Graphics g)
	{
		// The width given to the scroll panel is the grandparent's width minus the widths of the
		// parent's first two children; the scroll panel is this panel's only child.
		var w = this.Parent.Parent.Width - this.Parent.Children[0].Width - this.Parent.Children[1].Width;
		Element e = this.Children[0];
		e.Size = new System.Drawing.Size(w, this.Height);
		e.Layout(g);
	}
}
