/*
 * Holds the linear and GPS location of a polygon asset as a row of the Network schema's
 * PolygonReference table. It also keeps read-only display text derived from the stored key
 * columns. Setting LinkID, PointID, MeasurePoint, RefMiles or the private Segment queries
 * SharedDAL.OM lookups and rewrites SegmentName, SegmentAlias, ReferenceIntersection,
 * BetweenRoads, CityTownship, ReferenceDistanceString or LinearReferenceLabel, raising change
 * notifications along the way. Save picks Create or Update from the -1 ID sentinel. CopyTo, Clone
 * and ClearLinearReference assign through those setters, so the derived text is rebuilt rather
 * than copied.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity;
using DALRINOR.Entity.Storage;
using static DALRINOR.Common.DB.PCL.ForeignAttribute;
using VELVATEC.Roadsoft.Shared.Length;
using ReadOnlyAttribute = DALRINOR.Common.Extensions.PCL.ReadOnlyAttribute;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// Maps the class to the PolygonReference table in the Network schema, with no companion
    /// settings or custom-field tables.
    /// </summary>
    [Table("PolygonReference", "Network", IsDataCollectEditable = true, IncludeSettingsTable = false,
        IncludeCustomFieldsTable = false)]
    [DisplayName("Polygon Reference")]
    public class PolygonReference : LinearReference, IEntityModel, IDatabaseEntity
    {
        [Browsable(false)]
        public string Guid { get; set; }

        /// <summary>
        /// The storage context argument is not used; only the given set is kept.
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
            // Resolves the set from the TableAttribute on the runtime type, so it follows whatever
            // table that type declares.
            DBSet = storageContext.GetDBSet(GetType().GetCustomAttribute<TableAttribute>());
        }

        public void InitializeStorageContext(IStorageContext storageContext, TableAttribute table)
        {
            // An explicitly passed table takes precedence over the one declared on the class.
            DBSet = storageContext.GetDBSet(table);
        }

        [Browsable(false)]
        public bool ShowNonEditWindowFeatures { get; set; }

        [Browsable(false)]
        public IDBSet DBSet { get; set; } = SharedDAL.OM.Network.PolygonReference;

        [Key]
        [Identity(true)]
        [Column("ID", SqlDbType.Int)]
        [Browsable(false)]
        public override int ID { get; set; } = -1;

        [SpanIdentifier]
        [ReadOnly]
        [Browsable(false)]
        [Column("CorridorID", SqlDbType.Int)]
        [DisplayName("PRNo")]
        [FilterField(false)]
        public override int CorridorID { get; set; }

        /// <summary>
        /// -1 means the record is not tied to a framework segment.
        /// </summary>
        private int _LinkID = -1;

        [ReadOnly]
        [Browsable(false)]
        [Column("LinkID", SqlDbType.Int)]
        public int LinkID
        {
            get { return _LinkID; }
            // Order matters here: loading Segment first fills BetweenRoads and CityTownship, then
            // the alias and SegmentName are built. SegmentName uses MeasurePoint's current value
            // with default formatting. For example, LinkID 12 with MeasurePoint 1.5 gives "(1.5) "
            // plus the alias, and a later MeasurePoint assignment reformats it to three decimals.
            set
            {
                _LinkID = value;
                OnPropertyChanged("LinkID");
                if (LinkID > -1)
                    Segment = SharedDAL.OM.FrameworkSegment.Retrive(LinkID);
                else
                    Segment = new FrameworkSegmentData();
                // Any negative value, not only -1, takes the unreferenced branch below and gets
                // placeholder text.
                if ((_LinkID > -1))
                {
                    SegmentAlias = SharedDAL.OM.FWSegmentAlias.Retrive(_LinkID).Name;
                    SegmentName = "(" + MeasurePoint.ToString() + ") " + SegmentAlias;
                    LinearReferenceLabel = "Linear Reference";
                }
                else
                {
                    SegmentName = "[None]";
                    SegmentAlias = "[None]";
                    LinearReferenceLabel = "Linear Reference (unreferenced)";
                }
            }
        }

        private string _PointID = string.Empty;

        [Column("PointID", SqlDbType.VarChar, 40)]
        [Browsable(false)]
        public string PointID
        {
            get { return _PointID; }
            // ReferenceIntersection is cleared before the lookup, so it never keeps the previous
            // point's name while the new one is resolved. An ID reported empty shows
            // "[Unassigned]".
            set
            {
                _PointID = value;
                ReferenceIntersection = null;
                OnPropertyChanged("PointID");

                if (!PointID.IsNullOrEmpty())
                    ReferenceIntersection = SharedDAL.OM.Intersection.Retrieve(PointID).Name;
                else
                    ReferenceIntersection = "[Unassigned]";
            }
        }


        [Column("AssetID", SqlDbType.Int)]
        [Browsable(false)]
        public override int AssetID { get; set; }


        [Browsable(false)]
        [ReadOnly]
        [Column("IsGPSLocated", SqlDbType.Bit)]
        [DisplayName("GPS Located")]
        [Description("Indication of asset collection by GPS point rather than reference distance or milepoint.")]
        [Parent("GPSCoordinates")]
        [Display(Order = 1)]
        [View(ViewType.LookupBoolean)]
        [BooleanDisplayStrings("Yes", "No")]
        public bool IsGPSLocated { get; set; }

        [ReadOnly]
        [Column("Latitude", SqlDbType.Float)]
        [Description("Angular distance of this asset north or south of the earth's equator.")]
        [Parent("GPSCoordinates")]
        [Display(Order = 1)]
        [Format(false)]
        [FilterField(false)]
        [Browsable(false)]
        public double Latitude { get; set; }

        [ReadOnly]
        [Column("Longitude", SqlDbType.Float)]
        [Description("Angular distance of this asset east or west of the meridian at Greenwich, England.")]
        [Parent("GPSCoordinates")]
        [Display(Order = 2)]
        [Format(false)]
        [FilterField(false)]
        [Browsable(false)]
        public double Longitude { get; set; }

        /// <summary>
        /// Starts with the same unreferenced text the LinkID setter writes for negative IDs, so a
        /// new record reads as unreferenced before any link is set.
        /// </summary>
        private string _LinearReferenceLabel = "Linear Reference (unreferenced)";

        [ReadOnly]
        [Display(Order = 1)]
        [View(ViewType.Static)]
        [DependencyAttribute("HasLinearReference")]
        public string LinearReferenceLabel
        {
            get { return _LinearReferenceLabel; }
            set { _LinearReferenceLabel = value; }
        }

        private RoadEM _Road = new RoadEM();
        [ForeignAttribute("PointOnSpanningEntityRelationship",
            "Road",
            TableAttributeSource.Local,
            CreateForeignKey = false,
            Actions =
                    ForeignAttribute.RelationalAction.ManyToOne,
            Features = ForeignAttribute.RelationshipFeature.AddNew |
                       ForeignAttribute.RelationshipFeature.EditObject |
                       ForeignAttribute.RelationshipFeature.GridDisplay)]
        [DisplayName("Road")]
        [Browsable(false)]
        public RoadEM Road
        {
            get { return _Road; }
            // The previous road is disposed when a different instance (including null) is
            // assigned. Reassigning the same reference does not dispose it, and a null old value
            // is skipped.
            set
            {
                if (_Road != null && !ReferenceEquals(_Road, value))
                {
                    _Road.Dispose();
                }

                _Road = value;
                OnPropertyChanged("Road");
            }
        }

        [ReadOnly]
        [Display(Order = 3)]
        [DisplayName("Reference Distance")]
        [Abbreviation("Ref Dist")]
        [Parent("LinearReferenceLabel")]
        [Description(
            "Distance from this asset to the reference intersection (negative numbers are before the intersection, zero is at the intersection, and positive numbers are after the intersection).")]
        public string ReferenceDistanceString
        {
            get { return _ReferenceDistanceString; }
            set
            {
                _ReferenceDistanceString = value;
                OnPropertyChanged("ReferenceDistanceString");
            }
        }

        [ReadOnly]
        [Parent("LinearReferenceLabel")]
        [Display(Order = 1)]
        [DisplayName("Reference Intersection")]
        [Abbreviation("Ref Int")]
        [Description("Intersection point of reference for this asset.")]
        public string ReferenceIntersection
        {
            get { return _ReferenceIntersection; }
            set
            {
                _ReferenceIntersection = value;
                OnPropertyChanged("ReferenceIntersection");
            }
        }

        [ReadOnly]
        [Parent("LinearReferenceLabel")]
        [Display(Order = 4)]
        [DisplayName("Between Roads")]
        [Description("Roads this asset is between.")]
        public string BetweenRoads
        {
            get { return _BetweenRoads; }
            set
            {
                _BetweenRoads = value;
                OnPropertyChanged("BetweenRoads");
            }
        }

        [ReadOnly]
        [Parent("LinearReferenceLabel")]
        [Display(Order = 1)]
        [DisplayName("City/Township")]
        [Abbreviation("City/Twp")]
        [Description("Jurisdiction location of this asset.")]
        [View(ViewType.LookupString)]
        public string CityTownship
        {
            get { return _CityTownship; }
            set
            {
                _CityTownship = value;
                OnPropertyChanged("CityTownship");
            }
        }

        [Browsable(false)]
        [Column("OffsetPosition", SqlDbType.SmallInt)]
        [ReadOnly]
        public short OffsetPosition { get; set; }

        /// <summary>
        /// Mirrors CorridorID; it has no storage of its own.
        /// </summary>
        [ReadOnly]
        [Browsable(false)]
        public int DisplayNumber
        {
            get { return CorridorID; }
        }

        private double _MeasurePoint;
        private string _ReferenceDistanceString;
        private string _ReferenceIntersection;
        private double _RefMiles;
        private FrameworkSegmentData _Segment;
        private string _SegmentName;

        [Browsable(false)]
        [DisplayName("Mile Point")]
        [PointOnSpan]
        [Column("MeasurePoint", SqlDbType.Decimal, Precision = 6, Scale = 3)]
        [ReadOnly]
        [FilterField(true, FilterType = FilterFieldType.Decimal)]
        public double MeasurePoint
        {
            get { return _MeasurePoint; }
            // Rebuilds SegmentName with three decimals, matching the column's scale of 3. For
            // example, 2.5 on a linked record becomes "(2.500) " plus the alias fetched again for
            // _LinkID. With no link it shows "[None]".
            set
            {
                _MeasurePoint = value;
                OnPropertyChanged("MeasurePoint");
                if ((_LinkID > -1))
                {
                    SegmentName = "(" + MeasurePoint.ToString("0.000") + ") " +
                                  SharedDAL.OM.FWSegmentAlias.Retrive(_LinkID).Name;
                }
                else
                {
                    SegmentName = "[None]";
                }
            }
        }

        [Browsable(false)]
        [Column("RefMiles", SqlDbType.Decimal, Precision = 6, Scale = 3)]
        [ReadOnly]
        public double RefMiles
        {
            get { return _RefMiles; }
            // Each assignment regenerates ReferenceDistanceString as miles plus the feet value
            // from RefFeet, so the two always reflect the same distance.
            set
            {
                _RefMiles = value;
                OnPropertyChanged("RefMiles");
                ReferenceDistanceString = string.Format("{0} mi. ({1} ft.)", RefMiles, this.RefFeet);
            }
        }

        [Browsable(false)]
        private int RefFeet => SharedUtilsPCL.Convert.Miles.ToFeet((decimal)RefMiles);

        [Browsable(false)]
        private FrameworkSegmentData Segment
        {
            get { return _Segment; }
            // A null segment leaves BetweenRoads and CityTownship as they were. Otherwise
            // BetweenRoads joins the from and to descriptions with " & ". A CityTwp of zero or
            // less, or an ID with no lookup entry, falls back to the undefined lookup's
            // description.
            set
            {
                _Segment = value;
                OnPropertyChanged("Segment");
                if (_Segment != null)
                {
                    BetweenRoads = Segment.FromDesc + " & " + Segment.ToDesc;
                    if (Segment.CityTwp > 0)
                    {
                        CityTownship = SharedDAL.OM.Lookups.CityTownship.GetByID(Segment.CityTwp)?.Description;
                        if (CityTownship == null)
                            CityTownship = CityTownshipLookupValue.UndefinedValue.Description;
                    }
                    else
                    {
                        CityTownship = CityTownshipLookupValue.UndefinedValue.Description;
                    }
                }
            }
        }

        [Column("LayerTypeID", SqlDbType.Int)]
        [Browsable(false)]
        public override int LayerTypeID { get; set; }

        /// <summary>
        /// Assigned once in the constructor. Its dependency on IsRoadsoft ties its display to the
        /// connection provider.
        /// </summary>
        [Display(Order = 0)]
        [View(ViewType.ForeignEditButton)]
        [DisplayName("Edit Location...")]
        [DependencyAttribute("IsRoadsoft")]
        public WinCommand EditLocation { get; }

        /// <summary>
        /// True for every provider implementation except Entitystorage.
        /// </summary>
        [Browsable(false)]
        public bool IsRoadsoft => SharedDAL.OM.ConnectionProvider.Implementation != ProviderImplementation.Entitystorage;

        [ReadOnly]
        [DisplayName("(MP): Segment Name")]
        [Abbreviation("(MP): Seg Name")]
        [Description("Roadway milepoint and segment name for this asset location.")]
        [Parent("LinearReferenceLabel")]
        public string SegmentName
        {
            get { return _SegmentName; }
            set
            {
                _SegmentName = value;
                OnPropertyChanged("SegmentName");
            }
        }

        [ReadOnly]
        [Display(Order = 1)]
        [View(ViewType.Static)]
        public string GPSCoordinates => "GPS Coordinates";

        [Browsable(false)]
        [FilterField(false)]
        [ForeignAttribute("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "Network", TableAttributeSource.Local)]
        public RoadsoftNetwork Network { get; set; }

        [Browsable(false)]
        public override int NetworkID
        {
            // Requires Network to be assigned; the value is the ID of that network lookup.
            get { return ((LookupValue)this.Network).ID; }
        }

        [Browsable(false)]
        public bool IsDirty { get; }

        [Browsable(false)]
        public bool HasLinearReference
        {
            // Only exactly -1 counts as unreferenced here.
            get { return !LinkID.Equals(-1); }
        }

        [Browsable(false)]
        public IStorageContext StorageContext
        {
            // Always the Network storage context, regardless of which set DBSet holds.
            get { return SharedDAL.OM.Network; }
        }

        public void DatabaseStateInitialized()
        {
        }

        public void Delete()
        {
            // Goes straight to the Network PolygonReference set rather than through the DBSet
            // property.
            SharedDAL.OM.Network.PolygonReference.Delete(this);
        }

        public void Dispose()
        {
            // Only the network object is disposed here; Road is left alone.
            if (Network != null)
            {
                Network.Dispose();
            }
        }

        public void Save(DbTransaction transaction)
        {
            // The transaction may be null, which is what the parameterless Save passes.
            if (ID.Equals(-1))
                SharedDAL.OM.Network.PolygonReference.Create(this, transaction);
            else
                SharedDAL.OM.Network.PolygonReference.Update(this, transaction);
        }

        public void Save()
        {
            Save(null);
        }

        public void Undo()
        {
            throw new NotImplementedException();
        }

        public void Update()
        {
            throw new NotImplementedException();
        }

        public void ClearLinearReference()
        {
            // A fresh instance supplies the defaults, and assigning them through the setters
            // resets the derived text. LinkID -1 restores "[None]" and the unreferenced label, and
            // the empty PointID restores "[Unassigned]". GPS fields, Road, Network, AssetID and
            // LayerTypeID keep their values.
            PolygonReference ptr = new PolygonReference();
            LinkID = ptr.LinkID;
            MeasurePoint = ptr.MeasurePoint;
            OffsetPosition = ptr.OffsetPosition;
            CorridorID = ptr.CorridorID;
            PointID = ptr.PointID;
            RefMiles = ptr.RefMiles;
        }

        private string _BetweenRoads;

        private string _CityTownship;

        public override void CopyTo(LinearReference rec)
        {
            // Only PolygonReference targets are supported; any other LinearReference throws.
            if (!(rec is PolygonReference))
                throw new NotImplementedException();
            PolygonReference ref1 = (PolygonReference)rec;
            // LinkID is assigned before MeasurePoint, so the target's SegmentName ends up in the
            // three-decimal form.
            ref1.LinkID = LinkID;
            ref1.MeasurePoint = MeasurePoint;
            ref1.OffsetPosition = OffsetPosition;
            ref1.CorridorID = CorridorID;
            ref1.PointID = PointID;
            ref1.RefMiles = RefMiles;
            ref1.Latitude = Latitude;
            ref1.Longitude = Longitude;
            // Road and Network are shared by reference, not duplicated. ID and Guid are not
            // copied, so the target keeps its own ID.
            ref1.Road = Road;
            ref1.Network = Network;
            ref1.AssetID = AssetID;
            ref1.LayerTypeID = LayerTypeID;
        }

        [Browsable(false)]
        public static PolygonReference DefaultValue
        {
            // Returns a new instance on every read, so callers never share or mutate a common
            // default.
            get { return new PolygonReference(); }
        }

        public PolygonReference Clone()
        {
            // Because ID is not copied, the clone keeps -1, and saving it creates a new row.
            PolygonReference pr = new PolygonReference();
            CopyTo(pr);
            return pr;
        }


        [Browsable(false)]
        public override IShapeGroup Default
        {
            get { return DefaultValue; }
        }

        [ReadOnly]
        [Browsable(false)]
        public override string DisplayName
        {
            get { return "None At This Time"; }
        }


        /// <summary>
        /// Wires the Edit Location command to open the polygon location editor for this instance.
        /// Its can-execute check always returns true.
        /// </summary>
        public PolygonReference()
        {
            EditLocation = new WinCommand(o =>
            {
                RoadsoftUIHelper.EditPolygonLocation(this);
            }, o =>
            {
                return true;
            });
        }

        [Browsable(false)]
        public RoadsoftLayerType LayerType
        {
            // A direct cast, so an ID with no named enum member still yields a value rather than
            // failing.
            get { return (RoadsoftLayerType)LayerTypeID; }
        }

        [Browsable(false)]
        public string SegmentAlias
        {
            get { return _SegmentAlias; }
            // Written only by the LinkID setter; changing MeasurePoint does not refresh it.
            private set
            {
                _SegmentAlias = value;
                OnPropertyChanged("SegmentAlias");
            }
        }

        private string _SegmentAlias;
    }
}
