/*
 * Adds one treatment history record to every selected road segment. PreloadMultiEditValues reads
 * the selected rows to find their shared surface subtype, whether the surfaces differ or are
 * undefined and whether any segment has history; it sets the date to today, loads the latest IBR
 * records and then rebuilds the grid, because both the treatments offered and the enum bound to
 * the rating row depend on the surface subtype. Choosing a treatment resets the rating to that
 * treatment's Reset value, and "does not affect rating" forces the rating to 0 and locks its row.
 * CanEdit runs local checks and two database checks; if it fails, UpdateControls disables the
 * grid. Save always writes every field and then rebuilds the BRATETOR list for the same segments.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.SmartPropertyGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Road.MultiEdit
{
	internal class Treatment : MultiEditBase
    {
        #region Private members

        private readonly BindingSource _BindingSource = new BindingSource();
        private DateTime _Date;
        private bool _DoesNotAffectRating;
        private bool _HasHistory;
        private List<OM.IBR> _LatestIBRHistory;
        /// <summary>
        /// True when the rows hold more than one distinct surface subtype or when the single
        /// subtype is the undefined value.
        /// </summary>
        private bool _HasMultipleSurfaces;
        private string _Memo;
        private PavementPaserRatings _Rating;
        /// <summary>
        /// Replaced in PreloadMultiEditValues by the lookup entry for the rows' subtype; its
        /// SurfTypeID selects the treatments offered in the grid.
        /// </summary>
        private SurfaceSubtype _SurfaceSubType = new SurfaceSubtype();
        private Road.OM.Treatment _Treatment;

        /// <summary>
        /// Row IDs for the grid, so the setters can find the Rating row through FindProperty.
        /// </summary>
        enum Properties
        {
            Root,
            Date,
            Rating,
            DoesNotAffectRating
        }
        #endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="Treatment"/> class.
		/// </summary>
		public Treatment()
		{
						
		}

        #region Public Properties

        public DateTime Date
        {
            get { return _Date; }
            set
            {
                if (_Date != value)
                {
                    _Date = value;
                    OnPropertyChanged(nameof(Date));
                }
            }
        }

        public bool DoesNotAffectRating
        {
            get { return _DoesNotAffectRating; }
            set
            {
                if (_DoesNotAffectRating != value)
                {
                    _DoesNotAffectRating = value;

                    using (new HushHelper(PropertyGrid))
                    {
                        var ratingProp = PropertyGrid.FindProperty((int)Properties.Rating);

                        if (_DoesNotAffectRating)
                        {
                            // Rating 0 is shown as "Not Rated", matching the label given to the
                            // true value in the grid.
                            Rating = 0; // NOT RATED

                            // Property is null when the grid holds no Rating row, for example
                            // before the grid has been bound.
                            if (ratingProp.Property != null)
                                ratingProp.SetPropertyReadOnly();
                        }
                        else
                        {
                            // When the flag is cleared, the rating returns to the selected
                            // treatment's Reset value; with no treatment selected it stays 0.
                            if (TreatmentValue != null)
                                Rating = (PavementPaserRatings)TreatmentValue.Reset;

                            if (ratingProp.Property != null)
                                PropertyGrid.EnableProperty(ratingProp);
                        }
                    }
                    OnPropertyChanged(nameof(DoesNotAffectRating));
                }
            }
        }

        public bool HasHistory
        {
            get { return _HasHistory; }
        }

        public bool HasMultipleSurfaces
        {
            get { return _HasMultipleSurfaces; }
        }

        public List<OM.IBR> LatestIBRHistory
        {
            get { return _LatestIBRHistory; }
        }

        [Editor(typeof(TextBoxEditor), typeof(UITypeEditor))]
        public string Memo
        {
            get { return _Memo; }
            set
            {
                if (_Memo != value)
                {
                    _Memo = value;
                    OnPropertyChanged(nameof(Memo));
                }
            }
        }

        /// <summary>
        /// This is the non pavement rating property for binding
        /// so we only need one property in the prooperty grid.
        /// </summary>
        public NonPavementPaserRatings NonPavementRating
        {
            // Both enums share their underlying values, so a value written through this property
            // reads back unchanged through Rating.
            get { return (NonPavementPaserRatings)Rating; }
            set { Rating = (PavementPaserRatings)value; }
        }

        public PavementPaserRatings Rating
        {
            get { return _Rating; }
            set
            {
                if (_Rating != value)
                {
                    _Rating = value;
                    OnPropertyChanged(nameof(Rating));
                }
            }
        }

        public SurfaceSubtype.RatingType RatingType
        {
            get { return _SurfaceSubType.RatingTypeValue; }
        }

        public SurfaceSubtype SurfaceSubType
        {
            get { return _SurfaceSubType; }
        }

        public Road.OM.Treatment TreatmentValue
        {
            get { return _Treatment; }
            set
            {
                if (_Treatment != value)
                {
                    _Treatment = value;

                    using (new HushHelper(PropertyGrid))
                    {
                        // Clearing the flag first unlocks the Rating row and, when it was set,
                        // restores the rating from the new treatment; the next line still sets the
                        // rating for the case where the flag was already false and its setter did
                        // nothing.
                        DoesNotAffectRating = false; // Reset to false
                        Rating = (PavementPaserRatings)_Treatment.Reset;

                        var ratingProp = PropertyGrid.FindProperty((int)Properties.Rating);

                        if (ratingProp.Property != null)
                        {
                            // Resurface treatments take their rating from Reset and lock the row;
                            // every other treatment leaves it editable.
                            if (_Treatment.Type == TreatmentType.Resurface.ToString())
                                ratingProp.SetPropertyReadOnly();
                            else
                                PropertyGrid.EnableProperty(ratingProp);
                        }
                    }

                    OnPropertyChanged(nameof(TreatmentValue));
                }
            }
        }

        #endregion

        #region Protected Overrides

        protected override void BindPropertyGridForEditing()
        {
            var categoryHandle = PropertyGrid.AppendRootCategory((int)Properties.Root, "Treatment");

            PropertyGrid.AppendProperty(categoryHandle, (int)Properties.Date, "Date", this, nameof(Date), "The date the treatment was done.");

            // Archived treatments are left out, and the list depends on SurfaceSubType, so this
            // method must run after the subtype is loaded.
            var treatments = new SortableBindingList<Road.OM.Treatment>(
                OM.DAL.OMDAL.Treatment.GetTreatmentsBySurfaceType(SurfaceSubType.SurfTypeID))
                .Where(t => !t.Archived).ToArray();

            PropertyGrid.AppendProperty(categoryHandle, (int)Properties.Date, "Treatment", this, nameof(TreatmentValue),
                                        "The treatment that was done.", new PropertyValueDisplayedAsAttribute(false, treatments));

            // Non-pavement and non-PASER surfaces bind the enum used for non-pavement ratings,
            // while the grid row id stays the same.
            if (RatingType == SurfaceSubtype.RatingType.NonPavement || RatingType == SurfaceSubtype.RatingType.NonPaser)
                PropertyGrid.AppendProperty(categoryHandle, (int)Properties.Rating, "Rating", this, nameof(NonPavementRating), "The Paser Rating for the segments.");
            else
                PropertyGrid.AppendProperty(categoryHandle, (int)Properties.Rating, "Rating", this, nameof(Rating), "The Paser Rating for the segments.");

            var dnarProp = PropertyGrid.AppendProperty(categoryHandle, (int)Properties.DoesNotAffectRating, "Treatment does not affect rating", this, nameof(DoesNotAffectRating),
                                                       "If true, the current rating for the segment(s) will not change, otherwise a rating will be inserted for the treatment.");

            // Replaces the labels shown for true and false on this row.
            dnarProp.Property.Value.ResetDisplayedValues("True (Rating: 0 - Not Rated)", "False");
        }

        public override bool CanEdit(out string message)
        {
            // If the base check fails, its message is returned with nothing added.
            if (!base.CanEdit(out message))
                return false;

            bool isValid = true;

            if (HasMultipleSurfaces)
            {
                // Every check runs and appends its own line, so the message lists all problems at
                // once rather than only the first.
                message += ((message.Length > 0) ? "\n" : "") + "The current selection of segments has multiple surface types which prevents adding a treatment.";
                isValid = false;
            }

            // This check and the next one run a stored procedure on each call.
            if (HasHistoryFromProject())
            {
                message += ((message.Length > 0) ? "\n" : "") + "One or more segments in the selection already has a History record created via the Project Builder for this date.";
                isValid = false;
            }

            if (HasSameTreatmentOnSameDate())
            {
                message += ((message.Length > 0) ? "\n" : "") + "One or more segments in the selection already has a history record with this treatment and date.";
                isValid = false;
            }

            // The check matches on part of the treatment name.
            if (TreatmentValue != null && TreatmentValue.Name.Contains("New Construction") && HasHistory)
            {
                message += ((message.Length > 0) ? "\n" : "") + "Treatment cannot be New Construction if one or more segments have Rating/Treatment History.";
                isValid = false;
            }

            return isValid;
        }

        public bool HasHistoryFromProject()
        {
            var data = new List<object>();

            string idXml = ((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int)r["ID"]).ToList().CreateXmlIDString("Segments", "SegmentID");

            data.Add("@IDs");
            data.Add(idXml);
            data.Add("@RSMDate");
            data.Add(_Date.Date);

            object val = Procs.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_MultiEditValidate_History", data.ToArray());

            int ret = 0;
            // Only a result that parses to 1 counts as a conflict; any other result, such as 0 or
            // text, gives false.
            int.TryParse(val.ToSafeString(), out ret);

            return ret == 1;
        }

        public bool HasSameTreatmentOnSameDate()
        {
            var data = new List<object>();

            string idXml = ((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int)r["ID"]).ToList().CreateXmlIDString("Segments", "SegmentID");

            data.Add("@IDs");
            data.Add(idXml);

            data.Add("@RSMDate");
            // The time part is dropped, so the check compares calendar dates only.
            data.Add(_Date.Date);

            data.Add("@Treatment");
            // The treatment is sent as its string form, not its ID.
            data.Add(_Treatment.ToSafeString());

            object val = Procs.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_MultiEditValidate_Treatment", data.ToArray());

            int ret = 0;
            int.TryParse(val.ToSafeString(), out ret);

            return ret == 1;
        }

        public override bool IsValid(out string message)
        {
            if (!base.IsValid(out message))
                return false;

            // Checks add messages without returning early, and the result is valid only when the
            // message is empty.
            if (SurfaceSubType == SurfaceSubtype.UndefinedValue)
                message += ((message.Length > 0) ? "\n" : "") + "You must define a Surface Type for the selected segments before adding a treatment.";

            if (TreatmentValue == null)
            {
                message += ((message.Length > 0) ? "\n" : "") + "You must select a Treatment.";
            }
            else if (Rating == 0)
            {
                if (TreatmentValue.Type == Road.OM.TreatmentType.Resurface.ToString())
                    message += ((message.Length > 0) ? "\n" : "") + "You must select a valid Rating.";
            }

            return (message.Length <= 0);
        }

        protected override BindingSource LoadBindingSource()
        {
            _BindingSource.DataSource = ExecuteMultiEditSelectStoredProcedure("dbo.ROAD_MultiEditSelect_Treatment");

            return _BindingSource;
        }

        public override void PopulateSegmentsView(DataGridView dataGridView)
        {
            base.PopulateSegmentsView(dataGridView);

            // These columns are kept in the data but hidden; the next three lines retitle columns
            // for display.
            dataGridView.Columns["SurfaceSubType"].Visible = false;
            dataGridView.Columns["HasHistory"].Visible = false;
            dataGridView.Columns["Treatment"].Visible = false;

            dataGridView.Columns["TreatmentDesc"].HeaderText = "Last Treatment";
            dataGridView.Columns["RSMDate"].HeaderText = "Last Treatment Date";
            dataGridView.Columns["SurfaceSubTypeDescription"].HeaderText = "Surface Type";
        }

        public override void PreloadMultiEditValues()
        {
            DataView view = (DataView)_BindingSource.DataSource;

            // Make sure all the segments have the same surface type
            var surfTypes = view.ToTable().AsEnumerable().Select(r => int.Parse(r["SurfaceSubType"].ToString())).Distinct().ToList();
            // The first distinct subtype sets SurfaceSubType even when there are several; the next
            // line records whether there were several.
            _SurfaceSubType = ((Lookup<SurfaceSubtype>)Lookups.SurfaceSubTypeLookup).GetByID(surfTypes[0]);
            _HasMultipleSurfaces = surfTypes.Count > 1;

            if (!_HasMultipleSurfaces && surfTypes.Any())
                _HasMultipleSurfaces = surfTypes.First() == SurfaceSubtype.UndefinedValue.ID;
            
            // One segment with history is enough to set the flag, which blocks New Construction
            // treatments.
            _HasHistory = view.ToTable().AsEnumerable().Any(r => (bool)r["HasHistory"]);

            // The date defaults to today with no time part.
            _Date = DateTime.Now.Date;

            _LatestIBRHistory = new List<OM.IBR>();
            List<int> segIds = view.ToTable().AsEnumerable().Select(r => (int) r["ID"]).ToList();

            _LatestIBRHistory = OM.IBR.GetLatestIBRs(segIds);
            
            // The grid is cleared and rebuilt because the treatment list and the rating enum
            // change with the subtype just loaded.
            if (PropertyGrid != null)
            {
                PropertyGrid.Clear();
                BindPropertyGridForEditing();
            }
            UpdateControls();
        }

        public override bool Save()
        {
            // Unlike a check for changed data, Save writes all fields on every call and always
            // returns true.
            List<int> idList = ((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int)r["ID"]).ToList();

            var data = new List<object>();

            string idXml = idList.CreateXmlIDString("Segments", "SegmentID");
            data.Add("@IDs");
            data.Add(idXml);
            data.Add("@RSMDate");
            data.Add(_Date); //The date that the treatment was done on
            data.Add("@Treatment");
            data.Add(_Treatment.ID);
            data.Add("@SurfaceSubType");
            data.Add(_SurfaceSubType.ID);
            data.Add("@Rating");
            // The rating enum goes through int to a short for the parameter.
            data.Add((short)(int)_Rating);
            data.Add("@EditedBy");
            data.Add(CoreUtils.GlobalUserInfo.UserName);
            data.Add("@Memo");
            data.Add(_Memo.ToSafeString());

            Save("dbo.ROAD_MultiEditUpdate_Treatment", data.ToArray());

            // Runs after the update so the rebuild uses the new history for this session and the
            // same segment IDs.
            Curve.BRATETOR.RebuildBRATETOR_List(SessionID, idList, false);

            return true;
        }
        #endregion

        #region Private
        /// <summary>
        /// Uses CanEdit to enable the whole grid or to disable it and mark each row read-only; the
        /// message from CanEdit is discarded here.
        /// </summary>
        private void UpdateControls()
        {
            string message;
            bool enabled = CanEdit(out message);

            PropertyGrid.Enabled = enabled;

            PropertyEnumerator prop = PropertyGrid.FirstProperty;
            do
            {
                // The enumerator moves before each row is checked, and the loop ends at the grid's
                // right bound.
                prop.MoveNext();

                if (!enabled && prop.Property != null)
                    prop.SetPropertyReadOnly();

            } while (prop != prop.RightBound);

            PropertyGrid.Refresh();
        }
        #endregion
    }
}
