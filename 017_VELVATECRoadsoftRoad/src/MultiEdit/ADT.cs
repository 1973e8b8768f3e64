/*
 * Adds one new average daily traffic record, with date, count and actual flag, to many road
 * segments at once. Rows come from a select procedure into the binding source.
 * PreloadMultiEditValues does not prefill from those rows: it starts from an empty ADT object and
 * notes whether any segment uses the Traffic Count Module. The grid shows the object's fields as
 * button rows, AddADT edits a clone through a form, and Save passes the result with every loaded
 * segment ID to an update procedure.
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
    internal class ADT : MultiEditBase
    {
        #region Enumerations
        /// <summary>
        /// Grid IDs. The three ADT rows share PROPERTY__ADT, so a click on any of them runs AddADT.
        /// </summary>
        private enum PROPERTY_IDS
        {
            CATEGORY__ROOT,
            PROPERTY__ADT
        }

        #endregion

        #region Variables
        /// <summary>
        /// Set during preload. It is true if any loaded segment uses the Traffic Count Module, and
        /// it blocks AddADT.
        /// </summary>
        private bool _HasTCountStation;
        private BindingSource _BindingSource = new BindingSource();
        /// <summary>
        /// Starts with no PropertyChanged handler; preload replaces it with a subscribed object.
        /// </summary>
        private OM.ADT _TrafficCount = new OM.ADT(0);
        #endregion

        #region Properties

        public bool HasTCountStation
        {
            get { return _HasTCountStation; }
        }

        public OM.ADT TrafficCount
        {
            get { return _TrafficCount; }
        }
        #endregion
        #region Constructors
        public ADT()
        {
        }
        #endregion

        protected override BindingSource LoadBindingSource()
        {
            _BindingSource.DataSource = ExecuteMultiEditSelectStoredProcedure("dbo.ROAD_MultiEditSelect_ADT");
            return _BindingSource;
        }


        public override void PopulateSegmentsView(DataGridView dataGridView)
        {
            base.PopulateSegmentsView(dataGridView);

            // These column names must match those returned by the select procedure.
            dataGridView.Columns["LatestADT"].HeaderText = "Last ADT";
            dataGridView.Columns["LatestADT_Date"].HeaderText = "Date";
            dataGridView.Columns["HasTCountStation"].HeaderText = "Uses TCount Mod";
        }

        protected override void BindPropertyGridForEditing()
        {
            var cat = PropertyGrid.AppendRootCategory((int)PROPERTY_IDS.CATEGORY__ROOT, "Average Daily Traffic");
            PropertyGrid.AppendProperty(cat, (int)PROPERTY_IDS.PROPERTY__ADT, "Date", TrafficCount, "Date", "Click the Edit button to add a new ADT record for all segments.").Property.Feel = PropertyGrid.GetRegisteredFeel("button");
            PropertyGrid.AppendProperty(cat, (int)PROPERTY_IDS.PROPERTY__ADT, "Count", TrafficCount, "Count", "Click the Edit button to add a new ADT record for all segments.").Property.Feel = PropertyGrid.GetRegisteredFeel("button");
            PropertyGrid.AppendProperty(cat, (int)PROPERTY_IDS.PROPERTY__ADT, "Actual", TrafficCount, "Actual", "Click the Edit button to add a new ADT record for all segments.").Property.Feel = PropertyGrid.GetRegisteredFeel("button");
        }

        protected override void BindPropertyGridEvents()
        {
            base.BindPropertyGridEvents();

            PropertyGrid.PropertyButtonClicked += _PropertyGrid_PropertyButtonClicked;
        }

        public override void UnBindPropertyGridEvents()
        {
            base.UnBindPropertyGridEvents();

            PropertyGrid.PropertyButtonClicked -= _PropertyGrid_PropertyButtonClicked;
        }
        private void _TrafficCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        public override void PreloadMultiEditValues()
        {
            // Runs only when there is no unsaved edit. A reload therefore keeps the values the
            // user entered and also keeps the earlier HasTCountStation result.
            if (!_TrafficCount.DataChanged)
            {
                if (_TrafficCount != null) _TrafficCount.PropertyChanged -= _TrafficCount_PropertyChanged;
                // A fresh record with count 0. The grid rows describe adding a new record, so
                // nothing is taken from the segments' existing values.
                _TrafficCount = new OM.ADT(0);
                _TrafficCount.PropertyChanged += _TrafficCount_PropertyChanged;


                // Each HasTCountStation cell must be a bool; a null cell makes the cast throw.
                _HasTCountStation = ((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Any(r => (bool)r["HasTCountStation"]);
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
            // Every loaded segment ID goes into one XML string, so the new record is written for
            // all of them.
            var ids = ((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int)r["ID"]).ToList();
            var idString = SharedUtils.CreateXmlIDString(ids, "Segments", "SegmentID");

            // Parameters alternate name then value in one flat array handed to the base Save.
            parameters.Add("@IDs");
            parameters.Add(idString);

            parameters.Add("@ADT");
            parameters.Add(_TrafficCount.Count);

            parameters.Add("@ADT_Date");
            parameters.Add(_TrafficCount.Date);

            parameters.Add("@Actual");
            parameters.Add(_TrafficCount.Actual);

            Save("dbo.ROAD_MultiEditUpdate_ADT", parameters.ToArray());

            return true;
        }


        private void _PropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            // Only the ADT ID is handled; clicks with any other ID are ignored.
            switch (e.PropertyEnum.Property.Id)
            {
                case (int)PROPERTY_IDS.PROPERTY__ADT:
                    AddADT();
                    break;
            }
        }

        private void AddADT()
        {
            if (HasTCountStation)
            {
                string message = "One or more segments have traffic counts entered in the Traffic Count Module. You will need to use the Traffic Count Module to add counts.";
                MessageBox.Show(null, message, "Multi-edit ADT", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // The form edits a clone, so cancelling leaves TrafficCount unchanged. Values are
            // copied back only when the form returns true.
            var clone = TrafficCount.Clone();
            if (!ADTEditForm.ShowForMultiEdit(clone, null)) return;

            // Copying onto the bound object lets any change notifications it raises reach the
            // panel through _TrafficCount_PropertyChanged.
            TrafficCount.Date = clone.Date;
            TrafficCount.Actual = clone.Actual;
            TrafficCount.Count = clone.Count;
        }
    }
}
