using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// The surface subtypes and the treatments of their surface types (lost form, written from its callers):
    /// a list of each, and buttons that add or edit them through <see cref="SurfaceTypeDefinitionEditForm"/>.
    /// </summary>
    public class SurfaceTypeDefinitionForm : RSLDCBaseForm
    {
        /// <summary>The widths (feet) that the ton to square yard calculation of a treatment reads.</summary>
        public class TonToSqYdCalcData
        {
            public TonToSqYdCalcData(double roadWidth, double lsWidth, double rsWidth)
            {
                RoadWidth = roadWidth;
                LSWidth = lsWidth;
                RSWidth = rsWidth;
            }

            public double RoadWidth { get; set; }
            public double LSWidth { get; set; }
            public double RSWidth { get; set; }
        }

        // The actions of SurfaceTypeDefinitionEditForm (its own constants).
        private const int ADD_SURFACESUBTYPE = 1;
        private const int EDIT_SURFACESUBTYPE = 2;
        private const int ADD_TREATMENT = 3;
        private const int EDIT_TREATMENT = 4;

        private readonly ViewManager _ViewManager;
        private readonly DataGridView _SubtypeGrid;
        private readonly DataGridView _TreatmentGrid;

        public SurfaceTypeDefinitionForm(ViewManager viewManager)
        {
            _ViewManager = viewManager;
            Text = "Surface Type Definition";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(760, 520);

            _SubtypeGrid = NewGrid();
            // Moving to another subtype row reloads the treatments for that subtype's surface
            // type.
            _SubtypeGrid.SelectionChanged += (sender, e) => ShowTreatments();
            _TreatmentGrid = NewGrid();

            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(_SubtypeGrid);
            split.Panel1.Controls.Add(Buttons(Tuple.Create("Add Subtype...", (EventHandler)((s, e) => EditSubtype(ADD_SURFACESUBTYPE))),
                                              Tuple.Create("Edit Subtype...", (EventHandler)((s, e) => EditSubtype(EDIT_SURFACESUBTYPE)))));
            split.Panel2.Controls.Add(_TreatmentGrid);
            split.Panel2.Controls.Add(Buttons(Tuple.Create("Add Treatment...", (EventHandler)((s, e) => EditTreatment(ADD_TREATMENT))),
                                              Tuple.Create("Edit Treatment...", (EventHandler)((s, e) => EditTreatment(EDIT_TREATMENT)))));
            Controls.Add(split);
            // The lists are filled on Load rather than in the constructor, so errors are reported
            // with this form as owner.
            Load += (sender, e) => ShowSubtypes();
        }

        /// <summary>
        /// Read on each use, not cached.
        /// </summary>
        private bool Metric { get { return CoreDBUtils.CurrentFWVersionInfo.IsMetric; } }

        private bool IsRenteno { get { return _ViewManager.CurrentFrameworkIsRenteno; } }

        private SurfaceSubtype SelectedSubtype
        {
            // Null when no row is current or the current row is not a SurfaceSubtype.
            get { return _SubtypeGrid.CurrentRow == null ? null : _SubtypeGrid.CurrentRow.DataBoundItem as SurfaceSubtype; }
        }

        /// <summary>
        /// The grids are read-only with a single full-row selection; they only pick rows, and all
        /// editing goes through the edit form.
        /// </summary>
        private static DataGridView NewGrid()
        {
            return new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false
            };
        }

        /// <summary>
        /// Each tuple is a caption and its click handler; buttons appear in argument order.
        /// </summary>
        private static FlowLayoutPanel Buttons(params Tuple<string, EventHandler>[] buttons)
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            foreach (var b in buttons)
            {
                var button = new Button { Text = b.Item1, AutoSize = true };
                button.Click += b.Item2;
                panel.Controls.Add(button);
            }
            return panel;
        }

        private void ShowSubtypes()
        {
            try
            {
                // The cached lookup is reset first so subtypes added or changed in the edit form
                // appear.
                Lookups.ResetLookup(nameof(Lookups.SurfaceSubTypeLookup));
                _SubtypeGrid.DataSource = Lookups.SurfaceSubTypeLookup.ToList();
                // Treatments are reloaded here as well, whether or not the selection event fires
                // for the new data source.
                ShowTreatments();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void ShowTreatments()
        {
            try
            {
                var subtype = SelectedSubtype;
                // Treatments are fetched by surface type, so subtypes sharing a SurfTypeID show
                // the same list. With no subtype selected, the list is empty.
                _TreatmentGrid.DataSource = subtype == null ? null : OM.DAL.OMDAL.Treatment.GetTreatmentsBySurfaceType(subtype.SurfTypeID);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void EditSubtype(int action)
        {
            // Adding passes a null subtype; editing with no selected subtype does nothing.
            var subtype = action == ADD_SURFACESUBTYPE ? null : SelectedSubtype;
            if (action == EDIT_SURFACESUBTYPE && subtype == null)
                return;
            using (var form = new SurfaceTypeDefinitionEditForm(Metric, IsRenteno, action, subtype))
            {
                form.ShowDialog(this);
            }
            // The list is reloaded after the dialog, whether it was confirmed or cancelled.
            ShowSubtypes();
        }

        private void EditTreatment(int action)
        {
            var subtype = SelectedSubtype;
            // Adding and editing both need a subtype, because a new treatment takes its
            // SurfTypeID.
            if (subtype == null)
                return;
            Treatment treatment;
            if (action == ADD_TREATMENT)
                treatment = new Treatment("", "", 0, 0, 0, 0, 0, 0, false, "", "", 0, 0, 0, 0, 0, 0, false) { SurfTypeID = subtype.SurfTypeID };
            else if (_TreatmentGrid.CurrentRow != null)
                treatment = (Treatment)_TreatmentGrid.CurrentRow.DataBoundItem;
            else
                return;

            // The widths are the selected subtype's defaults, cast to double.
            var ton = new TonToSqYdCalcData((double)subtype.DefaultRoadWidth, (double)subtype.DefaultLeftShoulderWidth, (double)subtype.DefaultRightShoulderWidth);
            using (var form = new SurfaceTypeDefinitionEditForm(Metric, IsRenteno, action, treatment, ton))
            {
                form.ShowDialog(this);
            }
            ShowTreatments();
        }
    }
}
