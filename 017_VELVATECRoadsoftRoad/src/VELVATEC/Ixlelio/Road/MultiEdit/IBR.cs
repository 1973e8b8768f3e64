/*
 * Lets the user set one Inventory Based Rating (a date plus width, drainage and structure ratings)
 * on many road segments at once. LoadBindingSource fills the shared binding source from a select
 * procedure. PreloadMultiEditValues then reads that data to pick the surface sub-type, seeds a
 * fresh OM.IBR with any rating that all rows share, and rebinds the property grid to it. CanEdit
 * and RequiredFieldsFilled gate the edit, and Save sends the segment IDs and the edited ratings to
 * an update procedure. LoadBindingSource must run before the other data methods, because they cast
 * its DataSource to a DataView.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using VELVATEC.Roadsoft.Core;
using DALRINOR.SmartPropertyGrid;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace VELVATEC.Roadsoft.Road.MultiEdit
{
    class IBR : MultiEditBase
    {
        /// <summary>
        /// Holds the rows loaded by LoadBindingSource; PreloadMultiEditValues, CanEdit and Save all
        /// read its DataSource back as a DataView.
        /// </summary>
        private BindingSource _BindingSource = new BindingSource();
        /// <summary>
        /// The rating being edited. PreloadMultiEditValues replaces it with a new instance, so a
        /// reference taken earlier from Rating no longer sees edits.
        /// </summary>
        private OM.IBR _IBR = new OM.IBR(0);
        private OM.SurfaceSubtype _SurfaceSubType = new OM.SurfaceSubtype();
        /// <summary>
        /// True when the loaded rows span more than one distinct surface sub-type; only
        /// PreloadMultiEditValues sets it.
        /// </summary>
        private bool _HasMultipleSurfaces;

        public bool HasMultipleSurfaces
        {
            get { return _HasMultipleSurfaces; }
        }

        public OM.IBR Rating
        {
            get { return _IBR; }
        }

        /// <summary>
        /// Re-raises each change on the edited rating under the same property name, so listeners on
        /// this multi-edit see edits made through the property grid.
        /// </summary>
        void _IBR_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        public OM.SurfaceSubtype SurfaceSubType
        {
            get { return _SurfaceSubType; }
        }

        /// <summary>
        /// Identifiers handed to the property grid for the category and each row; declaration order
        /// gives them the values 0 to 4.
        /// </summary>
        private enum PROPERTY_IDS
        {
            CATEGORY__ROOT,
            PROPERTY__DATE,
            PROPERTY__WIDTH_RATING,
            PROPERTY__DRAINAGE_RATING,
            PROPERTY__STRUCTURE_RATING
        }

        public IBR()
            : base()
        {
        }

        protected override BindingSource LoadBindingSource()
        {
            _BindingSource.DataSource = ExecuteMultiEditSelectStoredProcedure("dbo.ROAD_MultiEditSelect_IBR");
            return _BindingSource;
        }

        public override void PopulateSegmentsView(DataGridView dataGridView)
        {
            base.PopulateSegmentsView(dataGridView);

            // These names must match columns returned by the select procedure; the column
            // collection's string indexer yields null for an unknown name, and setting a member on
            // that null throws.
            dataGridView.Columns["SurfaceSubType"].Visible = false;
            dataGridView.Columns["SurfaceSubTypeDescription"].HeaderText = "Surface Type";
            dataGridView.Columns["RSMDate"].HeaderText = "Rating Date";
            dataGridView.Columns["WidthRating"].HeaderText = "Width Rating";
            dataGridView.Columns["DrainageRating"].HeaderText = "Drainage Rating";
            dataGridView.Columns["StructureRating"].HeaderText = "Structure Rating";

        }

        protected override void BindPropertyGridForEditing()
        {
            // Without a grid nothing is bound, but the rating still holds its preloaded values.
            if (PropertyGrid == null)
            {
                return;
            }

            // Clearing first lets this run again after the rating object is replaced, without
            // leaving rows bound to the old instance.
            PropertyGrid.Clear();

            PropertyEnumerator rootCategoryEnumerator =
            PropertyGrid.AppendRootCategory((int)PROPERTY_IDS.CATEGORY__ROOT, "Inventory Based Rating");
            // Each row is bound by member name to Rating, so the grid edits the current _IBR
            // directly.
            PropertyGrid.AppendProperty(rootCategoryEnumerator, (int)PROPERTY_IDS.PROPERTY__DATE, "Date", Rating,
                "Date", "The date the rating was taken.");

            PropertyGrid.AppendProperty(rootCategoryEnumerator, (int)PROPERTY_IDS.PROPERTY__WIDTH_RATING, "Width Rating", Rating,
                "WidthRating", "The Width Rating for the segments.");
            PropertyGrid.AppendProperty(rootCategoryEnumerator, (int)PROPERTY_IDS.PROPERTY__DRAINAGE_RATING, "Drainage Rating", Rating,
                "DrainageRating", "The Drainage Rating for the segments.");
            PropertyGrid.AppendProperty(rootCategoryEnumerator, (int)PROPERTY_IDS.PROPERTY__STRUCTURE_RATING, "Structure Rating", Rating,
                "StructureRating", "The Structure Rating for the segments.");
        }

        public override void PreloadMultiEditValues()
        {
            DataView dataView = (DataView)_BindingSource.DataSource;

            // Parsing through ToString throws FormatException on a DBNull sub-type, and indexing
            // [0] throws when no rows are loaded. Only the first distinct sub-type is kept in
            // SurfaceSubType.
            List<int> surfaceSubTypes = dataView.ToTable().AsEnumerable().Select(r => int.Parse(r["SurfaceSubType"].ToString())).Distinct().ToList<int>();
            _SurfaceSubType = (SurfaceSubtype)OM.Lookups.SurfaceSubTypeLookup.GetByID(surfaceSubTypes[0]);
            _HasMultipleSurfaces = (surfaceSubTypes.Count > 1);

            // A rating keeps a value only when every row agrees on it. For example, width ratings
            // 3, 3, 3 preload 3, while 2 and 4 leave width at 0. byte.Parse fails on an empty cell
            // or a value above 255, just as the sub-type parse does.
            byte widthRating = 0;
            byte drainageRating = 0;
            byte structureRating = 0;

            List<byte> widthRatings = dataView.ToTable().AsEnumerable().Select(r => byte.Parse(r["WidthRating"].ToString())).Distinct().ToList<byte>();
            if (widthRatings.Count == 1)
                widthRating = widthRatings[0];

            List<byte> drainageRatings = dataView.ToTable().AsEnumerable().Select(r => byte.Parse(r["DrainageRating"].ToString())).Distinct().ToList<byte>();
            if (drainageRatings.Count == 1)
                drainageRating = drainageRatings[0];

            List<byte> structureRatings = dataView.ToTable().AsEnumerable().Select(r => byte.Parse(r["StructureRating"].ToString())).Distinct().ToList<byte>();
            if (structureRatings.Count == 1)
                structureRating = structureRatings[0];

            // The handler is detached from the discarded rating and attached to the new one only
            // after its fields are set, so the seeding assignments raise no change events through
            // this class.
            if (_IBR != null) { _IBR.PropertyChanged -= new PropertyChangedEventHandler(_IBR_PropertyChanged); }
            _IBR = new OM.IBR(0);
            _IBR.WidthRating = (OM.IBRRatings)widthRating;
            _IBR.DrainageRating = (OM.IBRRatings)drainageRating;
            _IBR.StructureRating = (OM.IBRRatings)structureRating;
            // The date defaults to today with the time part dropped.
            _IBR.Date = DateTime.Now.Date;
            _IBR.PropertyChanged += new PropertyChangedEventHandler(_IBR_PropertyChanged);

            // Rebinding is needed because the grid rows still point at the rating object that was
            // just replaced.
            BindPropertyGridForEditing();
        }

        public override bool CanEdit(out string message)
        {
            if (!base.CanEdit(out message))
                return false;

            // Each row's value in cell index 7 is looked up among the keys of SubsurfaceToSurface,
            // and the mapped value must be 32 or 33 for the check to go on. Any other value
            // returns false at that row with the paved-surface message. The starting value 30
            // fails that test, so a first row whose cell matches no key is rejected.
            int surfaceType = 30;
            int surfaceTypeRow;
            foreach (DataGridViewRow row in Grid.Rows)
            {
                foreach (KeyValuePair<int, int> st in SubsurfaceToSurface)
                {
                    if (int.Parse(row.Cells[7].Value.ToString()) == st.Key)
                    {
                        surfaceType = st.Value;
                    }
                }
                surfaceTypeRow = surfaceType;
                if ((surfaceTypeRow != 32) && (surfaceTypeRow != 33))
                {
                    message = "The current selection of segments has paved surface types which prevents updating IBR";
                    return false;
                }
            }
            // Any loaded sub-type that resolves to the undefined surface sub-type adds this
            // message. The method returns true only when message is still empty, so text left by
            // base.CanEdit also blocks the edit.
            if (((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Select(r => int.Parse(r["SurfaceSubType"].ToString())).Distinct().Any(s => (OM.Lookups.SurfaceSubTypeLookup.GetByID(s) as EnhancedLookupValue) == (OM.SurfaceSubtype.UndefinedValue as EnhancedLookupValue)))
            {
                if (message.Length > 0)
                    message += "\n";

                message += "You must define a Surface Type for the selected segments before adding IBR.";
            }

            return (message.Length <= 0);
        }

        public override bool RequiredFieldsFilled(out string message, out string caption)
        {
            // Names of ratings still Undefined are gathered in a fixed order and joined into one
            // sentence; the date is not checked here.
            List<string> requiredValues = new List<string>();

            if (Rating.WidthRating == OM.IBRRatings.Undefined)
                requiredValues.Add("Width Rating");
            if (Rating.DrainageRating == OM.IBRRatings.Undefined)
                requiredValues.Add("Drainage Rating");
            if (Rating.StructureRating == OM.IBRRatings.Undefined)
                requiredValues.Add("Structure Rating");

            switch (requiredValues.Count)
            {
                case 1:
                    message = requiredValues[0] + " cannot be undefined.";
                    caption = "Invalid Rating";
                    return false;
                // For example, undefined width and structure ratings give "Width Rating and
                // Structure Rating cannot be undefined."
                case 2:
                    message = requiredValues[0] + " and " + requiredValues[1] + " cannot be undefined.";
                    caption = "Invalid Rating";
                    return false;
                case 3:
                    message = requiredValues[0] + ", " + requiredValues[1] + ", and " + requiredValues[2] + " cannot be undefined.";
                    caption = "Invalid Rating";
                    return false;
                default:
                    message = "";
                    caption = "";
                    return true;
            }
        }

        /// <summary>
        /// Saves the changes to the selected segments.
        /// </summary>
        /// <returns>true if successful</returns>
        public override bool Save()
        {
            List<object> cmdparams = new List<object>();

            // The ID of every row in the loaded data is packed into an XML string by
            // SharedUtils.CreateXmlIDString, with the element names Segments and SegmentID.
            string segmentRowIDs = SharedUtils.CreateXmlIDString((IEnumerable<int>)((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int)r["ID"]).ToList(), "Segments", "SegmentID");

            // Parameters are passed as alternating name and value entries; each rating enum is
            // sent as its byte value and the date without its time part.
            cmdparams.Add("@IDs");
            cmdparams.Add(segmentRowIDs);

            cmdparams.Add("@RatingDate");
            cmdparams.Add(_IBR.Date.Date);

            cmdparams.Add("@WidthRating");
            cmdparams.Add((byte)_IBR.WidthRating);
            cmdparams.Add("@DrainageRating");
            cmdparams.Add((byte)_IBR.DrainageRating);
            cmdparams.Add("@StructureRating");
            cmdparams.Add((byte)_IBR.StructureRating);

            Save("dbo.ROAD_MultiEditUpdate_IBR", cmdparams.ToArray());

            // True is returned once the base Save call comes back without throwing.
            return true;
        }
    }
}
