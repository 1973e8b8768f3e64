/*
 * Edits the annual average daily traffic count, year and source of many road segments at once.
 * LoadBindingSource fills the binding source from a select procedure. PreloadMultiEditValues then
 * derives one traffic count object from those rows, and the property grid shows that object's
 * three fields as button rows. A button click edits a copy through a form, and Save writes the
 * final values to every loaded segment through an update procedure. PreloadMultiEditValues reads
 * the binding source, so LoadBindingSource must run before it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace VELVATEC.Roadsoft.Road.MultiEdit
{
    /// <summary>
    /// Handles the multi-edit AADT operations
    /// </summary>
    internal class AADT : MultiEditBase
    {
        #region Enumerations

        /// <summary>
        /// Property grid IDs that the click handler switches on. The three AADT rows share one ID,
        /// so a click on any of them opens the same editor.
        /// </summary>
        private enum Properties
        {
            Root,
            AADT
        }
        #endregion

        #region Variables
        /// <summary>
        /// Holds the DataView returned by the select procedure. Preload and Save both read their
        /// rows from it.
        /// </summary>
        private readonly BindingSource _BindingSource = new BindingSource();
        /// <summary>
        /// Placeholder until PreloadMultiEditValues replaces it; no PropertyChanged handler is
        /// attached to this first object.
        /// </summary>
        private OM.AADT _TrafficCount = new OM.AADT(0, 0, false, "");
        #endregion

        #region Properties
        public OM.AADT TrafficCount
        {
            get { return _TrafficCount; }
        }
        #endregion

        #region Constructors
        public AADT()
        {
        }
        #endregion

        #region Methods
        protected override void BindPropertyGridEvents()
        {
            base.BindPropertyGridEvents();

            PropertyGrid.PropertyButtonClicked += _PropertyGrid_PropertyButtonClicked;
        }

        protected override void BindPropertyGridForEditing()
        {
            var cat = PropertyGrid.AppendRootCategory((int)Properties.Root, "Annual Average Daily Traffic");
            // Each row binds to a property of TrafficCount and uses the button feel, so the rows
            // are edited through the button and EditAADT.
            PropertyGrid.AppendProperty(cat, (int)Properties.AADT, "Count", TrafficCount, "Count", "Click the Edit button to update the AADT info for all segments.").Property.Feel = PropertyGrid.GetRegisteredFeel("button");
            PropertyGrid.AppendProperty(cat, (int)Properties.AADT, "Year", TrafficCount, "Year", "Click the Edit button to update the AADT info for all segments.").Property.Feel = PropertyGrid.GetRegisteredFeel("button");
            PropertyGrid.AppendProperty(cat, (int)Properties.AADT, "Source", TrafficCount, "Source", "Click the Edit button to update the AADT source for all segments.").Property.Feel = PropertyGrid.GetRegisteredFeel("button");

        }

        private void EditAADT()
        {
            // The flag was set in preload when any loaded segment uses the Traffic Count Module;
            // in that case the user is told to use that module and nothing is edited here.
            if (TrafficCount.AADTFromTCountModule)
            {
                string message = "One or more segments have traffic counts entered in the Traffic Count Module. You will need to use the Traffic Count Module to edit AADT.";
                MessageBox.Show(null, message, "Multi-edit AADT", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // The form works on a copy, so a cancelled dialog leaves TrafficCount untouched. The
            // copy's module flag is false.
            var clone = new OM.AADT(TrafficCount.Count, TrafficCount.Year, false, TrafficCount.Source);
            if (!AADTEditForm.ShowForMultiEdit(clone,null)) return;

            // Values are copied back onto the bound object only after the form confirms. Any
            // change notifications it raises reach the panel through
            // _TrafficCount_PropertyChanged.
            TrafficCount.Count = clone.Count;
            TrafficCount.Year = clone.Year;
            TrafficCount.Source = clone.Source;
        }

        protected override BindingSource LoadBindingSource()
        {
            _BindingSource.DataSource = ExecuteMultiEditSelectStoredProcedure("dbo.ROAD_MultiEditSelect_AADT");
            return _BindingSource;
        }

        public override void PopulateSegmentsView(DataGridView dataGridView)
        {
            base.PopulateSegmentsView(dataGridView);

            // These column names come from the select procedure's result and must match it.
            dataGridView.Columns["AADT_Year"].HeaderText = "Year";
            dataGridView.Columns["AADT_Source"].HeaderText = "Source";
            dataGridView.Columns["HasTCountStation"].HeaderText = "Uses TCount Mod";
        }

        public override void PreloadMultiEditValues()
        {
            int count = 0;
            short value = 0;
            string source = "";

            var view = (DataView)_BindingSource.DataSource;
            // A field is prefilled only when all segments agree on it, and it stays 0 or empty
            // otherwise. For example, AADT values 500, 500 give 500, while 500, 700 give 0. Null
            // cells count as a value of their own and leave the field at its placeholder.
            // Non-numeric cells make the parse throw.
            var ints = view.ToTable().AsEnumerable().Select(r => r["AADT"] == DBNull.Value ? (int?)null : int.Parse(r["AADT"].ToString())).Distinct().ToList();
            if (ints.Count == 1 && ints[0].HasValue) count = ints[0].Value;


            // Years follow the same rule as counts: two rows with the same year give that year,
            // and a null year among them leaves 0.
            var shorts = view.ToTable().AsEnumerable().Select(r => r["AADT_Year"] == DBNull.Value ? (short?)null : short.Parse(r["AADT_Year"].ToString())).Distinct().ToList();
            if (shorts.Count == 1 && shorts[0].HasValue) value = shorts[0].Value;

            // ToString turns a null cell into an empty string, so null and empty sources count as
            // one value. When the sources differ, the field stays empty.
            var strings = view.ToTable().AsEnumerable().Select(r => r["AADT_Source"].ToString()).Distinct().ToList();
            if (strings.Count == 1) source = strings[0];

            // True when at least one segment uses the Traffic Count Module. Each cell must hold a
            // bool, because the cast fails on a null cell.
            bool hasTCount = view.ToTable().AsEnumerable().Any(r => (bool)r["HasTCountStation"]);
            // The object is replaced only while it has no unsaved change, so reloading the rows
            // keeps values the user already entered.
            if (!_TrafficCount.DataChanged)
            {
                // Detaches from the old object before replacing it, so the old object no longer
                // raises changes into this panel.
                if (_TrafficCount != null) _TrafficCount.PropertyChanged -= _TrafficCount_PropertyChanged;
                _TrafficCount = new OM.AADT(count, value, hasTCount, source);
                _TrafficCount.PropertyChanged += _TrafficCount_PropertyChanged;
            }


            // Rebuilds the grid so its rows bind to the current TrafficCount object.
            if (PropertyGrid != null)
            {
                PropertyGrid.Clear();
                BindPropertyGridForEditing();
            }
        }

        public override bool Save()
        {
            //Check for changes first
            if (!DataChanged) return false;

            var parameters = new List<object>();
            // Every loaded segment ID goes into one XML string, so all segments get the same
            // count, year and source.
            var ids = ((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int)r["ID"]).ToList();
            var idString = SharedUtils.CreateXmlIDString(ids, "Segments", "SegmentID");

            // Parameters alternate name then value in one flat array handed to the base Save.
            parameters.Add("@IDs");
            parameters.Add(idString);

            parameters.Add("@AADT");
            parameters.Add(_TrafficCount.Count);

            parameters.Add("@AADT_Year");
            parameters.Add(_TrafficCount.Year);

            parameters.Add("@AADT_Source");
            parameters.Add(_TrafficCount.Source);

            Save("dbo.ROAD_MultiEditUpdate_AADT", parameters.ToArray());
            return true; 
        }

     
        public override void UnBindPropertyGridEvents()
        {
            base.UnBindPropertyGridEvents();

            PropertyGrid.PropertyButtonClicked -= _PropertyGrid_PropertyButtonClicked;
        }
        /// <summary>
        /// Only the AADT ID is handled; clicks with any other ID do nothing.
        /// </summary>
        private void _PropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            switch (e.PropertyEnum.Property.Id)
            {
                case (int)Properties.AADT:
                    EditAADT();
                    break;
            }
        }

        /// <summary>
        /// Re-raises the traffic count's change notifications as this panel's own, under the same
        /// property name.
        /// </summary>
        private void _TrafficCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }
        #endregion
    }
}
