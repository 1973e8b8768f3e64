/*
 * Shows a ribbon group's contents as a popup under a group button or a Quick Access Toolbar group
 * button. PositionDropDown lays the group out at the Collapsed sizing, and when that is wider than
 * the screen, or the pane had no width yet, retries with Medium, then Small, then
 * CollapsedGalleries, stopping at the first that fits. It then places the popup under the owner,
 * flipping above it or clamping to the screen as needed. ConfigureTooltipPosition puts tooltips
 * just below the popup, aligned with the hovered item.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using C1.Win.C1SuperTooltip;
using C1.Win.Localization;
using C1.Win.Ribbon;
using C1.Win.Ribbon.Localization;
using C1.Framework;
using PopupEventArgs = C1.Win.C1SuperTooltip.PopupEventArgs;

// Popup for a 2-level menu: one level is shown within the LauncherGroup, other - as RibbonMenuPopup
internal class GroupPopupController : ContainerStateData
{
	public GroupPopupController(XRibbonDropDownBase owner)
		: base(owner)
	{
		_autoclose = true;
		_ignore_owner_move = true;
	}

	protected override bool PositionDropDown(ref int x, ref int y, ref int width, ref int height, Rectangle ownerBounds)
	{
		XRibbonGroup group = null;
		XRibbonDropDownBase ddb = OwnerElement;
		GroupPopupPane cnt = (GroupPopupPane)ddb.DropDownPane;

		if (ddb is XRibbonGroupButton)
		{
			group = ((XRibbonGroupButton)ddb).Group;
		}
		else if (ddb is XRibbonQatGroupButton)
		{
			group = ((XRibbonQatGroupButton)ddb).XGroup;
		}

		IRibbonControl control = group.RibbonItem.RibbonControl;
		ElementList items = group.RibbonItem.GetElements(ItemListType.Items);

		Rectangle screen = Screen.FromRectangle(ownerBounds).WorkingArea;
		y = ownerBounds.Bottom;
		XStyleSet xss = control.XStyleSet;
		// The pane height is fixed by the content-area style constant less the tab-pages-area
		// margins; only the width comes from layout.
		int h = GetScale(ddb.ActiveRibbonStyle.ConstSet[StyleConst.ContentAreaHeight]);
		cnt.Height = h - xss[XRibbonStyles.TabPagesArea].Margins.Height;

		// use the most narrow layout possible for a start:
		bool useCollapsedGroup = (cnt.Width == 0);
		cnt.SetDirty(true, false);

		// Each pass marks the pane dirty, lets each item prepare for the sizing, sets the group's
		// sizing without events, frees the width with -1 and lays out to read the new size.
		foreach (XRibbonElement item in items)
		{
			item.CanFitInSize(GroupSizing.Collapsed, xss);
		}
		group.SetSizingSilently(GroupSizing.Collapsed);
		cnt.Width = -1;
		using (Graphics g = _pack.CreateGraphics())
			cnt.Layout(g);
		width = cnt.Width;
		height = cnt.Height;

		if ((width > screen.Width || useCollapsedGroup))
		{
			// When RestrictedGroupSizing is set, the Collapsed layout is kept even if it is too
			// wide.
			if (!((MellaRa)control).RestrictedGroupSizing)
			{
				cnt.SetDirty(true, false);
				foreach (XRibbonElement item in items)
				{
					item.CanFitInSize(GroupSizing.Medium, xss);
				}
				group.SetSizingSilently(GroupSizing.Medium);
				cnt.Width = -1;
				using (Graphics g = _pack.CreateGraphics())
					cnt.Layout(g);
				width = cnt.Width;
				height = cnt.Height;
				if (width > screen.Width)
				{
					cnt.SetDirty(true, false);
					foreach (XRibbonElement item in items)
					{
						item.CanFitInSize(GroupSizing.Small, xss);
					}
					group.SetSizingSilently(GroupSizing.Small);
					cnt.Width = -1;
					using (Graphics g = _pack.CreateGraphics())
						cnt.Layout(g);
					width = cnt.Width;
					height = cnt.Height;
					if (width > screen.Width)
					{
						cnt.SetDirty(true, false);
						foreach (XRibbonElement item in items)
						{
							item.CanFitInSize(GroupSizing.CollapsedGalleries, xss);
						}
						group.SetSizingSilently(GroupSizing.CollapsedGalleries);
						cnt.Width = -1;
						using (Graphics g = _pack.CreateGraphics())
							cnt.Layout(g);
						width = cnt.Width;
						height = cnt.Height;
					}
				}
			}
		}

		// A popup from a group button is raised 2 scaled pixels to overlap its owner.
		if (ddb is XRibbonGroupButton)
			y -= GetScale(2);

		x = ddb.IsRightToLeft ? (ownerBounds.Right) - width : ownerBounds.X;
		if (x + width > screen.Right)
			x = screen.Right - width;
		// If it runs past the bottom it opens above the owner; the left clamp runs last, so it
		// wins for popups wider than the screen.
		if (y + height > screen.Bottom)
			y = ownerBounds.Top - height;
		if (x < screen.Left)
			x = screen.Left;

		return true;
	}

	internal override AccessibleRole Role
	{
		get { return AccessibleRole.Pane; }

	}

	protected override void ConfigureTooltipPosition(PopupEventArgs e)
	{
		// Balloon tooltips keep their own position.
		if (_pack.EffectiveTooltip.IsBalloon)
			return;

		Point pt = _pack.PointToClient(e.Location);
		Element element = _pack.HitTest(pt);
		// Walks up from the hit element to the nearest ribbon element; tooltips over anything else
		// are left where they are.
		while (element != null && !(element is IRibbonElement))
			element = element.Parent;

		if (element == null)
			return;

		if (element is XRibbonGroup)
		{
			pt.X = _pack.GetBounds(((XRibbonGroup)element).LabelElement).Left;
		}
		else
		{
			IRibbonItem item = ((IRibbonElement)element).RibbonItem;
			RibbonItem ritem = item as RibbonItem;
			if (ritem != null)
			{
				pt.X = _pack.GetBounds(ritem.XRibbonElement).Left;
			}
			else
			{
				RibbonGroup rgroup = item as RibbonGroup;
				if (rgroup != null && rgroup.HasLauncherButton)
				{
					// A group with a launcher aligns to 2 pixels left of the launcher; a group
					// without one leaves the tooltip unchanged.
					pt.X = _pack.GetBounds(rgroup.XRibbonGroup.Launcher).Left - 2;
				}
				else
					return;
			}
		}

		// The tooltip goes one pixel under the popup's bottom edge.
		pt.Y = _pack.Bottom;
		pt.Y += 1;

		e.Location = _pack.PointToScreen(pt);
	}
}
