/*
 * Declares the stored and displayed fields of a drainage structure. Each measurement is a double
 * paired with a separate unit lookup, alongside group name, cover shape, wall material, surface
 * type and confidence grades. Attributes on each property give its column, range, display group
 * and lookup source. Setters write a private backing field and raise OnPropertyChanged so bound
 * views see edits. The lookups that supply choices are declared at the end; each is built on first
 * read and cached in a static field that every instance shares.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
	public partial class DrainageStructure
	{
		#region Public
		/// <summary>
		/// Stored as decimal(19,4), so at most four fractional digits are kept. The setter neither
		/// checks Range(-1, 999) nor compares values, so it notifies even on an unchanged value.
		/// The range is applied only by code that reads the DataAnnotations attributes: -1 and 999
		/// pass there, 999.5 fails.
		/// </summary>
		[Column("CoverOpeningSize", SqlDbType.Decimal, Precision = 19, Scale = 4)]
		[Range(-1d, 999d)]
		[Parent(nameof(CoverFeatures))]
		[Abbreviation("Covr OpenSze")]
		[View(ViewType.Detail)]
		[DisplayName("Cover Opening Size")]
		[Description("Side to side (width) measurement of the asset opening (includes measurement unit).")]
		public double CoverOpeningSize { get => _CoverOpeningSize; set { _CoverOpeningSize = value; OnPropertyChanged(nameof(CoverOpeningSize)); } }
		
		/// <summary>
		/// The unit has its own backing field, and changing it does not convert the number: a size
		/// of 24 stays 24 when the unit switches. Choices come from the lookup named
		/// LengthUnitLookup, narrowed by the filter name FilterInFeCeMe.
		/// </summary>
		[Parent(nameof(CoverOpeningSize),0)]
		[ForeignAttribute("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", nameof(CoverOpeningSizeUnit), ForeignAttribute.TableAttributeSource.Foreign)]
		[LookupProperty("LengthUnitLookup", "FilterInFeCeMe")]
		[DisplayName("Cover Opening Size Unit")]
		[View(ViewType.ListDetail, XAppend = PropertyGridAppendRule.NextColumnSpan)]
		public LengthUnitLookupValue CoverOpeningSizeUnit { get => _CoverOpeningSizeUnit; set { _CoverOpeningSizeUnit = value; OnPropertyChanged(nameof(CoverOpeningSizeUnit)); } }

		/// <summary>
		/// Unlike the other setters here, this one compares first and notifies only on a real
		/// change, so assigning the same text twice raises one notification. StringLength(50)
		/// matches the varchar(50) column; the setter itself does not shorten longer text.
		/// </summary>
		[Column("GroupName", SqlDbType.VarChar, 50)]
		[DisplayName("Group Name")]
		[View(ViewType.Detail)]
		[Abbreviation("GroupName")]
		[StringLength(50)]
		[Description("An identifier of a particular portion of the network (Facility IDs, Geography, Maintenance district, etc.).")]
		[Parent(nameof(AdministrativeInformation))]
		[RoadsoftLabelField]
		[ReportDefault(false)]
		[FindField]
		public string GroupName { get => _GroupName; set { if (_GroupName != value) { _GroupName = value; OnPropertyChanged(nameof(GroupName)); } } }

		/// <summary>
		/// Stored as entered: nothing in this class computes it from the rim, invert or Depth
		/// values its description mentions, so keeping them consistent is left to the caller.
		/// </summary>
		[Column("StructureDepth", SqlDbType.Decimal, Precision = 19, Scale = 4)]
		[Range(-1d, 999d)]
		[Parent(nameof(StructureFeatures))]
		[Abbreviation("StrDpth")]
		[View(ViewType.Detail)]
		[DisplayName("Structure Depth")]
		[Description("Calculated as the rim elevation minus the invert elevation plus the sump depth.")]
		[ReportDefault(false)]
		[RoadsoftLabelField]
		public double StructureDepth { get => _StructureDepth; set { _StructureDepth = value; OnPropertyChanged(nameof(StructureDepth)); } }
		
		/// <summary>
		/// Names StructureDepth as parent with position 0, the same pattern every unit property
		/// here uses with its measurement.
		/// </summary>
		[Parent(nameof(StructureDepth),0)]
		[ForeignAttribute("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", nameof(StructureDepthUnit), ForeignAttribute.TableAttributeSource.Foreign)]
		[LookupProperty("LengthUnitLookup", "FilterInFeCe")]
		[DisplayName("Structure Depth Unit")]
		[View(ViewType.ListDetail, XAppend = PropertyGridAppendRule.NextColumnSpan)]
		[ReportDefault(false)]
		public LengthUnitLookupValue StructureDepthUnit { get => _StructureDepthUnit; set { _StructureDepthUnit = value; OnPropertyChanged(nameof(StructureDepthUnit)); } }

		/// <summary>
		/// Same column type and -1 to 999 range as the other lengths, but without
		/// ReportDefault(false), unlike StructureDepth and GradeRingHeight.
		/// </summary>
		[Column("StructureWallThickness", SqlDbType.Decimal, Precision = 19, Scale = 4)]
		[Range(-1d, 999d)]
		[Parent(nameof(StructureFeatures))]
		[Abbreviation("Wall Thicknss")]
		[View(ViewType.Detail)]
		[DisplayName("Wall Thickness")]
		[Description("Measurement of the asset wall thickness (includes measurement units).")]
		public double StructureWallThickness { get => _StructureWallThickness; set { _StructureWallThickness = value; OnPropertyChanged(nameof(StructureWallThickness)); } }
		
		[Parent(nameof(StructureWallThickness),0)]
		[ForeignAttribute("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", nameof(StructureWallThicknessUnit), ForeignAttribute.TableAttributeSource.Foreign)]
		[LookupProperty("LengthUnitLookup", "FilterInFeCe")]
		[DisplayName("Wall Thickness Unit")]
		[View(ViewType.ListDetail, XAppend = PropertyGridAppendRule.NextColumnSpan)]
		public LengthUnitLookupValue StructureWallThicknessUnit { get => _StructureWallThicknessUnit; set { _StructureWallThicknessUnit = value; OnPropertyChanged(nameof(StructureWallThicknessUnit)); } }

		/// <summary>
		/// Grouped under CoverFeatures rather than StructureFeatures, although it is a height
		/// measurement like StructureDepth.
		/// </summary>
		[Column("GradeRingHeight", SqlDbType.Decimal, Precision = 19, Scale = 4)]
		[Range(-1d, 999d)]
		[Parent(nameof(CoverFeatures))]
		[Abbreviation("GrdRing Height")]
		[View(ViewType.Detail)]
		[DisplayName("Grade Ring Height")]
		[Description("Measurement of grade rings from the bottom of the cover frame to the top of the drainage structure (includes measurement unit).")]
		[ReportDefault(false)]
		public double GradeRingHeight { get => _GradeRingHeight; set { _GradeRingHeight = value; OnPropertyChanged(nameof(GradeRingHeight)); } }
		
		[Parent(nameof(GradeRingHeight),0)]
		[ForeignAttribute("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", nameof(GradeRingHeightUnit), ForeignAttribute.TableAttributeSource.Foreign)]
		[LookupProperty("LengthUnitLookup", "FilterInFeCe")]
		[DisplayName("Grade Ring Height Unit")]
		[View(ViewType.ListDetail, XAppend = PropertyGridAppendRule.NextColumnSpan)]
		[ReportDefault(false)]
		public LengthUnitLookupValue GradeRingHeightUnit { get => _GradeRingHeightUnit; set { _GradeRingHeightUnit = value; OnPropertyChanged(nameof(GradeRingHeightUnit)); } }

		[Column("TopFrameElevation", SqlDbType.Decimal, Precision = 19, Scale = 4)]
		[Parent(nameof(CoverFeatures))]
		[Abbreviation("TopFrame Elvtn")]
		[Range(-1d, 999d)]
		[DisplayName("Top of Frame Elevation")]
		[View(ViewType.Detail)]
		[Description("Measurement from sea level (or another reference point) to the top of the frame. For structures in curb and gutter, the definition is usually the edge of pavement elevation.")]
		[ReportDefault(false)]
		public double TopFrameElevation { get => _TopFrameElevation; set { _TopFrameElevation = value; OnPropertyChanged(nameof(TopFrameElevation)); } }

		/// <summary>
		/// Narrowed by FilterFeMe rather than the FilterInFeCe used by most other length units
		/// here.
		/// </summary>
		[Parent(nameof(TopFrameElevation),0)]
		[ForeignAttribute("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", nameof(TopFrameElevationUnit), ForeignAttribute.TableAttributeSource.Foreign)]
		[DisplayName("Top Frame Elevation Unit")]
		[LookupProperty("LengthUnitLookup", "FilterFeMe")]
		[View(ViewType.ListDetail, XAppend = PropertyGridAppendRule.NextColumnSpan)]
		[ReportDefault(false)]
		public LengthUnitLookupValue TopFrameElevationUnit { get => _TopFrameElevationUnit; set { _TopFrameElevationUnit = value; OnPropertyChanged(nameof(TopFrameElevationUnit)); } }

		/// <summary>
		/// A group header rather than data: it returns fixed text and has no setter or Column, so
		/// nothing is stored. Properties that name CoverFeatures in Parent sit beneath it, and
		/// Display(Order = 2) positions the group.
		/// </summary>
		[Display(Order = 2)]
		[DisplayName("Cover Features")]
		[View(ViewType.Group)]
		public string CoverFeatures => "Cover Features";

		/// <summary>
		/// Stored through ForeignLookup on _CoverShape instead of a Column. The CoverShapeRedirect
		/// type argument ties the value to the CoverShape property name, and CoverShapesLookup
		/// supplies the choices.
		/// </summary>
		[ForeignLookup(nameof(_CoverShape))]
		[LookupProperty(nameof(CoverShapesLookup), true)]
		[DisplayName("Cover Shape")]
		[Description("General shape of the frame opening.")]
		[Abbreviation("CovrShp")]
		[Parent(nameof(CoverFeatures))]
		[View(ViewType.ListDetail)]
		[RoadsoftLabelField]
		public EntityHostedLookupValue<DrainageStructure, CoverShapeRedirect> CoverShape { get => _CoverShape; set { _CoverShape = value; OnPropertyChanged(nameof(CoverShape)); } }

		/// <summary>
		/// The Column attribute maps this Diameter property to the InsideDiameter column, so the
		/// code name and the stored name differ.
		/// </summary>
		[Column("InsideDiameter", SqlDbType.Decimal, Precision = 19, Scale = 4)]
		[Range(-1d, 999d)]
		[Parent(nameof(StructureFeatures))]
		[Abbreviation("Insd Diam")]
		[View(ViewType.Detail)]
		[DisplayName("Inside Diameter")]
		[Description("Inside diameter measurement of the selected asset (includes measurement unit).")]
		public double Diameter { get => _Diameter; set { _Diameter = value; OnPropertyChanged(nameof(Diameter)); } }
		
		/// <summary>
		/// Uses its own filter name, FilterYaFeInMeCe, unlike the other length units.
		/// </summary>
		[Parent(nameof(Diameter),0)]
		[ForeignAttribute("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", nameof(DiameterUnit), ForeignAttribute.TableAttributeSource.Foreign)]
		[LookupProperty("LengthUnitLookup", "FilterYaFeInMeCe")]
		[DisplayName("Inside Diameter Unit")]
		[View(ViewType.ListDetail, XAppend = PropertyGridAppendRule.NextColumnSpan)]
		public LengthUnitLookupValue DiameterUnit { get => _DiameterUnit; set { _DiameterUnit = value; OnPropertyChanged(nameof(DiameterUnit)); } }
		
		/// <summary>
		/// Hides the inherited Depth with new only to attach the SumpDepth column. Reads and writes
		/// go straight to base.Depth, so any change notification comes from the base setter, and a
		/// caller holding the base type reaches the same value.
		/// </summary>
		[Column("SumpDepth", SqlDbType.Decimal, Precision = 19, Scale = 4)]
		public new double Depth { get => base.Depth; set => base.Depth = value; }
		
		/// <summary>
		/// Measured as a volume, so its unit is a VolumeUnitLookupValue rather than a length unit.
		/// </summary>
		[Column("SumpCapacity", SqlDbType.Decimal, Precision = 19, Scale = 4)]
		[Range(-1d, 999d)]
		[Parent(nameof(StructureFeatures))]
		[Abbreviation("SmpCap")]
		[View(ViewType.Detail)]
		[DisplayName("Sump Capacity")]
		[Description("Capacity by volume of the sump (includes measurement unit).")]
		[ReportDefault(false)]
		[RoadsoftLabelField]
		public double SumpCapacity { get => _SumpCapacity; set { _SumpCapacity = value; OnPropertyChanged(nameof(SumpCapacity)); } }
		
		/// <summary>
		/// Its lookup is named with nameof, pointing at this class's VolumeUnitLookup property, and
		/// narrowed by FilterCuFtCuYds.
		/// </summary>
		[Parent(nameof(SumpCapacity),0)]
		[ForeignAttribute("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", nameof(SumpCapacityUnit), ForeignAttribute.TableAttributeSource.Foreign)]
		[LookupProperty(nameof(VolumeUnitLookup), "FilterCuFtCuYds")]
		[DisplayName("Sump Capacity Unit")]
		[View(ViewType.ListDetail, XAppend = PropertyGridAppendRule.NextColumnSpan)]
		[ReportDefault(false)]
		public VolumeUnitLookupValue SumpCapacityUnit { get => _SumpCapacityUnit; set { _SumpCapacityUnit = value; OnPropertyChanged(nameof(SumpCapacityUnit)); } }

		/// <summary>
		/// Holds a UtilitySurfaceType entity rather than a lookup value; the choices are the
		/// UtilitySurfaceType rows read through SurfaceTypesLookup.
		/// </summary>
		[ForeignAttribute("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", nameof(SurfaceType), ForeignAttribute.TableAttributeSource.Foreign)]
		[Parent(nameof(StructureFeatures))]
		[Abbreviation("SurfType")]
		[LookupProperty(nameof(SurfaceTypesLookup), true)]
		[DisplayName("Surface Type")]
		[Description("Type of surface at the location of the selected asset.")]
		[View(ViewType.ListDetail)]
		[ReportDefault(false)]
		public UtilitySurfaceType SurfaceType { get => _SurfaceType; set { _SurfaceType = value; OnPropertyChanged(nameof(SurfaceType)); } }

		/// <summary>
		/// The MaterialRedirect type argument maps the value to the Material property name, and
		/// MaterialsLookup supplies the choices. ConfidenceGradeMaterial names this property as its
		/// parent.
		/// </summary>
		[ForeignLookup("_WallMaterial")]
		[LookupProperty(nameof(MaterialsLookup), true)]
		[DisplayName("Wall Material")]
		[Description("Wall Material of the asset.")]
		[Abbreviation("Mat.")]
		[Parent(nameof(StructureFeatures))]
		[View(ViewType.ListDetail)]
		[RoadsoftLabelField]
		[ReportDefault(false)]
		public EntityHostedLookupValue<DrainageStructure, MaterialRedirect> Material { get => _Material; set { _Material = value; OnPropertyChanged(nameof(Material)); } }

		/// <summary>
		/// The 1 to 5 scale exists only in the Description text; the value itself comes from the
		/// lookup named ConfidenceGradeLookup. Setting it does not change Material.
		/// </summary>
		[ForeignAttribute("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", nameof(ConfidenceGradeMaterial), ForeignAttribute.TableAttributeSource.Foreign)]
		[LookupProperty("ConfidenceGradeLookup", false)]
		[Parent(nameof(Material))]
		[Abbreviation("WallMat ConfGrd")]
		[View(ViewType.ListDetail)]
		[DisplayName("Wall Material Confidence Grade")]
		[Description("Confidence in the accuracy of the associated data field.\r\n\r\nConfidence Grade:\r\n\r\n1 - Highly Reliable (+/- 2%) - Data is complete. Data accuracy estimate is +/- 2%.\r\n2 - Reliable (+/- 10%) - Data is substantially complete and contains minimal extrapolations. Data accuracy estimate is +/- 10%.\r\n3 - Uncertain (+/- 25%) - Data is somewhat complete but contains up to 50% extrapolations. Data accuracy estimate is +/- 25%.\r\n4 - Very Uncertain (+/- 40%) - Data is not fully complete and contains estimations or extrapolations for most data. Data accuracy estimate is +/- 40%.\r\n5 - All data estimated -Estimations made for all data in this category.\r\n")]
		[ReportDefault(false)]
		[Display(Order = 5)]
		public ConfidenceGradeLookupValue ConfidenceGradeMaterial { get => _ConfidenceGradeMaterial; set { _ConfidenceGradeMaterial = value; OnPropertyChanged(nameof(ConfidenceGradeMaterial)); } }
		
		/// <summary>
		/// Same scale and lookup as ConfidenceGradeMaterial, but parented to Diameter at position
		/// 1, after DiameterUnit at position 0.
		/// </summary>
		[ForeignAttribute("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", nameof(ConfidenceGradeDiameter), ForeignAttribute.TableAttributeSource.Foreign)]
		[LookupProperty("ConfidenceGradeLookup", false)]
		[Parent(nameof(Diameter), 1)]
		[Abbreviation("InsdDiam ConfGrd")]
		[View(ViewType.ListDetail)]
		[DisplayName("Inside Diameter Confidence Grade")]
		[Description("Confidence in the accuracy of the associated data field.\r\n\r\nConfidence Grade:\r\n\r\n1 - Highly Reliable (+/- 2%) - Data is complete. Data accuracy estimate is +/- 2%.\r\n2 - Reliable (+/- 10%) - Data is substantially complete and contains minimal extrapolations. Data accuracy estimate is +/- 10%.\r\n3 - Uncertain (+/- 25%) - Data is somewhat complete but contains up to 50% extrapolations. Data accuracy estimate is +/- 25%.\r\n4 - Very Uncertain (+/- 40%) - Data is not fully complete and contains estimations or extrapolations for most data. Data accuracy estimate is +/- 40%.\r\n5 - All data estimated -Estimations made for all data in this category.\r\n")]
		[ReportDefault(false)]
		[Display(Order = 5)]
		public ConfidenceGradeLookupValue ConfidenceGradeDiameter { get => _ConfidenceGradeDiameter; set { _ConfidenceGradeDiameter = value; OnPropertyChanged(nameof(ConfidenceGradeDiameter)); } }

		#endregion//Public

		#region Private
		/// <summary>
		/// Nothing initializes these here, so a new object holds 0 in each double and null in each
		/// reference field until a setter or the data layer fills them.
		/// </summary>
		private double _CoverOpeningSize;
		private LengthUnitLookupValue _CoverOpeningSizeUnit;
		private string _GroupName;
		private double _StructureDepth;
		private LengthUnitLookupValue _StructureDepthUnit;
		private double _StructureWallThickness;
		private LengthUnitLookupValue _StructureWallThicknessUnit;
		private double _GradeRingHeight;
		private LengthUnitLookupValue _GradeRingHeightUnit;
		private double _TopFrameElevation;
		private LengthUnitLookupValue _TopFrameElevationUnit;
		private EntityHostedLookupValue<DrainageStructure, CoverShapeRedirect> _CoverShape;
		private double _Diameter;
		private LengthUnitLookupValue _DiameterUnit;
		private double _SumpCapacity;
		private VolumeUnitLookupValue _SumpCapacityUnit;
		private UtilitySurfaceType _SurfaceType;
		private ConfidenceGradeLookupValue _ConfidenceGradeMaterial;
		private ConfidenceGradeLookupValue _ConfidenceGradeDiameter;
		private EntityHostedLookupValue<DrainageStructure, MaterialRedirect> _Material;
		#endregion//Private
	}

	partial class DrainageStructure
	{
		#region Properties
		/// <summary>
		/// Built on first read from the DBContext entity-keyed lookup helper for CoverShape, then
		/// cached in a static field. Every DrainageStructure therefore shares one instance that is
		/// never rebuilt. App.DrainageStructure.DBContext must be usable at that first read.
		/// </summary>
		[Browsable(false)]
		public EntityHostedLookup<DrainageStructure, CoverShapeRedirect> CoverShapesLookup => _CoverShapesLookup ?? (_CoverShapesLookup = new EntityHostedLookup<DrainageStructure, CoverShapeRedirect>(App.DrainageStructure.DBContext.EntityKeyedLookupHelper(typeof(DrainageStructure), typeof(DrainageStructure), nameof(CoverShape))));
		private static EntityHostedLookup<DrainageStructure, CoverShapeRedirect> _CoverShapesLookup;
		#endregion//Properties
	}

	partial class DrainageStructure
	{
		#region Properties
		/// <summary>
		/// Same lazy, shared caching as CoverShapesLookup, keyed on Material.
		/// </summary>
		[Browsable(false)]
		public EntityHostedLookup<DrainageStructure, MaterialRedirect> MaterialsLookup => _MaterialsLookup ?? (_MaterialsLookup = new EntityHostedLookup<DrainageStructure, MaterialRedirect>(App.DrainageStructure.DBContext.EntityKeyedLookupHelper(typeof(DrainageStructure), typeof(DrainageStructure), nameof(Material))));
		private static EntityHostedLookup<DrainageStructure, MaterialRedirect> _MaterialsLookup;
		#endregion//Properties
	}

	partial class DrainageStructure
	{
		#region Properties
		/// <summary>
		/// Same caching, keyed on Type; the Type override in the main class file takes its choices
		/// from here.
		/// </summary>
		[Browsable(false)]
		public EntityHostedLookup<DrainageStructure, TypeRedirect> TypesLookup => _TypesLookup ?? (_TypesLookup = new EntityHostedLookup<DrainageStructure, TypeRedirect>(App.DrainageStructure.DBContext.EntityKeyedLookupHelper(typeof(DrainageStructure), typeof(DrainageStructure), nameof(Type))));
		private static EntityHostedLookup<DrainageStructure, TypeRedirect> _TypesLookup;
		#endregion//Properties
	}

	partial class DrainageStructure
	{
		#region Properties
		/// <summary>
		/// Mirrors UtilitySurfaceType rows through a new DBSet opened on the connection provider of
		/// SharedDAL.OM, cast to IDAL. Like the hosted lookups, it is built once and shared by all
		/// instances.
		/// </summary>
		[Browsable(false)]
		public EntityMirrorLookup<UtilitySurfaceType> SurfaceTypesLookup => _SurfaceTypesLookup ?? (_SurfaceTypesLookup = new EntityMirrorLookup<UtilitySurfaceType>(new DBSet<UtilitySurfaceType>(((IDAL)SharedDAL.OM).ConnectionProvider)));
		private static EntityMirrorLookup<UtilitySurfaceType> _SurfaceTypesLookup;
		#endregion//Properties
	}
}
