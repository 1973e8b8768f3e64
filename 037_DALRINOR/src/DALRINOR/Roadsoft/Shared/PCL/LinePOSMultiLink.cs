/*
 * Maps two kinds of linear location records for assets onto tables in the "Network" schema using
 * column and foreign-key attributes, and exposes the single-link kind to a property grid. The
 * multi-link class holds a begin link and an end link with measure points, and only binds itself
 * to a storage set. In the single-link class, assigning LinkID loads the framework segment and its
 * alias, and the segment setter then fills the between-roads text and the city or township
 * description. Saving, updating, deleting and reverting the single-link class all go through the
 * shared network storage's LineSingleLinkReference set. Dispose releases the network and road
 * objects each instance holds.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;
using DALRINOR.Common.Extensions.PCL;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View.CopyPaste;
using DALRINOR.MapComponent;
using static DALRINOR.Common.DB.PCL.ForeignAttribute;

using ReadOnlyAttribute = DALRINOR.Common.Extensions.PCL.ReadOnlyAttribute;

namespace DALRINOR.Roadsoft.Shared.PCL
{
	/// <summary>
	/// A location that runs from a measure point on a begin link to a measure point on an end link,
	/// as opposed to the single-link class below.
	/// </summary>
	[Table("LineMultiLinkReference", "Network", IsDataCollectEditable = true, IncludeSettingsTable = false, IncludeCustomFieldsTable = false)]
	public class LineMultiLinkReference : LinearReference, IEntityModel
	{
        [Browsable(false)]
        public bool ShowNonEditWindowFeatures { get; set; }

		#region Database fields

		[Column("AssetID", SqlDbType.Int)]
		public override int AssetID { get; set; }

		[Column("BegLinkID", SqlDbType.Int)]
		public int BegLinkID { get; set; }

		/// <summary>
		/// Decimal(6,3) keeps three whole and three fractional digits, so values up to 999.999 fit
		/// the column.
		/// </summary>
		[Column("BegMeasurePoint", SqlDbType.Decimal, Precision = 6, Scale = 3)]
		public double BegMeasurePoint { get; set; }

		/// <summary>
		/// This class carries no Column attribute for CorridorID, whereas the single-link class
		/// maps it to "CourseID".
		/// </summary>
		public override int CorridorID { get; set; }

		[Column("EndLinkID", SqlDbType.Int)]
		public int EndLinkID { get; set; }

		[Column("EndMeasurePoint", SqlDbType.Decimal, Precision = 6, Scale = 3)]
		public double EndMeasurePoint { get; set; }

        public override string DisplayName
        {
            get => DisplayValue;
        }


        #endregion



        #region Primary Key

        [Key, Identity(true), Column("ID", SqlDbType.Int)]
		public override int ID { get; set; }

		#endregion



		#region Unmapped


		public override void CopyTo(LinearReference lin)
		{
			throw new NotImplementedException();
		}

		public bool IsDirty { get; }

		/// <summary>
		/// The cast performs no range check, so an unknown LayerTypeID yields an unnamed enum value
		/// instead of an error.
		/// </summary>
		public RoadsoftLayerType LayerType => (RoadsoftLayerType)LayerTypeID;

		[Column("LayerTypeID", SqlDbType.Int)]
		public override int LayerTypeID { get; set; }

		[Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", nameof(Network), TableAttributeSource.Source_Project)]
		public RoadsoftNetwork Network { get; set; }

		/// <summary>
		/// Reads through Network, so Network must be assigned before NetworkID is read.
		/// </summary>
		[Browsable(false)]
		public override int NetworkID => Network.ID;

		[Column("OffsetPosition", SqlDbType.SmallInt)]
		public short OffsetPosition { get; set; }

        [Browsable(false)]
        public string Guid { get; set; } = "";


        /// <summary>
        /// Returns the shared network context whatever context was passed to
        /// InitializeStorageContext.
        /// </summary>
        public IStorageContext StorageContext => SharedDAL.OM.Network;

		#endregion



		#region Implementation of IDatabaseEntity


		public void DatabaseStateInitialized()
		{ }

		public void Delete()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Only the network is released; the null-conditional call lets an instance without a
		/// network be disposed.
		/// </summary>
		public void Dispose()
		{
            Network?.Dispose();
        }

		public void Save(DbTransaction transaction)
		{
			throw new NotImplementedException();
		}

		public void Save()
		{
			throw new NotImplementedException();
		}

		public void Undo()
		{
			throw new NotImplementedException();
		}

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

		/// <summary>
		/// Finds the set from this class's own Table attribute through reflection, which here names
		/// "LineMultiLinkReference" in "Network".
		/// </summary>
		public void InitializeStorageContext(IStorageContext storageContext)
		{
			DBSet = storageContext.GetDBSet(GetType().GetCustomAttribute<TableAttribute>());
		}

		/// <summary>
		/// Lets the caller pick the set by an explicit table instead of the class attribute.
		/// </summary>
		public void InitializeStorageContext(IStorageContext storageContext, TableAttribute table)
		{
			DBSet = storageContext.GetDBSet(table);
		}

		[Browsable(false)]
		public IDBSet DBSet { get; set; }

		public void Update()
		{
			throw new NotImplementedException();
		}

		#endregion
	}


    /// <summary>
    /// A location on one framework link between BMP and EMP, with read-only descriptive fields
    /// grouped for a property grid.
    /// </summary>
    [DisplayName("Line Reference")]
    [Table("LineSingleLinkReference", "Network", IsDataCollectEditable = true, IncludeSettingsTable = false, IncludeCustomFieldsTable = false)]
	public class LineSingleLinkReference : LinearReference, IEntityModel, IDatabaseEntity
    {
        private int _LinkID;
        private FrameworkSegmentData _Segment;

        private string _BetweenRoads = "";
        private string _CityTownship = "";
        private string _LinearReferenceLabel = "";
        /// <summary>
        /// Starts with a new RoadEM, so Road is not null until something else is assigned.
        /// </summary>
        private RoadEM _Road = new RoadEM();
        private string _SegmentAlias = "";
        private string _SegmentName = "";


        #region Unmapped


        /// <summary>
        /// Builds a new instance on every read, so no two callers receive the same default object.
        /// </summary>
        [Browsable(false)]
        public static LineSingleLinkReference DefaultValue => new LineSingleLinkReference();

        [Browsable(false)]
        public override string DisplayName { get; }

        [Browsable(false)]
        public bool ShowNonEditWindowFeatures { get; set; }

        [Browsable(false)]
        public bool IsDirty { get; }


        /// <summary>
        /// The setter does more than store the value: it reloads the segment and alias from the
        /// shared DAL and rebuilds the display labels. BMP and EMP are read at that moment, so they
        /// must be set before LinkID for SegmentName to show them.
        /// </summary>
        [ReadOnly]
        [Browsable(false)]
        [Column("LinkID", SqlDbType.Int)]
        public int LinkID
        {
            get => _LinkID;
            set
            {
                _LinkID = value;
                OnPropertyChanged("LinkID");
                // Zero and above count as a real link; -1 and lower clear the segment and show
                // "[None]".
                if(LinkID > -1)
                {
                    // Assigning Segment runs its setter, which fills BetweenRoads and
                    // CityTownship.
                    Segment = SharedDAL.OM.FrameworkSegment.Retrive(LinkID);
                }
                else
                {
                    Segment = new FrameworkSegmentData();
                }

                if (_LinkID > -1)
                {
                    SegmentAlias = SharedDAL.OM.FWSegmentAlias.Retrive(_LinkID).Name;
                    // For example, BMP 1.2, EMP 3.4 and alias "Main St" give "(1.2-3.4) Main St".
                    SegmentName = string.Format("({0}-{1}) {2}", BMP, EMP, SegmentAlias);

                    // The other display fields name LinearReferenceLabel as their parent, so this
                    // text becomes the header they are grouped under.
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



        [ReadOnly, ParentAttribute(nameof(LinearReferenceLabel))]
        [DisplayName("Between Roads")]
        [Description("Roads this asset is between.")]
        [Display(Order = 4)]
        public string BetweenRoads
        {
            get { return _BetweenRoads; }
            set
            {
                _BetweenRoads = value;
                OnPropertyChanged("BetweenRoads");
            }
        }

        [ReadOnly, ParentAttribute(nameof(LinearReferenceLabel))]
        [DisplayName("City/Township")]
        [Abbreviation("City/Twp")]
        [Description("Jurisdiction location of this asset.")]
        [Display(Order = 1)]
        [View(ViewType.Default, PropertyGridAppendRule.AfterLast, 3)]
        public string CityTownship
        {
            get { return _CityTownship; }
            set
            {
                _CityTownship = value;
                OnPropertyChanged("CityTownship");
            }
        }

        /// <summary>
        /// Its dependency attribute ties this header to HasLinearReference.
        /// </summary>
        [ReadOnly]
        [DisplayName("Location")]
        [Display(Order = 1)]
        [View(ViewType.Info, PropertyGridAppendRule.AfterLast, 3)]
        [Dependency(nameof(HasLinearReference), PropertyDependency.Expanded)]
        public string LinearReferenceLabel
        {
            get => _LinearReferenceLabel;
            set
            {
                _LinearReferenceLabel = value;
                OnPropertyChanged("LinearReferenceLabel");
            }
        }

        /// <summary>
        /// Stored in the "CourseID" column and labelled "PRNo" in the grid.
        /// </summary>
        [Browsable(false)]
        [ReadOnly]
        [SpanIdentifier]
        [DisplayName("PRNo")]
        [FilterField(false)]
        [Column("CourseID", SqlDbType.Int)]
        public override int CorridorID { get; set; }

        /// <summary>
        /// Decimal(38,18) gives this column much more precision than the 6,3 measure-point columns.
        /// </summary>
        [Browsable(false)]
        [Column("CalculatedLength", SqlDbType.Decimal, Precision = 38, Scale = 18)]
        public double CalculatedLength { get; set; }

        [Browsable(false)]
        public RoadsoftLayerType LayerType => (RoadsoftLayerType)LayerTypeID;

        [Column("LayerTypeID", SqlDbType.Int)]
        [Browsable(false)]
        public override int LayerTypeID { get; set; }

        /// <summary>
        /// The begin measure point is stored in the "RefMeasurePoint" column and is the one marked
        /// as the point on the span.
        /// </summary>
        [Column("RefMeasurePoint", SqlDbType.Decimal, Precision = 6, Scale = 3)]
        [Browsable(false)]
        [PointOnSpan]
        public double BMP { get; set; }

        [Column("EndMeasurePoint", SqlDbType.Decimal, Precision = 6, Scale = 3)]
        [Browsable(false)]
        public double EMP { get; set; }

        [Browsable(false)]
        [FilterField(false)]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", nameof(Network), TableAttributeSource.Source_Project)]
        public RoadsoftNetwork Network { get; set; }

        [Browsable(false)]
        public override int NetworkID => Network.ID;

        [Column("OffsetPosition", SqlDbType.SmallInt)]
        [Browsable(false)]
        public short OffsetPosition { get; set; }

        /// <summary>
        /// Limited to 40 characters by the column definition.
        /// </summary>
        [Column("RefPointID", SqlDbType.VarChar, 40)]
        [Browsable(false)]
        public string RefPointID { get; set; } = "";

        [ReadOnly, ParentAttribute(nameof(LinearReferenceLabel))]
        [DisplayName("(MP): Segment Name")]
        [Abbreviation("(MP): Seg Name")]
        [Description("Roadway milepoint and segment name for this asset location.")]
        public string SegmentName
        {
            get { return _SegmentName; }
            set
            {
                _SegmentName = value;
                OnPropertyChanged("SegmentName");
            }
        }

        /// <summary>
        /// Only the LinkID setter writes this value, because the setter is private.
        /// </summary>
        [Browsable(false)]
        public string SegmentAlias
        {
            get { return _SegmentAlias; }
            private set
            {
                _SegmentAlias = value;
                OnPropertyChanged("SegmentAlias");
            }
        }

        
        
        [Column("AssetID", SqlDbType.Int)]
        [Browsable(false)]
        public override int AssetID { get; set; }

        /// <summary>
        /// Compares only against -1.
        /// </summary>
        [Browsable(false)]
        public bool HasLinearReference => LinkID != -1;
        /// <summary>
        /// True for every connection implementation other than ISI; it controls whether
        /// EditLocation is visible.
        /// </summary>
        [Browsable(false)]
        public bool IsRoadsoft => SharedDAL.OM.ConnectionProvider.Implementation != InteropType.ISI;

        [Key, Identity(true), Column("ID", SqlDbType.Int)]
        [Browsable(false)]
        public override int ID { get; set; }


        /// <summary>
        /// The foreign attribute forces a join but creates no foreign key and no relational
        /// actions.
        /// </summary>
        [Browsable(false)]
        [DisplayName("Road")]
        [Foreign("PointOnSpanningEntityRelationship", "Road", TableAttributeSource.Source_Project, CreateForeignKey = false, Actions = RelationalAction.None, Features = RelationshipFeature.ForceJoin | RelationshipFeature.UseForeignKey)]
        public RoadEM Road
        {
            get => _Road;
            set
            {
                // The old road is disposed before it is replaced, unless the same instance is
                // assigned again.
                if (!ReferenceEquals(_Road, value)) _Road?.Dispose();
                _Road = value;
                OnPropertyChanged("Road");
            }
        }


        /// <summary>
        /// Setting this to null raises the change notice but leaves BetweenRoads and CityTownship
        /// at their previous values.
        /// </summary>
        [Browsable(false)]
        private FrameworkSegmentData Segment
        {
            get { return _Segment; }
            set
            {
                _Segment = value;
                OnPropertyChanged("Segment");
                if(_Segment != null)
                {
                    // For example, FromDesc "Oak" and ToDesc "Elm" give "Oak & Elm".
                    BetweenRoads = Segment.FromDesc + " & " + Segment.ToDesc;

                    // A CityTwp of zero or less, or a positive ID with no matching lookup entry,
                    // both end with the undefined lookup description.
                    if(Segment.CityTwp > 0)
                    {
                        CityTownship = SharedDAL.OM.Lookups.CityTownship.GetByID(Segment.CityTwp)?.Description;
                        if(CityTownship == null)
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



        /// <summary>
        /// The Dependency attribute shows this command only when IsRoadsoft is true.
        /// </summary>
        [View(ViewType.OuterNow, PropertyGridAppendRule.AfterLast, 3)]
        [DisplayName("Edit Location...")]
        [Display(Order = 0), Dependency(nameof(IsRoadsoft), PropertyDependency.Visible)]
        public WinCommand EditLocation { get; }
        #endregion



        #region Construction
        public LineSingleLinkReference()
        {
            // The command can always execute; running it opens the line-location editor on this
            // instance.
            EditLocation = new WinCommand(o => RoadsoftUIHelper.EditLineLocation(this), o => true);
        }


        #endregion



        #region Custom methods

        /// <summary>
        /// The new instance runs the constructor first, so it has its own EditLocation command
        /// before CopyTo fills it.
        /// </summary>
        public LineSingleLinkReference Clone()
        {
            LineSingleLinkReference c = new LineSingleLinkReference();
            CopyTo(c);
            return c;
        }

        /// <summary>
        /// Only targets of this class are accepted; any other LinearReference throws.
        /// </summary>
        public override void CopyTo(LinearReference lref)
        {
            if (!(lref is LineSingleLinkReference)) throw new NotImplementedException();
            LineSingleLinkReference c = (LineSingleLinkReference)lref;
            c.RefPointID = RefPointID;
            // BMP and EMP are copied before LinkID so that the target's LinkID setter builds
            // SegmentName from the copied values. The target's segment and alias are reloaded from
            // the DAL rather than copied.
            c.BMP = BMP;
            c.EMP = EMP;
            c.LinkID = LinkID;
            c.CorridorID = CorridorID;
            c.OffsetPosition = OffsetPosition;
            c.LayerTypeID = LayerTypeID;
            c.CalculatedLength = CalculatedLength;
            c.AssetID = AssetID;

            // Road and Network are assigned by reference, so the source and the copy hold the same
            // objects. Assigning Road also disposes the target's previous road.
            c.Road = Road;
            c.Network = Network;
        }

        #endregion



        #region Implementation of ISQLClass


        public void DatabaseStateInitialized()
        { }

        [Browsable(false)]
        public string Guid { get; set; }

        public void Delete()
        {
            // Delete, Save, Undo and Update call the shared LineSingleLinkReference set directly
            // rather than going through DBSet.
            SharedDAL.OM.Network.LineSingleLinkReference.Delete(this);
        }

        public void Dispose()
        {
            // Both calls are null-conditional, so an instance with no network or no road is
            // disposed without error.
            Network?.Dispose();
            Road?.Dispose();
        }

        public void Save(DbTransaction transaction)
        {
            // The transaction is handed to the set's Update, so the write can be part of a larger
            // unit of work.
            SharedDAL.OM.Network.LineSingleLinkReference.Update(this, transaction);
        }

        public void Save()
        {
            // Saves with a null transaction.
            Save(null);
        }

        public void Undo()
        {
            // Asks the shared set to restore this instance's stored state.
            SharedDAL.OM.Network.LineSingleLinkReference.Revert(this);
        }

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
            DBSet = storageContext.GetDBSet(GetType().GetCustomAttribute<TableAttribute>());
        }

        public void InitializeStorageContext(IStorageContext storageContext, TableAttribute table)
        {
            DBSet = storageContext.GetDBSet(table);
        }


        [Browsable(false)]
        public IDBSet DBSet { get; set; } = SharedDAL.OM.Network.LineSingleLinkReference;
        public void Update()
        {
            // Same as Save, but without passing a transaction.
            SharedDAL.OM.Network.LineSingleLinkReference.Update(this);
        }

        [Browsable(false)]
        public IStorageContext StorageContext => SharedDAL.OM.Network;

        #endregion

    }
}
