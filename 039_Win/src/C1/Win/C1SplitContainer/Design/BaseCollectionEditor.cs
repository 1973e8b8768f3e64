/*
 * Extends the designer's standard collection editor dialog. After the base form is built, it is
 * resized and given the dialog font, and its embedded PropertyGrid is found by control name. That
 * grid loses its toolbar and gets a context menu for resetting a property, switching between
 * categorized and alphabetical sort, and toggling the description pane. Sort order and description
 * visibility live in static fields, so each editor opened in the process starts with the choice
 * last made in any of them. The menu is rebuilt whenever the form is shown and disposed when it is
 * hidden, and its items are refreshed from the current selection just before it opens.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1SplitContainer.Design
{
    // Base class for all collection editors. Shows a PropertyGrid 
    // that has a context menu with useful commands. 
    internal class BaseCollectionEditor : CollectionEditor
    {
        /// <summary>
        /// Set by CreateCollectionForm; UpdateControls walks this form's controls, so it must be
        /// assigned before that call.
        /// </summary>
        private CollectionForm _cf;
        /// <summary>
        /// Stays null when the expected controls are not found; then no menu is attached, so none
        /// of the menu handlers that dereference the grid can run.
        /// </summary>
        private PropertyGrid _pg;
        private ToolStripMenuItem _resetMenuItem;
        private ToolStripMenuItem _categorizedMenuItem;
        private ToolStripMenuItem _alphabeticMenuItem;
        private ToolStripMenuItem _descriptionMenuItem;
        private ContextMenuStrip _menuStrip;

        /// <summary>
        /// Static, so shared by every editor instance; written by the menu handlers and applied to
        /// each newly found grid in UpdateControls.
        /// </summary>
        private static PropertySort _lastUsedPropertySort = PropertySort.CategorizedAlphabetical;
        private static bool _lastUsedHelpVisible = true;

        public BaseCollectionEditor(Type type)
            : base(type)
        {
        }

        // Initialize CollectionForm and provide context menu and PropertyGrid initialization. 
        protected override CollectionForm CreateCollectionForm()
        {
            _cf = base.CreateCollectionForm();

            #region Set collection editor form size
            // Sets the whole form size in pixels, replacing the base default.
            _cf.Size = new Size(560, 405);
            #endregion
            #region Update font to SystemFonts.DialogFont
            // Only the font face changes; the base form's current size and style are kept.
            _cf.Font = new Font(SystemFonts.DialogFont.Name, _cf.Font.Size, _cf.Font.Style);
            #endregion
            UpdateControls();
            UpdateFormCaption(_cf);

            _cf.VisibleChanged += FormVisibleChanged;
            return _cf;
        }

        // Dispose the context menu
        private void FormVisibleChanged(object sender, EventArgs e)
        {
            Form form = (Form)sender;
            // Hiding disposes the menu and the next show builds a fresh one and reattaches it. On
            // the first show the menu created by UpdateControls still exists, so nothing is
            // rebuilt then.
            if (!form.Visible && _menuStrip != null)
            {
                _menuStrip.Dispose();
                _menuStrip = null;
            }
            else if (form.Visible && _menuStrip == null && _pg != null)
            {
                _menuStrip = CreateMenuStrip();
                _pg.ContextMenuStrip = _menuStrip;
            }
        }

        private void UpdateControls()
        {
            _pg = null;
            // Try to find the PropertyGrid with our context menu. 
            foreach (var c in _cf.Controls)
            {
                // Matches the base form's internal control names; if either name differs, _pg
                // stays null, and the grid keeps its toolbar, gets no menu and is not given the
                // remembered settings.
                if (c is TableLayoutPanel && ((Control)c).Name == "overArchingTableLayoutPanel")
                {
                    TableLayoutPanel ctrl = (TableLayoutPanel)c;
                    foreach (var c2 in ctrl.Controls)
                    {
                        if (((Control)c2).Name == "propertyBrowser")
                        {
                            _pg = (PropertyGrid)c2;
                            break;
                        }
                    }
                    // Stops after the first matching panel whether or not the grid was found
                    // inside it.
                    break;
                }
            }

            if (_pg != null)
            {
                _menuStrip = CreateMenuStrip();
                _pg.ContextMenuStrip = _menuStrip;
                // Initialize the PropertyGrid with last settings the user used. 
                _pg.PropertySort = _lastUsedPropertySort;
                _pg.HelpVisible = _lastUsedHelpVisible;
                // The context menu carries the sort and description commands in place of the
                // toolbar.
                _pg.ToolbarVisible = false;
            }
        }
        private ContextMenuStrip CreateMenuStrip()
        {
            var tssep1 = new ToolStripSeparator();
            var tssep2 = new ToolStripSeparator();

            ContextMenuStrip cms = new ContextMenuStrip();
            // The item fields are reassigned on every call, so PrepareMenu and the click handlers
            // act on the most recently built menu.
            _resetMenuItem = new ToolStripMenuItem();
            _descriptionMenuItem = new ToolStripMenuItem();
            _categorizedMenuItem = new ToolStripMenuItem();
            _alphabeticMenuItem = new ToolStripMenuItem();
            cms.Items.AddRange(new ToolStripItem[] { _resetMenuItem, tssep1, _categorizedMenuItem, _alphabeticMenuItem, tssep2, _descriptionMenuItem });

            _resetMenuItem.Text = Localization.DesignStrings.Reset;
            _categorizedMenuItem.Text = Localization.DesignStrings.Categorized;
            _alphabeticMenuItem.Text = Localization.DesignStrings.Alphabetic;
            _descriptionMenuItem.Text = Localization.DesignStrings.Description;

            cms.Opening += contextMenu_Opening;
            _resetMenuItem.Click += resetMenuItem_Click;
            _categorizedMenuItem.Click += categorizedMenuItem_Click;
            _alphabeticMenuItem.Click += alphabeticMenuItem_Click;
            _descriptionMenuItem.Click += descriptionMenuItem_Click;

            return cms;
        }
        private void PrepareMenu()
        {
            bool enabled = false;
            GridItem gi = _pg.SelectedGridItem;
            // Reset is enabled only for a property row. A top-level property (parent is the root
            // or a category) is checked against the selected object; a nested one, such as a
            // member of an expandable value, is checked against its parent row's value. Any other
            // parent type leaves it disabled.
            if (gi != null && gi.GridItemType == GridItemType.Property)
            {
                GridItem pgi = gi.Parent;
                PropertyDescriptor pd = gi.PropertyDescriptor;
                if (pgi.GridItemType == GridItemType.Root || pgi.GridItemType == GridItemType.Category)
                {
                    enabled = pd.CanResetValue(_pg.SelectedObject);
                }
                else if (pgi.GridItemType == GridItemType.Property)
                {
                    enabled = pd.CanResetValue(pgi.Value);
                }
            }
            _resetMenuItem.Enabled = enabled;
            // Only these two sort modes check an item; any other PropertySort value leaves both
            // unchecked.
            _categorizedMenuItem.Checked = _pg.PropertySort == PropertySort.CategorizedAlphabetical;
            _alphabeticMenuItem.Checked = _pg.PropertySort == PropertySort.Alphabetical;
            _descriptionMenuItem.Checked = _pg.HelpVisible;
        }

        private void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            PrepareMenu();
        }

        private void resetMenuItem_Click(object sender, EventArgs e)
        {
            GridItem gi = _pg.SelectedGridItem;
            if (gi != null && gi.GridItemType == GridItemType.Property)
            {
                GridItem pgi = gi.Parent;
                PropertyDescriptor pd = gi.PropertyDescriptor;
                object target = _pg.SelectedObject;
                PropertyDescriptor pd2 = null;
                object gridTarget = null;

                if (pgi.GridItemType == GridItemType.Root || pgi.GridItemType == GridItemType.Category)
                {
                    gridTarget = target;
                }
                else if (pgi.GridItemType == GridItemType.Property)
                {
                    pd2 = pgi.PropertyDescriptor;
                    gridTarget = pgi.Value;
                }

                // Reset property value
                if (gridTarget != null)
                {
                    // Without the change service nothing is reset, but the grid is still
                    // refreshed.
                    IComponentChangeService cs = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
                    if (cs != null)
                    {
                        // For a nested property the change is reported as a change of the parent
                        // property on the selected object, with null old and new values, while the
                        // reset itself runs on the parent's value.
                        if (pd2 != null)
                        {
                            cs.OnComponentChanging(target, pd2);
                            pd.ResetValue(gridTarget);
                            cs.OnComponentChanged(target, pd2, null, null);
                        }
                        else
                        {
                            // For a top-level property the value is read before and after the
                            // reset so the notification carries both.
                            cs.OnComponentChanging(gridTarget, pd);
                            var oldValue = pd.GetValue(gridTarget);
                            pd.ResetValue(gridTarget);
                            cs.OnComponentChanged(gridTarget, pd, oldValue, pd.GetValue(gridTarget));
                        }
                    }
                }
                // Refresh the PropertyGrid
                _pg.Refresh();
            }
        }

        private void categorizedMenuItem_Click(object sender, EventArgs e)
        {
            _pg.PropertySort = PropertySort.CategorizedAlphabetical;
            // Storing the value read back from the grid keeps the shared setting in step for the
            // next editor that opens.
            _lastUsedPropertySort = _pg.PropertySort;
        }

        private void alphabeticMenuItem_Click(object sender, EventArgs e)
        {
            _pg.PropertySort = PropertySort.Alphabetical;
            _lastUsedPropertySort = _pg.PropertySort;
        }

        private void descriptionMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles the description pane and remembers the new state for later editors.
            _pg.HelpVisible = !_pg.HelpVisible;
            _lastUsedHelpVisible = _pg.HelpVisible;
        }

        /// <summary>
        /// The item list allows single selection only, so the grid shows at most one
        /// SelectedObject, which PrepareMenu and the reset handler read.
        /// </summary>
        protected override bool CanSelectMultipleInstances()
        {
            return false;
        }

        // Provide better caption for CollectionEditor dynamic type. 
        protected virtual void UpdateFormCaption(Form form)
        {
            // Strips the namespace from the edited instance's full type name: a
            // C1.Win.C1SplitContainer.C1SplitContainer edited through its Panels property yields
            // the title formatted from "C1SplitContainer" and "Panels". Without a context,
            // instance or property descriptor the base caption stays.
            if (this.Context != null)
            {
                object inst = this.Context.Instance;
                PropertyDescriptor pd = this.Context.PropertyDescriptor;
                if (inst != null && pd != null)
                {
                    string type = inst.GetType().ToString();
                    type = type.Substring(type.LastIndexOf('.') + 1);
                    form.Text = string.Format(Localization.DesignStrings.CollectionEditorTitle, type, pd.Name);
                }
            }
        }

        // Provide better list item captions. 
        protected override string GetDisplayText(object value)
        {
            if (value != null)
            {
                string type = value.GetType().ToString();
                type = type.Substring(type.LastIndexOf('.') + 3);
                PropertyDescriptor pd = TypeDescriptor.GetProperties(value)["Name"];
                // Appends the value of a Name property in brackets only when the item has such a
                // property and its value is a non-empty string.
                if (pd != null && !string.IsNullOrEmpty((string)pd.GetValue(value)))
                {
                    type = string.Format("{0} [{1}]", type, pd.GetValue(value));
                }
                return type;
            }
            // A null item falls back to the base display text.
            return base.GetDisplayText(value);
        }
    }
}
