using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Keeps the layout of a container's child controls as the designer laid it out when the
/// container is resized (the wizard forms are sizable with their designed size as the minimum):
/// each child keeps its distance to the left and top edges and grows with the extra width and
/// height. Controls given as fixed keep their size. For a tab control every page is handled.
/// </summary>
internal class TabSelectionHelper
{
	private readonly List<Control> _containers = new List<Control>();
	private readonly Dictionary<Control, Size> _designSizes = new Dictionary<Control, Size>();
	private readonly Dictionary<Control, Rectangle> _designBounds = new Dictionary<Control, Rectangle>();
	private readonly HashSet<Control> _fixed = new HashSet<Control>();
	private readonly bool _stretch;

	/// <summary>
	/// When true, children only move with the container's growth and keep their designed size.
	/// </summary>
	internal bool n;

	private TabSelectionHelper(bool stretch, Control[] fixedControls)
	{
		_stretch = stretch;
		if (fixedControls != null)
			foreach (Control c in fixedControls)
				_fixed.Add(c);
	}

	/// <summary>Handles each page of a tab control.</summary>
	internal static TabSelectionHelper Create(TabControl tabs, bool stretch)
	{
		var helper = new TabSelectionHelper(stretch, null);
		foreach (TabPage page in tabs.TabPages)
			helper.Attach(page);
		return helper;
	}

	/// <summary>Handles one container; the fixed controls keep their size.</summary>
	internal static TabSelectionHelper a(Control container, bool stretch, Control[] fixedControls)
	{
		var helper = new TabSelectionHelper(stretch, fixedControls);
		helper.Attach(container);
		return helper;
	}

	/// <summary>Handles one container.</summary>
	internal static TabSelectionHelper b(Control container, bool stretch)
	{
		return a(container, stretch, null);
	}

	private void Attach(Control container)
	{
		_containers.Add(container);
		_designSizes[container] = container.ClientSize;
		foreach (Control c in container.Controls)
			_designBounds[c] = c.Bounds;
		container.Resize += Container_Resize;
	}

	private void Container_Resize(object sender, EventArgs e)
	{
		var container = (Control)sender;
		Size design = _designSizes[container];
		int dx = Math.Max(0, container.ClientSize.Width - design.Width);
		int dy = Math.Max(0, container.ClientSize.Height - design.Height);
		container.SuspendLayout();
		foreach (Control c in container.Controls)
		{
			Rectangle r;
			if (!_designBounds.TryGetValue(c, out r) || c.Dock != DockStyle.None)
				continue;
			if (_stretch && !n && !_fixed.Contains(c))
				c.Bounds = new Rectangle(r.X, r.Y, r.Width + dx, r.Height + dy);
			else if (_stretch)
				c.Location = new Point(r.X, r.Y);
		}
		container.ResumeLayout();
	}

	/// <summary>Stops following the containers.</summary>
	internal void h()
	{
		foreach (Control container in _containers)
			container.Resize -= Container_Resize;
		_containers.Clear();
	}
}
