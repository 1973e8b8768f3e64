/*
 * Adds one PASER surface rating, with date and memo, to every selected segment in one step.
 * LoadBindingSource fills the binding source from a select procedure. PreloadMultiEditValues takes
 * the surface subtype from those rows and notes whether they are mixed, and
 * BindPropertyGridForEditing offers the pavement or non-pavement rating list by that subtype's
 * rating type. CanEdit and IsValid gather reasons to refuse the edit, two of them from validation
 * procedures using the chosen date and rating. Save writes through an update procedure and then
 * calls BRATETOR.RebuildBRATETOR_List for the same segments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.Curve;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Road.Properties;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Road.MultiEdit
{
    internal class SurfaceRating : MultiEditBase
    {
        private readonly BindingSource _BindingSource = new BindingSource();
        /// <summary>
        /// Starts as today's date with no time; PreloadMultiEditValues resets it to today on each
        /// load.
        /// </summary>
        private DateTime _Date = DateTime.Now.Date;
        private bool _HasMultipleSurfaces;
        private string _Memo;
        private PavementPaserRatings _Rating;
        /// <summary>
        /// Replaced by PreloadMultiEditValues; until then RatingType reads this blank instance.
        /// </summary>
        private SurfaceSubtype _SurfaceSubType = new SurfaceSubtype();

        private enum Properties
        {
            Root,
            Rating
        }

        public SurfaceRating()
        {
        }

        public DateTime Date
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _Date; }

            set
            {
                if (_Date != value)
                {
                    _Date = value;
                    OnPropertyChanged("Date");
                }
            }
        }

        /// <summary>
        /// Bound to the grid instead of Date; text that does not parse is ignored and Date keeps
        /// its value.
        /// </summary>
        public string DateString
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _Date.ToShortDateString(); }
            set
            {
                // TryParse writes d in both outcomes, so this starting value is never used.
                DateTime d = DateTime.Now;
                if (!DateTime.TryParse(value, out d))
                    return;

                Date = d;
            }
        }

        public bool HasMultipleSurfaces
        {
            get { return _HasMultipleSurfaces; }
        }

        [Editor(typeof(TextBoxEditor), typeof(UITypeEditor))]
        public string Memo
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _Memo; }

            set
            {
                if (_Memo != value)
                {
                    _Memo = value;
                    OnPropertyChanged("Memo");
                }
            }
        }

        /// <summary>
        /// Casts to and from the same _Rating field, so this and Rating are two views of one value;
        /// the grid binds the one that matches RatingType.
        /// </summary>
        public NonPavementPaserRatings NonPavementRating
        {
            get { return (NonPavementPaserRatings) Rating; }
            set { Rating = (PavementPaserRatings) value; }
        }

        public PavementPaserRatings Rating
        {
            get { return _Rating; }
            set
            {
                if (_Rating != value)
                {
                    _Rating = value;
                    OnPropertyChanged("Rating");
                }
            }
        }

        /// <summary>
        /// Picks the rating list in BindPropertyGridForEditing; with mixed surfaces it reflects
        /// only the first subtype loaded.
        /// </summary>
        public SurfaceSubtype.RatingType RatingType
        {
            get { return _SurfaceSubType.RatingTypeValue; }
        }

        public SurfaceSubtype SurfaceSubType
        {
            get { return _SurfaceSubType; }
        }

        protected override void BindPropertyGridForEditing()
        {
            var root = PropertyGrid.AppendRootCategory((int) Properties.Root, "Surface Rating");
            PropertyGrid.AppendProperty(root, (int) Properties.Root, "Date",
                this, "DateString", "The date the rating was taken.")
                .Property.Value.Validator = new PropertyValidatorSmallDateOnly();

            // Non-pavement subtypes get the NonPavementPaserRatings list; every other rating type
            // uses PavementPaserRatings.
            if (RatingType == SurfaceSubtype.RatingType.NonPavement)
            {
                PropertyGrid.AppendProperty(root, (int) Properties.Rating,
                    "Rating", this, "NonPavementRating", "The Paser Rating for the segments.");
            }
            else
            {
                PropertyGrid.AppendProperty(root, (int) Properties.Rating,
                    "Rating", this, "Rating", "The Paser Rating for the segments.");
            }
        }

        /// <summary>
        /// Each failing check appends one line to message, separated by newlines, and editing is
        /// allowed only when message ends empty; a base failure returns before the database checks
        /// run.
        /// </summary>
        public override bool CanEdit(out string message)
        {
            if (!base.CanEdit(out message))
                return false;


            if (HasMultipleSurfaces)
            {
                if (message.Length > 0)
                    message += "\n";
                message +=
                    "The current selection of segments has multiple surface types which prevents updating Rating.";
            }

            // This and the next check query the database with the current _Date and _Rating, so
            // their result depends on the values in effect when CanEdit is called.
            if (HasHistoryFromProject())
            {
                if (message.Length > 0)
                    message += "\n";
                message +=
                    "One or more segments in the selection already has a History record created via the Project Builder for this date.";
            }


            if (HasSameRatingOnSameDate())
            {
                if (message.Length > 0)
                    message += "\n";
                message +=
                    "One or more segments in the selection already has a history record with this rating and date.";
            }

            return message.Length <= 0;
        }

        /// <summary>
        /// Asks dbo.ROAD_MultiEditValidate_History for a count; only exactly 1 counts as a
        /// conflict, and a result that does not parse as an integer leaves count at 0, giving
        /// false.
        /// </summary>
        public bool HasHistoryFromProject()
        {
            int count = 0;
            List<object> param = new List<object>();
            var segmentIds = ((DataView) _BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int) r["ID"])
                .ToList();
            param.Add("@IDs");
            param.Add(SharedUtils.CreateXmlIDString(segmentIds, "Segments", "SegmentID"));
            param.Add("@RSMDate");
            // Only the date part is sent, so the time of day does not affect the match.
            param.Add(_Date.Date);
            int.TryParse(VELVATEC.Common.DB.DALUtils.Procs.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_MultiEditValidate_History",
                param.ToArray()).ToSafeString(), out count);
            return count == 1;
        }

        /// <summary>
        /// Same pattern as HasHistoryFromProject but also sends the current rating; true only when
        /// the procedure returns 1.
        /// </summary>
        public bool HasSameRatingOnSameDate()
        {
            var idString = SharedUtils.CreateXmlIDString(
                ((DataView) _BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int) r["ID"]).ToList(),
                "Segments", "SegmentID");

            var param = new List<object>();

            param.Add("@IDs");
            param.Add(idString);
            param.Add("@RSMDate");
            param.Add(_Date.Date);
            param.Add("@Rating");
            param.Add(_Rating);

            object o = VELVATEC.Common.DB.DALUtils.Procs.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_MultiEditValidate_Rating",
                param.ToArray());

            int c = 0;
            Int32.TryParse(o.ToSafeString(), out c);

            return c == 1;
        }

        public override bool IsValid(out string message)
        {
            if (!base.IsValid(out message))
                return false;

            // Fails when the subtype taken from the first row is the undefined value, since a
            // rating needs a surface type.
            if (SurfaceSubType == SurfaceSubtype.UndefinedValue)
            {
                if (message.Length > 0)
                    message += "\n";
                message +=
                    "You must define a Surface Type for the selected segments before adding a rating.";
            }

            return message.Length <= 0;
        }

        protected override BindingSource LoadBindingSource()
        {
            _BindingSource.DataSource = ExecuteMultiEditSelectStoredProcedure(
                "dbo.ROAD_MultiEditSelect_SurfaceRating");
            return _BindingSource;
        }

        public override void PopulateSegmentsView(DataGridView dataGridView)
        {
            base.PopulateSegmentsView(dataGridView);
            // Hides the subtype ID and labels the row columns as each segment's most recent
            // rating.
            dataGridView.Columns["SurfaceSubType"].Visible = false;
            dataGridView.Columns["Rating"].HeaderText = "Last Rating";
            dataGridView.Columns["RSMDate"].HeaderText = "Last Rating Date";
            dataGridView.Columns["SurfaceSubTypeDescription"].HeaderText = "Surface Type";
        }

        public override void PreloadMultiEditValues()
        {
            // Parses each row's SurfaceSubType text as an int; the distinct values decide the
            // subtype used for the rating.
            var distinctSurfaceTypes = ((DataView) _BindingSource.DataSource).ToTable().AsEnumerable()
                .Select(r => int.Parse(r["SurfaceSubType"].ToString()))
                .Distinct().ToList();

            // The first distinct ID is used even when several exist; CanEdit then refuses through
            // HasMultipleSurfaces. An empty row set makes this index throw
            // ArgumentOutOfRangeException.
            _SurfaceSubType = Lookups.SurfaceSubTypeLookup.GetByID(distinctSurfaceTypes[0]);

            _HasMultipleSurfaces = distinctSurfaceTypes.Count > 1;

            // Resets the date so each load starts from today.
            _Date = DateTime.Now.Date;
        }

        public override bool Save()
        {
            if (!DataChanged) return false;

            var IDs = ((DataView) _BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int) r["ID"])
                .ToList();
            var param = new List<object>();
            param.Add("@IDs");
            param.Add(SharedUtils.CreateXmlIDString(IDs, "Segments", "SegmentID"));
            param.Add("@RSMDate");
            // Unlike the validation calls, the full _Date value is sent here rather than
            // _Date.Date.
            param.Add(_Date);
            param.Add("@SurfaceSubType");
            param.Add(_SurfaceSubType.ID);
            param.Add("@Rating");
            // The rating enum is sent as a short.
            param.Add((short) _Rating);
            param.Add("@EditedBy");
            param.Add(CoreUtils.GlobalUserInfo.UserName);
            param.Add("@Memo");
            param.Add(_Memo.ToSafeString());


            Save("dbo.ROAD_MultiEditUpdate_SurfaceRating", param.ToArray());
            // Called only after the update call returns, with this session's ID and the same
            // segment IDs.
            BRATETOR.RebuildBRATETOR_List(SessionID, IDs, false);
            return true;
        }
    }
}
