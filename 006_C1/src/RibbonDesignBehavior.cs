/*
 * Handles mouse input on the ribbon's design glyph: a press selects the item, a later click on an
 * already selected item opens an in-place Text or Label editor or toggles a check box, a
 * double-click runs the default designer action, and a left-button drag moves tabs, groups and
 * items. OnMouseDown arms a drag, and OnMouseMove starts it once the pointer passes the system
 * drag size, saving the original position and swapping in a temporary KeyCancel command. It then
 * moves the item live between NotifyChanging and NotifyChanged calls. OnMouseUp commits through
 * EndDrag(true), and Escape calls EndDrag(false), which moves the item back.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.Drawing;
using C1.Win;
using C1.Framework;
using C1.Win.Ribbon;

/// <summary>
/// Designer behavior for the ribbon design glyph.
/// </summary>
internal class RibbonDesignBehavior : Behavior
{
	/// <summary>
	/// Helper that supplies the item under work, the selection and menu services, the design view
	/// and the IsActive/IsSuspended drag flags that these handlers share.
	/// </summary>
	private RibbonDesignHelper _ctl;
	/// <summary>
	/// Mouse location at press time; OnMouseMove compares it with the current location to decide
	/// when the drag threshold is passed.
	/// </summary>
	private Point _start;
	/// <summary>
	/// KeyCancel command that was registered before a drag began. It is removed while the drag runs
	/// and re-added by EndDrag only if no other KeyCancel command is present then.
	/// </summary>
	private MenuCommand _menuCommand;
	/// <summary>
	/// Replacement KeyCancel command, created once and reused, that routes Escape to EndDrag(false)
	/// during a drag.
	/// </summary>
	private MenuCommand _tempCancel;

	/// <summary>
	/// Original container, list type and index of the dragged item, captured when the drag starts
	/// and used by EndDrag(false) to put it back; _type is set only for ribbon items, and a tab
	/// drag sets only _index.
	/// </summary>
	private IRibbonItem _owner;
	private int _index;
	private ItemListType _type;

	public RibbonDesignBehavior(RibbonDesignHelper ctl)
	{
		this._ctl = ctl;
	}

	/// <summary>
	/// Called when a pointing device button is pressed within the area of a Glyph.
	/// </summary>
	public override bool OnMouseDown(Glyph g, MouseButtons button, Point mouseLoc)
	{
		// CurrentItem is reset so that it only ever holds an item newly selected by this press.
		IRibbonItem item = this._ctl.SelectedItem;
		((RibbonDesignGlyph)g).CurrentItem = null;

		if (item != null)
		{
			if ((button & MouseButtons.Left) == MouseButtons.Left
				|| (button & MouseButtons.Right) == MouseButtons.Right)
			{
				// select ctl
				bool selected = false;
				// Scans the helper's Items by reference; when the item is not among them, this
				// press makes it the selection.
				foreach (IRibbonItem it in this._ctl.Items)
				{
					if (it == item)
					{
						selected = true;
						break;
					}
				}

				if (!selected)
				{
					// The selection is cleared first, then set to the resolved component while
					// HoveredItem and PressedItem point at it, and both are reset afterwards.
					// Marking the glyph's CurrentItem makes the matching OnMouseUp skip in-place
					// editing, so the first click only selects.
					this._ctl.SelectionService.SetSelectedComponents(new IComponent[0], SelectionTypes.Replace);

					this._ctl.HoveredItem = item;
					this._ctl.PressedItem = this._ctl.ResolveItem(item);
					this._ctl.SelectionService.SetSelectedComponents(new IComponent[] { this._ctl.PressedItem as Component }, SelectionTypes.Replace);
					this._ctl.HoveredItem = null;
					this._ctl.PressedItem = null;
					((RibbonDesignGlyph)g).CurrentItem = item;
				}
			}
		}

		// Each press starts with no pending and no running drag.
		this._ctl.IsActive = false;
		this._ctl.IsSuspended = false;

		if (RibbonDesignHelper.IsEnabled)
		{
			if ((button & MouseButtons.Left) == MouseButtons.Left)
			{
				RibbonItem ir = item as RibbonItem;
				// A drag is armed only for the left button on a draggable element not owned by the
				// Quick Access Toolbar, or on a tab or group; nothing moves until OnMouseMove sees
				// the threshold passed.
				if ((ir != null && !(ir.ItemOwner is RibbonQat) && ir.XRibbonElement is XRibbonElement ixe && ixe.IsDraggable)
					|| item is RibbonTab || item is RibbonGroup)
				{
					this._start = mouseLoc;
					this._ctl.IsActive = true;
				}
			}
		}

		return base.OnMouseDown(g, button, mouseLoc);
	}

	/// <summary>
	/// Set when a double-click ran a default action, so the following mouse-up neither ends a drag
	/// nor opens an in-place editor.
	/// </summary>
	private bool _tabsDoubleClicked;
	public override bool OnMouseDoubleClick(Glyph g, MouseButtons button, Point mouseLoc)
	{
		if ((button & MouseButtons.Left) == MouseButtons.Left)
		{
			// Runs the default action only for components that declare a default event; a
			// component whose designer is not a ComponentDesigner is ignored.
			Component comp = this._ctl.ResolveItem(this._ctl.SelectedItem) as Component;
			if (comp != null && TypeDescriptor.GetDefaultEvent(comp) != null)
			{
				ComponentDesigner cd = this._ctl.DesignerHost.GetDesigner(comp) as ComponentDesigner;
				if (cd != null)
				{
					cd.DoDefaultAction();
					this._tabsDoubleClicked = true;
				}
			}
		}
		return base.OnMouseDoubleClick(g, button, mouseLoc);
	}

	/// <summary>
	/// Called when a pointing device button is released within the area of a Glyph.
	/// </summary>
	public override bool OnMouseUp(Glyph g, MouseButtons button)
	{
		if ((button & MouseButtons.Left) == MouseButtons.Left)
		{
			// Releasing the left button always disarms the pending drag. The branches below then
			// choose between consuming the double-click flag, committing a running drag, or
			// in-place editing.
			this._ctl.IsActive = false;

			if (this._tabsDoubleClicked)
			{
				this._tabsDoubleClicked = false;
			}
			else if (this._ctl.IsSuspended)
			{
				// The item already sits at its new place, so EndDrag(true) only restores the
				// cancel command and clears the drag state.
				this.EndDrag(true);
			}
			else
			{
				IRibbonItem item = this._ctl.SelectedItem;
				// Editing happens only on a second click: an item selected by this same press was
				// stored as CurrentItem and is skipped here.
				if (item != null && item != ((RibbonDesignGlyph)g).CurrentItem && RibbonDesignHelper.IsEnabled)
				{
					bool contains = false;
					// The item must also be among the helper's Items, found by reference.
					for (int i = 0; i < this._ctl.Items.Count; i++)
					{
						if (this._ctl.Items[i] == item)
						{
							contains = true;
							break;
						}
					}

					if (contains)
					{
						Element e = this._ctl.SelectedItem.ThisElement;

						// Elements that resolve to a group button never open an editor.
						if (!(this._ctl.ResolveElement(e) is XRibbonGroupButton))
						{
							if (e is XRibbonTab)
							{
								XRibbonTab tab = (XRibbonTab)e;
								// A tab edits its Text only while the cursor is over it and its
								// text element is visible; the editor is placed on that element's
								// bounds in the design view.
								if (this._ctl.IsCursorOverTab(tab) && tab.TextElement.Visible)
								{
									Rectangle r = this._ctl.DesignView.GetBounds(tab.TextElement);
									this._ctl.ShowInplaceEditor("Text", r, RibbonUtil.GetFont(tab.RibbonItem));
								}
							}
							else if (e is XRibbonContextualTabGroup)
							{
								XRibbonContextualTabGroup ctg = (XRibbonContextualTabGroup)e;
								// A contextual tab group follows the same rule as a tab: the
								// cursor must be over it and its text element visible.
								if (this._ctl.IsCursorOverContextualGroup(ctg) && ctg.TextElement.Visible)
								{
									Rectangle r = this._ctl.DesignView.GetBounds(ctg.TextElement);
									this._ctl.ShowInplaceEditor("Text", r, RibbonUtil.GetFont(ctg.RibbonItem));
								}
							}
							else if (e is XRibbonGroup)
							{
								XRibbonGroup grp = (XRibbonGroup)e;
								// A group edits its Text from its label element's bounds when the
								// cursor is over the label.
								if (this._ctl.IsCursorOverGroupLabel(grp))
								{
									Rectangle r = this._ctl.DesignView.GetBounds(grp.LabelElement);
									this._ctl.ShowInplaceEditor("Text", r, RibbonUtil.GetFont(grp.RibbonItem));
								}
							}
							else if (e is XRibbonElement)
							{
								XRibbonElement xrh = (XRibbonElement)e;
								if (this._ctl.IsCursorOverText(xrh))
								{
									// These element kinds unwrap their text before the text
									// rectangle is read, and Application.DoEvents lets pending
									// window messages run before GetTextRect is called.
									if (xrh is XRibbonButton)
									{
										((XRibbonButton)xrh).UnwrapText();
									}
									else if (xrh is XRibbonMenu)
									{
										((XRibbonMenu)xrh).UnwrapText();
									}
									else if (xrh is XRibbonGallery)
									{
										((XRibbonGallery)xrh).UnwrapText();
									}
									else if (xrh is XRibbonSplitButton)
									{
										((XRibbonSplitButton)xrh).UnwrapText();
									}
									Application.DoEvents();

									Rectangle r = xrh.GetTextRect(this._ctl.DesignView);
									this._ctl.ShowInplaceEditor("Text", r, xrh.GetTextFont());
								}
								else if (this._ctl.IsCursorOverLabel(xrh))
								{
									Rectangle r = xrh.GetLabelRect(this._ctl.DesignView);
									this._ctl.ShowInplaceEditor("Label", r, xrh.GetLabelFont());
								}
								else if (this._ctl.IsCursorOverCheckBox(xrh))
								{
									// A click on a check box toggles Checked through the
									// PropertyDescriptor from FindProperty rather than assigning
									// it directly; the selected item is cast to RibbonCheckBox
									// here.
									RibbonCheckBox cb = (RibbonCheckBox)this._ctl.SelectedItem;

									PropertyDescriptor pd = this._ctl.FindProperty(cb, "Checked");
									pd.SetValue(cb, !cb.Checked);
								}
							}
						}
					}
				}
			}
		}
		((RibbonDesignGlyph)g).CurrentItem = null;

		return base.OnMouseUp(g, button);
	}

	public override bool OnMouseLeave(Glyph g)
	{
		// Leaving the glyph closes any drop-down opened by hovering.
		this._ctl.SetActiveDropDown(null);
		return base.OnMouseLeave(g);
	}

	public override bool OnMouseMove(Glyph g, MouseButtons button, Point mouseLoc)
	{
		IRibbonItem item = this._ctl.SelectedItem;
		// Nothing happens when there is no item or when the item is the status bar control itself.
		if (item == null || item is C1StatusBar)
		{
			return base.OnMouseMove(g, button, mouseLoc);
		}

		Element e = this._ctl.ResolveElement(item.ThisElement);

		if ((button & MouseButtons.Left) != MouseButtons.Left)
		{
			// Without the left button, hovering only decides which drop-down is open: the resolved
			// element's drop-down is shown while the cursor is over it, and otherwise none is.
			XRibbonDropDownBase showed = e as XRibbonDropDownBase;

			if (!this._ctl.IsCursorOverDropDown(showed))
			{
				showed = null;
			}
			this._ctl.SetActiveDropDown(showed);
		}
		else
		{
			// dragging...
			this._ctl.SetActiveDropDown(null);

			XView view = this._ctl.DesignView;

			// Moves happen only after OnMouseDown armed a drag.
			if (this._ctl.IsActive)
			{
				int i;
				PropertyDescriptor prop1 = null, prop2 = null;
				RibbonGroup grp;
				RibbonTab tb1, tb2;

				RibbonItem pr = item as RibbonItem;

				if (!this._ctl.IsSuspended)
				{
					// To drag from a group to another group, we need some pixels to start the drag operation
					// Otherwise, two groups will keep exchange the child items back and forth.
					if ((pr != null && !(pr.ItemOwner is RibbonQat) && pr.XRibbonElement is XRibbonElement pxe && pxe.IsDraggable)
						|| (item is RibbonTab && !(item.Owner is RibbonContextualTabGroup))
						|| (item is RibbonGroup))
					{
						Size dragBox = SystemInformation.DragSize;

						// The drag starts once either axis reaches the system drag size. For
						// example, with a 4 by 4 drag size, a press at (10,10) and a move to
						// (12,14) start it, because the Y distance is 4.
						if (Math.Abs(mouseLoc.X - this._start.X) >= dragBox.Width ||
							Math.Abs(mouseLoc.Y - this._start.Y) >= dragBox.Height)
						{
							this._ctl.RibbonHost.HideMainFloatie();

							// The existing KeyCancel command is swapped for _tempCancel so that
							// Escape cancels the drag; EndDrag reverses the swap.
							IMenuCommandService svc = this._ctl.MenuCommandService;
							this._menuCommand = svc.FindCommand(MenuCommands.KeyCancel);
							if (this._tempCancel == null)
							{
								this._tempCancel = new MenuCommand(new EventHandler(this.TempCancel_Invoke), MenuCommands.KeyCancel);
							}
							if (this._menuCommand != null)
							{
								svc.RemoveCommand(this._menuCommand);
							}
							svc.AddCommand(this._tempCancel);

							// The start position is saved for EndDrag(false): a tab's index in the
							// view's tab list, a group's tab and index, or an item's owner and
							// index in Items.
							if (item is RibbonTab)
							{
								this._index = ((MellaRa)view).Tabs.IndexOf((RibbonTab)item);
							}
							else if (item is RibbonGroup)
							{
								grp = (RibbonGroup)item;
								tb1 = grp.TabDirect;
								this._owner = tb1;
								this._index = tb1.Groups.IndexOfRef(grp);
							}
							else if (item is RibbonItem)
							{
								this._owner = ((RibbonItem)item).ItemOwner;
								this._type = ItemListType.Items;
								RibbonItemCollection col1 = (RibbonItemCollection)this._owner.GetItems(ItemListType.Items);
								this._index = col1.IndexOfRef(pr);
								// In a status bar, an item missing from Items is looked for in
								// RightPaneItems, and _type records which list holds it.
								if (this._index < 0 && this._owner is C1StatusBar)
								{
									this._type = ItemListType.RightPaneItems;
									col1 = (RibbonItemCollection)this._owner.GetItems(ItemListType.RightPaneItems);
									this._index = col1.IndexOfRef(pr);
								}
							}

							// From here on, every left-button move event repositions the item
							// live.
							this._ctl.IsSuspended = true;
						}
					}
				}

				if (this._ctl.IsSuspended)
				{
					// dragging
					Point offset = this._ctl.AdornerOrigin;
					// The mouse location is shifted by the adorner origin into design view
					// coordinates before hit testing; for example, origin (5,30) turns (105,80)
					// into (100,50).
					Point converted = new Point(mouseLoc.X - offset.X, mouseLoc.Y - offset.Y);
					Element hit = view.HitTest(converted);
					// Walks up from the hit element to the nearest ribbon element; source is its
					// item, or null when none is found.
					for (;;) {
						if (hit == null || hit is IRibbonElement) {
							break;
						}
						hit = hit.Parent;
					}
					IRibbonItem source = hit != null ? ((IRibbonElement)hit).RibbonItem : null;

					C1StatusBar ribbonStatusbar = this._ctl.RibbonControl as C1StatusBar;
					// Status bar drags work on Items/RightPaneItems of the status bar or of a
					// container item; the status bar's Items list is paired with its LeftPaneItems
					// property in the lookups below.
					if (ribbonStatusbar != null && pr != null)
					{
						// Dragging a RibbonItem within RibbonStatusbar

						IRibbonItem owner = null;
						ItemListType type = ItemListType.Items;
						int target = 0;

						// Over empty pane space, the item is appended to the end of the pane under
						// the cursor, but only if it is not already in that pane.
						if (source == null || source.Owner == null)
						{
							// just check the mouse point if it's in some pane
							if (ribbonStatusbar.GetBounds(ribbonStatusbar.XStatusBar.LeftPaneArea).Contains(converted))
							{
								if (ribbonStatusbar.LeftPaneItems.IndexOfRef(pr) < 0)
								{
									owner = ribbonStatusbar;
									target = ribbonStatusbar.LeftPaneItems.Count;
								}
							}
							else if (ribbonStatusbar.GetBounds(ribbonStatusbar.XStatusBar.RightPaneArea).Contains(converted))
							{
								if (ribbonStatusbar.RightPaneItems.IndexOfRef(pr) < 0)
								{
									owner = ribbonStatusbar;
									type = ItemListType.RightPaneItems;
									target = ribbonStatusbar.RightPaneItems.Count;
								}
							}
						}
						else if (source is RibbonItem)
						{
							RibbonItem sitem = (RibbonItem)source;
							// Over another item, the target is that item's index in its owner's
							// Items, or else in RightPaneItems; when neither holds it, owner is
							// cleared and nothing moves.
							owner = source.Owner;

							RibbonItemCollectionBase col2 = owner.GetItems(ItemListType.Items);
							i = col2.IndexOfRef(sitem);
							if (i >= 0)
							{
								target = i;
							}
							else
							{
								col2 = owner.GetItems(ItemListType.RightPaneItems);
								i = col2.IndexOfRef(sitem);
								if (i >= 0)
								{
									type = ItemListType.RightPaneItems;
									target = i;
								}
								else
								{
									owner = null;
								}
							}
						}

						// The move is allowed into the status bar itself or into an item whose
						// element accepts the dragged element.
						if (owner is C1StatusBar
							|| (owner is RibbonItem && ((RibbonItem)owner).XRibbonElement is XRibbonElement oxe && oxe.CanAcceptDrop((XRibbonElement)pr.XRibbonElement)))
						{
							IRibbonItem prevOwner = pr.ItemOwner;
							ItemListType curType = ItemListType.Items;

							// The dragged item's current list and index are found the same way;
							// nothing is done when owner, list and index all already match.
							int cur = 0;
							RibbonItemCollectionBase col2 = prevOwner.GetItems(ItemListType.Items);
							cur = col2.IndexOfRef(pr);
							if (cur < 0)
							{
								col2 = prevOwner.GetItems(ItemListType.RightPaneItems);
								cur = col2.IndexOfRef(pr);
								if (cur >= 0)
								{
									curType = ItemListType.RightPaneItems;
								}
							}

							if (prevOwner != owner || cur != target || type != curType)
							{
								if (prevOwner == ribbonStatusbar)
								{
									// Descriptors are found only for status bar panes and for
									// Items lists; a RightPaneItems list of any other owner leaves
									// the descriptor null, and no move is made.
									prop1 = this._ctl.FindProperty(ribbonStatusbar, curType == ItemListType.Items ? "LeftPaneItems" : "RightPaneItems");
								}
								else if (curType == ItemListType.Items)
								{
									prop1 = this._ctl.FindProperty((Component)prevOwner, "Items");
								}

								if (owner == ribbonStatusbar)
								{
									prop2 = this._ctl.FindProperty(ribbonStatusbar, type == ItemListType.Items ? "LeftPaneItems" : "RightPaneItems");
								}
								else if (type == ItemListType.Items)
								{
									prop2 = this._ctl.FindProperty((Component)owner, "Items");
								}

								if (cur >= 0 && prop1 != null && prop2 != null)
								{
									// If NotifyChanging refuses the change, the handler returns
									// true and leaves the collections untouched.
									if (!this._ctl.NotifyChanging((Component)prevOwner, prop1))
									{
										return true;
									}
									(col2).HoldQatItems = true;
									(col2).RemoveAt(cur);
									(col2).HoldQatItems = false;

									// When moving between owners or lists, the old owner's change
									// is closed and the new owner's opened before col2 switches to
									// the destination list; a reorder within one list uses a
									// single Changing/Changed pair.
									if (prevOwner != owner || curType != type)
									{
										this._ctl.NotifyChanged((Component)prevOwner, prop1);
										this._ctl.NotifyChanging((Component)owner, prop2);
										col2 = owner.GetItems(type);
									}

									(col2).Insert(target, pr);
									this._ctl.NotifyChanged((Component)owner, prop2);
								}
							}
						}
					}
					else if (source is RibbonTab && !(source.Owner is RibbonContextualTabGroup))
					{
						tb2 = (RibbonTab)source;
						// Dropping a tab on another tab removes it and reinserts it at the
						// target's original index; for example, with tabs A,B,C and A dropped on
						// C, i is 2, removal leaves B,C, and the result is B,C,A.
						if (item is RibbonTab && tb2 != (RibbonTab)item) {

							RibbonTabCollection ts = ((MellaRa)view).Tabs;
							i = ts.IndexOf(tb2);

							if (!this._ctl.NotifyChangingByName("Tabs"))
							{
								return true;
							}

							(ts).HoldQatItems = true;
							(ts).Remove((RibbonTab)item);
							(ts).Insert(i, (RibbonTab)item);
							(ts).HoldQatItems = false;

							this._ctl.NotifyChangedByName("Tabs");
						}
						else {
							((MellaRa)view).SelectedTab = tb2;

							// Hovering a tab selects it; a dragged group is moved there only when
							// that tab has no groups, and it is appended with Add.
							if (item is RibbonGroup && tb2.Groups.Count == 0)
							{
								grp = (RibbonGroup)item;
								tb1 = grp.TabDirect;

								prop1 = this._ctl.FindProperty(tb1, "Groups");
								prop2 = this._ctl.FindProperty(tb2, "Groups");
								if (prop1 != null && prop2 != null)
								{
									if (!this._ctl.NotifyChanging(tb1, prop1))
									{
										return true;
									}

									tb1.Groups.HoldQatItems = true;
									tb1.Groups.RemoveRef(grp);
									tb1.Groups.HoldQatItems = false;

									this._ctl.NotifyChanged(tb1, prop1);
									this._ctl.NotifyChanging(tb2, prop2);

									tb2.Groups.Add(grp);
									this._ctl.NotifyChanged(tb2, prop2);
								}
							}
						}
					}

					else if (item is RibbonGroup)
					{

						// For a group drag, the hit item is climbed through its owners until a
						// group is reached.
						while (source is RibbonItem)
						{
							source = ((RibbonItem)source).ItemOwner;
						}

						RibbonGroup tar = source as RibbonGroup;

						if (tar != null && tar != (RibbonGroup)item)
						{

							tb2 = tar.TabDirect;

							// i is the target group's index before removal; for example, with
							// groups G0,G1,G2 in one tab and G0 dropped on G2, i is 2 and the
							// order ends as G1,G2,G0.
							i = tb2.Groups.IndexOfRef(tar);

							tar = (RibbonGroup)item;
							tb1 = tar.TabDirect;

							prop1 = this._ctl.FindProperty(tb1, "Groups");
							prop2 = this._ctl.FindProperty(tb2, "Groups");

							if (prop1 != null && prop2 != null)
							{
								if (!this._ctl.NotifyChanging(tb1, prop1))
								{
									return true;
								}

								// Both tabs receive NotifyChanging before the groups are touched,
								// and the second tab's notifications are skipped when the group
								// stays in the same tab.
								if (tb2 != tb1)
								{
									this._ctl.NotifyChanging(tb2, prop2);
								}

								tb1.Groups.HoldQatItems = true;
								tb1.Groups.RemoveRef(tar);
								tb1.Groups.HoldQatItems = false;
								tb2.Groups.Insert(i, tar);

								this._ctl.NotifyChanged(tb1, prop1);
								if (tb2 != tb1)
								{
									this._ctl.NotifyChanged(tb2, prop2);
								}
							}
						}
					}

					else if (pr != null && source is RibbonItem && source != (RibbonItem)item)
					{

						RibbonItem sitem = (RibbonItem)source;
						IRibbonItem target = sitem.ItemOwner;

						if (item is RibbonToolBar)
						{
							// A dragged toolbar climbs to the outermost item, so it lands next to
							// a top-level item of the container rather than inside a nested one.
							while (target is RibbonItem)
							{
								sitem = (RibbonItem)target;
								target = sitem.ItemOwner;
							}
						}

						// The drop container must be a group or an item whose element accepts the
						// dragged element; the dragged item takes sitem's index i, which is read
						// before the removal.
						if (target is RibbonGroup || 
							(target is RibbonItem && ((RibbonItem)target).XRibbonElement is XRibbonElement txe && txe.CanAcceptDrop((XRibbonElement)pr.XRibbonElement)))
						{
							RibbonItemCollection ic = (RibbonItemCollection)target.GetItems(ItemListType.Items);
							i = ic.IndexOfRef(sitem);

							// Find the old container.
							IRibbonItem curOwner = pr.ItemOwner;

							prop1 = this._ctl.FindProperty((Component)curOwner, "Items");
							prop2 = this._ctl.FindProperty((Component)target, "Items");

							if (prop1 != null && prop2 != null)
							{
								if (!this._ctl.NotifyChanging((Component)curOwner, prop1))
								{
									return true;
								}

								// ic is switched to the current owner's list for the removal, then
								// to the target list when the owner changes.
								ic = (RibbonItemCollection)curOwner.GetItems(ItemListType.Items);

								(ic).HoldQatItems = true;
								(ic).RemoveRef(pr);
								(ic).HoldQatItems = false;

								if (curOwner != target)
								{
									this._ctl.NotifyChanged((Component)curOwner, prop1);
									this._ctl.NotifyChanging((Component)target, prop2);
									ic = (RibbonItemCollection)target.GetItems(ItemListType.Items);
								}

								(ic).Insert(i, pr);
								this._ctl.NotifyChanged((Component)target, prop2);
							}
						}
					}

					else if (pr != null && source is RibbonGroup)
					{
						RibbonGroup rg = (RibbonGroup)source;
						// An empty group receives the item by Add, because it has no item inside
						// to hit.
						if (rg.Items.Count == 0)
						{
							IRibbonItem prevOwner = pr.ItemOwner;
							prop1 = this._ctl.FindProperty((Component)prevOwner, "Items");
							prop2 = this._ctl.FindProperty(rg, "Items");

							if (prop1 != null && prop2 != null)
							{
								if (!this._ctl.NotifyChanging((Component)prevOwner, prop1))
								{
									return true;
								}

								RibbonItemCollection ric = (RibbonItemCollection)prevOwner.GetItems(ItemListType.Items);

								(ric).HoldQatItems = true;
								(ric).RemoveRef(pr);
								(ric).HoldQatItems = false;

								this._ctl.NotifyChanged((Component)prevOwner, prop1);
								this._ctl.NotifyChanging(rg, prop2);

								((RibbonItemCollection)rg.Items).Add(pr);
								this._ctl.NotifyChanged(rg, prop2);
							}
						}
					}
				}
			}
		}

		return base.OnMouseMove(g, button, mouseLoc);
	}

	/// <summary>
	/// Invoked through the temporary KeyCancel command; cancels the drag and restores the saved
	/// position.
	/// </summary>
	private void TempCancel_Invoke(object sender, System.EventArgs e)
	{
		this.EndDrag(false);
	}

	/// <summary>
	/// Shared end of a drag: updateModel true keeps the current layout, while false moves the
	/// selected item back to the position saved when the drag started. Both paths remove
	/// _tempCancel and put back the saved KeyCancel command.
	/// </summary>
	private void EndDrag(bool updateModel)
	{
		this._ctl.IsActive = false;
		IMenuCommandService svc = this._ctl.MenuCommandService;
		svc.RemoveCommand(this._tempCancel);

		// The saved command is re-added only if nothing else has registered KeyCancel in the
		// meantime.
		if (this._menuCommand != null && svc.FindCommand(MenuCommands.KeyCancel) == null)
		{
			svc.AddCommand(this._menuCommand);
		}

		if (!updateModel)
		{
			XView view = this._ctl.DesignView;
			IRibbonItem item = this._ctl.SelectedItem;
			int i;
			PropertyDescriptor prop1 = null;
			PropertyDescriptor prop2 = null;

			C1StatusBar ribbonStatusbar = this._ctl.RibbonControl as C1StatusBar;
			if (ribbonStatusbar != null)
			{
				// In a status bar, the item is located in Items or RightPaneItems, as during the
				// drag.
				RibbonItem ir = (RibbonItem)item;
				IRibbonItem owner = ir.ItemOwner;
				ItemListType type = ItemListType.Items;

				i = 0;
				RibbonItemCollectionBase col = owner.GetItems(ItemListType.Items);
				i = col.IndexOfRef(ir);
				if (i < 0)
				{
					col = owner.GetItems(ItemListType.RightPaneItems);
					i = col.IndexOfRef(ir);
					if (i >= 0)
					{
						type = ItemListType.RightPaneItems;
					}
				}

				// A list mismatch alone counts only when both indices are valid.
				if (owner != this._owner || i != this._index ||
					(type != this._type && i >= 0 && this._index >= 0))
				{
					PropertyDescriptor olp = null;
					PropertyDescriptor nlp = null;

					if (owner == ribbonStatusbar)
					{
						olp = this._ctl.FindProperty(ribbonStatusbar, type == ItemListType.Items ? "LeftPaneItems" : "RightPaneItems");
					}
					else if (type == ItemListType.Items)
					{
						olp = this._ctl.FindProperty((Component)owner, "Items");
					}

					if (this._owner == ribbonStatusbar)
					{
						nlp = this._ctl.FindProperty(ribbonStatusbar, this._type == ItemListType.Items ? "LeftPaneItems" : "RightPaneItems");
					}
					else if (this._type == ItemListType.Items)
					{
						nlp = this._ctl.FindProperty((Component)this._owner, "Items");
					}
					if (nlp != null && olp != null)
					{
						// The item is removed from where it is now and inserted at the saved index
						// in the saved owner and list.
						this._ctl.NotifyChanging((Component)owner, olp);

						col.HoldQatItems = true;
						col.RemoveAt(i);
						col.HoldQatItems = false;

						if (owner != this._owner || type != this._type)
						{
							this._ctl.NotifyChanged((Component)owner, olp);
							this._ctl.NotifyChanging((Component)this._owner, nlp);
							col = this._owner.GetItems(this._type);
						}
						col.Insert(this._index, ir);
						this._ctl.NotifyChanged((Component)this._owner, nlp);
					}
				}
			}

			else if (item is RibbonTab)
			{
				RibbonTabCollection tbs = ((MellaRa)view).Tabs;
				i = tbs.IndexOf((RibbonTab)item);
				// The tab is moved back from its current index to the saved one.
				if (i != this._index)
				{
					if (!this._ctl.NotifyChangingByName("Tabs"))
					{
						return;
					}

					(tbs).HoldQatItems = true;
					(tbs).RemoveAt(i);
					(tbs).Insert(this._index, (RibbonTab)item);
					(tbs).HoldQatItems = false;

					this._ctl.NotifyChangedByName("Tabs");
				}
			}

			else if (item is RibbonGroup)
			{
				RibbonGroup grp = (RibbonGroup)item;
				RibbonTab tb1 = grp.TabDirect;
				// _owner holds the group's original tab; the group is removed from its current tab
				// and reinserted at the saved index.
				RibbonTab tb2 = (RibbonTab)this._owner;

				i = tb1.Groups.IndexOfRef(grp);

				if (tb1 != tb2 || i != this._index) {

					prop1 = this._ctl.FindProperty(tb1, "Groups");
					prop2 = this._ctl.FindProperty(tb2, "Groups");

					if (prop1 != null && prop2 != null) {
						if (!this._ctl.NotifyChanging(tb1, prop1))
						{
							return;
						}

						if (tb1 != tb2) {
							this._ctl.NotifyChanging(tb2, prop2);

						}

						tb1.Groups.HoldQatItems = true;
						tb1.Groups.RemoveAt(i);
						tb1.Groups.HoldQatItems = false;

						tb2.Groups.Insert(this._index, grp);

						this._ctl.NotifyChanged(tb1, prop1);
						if (tb1 != tb2) {
							this._ctl.NotifyChanged(tb2, prop2);
						}
					}
				}
			}

			else if (item is RibbonItem)
			{

				RibbonItem ir = (RibbonItem)item;
				IRibbonItem cur = ir.ItemOwner;
				RibbonItemCollection col2 = (RibbonItemCollection)cur.GetItems(ItemListType.Items);
				i = col2.IndexOfRef(ir);

				// Items return to the saved owner's Items list at the saved index.
				if (cur != this._owner || i != this._index)
				{

					prop1 = this._ctl.FindProperty((Component)cur, "Items");
					prop2 = this._ctl.FindProperty((Component)this._owner, "Items");

					if (prop1 != null && prop2 != null)
					{
						this._ctl.NotifyChanging((Component)cur, prop1);

						col2.HoldQatItems = true;
						col2.RemoveAt(i);
						col2.HoldQatItems = false;

						if (cur != this._owner)
						{
							this._ctl.NotifyChanged((Component)cur, prop1);
							this._ctl.NotifyChanging((Component)this._owner, prop2);
							col2 = (RibbonItemCollection)this._owner.GetItems(ItemListType.Items);
						}

						col2.Insert(this._index, ir);
						this._ctl.NotifyChanged((Component)this._owner, prop2);
					}
				}
			}
		}
		// Clears the drag state; the early returns above skip this line.
		this._ctl.IsSuspended = false;
	}
}
