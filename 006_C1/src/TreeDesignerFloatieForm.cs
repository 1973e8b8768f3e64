/*
 * Shows a checkbox tree of the ribbon's parts so that a designer user can hide, show and select
 * them. PopulateProperties builds the tree once from the QAT, application menu, toolbars, tabs,
 * contextual tab groups and QatItemsHolder. On every call it then resyncs each node's check mark
 * and gray text with the Visible values. Checking a node by keyboard, or clicking it, writes the
 * check state to the component's Visible property; SelectItem then moves the designer selection
 * and the ribbon's selected tab to that component. A hand-drawn grip in the content panel's
 * bottom-right corner lets the user resize the form.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.Ribbon;
using C1.Win.Ribbon.Localization;
using System.Drawing.Design;

internal class TreeDesignerFloatieForm : FloatieForm
{
	private TreeView elementsTree;
	private ImageList imageList;
	private MellaRa ribbon;
	/// <summary>
	/// The node whose tag equals floatieOwner.SelectedItem while the tree is being filled; when
	/// several match, the last one added wins.
	/// </summary>
	private TreeNode nodeToSelect;
	private int resizeOffsetX, resizeOffsetY;
	/// <summary>
	/// treeFilled stops the tree from being rebuilt, and it makes SelectItem ignore selection
	/// changes made while the tree is built.
	/// </summary>
	private bool resizing, overSizeGrip, treeFilled;
	private System.ComponentModel.IContainer components;

	#region Constructors

	public TreeDesignerFloatieForm()
	{
		InitializeComponent();

		this.captionLabel.Text = DesignStrings.MiscStrings.HideShowItems;
	}

	/// <summary>
	/// this() runs InitializeComponent first. The 22 images are appended in a fixed order, so
	/// indexes 0 to 21 are the fallbacks hard-coded in the Add...Node methods, e.g. 0 tab, 1 group,
	/// 20 contextual tab group, 21 radio button. Icons added later get indexes from 22 up.
	/// </summary>
	public TreeDesignerFloatieForm(MellaRa ribbon) : this()
	{
		targetComponent = ribbon;

		this.ribbon = ribbon;

		ImageList.ImageCollection images = this.imageList.Images;
		images.Add(ImageUtil.RibbonTab);
		images.Add(ImageUtil.RibbonGroup);
		images.Add(ImageUtil.RibbonGallery);
		images.Add(ImageUtil.RibbonColorPicker);
		images.Add(ImageUtil.RibbonSplitButton);
		images.Add(ImageUtil.RibbonDatePicker);
		images.Add(ImageUtil.RibbonComboBox);
		images.Add(ImageUtil.RibbonMenu);
		images.Add(ImageUtil.RibbonSeparator);
		images.Add(ImageUtil.RibbonToggleGroup);
		images.Add(ImageUtil.RibbonToolBar);
		images.Add(ImageUtil.RibbonCheckBox);
		images.Add(ImageUtil.RibbonTextBox);
		images.Add(ImageUtil.RibbonLabel);
		images.Add(ImageUtil.RibbonToggleButton);
		images.Add(ImageUtil.RibbonButton);
		images.Add(ImageUtil.RibbonProgressBar);
		images.Add(ImageUtil.RibbonTrackBar);
		images.Add(ImageUtil.RibbonNumericBox);
		images.Add(ImageUtil.RibbonTimePicker);
		images.Add(ImageUtil.RibbonContextualTabGroup);
		images.Add(ImageUtil.RibbonRadioButton);
	}
	#endregion

	#region Internals

	private void AddContextualTabGroupNode(TreeNodeCollection nodes, RibbonContextualTabGroup tabGroup)
	{
		TreeNode node = new TreeNode();
		node.Text = RibbonUtil.GetItemDisplayName(tabGroup);
		node.Tag = tabGroup;

		// Both indexes get 20, the contextual tab group image; these nodes never use an icon of
		// their own.
		int imageIndex, selectedImageIndex = imageIndex = 20;
		node.ImageIndex = imageIndex;
		node.SelectedImageIndex = selectedImageIndex;

		nodes.Add(node);

		//Check
		if (tabGroup == floatieOwner.SelectedItem)
		{
			nodeToSelect = node;
		}


		foreach (RibbonTab tab in tabGroup.Tabs)
		{
			AddTabNode(node.Nodes, tab);
		}
	}

	private void AddTabNode(TreeNodeCollection nodes, RibbonTab tab)
	{
		TreeNode node = new TreeNode();
		node.Text = RibbonUtil.GetItemDisplayName(tab);
		node.Tag = tab;

		int imageIndex = 0;
		C1.Framework.C1BitmapIcon icon = tab.IconSet.GetNextAvailableIcon(RibbonConst.Ribbon_SmallImageSize) as C1.Framework.C1BitmapIcon;
		if (icon != null && icon.Source != null)
		{
			// Images.Add returns the new index, so a tab with a small icon shows that icon instead
			// of index 0.
			imageIndex = this.imageList.Images.Add(icon.Source, Color.Transparent);
		}

		node.ImageIndex = imageIndex;
		node.SelectedImageIndex = imageIndex;

		nodes.Add(node);

		//Check
		if (tab == floatieOwner.SelectedItem)
		{
			nodeToSelect = node;
		}

		foreach (RibbonGroup group in tab.Groups)
		{
			AddGroupNode(node.Nodes, group);
		}
	}

	private void AddGroupNode(TreeNodeCollection nodes, RibbonGroup group)
	{
		TreeNode node = new TreeNode();
		node.Text = RibbonUtil.GetItemDisplayName(group);
		node.Tag = group;

		int imageIndex = 1;
		C1.Framework.C1BitmapIcon icon = group.IconSet.GetNextAvailableIcon(RibbonConst.Ribbon_SmallImageSize) as C1.Framework.C1BitmapIcon;
		if (icon != null && icon.Source != null)
		{
			imageIndex = this.imageList.Images.Add(icon.Source, Color.Transparent);
		}

		node.ImageIndex = imageIndex;
		node.SelectedImageIndex = imageIndex;

		nodes.Add(node);

		//Check
		if (group == floatieOwner.SelectedItem)
		{
			nodeToSelect = node;
		}

		foreach (RibbonItem item in group.Items)
		{
			AddItemNode(node.Nodes, item);
		}
	}

	private void AddItemNode(TreeNodeCollection nodes, RibbonItem item)
	{
		TreeNode node = new TreeNode();
		node.Text = RibbonUtil.GetItemDisplayName(item);
		node.Tag = item;

		// 15, the button image, is what an item shows when it has no icon and matches none of the
		// types below.
		int imageIndex = 15;

		bool hasIcon = false;

		RibbonItem iconItem = item;
		if (iconItem != null)
		{
			C1.Framework.C1BitmapIcon icon = iconItem.IconSet.GetNextAvailableIcon(RibbonConst.Ribbon_SmallImageSize) as C1.Framework.C1BitmapIcon;
			if (icon != null && icon.Source != null)
			{
				imageIndex = this.imageList.Images.Add(icon.Source, Color.Transparent);
				hasIcon = true;
			}
		}

		if (!hasIcon)
		{
			// The first matching type wins, so the order of these checks matters when an item is
			// of more than one listed type. A list item reuses the group image at index 1.
			if (item is RibbonListItem)
			{
				imageIndex = 1;
			}
			else if (item is RibbonGallery)
			{
				imageIndex = 2;
			}
			else if (item is RibbonColorPicker)
			{
				imageIndex = 3;
			}
			else if (item is RibbonSplitButton)
			{
				imageIndex = 4;
			}
			else if (item is RibbonDatePicker)
			{
				imageIndex = 5;
			}
			else if (item is RibbonComboBox)
			{
				imageIndex = 6;
			}
			else if (item is RibbonMenu)
			{
				imageIndex = 7;
			}
			else if (item is RibbonSeparator)
			{
				imageIndex = 8;
			}
			else if (item is RibbonToggleGroup)
			{
				imageIndex = 9;
			}
			else if (item is RibbonItemContainer)
			{
				imageIndex = 10;
			}
			else if (item is RibbonCheckBox)
			{
				imageIndex = 11;
			}
			else if (item is RibbonTextBox)
			{
				imageIndex = 12;
			}
			else if (item is RibbonLabel)
			{
				imageIndex = 13;
			}
			else if (item is RibbonRadioButton)
			{
				imageIndex = 21;
			}
			else if (item is RibbonToggleButton)
			{
				imageIndex = 14;
			}
			else if ((item is RibbonButton) || (item is RibbonGalleryItem))
			{
				imageIndex = 15;
			}
			else if (item is RibbonProgressBar)
			{
				imageIndex = 16;
			}
			else if (item is RibbonTrackBar)
			{
				imageIndex = 17;
			}
			else if (item is RibbonNumericBox)
			{
				imageIndex = 18;
			}
			else if (item is RibbonTimePicker)
			{
				imageIndex = 19;
			}
		}

		node.ImageIndex = imageIndex;
		node.SelectedImageIndex = imageIndex;

		nodes.Add(node);

		//Check
		if (item == floatieOwner.SelectedItem)
		{
			nodeToSelect = node;
		}

		// QAT, color picker and date picker nodes get no children. A combo box skips its Items
		// list but still gets ExtraItems, and an application menu adds its RightPaneItems after
		// Items, so children appear in that order.
		if (!(item is RibbonQat) && !(item is RibbonColorPicker) && !(item is RibbonDatePicker))
		{
			//Items
			IRibbonItem ribbonItem = item;
			RibbonItemCollectionBase childItems;
			if (!(item is RibbonComboBox))
			{
				childItems = ribbonItem.GetItems(ItemListType.Items);
				if (childItems != null)
				{
					foreach (RibbonItem child in childItems)
					{
						AddItemNode(node.Nodes, child);
					}
				}
			}

			if (item is RibbonApplicationMenu)
			{
				childItems = ribbonItem.GetItems(ItemListType.RightPaneItems);
				if (childItems != null)
				{
					foreach (RibbonItem child in childItems)
					{
						AddItemNode(node.Nodes, child);
					}
				}
			}

			//Extra items
			childItems = ribbonItem.GetItems(ItemListType.ExtraItems);
			if (childItems != null)
			{
				foreach (RibbonItem child in childItems)
				{
					AddItemNode(node.Nodes, child);
				}
			}
		}
	}

	private void UpdateNodeState(TreeNode node, bool parentHidden)
	{
		bool visible = false;

		// A tag of none of these types leaves the node unchecked.
		if (node.Tag is RibbonItem)
		{
			visible = ((RibbonItem)node.Tag).Visible;
		}
		else if (node.Tag is RibbonGroup)
		{
			visible = ((RibbonGroup)node.Tag).Visible;
		}
		else if (node.Tag is RibbonTab)
		{
			visible = ((RibbonTab)node.Tag).Visible;
		}
		else if (node.Tag is RibbonContextualTabGroup)
		{
			visible = ((RibbonContextualTabGroup)node.Tag).Visible;
		}

		// Setting Checked here raises AfterCheck with an action other than ByKeyboard, so the
		// handler does not write the value back.
		node.Checked = visible;
		// Gray text marks a node hidden by an ancestor. For example, under a hidden tab a visible
		// group stays checked but is drawn gray, and so are all of its items.
		node.ForeColor = parentHidden ? SystemColors.GrayText : SystemColors.WindowText;

		parentHidden |= !visible;
		foreach (TreeNode child in node.Nodes)
		{
			UpdateNodeState(child, parentHidden);
		}
	}

	#endregion Internals

	#region Overrides

	protected override void PopulateProperties()
	{
		TreeNodeCollection nodes = this.elementsTree.Nodes;

		if (!treeFilled)
		{
			// BeginUpdate and EndUpdate suspend redrawing while all the nodes are added.
			this.elementsTree.BeginUpdate();
			nodes.Clear();

			if (!this.ribbon.Qat.BelowRibbon)
			{
				AddItemNode(nodes, this.ribbon.Qat);
			}

			AddItemNode(nodes, this.ribbon.ApplicationMenu);
			AddItemNode(nodes, this.ribbon.TopToolBar);
			AddItemNode(nodes, this.ribbon.ConfigToolBar);
			AddItemNode(nodes, this.ribbon.BottomToolBar);

			foreach (RibbonTab tab in this.ribbon.Tabs)
			{
				AddTabNode(nodes, tab);
			}

			foreach (RibbonContextualTabGroup tabGroup in this.ribbon.ContextualTabGroups)
			{
				AddContextualTabGroupNode(nodes, tabGroup);
			}

			if (this.ribbon.Qat.BelowRibbon)
			{
				AddItemNode(nodes, this.ribbon.Qat);
			}

			foreach (RibbonItem item in this.ribbon.QatItemsHolder)
			{
				AddItemNode(nodes, item);
			}

			this.elementsTree.EndUpdate();

			// The selection is set before treeFilled becomes true, so the AfterSelect it raises
			// reaches SelectItem and returns there without changing the designer selection.
			if (nodeToSelect != null)
			{
				this.elementsTree.SelectedNode = nodeToSelect;
			}
			treeFilled = true;

			this.elementsTree.CollapseAll();
		}

		// This runs on every call, so check marks and colors follow Visible changes made
		// elsewhere.
		foreach (TreeNode node in nodes)
		{
			UpdateNodeState(node, false);
		}
	}

	private void ElementsTree_AfterCheck(object sender, TreeViewEventArgs e)
	{
		// Mouse toggles reach ToggleVisibility through NodeMouseClick instead, so only keyboard
		// checks are handled here and programmatic ones are ignored.
		if (e.Action == TreeViewAction.ByKeyboard)
		{
			ToggleVisibility(e.Node);
		}
	}

	/// <summary>
	/// Also wired to NodeMouseDoubleClick. It fires for any click on a node, and ToggleVisibility
	/// copies whatever the check state is, so a click that leaves the box unchanged rewrites the
	/// same value and selects the item.
	/// </summary>
	private void ElementsTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
	{
		ToggleVisibility(e.Node);
	}

	private void ToggleVisibility(TreeNode node)
	{
		Component component = (Component)node.Tag;
		PropertyDescriptor property = floatieOwner.FindProperty(component, "Visible");

		// On failure the error is shown, and neither RefreshState nor the selection runs.
		try
		{
			property.SetValue(component, node.Checked);
		}
		catch (Exception ex)
		{
			floatieOwner.RibbonHost.ShowError(ex);
			return;
		}

		RefreshState();

		// Either way, SelectItem runs once for the node.
		if (elementsTree.SelectedNode != node)
		{
			//AfterSelect event will be fired when set
			elementsTree.SelectedNode = node;
		}
		else
		{
			SelectItem(node.Tag);
		}
	}

	private void SelectItem(object item)
	{
		if (!treeFilled)
		{
			return;
		}

		// The selection is cleared first, so an item that is not visible leaves nothing selected.
		floatieOwner.SelectedItem = null;

		if (item is RibbonQat ||
			item is RibbonApplicationMenu ||
			item is RibbonConfigToolBar ||
			item is RibbonTopToolBar ||
			item is RibbonBottomToolBar)
		{
			if (((RibbonItem)item).Visible)
			{
				floatieOwner.SelectedItem = (IRibbonItem)item;
			}
		}
		else if (item is RibbonContextualTabGroup)
		{
			RibbonContextualTabGroup tabGroup = (RibbonContextualTabGroup)item;
			if (tabGroup.Visible)
			{
				floatieOwner.SelectedItem = tabGroup;
			}
		}
		else
		{
			XRibbonTab tabElement = null;
			// A group's and a tab's elements are no item elements: they are taken below.
			if (item is RibbonItem && ((RibbonItem)item).XRibbonElement is XRibbonElement)
			{
				XRibbonElement element = (XRibbonElement)((RibbonItem)item).XRibbonElement;
				// Climbs out of nested drop-down panes to the drop-down that hosts them. For
				// example, a button inside a menu's drop-down makes the outermost menu element's
				// item the selected item instead of the button.
				while (true)
				{
					XRibbonDropDownPane pane = (XRibbonDropDownPane)element.GetParentOfType(typeof(XRibbonDropDownPane));
					if (pane == null)
					{
						break;
					}
					element = pane.OwnerDropDown;
				}

				if (element.IsVisible)
				{
					floatieOwner.SelectedItem = ((IRibbonElement)element).RibbonItem;
				}

				tabElement = element.OwnerTab;

			}
			else if (item is RibbonGroup)
			{
				RibbonGroup group = (RibbonGroup)item;
				tabElement = group.XRibbonGroup.OwnerTab;

				if (group.XRibbonGroup.IsVisible)
				{
					floatieOwner.SelectedItem = group;
				}
			}
			else if (item is RibbonTab)
			{
				RibbonTab tab = (RibbonTab)item;
				tabElement = tab.XRibbonTab;

				if (tabElement.IsVisible)
				{
					floatieOwner.SelectedItem = tab;
				}
			}

			// The owning tab becomes the ribbon's selected tab only when its element is visible.
			if (tabElement != null)
			{
				if (tabElement.IsVisible)
				{
					ribbon.SelectedTab = tabElement.TabItem;
				}
			}
		}

		// Invalidates the behavior service so that glyphs repaint for the new selection.
		floatieOwner.BehaviorService.Invalidate();
	}

	private void ElementsTree_AfterSelect(object sender, TreeViewEventArgs e)
	{
		SelectItem(e.Node.Tag);
	}
	#endregion Local Handlers

	#region Ribbon Helper Handlers

	private Rectangle GetSizeGripBounds()
	{
		Rectangle clientRect = this.contentPanel.ClientRectangle;
		// A 14x15 area set 16 pixels in from the content panel's bottom-right corner; with the
		// panel's designer size of 306x243 it is (290, 227, 14, 15).
		return new Rectangle(clientRect.Right - 16, clientRect.Bottom - 16, 14, 15);
	}

	private void ClientPanel_Paint(object sender, PaintEventArgs e)
	{
		Rectangle gripBounds = GetSizeGripBounds();
		if (e.ClipRectangle.IntersectsWith(gripBounds))
		{
			ControlPaint.DrawSizeGrip(e.Graphics, contentPanel.BackColor, gripBounds);
		}
	}

	private void ElementsTree_MouseMove(object sender, MouseEventArgs e)
	{
		// The content panel gets no MouseMove while the pointer is over the tree, so leaving the
		// grip across the tree is caught here.
		if (this.overSizeGrip)
		{
			this.overSizeGrip = false;
			this.Cursor = Cursors.Arrow;
		}
	}

	private void ClientPanel_MouseMove(object sender, MouseEventArgs e)
	{
		// Without the left button the pointer is only tracked for the cursor; with it, the form
		// resizes only if a drag started on the grip.
		if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
		{
			if (GetSizeGripBounds().Contains(e.Location))
			{
				if (!overSizeGrip)
				{
					this.overSizeGrip = true;
					this.Cursor = Cursors.SizeNWSE;
				}
			}
			else if (overSizeGrip)
			{
				this.overSizeGrip = false;
				this.Cursor = Cursors.Arrow;
			}
		}
		else if (this.resizing)
		{
			Rectangle oldGripBounds = GetSizeGripBounds();

			// The offset from ClientPanel_MouseDown keeps the grip at the same distance from the
			// form's edges. With Width 366 and a press at X 300 the offset is 66, so dragging to X
			// 340 makes the form 406 wide.
			this.Size = new Size(e.Location.X + this.resizeOffsetX, e.Location.Y + this.resizeOffsetY);

			// Both the old and new grip areas are repainted so that no stale grip remains after
			// the size change.
			contentPanel.Invalidate(oldGripBounds);
			contentPanel.Invalidate(GetSizeGripBounds());
		}
	}

	private void ClientPanel_MouseDown(object sender, MouseEventArgs e)
	{
		if (this.overSizeGrip)
		{
			// Distance from the press point to the form's width and height; ClientPanel_MouseMove
			// adds it back to each new pointer position.
			this.resizeOffsetX = this.Width - e.Location.X;
			this.resizeOffsetY = this.Height - e.Location.Y;
			this.resizing = true;
		}
	}

	private void ClientPanel_MouseUp(object sender, MouseEventArgs e)
	{
		// Any release ends a drag, while overSizeGrip and the cursor stay as they are.
		this.resizing = false;
	}
	#endregion Ribbon Helper Handlers

	#region Native

	/// <summary>
	/// Cleans up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		// components owns the image list, so disposing it frees the image list too.
		if (disposing &&  components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.elementsTree = new TreeView();
		this.imageList = new ImageList(this.components);
		this.captionPanel.SuspendLayout();
		this.contentPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// captionPanel
		// 
		this.captionPanel.Size = new System.Drawing.Size(306, 19);
		// 
		// contentPanel
		// 
		this.contentPanel.Controls.Add(this.elementsTree);
		this.contentPanel.Size = new System.Drawing.Size(306, 243);
		this.contentPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ClientPanel_MouseDown);
		this.contentPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ClientPanel_MouseMove);
		this.contentPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.ClientPanel_Paint);
		this.contentPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ClientPanel_MouseUp);
		this.contentPanel.Controls.SetChildIndex(this.resetLink, 0);
		this.contentPanel.Controls.SetChildIndex(this.elementsTree, 0);
		// 
		// resetLink
		// 
		this.resetLink.Location = new System.Drawing.Point(3, 155);
		this.resetLink.TabIndex = 1;
		this.resetLink.Visible = false;
		this.captionLabel.Size = new System.Drawing.Size(288, 15);
		// 
		// elementsTree
		// 
		this.elementsTree.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right);
		this.elementsTree.CheckBoxes = true;
		this.elementsTree.ImageIndex = 0;
		this.elementsTree.ImageList = this.imageList;
		this.elementsTree.Location = new System.Drawing.Point(12, 15);
		this.elementsTree.Name = "elementsTree";
		this.elementsTree.SelectedImageIndex = 0;
		this.elementsTree.Size = new System.Drawing.Size(282, 216);
		this.elementsTree.TabIndex = 0;
		this.elementsTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.ElementsTree_AfterCheck);
		this.elementsTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ElementsTree_AfterSelect);
		this.elementsTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.ElementsTree_NodeMouseClick);
		this.elementsTree.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.ElementsTree_NodeMouseClick);
		this.elementsTree.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ElementsTree_MouseMove);
		// 
		// imageList
		// 
		this.imageList.ColorDepth = ColorDepth.Depth32Bit;
		this.imageList.ImageSize = new Size(16, 16);
		this.imageList.TransparentColor = Color.Transparent;
		// 
		// TreeDesignerFloatieForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(366, 262);
		this.Name = "TreeDesignerFloatieForm";
		this.captionPanel.ResumeLayout(false);
		this.contentPanel.ResumeLayout(false);
		this.contentPanel.PerformLayout();
		this.ResumeLayout(false);
	}
	#endregion 
	#endregion
}
