/*
 * Lets the user zoom the map viewer to a jurisdiction's extent by picking it from a list. When the
 * form is first shown it asks the current view for the jurisdiction extents and, if the framework
 * is a region, builds a tree (a state layout grouped by region kind, or a regional layout grouped
 * by county); otherwise it binds the extents to a flat grid. Clicking a grid row or selecting a
 * tree node that carries an extent sets the viewer's VisibleExtent. The search box walks through
 * matching tree nodes, one match per search. The form subscribes to the viewer's extent-change
 * event when shown and unsubscribes in Dispose.
 */
using DALRINOR.Common;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Properties;
using VELVATEC.Tatuk;


namespace VELVATEC.Roadsoft.Map
{
    public class ZoomToJurisdictionForm : RSLDCBaseDockableForm
    {
        private ViewManager _ViewManager = null;
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd _Viewer = null;
        /// <summary>
        /// Filled once in Form_Shown and then read by the grid binding and by every tree builder;
        /// all tree nodes are made from these entries.
        /// </summary>
        private BindingList<JurisdictionExtent> _JurisdictionExtentsList = null;
        /// <summary>
        /// Tree nodes whose text contains the last search text, in the depth-first order
        /// SearchNodes visits them.
        /// </summary>
        private List<TreeNode> _CurrentNodeMatches = new List<TreeNode>();
        /// <summary>
        /// Index into _CurrentNodeMatches of the next match to select; it is reset to 0 whenever
        /// the search text changes.
        /// </summary>
        private int _LastNodeIndex = 0;
        /// <summary>
        /// Search text that produced _CurrentNodeMatches; a different text triggers a fresh walk of
        /// the tree.
        /// </summary>
        private string _LastSearchText = null;

        public ZoomToJurisdictionForm(ViewManager viewManager)
        {
            if (viewManager == null)
            {
                throw new ArgumentNullException("viewManager");
            }

            InitializeComponent();

            Icon = Resources.zoom_jurisdiction_icon;

            _ViewManager = viewManager;
            _Viewer = _ViewManager.Viewer;

            // Only the two designer columns are shown; they pick JurisdictionType and Name from
            // each bound item through their DataPropertyName.
            _JurisdictionsDataGridView.AutoGenerateColumns = false;
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            // The tree's AfterSelect handler and the extent-change handler both return early while
            // HushHelper.IsKeyHushed is true for this tree, and all loading below runs inside this
            // HushHelper scope.
            using (new HushHelper(_RegionalJurisdictionsTreeView))
            {
                try
                {
                    _JurisdictionExtentsList = _ViewManager.CurrentView.GetJurisdictionExtents();

                    // Setup the jurisdiction list view
                    if (_ViewManager.CurrentFrameworkVersionInfo.IsRegion)
                    {
                        _JurisdictionsDataGridView.Visible = false;
                        if (_ViewManager.CurrentFrameworkVersionInfo.JurisdictionType == FWJurisdictionType.State)
                        {
                            LoadStateJurisdictionTreeViewNodes();
                        }
                        else
                        {
                            LoadRegionalJurisdictionTreeViewNodes();
                        }
                        // Row 0 holds the grid, row 1 the search box and row 2 the tree; the
                        // visible control gets the percent row and the hidden one shrinks to
                        // AutoSize.
                        _TableLayoutPanel.RowStyles[0].SizeType = SizeType.AutoSize;
                        _TableLayoutPanel.RowStyles[2].SizeType = SizeType.Percent;
                    }
                    else
                    {
                        _JurisdictionsDataGridView.DataSource = _JurisdictionExtentsList;
                        _RegionalJurisdictionsTreeView.Visible = false;
                        _TableLayoutPanel.RowStyles[0].SizeType = SizeType.Percent;
                        _TableLayoutPanel.RowStyles[2].SizeType = SizeType.AutoSize;

                        // Search only walks tree nodes, so it is hidden when the grid is in use.
                        _SearchTextBox.Visible = false;
                    }
                    // Reached only when loading succeeded; on failure the handler is never
                    // attached and both lists are disabled instead.
                    _Viewer.VisibleExtentChange += Viewer_VisibleExtentChange;
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this);
                    _JurisdictionsDataGridView.Enabled = false;
                    _RegionalJurisdictionsTreeView.Enabled = false;
                }
            }
        }

        private void _JurisdictionsDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // In region mode the grid is hidden and never bound, so the handler does nothing.
                if (_JurisdictionsDataGridView.DataSource == null)
                {
                    return;
                }

                if (_JurisdictionsDataGridView.SelectedRows.Count <= 0)
                {
                    return;
                }

                var row = _JurisdictionsDataGridView.SelectedRows[0];

                var item = row.DataBoundItem as JurisdictionExtent;

                if (item == null)
                {
                    return;
                }

                // The grid is disabled while the extent is applied; the finally re-enables it on
                // every path, including the early returns above.
                _JurisdictionsDataGridView.Enabled = false;

                _ViewManager.CurrentView.Viewer.VisibleExtent = item.Extent;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                _JurisdictionsDataGridView.Enabled = true;
            }
        }

        private void _RegionalJurisdictionsTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if(HushHelper.IsKeyHushed(_RegionalJurisdictionsTreeView))
            {
                return;
            }
            if(Disposing || IsDisposed || _ViewManager == null)
            {
                return;
            }

            try
            {
                // Only leaf and region or county nodes carry an Extent in Tag; section and type
                // grouping nodes have none, so selecting them yields null and no zoom.
                var extent = e.Node.Tag as Extent?;

                if (extent == null)
                {
                    return;
                }
                _RegionalJurisdictionsTreeView.Enabled = false;
                // Refresh paints the disabled state before the viewer starts redrawing at the new
                // extent.
                _RegionalJurisdictionsTreeView.Refresh();
                _ViewManager.CurrentView.Viewer.VisibleExtent = extent.Value;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                _RegionalJurisdictionsTreeView.Enabled = true;
            }
        }

        private void _SearchTextBox_Search(object sender, EventArgs e)
        {
            try
            {
                var searchText = _SearchTextBox.Text;

                //If we haven't input anything don't do anything.
                if (searchText.IsNullOrEmpty())
                {
                    return;
                }


                //If the search string changed, clear the nodes and look through the whole treeview for matches
                if (_LastSearchText != searchText)
                {
                    _CurrentNodeMatches.Clear();
                    _LastSearchText = searchText;
                    _LastNodeIndex = 0;
                    //Get all matches in the tree view
                    SearchNodes(searchText, _RegionalJurisdictionsTreeView.Nodes[0]);
                }

                //Go through eahc match 1 by 1 every time we hit search
                if (_LastNodeIndex >= 0 && _CurrentNodeMatches.Count > 0 && _LastNodeIndex < _CurrentNodeMatches.Count)
                {
                    TreeNode tNode = _CurrentNodeMatches[_LastNodeIndex];
                    _LastNodeIndex++;

                    // Setting SelectedNode raises AfterSelect, which zooms to the node's extent
                    // when it has one.
                    _RegionalJurisdictionsTreeView.SelectedNode = tNode;
                    //Expand the node
                    _RegionalJurisdictionsTreeView.SelectedNode.Expand();
                    // Moves focus to the tree so the selected node is shown as selected.
                    _RegionalJurisdictionsTreeView.Select();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void Viewer_VisibleExtentChange(object sender, EventArgs e)
        {
            if(HushHelper.IsKeyHushed(_RegionalJurisdictionsTreeView))
            {
                return;
            }
            const string callId = "Viewer_VisibleExtentChanged";
            // Both DelayedEvent calls use this form and callId as the key; a callback is
            // registered only when the first call returns false.
            if (!DelayedEventHandler.DelayedEvent(this, callId, true))
            {
                DelayedEventHandler.DelayedEvent(this, callId, SynchronizationContext.Current, 500, delegate
                {
                    // The callback runs later, after the form may already have closed.
                    if (IsDisposed || Disposing)
                    {
                        return;
                    }
                    // Once the map extent has changed, the grid row that was clicked is no longer
                    // highlighted.
                    _JurisdictionsDataGridView.ClearSelection();
                }, true);
            }
        }

        /// <summary>
        /// Builds county roots, each with one child for every jurisdiction type, and the
        /// jurisdictions of that county and type as tagged leaves. Example: types City, County,
        /// Township and counties A and B give two roots with three type nodes each, even where a
        /// type has no entries.
        /// </summary>
        private void LoadRegionalJurisdictionTreeViewNodes()
        {
            //get the list of jurisdiction types, ordered by type
            var jurisdictionTypes = _JurisdictionExtentsList
                .GroupBy(grp => grp.JurisdictionType)
                .Select(sel => sel.First())
                .OrderBy(ord => ord.JurisdictionType)
                .Select(typ => typ.JurisdictionType)
                .ToList();

            //get the list of counties
            var counties = _JurisdictionExtentsList
                .GroupBy(grp => grp.County)
                .Select(sel => sel.First())
                .OrderBy(ord => ord.County)
                .Select(typ => typ.County)
                .ToList();

            //Build the tree view
            foreach (var county in counties)
            {
                var cNode = _RegionalJurisdictionsTreeView.Nodes.Add(county);

                foreach (var jType in jurisdictionTypes)
                {
                    // The type node is added even when no jurisdiction matches it, so some type
                    // nodes stay empty.
                    var jtNode = cNode.Nodes.Add(jType);

                    var jurisdictionsInThisType = _JurisdictionExtentsList
                        .Where(j => j.JurisdictionType == jType && j.County == county).OrderBy(o => o.Name).ToList();
                    foreach (var jExtent in jurisdictionsInThisType)
                    {
                        var node = jtNode.Nodes.Add(jExtent.Name);
                        node.Tag = jExtent.Extent;
                        
                        //Set county tags
                        if (jExtent.JurisdictionType == "County")
                        {
                            // The county root takes the extent of its entry of type "County", so
                            // selecting the root itself zooms to the whole county.
                            cNode.Tag = jExtent.Extent;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Builds one top-level section per region kind ("JALLETEC Region", "Planning Region",
        /// "Prosperity Region", "TSC", "MPO"), followed by a "County" section, in that order.
        /// </summary>
        private void LoadStateJurisdictionTreeViewNodes()
        {
            //get the list of jurisdiction types, ordered by type
            var jurisdictionTypes = _JurisdictionExtentsList
                .GroupBy(grp => grp.JurisdictionType)
                .Select(sel => sel.First())
                .OrderBy(ord => ord.JurisdictionType)
                .Select(typ => typ.JurisdictionType)
                .ToList();

            #region Jurisdiction type is region
            string jurisType = "JALLETEC Region";
            // Keeps every entry that names a JALLETEC region except the region entries themselves;
            // the helper then places these under their region nodes.
            var jExtentsForRegion = _JurisdictionExtentsList
                .Where(j => j.JurisdictionType != jurisType && !j.JALLETECRegion.IsNullOrEmpty()).OrderBy(o => o.Name).ToList();
            LoadStateJurisdictionTreeViewNodes_Region(jurisType, jurisdictionTypes, jExtentsForRegion);

            jurisType = "Planning Region";
            jExtentsForRegion = _JurisdictionExtentsList
                .Where(j => j.JurisdictionType != jurisType && !j.PlanningRegion.IsNullOrEmpty()).OrderBy(o => o.Name).ToList();
            LoadStateJurisdictionTreeViewNodes_Region(jurisType, jurisdictionTypes, jExtentsForRegion);

            jurisType = "Prosperity Region";
            jExtentsForRegion = _JurisdictionExtentsList
                .Where(j => j.JurisdictionType != jurisType && !j.ProsperityRegion.IsNullOrEmpty()).OrderBy(o => o.Name).ToList();
            LoadStateJurisdictionTreeViewNodes_Region(jurisType, jurisdictionTypes, jExtentsForRegion);

            jurisType = "TSC";
            jExtentsForRegion = _JurisdictionExtentsList
                .Where(j => j.JurisdictionType != jurisType && !j.TSC.IsNullOrEmpty()).OrderBy(o => o.Name).ToList();
            LoadStateJurisdictionTreeViewNodes_Region(jurisType, jurisdictionTypes, jExtentsForRegion);

            jurisType = "MPO";
            jExtentsForRegion = _JurisdictionExtentsList
                .Where(j => j.JurisdictionType != jurisType && !j.MPO.IsNullOrEmpty()).OrderBy(o => o.Name).ToList();
            LoadStateJurisdictionTreeViewNodes_Region(jurisType, jurisdictionTypes, jExtentsForRegion);
            #endregion

            // Entries with a null or empty County are left out of the County section.
            var counties = _JurisdictionExtentsList.Where(c => !c.County.IsNullOrEmpty())
                .GroupBy(grp => grp.County)
                .Select(sel => sel.First())
                .OrderBy(ord => ord.County)
                .Select(typ => typ.County)
                .ToList();

            var countyNode = _RegionalJurisdictionsTreeView.Nodes.Add("County");
            foreach (var county in counties)
            {
                var cNode = countyNode.Nodes.Add(county);

                foreach (var jType in jurisdictionTypes)
                {

                    var jurisdictionsInThisType = _JurisdictionExtentsList
                        .Where(j => j.JurisdictionType == jType && j.County == county)
                        .OrderBy(o => o.Name).ToList();

                    // Unlike the regional layout, a type node is added only when the county has at
                    // least one entry of that type.
                    if (jurisdictionsInThisType.Count > 0)
                    {
                        var jtNode = cNode.Nodes.Add(jType);

                        foreach (var jExtent in jurisdictionsInThisType)
                        {
                            // Only entries whose MPO equals the empty string become leaves; a null
                            // MPO or any MPO name skips the entry, even though its type node was
                            // already added.
                            if (jExtent.MPO == "")
                            {
                                var node = jtNode.Nodes.Add(jExtent.Name);
                                node.Tag = jExtent.Extent;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one section node for jurisType with a tagged child per region of that type, and
        /// beneath each region its counties, then each county's cities and townships as tagged
        /// leaves.
        /// </summary>
        private void LoadStateJurisdictionTreeViewNodes_Region(string jurisType, List<string> jurisdictionTypes, List<JurisdictionExtent> jExtentsForRegion)
        {
            var jRegions = _JurisdictionExtentsList
                .Where(j => j.JurisdictionType == jurisType)
                .OrderBy(o => o.Name)
                .Select(typ => typ)
                .ToList();

            // The section node has no Tag, so selecting it does not zoom.
            var regionNode = _RegionalJurisdictionsTreeView.Nodes.Add(jurisType);

            //Region
            foreach (var jeRegion in jRegions)
            {
                var rNode = regionNode.Nodes.Add(jeRegion.Name);
                rNode.Tag = jeRegion.Extent;
                //County
                var jCounties = jExtentsForRegion
                    .Where(j => j.JurisdictionType == "County" &&
                        (j.JALLETECRegion == jeRegion.Name || j.PlanningRegion == jeRegion.Name ||
                        j.ProsperityRegion == jeRegion.Name || j.TSC == jeRegion.Name || j.MPO == jeRegion.Name))
                    .OrderBy(o => o.Name).ToList();

                foreach (var jeCounty in jCounties)
                {

                    // Cities and townships are matched to the county by their County field equal
                    // to the county entry's Name.
                    var jCities = jExtentsForRegion
                            .Where(j => j.JurisdictionType == "City" && j.County == jeCounty.Name)
                            .OrderBy(o => o.Name).ToList();

                    var jTwnshp = jExtentsForRegion
                        .Where(j => j.JurisdictionType == "Township" && j.County == jeCounty.Name)
                        .OrderBy(o => o.Name).ToList();

                    // Cities come first and townships after them, each sorted by name, directly
                    // under the county node with no type grouping node.
                    var cNode = rNode.Nodes.Add(jeCounty.Name);
                    cNode.Tag = jeCounty.Extent;

                    if (jCities.Count > 0)
                    {
                        //City
                        foreach (var jeCity in jCities)
                        {
                            var cityNode = cNode.Nodes.Add(jeCity.Name);
                            cityNode.Tag = jeCity.Extent;
                        }
                    }

                    if (jTwnshp.Count > 0)
                    {
                        //Township
                        foreach (var jeCity in jTwnshp)
                        {
                            var cityNode = cNode.Nodes.Add(jeCity.Name);
                            cityNode.Tag = jeCity.Extent;
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Depth-first pre-order walk: each node is tested, then its children, then its next
        /// sibling, so matches are listed top to bottom as in a fully expanded tree. The match is a
        /// case-insensitive substring test done by lowering both strings.
        /// </summary>
        private void SearchNodes(string searchText, TreeNode startNode)
        {
            try
            {
                while (startNode != null)
                {
                    if (startNode.Text.ToLower().Contains(searchText.ToLower()))
                    {
                        _CurrentNodeMatches.Add(startNode);
                    }

                    if (startNode.Nodes.Count != 0)
                    {
                        SearchNodes(searchText, startNode.Nodes[0]);
                    }


                    startNode = startNode.NextNode;
                }
            }
            catch (Exception e)
            {
                // An exception ends only the sibling walk in which it happened; matches found
                // before it are kept and the caller's walk goes on.
                CommonUtils.DisplayException(e, this);
            }
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    //prevent event handler crash
                    if (_Viewer != null && !_Viewer.IsDisposed)
                    {
                        // Detaching the handler stops the viewer from calling back into this form
                        // once it is disposed.
                        _Viewer.VisibleExtentChange -= Viewer_VisibleExtentChange;
                    }

                    _Viewer = null;
                    // After this the AfterSelect handler finds _ViewManager null and returns
                    // early.
                    _ViewManager = null;

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
            }
            finally
            {
                // Runs even if the cleanup above throws, so the base form is always disposed.
                base.Dispose(disposing);
            }
        }
        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private ToolTip _ToolTips;
        private TableLayoutPanel _TableLayoutPanel;
        private DataGridView _JurisdictionsDataGridView;
        private DataGridViewTextBoxColumn _JurisdictionTypeColumn;
        private DataGridViewTextBoxColumn _JurisdictionNameColumn;
        private TreeView _RegionalJurisdictionsTreeView;
        private SearchTextBox _SearchTextBox;

        /// <summary>
        /// Lays out the grid in row 0, the search box in row 1 and the tree in row 2; Form_Shown
        /// later hides either the grid or the tree and changes the row size types.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this._ToolTips = new System.Windows.Forms.ToolTip(this.components);
            this._JurisdictionsDataGridView = new System.Windows.Forms.DataGridView();
            this._JurisdictionTypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._JurisdictionNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._RegionalJurisdictionsTreeView = new System.Windows.Forms.TreeView();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SearchTextBox = new DALRINOR.WinForms.Controls.SearchTextBox();
            ((System.ComponentModel.ISupportInitialize)(this._JurisdictionsDataGridView)).BeginInit();
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _JurisdictionsDataGridView
            // 
            this._JurisdictionsDataGridView.AllowUserToAddRows = false;
            this._JurisdictionsDataGridView.AllowUserToDeleteRows = false;
            this._JurisdictionsDataGridView.AllowUserToResizeColumns = false;
            this._JurisdictionsDataGridView.AllowUserToResizeRows = false;
            this._JurisdictionsDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._JurisdictionsDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._JurisdictionsDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._JurisdictionsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._JurisdictionsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._JurisdictionTypeColumn,
            this._JurisdictionNameColumn});
            this._JurisdictionsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._JurisdictionsDataGridView.Location = new System.Drawing.Point(3, 3);
            this._JurisdictionsDataGridView.MultiSelect = false;
            this._JurisdictionsDataGridView.Name = "_JurisdictionsDataGridView";
            this._JurisdictionsDataGridView.ReadOnly = true;
            this._JurisdictionsDataGridView.RowHeadersVisible = false;
            this._JurisdictionsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._JurisdictionsDataGridView.Size = new System.Drawing.Size(295, 174);
            this._JurisdictionsDataGridView.TabIndex = 1;
            this._ToolTips.SetToolTip(this._JurisdictionsDataGridView, "Click any row to zoom to that jurisdiction\'s extents.");
            this._JurisdictionsDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._JurisdictionsDataGridView_CellClick);
            // 
            // _JurisdictionTypeColumn
            // 
            this._JurisdictionTypeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this._JurisdictionTypeColumn.DataPropertyName = "JurisdictionType";
            this._JurisdictionTypeColumn.HeaderText = "Type";
            this._JurisdictionTypeColumn.Name = "_JurisdictionTypeColumn";
            this._JurisdictionTypeColumn.ReadOnly = true;
            this._JurisdictionTypeColumn.Width = 56;
            // 
            // _JurisdictionNameColumn
            // 
            this._JurisdictionNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._JurisdictionNameColumn.DataPropertyName = "Name";
            this._JurisdictionNameColumn.HeaderText = "Name";
            this._JurisdictionNameColumn.Name = "_JurisdictionNameColumn";
            this._JurisdictionNameColumn.ReadOnly = true;
            // 
            // _RegionalJurisdictionsTreeView
            // 
            this._RegionalJurisdictionsTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._RegionalJurisdictionsTreeView.FullRowSelect = true;
            this._RegionalJurisdictionsTreeView.Location = new System.Drawing.Point(3, 209);
            this._RegionalJurisdictionsTreeView.Name = "_RegionalJurisdictionsTreeView";
            this._RegionalJurisdictionsTreeView.Size = new System.Drawing.Size(295, 175);
            this._RegionalJurisdictionsTreeView.TabIndex = 2;
            this._ToolTips.SetToolTip(this._RegionalJurisdictionsTreeView, "Click a jurisdiction to zoom to that jurisdiction\'s extents.");
            this._RegionalJurisdictionsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._RegionalJurisdictionsTreeView_AfterSelect);
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Controls.Add(this._JurisdictionsDataGridView, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._RegionalJurisdictionsTreeView, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._SearchTextBox, 0, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 3;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(301, 387);
            this._TableLayoutPanel.TabIndex = 1;
            // 
            // _SearchTextBox
            // 
            this._SearchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._SearchTextBox.Location = new System.Drawing.Point(3, 183);
            this._SearchTextBox.Name = "_SearchTextBox";
            this._SearchTextBox.SearchPrompt = "Search for Jurisdiction by Name";
            this._SearchTextBox.Size = new System.Drawing.Size(295, 20);
            this._SearchTextBox.TabIndex = 3;
            this._SearchTextBox.Search += new System.EventHandler(this._SearchTextBox_Search);
            // 
            // ZoomToJurisdictionForm
            // 
            this.AllowEndUserDocking = false;
            this.ClientSize = new System.Drawing.Size(301, 387);
            this.Controls.Add(this._TableLayoutPanel);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.Icon = global::VELVATEC.Roadsoft.Shared.Properties.Resources.zoom_jurisdiction_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ZoomToJurisdictionForm";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockRight;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TabText = "Zoom to Jurisdiction";
            this.Text = "Zoom to Jurisdiction";
            this.Shown += new System.EventHandler(this.Form_Shown);
            ((System.ComponentModel.ISupportInitialize)(this._JurisdictionsDataGridView)).EndInit();
            this._TableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
