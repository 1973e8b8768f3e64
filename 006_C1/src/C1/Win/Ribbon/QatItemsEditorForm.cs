/*
 * Runs a dialog that edits a quick access toolbar's item list, or its menu item list in menu mode.
 * On construction it walks the owning ribbon's application menu, tabs, contextual tab groups and
 * holder items into a tree, then moves the list's current entries into the right-hand list box. A
 * tree node's gray text color doubles as state: gray nodes are either not addable or already
 * listed, and the add and remove handlers flip that color as entries move. EditedItems turns the
 * final list order back into ribbon elements.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using C1.Framework;
using static C1.Win.Ribbon.Localization.DesignStrings;

namespace C1.Win.Ribbon
{
  class QatItemsEditorForm : Form
  {
    RibbonQat _qat;
    /// <summary>
    /// The collection whose entries seed the right-hand list: the toolbar's Items in normal mode,
    /// its MenuItems in menu mode.
    /// </summary>
    RibbonQatItemCollection _qatList;
    /// <summary>
    /// In menu mode separators are also grayed in the tree, so they cannot be added.
    /// </summary>
    bool _menuMode;
    IContainer components;
    private TreeView treeView1;
    private Button btnAddExisting;
    private ListBox listBox1;
    private Button btnOK;
    private Button btnCancel;
    private Label label1;
    private Label lblQatList;
    ImageList _imageList;
    private Button btnRemove;
    private Button btnDown;
    private Button btnUp;
    private Label label2;
    private ToolTip _toolTip;

    public QatItemsEditorForm()
    {

      this.InitializeComponent();
      btnOK.Text = MiscStrings.Ok;
      btnCancel.Text = MiscStrings.Cancel;
      label1.Text = MiscStrings.ExistingItems;
      lblQatList.Text = MiscStrings.QatItems;
      this.Text = MiscStrings.QatItemsCE;
    }

    /// <summary>
    /// Runs the default constructor first for the shared captions, then sets the title, list label
    /// and tooltips for the chosen mode.
    /// </summary>
    public QatItemsEditorForm(RibbonQat qat, bool menuMode)
      : this()
    {
      _qat = qat;
      _menuMode = menuMode;
      if (menuMode == false)
      {
        _qatList = qat.Items;
        this.Text = MiscStrings.QatItemsCE;
        lblQatList.Text = MiscStrings.QatItems;
        _toolTip.SetToolTip(btnAddExisting, MiscStrings.AddToQuickAccessToolbar);
        _toolTip.SetToolTip(btnRemove, MiscStrings.RemoveFromQat);
      }
      else
      {
        _qatList = qat.MenuItems;
        this.Text = MiscStrings.QatMenuCE;
        lblQatList.Text = MiscStrings.QatMenuItems;
        _toolTip.SetToolTip(btnAddExisting, MiscStrings.AddToHotItemList);
        _toolTip.SetToolTip(btnRemove, MiscStrings.RemoveFromHot);
      }

      _toolTip.SetToolTip(btnDown, MiscStrings.MoveDown);
      _toolTip.SetToolTip(btnUp, MiscStrings.MoveUp);

      // The order of these adds fixes the built-in indices used when building nodes: 0 tab, 1
      // group, 2 gallery and so on through 20 contextual tab group and 21 radio button; icons
      // added later get indices from 22 up.
      ImageList.ImageCollection imageList = _imageList.Images;
      imageList.Add(ImageUtil.RibbonTab);
      imageList.Add(ImageUtil.RibbonGroup);
      imageList.Add(ImageUtil.RibbonGallery);
      imageList.Add(ImageUtil.RibbonColorPicker);
      imageList.Add(ImageUtil.RibbonSplitButton);
      imageList.Add(ImageUtil.RibbonDatePicker);
      imageList.Add(ImageUtil.RibbonComboBox);
      imageList.Add(ImageUtil.RibbonMenu);
      imageList.Add(ImageUtil.RibbonSeparator);
      imageList.Add(ImageUtil.RibbonToggleGroup);
      imageList.Add(ImageUtil.RibbonToolBar);
      imageList.Add(ImageUtil.RibbonCheckBox);
      imageList.Add(ImageUtil.RibbonTextBox);
      imageList.Add(ImageUtil.RibbonLabel);
      imageList.Add(ImageUtil.RibbonToggleButton);
      imageList.Add(ImageUtil.RibbonButton);
      imageList.Add(ImageUtil.RibbonProgressBar);
      imageList.Add(ImageUtil.RibbonTrackBar);
      imageList.Add(ImageUtil.RibbonNumericBox);
      imageList.Add(ImageUtil.RibbonTimePicker);
      imageList.Add(ImageUtil.RibbonContextualTabGroup);
      imageList.Add(ImageUtil.RibbonRadioButton);

      // Must run after the built-in images are added, since tree nodes refer to them by index.
      FillData();
    }

    /// <summary>
    /// Converts the list box, top to bottom, into an item's XRibbonElement or a group's
    /// XRibbonGroup; an entry whose tag is neither is skipped, so the result can be shorter than
    /// the list.
    /// </summary>
    internal ArrayList EditedItems
    {
      get
      {
        int length = listBox1.Items.Count;
        ArrayList list = new ArrayList(length);
        for (int i = 0; i < length; i++)
        {
          QatEditorItem item = (QatEditorItem)listBox1.Items[i];
          RibbonItem ribbonItem = item.Item as RibbonItem;
          if (ribbonItem != null)
          {
            list.Add(ribbonItem.XRibbonElement);
          }
          else
          {
            RibbonGroup ribbonGroup = item.Item as RibbonGroup;
            if (ribbonGroup != null)
            {
              list.Add(ribbonGroup.XRibbonGroup);
            }
          }
        }
        return list;
      }
    }

    /// <summary>
    /// Contextual tab group nodes always use image 20 and are grayed, so only groups and items
    /// inside their tabs can be added.
    /// </summary>
    void AddItemsFromTabGroup(TreeNodeCollection nodes, RibbonContextualTabGroup tabGroup)
    {
      TreeNode node = new TreeNode();
      node.Text = RibbonUtil.GetItemDisplayName(tabGroup);
      node.Tag = tabGroup;
      int imageIndex = 20;
      node.ImageIndex = imageIndex;
      node.SelectedImageIndex = imageIndex;
 		  node.ForeColor = SystemColors.GrayText;
      nodes.Add(node);

      foreach (RibbonTab tab in tabGroup.Tabs)
      {
        AddItemsFromTab(node.Nodes, tab);
      }
    }

    /// <summary>
    /// Tab nodes are grayed and never addable; the image is 0 unless the tab has a small bitmap
    /// icon with a source, which is appended to the image list and its new index used.
    /// </summary>
    void AddItemsFromTab(TreeNodeCollection nodes, RibbonTab tab)
    {
      TreeNode node = new TreeNode();
      node.Text = RibbonUtil.GetItemDisplayName(tab);
      node.Tag = tab;

      int imageIndex = 0;

      C1BitmapIcon icon = tab.IconSet.GetNextAvailableIcon(RibbonConst.Ribbon_SmallImageSize) as C1BitmapIcon;
      if (icon != null && icon.Source != null)
      {
        imageIndex = _imageList.Images.Add(icon.Source, Color.Transparent);
      }

      node.ImageIndex = imageIndex;
      node.SelectedImageIndex = imageIndex;
 		  node.ForeColor = SystemColors.GrayText;
      nodes.Add(node);

      foreach (RibbonGroup group in tab.Groups)
      {
        AddItemsFromGroup(node.Nodes, group);
      }
    }


    /// <summary>
    /// Group nodes keep the normal color, so a whole group can be added; image 1 unless it has its
    /// own small bitmap icon.
    /// </summary>
    void AddItemsFromGroup(TreeNodeCollection nodes, RibbonGroup group)
    {
      TreeNode node = new TreeNode();
      node.Text = RibbonUtil.GetItemDisplayName(group);
      node.Tag = group;

      int imageIndex = 1;

      C1BitmapIcon icon = group.IconSet.GetNextAvailableIcon(RibbonConst.Ribbon_SmallImageSize) as C1BitmapIcon;
      if (icon != null && icon.Source != null)
      {
        imageIndex = _imageList.Images.Add(icon.Source, Color.Transparent);
      }

      node.ImageIndex = imageIndex;
      node.SelectedImageIndex = imageIndex;
      nodes.Add(node);

      foreach (RibbonItem item in group.Items)
      {
        AddItemsFromItem(node.Nodes, item);
      }
    }

    /// <summary>
    /// Builds the node for one item and recurses into its child lists; the item's own small bitmap
    /// icon wins over the type-based image.
    /// </summary>
    void AddItemsFromItem(TreeNodeCollection nodes, RibbonItem item)
    {
      TreeNode node = new TreeNode();
      node.Text = RibbonUtil.GetItemDisplayName(item);
      node.Tag = item;

      int imageIndex = 15;
      bool setImage = false;

      RibbonItem icItem = item;

      if (icItem != null)
      {
        C1BitmapIcon icon = icItem.IconSet.GetNextAvailableIcon(RibbonConst.Ribbon_SmallImageSize) as C1BitmapIcon;
        if (icon != null && icon.Source != null)
        {
          imageIndex = _imageList.Images.Add(icon.Source, Color.Transparent);
          setImage = true;
        }
      }

      // The chain takes the first matching test, so an item matching several types gets the
      // earlier index; for example a RibbonItemContainer gets 10, the toolbar image, and an
      // unmatched type keeps 15, the button image.
      if (!setImage)
      {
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
        else if (item is RibbonButton || item is RibbonGalleryItem)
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

      // Items the element reports as not addable, and separators in menu mode, are grayed.
      if (!item.XRibbonElement.CanBeAddedToQat() || (item is RibbonSeparator && _menuMode))
      {
        node.ForeColor = SystemColors.GrayText;
      }

      // Color and date pickers get no child nodes; a combo box skips its Items list but still
      // shows ExtraItems, and only the application menu adds its right pane items.
      if (!(item is RibbonColorPicker || item is RibbonDatePicker))
      {
        IRibbonItem rItem = item;
        RibbonItemCollectionBase items;

        if (!(item is RibbonComboBox))
        {
          items = rItem.GetItems(ItemListType.Items);
          if (items != null)
          {
            foreach (RibbonItem subItem in items)
            {
              AddItemsFromItem(node.Nodes, subItem);
            }
          }
        }

        if (item is RibbonApplicationMenu)
        {
          items = rItem.GetItems(ItemListType.RightPaneItems);
          if (items != null)
          {
            foreach (RibbonItem subItem in items)
            {
              AddItemsFromItem(node.Nodes, subItem);
            }
          }
        }

        items = rItem.GetItems(ItemListType.ExtraItems);
        if (items != null)
        {
          foreach (RibbonItem subItem in items)
          {
            AddItemsFromItem(node.Nodes, subItem);
          }
        }
      }
    }

    /// <summary>
    /// Depth-first search, each node before its children, returning the first node whose tag is the
    /// given item, or null.
    /// </summary>
    TreeNode FindNodeWithItem(TreeNodeCollection nodes, RibbonItem findItem)
    {
      TreeNode foundNode = null;

      foreach (TreeNode node in nodes)
      {
        RibbonItem item = node.Tag as RibbonItem;
        if (item != null && item == findItem)
        {
          foundNode = node;
          break;
        }

        foundNode = FindNodeWithItem(node.Nodes, findItem);
 
        if (foundNode != null)
        {
          break;
        }
      }


      return foundNode;
    }

    /// <summary>
    /// Same search for a group; the tag is matched by type, so this overload never returns an item
    /// node and the other never returns a group node.
    /// </summary>
    TreeNode FindNodeWithItem(TreeNodeCollection nodes, RibbonGroup findItem)
    {
      TreeNode foundNode = null;

      foreach (TreeNode node in nodes)
      {
        RibbonGroup item = node.Tag as RibbonGroup;
        if (item != null && item == findItem)
        {
          foundNode = node;
          break;
        }

        foundNode = FindNodeWithItem(node.Nodes, findItem);

        if (foundNode != null)
        {
          break;
        }
      }


      return foundNode;
    }

    /// <summary>
    /// Ignores null and gray nodes, so a node already listed or not addable is never added twice;
    /// graying the node marks it as listed.
    /// </summary>
    void AddItemToList(TreeNode node)
    {
      if (node != null && node.ForeColor != SystemColors.GrayText)
      {
        listBox1.Items.Add(new QatEditorItem(node));
        node.ForeColor = SystemColors.GrayText;
      }
    }

    /// <summary>
    /// A group button entry maps to the node of its inner group; an entry with no node in the tree,
    /// or a repeat, is dropped by AddItemToList.
    /// </summary>
    void AddExistingQatItems()
    {
      foreach (RibbonItem item in _qatList)
      {
        TreeNode node;
        if (item is RibbonQatGroupButton)
        {
          node = FindNodeWithItem(treeView1.Nodes, ((RibbonQatGroupButton)item).InnerGroup);
        }
        else
        {
          node = FindNodeWithItem(treeView1.Nodes, item);
        }
        AddItemToList(node);
      }
    }

    void FillData()
    {
      MellaRa ribbon = (C1.Win.Ribbon.MellaRa)_qat.OwnerControl;
      TreeNodeCollection nodes = treeView1.Nodes;
      // Redrawing stays suspended until EndUpdate while the tree is rebuilt from an empty
      // collection.
      treeView1.BeginUpdate();
      nodes.Clear();

      AddItemsFromItem(nodes, ribbon.ApplicationMenu);

      foreach (RibbonTab tab in ribbon.Tabs)
      {
        AddItemsFromTab(nodes, tab);
      }

      foreach (RibbonContextualTabGroup tabGroup in ribbon.ContextualTabGroups)
      {
        AddItemsFromTabGroup(nodes, tabGroup);
      }

      foreach (RibbonItem item in ribbon.QatItemsHolder)
      {
        AddItemsFromItem(nodes, item);
      }

      // Existing entries are moved only after the tree is complete, since the lookup searches the
      // whole tree.
      AddExistingQatItems();

      treeView1.EndUpdate();
      treeView1.CollapseAll();
    }

    /// <summary>
    /// Up is off at the first row and down at the last; with a single row both are off while remove
    /// stays on.
    /// </summary>
    void CheckButtons()
    {
      if (listBox1.SelectedIndex >= 0)
      {
        btnUp.Enabled = listBox1.SelectedIndex > 0;
        btnDown.Enabled = listBox1.SelectedIndex < listBox1.Items.Count - 1;
        btnRemove.Enabled = true;
      }
      else
      {
        btnUp.Enabled = false;
        btnDown.Enabled = false;
        btnRemove.Enabled = false;
      }

    }

    void listBox1_SelectedIndexChanged(object sender, EventArgs e)
    {
      CheckButtons();
    }

    /// <summary>
    /// An index of -1 means no item to draw; otherwise the node's image goes 2 pixels in from the
    /// top left and the text 2 pixels past the image, so a 16-pixel image puts text 20 pixels in.
    /// </summary>
    void listBox1_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
    {
      if (e.Index < 0)
      {
        return;
      }
      QatEditorItem item = listBox1.Items[e.Index] as QatEditorItem;
      Image image = _imageList.Images[item.Node.ImageIndex];

      e.DrawBackground();

      Point p = e.Bounds.Location;
      p.Offset(2, 2);
      e.Graphics.DrawImage(image, p);

      using (Brush brush = new SolidBrush(e.ForeColor))
      {
        p.Offset(image.Width + 2, 0);
        e.Graphics.DrawString(item.ToString(), e.Font, brush, p);
      }
    }

    void listBox1_MeasureItem(object sender, MeasureItemEventArgs e)
    {
      // Fixed row height fits a 16-pixel image with a 2-pixel margin above and below.
      e.ItemHeight = 20;
    }

    void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
    {
      // Only nodes in the normal color can be added.
      btnAddExisting.Enabled = e.Node != null && e.Node.ForeColor != SystemColors.GrayText;
    }

    void btnAddExisting_Click(object sender, EventArgs e)
    {
      // AddItemToList rechecks the color, so clicking again on the same node adds nothing.
      AddItemToList(treeView1.SelectedNode);
      treeView1.Focus();
    }

    void btnRemove_Click(object sender, EventArgs e)
    {
      int index = listBox1.SelectedIndex;
      if (index >= 0)
      {
        QatEditorItem item = (QatEditorItem)listBox1.SelectedItem;
        // Restoring the normal color makes the node addable again.
        item.Node.ForeColor = SystemColors.ControlText;
        listBox1.Items.Remove(item);

        try
        {
          // Keeps the selection at the same position, or on the new last row when the last row was
          // removed; removing the only row sets -1, which clears the selection.
          if (index >= listBox1.Items.Count)
          {
            index = listBox1.Items.Count - 1;
          }
          listBox1.SelectedIndex = index;
        }
        catch (Exception)
        { }
      }
      listBox1.Focus();
    }

    void btnUp_Click(object sender, EventArgs e)
    {
      int index = listBox1.SelectedIndex;
      if (index > 0)
      {
        object item = listBox1.SelectedItem;
        listBox1.Items.Remove(item);
        // Removing then inserting one place earlier swaps the row with the one above; for example
        // row 2 of 4 moves to row 1, and the buttons are refreshed for the new position.
        listBox1.Items.Insert(index - 1, item);
        listBox1.SelectedItem = item;
        CheckButtons();

        listBox1.Focus();
      }
    }

    void btnDown_Click(object sender, EventArgs e)
    {
      int index = listBox1.SelectedIndex;
      // The last row cannot move down; for example row 2 of 4 moves to row 3.
      if (index >= 0 && index < listBox1.Items.Count - 1)
      {
        object item = listBox1.SelectedItem;
        listBox1.Items.Remove(item);
        listBox1.Items.Insert(index + 1, item);
        listBox1.SelectedItem = item;
        CheckButtons();

        listBox1.Focus();
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        // The container owns the image list and tooltip created in InitializeComponent.
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer Generated Code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QatItemsEditorForm));
      this.treeView1 = new System.Windows.Forms.TreeView();
      this._imageList = new System.Windows.Forms.ImageList(this.components);
      this.btnAddExisting = new System.Windows.Forms.Button();
      this.listBox1 = new System.Windows.Forms.ListBox();
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.lblQatList = new System.Windows.Forms.Label();
      this.btnRemove = new System.Windows.Forms.Button();
      this.btnDown = new System.Windows.Forms.Button();
      this.btnUp = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.Label();
      this._toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.SuspendLayout();
      // 
      // treeView1
      // 
      this.treeView1.ImageIndex = 0;
      this.treeView1.ImageList = this._imageList;
      this.treeView1.Location = new System.Drawing.Point(16, 30);
      this.treeView1.Name = "treeView1";
      this.treeView1.SelectedImageIndex = 0;
      this.treeView1.Size = new System.Drawing.Size(266, 257);
      this.treeView1.TabIndex = 0;
      this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
      // 
      // _imageList
      // 
      this._imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
      this._imageList.ImageSize = new System.Drawing.Size(16, 16);
      this._imageList.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // btnAddExisting
      // 
      this.btnAddExisting.Enabled = false;
      this.btnAddExisting.Location = new System.Drawing.Point(288, 140);
      this.btnAddExisting.Name = "btnAddExisting";
      this.btnAddExisting.Size = new System.Drawing.Size(33, 27);
      this.btnAddExisting.TabIndex = 1;
      this.btnAddExisting.Text = ">";
      this.btnAddExisting.UseVisualStyleBackColor = true;
      this.btnAddExisting.Click += new System.EventHandler(this.btnAddExisting_Click);
      // 
      // listBox1
      // 
      this.listBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.listBox1.FormattingEnabled = true;
      this.listBox1.Location = new System.Drawing.Point(327, 30);
      this.listBox1.Name = "listBox1";
      this.listBox1.Size = new System.Drawing.Size(230, 257);
      this.listBox1.TabIndex = 2;
      this.listBox1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox1_DrawItem);
      this.listBox1.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.listBox1_MeasureItem);
      this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
      // 
      // btnOK
      // 
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.Location = new System.Drawing.Point(430, 322);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(80, 25);
      this.btnOK.TabIndex = 7;
      this.btnOK.UseVisualStyleBackColor = true;
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(516, 322);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(80, 25);
      this.btnCancel.TabIndex = 8;
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(16, 10);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(0, 13);
      this.label1.TabIndex = 9;
      // 
      // lblQatList
      // 
      this.lblQatList.AutoSize = true;
      this.lblQatList.Location = new System.Drawing.Point(327, 10);
      this.lblQatList.Name = "lblQatList";
      this.lblQatList.Size = new System.Drawing.Size(0, 13);
      this.lblQatList.TabIndex = 10;
      // 
      // btnRemove
      // 
      this.btnRemove.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRemove.BackgroundImage")));
      this.btnRemove.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.btnRemove.Enabled = false;
      this.btnRemove.Location = new System.Drawing.Point(563, 140);
      this.btnRemove.Name = "btnRemove";
      this.btnRemove.Size = new System.Drawing.Size(33, 27);
      this.btnRemove.TabIndex = 5;
      this.btnRemove.UseVisualStyleBackColor = true;
      this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
      // 
      // btnDown
      // 
      this.btnDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDown.BackgroundImage")));
      this.btnDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.btnDown.Enabled = false;
      this.btnDown.Location = new System.Drawing.Point(563, 63);
      this.btnDown.Name = "btnDown";
      this.btnDown.Size = new System.Drawing.Size(33, 27);
      this.btnDown.TabIndex = 4;
      this.btnDown.UseVisualStyleBackColor = true;
      this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
      // 
      // btnUp
      // 
      this.btnUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnUp.BackgroundImage")));
      this.btnUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.btnUp.Enabled = false;
      this.btnUp.Location = new System.Drawing.Point(563, 30);
      this.btnUp.Name = "btnUp";
      this.btnUp.Size = new System.Drawing.Size(33, 27);
      this.btnUp.TabIndex = 3;
      this.btnUp.UseVisualStyleBackColor = true;
      this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
      // 
      // label2
      // 
      this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.label2.Location = new System.Drawing.Point(16, 306);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(580, 2);
      this.label2.TabIndex = 11;
      // 
      // QatItemsEditorForm
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(609, 361);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.lblQatList);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.btnRemove);
      this.Controls.Add(this.btnDown);
      this.Controls.Add(this.btnUp);
      this.Controls.Add(this.listBox1);
      this.Controls.Add(this.btnAddExisting);
      this.Controls.Add(this.treeView1);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "QatItemsEditorForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
    /// <summary>
    /// Wraps a tree node as a list box entry: Item is the node's tag, the ribbon item or group, and
    /// ToString supplies the text the list draws.
    /// </summary>
    internal class QatEditorItem
    {
      private TreeNode _node;
      public QatEditorItem(TreeNode node)
      {
        _node = node;
      }

      public TreeNode Node
      {
        get { return _node; }
      }

      public object Item
      {
        get { return _node.Tag; }
      }

      public override string ToString()
      {
        return _node.Text;
      }
    }
  }
}
