/*
 * Design-time floatie actions for three ribbon elements: a tab, a contextual tab group and a
 * toggle group. Each class wraps one element and reports whether the cursor is over that element.
 * It also says where the floatie pops up, and it builds the popup toolbar and the actions menu.
 * Paste, add and delete all follow one sequence: open a designer transaction and ask
 * NotifyChanging. If the change is refused, dispose any new object and cancel. Otherwise change
 * the collection, call NotifyChanged, load any pasted XML, then commit. The inherited behavior
 * object supplies the shared design view, designer host and selection service.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;
using System.Xml;
using System.Xml.XPath;
using C1.Framework;
using C1.Util.Design.Floaties;
using C1.Win.Ribbon;
using static C1.Win.Ribbon.Localization.DesignStrings;

#region RibbonTabDesigner

/// <summary>
/// Floatie actions for one RibbonTab: pasted tabs go just before it, and pasted or added groups are
/// appended to its Groups.
/// </summary>
class RibbonTabDesigner : RibbonFloatieActions
{
	RibbonTab _rt;
	internal RibbonTabDesigner(RibbonTab rt)
	{
		_rt = rt;
	}
	internal override C1.Framework.Element Element
	{
		get
		{
			return _rt.XRibbonTab;
		}
	}
	/// <summary>
	/// True only when the cursor is over the tab's element, the behavior still contains the tab and
	/// no glyph is under the cursor, so glyphs take priority over the tab.
	/// </summary>
	internal override bool IsInsideOwner()
	{
		return (behavior.IsCursorOverElement(_rt.XRibbonTab) && behavior.ContainsItem(_rt) && !behavior.IsCursorOverAnyGlyph());
	}
	/// <summary>
	/// Anchors the floatie at the tab's bottom-left corner and converts it to screen coordinates;
	/// for example, bounds (10, 5, 60, 20) give the client point (10, 25).
	/// </summary>
	internal override Point GetFloatiePosition()
	{
		Rectangle r = behavior.DesignView.GetBounds(_rt.XRibbonTab);
		return behavior.DesignView.PointToScreen(new Point(r.X, r.Y + r.Height));
	}
	protected override void WriteItemXml(XmlTextWriter wr)
	{
		XmlUtil.Write(wr, "element", "Tab", string.Empty);
		_rt.Save(wr);
	}
	/// <summary>
	/// The base class builds the tab from XML; this override decides where it goes, and returns
	/// null when the change is refused.
	/// </summary>
	protected override RibbonTab CreateTab(XmlNode node)
	{
		DesignerTransaction dt = behavior.DesignerHost.CreateTransaction(MiscStrings.Paste);
		RibbonTab tab = base.CreateTab(node);
		MellaRa c1r = (MellaRa)behavior.DesignView;
		Component parent = ((IRibbonItem)_rt).Owner as Component;
		PropertyDescriptor pd = TypeDescriptor.GetProperties(parent).Find("Tabs", false);
		RibbonTabCollection tabs;
		// The owner picks the target collection: a contextual group's own Tabs, otherwise the
		// ribbon's top-level Tabs.
		if (parent is RibbonContextualTabGroup)
		{
			tabs = (parent as RibbonContextualTabGroup).Tabs;
		}
		else
		{
			tabs = c1r.Tabs;
		}
		if (!behavior.NotifyChanging(parent, pd))
		{
			tab.Dispose();
			dt.Cancel();
			return null;
		}
		// Inserting at IndexOf(_rt) puts the pasted tab directly before this tab; with this tab at
		// index 2, the new tab takes index 2 and this one moves to 3.
		tabs.Insert(tabs.IndexOf(_rt), tab);
		behavior.NotifyChanged(parent, pd);
		// Properties are loaded after the tab joins the collection but before Commit, so the load
		// belongs to the same undo unit as the insert.
		tab.Load(node, behavior.RibbonControl);
		dt.Commit();
		c1r.SelectedTab = tab;
		behavior.ClearSelection();
		return tab;
	}

	protected override RibbonGroup CreateGroup(XmlNode node)
	{
		DesignerTransaction dt = behavior.DesignerHost.CreateTransaction(MiscStrings.Paste);
		RibbonGroup rg = base.CreateGroup(node);
		PropertyDescriptor pd = TypeDescriptor.GetProperties(_rt).Find("Groups", false);
		if (!behavior.NotifyChanging(_rt, pd))
		{
			rg.Dispose();
			dt.Cancel();
			return null;
		}
		// Pasted groups are appended after the tab's existing groups, not placed by position.
		_rt.Groups.Add(rg);
		behavior.NotifyChanged(_rt, pd);
		rg.Load(node, behavior.RibbonControl);
		dt.Commit();
		behavior.ClearSelection();
	
		return rg;
	}

	protected override RibbonItem CreateItem(XmlNode node)
	{
		return null;
	}

	protected override void DeleteItem()
	{
		// Selection is cleared and the view's selected tab is moved while _rt is still in its
		// collection, before the transaction opens, so these steps are not part of the undo unit.
		behavior.SelectionService.SetSelectedComponents(new IComponent[0], SelectionTypes.Replace);
		MellaRa c1r = (MellaRa)behavior.DesignView;
		c1r.SelectFirstVisibleTab(_rt);
		Component parent = ((IRibbonItem)_rt).Owner as Component;
		PropertyDescriptor pd = TypeDescriptor.GetProperties(parent).Find("Tabs", false);
		RibbonTabCollection tabs;
		if (parent is RibbonContextualTabGroup)
		{
			tabs = (parent as RibbonContextualTabGroup).Tabs;
		}
		else
		{
			tabs = c1r.Tabs;
		}
		DesignerTransaction dt = behavior.DesignerHost.CreateTransaction(MiscStrings.Delete);
		if (!behavior.NotifyChanging(parent, pd))
		{
			dt.Cancel();
			return;
		}
		// An exception during removal, cleanup or disposal cancels the transaction and is
		// swallowed; ClearSelection still runs afterwards.
		try
		{
			tabs.Remove(_rt);
			behavior.NotifyChanged(parent, pd);
			// ClearTabGroups runs after the tab leaves the collection but before it is disposed.
			behavior.ClearTabGroups(_rt);
			_rt.Dispose();
			dt.Commit();
		}
		catch
		{
			dt.Cancel();
		}
		behavior.ClearSelection();
	}

	/// <summary>
	/// Inserting at indexes 0 and 1 places "add group" and a separator ahead of whatever BuildMenu
	/// produced; three toolbar buttons then open the image, text and misc floaties.
	/// </summary>
	internal override void CreateFloatie()
	{
		popup = new PopupFloatie(this);
		popup.HelpVisibleChanged += new EventHandler(base.OnHelpVisibleChanged);
		BuildMenu(false);
		ToolStripMenuItem tmi = new ToolStripMenuItem();
		tmi.Image = ImageUtil.RibbonGroup;
		tmi.Click += new EventHandler(tmi_Click);
		tmi.Text = MiscStrings.AddGroup;
		actionsButton.DropDown.Items.Insert(0, tmi);
		actionsButton.DropDown.Items.Insert(1, new ToolStripSeparator());
		ToolStripButton tsb = new ToolStripButton();
		tsb.Image = ImageUtil.FloatieImage;
		tsb.Click += new EventHandler(tsbImage_Click);
		tsb.ToolTipText = MiscStrings.ChangeImage;
		popup.Items.Add(tsb);
		ToolStripButton tsb1 = new ToolStripButton();
		tsb1.Image = ImageUtil.FloatieText;
		tsb1.Click += new EventHandler(tsbText_Click);
		tsb1.ToolTipText = MiscStrings.TextSettings;
		popup.Items.Add(tsb1);
		ToolStripButton tsb2 = new ToolStripButton();
		tsb2.Image = ImageUtil.FloatieMisc;
		tsb2.Click += new EventHandler(tsb2_Click);
		tsb2.ToolTipText = MiscStrings.MiscSettings;
		popup.Items.Add(tsb2);
	}

	/// <summary>
	/// Paste is re-enabled on each opening, only when the clipboard currently holds data in
	/// clipboardFormat.
	/// </summary>
	protected override void OpenDropDown()
	{
		behavior.RibbonHost.CloseFloatieForm();
		pasteMenuItem.Enabled = false;
		if (Clipboard.ContainsData(clipboardFormat))
		{
			pasteMenuItem.Enabled = true;
		}
		behavior.RibbonHost.DropDownVisible = true;
	}

	void tmi_Click(object sender, EventArgs e)
	{
		// The group is added to whatever tab the view reports as selected after selecting _rt; if
		// it reports none, nothing happens and no transaction is opened.
		MellaRa r = (MellaRa)behavior.DesignView;
		r.SelectedTab = _rt;
		RibbonTab tab = r.SelectedTab;
		if (tab == null)
		{
			return;
		}
		PropertyDescriptor pd = TypeDescriptor.GetProperties(tab).Find("Groups", false);
		DesignerTransaction dt = behavior.DesignerHost.CreateTransaction(MiscStrings.AddGroup);
		if (!behavior.NotifyChanging(tab, pd))
		{
			dt.Cancel();
			return;
		}
		// A new group gets defaults through InitializeNew before it is added, whereas a pasted
		// group is loaded from XML after it is added.
		RibbonGroup rg = new RibbonGroup();
		rg.InitializeNew();
		tab.Groups.Add(rg);
		behavior.NotifyChanged(tab, pd);
		dt.Commit();
		// The view state is refreshed only after the transaction commits.
		r.UpdateState(false, true);
		behavior.ClearSelection();
	}

	void tsbImage_Click(object sender, EventArgs e)
	{
		FloatieForm ff = new ComponentImageFloatie(_rt);
		behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, ff);
	}



	void tsbText_Click(object sender, System.EventArgs e)
	{
		behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, new TextFloatieForm(_rt));
	}

	void tsb2_Click(object sender, System.EventArgs e)
	{
		behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, new ComponentFloatie(_rt));
	}
}
#endregion

#region RibbonContextualTabGroupDesigner

/// <summary>
/// Floatie actions for a contextual tab group: pasted groups go before it in the ribbon's
/// ContextualTabGroups, and pasted or added tabs are appended to its Tabs.
/// </summary>
class RibbonContextualTabGroupDesigner : RibbonFloatieActions
{
	RibbonContextualTabGroup _tg;
	internal RibbonContextualTabGroupDesigner(RibbonContextualTabGroup tg)
	{
		_tg = tg;
	}
	internal override C1.Framework.Element Element
	{
		get
		{
			return _tg.XTabGroup;
		}
	}
	internal override bool IsInsideOwner()
	{
		return (behavior.IsCursorOverElement(_tg.XTabGroup) && behavior.ContainsItem(_tg) && !behavior.IsCursorOverAnyGlyph());
	}
	internal override Point GetFloatiePosition()
	{
		Rectangle r = behavior.DesignView.GetBounds(_tg.XTabGroup);
		return behavior.DesignView.PointToScreen(new Point(r.X, r.Y + r.Height));
	}
	protected override void WriteItemXml(XmlTextWriter wr)
	{
		XmlUtil.Write(wr, "element", "TabGroup", string.Empty);
		_tg.Save(wr);
	}
	protected override RibbonContextualTabGroup CreateContextualTabGroup(XmlNode node)
	{
		DesignerTransaction dt = behavior.DesignerHost.CreateTransaction(MiscStrings.Paste);
		RibbonContextualTabGroup tg = base.CreateContextualTabGroup(node);
		MellaRa r = (MellaRa)behavior.DesignView;
		RibbonContextualTabGroupCollection groups = r.ContextualTabGroups;
		// The change is reported by property name on the ribbon rather than through a descriptor
		// of _tg, because the collection being changed belongs to the ribbon.
		if (!behavior.NotifyChangingByName("ContextualTabGroups"))
		{
			tg.Dispose();
			dt.Cancel();
			return null;
		}
		// Same before-insertion rule as for tabs: the pasted group takes _tg's index and _tg
		// shifts one place right.
		groups.Insert(groups.IndexOf(_tg), tg);
		behavior.NotifyChangedByName("ContextualTabGroups");
		tg.Load(node, behavior.RibbonControl);
		dt.Commit();
		// The first pasted tab is selected only when the loaded group has tabs; an empty group
		// leaves the selected tab as it was.
		if (tg.Tabs.Count > 0)
		{
			r.SelectedTab = tg.Tabs[0];
		}
		behavior.ClearSelection();
		return tg;
	}

	protected override RibbonTab CreateTab(XmlNode node)
	{
		DesignerTransaction dt = behavior.DesignerHost.CreateTransaction(MiscStrings.Paste);
		RibbonTab rt = base.CreateTab(node);
		PropertyDescriptor pd = TypeDescriptor.GetProperties(_tg).Find("Tabs", false);
		if (!behavior.NotifyChanging(_tg, pd))
		{
			rt.Dispose();
			dt.Cancel();
			return null;
		}
		_tg.Tabs.Add(rt);
		behavior.NotifyChanged(_tg, pd);
		rt.Load(node, behavior.RibbonControl);
		dt.Commit();
		((MellaRa)behavior.DesignView).SelectedTab = rt;
		behavior.ClearSelection();
		return rt;
	}

	protected override RibbonItem CreateItem(XmlNode node)
	{
		return null;
	}

	protected override void DeleteItem()
	{
		behavior.SelectionService.SetSelectedComponents(new IComponent[0], SelectionTypes.Replace);
		MellaRa c1r = (MellaRa)behavior.DesignView;
		// The selected tab is captured before removal so the code can tell afterwards whether the
		// selection belonged to the removed group.
		RibbonTab selTab = c1r.SelectedTab;
		DesignerTransaction dt = behavior.DesignerHost.CreateTransaction(MiscStrings.Delete);
		if (!behavior.NotifyChangingByName("ContextualTabGroups"))
		{
			dt.Cancel();
			return;
		}
		try
		{
			c1r.ContextualTabGroups.Remove(_tg);
			// The cast to object makes this a reference comparison; a new tab is chosen only when
			// the selected tab's owner was this group.
			if (selTab != null && (object)((IRibbonItem)selTab).Owner == _tg)
			{
				c1r.SelectFirstVisibleTab(null);
			}
			behavior.NotifyChangedByName("ContextualTabGroups");
			behavior.ClearContextualTabs(_tg);
			_tg.Dispose();
			dt.Commit();
		}
		catch
		{
			dt.Cancel();
		}
		behavior.ClearSelection();
	}

	internal override void CreateFloatie()
	{
		popup = new PopupFloatie(this);
		popup.HelpVisibleChanged += new EventHandler(base.OnHelpVisibleChanged);
		BuildMenu(false);
		ToolStripMenuItem tmi = new ToolStripMenuItem();
		tmi.Image = ImageUtil.RibbonTab;
		tmi.Click += new EventHandler(tmi_Click);
		tmi.Text = MiscStrings.AddTab;
		actionsButton.DropDown.Items.Insert(0, tmi);
		actionsButton.DropDown.Items.Insert(1, new ToolStripSeparator());
		ToolStripButton tsb = new ToolStripButton();
		tsb.Image = ImageUtil.FloatieText;
		tsb.Click += new EventHandler(tsb_Click);
		tsb.ToolTipText = MiscStrings.TextSettings;
		popup.Items.Add(tsb);
		ToolStripButton tsb2 = new ToolStripButton();
		tsb2.Image = ImageUtil.FloatieColor;
		tsb2.Click += new EventHandler(tsb2_Click);
		tsb2.ToolTipText = MiscStrings.ContextualColor;
		popup.Items.Add(tsb2);
	}

	protected override void OpenDropDown()
	{
		behavior.RibbonHost.CloseFloatieForm();
		pasteMenuItem.Enabled = false;
		if (Clipboard.ContainsData(clipboardFormat))
		{
			pasteMenuItem.Enabled = true;
		}
		behavior.RibbonHost.DropDownVisible = true;
	}

	/// <summary>
	/// The new tab and its first group are created in one transaction, so a single undo removes
	/// both.
	/// </summary>
	void tmi_Click(object sender, EventArgs e)
	{
		MellaRa r = (MellaRa)behavior.DesignView;
		PropertyDescriptor pd = TypeDescriptor.GetProperties(_tg).Find("Tabs", false);
		DesignerTransaction dt = behavior.DesignerHost.CreateTransaction(MiscStrings.AddTab);
		if (!behavior.NotifyChanging(_tg, pd))
		{
			dt.Cancel();
			return;
		}
		RibbonTab rt = new RibbonTab();
		rt.InitializeNew();
		_tg.Tabs.Add(rt);
		behavior.NotifyChanged(_tg, pd);
		RibbonGroup rg = new RibbonGroup();
		rg.InitializeNew();
		// pd is reused for the new tab's Groups property, so the group addition is reported
		// against the tab rather than the contextual group.
		pd = TypeDescriptor.GetProperties(rt).Find("Groups", false);
		behavior.NotifyChanging(rt, pd);
		rt.Groups.Add(rg);
		behavior.NotifyChanged(rt, pd);
		dt.Commit();
		r.UpdateState(false, true);
		// The new tab is selected after UpdateState has refreshed the view.
		r.SelectedTab = rt;
		behavior.ClearSelection();
	}

	void tsb_Click(object sender, System.EventArgs e)
	{
		behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, new TextFloatieForm(_tg));
	}

	void tsb2_Click(object sender, System.EventArgs e)
	{
		behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, new ColorFloatieEditor(_tg));
	}
}
#endregion

#region RibbonToggleGroupDesigner

/// <summary>
/// Floatie actions for a toggle group, located through the behavior's secondary glyph rather than
/// through its own element.
/// </summary>
class RibbonToggleGroupDesigner : RibbonItemDesigner
{
	RibbonToggleGroup _tg;
	PropertyDescriptor _itemsPd;
	internal RibbonToggleGroupDesigner(RibbonToggleGroup tg)
		: base(tg)
	{
		_tg = tg;
		// The group's element stops taking hit tests, so cursor detection relies on the secondary
		// glyph checked in IsInsideOwner.
		_tg.XRibbonElement.HitTestable = false;
	}

	internal override bool IsInsideOwner()
	{
		// Inside only when a secondary glyph exists, the group is not disposed, the glyph
		// currently shows this group, the behavior contains it and the cursor is over the glyph.
		ToggleGroupGlyph glyph = behavior.SecondaryGlyph;
		return (glyph != null && !_tg.IsDisposed && glyph.CurrentGroup == _tg && behavior.ContainsItem(_tg) && behavior.IsCursorOverGlyph(glyph));
	}

	internal override Point GetFloatiePosition()
	{
		// The floatie sits just below the toggle group's grip rectangle, converted to screen
		// coordinates.
		Rectangle r = behavior.GetToggleGroupGrip(_tg, false);
		return behavior.DesignView.PointToScreen(new Point(r.X, r.Y + r.Height));
	}

	internal override void CreateFloatie()
	{
		popup = new PopupFloatie(this);
		popup.HelpVisibleChanged += new EventHandler(base.OnHelpVisibleChanged);
		BuildMenu(false);
		// Unlike the tab and contextual group menus, the separator and the "add toggle button"
		// entry are appended after BuildMenu's items.
		actionsButton.DropDown.Items.Add(new ToolStripSeparator());
		ToolStripMenuItem tmi = new ToolStripMenuItem();
		tmi.Image = ImageUtil.RibbonToggleButton;
		tmi.Click += new EventHandler(tmi_Click);
		tmi.Text = MiscStrings.AddToggleButton;
		actionsButton.DropDown.Items.Add(tmi);
		ToolStripButton tsb2 = new ToolStripButton();
		tsb2.Image = ImageUtil.FloatieMisc;
		tsb2.Click += new EventHandler(tsb2_Click);
		tsb2.ToolTipText = MiscStrings.MiscSettings;
		popup.Items.Add(tsb2);
	}
	
	internal override void Attach(RibbonDesignHelper helper)
	{
		base.Attach(helper);
		// The Items descriptor is resolved once here; tmi_Click depends on it, so Attach must run
		// before the menu is used.
		_itemsPd = behavior.FindProperty(_tg, "Items");
	}

	void tmi_Click(object sender, EventArgs e)
	{
		DesignerTransaction dt = behavior.DesignerHost.CreateTransaction(MiscStrings.AddToggleButton);
		// The button is initialized against the group's Items before the change check, so a
		// refused change must dispose it.
		RibbonToggleButton tb = new RibbonToggleButton();
		tb.InitializeNew(_tg.Items);
		if (!behavior.NotifyChanging(_tg, _itemsPd))
		{
			tb.Dispose();
			dt.Cancel();
			return;
		}
		_tg.Items.Add(tb);
		behavior.NotifyChanged(_tg, _itemsPd);
		dt.Commit();
		behavior.ClearSelection();
	}

	void tsb2_Click(object sender, System.EventArgs e)
	{
		behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, new ComponentFloatie(_tg));
	}
}
#endregion
