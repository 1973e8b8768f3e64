/*
 * Lists the posts of the currently selected guardrail in a property grid and lets the user add,
 * edit and delete them. PopulateData clears and rebuilds the grid each time: once on load, on
 * every guardrail selection change, and after each add, edit or delete dialog. Each post becomes a
 * root category with Quantity, Size and Description rows and a delete link, and every one of these
 * rows carries the post's ID as its property Id, so the click handlers can map a row back to its
 * post. The constructor sets the read-only flag once, and the flag later decides whether the add
 * button, the grid and the Lookups button are enabled. The Lookups button opens a context menu
 * whose items open lookup table editors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELVATEC.Roadsoft.Guardrail.OM;
using DALRINOR.Common.Utils;
using DALRINOR.Common.DB.PCL;
using System.Windows.Forms;
using VisualHint.SmartPropertyGrid;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.Forms;
using DALRINOR.SmartPropertyGrid;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace VELVATEC.Roadsoft.Guardrail
{
    public partial class PostForm : RSLDCBaseDockableForm
    {
        #region Fields and constructor
        /// <summary>
        /// Supplies the current guardrail and raises the selection-changed event; the subscription
        /// made in the constructor is removed in Dispose.
        /// </summary>
        private GuardrailDataManager _GuardrailDataManager = null;
        private ViewManager _ViewManager = null;

        /// <summary>
        /// Posts from the last PopulateData run; the delete handler searches it by ID. It is null
        /// until the first populate, and it keeps the previous guardrail's posts while no guardrail
        /// is selected.
        /// </summary>
        private IEnumerable<Post> _Posts = null;
        private bool _ReadOnly;

        /// <summary>
        /// Help texts shown in the grid's comments area for each row.
        /// </summary>
        private const string MTRL_QTY_HELP = "How many of this type";
        private const string MTRL_SIZE_HELP = "Dimensions of this asset";
        private const string MTRL_DESC_HELP = "Optional user description";
        private const string MTRL_DEL_HELP = "Delete this item from the database. This action cannot be undone.";
        #endregion

        #region Constructor
        public PostForm(GuardrailDataManager GuardrailDataManager, ViewManager viewmanager)
        {
            InitializeComponent();
            _AddPostButton.Image = Shared.Properties.Resources.add;
            _LookupsButton.Image = Properties.Resources.widget_down;
            _GuardrailDataManager = GuardrailDataManager;
            _ViewManager = viewmanager;
            _SmartPropertyGrid.InPlaceCtrlVisible += new PropertyGrid.InPlaceCtrlVisibleEventHandler(_SmartPropertyGrid_InPlaceCtrlVisible);
            _SmartPropertyGrid.PropertyButtonClicked += new PropertyGrid.PropertyButtonClickedEventHandler(_SmartPropertyGrid_PropertyButtonClicked);
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            _GuardrailDataManager.GuardrailSelectionChanged += new GuardrailDataManager.CurrentGuardrailChangedEventHandler(_GuardrailDataManager_GuardrailSelectionChanged);
            _ReadOnly = false;
            // Any permission other than exactly Edit, including a view-only one, makes the form
            // read-only.
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Guardrail] != ModulePermissions.Edit)
            {
                _ReadOnly = true;
            }
        }
        private void _MtrlContextMenuStrip_Click(object sender, EventArgs e)
        {
            _MtrlContextMenuStrip.Show(Cursor.Position);
        }

        /// <summary>
        /// Opens the material menu at the mouse position, not anchored to the button.
        /// </summary>
        private void _LookupsButton_Click(object sender, EventArgs e)
        {
            _MtrlContextMenuStrip.Show(Cursor.Position);
        }

        private void _BeamToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // The table name must match a case in ShowLookUp, or the click does nothing.
            ShowLookUp("zlkGRAIL_Beam");
        }

        private void _PostToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowLookUp("zlkGRAIL_Post");
        }

        private void _BlockToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowLookUp("zlkGRAIL_Block");
        }
        #endregion

        #region Event Handlers
        private void _AddPostButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a current guardrail there is nothing to add to, so a hint is shown at
                // the button for 2000 ms instead of opening the dialog.
                if (_GuardrailDataManager.CurrentGuardrailData == null)
                {
                    // no current guardrail, return 
                    _ToolTips.Show("No guardrail currently selected.", this, _AddPostButton.Location, 2000);
                    return;
                }

                // show add-post form

                using (var f = new MaterialForm(MaterialFormLoad.PostAdd, _GuardrailDataManager.CurrentGuardrailData))
                {
                    // Modal. The grid is rebuilt after it closes, whether or not a post was saved.
                    f.ShowDialog();
                }
                // refresh
                PopulateData();

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void PostForm_Load(object sender, EventArgs e)
        {
            try
            {
                PopulateData();

                // Disabling the whole grid also blocks the Edit buttons and Delete links.
                // PopulateData already keeps the add button off in this mode.
                if (_ReadOnly == true)
                {
                    _SmartPropertyGrid.Enabled = false;
                }
                if (_ReadOnly == true)
                {
                    _LookupsButton.Enabled = false;
                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// The previous guardrail is not used; the grid is rebuilt for the new selection.
        /// </summary>
        private void _GuardrailDataManager_GuardrailSelectionChanged(OM.Guardrail previousGuardrail)
        {
            try
            {
                // guardrail changed, refresh
                PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Hyperlink clicked: delete a post
        /// </summary>
        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                // confirm it's what user wants to do
                if (MessageBox.Show("Delete Post?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                {
                    return;
                }

                // PopulateData gives the hyperlink the post's ID as its Id, so this is the post to
                // delete.
                int materialID = e.PropertyEnum.Property.Id;

                // First throws if no loaded post has this ID. The catch below then shows the
                // error, and nothing is deleted.
                Post post = _Posts.First(grailMaterial => grailMaterial.ID == materialID);
                // delete it
                post.Delete();
                // refresh
                PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            try
            {
                // Rows given the "button" feel show an in-place button, and it is labelled Edit
                // here.
                if (e.InPlaceCtrl is PropInPlaceButton)
                {
                    (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            try
            {
                // The category row and its child rows all share the post's ID, so clicking any of
                // their Edit buttons opens the same post in edit mode.
                int materialID = e.PropertyEnum.Property.Id;
                using (var f = new MaterialForm(MaterialFormLoad.PostEdit, _GuardrailDataManager.CurrentGuardrailData, materialID))
                {
                    f.ShowDialog(this);
                }
                PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Recomputes the label column width each time the mouse enters the grid.
                _SmartPropertyGrid.AdjustLabelColumn();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        #endregion

        #region Helper Routines
        /// <summary>
        /// Make the grid contents is up to date. Called when form loads or a new guardrail selection.
        /// </summary>
        private void PopulateData()
        {
            // The add button is disabled first so it stays off when no guardrail is selected. It
            // is turned back on below only for users who can edit.
            _AddPostButton.Enabled = false;
            _SmartPropertyGrid.Clear();

            if (_GuardrailDataManager.CurrentGuardrailData == null)
            {
                // Placeholder category with Id 0, which matches no post.
                _SmartPropertyGrid.AppendRootCategory(0, "No Guardrail Selected");
                return;
            }

            // only needed if... add section is here so it can be conditional
            if (_ReadOnly != true)
            {
                _AddPostButton.Enabled = true;
            }

            // look up posts in current guardrail
            int guardrailID = _GuardrailDataManager.CurrentGuardrailData.ID;
            // Stored so the delete handler can find the post by the ID of the clicked link.
            _Posts = Post.GetPosts(guardrailID);

            // no one here
            if (_Posts.Count() <= 0)
            {
                _SmartPropertyGrid.AppendRootCategory(0, "No posts entered");
                return;
            }

            foreach (Post grailMaterial in _Posts)
            {
                // The category label is the post type's lookup description, and the cast expects
                // PostType to be an EnhancedLookupValue. The button feel gives the row an Edit
                // button that raises PropertyButtonClicked.
                var catMaterial = _SmartPropertyGrid.AppendRootCategory(grailMaterial.ID, ((EnhancedLookupValue)grailMaterial.PostType).Description);
                catMaterial.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                // Each row is bound by property name to the post object and carries the post's ID.
                var catRef = _SmartPropertyGrid.AppendProperty(catMaterial, grailMaterial.ID, "Quantity", grailMaterial, "Quantity", MTRL_QTY_HELP);
                catRef.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                var catHector = _SmartPropertyGrid.AppendProperty(catMaterial, grailMaterial.ID, "Size", grailMaterial, "Size", MTRL_SIZE_HELP);
                catHector.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                var catStation = _SmartPropertyGrid.AppendProperty(catMaterial, grailMaterial.ID, "Description", grailMaterial, "Description", MTRL_DESC_HELP);
                catStation.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                // Clicking this link raises HyperLinkPropertyClicked, which deletes the post after
                // confirmation.
                _SmartPropertyGrid.AppendHyperLinkProperty(catMaterial, grailMaterial.ID, "Delete Post...", MTRL_DEL_HELP);
            }

            _SmartPropertyGrid.AdjustLabelColumn();

            // Caps the label column: if AdjustLabelColumn leaves the ratio at 0.6, it is reset to
            // 0.4, giving values 60% of the width.
            if (_SmartPropertyGrid.LabelColumnWidthRatio > 0.5)
                _SmartPropertyGrid.LabelColumnWidthRatio = 0.4;
        }

        /// <summary>
        /// Opens the guardrail module's lookup editor for the named table with the user's current
        /// module permission, then sets EnhancedLookupListBoxEditor.ItemsUpdated. An unrecognised
        /// name matches no case and does nothing.
        /// </summary>
        internal void ShowLookUp(string tableName)
        {
            var permission = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Guardrail];

            switch (tableName)
            {
                case "zlkGRAIL_Beam":
                    {
                        EnhancedLookupTableEditForm.EditLookup(global::VELVATEC.Roadsoft.Guardrail.OM.Lookups.Instance().ModuleType, OM.Lookups.BeamLookup, permission);
                        EnhancedLookupListBoxEditor.ItemsUpdated = true;
                        break;
                    }
                case "zlkGRAIL_Post":
                    {
                        EnhancedLookupTableEditForm.EditLookup(global::VELVATEC.Roadsoft.Guardrail.OM.Lookups.Instance().ModuleType, OM.Lookups.PostLookup, permission);
                        EnhancedLookupListBoxEditor.ItemsUpdated = true;
                        break;
                    }
                case "zlkGRAIL_Block":
                    {
                        EnhancedLookupTableEditForm.EditLookup(global::VELVATEC.Roadsoft.Guardrail.OM.Lookups.Instance().ModuleType, OM.Lookups.BlockLookup, permission);
                        EnhancedLookupListBoxEditor.ItemsUpdated = true;
                        break;
                    }
            }
        }

        #endregion
        /// <summary>
        /// Removes the selection-changed subscription so the data manager no longer calls
        /// PopulateData on a disposed form. A new delegate with the same target and method compares
        /// equal, so it removes the original handler.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (_GuardrailDataManager != null)
                {
                    _GuardrailDataManager.GuardrailSelectionChanged -= new GuardrailDataManager.CurrentGuardrailChangedEventHandler(this._GuardrailDataManager_GuardrailSelectionChanged);
                }
            }

            base.Dispose(disposing);
        }

    }
}
