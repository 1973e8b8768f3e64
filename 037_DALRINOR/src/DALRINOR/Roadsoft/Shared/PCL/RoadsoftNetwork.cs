/*
 * Describes a network of links and nodes as a lookup entity. Each instance records the schema,
 * table and column names that hold link IDs, the LinkBMP/LinkEMP/LinkBPT/LinkEPT values, node IDs
 * and node measure points, plus a map layer ID for links and one for nodes. Static getters build
 * three instances (Road, Custom and StormwaterDrainage) lazily and cache them. Road and Custom are
 * also the seed values handed to the lookup base. Storage is attached through one of the
 * InitializeStorageContext overloads, and equality rests on ID plus description.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// The InitializeStorageContext(IStorageContext) overload reads this attribute at runtime to
    /// find the DBSet.
    /// </summary>
    [Table("RoadsoftNetwork", "Network", IncludeSettingsTable = false, IncludeCustomFieldsTable = false)]
    public sealed class RoadsoftNetwork : EntityMirrorLookupValue<RoadsoftNetwork>, IDatabaseEntity, IEquatable<RoadsoftNetwork>
    {
        /// <summary>
        /// Cache for the Road getter; it stays null until Road is first read and then holds that
        /// one instance.
        /// </summary>
        private static RoadsoftNetwork _Road;
        private int _ID;
        /// <summary>
        /// Cache for the StormwaterDrainage getter, filled on first read.
        /// </summary>
        private static RoadsoftNetwork _StormwaterDrainage;
        /// <summary>
        /// Cache for the Custom getter, filled on first read.
        /// </summary>
        private static RoadsoftNetwork _Custom;
        /// <summary>
        /// ID of the Custom instance; it differs from ROAD_NETWORK_ID, so Custom and Road are
        /// unequal on ID as well as description.
        /// </summary>
        public const int CUSTOM_NETWORK_ID = 2;
        public const int ROAD_NETWORK_ID = 1;

        /// <summary>
        /// Links to the pre-defined network ID in the Network.Network table
        /// </summary>
        public const int DRAINAGE_NETWORK_ID = 1;

        /// <summary>
        /// Ignores storageContext and keeps the given DBSet, the same result as the single-argument
        /// IDBSet overload.
        /// </summary>
        public void InitializeStorageContext(IStorageContext storageContext, IDBSet dbSet)
        {
            DBSet = dbSet;
        }

        public void InitializeStorageContext(IDBSet dbSet)
        {
            DBSet = dbSet;
        }

        public void InitializeStorageContext(IStorageContext storageContext)
        {
            // GetType() is always RoadsoftNetwork because the class is sealed, so this reads the
            // Table attribute declared above and asks the context for the matching DBSet.
            DBSet = storageContext.GetDBSet(GetType().GetCustomAttribute<TableAttribute>());
        }

        public void InitializeStorageContext(IStorageContext storageContext, TableAttribute table)
        {
            // Lets the caller pass a table mapping other than the one in the class attribute.
            DBSet = storageContext.GetDBSet(table);
        }

        /// <summary>
        /// Backing field for Description; it starts as an empty string rather than null, so Equals
        /// and GetHashCode on a default instance work with "".
        /// </summary>
        private string _Name = "";

        /// <summary>
        /// Every column-name property defaults to an empty string, so a parameterless instance has
        /// no null names until they are set.
        /// </summary>
        [Column("LinkBMPColumn", SqlDbType.VarChar, 127)]
        public string LinkBMPColumn { get; set; } = "";

        [Column("LinkBPTColumn", SqlDbType.VarChar, 127)]
        public string LinkBPTColumn { get; set; } = "";

        [Column("LinkEMPColumn", SqlDbType.VarChar, 127)]
        public string LinkEMPColumn { get; set; } = "";

        [Column("LinkEPTColumn", SqlDbType.VarChar, 127)]
        public string LinkEPTColumn { get; set; } = "";

        [Column("LinkIDColumn", SqlDbType.VarChar, 127)]
        public string LinkIDColumn { get; set; } = "";

        [Column("LinkSchema", SqlDbType.VarChar, 127)]
        public string LinkSchema { get; set; } = "";

        [Column("LinkTable", SqlDbType.VarChar, 127)]
        public string LinkTable { get; set; } = "";

        [Column("NodeIDColumn", SqlDbType.VarChar, 127)]
        public string NodeIDColumn { get; set; } = "";

        [Column("NodeMPColumn", SqlDbType.VarChar, 127)]
        public string NodeMPColumn { get; set; } = "";

        [Column("NodeSchema", SqlDbType.VarChar, 127)]
        public string NodeSchema { get; set; } = "";

        [Column("NodeTable", SqlDbType.VarChar, 127)]
        public string NodeTable { get; set; } = "";

        /// <summary>
        /// The built-in getters use this with an object initializer and then set each column name
        /// in turn.
        /// </summary>
        public RoadsoftNetwork()
        {
        }

        /// <summary>
        /// Takes description before id and takes the numeric values as long; each is narrowed by an
        /// int cast, so a value outside the int range does not come through unchanged.
        /// </summary>
        public RoadsoftNetwork(string description, long id, string linkBmpColumn, string linkBptColumn,
            string linkEmpColumn, string linkEptColumn, string linkIDColumn,
            long linkMapLayerID, string linkSchema, string linkTable, string nodeIDColumn,
            long nodeMapLayerID, string nodeMPColumn, string nodeSchema, string nodeTable)
        {
            ID = (int) id;
            Description = description;
            LinkBMPColumn = linkBmpColumn;
            LinkEMPColumn = linkEmpColumn;
            LinkBPTColumn = linkBptColumn;
            LinkEPTColumn = linkEptColumn;
            LinkIDColumn = linkIDColumn;
            LinkMapLayerID = (int) linkMapLayerID;
            LinkSchema = linkSchema;
            LinkTable = linkTable;
            NodeMPColumn = nodeMPColumn;
            NodeIDColumn = nodeIDColumn;
            NodeMapLayerID = (int) nodeMapLayerID;
            NodeSchema = nodeSchema;
            NodeTable = nodeTable;
        }

        /// <summary>
        /// Sets the same fields as the next overload, but takes link columns before the link layer
        /// ID; the next overload takes the values schema first. Both take mostly strings, so a
        /// positional call in the wrong order still compiles.
        /// </summary>
        public RoadsoftNetwork(int id, string description, string linkBmpColumn, string linkBptColumn,
            string linkEmpColumn, string linkEptColumn, string linkIDColumn,
            int linkMapLayerID, string linkSchema, string linkTable, string nodeIDColumn,
            int nodeMapLayerID, string nodeMPColumn, string nodeSchema, string nodeTable)
        {
            ID = id;
            Description = description;
            LinkBMPColumn = linkBmpColumn;
            LinkEMPColumn = linkEmpColumn;
            LinkBPTColumn = linkBptColumn;
            LinkEPTColumn = linkEptColumn;
            LinkIDColumn = linkIDColumn;
            LinkMapLayerID = linkMapLayerID;
            LinkSchema = linkSchema;
            LinkTable = linkTable;
            NodeMPColumn = nodeMPColumn;
            NodeIDColumn = nodeIDColumn;
            NodeMapLayerID = nodeMapLayerID;
            NodeSchema = nodeSchema;
            NodeTable = nodeTable;
        }

        public RoadsoftNetwork(int id, string description, string linkSchema, string linkTable, string linkIDColumn, 
            string linkBmpColumn, string linkEmpColumn, string linkBptColumn, string linkEptColumn, int linkMapLayerID, 
            string nodeSchema, string nodeTable, string nodeIDColumn, string nodeMPColumn, int nodeMapLayerID)
        {
            ID = id;
            Description = description;
            LinkBMPColumn = linkBmpColumn;
            LinkEMPColumn = linkEmpColumn;
            LinkBPTColumn = linkBptColumn;
            LinkEPTColumn = linkEptColumn;
            LinkIDColumn = linkIDColumn;
            LinkMapLayerID = linkMapLayerID;
            LinkSchema = linkSchema;
            LinkTable = linkTable;
            NodeMPColumn = nodeMPColumn;
            NodeIDColumn = nodeIDColumn;
            NodeMapLayerID = nodeMapLayerID;
            NodeSchema = nodeSchema;
            NodeTable = nodeTable;
        }

        /// <summary>
        /// Builtin networks
        /// </summary>
        public static IEnumerable<RoadsoftNetwork> BuiltinNetworks => new List<RoadsoftNetwork> {Road, Custom};

        /// <summary>
        /// The custom network
        /// </summary>
        public static RoadsoftNetwork Custom
        {
            get
            {
                // Reads the cache once; the first access builds and stores the instance, and later
                // calls return that same object, so a change made to it is seen by every caller.
                var c = _Custom;

                if (c == null)
                {
                    c = new RoadsoftNetwork {ID = CUSTOM_NETWORK_ID};
                    c.Description = "Custom";
                    c.LinkBMPColumn = "Bmp";
                    c.LinkEMPColumn = "Emp";
                    c.LinkBPTColumn = "BPT";
                    c.LinkEPTColumn = "EPT";
                    c.LinkIDColumn = "ID";

                    // Custom uses the same tables, columns and layers as Road; only ID and
                    // Description differ.
                    c.LinkMapLayerID = (int) RoadsoftLayerType.FrameworkSegment;

                    // from schema
                    c.LinkSchema = "dbo";
                    c.LinkTable = "FW_FWSegMst";
                    c.NodeMPColumn = "MP";
                    c.NodeIDColumn = "PtID";

                    c.NodeMapLayerID = (int) RoadsoftLayerType.Intersection;
                    c.NodeSchema = "dbo";
                    c.NodeTable = "FW_Intersection";
                    _Custom = c;
                }

                return c;
            }
        }

        /// <summary>
        /// The description
        /// </summary>
        [Column("Description", SqlDbType.VarChar, 255)]
        public override string Description
        {
            // Description reads and writes _Name, the field that Equals and GetHashCode use.
            get => _Name;
            set => _Name = value;
        }

        /// <summary>
        /// 
        /// Not-necessarily human-readable value that is passed to the query/display
        /// 
        /// For Enumerations and Lookups, the value is numeric and is likely not human readable
        /// This column is what actually gets sent to the query/display formatter
        /// </summary>
        [Browsable(false)]
        public string DisplayValue { get; }

        /// <summary>
        /// The id
        /// </summary>
        [Key]
        [Column("ID", SqlDbType.Int)]
        [Identity(true)]
        public override int ID
        {
            // ID reads and writes _ID directly; it is the other field that equality compares.
            get => _ID;
            set => _ID = value;
        }

        public bool IsDirty { get; }

        /// <summary>
        /// Map layer id
        /// </summary>
        [Column("LinkMapLayerID", SqlDbType.Int)]
        public int LinkMapLayerID { get; set; }

        /// <summary>
        /// Map layer id
        /// </summary>
        [Column("NodeMapLayerID", SqlDbType.Int)]
        public int NodeMapLayerID { get; set; }

        /// <summary>
        /// The road network
        /// </summary>
        public static RoadsoftNetwork Road
        {
            get
            {
                // Same lazy-cache pattern as Custom, with its own static field, so Road and Custom
                // are separate objects.
                var c = _Road;

                if (c == null)
                {
                    c = new RoadsoftNetwork {ID = ROAD_NETWORK_ID};
                    c.Description = "Road";
                    c.LinkBMPColumn = "Bmp";
                    c.LinkEMPColumn = "Emp";
                    c.LinkBPTColumn = "BPT";
                    c.LinkEPTColumn = "EPT";
                    c.LinkIDColumn = "ID";

                    c.LinkMapLayerID = (int) RoadsoftLayerType.FrameworkSegment;

                    // from schema
                    c.LinkSchema = "dbo";
                    c.LinkTable = "FW_FWSegMst";
                    c.NodeMPColumn = "MP";
                    c.NodeIDColumn = "PtID";

                    c.NodeMapLayerID = (int) RoadsoftLayerType.Intersection;
                    c.NodeSchema = "dbo";
                    c.NodeTable = "FW_Intersection";
                    _Road = c;
                }

                return c;
            }
        }

        public static RoadsoftNetwork StormwaterDrainage
        {
            get
            {
                var c = _StormwaterDrainage;

                if (c == null)
                {
                    // Uses the same ID value as Road, so Equals tells the two apart only by
                    // description: Road.Equals(StormwaterDrainage) finds IDs 1 and 1 equal, then
                    // compares "Road" with "Drainage" and returns false.
                    c = new RoadsoftNetwork {ID = DRAINAGE_NETWORK_ID};
                    c.Description = "Drainage";
                    c.LinkBMPColumn = "BMP";
                    c.LinkEMPColumn = "EMP";
                    c.LinkBPTColumn = "BegPointID";
                    c.LinkEPTColumn = "EndPointID";
                    c.LinkIDColumn = "ID";

                    // Both layer IDs are set to -1 here, where Road and Custom take
                    // RoadsoftLayerType values.
                    c.LinkMapLayerID = -1;

                    // from schema
                    c.LinkSchema = "Network";
                    // Uses the DrainageLine and DrainagePoint tables in the Network schema, each
                    // with its own column names, unlike the dbo framework tables of the other two.
                    c.LinkTable = "DrainageLine";
                    c.NodeIDColumn = "PointID";
                    c.NodeMPColumn = "MeasurePoint";

                    c.NodeMapLayerID = -1;
                    c.NodeSchema = "Network";
                    c.NodeTable = "DrainagePoint";
                    _StormwaterDrainage = c;
                }

                return c;
            }
        }

        /// <summary>
        /// The storage context to use.
        /// </summary>
        public IStorageContext StorageContext => SharedDAL.OM.Network;

        /// <summary>
        /// Provides an overload that can be called to allow developer to initialize the database state.  This is useful for
        /// things like refreshing a list of materialized data.
        /// </summary>
        public void DatabaseStateInitialized()
        {
        }

        public void Delete()
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
        }

        public event EventHandler Saved;

        public void Save(DbTransaction transaction)
        {
            throw new NotImplementedException();
        }

        public void Save()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// In the case of a lookup/enumeration, this method returns a collection of known potential values
        /// </summary>
        public override IEnumerable<LookupValue> SeedValues()
        {
            // Returns only Road and Custom, the same pair as BuiltinNetworks, so
            // StormwaterDrainage is not a seed; each call builds a new list around the cached
            // instances.
            return new List<LookupValue> {Road, Custom};
        }

        public void Undo()
        {
            throw new NotImplementedException();
        }

        public void Update()
        {
            throw new NotImplementedException();
        }

        bool IDatabaseEntity.ShowNonEditWindowFeatures
        {
            // Explicit implementation that forwards to the base class member, so the interface
            // view and the base view share one value.
            get => base.ShowNonEditWindowFeatures;
            set => base.ShowNonEditWindowFeatures = value;
        }

        public bool Equals(RoadsoftNetwork other)
        {
            // The == here is the overloaded operator; it goes through object.Equals(other, null),
            // which returns true only when other is null and does not call back into this method.
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Equal when both ID and description match; string.Equals also treats two null
            // descriptions as equal.
            return _ID == other._ID && string.Equals(_Name, other._Name);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            // The is test rejects null and every other type before the cast.
            if (!(obj is RoadsoftNetwork)) return false;
            return Equals((RoadsoftNetwork) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes base.GetHashCode(), _ID and the description hash using the multiplier 397;
                // unchecked lets the products wrap instead of throwing, and a null name adds 0.
                return (base.GetHashCode() * 397 ^ _ID) * 397 ^ (_Name != null ? _Name.GetHashCode() : 0);
            }
        }

        public static bool operator ==(RoadsoftNetwork left, RoadsoftNetwork right)
        {
            // Calls the static object.Equals, which returns true when both sides are null, false
            // when only one is, and otherwise calls left.Equals(object) above.
            return Equals(left, right);
        }

        public static bool operator !=(RoadsoftNetwork left, RoadsoftNetwork right)
        {
            // The exact negation of ==, so null handling matches it.
            return !Equals(left, right);
        }
    }
}
