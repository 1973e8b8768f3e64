/*
 * Builds a road-segment element of an interchange from one data row, plus a stored-procedure
 * lookup of the UIDs it covers, and exposes its route, milepoints and control-section position as
 * change-notifying properties. The ElementBase constructor validates the arguments, resolves the
 * element type and calls InitializeDetails before this constructor's body fills in the location
 * fields. Change tracking and saving run through the inherited edit cycle on the details object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace VELVATEC.Roadsoft.Interchange {
    /// <summary>
    /// Represents a road segment element of an <see cref="Interchange"/>.
    /// </summary>
    public class SegmentElement : ElementBase {

        //primary fields
        private int _PR;
        private decimal _BMP;
        private decimal _EMP;
        private int _ControlSection;
        private decimal _CSBMP;
        private decimal _CSEMP;

        //dependent fields
        private SegmentElementDetails _Details;

        /// <summary>
        /// Initializes a new instance of the SegmentElement class.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="interchange"></param>
        /// <param name="row"></param>
        public SegmentElement(SqlConnection connection, Interchange interchange, DataRow row)
            : base(interchange, row) {

            if (row == null)
                throw new ArgumentNullException("row", "Parameter 'row' can not be null.");
            if (interchange == null)
                throw new ArgumentNullException("interchange", "Parameter 'interchange' can not be null.");

            // Get UIDs
            DataTable uids = VELVATEC.Common.DB.DALUtils.Procs.GetDataTable(connection,
                                                                    "INTCHG_GetUIDS", new object[] {
                                                                        "@ICN",    (string)row["ICN"],
                                                                        "@PRNo",   (int)row["PRNo"],
                                                                        "@BMP",    (decimal)row["BMP"],
                                                                        "@EMP",    (decimal)row["EMP"]
                         });

            // UIDs come from INTCHG_GetUIDS, keyed by ICN, PRNo, BMP and EMP. Each result row adds
            // one UID, in result order, and no rows gives an empty list.
            _UIDs = new List<int>();
            foreach (DataRow rw in uids.Rows) {
                _UIDs.Add((int)rw["UID"]);
            }

            // Get PR/BMP/EMP from row data
            if (!int.TryParse(row["PRNo"].ToString(), out _PR))
                throw new ArgumentException("Column 'PRNo' is not parsable as an integer.");
            _BMP = (decimal)row["BMP"];
            _EMP = (decimal)row["EMP"];

            // A DBNull or non-integer ControlSection becomes 0, so the element still loads. For
            // example, DBNull yields an empty string, which TryParse rejects.
            if (!int.TryParse(row["ControlSection"].ToString(), out _ControlSection))
                _ControlSection = 0;
            // These unboxing casts require decimal values in the columns; DBNull throws
            // InvalidCastException.
            _CSBMP = (decimal)row["CSBmp"];
            _CSEMP = (decimal)row["CSEmp"];
        }

        #region Required Properties

        public override ElementDetailsBase Details {
            get { return _Details; }
        }

        public override decimal BMP {
            get {
                return _BMP;
            }
            set {
                // The event is raised only on a real change. ElementBase.CompareTo reads BMP and
                // EMP for its length tie-break, so elements that were already sorted must be
                // sorted again after these change.
                if (_BMP != value) {
                    _BMP = value;
                    OnPropertyChanged("BMP");
                }
            }
        }

        public override decimal EMP {
            get {
                return _EMP;
            }
            set {
                if (_EMP != value) {
                    _EMP = value;
                    OnPropertyChanged("EMP");
                }
            }
        }

        public override int PR {
            get {
                return _PR;
            }
            set {
                // PR is the second sort key, after the element type ID. IsChanged looks only at
                // Details fields, so editing PR alone does not trigger a save at EndEdit.
                if (_PR != value) {
                    _PR = value;
                    OnPropertyChanged("PR");
                }
            }
        }

        public override decimal CSBMP {
            get {
                return _CSBMP;
            }
            set {
                if (_CSBMP != value) {
                    _CSBMP = value;
                    OnPropertyChanged("CSBMP");
                }
            }
        }

        public override decimal CSEMP {
            get {
                return _CSEMP;
            }
            set {
                if (_CSEMP != value) {
                    _CSEMP = value;
                    OnPropertyChanged("CSEMP");
                }
            }
        }

        public override int ControlSection {
            get {
                return _ControlSection;
            }
            set {
                if (_ControlSection != value) {
                    _ControlSection = value;
                    OnPropertyChanged("ControlSection");
                }
            }
        }

        #endregion

        /// <summary>
        /// This runs inside the ElementBase constructor, before the location fields are assigned.
        /// RegisterDetails subscribes to the details' PropertyChanged so that edits there raise
        /// IsChanged on the element while in edit mode.
        /// </summary>
        protected override void InitializeDetails(DataRow row) {
            _Details = new SegmentElementDetails(row);
            RegisterDetails(_Details);
        }
    }
}
