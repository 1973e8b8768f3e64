/*
 * Design-time editors and a designer for ribbon collections. RibbonBaseCollectionEditor customizes
 * the standard collection dialog: it reopens at the last used size, uses the dialog font, and
 * gives its property grid a context menu for reset, sort order and the description pane. When a
 * list is applied, items dropped from it are first taken off the Quick Access Toolbar, and owning
 * ribbon items receive change notifications. Subclasses supply captions, creatable types,
 * initialization of new items and cleanup of destroyed ones. RibbonIconSetEditor edits an IconSet
 * in a modal form inside a designer transaction, and RibbonGroupDesigner exposes QAT membership as
 * design-only properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Framework;
using C1.Win.Ribbon;
using C1.Win.Ribbon.Localization;

namespace C1.Win.Ribbon.Design
{
	#region RibbonBaseCollectionEditor

	/// <summary>
	/// Base dialog editor for every ribbon collection in this file. It keeps Quick Access Toolbar
	/// entries consistent when items leave a collection, and it tunes the form and property grid
	/// built by the base CollectionEditor.
	/// </summary>
	internal class RibbonBaseCollectionEditor : CollectionEditor
	{
        /// <summary>
        /// Pairs an ancestor component with its collection property descriptor, so change
        /// notifications can be raised before and after the list is applied.
        /// </summary>
        private struct ObjPd
        {
            internal object Obj;
            internal PropertyDescriptor Pd;

            public ObjPd(object obj, PropertyDescriptor pd)
            {
                this.Obj = obj;
                this.Pd = pd;
            }
        }

        /// <summary>
        /// Captions for the property grid context menu built in CreateMenuStrip, read once from
        /// localized design strings.
        /// </summary>
        private static readonly string CategorizedMenuItemText = C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.AmpCategorized;
        private static readonly string AlphabeticMenuItemText  = C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.AmpAlphabetic;
        private static readonly string ResetValueMenuItemText  = C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.AmpReset;
        private static readonly string DescriptionMenuItemText = C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.AmpDescription;
        /// <summary>
        /// Static, so the size is shared by every editor in the process. Each new form opens at the
        /// size the last form had, starting at 534 x 382.
        /// </summary>
        private static Size _lastFormSize = new Size(534, 382);

        /// <summary>
        /// These menu items and the grid are assigned when a form is created. The menu handlers
        /// rely on them, so they only hold values after CreateCollectionForm has run.
        /// </summary>
        internal ToolStripMenuItem _resetMenuItem;
        internal ToolStripMenuItem _categorizedMenuItem;
        internal ToolStripMenuItem _alphabeticMenuItem;
        internal ToolStripMenuItem _descriptionMenuItem;
        internal PropertyGrid _pg;

        #region ctor

        public RibbonBaseCollectionEditor(Type type) : base(type)
		{
        }

        #endregion

        #region Overriding MaintainQatItems

        /// <summary>
        /// Before the list is applied, each item that is in the current inner list but not in the
        /// new array is removed from the QAT. For example, with {A, B, C} applied as {A, C}, only B
        /// is removed. Matching is by reference.
        /// </summary>
        protected override object SetItems(object editValue, object[] value)
        {
            RibbonItemCollectionBase items = editValue as RibbonItemCollectionBase;
            // A collection whose HoldQatItems is already set is inside an apply that is still
            // running, so QAT cleanup is skipped and only the base update runs.
            if (items == null || items.HoldQatItems)
            {
                return base.SetItems(editValue, value);
            }

            foreach (RibbonItem item in items.GetInnerList())
            {
                bool found = false;
                for (int i = 0; i < value.Length; i++)
                {
                    if (value[i] == item)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    items.RemoveItemFromQat(item);
                }
            }
            // While the flag is set, a nested call to this method takes the early path above, so
            // QAT cleanup is not repeated during the update.
            items.HoldQatItems = true;
            // HoldQatItems is reset even if SetItemsInner throws.
            try
            {
                return this.SetItemsInner(editValue, value);
            }
            finally
            {
                items.HoldQatItems = false;
            }
        }

        /// <summary>
        /// Applies the list and notifies ancestors when the edited instance is a sited RibbonItem
        /// in design mode. It walks up the ItemOwner chain and records each owner that lists the
        /// child in its item collection and exposes an "Items" or "LeftPaneItems" property. For
        /// item X owned by M, owned in turn by N, both M and N are recorded when each lists its
        /// child.
        /// </summary>
        private object SetItemsInner(object editValue, object[] value)
        {
            object ret = null;

            if (this.Context != null)
            {
                RibbonItem ri = this.Context.Instance as RibbonItem;

                if (ri != null)
                {
                    IComponentChangeService changeService = null;
                    ISite itemSite = ri.Site;
                    if (itemSite != null && itemSite.DesignMode)
                    {
                        changeService = (IComponentChangeService)itemSite.GetService(typeof(IComponentChangeService));
                    }
                    
                    if (changeService != null)
                    {
                        List<ObjPd> objPd = new List<ObjPd>();
                        // The walk ends at the first owner that is not a RibbonItem, that does not
                        // contain the child, or that has neither property, because propDesc stays
                        // null.
                        while(ri.ItemOwner is RibbonItem)
                        {
                            RibbonItem pn = (RibbonItem)ri.ItemOwner;
                            RibbonItemCollectionBase pnItems = pn.GetItems(ItemListType.Items);
                            PropertyDescriptor propDesc = null;
                            if (pnItems != null && pnItems.Contains(ri))
                            {
                                // "LeftPaneItems" is only tried when the owner has no "Items"
                                // property.
                                propDesc = TypeDescriptor.GetProperties(pn).Find("Items", false);
                                if (propDesc == null)
                                {
                                    propDesc = TypeDescriptor.GetProperties(pn).Find("LeftPaneItems", false);
                                }

                                if (propDesc != null)
                                {
                                    objPd.Add(new ObjPd(pn, propDesc));
                                }
                            }

                            if (propDesc == null)
                            {
                                break;
                            }

                            ri = pn;
                        }

                        if (objPd.Count > 0)
                        {
                            bool error = false;
                            try
                            {
                                foreach (ObjPd opd in objPd)
                                {
                                    // All Changing notifications are sent before anything is
                                    // modified. If one throws, the exception propagates and the
                                    // list is not applied.
                                    changeService.OnComponentChanging(opd.Obj, opd.Pd);
                                }
                            }
                            catch 
                            {
                                error = true;
                                throw;
                            }

                            if (!error)
                            {
                                // The list is applied between the Changing and Changed calls, so
                                // the designer records the change to each ancestor's collection
                                // property. Changed passes null for the old and new values.
                                ret = base.SetItems(editValue, value);

                                foreach (ObjPd opd in objPd)
                                {
                                    changeService.OnComponentChanged(opd.Obj, opd.Pd, null, null);
                                }
                            }
                        }
                    }
                }
            }

            // A null ret here means the notified path did not run, so the list is applied without
            // notifications.
            if (ret == null)
            {
                ret = base.SetItems(editValue, value);
            }

            return ret;
        }

        #endregion

        #region Overriding SmartClear

        /// <summary>
        /// Before the base destroys an item, its collections are cleared on the design surface
        /// through the ribbon's client designer. This only happens when the item belongs to a
        /// ribbon control that has one.
        /// </summary>
        protected override void DestroyInstance(object instance)
        {
            RibbonItem item = instance as RibbonItem;
            if (item != null && item.RibbonControl != null)
            {
                IRibbonClientDesigner client = item.RibbonControl.ClientDesigner;
                if (client != null)
                {
                    item.ClearCollectionsOnDesignSurface(client);
                }
            }
            base.DestroyInstance(instance);
        }

        #endregion

        #region Overriding CreateCollectionForm

        /// <summary>
        /// Applies the remembered size and rebuilds the font with the system dialog font name,
        /// keeping the form's size and style. It then searches the controls for the property grid.
        /// </summary>
        protected override CollectionForm CreateCollectionForm()
        {
            CollectionForm cf = base.CreateCollectionForm();

            cf.Size = _lastFormSize;
            cf.Font = new Font(SystemFonts.DialogFont.Name, cf.Font.Size, cf.Font.Style);
            
            cf.SizeChanged += new EventHandler(Cf_SizeChanged);

            this.UpdateControls(cf.Controls);
            return cf;
        }

        private void Cf_SizeChanged(object sender, EventArgs e)
        {
            Size s = ((Form)sender).Size;
            // Sizes with zero width or height are not stored, so they never become the default for
            // the next form.
            if (s.Width > 0 && s.Height > 0)
            {
                _lastFormSize = s;
            }
        }

        /// <summary>
        /// Recurses only into TableLayoutPanel children. If several property grids are found, _pg
        /// refers to the last one.
        /// </summary>
        private void UpdateControls(Control.ControlCollection controlCollection)
        {
            foreach (Control c in controlCollection)
            {
                if (c is TableLayoutPanel)
                {
                    this.UpdateControls(((TableLayoutPanel)c).Controls);
                }
                else if (c is PropertyGrid)
                {
                    _pg = (PropertyGrid)c;
                    _pg.PropertySort = PropertySort.CategorizedAlphabetical;
                    _pg.HelpVisible = true;
                    _pg.ToolbarVisible = false;
                    // Each form gets a fresh menu, and this overwrites the menu item fields with
                    // the new instances.
                    _pg.ContextMenuStrip = this.CreateMenuStrip();
                }
            }
        }

        /// <summary>
        /// Menu order is Reset, separator, Categorized, Alphabetic, separator, Description.
        /// </summary>
        private ContextMenuStrip CreateMenuStrip()
        {
            ContextMenuStrip cm = new ContextMenuStrip();
            ToolStripSeparator sep1 = new ToolStripSeparator();
            ToolStripSeparator sep2 = new ToolStripSeparator();
            _resetMenuItem = new ToolStripMenuItem();
            _descriptionMenuItem = new ToolStripMenuItem();
            _categorizedMenuItem = new ToolStripMenuItem();
            _alphabeticMenuItem = new ToolStripMenuItem();

            cm.Items.AddRange(new ToolStripItem[] { _resetMenuItem, sep1, _categorizedMenuItem, _alphabeticMenuItem, sep2, _descriptionMenuItem });
             
            _resetMenuItem.Text = ResetValueMenuItemText;
            _categorizedMenuItem.Text = CategorizedMenuItemText;
            _alphabeticMenuItem.Text = AlphabeticMenuItemText;
            _descriptionMenuItem.Text = DescriptionMenuItemText;

            cm.Opening += new CancelEventHandler(contextMenu_Opening);
            _resetMenuItem.Click += new EventHandler(resetMenuItem_Click);
            _categorizedMenuItem.Click += new EventHandler(categorizedMenuItem_Click);
            _alphabeticMenuItem.Click += new EventHandler(alphabeticMenuItem_Click);
            _descriptionMenuItem.Click += new EventHandler(descriptionMenuItem_Click);
            
            return cm;
        }

        /// <summary>
        /// Reset is enabled only for a selected property row whose descriptor can reset it. The
        /// check and toggle states are synced with the grid each time the menu opens.
        /// </summary>
        private void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            bool enableResetMenuItem = false;
            GridItem gridItem = _pg.SelectedGridItem;
            if (gridItem != null && gridItem.GridItemType == GridItemType.Property)
            {
                GridItem parentGridItem = gridItem.Parent;
                PropertyDescriptor propDesc = gridItem.PropertyDescriptor;

                // A top-level property (parent is the root or a category) belongs to the selected
                // object. A nested one, such as a sub-property of an expanded property, belongs to
                // its parent row's value.
                if (parentGridItem.GridItemType == GridItemType.Root ||
                    parentGridItem.GridItemType == GridItemType.Category)
                {
                    enableResetMenuItem = propDesc.CanResetValue(_pg.SelectedObject);
                }
                else if (parentGridItem.GridItemType == GridItemType.Property)
                {
                    enableResetMenuItem = propDesc.CanResetValue(parentGridItem.Value);
                }
            }

            _resetMenuItem.Enabled = enableResetMenuItem;

            _descriptionMenuItem.Checked = _pg.HelpVisible;
            _categorizedMenuItem.Checked = (_pg.PropertySort == PropertySort.CategorizedAlphabetical);
            _alphabeticMenuItem.Checked = (_pg.PropertySort == PropertySort.Alphabetical);
        }

        /// <summary>
        /// Resolves the owning component the same way contextMenu_Opening does. The reset is
        /// wrapped in Changing/Changed notifications that carry the old and new values, so undo and
        /// code generation see it. Without a change service nothing is reset, but the grid is still
        /// refreshed.
        /// </summary>
        private void resetMenuItem_Click(object sender, EventArgs e)
        {
            GridItem gridItem = _pg.SelectedGridItem;
            if (gridItem != null && gridItem.GridItemType == GridItemType.Property)
            {
                GridItem parentGridItem = gridItem.Parent;
                PropertyDescriptor propDesc = gridItem.PropertyDescriptor;
                object component = null;

                if (parentGridItem.GridItemType == GridItemType.Root ||
                    parentGridItem.GridItemType == GridItemType.Category)
                {
                    component = _pg.SelectedObject;
                }
                else if (parentGridItem.GridItemType == GridItemType.Property)
                {
                    component = parentGridItem.Value;
                }

                if (component != null)
                {
                    IComponentChangeService componentChangeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
                    if (componentChangeService != null)
                    {
                        componentChangeService.OnComponentChanging(component, propDesc);
                        object oldValue = propDesc.GetValue(component);
                        propDesc.ResetValue(component);
                        componentChangeService.OnComponentChanged(component, propDesc, oldValue, propDesc.GetValue(component));
                    }
                }

                _pg.Refresh();
            }
        }

        private void descriptionMenuItem_Click(object sender, EventArgs e)
        {
            _pg.HelpVisible = !_pg.HelpVisible;
        }

        private void categorizedMenuItem_Click(object sender, EventArgs e)
        {
            _pg.PropertySort = PropertySort.CategorizedAlphabetical;
        }

        private void alphabeticMenuItem_Click(object sender, EventArgs e)
        {
            _pg.PropertySort = PropertySort.Alphabetical;
        }

        /// <summary>
        /// Limits the dialog's member list to one selection at a time.
        /// </summary>
        protected override bool CanSelectMultipleInstances()
        {
            return false;
        }

        #endregion
    }
	#endregion

	#region RibbonGalleryItemCollectionEditor

	/// <summary>
	/// Collection editor for gallery item lists. Its caption and creatable types come from the
	/// collection's owner.
	/// </summary>
	internal class RibbonGalleryItemCollectionEditor : RibbonBaseCollectionEditor
	{
		#region ctor

		public RibbonGalleryItemCollectionEditor(Type type) : base(type)
		{
        }

        #endregion

		#region Private methods

        /// <summary>
        /// Reads the edited property's current value from the context instance. Returns null when
        /// there is no context, no instance or descriptor, or the value is not a
        /// RibbonGalleryItemCollection.
        /// </summary>
        private RibbonGalleryItemCollection GetItemCollection()
		{
			RibbonGalleryItemCollection ret = null;
			if (this.Context != null)
			{
				object component = this.Context.Instance;
				PropertyDescriptor prop = this.Context.PropertyDescriptor;
				if (component != null && prop != null)
				{
					ret = prop.GetValue(component) as RibbonGalleryItemCollection;
				}
			}
			return ret;
		}

		#endregion

        #region Overriding CreateCollectionForm

        protected override CollectionForm CreateCollectionForm()
        {
            CollectionForm cf = base.CreateCollectionForm();

            RibbonGalleryItemCollection items = this.GetItemCollection();
            if (items != null)
            {
                // The owner builds the caption from the list type, so one owner can label each of
                // its lists differently.
                cf.Text = items.Owner.GetEditorCaption(items.ListType);
            }
            return cf;
        }

        #endregion

		#region Overriding CreateInstance

		/// <summary>
		/// Returns null when the collection cannot be resolved. Otherwise the owner decides which
		/// types the Add button offers for this list type.
		/// </summary>
		protected override Type[] CreateNewItemTypes()
		{
			Type[] ret = null;
			RibbonGalleryItemCollection items = this.GetItemCollection();
			if (items != null)
			{
				ret = items.Owner.GetEditorNewItemTypes(items.ListType);
			}
			return ret;
		}

		private object CreateInstanceInternal(Type type)
		{
			object ret = null;
			IDesignerHost idh = (IDesignerHost)GetService(typeof(IDesignerHost));
			if (idh != null)
			{
				if (!(type.Equals(typeof(RibbonControlHost))))
				{
					ret = idh.CreateComponent(type, null);
				}
				else
				{
					ControlHostPickerDialog rcc = new ControlHostPickerDialog(idh, false);
					if (rcc.ShowDialog() == DialogResult.OK)
					{
						ret = rcc.CreatedControlHost;
					}
					rcc.Dispose();
				}
                if (ret != null)
                {
                    IComponentInitializer cm = idh.GetDesigner((IComponent)ret) as IComponentInitializer;
                    if (cm != null)
                    {
                        cm.InitializeNewComponent(null);
                    }
                }
            }
			else
			{
				ret = base.CreateInstance(type);
			}
			return ret;
		}

		#endregion

		#region Overriding properties

		/// <summary>
		/// Exposes only the instance itself to the grid, so no nested objects are shown. A null
		/// instance gives a null list.
		/// </summary>
		protected override IList GetObjectsFromInstance(object instance)
		{
			ArrayList ret = null;
			if (instance != null)
			{
				ret = new ArrayList();
				ret.Add(instance);
			}
			return ret;
		}

		/// <summary>
		/// Uses the item's own editor text if it has one. Otherwise it takes the type name after
		/// the last dot and drops the first six characters. For example, "X.RibbonButton" gives
		/// "Button", and a named item appears as "name [Button]".
		/// </summary>
		protected override string GetDisplayText(object value)
		{
			RibbonGalleryItem item = value as RibbonGalleryItem;
			if (item != null)
			{
				string ret = item.GetCollectionEditorDisplayText();
				if (string.IsNullOrEmpty(ret))
				{
					ret = item.GetType().ToString();
					ret = ret.Substring(ret.LastIndexOf('.') + 7);
					if (!string.IsNullOrEmpty(item.Name))
					{
						ret = string.Format("{0} [{1}]", item.Name, ret);
					}
				}
				return ret;
			}
			else
			{
				return base.GetDisplayText(value);
			}
		}
		#endregion

	}

	#endregion

	#region RibbonItemCollectionEditor

	/// <summary>
	/// Collection editor for ribbon item lists. New items are created through the designer host and
	/// initialized for the target collection.
	/// </summary>
	internal class RibbonItemCollectionEditor : RibbonBaseCollectionEditor
	{
		#region ctor

		public RibbonItemCollectionEditor(Type type) : base(type)
		{
		}
		#endregion

		#region Private methods

		/// <summary>
		/// Resolves the edited RibbonItemCollection from the context, or returns null when there is
		/// none.
		/// </summary>
		private RibbonItemCollection GetItemCollection()
		{
			RibbonItemCollection ret = null;
			if (this.Context != null)
			{
				object component = this.Context.Instance;
				PropertyDescriptor prop = this.Context.PropertyDescriptor;
				if (component != null && prop != null)
				{
					ret = prop.GetValue(component) as RibbonItemCollection;
				}
			}
			return ret;
		}
		#endregion

        #region Overriding CreateCollectionForm

        protected override CollectionForm CreateCollectionForm()
        {
            CollectionForm cf = base.CreateCollectionForm();

            RibbonItemCollection items = this.GetItemCollection();
            if (items != null)
            {
                cf.Text = items.Owner.GetEditorCaption(items.ListType);
            }
            return cf;
        }

        #endregion

		#region Overriding CreateInstance

		protected override Type[] CreateNewItemTypes()
		{
			Type[] ret = null;
			RibbonItemCollection items = this.GetItemCollection();
			if (items != null)
			{
				ret = items.Owner.GetEditorNewItemTypes(items.ListType);
			}
			return ret;
		}

		/// <summary>
		/// With a designer host, a new item is created as a component so that it is sited, and
		/// RibbonControlHost types go through a picker dialog. A cancelled dialog yields null, and
		/// the dialog is disposed either way. Without a host, the base CreateInstance is used.
		/// </summary>
		private object CreateInstanceInternal(Type type)
		{
			object ret = null;
			IDesignerHost idh = (IDesignerHost)GetService(typeof(IDesignerHost));
			if (idh != null)
			{
				if (!(type.Equals(typeof(RibbonControlHost))))
				{
					ret = idh.CreateComponent(type, null);
				}
				else
				{
					ControlHostPickerDialog rcc = new ControlHostPickerDialog(idh, false);
					if (rcc.ShowDialog() == DialogResult.OK)
					{
						ret = rcc.CreatedControlHost;
					}
					rcc.Dispose();
				}
                if (ret != null)
                {
                    // Runs the new component's designer initializer so it gets the same defaults
                    // as an item added from the toolbox.
                    IComponentInitializer cm = idh.GetDesigner((IComponent)ret) as IComponentInitializer;
                    if (cm != null)
                    {
                        cm.InitializeNewComponent(null);
                    }
                }
            }
			else
			{
				ret = base.CreateInstance(type);
			}
			return ret;
		}

		/// <summary>
		/// The item is created first and then linked to its target collection through
		/// InitializeNew. A null result from a cancelled picker passes through without being
		/// initialized.
		/// </summary>
		protected override object CreateInstance(Type itemType)
		{
			RibbonItem ret = (RibbonItem)this.CreateInstanceInternal(itemType);
			RibbonItemCollection items = this.GetItemCollection();
			if (ret != null && items != null)
			{
				ret.InitializeNew(items);
			}
			return ret;
		}
		#endregion

		#region Overriding properties

		/// <summary>
		/// Shows only the selected item itself in the grid, and returns null for a null instance.
		/// </summary>
		protected override IList GetObjectsFromInstance(object instance)
		{
			ArrayList ret = null;
			if (instance != null)
			{
				ret = new ArrayList();
				ret.Add(instance);
			}
			return ret;
		}

		/// <summary>
		/// Same display rule as the gallery editor. The type name after the last dot loses six
		/// characters, and the item name is put in front when it is set.
		/// </summary>
		protected override string GetDisplayText(object value)
		{
			RibbonItem item = value as RibbonItem;
			if (item != null)
			{
				string ret = item.GetCollectionEditorDisplayText();
				if (string.IsNullOrEmpty(ret))
				{
					ret = item.GetType().ToString();
					ret = ret.Substring(ret.LastIndexOf('.') + 7);
					if (!string.IsNullOrEmpty(item.Name))
					{
						ret = string.Format("{0} [{1}]", item.Name, ret);
					}
				}
				return ret;
			}
			else
			{
				return base.GetDisplayText(value);
			}
		}
		#endregion

	}

	#endregion

	#region RibbonGroupCollectionEditor

	/// <summary>
	/// Collection editor for ribbon groups. It initializes new groups, clears deleted ones from the
	/// design surface and keeps the QAT consistent.
	/// </summary>
	internal class RibbonGroupCollectionEditor : RibbonBaseCollectionEditor
	{
		#region ctor

		public RibbonGroupCollectionEditor(Type type) : base(type)
		{
        }

        #endregion

		#region Overriding CreateInstance

		/// <summary>
		/// InitializeNew is called on each new group before the dialog adds it.
		/// </summary>
		protected override object CreateInstance(Type itemType)
		{
			RibbonGroup ret = (RibbonGroup)base.CreateInstance(itemType);
			if (ret != null)
			{
				ret.InitializeNew();
			}
			return ret;
		}
		#endregion

		#region Overriding SmartClear
		/// <summary>
		/// SmartClear runs before the base destroys the group, and only when the group is on a
		/// ribbon whose client designer is available.
		/// </summary>
		protected override void DestroyInstance(object instance)
		{
			RibbonGroup group = instance as RibbonGroup;
			if (group != null && group.Ribbon != null)
			{
				IRibbonClientDesigner client = ((IRibbonControl)group.Ribbon).ClientDesigner;
				if (client != null)
				{
					client.SmartClear(group);
				}
			}
			base.DestroyInstance(instance);
		}
		#endregion

		#region Overriding MaintainQatItems
		/// <summary>
		/// Same QAT cleanup as the base SetItems, using the collection's RemoveGroupFromQat. It is
		/// skipped when the tab has no ribbon. The hold flag is set only while the base update
		/// runs.
		/// </summary>
		protected override object SetItems(object editValue, object[] value)
		{
			RibbonGroupCollection groups = editValue as RibbonGroupCollection;
			if (groups == null || groups.HoldQatItems || groups.Tab.Ribbon == null)
			{
				return base.SetItems(editValue, value);
			}
			
			RibbonQat qat = groups.Tab.Ribbon.Qat;
			foreach (RibbonGroup group in groups.GetInnerList())
			{
				bool found = false;
				for (int i = 0; i < value.Length; i++)
				{
					if (value[i] == group)
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					groups.RemoveGroupFromQat(group);
				}
			}
			groups.HoldQatItems = true;
			object ret = base.SetItems(editValue, value);
			groups.HoldQatItems = false;
			return ret;
		}

		#endregion
	}

	#endregion

	#region RibbonTabCollectionEditor

	/// <summary>
	/// Collection editor for ribbon tabs. It initializes new tabs, clears deleted ones and removes
	/// dropped tabs from the QAT.
	/// </summary>
	internal class RibbonTabCollectionEditor : RibbonBaseCollectionEditor
	{
		#region ctor

		public RibbonTabCollectionEditor(Type type) : base(type)
		{
		}
		#endregion

		#region Overriding CreateInstance
		protected override object CreateInstance(Type itemType)
		{
			RibbonTab tab = (RibbonTab)base.CreateInstance(itemType);
			if (tab != null)
			{
				tab.InitializeNew();
			}
			return tab;
		}

		#endregion

		#region Overriding SmartClear
		protected override void DestroyInstance(object instance)
		{
			RibbonTab tab = instance as RibbonTab;
			if (tab != null && tab.Ribbon != null)
			{
				IRibbonClientDesigner client = ((IRibbonControl)tab.Ribbon).ClientDesigner;
				if (client != null)
				{
					client.SmartClear(tab);
				}
			}
			base.DestroyInstance(instance);
		}
		#endregion

		#region Overriding MaintainQatItems
		/// <summary>
		/// Tabs absent from the new array are removed from the ribbon's QAT through RibbonUtil
		/// before the list is applied. The hold flag covers only the base update.
		/// </summary>
		protected override object SetItems(object editValue, object[] value)
		{
			RibbonTabCollection tabs = editValue as RibbonTabCollection;
			if (tabs == null || tabs.HoldQatItems)
			{
				return base.SetItems(editValue, value);
			}
			RibbonQat qat = tabs.Ribbon.Qat;
			foreach (RibbonTab tab in tabs.GetInnerList())
			{
				bool found = false;
				for (int i = 0; i < value.Length; i++)
				{
					if (value[i] == tab)
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					RibbonUtil.RemoveFromQat(qat, tab);
				}
			}
			tabs.HoldQatItems = true;
			object ret = base.SetItems(editValue, value);
			tabs.HoldQatItems = false;
			return ret;
		}

		#endregion
	}
	#endregion

	#region RibbonTabGroupCollectionEditor

	/// <summary>
	/// Collection editor for contextual tab groups. It follows the same create, destroy and QAT
	/// pattern as the tab editor.
	/// </summary>
	internal class RibbonTabGroupCollectionEditor : RibbonBaseCollectionEditor
	{
		#region ctor

		public RibbonTabGroupCollectionEditor(Type type) : base(type)
		{
        }
        #endregion

		#region Overriding CreateInstance

		protected override object CreateInstance(Type itemType)
		{
			RibbonContextualTabGroup tabGroup = (RibbonContextualTabGroup)base.CreateInstance(itemType);
			if (tabGroup != null)
			{
				tabGroup.InitializeNew();
			}
			return tabGroup;
		}

		#endregion

		#region Overriding SmartClear

		protected override void DestroyInstance(object instance)
		{
			RibbonContextualTabGroup tabGroup = instance as RibbonContextualTabGroup;
			if (tabGroup != null && tabGroup.Ribbon != null)
			{
				IRibbonClientDesigner client = ((IRibbonControl)tabGroup.Ribbon).ClientDesigner;
				if (client != null)
				{
					client.SmartClear(tabGroup);
				}
			}
			base.DestroyInstance(instance);
		}

		#endregion

		#region Overriding MaintainQatItems
		/// <summary>
		/// Contextual tab groups that are missing from the new array are taken off the QAT before
		/// the base update runs under the hold flag.
		/// </summary>
		protected override object SetItems(object editValue, object[] value)
		{
			RibbonContextualTabGroupCollection tabGroups = editValue as RibbonContextualTabGroupCollection;
			if (tabGroups == null || tabGroups.HoldQatItems)
			{
				return base.SetItems(editValue, value);
			}
			RibbonQat qat = tabGroups.Ribbon.Qat;
			foreach (RibbonContextualTabGroup tabGroup in tabGroups.GetInnerList())
			{
				bool found = false;
				for (int i = 0; i < value.Length; i++)
				{
					if (value[i] == tabGroup)
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					RibbonUtil.RemoveFromQat(qat, tabGroup);
				}
			}
			tabGroups.HoldQatItems = true;
			object ret = base.SetItems(editValue, value);
			tabGroups.HoldQatItems = false;
			return ret;
		}

		#endregion

	}
	#endregion

	#region QatCustomButtonCollectionEditor

	/// <summary>
	/// Collection editor for the QAT's custom buttons. Items are RibbonButtons and the caption is a
	/// fixed localized string.
	/// </summary>
	internal class QatCustomButtonCollectionEditor : RibbonBaseCollectionEditor
	{
		#region ctor
		public QatCustomButtonCollectionEditor(Type type) : base(type)
		{
		}
		#endregion

		#region Overriding CreateInstance

		protected override object CreateInstance(Type itemType)
		{
			RibbonButton ret = (RibbonButton)base.CreateInstance(itemType);
			if (ret != null)
			{
				// Null is passed because the button is not initialized against an owning item
				// collection here.
				ret.InitializeNew(null);
			}
			return ret;
		}

		#endregion

		#region Overriding properties

		/// <summary>
		/// Uses the same fallback text as the item editor: the type name minus the first six
		/// characters after the last dot, with the name in front when set.
		/// </summary>
		protected override string GetDisplayText(object value)
		{
			RibbonItem item = value as RibbonItem;
			if (item != null)
			{
				string ret = item.GetCollectionEditorDisplayText();
				if (string.IsNullOrEmpty(ret))
				{
					ret = item.GetType().ToString();
					ret = ret.Substring(ret.LastIndexOf('.') + 7);
					if (!string.IsNullOrEmpty(item.Name))
					{
						ret = string.Format("{0} [{1}]", item.Name, ret);
					}
				}
				return ret;
			}
			else
			{
				return base.GetDisplayText(value);
			}
		}

		protected override CollectionForm CreateCollectionForm()
		{
			CollectionForm cf = base.CreateCollectionForm();
			cf.Text = C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.QatMenuCustomButtonsCE;
			return cf;
		}

		#endregion

	}

	#endregion

	#region RibbonIconSetEditor

    /// <summary>
    /// Modal editor for IconSet values. The set is edited in place, so the value returned is the
    /// same object that came in.
    /// </summary>
    internal class RibbonIconSetEditor : UITypeEditor
    {
        public RibbonIconSetEditor()
        {
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext ctx)
        {
            // Without a context instance, the base style is used and the "..." button is not
            // offered.
            if (ctx == null || ctx.Instance == null)
            {
                return base.GetEditStyle(ctx);
            }

            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Returns the value unchanged when the context, instance, provider or editor service is
        /// missing, or when the instance is not a Component.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext ctx, IServiceProvider provider, object value)
        {
            if (ctx == null || ctx.Instance == null || provider == null)
            {
                return value;
            }

            Component comp = ctx.Instance as Component;
            if (comp == null)
            {
                return value;
            }

            IWindowsFormsEditorService wfe = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (wfe == null)
            {
                return value;
            }

            IDesignerHost dh = (IDesignerHost)ctx.GetService(typeof(IDesignerHost));
            IconSet iconSet = value as IconSet;
            if (dh != null && iconSet != null)
            {
                IComponentChangeService cs = (IComponentChangeService)dh.GetService(typeof(IComponentChangeService));
                // The form's edits are grouped in one designer transaction. OK commits them as a
                // single undo unit, and any other result cancels the transaction.
                using (DesignerTransaction dt = dh.CreateTransaction("Edit RibbonIconSetEditor"))
                {
                    using (IconSetEditorForm ui = new IconSetEditorForm(comp, cs, iconSet, ctx.PropertyDescriptor, provider))
                    {
                        if (wfe.ShowDialog(ui) == DialogResult.OK)
                        {
                            dt.Commit();
                        }
                        else
                        {
                            dt.Cancel();
                        }
                    }
                }
            }

            return value;
        }
    }
    #endregion

	#region RibbonGroupDesigner

	/// <summary>
	/// Designer for <see cref="RibbonGroup"/>
	/// </summary>
	internal class RibbonGroupDesigner : ComponentDesigner
	{
        /// <summary>
        /// Set in Initialize. It is null if the designed component is not a RibbonGroup, which
        /// makes PreFilterProperties skip the QAT properties.
        /// </summary>
        private RibbonGroup _group;

        public override void Initialize(IComponent c)
        {
            _group = c as RibbonGroup;
            base.Initialize(c);
        }

        /// <summary>
        /// Group's items.
        /// </summary>
		public override ICollection AssociatedComponents
		{
			// Returns the group's sited items, so design-time operations on associated components
			// also include them. When no item is sited, the base result is returned.
			get 
			{

				ArrayList list = null;
				
				foreach (RibbonItem item in _group.Items)
				{
					if (item.Site != null)
					{
						if (list == null)
						{
							list = new ArrayList();
						}
						list.Add(item);
					}
				}

				if (list == null)
				{
					return base.AssociatedComponents;
				}
				else
				{
					return list;
				}
			}
		}		

		/// <summary>
		/// Adds ShowInQat and ShowInQatMenu as properties of this designer. They are design-only
		/// and hidden from serialization, so the grid shows them but generated code never contains
		/// them.
		/// </summary>
		protected override void PreFilterProperties(IDictionary props)
		{
			base.PreFilterProperties (props);

			if (_group != null)
			{
				props["ShowInQat"] = TypeDescriptor.CreateProperty(typeof(RibbonGroupDesigner), "ShowInQat",
					typeof(bool),
					CategoryAttribute.Design,
					new C1DescriptionAttribute("RibbonGroup.ShowInQat", "Gets or sets whether the group should appear in the Quick Access Toolbar."),
					DesignOnlyAttribute.Yes,
					new DefaultValueAttribute(false),
					new DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden));

                props["ShowInQatMenu"] = TypeDescriptor.CreateProperty(typeof(RibbonGroupDesigner), "ShowInQatMenu",
					typeof(bool),
					CategoryAttribute.Design,
                    new C1DescriptionAttribute("RibbonGroup.ShowInQatMenu", "Gets or sets whether the group should appear in the \"Customize QAT\" menu."),
					DesignOnlyAttribute.Yes,
					new DefaultValueAttribute(false),
					new DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden));
			}
		}

		/// <summary>
		/// Gets or sets whether the group should appear in the Quick Access Toolbar.
		/// </summary>
		public bool ShowInQat
		{
			get 
			{
				// True only when the group is on a ribbon and the QAT item list contains it.
				MellaRa ribbon = _group.Ribbon;
				return (ribbon != null && ribbon.Qat.Items.Contains(_group));
			}
			set 
			{
				// Setting true adds the group only if it is absent, which prevents duplicates.
				// Setting false removes the entry at the group's index, and a group not on a
				// ribbon is left unchanged.
				MellaRa ribbon = _group.Ribbon;
				if (ribbon != null)
				{
					RibbonQatItemCollection items = ribbon.Qat.Items;
					int ind = items.IndexOf(_group);
					if (value)
					{
						if (ind < 0)
						{
							items.Add(_group);
						}
					}
					else
					{
						if (ind >= 0)
						{
							RibbonItem item = items[ind];
							// The entry is deselected on the design surface first, then detached,
							// removed from the list and disposed, in that order.
							IRibbonClientDesigner client = ((IRibbonControl)ribbon).ClientDesigner;
							if (client != null)
							{
								client.DeselectQatItem(item);
							}
							item.Detach();
							items.RemoveAt(ind);
							item.Dispose();
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the group should appear in the "Customize Quick Access Toolbar Menu".
		/// </summary>
		public bool ShowInQatMenu
		{
			get 
			{
				// Same as ShowInQat, but for the QAT's MenuItems list.
				MellaRa ribbon = _group.Ribbon;
				return (ribbon != null && ribbon.Qat.MenuItems.Contains(_group));
			}
			set 
			{
				// Adds the group when it is absent, or detaches, removes and disposes the entry at
				// its index. No design-surface deselection is done here.
				MellaRa ribbon = _group.Ribbon;
				if (ribbon != null)
				{
					RibbonQatItemCollection items = ribbon.Qat.MenuItems;
					int ind = items.IndexOf(_group);
					if (value)
					{
						if (ind < 0)
						{
							items.Add(_group);
						}
					}
					else 
					{
						if (ind >= 0)
						{
							RibbonItem item = items[ind];
							item.Detach();
							items.RemoveAt(ind);
							item.Dispose();
						}
					}
				}
			}
		}
    }
    #endregion
}
