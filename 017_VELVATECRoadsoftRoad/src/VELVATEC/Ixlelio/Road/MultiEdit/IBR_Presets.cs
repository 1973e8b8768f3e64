/*
 * Lets the user set an IBR structure preset, a structure rating stamped with the editing user's
 * name, on many road segments at once. It follows the same sequence as the IBR multi-edit.
 * LoadBindingSource fills the binding source from a preset select procedure, and
 * PreloadMultiEditValues derives the surface flags, seeds a new IBRPreset from values all rows
 * share, and rebinds the grid. CanEdit refuses selections with paved or undefined surfaces, and
 * Save sends the segment IDs, structure rating and editor name to an update procedure.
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
    class IBR_Presets : MultiEditBase
    {
        private BindingSource _BindingSource = new BindingSource();
        private IBRPreset _IBR = new IBRPreset(0);
        private SurfaceSubtype _SurfaceSubType = new SurfaceSubtype();
        private bool _HasMultipleSurfaces;
        /// <summary>
        /// True when any distinct loaded sub-type is paved according to OM.IBR.IsPaved. It stays
        /// false until PreloadMultiEditValues runs, and CanEdit relies on it.
        /// </summary>
        private bool _HasPavementSurfaces;

        public bool HasMultipleSurfaces
        {
            get { return _HasMultipleSurfaces; }
        }

        public bool HasPavementSurfaces
        {
            get { return _HasPavementSurfaces; }
        }

        public OM.IBRPreset Rating
        {
            get { return _IBR; }
        }

        public OM.SurfaceSubtype SurfaceSubType
        {
            get { return _SurfaceSubType; }
        }

        /// <summary>
        /// Grid identifiers for the category and its two rows, valued 0 to 2 in declaration order.
        /// </summary>
        private enum Properties
        {
            Root,
            Structure,
            EditedBy
        }

        public IBR_Presets()
            : base()
        {
        }

        protected override BindingSource LoadBindingSource()
        {
            _BindingSource.DataSource = ExecuteMultiEditSelectStoredProcedure("dbo.ROAD_MultiEditSelect_IBR_Preset");
            return _BindingSource;
        }

        public override void PopulateSegmentsView(DataGridView dataGridView)
        {
            base.PopulateSegmentsView(dataGridView);

            dataGridView.Columns["SurfaceSubType"].Visible = false;
            dataGridView.Columns["SurfaceSubTypeDescription"].HeaderText = "Surface Type";
            dataGridView.Columns["RSMDate"].HeaderText = "Rating Date";
            dataGridView.Columns["StructureRating"].HeaderText = "Structure Rating";
            dataGridView.Columns["EditedBy"].HeaderText = "Edited By";
        }

        protected override void BindPropertyGridForEditing()
        {
            if (PropertyGrid == null)
            {
                return;
            }

            PropertyGrid.Clear();
            PropertyEnumerator rootCategoryEnumerator = PropertyGrid.AppendRootCategory(((int)Properties.Root),
                "IBR Structure Presets");

            PropertyGrid.AppendProperty(rootCategoryEnumerator, ((int)Properties.Structure), "Structure Rating",
                Rating, "StructureRating", "The Structure Rating for the segments.");

            // Each binding overwrites EditedBy with the signed-in user's name, replacing the value
            // PreloadMultiEditValues took from the rows. When PropertyGrid is null this line is
            // skipped and the preloaded name stays.
            Rating.EditedBy = CoreUtils.GlobalUserInfo.UserName;
            // The editor name is shown read-only, so only the structure rating can be changed in
            // the grid.
            PropertyGrid.AppendProperty(rootCategoryEnumerator, ((int)Properties.EditedBy), "Edited By",
                Rating, "EditedBy", "The name of the user setting the IBR presets.").
                SetPropertyReadOnly();
        }

        public override void PreloadMultiEditValues()
        {
            DataView dataView = (DataView)_BindingSource.DataSource;

            // The same preload rules apply as in IBR: no rows or a DBNull sub-type throws, and
            // only the first sub-type is kept in SurfaceSubType.
            List<int> surfaceSubTypes = dataView.ToTable().AsEnumerable().Select(r => int.Parse(r["SurfaceSubType"].ToString())).Distinct().ToList<int>();
            _SurfaceSubType = (SurfaceSubtype)OM.Lookups.SurfaceSubTypeLookup.GetByID(surfaceSubTypes[0]);
            // Every distinct sub-type is tested, not just the first one kept in SurfaceSubType, so
            // one paved segment is enough to set the flag.
            _HasPavementSurfaces = surfaceSubTypes.Any(s => (OM.IBR.IsPaved(OM.Lookups.SurfaceSubTypeLookup.GetByID(s))));
            _HasMultipleSurfaces = (surfaceSubTypes.Count > 1);

            // As in IBR, the structure rating is preloaded only when all rows share one value, and
            // is 0 otherwise.
            byte structureRating = 0;

            List<byte> structureRatings = dataView.ToTable().AsEnumerable().Select(r => byte.Parse(r["StructureRating"].ToString())).Distinct().ToList<byte>();
            if (structureRatings.Count == 1)
                structureRating = structureRatings[0];


            string editedBy = "";

            // EditedBy is compared as text. A DBNull cell becomes an empty string, so rows mixing
            // null and a name count as two values and leave editedBy empty.
            List<string> editedBys = dataView.ToTable().AsEnumerable().Select(r => r["EditedBy"].ToString()).Distinct().ToList<string>();
            if (editedBys.Count == 1)
                editedBy = editedBys[0];


            // Same swap as in IBR: detach from the old preset, seed the new one, then attach, so
            // the seeding raises no change events here.
            if (_IBR != null) { _IBR.PropertyChanged -= new PropertyChangedEventHandler(_IBR_PropertyChanged); }
            _IBR = new IBRPreset(0);
            _IBR.StructureRating = (OM.IBRRatings)structureRating;
            _IBR.EditedBy = editedBy;
            _IBR.Date = DateTime.Now.Date;
            _IBR.PropertyChanged += new PropertyChangedEventHandler(_IBR_PropertyChanged);



            BindPropertyGridForEditing();
        }

        public override bool CanEdit(out string message)
        {
            if (!base.CanEdit(out message))
                return false;


            // A row whose cell index 7 holds 30 brings the same refusal as a paved sub-type; every
            // grid row is checked before the message is built.
            bool hasSealcoat = false;
            foreach (DataGridViewRow row in Grid.Rows)
            {
                if (int.Parse(row.Cells[7].Value.ToString()) == 30)
                    hasSealcoat = true;
            }

            if (HasPavementSurfaces || hasSealcoat)
            {
                if (message.Length > 0)
                    message += "\n";

                message += "The current selection of segments has paved surface types which prevents updating IBR Presets.";
            }
            
            // Each problem is appended rather than returned at once, so both messages can appear,
            // separated by a newline. Any message text, including text from base.CanEdit, makes
            // the result false.
            if (((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Select(r => int.Parse(r["SurfaceSubType"].ToString())).Distinct().Any(s => (OM.Lookups.SurfaceSubTypeLookup.GetByID(s) as EnhancedLookupValue) == (OM.SurfaceSubtype.UndefinedValue as EnhancedLookupValue)))
            {
                if (message.Length > 0)
                    message += "\n";

                message += "You must define a Surface Type for the selected segments before adding IBR_Presets.";
            }

            return (message.Length <= 0);
        }

        public override bool RequiredFieldsFilled(out string message, out string caption)
        {
            // Only the structure rating is required; EditedBy and the date are not checked.
            if (Rating.StructureRating == OM.IBRRatings.Undefined)
            {
                message = "Rating cannot be undefined";
                caption = "Invalid Rating";
                return false;
            }

            message = "";
            caption = "";
            return true;
        }

        /// <summary>
        /// Saves the changes to the selected segments.
        /// </summary>
        /// <returns>true if successful</returns>
        public override bool Save()
        {
            List<object> cmdparams = new List<object>();

            // The ID of each loaded row is packed into an XML string as in IBR, then sent with the
            // structure rating as a byte and the editor name.
            string segmentRowIDs = SharedUtils.CreateXmlIDString((IEnumerable<int>)((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int)r["ID"]).ToList(), "Segments", "SegmentID");

            cmdparams.Add("@IDs");
            cmdparams.Add(segmentRowIDs);

            cmdparams.Add("@StructureRating");
            cmdparams.Add((byte)_IBR.StructureRating);

            cmdparams.Add("@EditedBy");
            cmdparams.Add(_IBR.EditedBy);

            Save("dbo.ROAD_MultiEditUpdate_IBR_Presets", cmdparams.ToArray());

            return true;
        }

        private void _IBR_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }
    }
}
