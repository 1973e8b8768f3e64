using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// The dockable list of the map annotations: one row per annotation; a double click or Edit
    /// raises EditPointEvent with the annotation's ID, Refresh reads the list again.
    /// </summary>
    public class MapAnnotationListForm : RSLDCBaseDockableForm
    {
        private readonly DataGridView _Grid;

        /// <summary>Raised when the user asks to edit the selected annotation.</summary>
        public event PointEventHandler EditPointEvent;

        public MapAnnotationListForm(MapAnnotationMapLayer layer, DRAROVEL_ViewerWnd viewer, SqlDBConnectionInfo connectionInfo)
        {
            Text = "Map Annotations";
            Width = 700;
            Height = 400;

            // AutoGenerateColumns is off, so only the columns added below are shown. Each binds by
            // DataPropertyName to the MapAnnotation property with the same name.
            _Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                AutoGenerateColumns = false
            };
            AddColumn("ID", "ID");
            AddColumn("Title", "Title");
            AddColumn("RoadName", "Road");
            AddColumn("PRNo", "PR");
            AddColumn("MP", "MP");
            AddColumn("Notes", "Notes");
            AddColumn("CreatedBy", "Created By");
            AddColumn("CreatedDate", "Created");
            // A row index of -1 is the header, so double-clicking a column header does not raise
            // EditPointEvent.
            _Grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) OnEditPoint(); };

            // With right-to-left flow the first button added, Refresh, sits at the right edge.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var refreshButton = new Button { Text = "Refresh", AutoSize = true };
            refreshButton.Click += (s, e) => LoadList();
            var editButton = new Button { Text = "Edit...", AutoSize = true };
            editButton.Click += (s, e) => OnEditPoint();
            buttons.Controls.Add(refreshButton);
            buttons.Controls.Add(editButton);

            // The fill-docked grid is added before the bottom-docked panel, so the panel takes its
            // strip first and the grid does not run under the buttons.
            Controls.Add(_Grid);
            Controls.Add(buttons);

            // The list is read on Load rather than in the constructor, so a failure is shown with
            // the form as owner.
            Load += (s, e) => LoadList();
        }

        private void AddColumn(string property, string header)
        {
            _Grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header, Name = property });
        }

        private void LoadList()
        {
            try
            {
                List<MapAnnotation> list = MapAnnotation.GetList();
                _Grid.DataSource = list;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void OnEditPoint()
        {
            // No row is current when the list is empty. The as-cast gives null for anything that
            // is not a MapAnnotation, and nothing is raised.
            var annotation = _Grid.CurrentRow == null ? null : _Grid.CurrentRow.DataBoundItem as MapAnnotation;
            if (annotation == null)
                return;
            EditPointEvent?.Invoke(new PointEventArgs(annotation.ID));
        }
    }
}
