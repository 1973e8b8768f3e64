/*
 * Holds one point location on the road network as a persisted, bindable entity. It stores the keys
 * of the location: segment link, mile point, reference intersection, reference miles, offset and
 * GPS coordinates. Setting a key fills in the derived display strings from the shared data layer,
 * and each change raises a property-change notification. The storage methods pass the entity to
 * the shared point-reference data set, creating or updating it according to its ID. CopyTo moves
 * the location keys between instances, and Clone and ClearLinearReference both rely on it or on a
 * fresh default instance.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity;
using DALRINOR.Entity.Storage;
using VELVATEC.Roadsoft.Shared.Length;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using ReadOnlyAttribute = DALRINOR.Common.Extensions.PCL.ReadOnlyAttribute;

namespace DALRINOR.Roadsoft.Shared.PCL
{
	/// <summary>
	/// InitializeStorageContext(IStorageContext) reads this attribute by reflection from the
	/// runtime type to find the data set.
	/// </summary>
	[TableAttribute("PointReference", "Network", IncludeCustomFieldsTable = false, IncludeSettingsTable = false, IsDataCollectEditable = true)]
	[DisplayName("Point Reference")]
	public class PointReference : LinearReference, IEntityModel, IDatabaseEntity, IDisplayModel, INotifyPropertyChanged, IDisposable, IShapeGroup
	{
		/// <summary>
		/// The storage context argument is ignored; only the supplied set is kept.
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
			// Looks up the set from the TableAttribute on the runtime type, so a subclass without
			// its own attribute resolves through the attribute on this class.
			DBSet = storageContext.GetDBSet(GetType().GetCustomAttribute<TableAttribute>());
		}
		public void InitializeStorageContext(IStorageContext storageContext, TableAttribute table)
		{
			DBSet = storageContext.GetDBSet(table);
		}
		[Browsable(false)]
		public bool ShowNonEditWindowFeatures { get; set; }

		[Browsable(false)]
		public string Guid { get; set; }

		#region private vars
		private string _BetweenRoads = null;
		private string _CityTownship = null;
		/// <summary>
		/// -1 marks an unreferenced location; the LinkID setter and HasLinearReference both test
		/// against it.
		/// </summary>
		private int _LinkID = -1;
		private double _MeasurePoint;
		private string _PointID = string.Empty;
		private double _RefMiles;
		private string _ReferenceDistanceString = "";
		private string _ReferenceIntersection = "";
		private FrameworkSegmentData _Segment = null;
		private string _SegmentName = "";
		private short _OffsetPosition = 0;
		/// <summary>
		/// Starts with the same text the LinkID setter writes for an unreferenced location, so a
		/// new instance is consistent before LinkID is ever set.
		/// </summary>
		private string _LinearReferenceLabel = "Linear Reference (unreferenced)";
		/// <summary>
		/// Each instance gets its own Road object, which the Road setter disposes when a different
		/// one is assigned.
		/// </summary>
		private RoadEM _Road = new RoadEM();
		private string _SegmentAlias = "";
		private double _Longitude;
		private double _Latitude;
		#endregion
		#region Construct
		/// <summary>
		/// A parameterless instance belongs to the road network.
		/// </summary>
		public PointReference() : 
			this(RoadsoftNetwork.Road)
		{
		}
		/// <summary>
		/// Creates a new instance of the PointReference class
		/// </summary>
		/// <param name="network"></param>
		public PointReference(RoadsoftNetwork network)
		{
			Network = network;
			// The command can always execute and opens the location editor for this instance.
			EditLocation = new WinCommand(o => RoadsoftUIHelper.EditPointLocation(this), o => true);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Storage set this entity is persisted in.
		/// </summary>
		[Browsable(false)]
		public IDBSet DBSet { get; set; } = SharedDAL.OM.Network.PointReference;

		/// <summary>
		/// Primary key.
		/// </summary>
		[Key]
		[Identity(true)]
		[Column("ID", SqlDbType.Int)]
		[Browsable(false)]
		public override int ID { get; set; } = -1;

		/// <summary>
		/// Asset identifier.
		/// </summary>
		[Column("AssetID", SqlDbType.Int)]
		[Browsable(false)]
		public override int AssetID { get; set; }

		/// <summary>
		/// Roads this asset is between.
		/// </summary>
		[Description("Roads this asset is between.")]
		[DisplayName("Between Roads")]
		[Parent(nameof(LinearReferenceLabel))]
		[Dependency(nameof(HasLinearReference))]
		[Display(Order = 4)]
		[ReadOnly]
		public string BetweenRoads
		{
			get { return _BetweenRoads; }
			set { _BetweenRoads = value; OnPropertyChanged(nameof(BetweenRoads)); }
		}

		/// <summary>
		/// Jurisdiction location of this asset.
		/// </summary>
		[Description("Jurisdiction location of this asset.")]
		[DisplayName("City/Township")]
		[Abbreviation("City/Twp")]
		[Parent(nameof(LinearReferenceLabel))]
		[Dependency(nameof(HasLinearReference))]
		[View(ViewType.Text)]
		[Display(Order = 1)]
		[ReadOnly]
		public string CityTownship
		{
			get { return _CityTownship; }
			set { _CityTownship = value; OnPropertyChanged(nameof(CityTownship)); }
		}

		/// <summary>
		/// Corridor Identifier.
		/// </summary>
		[Column("CorridorID", SqlDbType.Int)]
		[SpanIdentifier]
		[DisplayName("PRNo")]
		[Browsable(false)]
		[ReadOnly]
		[FilterField(false)]
		public override int CorridorID { get; set; }

		/// <summary>
		/// Default instance of this database entity.
		/// </summary>
		[Browsable(false)]
		public override IShapeGroup Default
		{
			// Each read builds a new instance rather than returning a cached one.
			get { return PointReference.DefaultValue; }
		}

		/// <summary>
		/// Default instance of this database entity.
		/// </summary>
		[Browsable(false)]
		public static PointReference DefaultValue
		{
			// Returns a fresh object on every call, so callers may modify it without affecting
			// other defaults.
			get { return new PointReference(); }
		}

		/// <summary>
		/// Display name for this asset.
		/// </summary>
		[Browsable(false)]
		[ReadOnly]
		public override string DisplayName
		{
			get { return "None At This Time"; }
		}

		/// <summary>
		/// Asset number for display.
		/// </summary>
		[Browsable(false)]
		[ReadOnly]
		public int DisplayNumber
		{
			// The display number is the corridor identifier, not the ID.
			get { return this.CorridorID; }
		}

		/// <summary>
		/// Command for editing location.
		/// </summary>
		[Dependency(nameof(IsRoadsoft))]
		[DisplayName("Edit Location...")]
		[View(ViewType.Command)]
		[Display(Order = 0)]
		public WinCommand EditLocation { get; }

		/// <summary>
		/// Determines if Roadsoft is the current entity model implementation.
		/// </summary>
		[Browsable(false)]
		public bool IsRoadsoft
		{
			get
			{
				// True for every implementation whose integer value is not zero; EditLocation
				// depends on this through its Dependency attribute.
				return (int)SharedDAL.OM.ConnectionProvider.Implementation != 0;
			}
		}

		/// <summary>
		/// GPS Coordinates
		/// </summary>
		[View(ViewType.GPSCoordinates)]
		[Display(Order = 1)]
		[ReadOnly]
		public string GPSCoordinates { get { return "GPS Coordinates"; } }

		/// <summary>
		/// Determines if linear reference information is populated.
		/// </summary>
		[Browsable(false)]
		public bool HasLinearReference
		{
			get
			{
				// Only -1 counts as no linear reference; the display properties that carry a
				// Dependency on this are tied to it.
				return !(LinkID == -1);
			}
		}

		/// <summary>
		/// Determines if this entity is dirty.
		/// </summary>
		[Browsable(false)]
		public bool IsDirty { get; }

		/// <summary>
		/// Is this asset located by GPS point.
		/// </summary>
		[Browsable(false)]
		[Column("IsGPSLocated", SqlDbType.Bit)]
		[DisplayName("GPS Located")]
		[Description("Indication of asset collection by GPS point rather than reference distance or milepoint.")]
		[Parent(nameof(GPSCoordinates))]
		[View(ViewType.ReadOnlyBoolean)]
		[Display(Order = 1)]
		[BooleanDisplayStrings("Yes", "No", false)]
		[ReadOnly]
		public bool IsGPSLocated { get; set; }

		/// <summary>
		/// Angular distance north or south of the earth's equator.
		/// </summary>
		[Column("Latitude", SqlDbType.Float)]
		[Format(ApplyFormatting = false)]
		[Description("Angular distance of this asset north or south of the earth's equator.")]
		[Parent(nameof(GPSCoordinates))]
		[FilterField(false)]
		[Display(Order = 1)]
		[ReadOnly]
		public double Latitude
		{
			get { return _Latitude; }
			set { _Latitude = value; OnPropertyChanged(nameof(Latitude)); }
		}

		/// <summary>
		/// RoadsoftLayerType for this asset.
		/// </summary>
		[Browsable(false)]
		public RoadsoftLayerType LayerType
		{
			// A direct cast, so a LayerTypeID with no matching enum member still yields a value.
			get { return (RoadsoftLayerType)this.LayerTypeID; }
		}

		/// <summary>
		/// Primary key of LayerTypeID.
		/// </summary>
		[Column("LayerTypeID", SqlDbType.Int)]
		[Browsable(false)]
		public override int LayerTypeID { get; set; }

		/// <summary>
		/// Linear reference information.
		/// </summary>
		[DisplayName("Location")]
		[Dependency(nameof(HasLinearReference))]
		[View(ViewType.GPSCoordinates)]
		[Display(Order = 1)]
		[ReadOnly]
		public string LinearReferenceLabel
		{
			get { return _LinearReferenceLabel; }
			set { _LinearReferenceLabel = value; OnPropertyChanged(nameof(LinearReferenceLabel)); }
		}

		/// <summary>
		/// Foreign key of the road segment this asset lies on.
		/// </summary>
		[Column("LinkID", SqlDbType.Int)]
		[Browsable(false)]
		[ReadOnly]
		public int LinkID
		{
			get { return _LinkID; }
			set
			{
				_LinkID = value;
				OnPropertyChanged(nameof(LinkID));
				// Any value of 0 or more loads the segment record; a negative value installs an
				// empty segment so the derived road and jurisdiction fields are recomputed from
				// it.
				if (LinkID > -1)
				{
					// Assigning Segment runs its setter, which refreshes BetweenRoads and
					// CityTownship before the name fields below are set.
					Segment = SharedDAL.OM.FrameworkSegment.Retrive(this.LinkID);
				}
				else
				{
					Segment = new FrameworkSegmentData();
				}

				if (_LinkID > -1)
				{
					SegmentAlias = SharedDAL.OM.FWSegmentAlias.Retrive(_LinkID).Name;
					// Uses the current MeasurePoint with default number formatting; setting
					// MeasurePoint afterwards rebuilds the name with three decimals, which is why
					// CopyTo sets LinkID first.
					SegmentName = new StringBuilder().Append('(').Append(MeasurePoint).Append(") ").Append(SegmentAlias).ToString();
					LinearReferenceLabel = "Linear Reference";
				}
				else
				{
					// Unreferenced locations show "[None]" for both name fields and the
					// unreferenced label.
					SegmentName = "[None]";
					SegmentAlias = "[None]";
					LinearReferenceLabel = "Linear Reference (unreferenced)";
				}
			}
		}

		/// <summary>
		/// Segment Alias name.
		/// </summary>
		[Browsable(false)]
		[Column("SegmentAlias", SqlDbType.VarChar)]
		[DisplayName("PR Name")]
		[FilterField(true, FilterType = FilterFieldType.ClassType)]
		public string SegmentAlias
		{
			get { return _SegmentAlias; }
			// Only the LinkID setter assigns this value, so the alias always follows the current
			// link.
			private set { _SegmentAlias = value; OnPropertyChanged(nameof(SegmentAlias)); }
		}

		/// <summary>
		/// Angular distance east or west of the meridian at Greenwich, England.
		/// </summary>
		[Column("Longitude", SqlDbType.Float)]
		[Format(ApplyFormatting = false)]
		[Description("Angular distance of this asset east or west of the meridian at Greenwich, England.")]
		[Parent(nameof(GPSCoordinates))]
		[FilterField(false)]
		[Display(Order = 2)]
		[ReadOnly]
		public double Longitude
		{
			get { return _Longitude; }
			set { _Longitude = value; OnPropertyChanged(nameof(Longitude)); }
		}


		/// <summary>
		/// Point On Linear Reference Value.
		/// </summary>
		[Column("MeasurePoint", SqlDbType.Decimal, Precision = 6, Scale = 3)]
		[PointOnSpan]
		[DisplayName("Mile Point")]
		[Browsable(false)]
		[FilterField(false)]
		[ReadOnly]
		public double MeasurePoint
		{
			get { return _MeasurePoint; }
			set
			{
				_MeasurePoint = value;
				OnPropertyChanged(nameof(MeasurePoint));
				// Needs LinkID already set; with LinkID still -1 the name stays "[None]" even if a
				// mile point is given.
				if (_LinkID > -1)
				{
					// For example, mile point 1.5 on a link whose alias is "Main St" gives
					// "(1.500) Main St".
					SegmentName = new StringBuilder().Append('(').Append(MeasurePoint.ToString("0.000")).Append(") ").Append(SharedDAL.OM.FWSegmentAlias.Retrive(_LinkID).Name).ToString();
				}
				else
				{
					SegmentName = "[None]";
				}
				OnPropertyChanged(nameof(SegmentName));
			}
		}
		/// <summary>
		/// Network this entity belongs to.  
		/// </summary>
		[Browsable(false)]
		[Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "Network")]
		[FilterField(false)]
		public RoadsoftNetwork Network { get; set; }

		/// <summary>
		/// Foreign key of the Network this entity belongs to. 
		/// </summary>
		[Browsable(false)]
		public override int NetworkID
		{
			get
			{
				// Throws a null reference exception once Dispose has cleared Network.
				return Network.ID;
			}
		}
		/// <summary>
		/// Offset position.
		/// </summary>
		[Column("OffsetPosition", SqlDbType.SmallInt)]
		[Browsable(false)]
		[ReadOnly]
		public short OffsetPosition
		{
			get { return _OffsetPosition; }
			set { _OffsetPosition = value; OnPropertyChanged(nameof(OffsetPosition)); }
		}

		/// <summary>
		/// Intersection identifier.
		/// </summary>
		[Column("PointID", SqlDbType.VarChar, 40)]
		[Browsable(false)]
		public string PointID
		{
			get { return _PointID; }
			set 
			{ 
				_PointID = value; 
				// Cleared first so the lookup below always starts from no intersection name.
				ReferenceIntersection = null;
				OnPropertyChanged(nameof(PointID));
				// The values "-1" and "0", and any value IsNullOrEmpty accepts, are treated as
				// unassigned and skip the intersection lookup.
				if (this.PointID != "-1" && this.PointID != "0" && !this.PointID.IsNullOrEmpty())
				{
					ReferenceIntersection = SharedDAL.OM.Intersection.Retrieve(this.PointID).Name;
				}
				else
				{
					ReferenceIntersection = "[Unassigned]";
				}
			}
		}


		/// <summary>
		/// Reference Distance String Representation.
		/// </summary>
		[DisplayName("Reference Distance")]
		[Abbreviation("Ref Dist")]
		[Description("Distance from this asset to the reference intersection (negative numbers are before the intersection, zero is at the intersection, and positive numbers are after the intersection).")]
		[Parent(nameof(LinearReferenceLabel))]
		[Dependency(nameof(HasLinearReference))]
		[Display(Order = 3)]
		[ReadOnly]
		public string ReferenceDistanceString
		{
			get { return _ReferenceDistanceString; }
			set { _ReferenceDistanceString = value; OnPropertyChanged(nameof(ReferenceDistanceString)); }
		}

		/// <summary>
		/// Where this asset is referenced from.
		/// </summary>
		[Description("Intersection point of reference for this asset.")]
		[DisplayName("Reference Intersection")]
		[Abbreviation("Ref Int")]
		[Parent(nameof(LinearReferenceLabel))]
		[Dependency(nameof(HasLinearReference))]
		[Display(Order = 1)]
		[ReadOnly]
		public string ReferenceIntersection
		{
			get { return _ReferenceIntersection; }
			set { _ReferenceIntersection = value; OnPropertyChanged(nameof(ReferenceIntersection)); }
		}


		/// <summary>
		/// MP Reference
		/// </summary>
		[Column("RefMiles", SqlDbType.Decimal, Precision = 6, Scale = 3)]
		[Browsable(false)]
		[ReadOnly]
		public double RefMiles
		{
			get { return _RefMiles; }
			set
			{
				_RefMiles = value;
				OnPropertyChanged(nameof(RefMiles));
				// The label shows the value in miles and in feet; for example, 0.5 with a ToFeet
				// result of 2640 gives "0.5 mi. (2640 ft.)".
				ReferenceDistanceString = new StringBuilder().Append(RefMiles).Append(" mi. (").Append(RefFeet).Append(" ft.)").ToString();
			}
		}

		/// <summary>
		/// Road name and milepoint.
		/// </summary>
		[DisplayName("(MP): Segment Name")]
		[Description("Roadway milepoint and segment name for this asset location.")]
		[Abbreviation("(MP): Seg Name")]
		[Parent(nameof(LinearReferenceLabel))]
		[Dependency(nameof(HasLinearReference))]
		[ReadOnly]
		public string SegmentName
		{
			get { return _SegmentName; }
			set { _SegmentName = value; OnPropertyChanged(nameof(SegmentName)); }
		}

		/// <summary>
		/// Storage context of the network database.
		/// </summary>
		[Browsable(false)]
		public IStorageContext StorageContext { get { return SharedDAL.OM.Network; } }

		/// <summary>
		/// Reference distance in feet.
		/// </summary>
		[Browsable(false)]
		private int RefFeet
		{
			get
			{
				// Converts through decimal, so the feet value is whatever whole number ToFeet
				// returns for the exact mile amount.
				return SharedUtilsPCL.Convert.Miles.ToFeet((decimal)RefMiles);
			}
		}
		/// <summary>
		/// Road segment containing this entity.
		/// </summary>
		[Browsable(false)]
		private FrameworkSegmentData Segment
		{
			get { return _Segment; }
			set
			{
				_Segment = value;
				OnPropertyChanged(nameof(Segment));
					
				// A null segment changes none of the derived fields, so they keep their previous
				// values.
				if (_Segment != null)
				{
					BetweenRoads = Segment.FromDesc + " & " + Segment.ToDesc;
					// Codes of 0 or below skip the lookup and use the undefined jurisdiction
					// description.
					if (Segment.CityTwp > 0)
					{
						CityTownship = SharedDAL.OM.Lookups.CityTownship.GetByID(Segment.CityTwp)?.Description;
						// An unknown code returns no lookup entry, which the null-conditional
						// turns into null, so it falls back to the undefined description as well.
						if (CityTownship == null)
						{
							CityTownship = CityTownshipLookupValue.UndefinedValue.Description;
						}
					}
					else
					{
						CityTownship = CityTownshipLookupValue.UndefinedValue.Description;
					}
				}
			}
		}
		#endregion

		#region IDatabaseEntity
		public void DatabaseStateInitialized()
		{
		}

		/// <summary>
		/// Deletes through the shared point-reference set with no transaction, not through the
		/// DBSet property.
		/// </summary>
		public void Delete()
		{
			((GenericDAL<PointReference>)SharedDAL.OM.Network.PointReference).Delete(this, null);
		}

		/// <summary>
		/// Network is shared with other objects through Clone, CopyTo and the default network, so
		/// this entity only releases its own reference to it.
		/// </summary>
		public void Dispose()
		{
			Network = null;
		}

		public void Save(DbTransaction transaction)
		{
			// ID starts at -1, so an instance never saved, including a clone, is inserted; any
			// other ID is updated in place.
			if (ID == -1)
			{
				((DBSetInternal<PointReference>)SharedDAL.OM.Network.PointReference).Create(this, transaction);
				return;
			}
			((GenericDAL<PointReference>)SharedDAL.OM.Network.PointReference).Update(this, transaction);
		}

		public void Save()
		{
			// Saves without a transaction.
			Save(null);
		}

		public void Undo()
		{
			throw new NotSupportedException();
		}

		public void Update()
		{
			throw new NotSupportedException();
		}

		public void ClearLinearReference()
		{
			// A new instance supplies the unreferenced defaults: LinkID -1, mile point 0, offset
			// 0, corridor 0, empty PointID and reference miles 0.
			var cleared = new PointReference();
			// LinkID is cleared before MeasurePoint, so the mile point setter writes "[None]"
			// instead of looking up an alias.
			LinkID = cleared.LinkID;
			MeasurePoint = cleared.MeasurePoint;
			OffsetPosition = cleared.OffsetPosition;
			CorridorID = cleared.CorridorID;
			// The empty PointID sets ReferenceIntersection to "[Unassigned]", and the zero
			// reference miles rebuild the distance label below.
			PointID = cleared.PointID;
			RefMiles = cleared.RefMiles;
		}
		#endregion

		#region IDisplayModel
		[Browsable(false)]
		[DisplayName("Road")]
		[Foreign("PointOnSpanningEntityRelationship", "Road", CreateForeignKey = false)]
		public RoadEM Road
		{
			get => _Road;
			set
			{
				// Assigning the same object again leaves it alive; only a replaced, different Road
				// is disposed.
				if (_Road != null && !ReferenceEquals(_Road, value))
				{
					_Road.Dispose();
				}
				_Road = value;
				OnPropertyChanged(nameof(Road));
			}
		}
		public override void CopyTo(LinearReference verwrittenRef)
		{
			// A null argument also fails this type test and throws.
			if (!(verwrittenRef is PointReference))
			{
				throw new NotSupportedException();
			}
			PointReference verwrittenPR = (PointReference)verwrittenRef;
			// LinkID must precede MeasurePoint so the target's segment name ends up with the
			// three-decimal mile point and the alias of the new link.
			verwrittenPR.LinkID = LinkID;
			verwrittenPR.MeasurePoint = MeasurePoint;
			verwrittenPR.OffsetPosition = OffsetPosition;
			verwrittenPR.CorridorID = CorridorID;
			verwrittenPR.PointID = PointID;
			verwrittenPR.RefMiles = RefMiles;
			// The target receives this Road object, and the Road setter disposes the target's
			// previous Road.
			verwrittenPR.Road = Road;
			verwrittenPR.Network = Network;
			verwrittenPR.Longitude = Longitude;
			verwrittenPR.Latitude = Latitude;
			// ID, Guid, IsGPSLocated and DBSet are not copied, so the target keeps its own
			// identity and storage.
			verwrittenPR.AssetID = AssetID;
			verwrittenPR.LayerTypeID = LayerTypeID;
		}

		public PointReference Clone()
		{
			// The clone keeps ID -1 from its constructor, so saving it inserts a new record
			// instead of overwriting this one.
			var clone = new PointReference();
			CopyTo(clone);
			return clone;
		}

		#endregion
	}
}
