/*
 * Holds the ramp attributes of an interchange element and writes them back to SQL Server. The
 * constructor copies one DataRow into private fields. Coded columns become lookup values through
 * Utils.ValidateLookupValue, and the remaining columns are cast or converted to text. Each public
 * property exposes one field to a property grid, where attributes choose its label, group and
 * drop-down editor, and the setter raises OnPropertyChanged only when the new value differs. Save
 * reads the properties back, passes them to the INTCHG_UpdateElementRampData stored procedure, and
 * hands the returned rows to the base class for output and validation.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing.Design;
using System.Media;

using System.ComponentModel.Design.Serialization;
using System.Data.SqlClient;
using SmartPropertyGrid;
using DALRINOR.Entity.Storage.TSQL;



using VELVATEC.Roadsoft.Core;


namespace VELVATEC.Roadsoft.Interchange
{
    /// <summary>
    /// Adding an attribute touches three places that must stay in step: a column read in the
    /// constructor, a property with change notification, and a parameter in Save.
    /// </summary>
    public sealed class RampElementDetails : ElementDetailsBase
    {
        #region Fields
        
        /// <summary>
        /// Lookup-typed fields hold objects whose ID is what Save sends; the other fields hold the
        /// column value as read.
        /// </summary>
        ConnectionTypeLookupValue _ConnectionType;
        LaneageTypeLookupValue _LaneageType;
        LightingLookupValue _Lighting;
        RampPassageTypeLookupValue _RampPassageType;
        RampTerminalLaneageTypeLookupValue _RampTerminalLaneageType;
        RampTypeLookupValue _RampType;
        /// <summary>
        /// WarningSpeed and _NumberOfLanes keep their own types here and are only narrowed to short
        /// when Save builds its parameters.
        /// </summary>
        WarningSpeed _WarningSpeed;
        TerminalTrafficTypeLookupValue _TerminalTrafficType;
        bool _RampMetering;
        string _Comment;
        string _RampID;
        RampTypeSALookupValue _RampTypeSA;
        NumberOfLanes _NumberOfLanes;
        RampConfigurationLookupValue _RampConfiguration;
        RampFreewayConnectionLookupValue _RampFreewayConnection;
        RampCrossroadConnectionLookupValue _RampCrossroadConnection;
        RampSiteSubTypeSALookupValue _RampSiteSubTypeSA;
        decimal _RampTerminalMP;
       #endregion

        /// <summary>
        /// base(row) runs before this body, so the base class has already been handed the row when
        /// the null check below executes. The check guards the column reads that follow.
        /// </summary>
        public RampElementDetails(DataRow row)
            : base(row)
        {
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            // ToString turns a DBNull RampID into an empty string instead of failing.
            _RampID = row["RampID"].ToString();
            // This is an unboxing cast, so the column must hold a boxed decimal. A DBNull or
            // another numeric type, such as a double, throws InvalidCastException.
            _RampTerminalMP = (decimal)row["RampTerminalMP"];
            // Each coded column is resolved against its own lookup list. The column name need not
            // match the field name: TerminalLaneType, for example, feeds _RampTerminalLaneageType.
            _ConnectionType = Utils.ValidateLookupValue(row, "ConnectionType", Lookups.ConnectionTypeLookup);
            _LaneageType = Utils.ValidateLookupValue(row, "LaneageType", Lookups.LaneageTypeLookup);
            _Lighting = Utils.ValidateLookupValue(row, "Lighting", Lookups.LightingLookup);
            _RampPassageType = Utils.ValidateLookupValue(row, "RampPassageType", Lookups.RampPassageTypeLookup);
            _RampTerminalLaneageType = Utils.ValidateLookupValue(row, "TerminalLaneType", Lookups.RampTerminalLaneageTypeLookup);
            _RampType = Utils.ValidateLookupValue(row, "RampType", Lookups.RampTypeLookup);
            _RampConfiguration = Utils.ValidateLookupValue(row, "RampConfiguration", Lookups.RampConfigurationLookup);
            _TerminalTrafficType = Utils.ValidateLookupValue(row, "TerminalTrafficType", Lookups.TerminalTrafficTypeLookup);
            // PostedWarningSpeed is cast straight from the boxed column value, so the stored type
            // must match what WarningSpeed unboxes from, and a DBNull throws. The segment class
            // parses the text instead.
            _WarningSpeed = (WarningSpeed)row["PostedWarningSpeed"];
            // Needs a non-null bit column; DBNull makes the bool cast throw.
            _RampMetering = (bool)row["RampMetering"];
            _Comment = row["Comment"].ToString();
            // Lanes is read with the same direct cast as the warning speed, so it has the same
            // type and null requirements.
            _NumberOfLanes = (NumberOfLanes)row["Lanes"];

            // These lookups back the properties shown under the grid's SA category.
            _RampTypeSA = Utils.ValidateLookupValue(row, "RampTypeSA", Lookups.RampTypeSALookup);
            _RampConfiguration = Utils.ValidateLookupValue(row, "RampConfiguration", Lookups.RampConfigurationLookup);
            _RampFreewayConnection = Utils.ValidateLookupValue(row, "RampFreewayConnection", Lookups.RampFreewayConnectionLookup);
            _RampCrossroadConnection = Utils.ValidateLookupValue(row, "RampCrossroadConnection", Lookups.RampCrossroadConnectionLookup);
            _RampSiteSubTypeSA = Utils.ValidateLookupValue(row, "RampSiteSubTypeSA", Lookups.RampSiteSubTypeSALookup);
        }

        #region Properties


        /// <summary>
        /// Editor names the UITypeEditor that the property grid opens to pick a value. DisplayName
        /// and Category set the label and group the grid shows.
        /// </summary>
        [Editor(typeof(ConnectionTypeLookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Connection Type")]
        [Category("Details")]
        public ConnectionTypeLookupValue ConnectionType
        {
            // DebuggerStepThrough makes the debugger step over this getter rather than into it.
            [DebuggerStepThrough]
            get { return _ConnectionType; }
            // Assigning the current value again does nothing: there is no assignment and no
            // OnPropertyChanged, so listeners hear only real changes.
            set
            {
                if (_ConnectionType != value)
                {
                    _ConnectionType = value;
                    OnPropertyChanged("ConnectionType");
                }
            }
        }


        [Editor(typeof(LaneageTypeLookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Laneage Type")]
        [Category("Details")]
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


        [Editor(typeof(LightingLookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Lighting")]
        [Category("Details")]
        public LightingLookupValue Lighting
        {
            [DebuggerStepThrough]
            get { return _Lighting; }
            set
            {
                if (_Lighting != value)
                {
                    _Lighting = value;
                    OnPropertyChanged("Lighting");
                }
            }
        }

        /// <summary>
        /// The Ramp Information group starts here and contains the passage, terminal laneage and
        /// ramp type lookups.
        /// </summary>
        [Editor(typeof(RampPassageTypeLookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Ramp Passage Type")]
        [Category("Ramp Information")]
        public RampPassageTypeLookupValue RampPassageType
        {
            [DebuggerStepThrough]
            get { return _RampPassageType; }
            set
            {
                if (_RampPassageType != value)
                {
                    _RampPassageType = value;
                    OnPropertyChanged("RampPassageType");
                }
            }
        }

        [Editor(typeof(RampTerminalLaneageTypeLookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Terminal Laneage Type")]
        [Category("Ramp Information")]
        public RampTerminalLaneageTypeLookupValue RampTerminalLaneageType
        {
            [DebuggerStepThrough]
            get { return _RampTerminalLaneageType; }
            set
            {
                if (_RampTerminalLaneageType != value)
                {
                    _RampTerminalLaneageType = value;
                    OnPropertyChanged("RampTerminalLaneageType");
                }
            }
        }

        [Editor(typeof(RampTypeLookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Ramp Type")]
        [Category("Ramp Information")]
        public RampTypeLookupValue RampType
        {
            [DebuggerStepThrough]
            get { return _RampType; }
            set
            {
                if (_RampType != value)
                {
                    _RampType = value;
                    OnPropertyChanged("RampType");
                }
            }
        }

        /// <summary>
        /// There is no Category attribute, so the grid files this property outside the Details and
        /// Ramp Information groups.
        /// </summary>
        [Editor(typeof(TerminalTrafficTypeLookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Terminal Traffic Type")]

        
        public TerminalTrafficTypeLookupValue TerminalTrafficType
        {
            [DebuggerStepThrough]
            get { return _TerminalTrafficType; }
            set
            {
                if (_TerminalTrafficType != value)
                {
                    _TerminalTrafficType = value;
                    OnPropertyChanged("TerminalTrafficType");
                }
            }
        }


        /// <summary>
        /// Only DisplayName is set, so the grid falls back to the default editor for the
        /// WarningSpeed type.
        /// </summary>
        [DisplayName("Warning Speed")]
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

        /// <summary>
        /// This property has a label and category but no custom Editor, unlike the lookup
        /// properties around it.
        /// </summary>
        [DisplayName("Number of Lanes")]
        [Category("SA")]
        public NumberOfLanes NumberOfLanes
        {
            [DebuggerStepThrough]
            get { return _NumberOfLanes; }
            set
            {
                if (_NumberOfLanes != value)
                {
                    _NumberOfLanes = value;
                    OnPropertyChanged("NumberOfLanes");
                }
            }
        }

        [Editor(typeof(RampTypeSALookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Ramp Type (SA)")]
        [Category("SA")]
        public RampTypeSALookupValue RampTypeSA
        {
            [DebuggerStepThrough]
            get { return _RampTypeSA; }
            set
            {
                if (_RampTypeSA != value)
                {
                    _RampTypeSA = value;
                    OnPropertyChanged("RampTypeSA");
                }
            }
        }

        [Editor(typeof(RampConfigurationLookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Ramp Configuration (SA)")]
        [Category("SA")]
        public RampConfigurationLookupValue RampConfiguration
        {
            [DebuggerStepThrough]
            get { return _RampConfiguration; }
            set
            {
                if (_RampConfiguration != value)
                {
                    _RampConfiguration = value;
                    OnPropertyChanged("RampConfiguration");
                }
            }
        }

        [Editor(typeof(RampFreewayConnectionLookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Ramp Freeway Connection (SA)")]
        [Category("SA")]
        public RampFreewayConnectionLookupValue RampFreewayConnection
        {
            [DebuggerStepThrough]
            get { return _RampFreewayConnection; }
            set
            {
                if (_RampFreewayConnection != value)
                {
                    _RampFreewayConnection = value;
                    OnPropertyChanged("RampFreewayConnection");
                }
            }
        }

        [Editor(typeof(RampCrossroadConnectionLookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Ramp Crossroad Connection (SA)")]
        [Category("SA")]
        public RampCrossroadConnectionLookupValue RampCrossroadConnection
        {
            [DebuggerStepThrough]
            get { return _RampCrossroadConnection; }
            set
            {
                if (_RampCrossroadConnection != value)
                {
                    _RampCrossroadConnection = value;
                    OnPropertyChanged("RampCrossroadConnection");
                }
            }
        }

        /// <summary>
        /// RampMetering, Comment, RampID and RampTerminalMP have no grid attributes, so the grid
        /// labels them by property name.
        /// </summary>
        public bool RampMetering
        {
            [DebuggerStepThrough]
            get { return _RampMetering; }
            set
            {
                if (_RampMetering != value)
                {
                    _RampMetering = value;
                    OnPropertyChanged("RampMetering");
                }
            }
        }

        public string Comment
        {
            [DebuggerStepThrough]
            get { return _Comment; }
            set
            {
                // For strings, != compares contents, so assigning an equal but separate string
                // raises no notification.
                if (_Comment != value)
                {
                    _Comment = value;
                    OnPropertyChanged("Comment");
                }
            }
        }

        public string RampID
        {
            [DebuggerStepThrough]
            get { return _RampID; }
            set
            {
                if (_RampID != value)
                {
                    _RampID = value;
                    OnPropertyChanged("RampID");
                }
            }
        }

        public decimal RampTerminalMP
        {
            [DebuggerStepThrough]
            get { return _RampTerminalMP; }
            set
            {
                // Decimal != compares values, not scale. Assigning 1.50m when the field holds 1.5m
                // counts as no change and raises nothing.
                if (_RampTerminalMP != value)
                {
                    _RampTerminalMP = value;
                    OnPropertyChanged("RampTerminalMP");
                }
            }
        }

        [Editor(typeof(RampSiteSubTypeSALookupListBoxEditor), typeof(UITypeEditor))]
        [DisplayName("Ramp Site SubType (SA)")]
        [Category("SA")]
        
        public RampSiteSubTypeSALookupValue RampSiteSubTypeSA
        {
            [DebuggerStepThrough]
            get { return _RampSiteSubTypeSA; }
            set
            {
                if (_RampSiteSubTypeSA != value)
                {
                    _RampSiteSubTypeSA = value;
                    OnPropertyChanged("RampSiteSubTypeSA");
                }
            }
        }
        #endregion


        public override void Save(ElementBase element)
        {
            using (var table = new DataTable())
            {
                // The cast requires the global connection info to be a SqlServerConnectionInfo;
                // any other type throws InvalidCastException before anything is sent. The
                // connection is never opened explicitly, because SqlDataAdapter.Fill opens a
                // closed connection and closes it again afterwards.
                using (var connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.CommandText = "INTCHG_UpdateElementRampData";
                        command.Parameters.AddWithValue("@ICN", element.Interchange.ICN);
                        command.Parameters.AddWithValue("@PRNo", element.PR);
                        command.Parameters.AddWithValue("@RampID", RampID);
                        // Reads the field directly, which gives the same value the RampType getter
                        // returns.
                        command.Parameters.AddWithValue("@RampType", _RampType.ID);
                        command.Parameters.AddWithValue("@RampPassageType", RampPassageType.ID);
                        command.Parameters.AddWithValue("@LaneageType", LaneageType.ID);
                        command.Parameters.AddWithValue("@RampTerminalLaneageType", RampTerminalLaneageType.ID);
                        command.Parameters.AddWithValue("@ConnectionType", ConnectionType.ID);
                        command.Parameters.AddWithValue("@Lighting", Lighting.ID);
                        // The short casts make AddWithValue infer a smallint parameter here and
                        // for @NumberOfLanes, rather than the type of the values themselves.
                        command.Parameters.AddWithValue("@WarningSpeed", (short)WarningSpeed);
                        command.Parameters.AddWithValue("@TerminalTrafficType", TerminalTrafficType.ID);
                        command.Parameters.AddWithValue("@RampMetering", RampMetering);
                        command.Parameters.AddWithValue("@Comment", Comment);
                        command.Parameters.AddWithValue("@RampTypeSA", RampTypeSA.ID);
                        command.Parameters.AddWithValue("@NumberOfLanes", (short)NumberOfLanes);                        
                        command.Parameters.AddWithValue("@RampConfiguration", RampConfiguration.ID);
                        command.Parameters.AddWithValue("@RampFreewayConnection", RampFreewayConnection.ID);
                        command.Parameters.AddWithValue("@RampCrossroadConnection", RampCrossroadConnection.ID);
                        command.Parameters.AddWithValue("@RampSiteSubTypeSA", RampSiteSubTypeSA.ID);
                        command.Parameters.AddWithValue("@RampTerminalMp", RampTerminalMP);
                        // Description comes from the base class and is sent with every save.
                        command.Parameters.AddWithValue("@ElementDescription", Description);

                        using (var adapter = new SqlDataAdapter(command))
                        {
                            // Runs the procedure and loads the result set it returns into table,
                            // which stays usable after the connection and command are disposed.
                            adapter.Fill(table);
                        }
                    }
                }
                // Both calls run after the connection has closed, so they work only on the
                // in-memory rows. Output happens first, then validation against element.
                OutputModifiedRows(table);
                ValidateSavedData(element, table);
            }
            // The beep plays only when every step above completed without an exception, and it
            // plays after the table has been disposed.
            SystemSounds.Beep.Play();
        }
    }
}
