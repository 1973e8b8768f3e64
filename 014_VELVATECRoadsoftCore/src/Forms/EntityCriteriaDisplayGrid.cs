/*
 * Shows a collection of entities in a read-only data grid and filters it again whenever the
 * criteria applicator reports a change. Every filter pass starts from the collection given at
 * construction and replaces the grid's binding list with the result. Row selection keeps
 * SelectedItem current, and a double click raises EditSelectionRequested for the selected entity.
 * Errors in these handlers are shown to the user instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.Entity.Storage;
using DALRINOR.WinForms.Controls;
using static DALRINOR.WinForms.Controls.Utilities;

namespace VELVATEC.Roadsoft.Core.Forms
{
    /// <summary>
    ///     Generic control that allows for the display of a collection of entities and easy filtering
    ///     through a criteria builder.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class EntityCriteriaDisplayGrid<T> : Control
    {
        /// <summary>
        /// Source of the filtering; its CriteriaChanged event drives ApplyCriteriaBuilder.
        /// </summary>
        private readonly IEntityCriteriaApplicator<VisualHint.SmartPropertyGrid.Property> _CriteriaBuilder;
        /// <summary>
        /// The unfiltered collection, kept so that each filter pass starts from every entity rather
        /// than from the previous result.
        /// </summary>
        private readonly IEnumerable<T> _Entities;
        private SortableBindingList<T> _BindingList;
        private TableLayoutPanel _MainPanel;
        private DataGridView _ProjectsDataGridView;

        public EntityCriteriaDisplayGrid(IEnumerable<T> entities,
            IEntityCriteriaApplicator<VisualHint.SmartPropertyGrid.Property> criteriaBuilder)
        {
            // The binding list has to exist before MainPanel is built, because building the panel
            // creates the data grid, which binds to _BindingList at that moment.
            _BindingList = new SortableBindingList<T>(entities);
            _Entities = entities;
            _CriteriaBuilder = criteriaBuilder;
            criteriaBuilder.CriteriaChanged += CriteriaBuilder_CriteriaChanged;
            Controls.Add(MainPanel);
            // Columns come from attributes on T, since automatic column generation is turned off.
            ProjectsDataGridView.ConfigureColumnsByAttributes(typeof(T));
            Utilities.SetDataGridViewDefaults(ProjectsDataGridView);
        }

        /// <summary>
        /// The last entity selected in the grid; it keeps its value when the selection becomes
        /// empty.
        /// </summary>
        public T SelectedItem { get; private set; }

        private TableLayoutPanel MainPanel
        {
            get
            {
                if (_MainPanel == null)
                {
                    // Created on first access; the initializer reads ProjectsDataGridView, which
                    // creates and binds the grid.
                    _MainPanel = new TableLayoutPanel {Dock = DockStyle.Fill, Controls = {ProjectsDataGridView}};
                }

                return _MainPanel;
            }
        }


        private DataGridView ProjectsDataGridView
        {
            get
            {
                if (_ProjectsDataGridView == null)
                {
                    _ProjectsDataGridView = new DataGridView
                    {
                        ReadOnly = true,
                        AutoGenerateColumns = false,
                        AllowUserToAddRows = false,
                        AllowUserToDeleteRows = false,
                        AllowUserToResizeRows = false,
                        AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells,
                        ColumnHeadersHeight = 21,
                        Dock = DockStyle.Fill,
                        Location = new Point(268, 16),
                        Name = "_ProjectsDataGridView",
                        RowHeadersVisible = false,
                        RowHeadersWidth = 21,
                        RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing,
                        RowTemplate = {Height = 21},
                        SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                        Size = new Size(500, 250),
                        TabIndex = 26
                    };
                    _ProjectsDataGridView.CellMouseDoubleClick += ProjectsDataGridView_CellMouseDoubleClick;
                    _ProjectsDataGridView.SelectionChanged += ProjectsDataGridView_SelectionChanged;
                    // The grid is bound only once here; later filter results are attached by
                    // ApplyCriteriaBuilder.
                    _ProjectsDataGridView.DataSource = _BindingList;
                }

                return _ProjectsDataGridView;
            }
        }

        private void CriteriaBuilder_CriteriaChanged(object sender, EventArgs e)
        {
            ApplyCriteriaBuilder();
        }

        public event EventHandler EditSelectionRequested;

        public void ApplyCriteriaBuilder()
        {
            // A new sortable list is built from each filter result and set as the data source, so
            // the grid shows only the matching entities.
            var tbl = _CriteriaBuilder.FilterItems(_Entities);
            _BindingList = new SortableBindingList<T>(tbl);
            ProjectsDataGridView.DataSource = _BindingList;
        }

        private void ProjectsDataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (_ProjectsDataGridView.SelectedRows.Count > 0)
                {
                    // Only the first selected row counts; with full-row selection this is the row
                    // the user picked.
                    var me = (T)_ProjectsDataGridView.SelectedRows[0].DataBoundItem;
                    SelectedItem = me;
                }

                // The edit request is raised only once an item has been selected.
                if (SelectedItem != null)
                {
                    OnEditSelectionRequested();
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }


        private void ProjectsDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (_ProjectsDataGridView.SelectedRows.Count > 0)
                {
                    var me = (T)_ProjectsDataGridView.SelectedRows[0].DataBoundItem;
                    SelectedItem = me;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        protected virtual void OnEditSelectionRequested()
        {
            // Nothing is raised when no handler is attached.
            if (EditSelectionRequested != null)
            {
                EditSelectionRequested(this, EventArgs.Empty);
            }
        }
    }
}
