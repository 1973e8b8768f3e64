/*
 * Holds the segment attributes of an interchange element and saves them through the
 * INTCHG_UpdateElementSegmentData stored procedure. The constructor maps one DataRow into fields,
 * resolving coded columns through Utils.ValidateLookupValue and parsing numeric ones from their
 * text. Each property exposes a field to the property grid and raises OnPropertyChanged only on a
 * real change. Save sends the current values, including the base class's ElementType and
 * Description, then passes the returned rows to OutputModifiedRows and ValidateSavedData.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Media;
using VELVATEC.Roadsoft.Core;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage.TSQL;

namespace VELVATEC.Roadsoft.Interchange
{

    /// <summary>
    /// Every property is grouped under the SA category except Lighting and LaneageType.
    /// </summary>
    public sealed class SegmentElementDetails : ElementDetailsBase
    {
        LaneageTypeLookupValue _LaneageType;
        LightingLookupValue _Lighting;
        RoadwayClassificationLookupValue _RoadwayClassification;
        string _Comment;
       
        MedianTypeLookupValue _MedianType;
        MedianType2LookupValue _MedianType2;
        decimal _MedianWidth;
        AccessControlLookupValue _AccessControl;
        WarningSpeed _WarningSpeed;
        OperationLookupValue _Operation;
        TerrainLookupValue _Terrain;
        TravelDirectionLookupValue _TravelDirection;
        /// <summary>
        /// The travel direction and the direction of increasing milepoint share one lookup type and
        /// one lookup list, but are stored and saved independently.
        /// </summary>
        TravelDirectionLookupValue _DirectionOfIncreasingMilepoint;
        /// <summary>
        /// Built by parsing the column's text rather than by a direct cast; see the constructor.
        /// </summary>
        NumberOfLanes _NumberOfThroughLanes;            
        SegmentSiteSubTypeSALookupValue _SegmentSiteSubTypeSA;

        /// <summary>
        /// base(row) has already received the row when the null check runs; the check protects the
        /// column reads in this body.
        /// </summary>
        public SegmentElementDetails(DataRow row)
            : base(row)
        {
            if (row == null)
            {
                throw new ArgumentNullException("row", "Parameter 'row' can not be null.");
            }

            _LaneageType = Utils.ValidateLookupValue(row, "LaneageType", Lookups.LaneageTypeLookup);
            _Lighting = Utils.ValidateLookupValue(row, "Lighting", Lookups.LightingLookup);
            _RoadwayClassification = Utils.ValidateLookupValue(row, "RoadwayClassification", Lookups.RoadwayClassificationLookup);            
            _MedianType = Utils.ValidateLookupValue(row, "MedianType", Lookups.MedianTypeLookup);
            _MedianType2 = Utils.ValidateLookupValue(row, "MedianType2", Lookups.MedianType2Lookup);
            // Unboxing cast: Medianwidth must hold a boxed decimal, and a DBNull or a double
            // throws InvalidCastException.
            _MedianWidth = (decimal)row["Medianwidth"];
            _AccessControl = Utils.ValidateLookupValue(row, "AccessControl", Lookups.AccessControlLookup);
            // The value is converted to text and parsed, so any integer column type works. For
            // example, a smallint 45 becomes "45", then int 45, then the WarningSpeed cast. A
            // DBNull becomes an empty string and int.Parse throws FormatException, as does a
            // decimal 45.0m, whose text is "45.0".
            _WarningSpeed = (WarningSpeed)int.Parse(row["Warningspeed"].ToString());
            // Uses the same text-then-parse conversion, with the same failure on DBNull or
            // fractional text.
            _NumberOfThroughLanes = (NumberOfLanes)int.Parse(row["NumberOfThroughLanes"].ToString());
            _Operation = Utils.ValidateLookupValue(row, "Operation", Lookups.OperationLookup);
            _TravelDirection = Utils.ValidateLookupValue(row, "TravelDirection", Lookups.TravelDirectionLookup);
            // Resolved against the same TravelDirection lookup list as the line above, from a
            // different column.
            _DirectionOfIncreasingMilepoint = Utils.ValidateLookupValue(row, "DirectionOfIncreasingMilepoint", Lookups.TravelDirectionLookup);                 
            // The column name SiteSubType differs from the field name; a renamed column must be
            // changed here.
            _SegmentSiteSubTypeSA = Utils.ValidateLookupValue(row, "SiteSubType", Lookups.SegmentSiteSubTypeSALookup);
            _Terrain = Utils.ValidateLookupValue(row, "Terrain", Lookups.TerrainLookup);
            // A DBNull comment becomes an empty string here rather than null.
            _Comment = row["Comment"].ToString();            
        }

        /// <summary>
        /// With neither DisplayName nor Category set, the grid shows the property name and places
        /// it outside the SA group.
        /// </summary>
        [Editor(typeof(LightingLookupListBoxEditor), typeof(UITypeEditor))]
        public LightingLookupValue Lighting
        {
            [DebuggerStepThrough]
            get { return _Lighting; }
            // Setting an equal value is a no-op with no notification, so bound views refresh only
            // on real changes.
            set
            {
                if (_Lighting != value)
                {
                    _Lighting = value;
                    OnPropertyChanged("Lighting");
                }
            }
        }

        [Editor(typeof(LaneageTypeLookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Laneage Type")]
        public LaneageTypeLookupValue LaneageType
        {
            [DebuggerStepThrough]
            get { return _LaneageType; }
            set
            {
                if (_LaneageType != value)
                {
                    _LaneageType = value;
                    OnPropertyChanged("LaneageType");
                }
            }
        }

        [Editor(typeof(AccessControlLookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Access Control")]
        [Category("SA")]
        public AccessControlLookupValue AccessControl
        {
            [DebuggerStepThrough]
            get { return _AccessControl; }
            set
            {
                if (_AccessControl != value)
                {
                    _AccessControl = value;
                    OnPropertyChanged("AccessControl");
                }
            }
        }

        [DisplayName("Comment")]
        [Category("SA")]
        public string Comment
        {
            [DebuggerStepThrough]
            get { return _Comment; }
            // For strings, != compares contents, so an equal string with different identity raises
            // nothing.
            set
            {
                if (_Comment != value)
                {
                    _Comment = value;
                    OnPropertyChanged("Comment");
                }
            }
        }
                
        [Editor(typeof(TravelDirectionLookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Direction of Increasing Milepoint")]
        [Category("SA")]
        public TravelDirectionLookupValue DirectionOfIncreasingMilepoint
        {
            [DebuggerStepThrough]
            get { return _DirectionOfIncreasingMilepoint; }
            set
            {
                if (_DirectionOfIncreasingMilepoint != value)
                {
                    _DirectionOfIncreasingMilepoint = value;
                    OnPropertyChanged("DirectionOfIncreasingMilepoint");
                }
            }
        }

        [Editor(typeof(MedianTypeLookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Median Type")]
        [Category("SA")]
        public MedianTypeLookupValue MedianType
        {
            [DebuggerStepThrough]
            get { return _MedianType; }
            set
            {
                if (_MedianType != value)
                {
                    _MedianType = value;
                    OnPropertyChanged("MedianType");
                }
            }
        }

        [Editor(typeof(MedianType2LookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Median Type2")]
        [Category("SA")]
        public MedianType2LookupValue MedianType2
        {
            [DebuggerStepThrough]
            get { return _MedianType2; }
            set
            {
                if (_MedianType2 != value)
                {
                    _MedianType2 = value;
                    OnPropertyChanged("MedianType2");
                }
            }
        }

        [DisplayName("Median Width")]
        [Category("SA")]
        public decimal MedianWidth
        {
            [DebuggerStepThrough]
            get { return _MedianWidth; }
            // Decimal equality ignores scale. Assigning 2.50m over 2.5m is treated as unchanged
            // and raises no notification.
            set
            {
                if (_MedianWidth != value)
                {
                    _MedianWidth = value;
                    OnPropertyChanged("MedianWidth");
                }
            }
        }

        /// <summary>
        /// There is no Editor attribute, so the grid edits this with the default editor for
        /// NumberOfLanes.
        /// </summary>
        [DisplayName("Number of Through Lanes")]
        [Category("SA")]
        public NumberOfLanes NumberOfThroughLanes
        {
            [DebuggerStepThrough]
            get { return _NumberOfThroughLanes; }
            set
            {
                if (_NumberOfThroughLanes != value)
                {
                    _NumberOfThroughLanes = value;
                    OnPropertyChanged("NumberOfThroughLanes");
                }
            }
        }

        /// <summary>
        /// There is no DisplayName, so the grid label is the property name Operation.
        /// </summary>
        [Editor(typeof(OperationLookupListBoxEditor), typeof(UITypeEditor))]
        [Category("SA")]
        public OperationLookupValue Operation
        {
            [DebuggerStepThrough]
            get { return _Operation; }
            set
            {
                if (_Operation != value)
                {
                    _Operation = value;
                    OnPropertyChanged("Operation");
                }
            }
        }

        [Editor(typeof(RoadwayClassificationLookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Roadway Classification")]
        [Category("SA")]
        public RoadwayClassificationLookupValue RoadwayClassification
        {
            [DebuggerStepThrough]
            get { return _RoadwayClassification; }
            set
            {
                if (_RoadwayClassification != value)
                {
                    _RoadwayClassification = value;
                    OnPropertyChanged("RoadwayClassification");
                }
            }
        }

        [Editor(typeof(TerrainLookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Terrain")]
        [Category("SA")]
        public TerrainLookupValue Terrain
        {
            [DebuggerStepThrough]
            get { return _Terrain; }
            set
            {
                if (_Terrain != value)
                {
                    _Terrain = value;
                    OnPropertyChanged("Terrain");
                }
            }
        }

        [Editor(typeof(TravelDirectionLookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Travel Direction")]
        [Category("SA")]
        public TravelDirectionLookupValue TravelDirection
        {
            [DebuggerStepThrough]
            get { return _TravelDirection; }
            set
            {
                if (_TravelDirection != value)
                {
                    _TravelDirection = value;
                    OnPropertyChanged("TravelDirection");
                }
            }
        }

        [DisplayName("Warning Speed")]
        [Category("SA")]
        public WarningSpeed WarningSpeed
        {
            [DebuggerStepThrough]
            get { return _WarningSpeed; }
            set
            {
                if (_WarningSpeed != value)
                {
                    _WarningSpeed = value;
                    OnPropertyChanged("WarningSpeed");
                }
            }
        }

        [Editor(typeof(SegmentSiteSubTypeSALookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Site Subtype")]
        [Category("SA")]
        public SegmentSiteSubTypeSALookupValue SegmentSiteSubTypeSA
        {
            [DebuggerStepThrough]
            get { return _SegmentSiteSubTypeSA; }
            set
            {
                if (_SegmentSiteSubTypeSA != value)
                {
                    _SegmentSiteSubTypeSA = value;
                    OnPropertyChanged("SegmentSiteSubTypeSA");
                }
            }
        }

        
        public override void Save(ElementBase element)
        {
            using(var table = new DataTable())
            {
                // The cast throws InvalidCastException if the global connection info is not a
                // SqlServerConnectionInfo. Fill opens and closes the connection itself, so no Open
                // call is needed.
                using (var connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.CommandText = "INTCHG_UpdateElementSegmentData";
                        command.Parameters.AddWithValue("@ICN", element.Interchange.ICN);
                        command.Parameters.AddWithValue("@PRNo", element.PR);
                        command.Parameters.AddWithValue("@LaneageType", LaneageType.ID);
                        command.Parameters.AddWithValue("@Lighting", Lighting.ID);
                        command.Parameters.AddWithValue("@RoadwayClassification", RoadwayClassification.ID);                        
                        command.Parameters.AddWithValue("@MedianType", MedianType.ID);
                        command.Parameters.AddWithValue("@MedianType2", MedianType2.ID);
                        command.Parameters.AddWithValue("@MedianWidth", MedianWidth);
                        command.Parameters.AddWithValue("@AccessControl", AccessControl.ID);
                        // The short casts make AddWithValue infer smallint for @WarningSpeed and
                        // @NumberOfThroughLanes.
                        command.Parameters.AddWithValue("@WarningSpeed", (short)WarningSpeed);
                        command.Parameters.AddWithValue("@Operation", Operation.ID);
                        command.Parameters.AddWithValue("@TravelDirection", TravelDirection.ID);
                        command.Parameters.AddWithValue("@DirectionOfIncreasingMilepoint", DirectionOfIncreasingMilepoint.ID);
                        command.Parameters.AddWithValue("@NumberOfThroughLanes", (short)NumberOfThroughLanes);
                        // ElementType belongs to the base class; this procedure receives it, while
                        // the ramp save does not send it.
                        command.Parameters.AddWithValue("@ElementType", ElementType.ID);                        
                        command.Parameters.AddWithValue("@SegmentSiteSubTypeSA", SegmentSiteSubTypeSA.ID);
                        command.Parameters.AddWithValue("@Terrain", Terrain.ID);
                        command.Parameters.AddWithValue("@Comment", Comment);
                        command.Parameters.AddWithValue("@ElementDescription", Description);


                        using (var adapter = new SqlDataAdapter(command))
                        {
                            // Runs the procedure and copies its result set into table before the
                            // connection is disposed.
                            adapter.Fill(table);
                        }
                    }
                }
                // Output runs before validation, and both work on the in-memory table after the
                // connection has closed.
                OutputModifiedRows(table);
                ValidateSavedData(element, table);
            }
            // Reached only when the save, output and validation all returned without throwing.
            SystemSounds.Beep.Play();
        }        
    }     
}
