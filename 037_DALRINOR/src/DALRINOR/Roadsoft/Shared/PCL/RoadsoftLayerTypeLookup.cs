/*
 * Declares a lookup over RoadsoftLayerType whose constructor passes only the connection provider
 * to the base Lookup, unlike the other lookups here, which also pass a SELECT. Most of the file is
 * a nested internal enum that numbers every layer kind and tags each member with attributes. Every
 * member has a display description, and most also carry a module, a layer name, a legacy name,
 * import kinds, a conditional visibility flag, or a jurisdictional or basemap marker. The numbers
 * are explicit, running from 0 to 37 without gaps and then jumping to 98, 99, 500, 1000 and 2000,
 * so moving a member's line leaves its value alone.
 */
using System.ComponentModel;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using System.Reflection;
using System.Linq;
using DALRINOR.Common.DB.PCL.DALUtils;

namespace DALRINOR.Roadsoft.Shared.PCL
{
  public class RoadsoftLayerTypeLookup : Lookup<RoadsoftLayerType>
  {
    public RoadsoftLayerTypeLookup(IDBConnectionProvider connectionProvider)
      : base(connectionProvider)
    {
    }

    /// <summary>
    /// Internal, so only this assembly can name the enum. Apart from its number, each member's only
    /// data is its attributes, and changing a number changes what any integer converted to this
    /// enum means.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    internal enum RoadsoftLayerTypeEnum          
    {
      /// <summary>
      /// Zero, so it is also the value of default(RoadsoftLayerTypeEnum) and of any unset field of
      /// this type.
      /// </summary>
      [DescriptionAttribute("Unknown Layer")]
      Unknown = 0,

      /// <summary>
      /// Bridge is the only member whose ImportableLayer combines Shapefile and Data with a bitwise
      /// OR. Crash and JALLETECCurve take Data alone, and every other member that has the attribute
      /// takes Shapefile alone.
      /// </summary>
      [DescriptionAttribute("Bridge Layer")]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.Bridge)]
      [TatukLayerName("TTK_Bridge")]
      [ImportableLayer(Importable.Shapefile | Importable.Data)]
      [ConditionalVisibility(true)]
      Bridge = 1,

      /// <summary>
      /// One of eight members marked Jurisdictional (City, County, Township, PlanningRegion,
      /// JALLETECRegion, ProsperityRegion, MPO, TSC); none of them carries a Module or a
      /// LegacyName.
      /// </summary>
      [DescriptionAttribute("City Layer")]
      [Jurisdictional]
      [TatukLayerName("TTK_City")]
      City = 2,

      [DescriptionAttribute("County Layer")]
      [Jurisdictional]
      [TatukLayerName("TTK_County")]
      County = 3,

      [DescriptionAttribute("Crash Layer")]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.Crash)]
      [TatukLayerName("TTK_Crash")]
      [ImportableLayer(Importable.Data)]
      [ConditionalVisibility(true)]
      Crash = 4,

      [DescriptionAttribute("Culvert Layer")]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.Culvert)]
      [TatukLayerName("TTK_Culvert")]
      [ConditionalVisibility(true)]
      Culvert = 5,

      [DescriptionAttribute("Driveway Layer")]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.Driveway)]
      [TatukLayerName("TTK_Driveway")]
      [ConditionalVisibility(true)]
      Driveway = 6,

      /// <summary>
      /// Wherever a LegacyName is given, the TatukLayerName is TTK_ followed by that legacy name
      /// rather than the member name, as TTK_Grail here shows.
      /// </summary>
      [DescriptionAttribute("Guardrail Layer")]
      [LegacyName("Grail")]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.Guardrail)]
      [TatukLayerName("TTK_Grail")]
      [ConditionalVisibility(true)]
      Guardrail = 7,
      
      /// <summary>
      /// Members marked BasemapLayer carry no Module, except MapAnnotation, which has both.
      /// </summary>
      [DescriptionAttribute("Hydrography Layer")]
      [LegacyName("FW_Hydro")]
      [TatukLayerName("TTK_FW_Hydro")]
      [ImportableLayer((Importable.Shapefile))]
      [BasemapLayer]
      Hydrography = 8,

      [DescriptionAttribute("Hydrography Polygon Layer")]
      [LegacyName("FW_HydroPoly")]
      [TatukLayerName("TTK_FW_HydroPoly")]
      [ImportableLayer((Importable.Shapefile))]
      [BasemapLayer]
      HydrographyPolygon = 9,

      [DescriptionAttribute("Intersection Layer")]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.Intersection)]
      [TatukLayerName("TTK_Intersection")]
      [ImportableLayer((Importable.Shapefile))]
      [ConditionalVisibility(true)]
      Intersection = 10,

      [DescriptionAttribute("Linear Pavement Marking Layer")]
      [LegacyName("PMarkL")]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.LinearPavementMarking)]
      [TatukLayerName("TTK_PMarkL")]
      [ConditionalVisibility(true)]
      LinearPavementMarking = 11,

      [DescriptionAttribute("Miscellaneous Layer")]
      [LegacyName("FW_Misc")]
      [TatukLayerName("TTK_FW_Misc")]
      [ImportableLayer((Importable.Shapefile))]
      [BasemapLayer]
      Miscellaneous = 12,

      [DescriptionAttribute("Non-Framework Roads")]
      [LegacyName("FW_Road")]
      [TatukLayerName("TTK_FW_Road")]
      [ImportableLayer((Importable.Shapefile))]
      [BasemapLayer]
      NonFrameworkRoads = 13,

      [DescriptionAttribute("Point Pavement Marking Layer")]
      [LegacyName("PMarkP")]
      [TatukLayerName("TTK_PMarkP")]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.PointPavementMarking)]
      [ConditionalVisibility(true)]
      PointPavementMarking = 14,

      [DescriptionAttribute("Railroad Layer")]
      [LegacyName("FW_Rail")]
      [TatukLayerName("TTK_FW_Rail")]
      [ImportableLayer((Importable.Shapefile))]
      [BasemapLayer]
      Railroad = 15,

      [DescriptionAttribute("River Layer")]
      [LegacyName("FW_River")]
      [TatukLayerName("TTK_FW_River")]
      [ImportableLayer((Importable.Shapefile))]
      [BasemapLayer]
      River = 16,

      /// <summary>
      /// Road shares RoadsoftModule.Road with InventorySegment, SurfaceSegment and RatingSegment,
      /// so one module maps to several layer kinds; of the four, only Road has
      /// ConditionalVisibility.
      /// </summary>
      [DescriptionAttribute("Road Layer")]
      [LegacyName("RptSeg")]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.Road)]
      [TatukLayerName("TTK_RptSeg")]
      [ConditionalVisibility(true)]
      Road = 17,

      [DescriptionAttribute("School District Layer")]
      [LegacyName("FW_School")]
      [TatukLayerName("TTK_FW_School")]
      [ImportableLayer((Importable.Shapefile))]
      [BasemapLayer]
      SchoolDistrict = 18,

      /// <summary>
      /// Descriptions do not all end in Layer; this one is just Sidewalk, so code that matches
      /// description text must use each string exactly.
      /// </summary>
      [DescriptionAttribute("Sidewalk")]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.Sidewalk)]
      [TatukLayerName("TTK_Sidewalk")]
      [ConditionalVisibility(true)]
      Sidewalk = 19,

      [DescriptionAttribute("Sign")]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.Sign)]
      [TatukLayerName("TTK_Sign")]
      [ConditionalVisibility(true)]
      Sign = 20,

      [DescriptionAttribute("Township")]
      [Jurisdictional]
      [TatukLayerName("TTK_Township")]
      Township = 21,

      [DescriptionAttribute("Traffic Signal Layer")]
      [LegacyName("ElecDevice")]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.TrafficSignal)]
      [TatukLayerName("TTK_ElecDevice")]
      [ConditionalVisibility(true)]
      TrafficSignal = 22,

      [DescriptionAttribute("Framework Segment Layer")]
      [LegacyName("FWSeg")]
      [TatukLayerName("TTK_FWSeg")]
      [BasemapLayer]
      FrameworkSegment = 23,

      [DescriptionAttribute("Inventory Segment")]
      [LegacyName("InvSeg")]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.Road)]
      [TatukLayerName("TTK_InvSeg")]
      InventorySegment = 24,

      [DescriptionAttribute("Surface Segment")]
      [LegacyName("SurfSeg")]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.Road)]
      [TatukLayerName("TTK_SurfSeg")]
      SurfaceSegment = 25,

      [DescriptionAttribute("Rating Segment")]
      [LegacyName("RtgSeg")]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.Road)]
      [TatukLayerName("TTK_RtgSeg")]
      RatingSegment = 26,

      [DescriptionAttribute("Traffic Count")]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.TrafficCount)]
      [TatukLayerName("TTK_TrafficCount")]
      [ConditionalVisibility(true)]
      TrafficCount = 27,

      [DescriptionAttribute("Utility")]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.Utility)]
      [TatukLayerName("TTK_Utility")]
      Utility = 28,

      /// <summary>
      /// Generic and Photolog have a Module but no TatukLayerName; Unknown and External are the
      /// only other members without one.
      /// </summary>
      [DescriptionAttribute("Generic")]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.Generic)]
      Generic = 29,

      [DescriptionAttribute("Photolog")]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.Photolog)]
      Photolog = 30,

      /// <summary>
      /// Without a LegacyName, the layer name usually repeats the member name, but not always.
      /// URCISample uses TTK_URCI, FW_MigrationIssues uses TTK_FW_MIGRIssues, and the custom layers
      /// use TTK_Custom_Point and TTK_Custom_Line, so each name is written out rather than derived.
      /// </summary>
      [DescriptionAttribute("URCI Sample")]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.URCISample)]
      [ConditionalVisibility(true)]
      [TatukLayerName("TTK_URCI")]
      URCISample = 31,

      [DescriptionAttribute("Planning Region")]
      [Jurisdictional]
      [TatukLayerName("TTK_PlanningRegion")]
      PlanningRegion = 32,

      [DescriptionAttribute("JALLETEC Region")]
      [Jurisdictional]
      [TatukLayerName("TTK_JALLETECRegion")]
      JALLETECRegion = 33,

      [DescriptionAttribute("Prosperity Region")]
      [Jurisdictional]
      [TatukLayerName("TTK_ProsperityRegion")]
      ProsperityRegion = 34,

      [DescriptionAttribute("MPO")]
      [Jurisdictional]
      [TatukLayerName("TTK_MPO")]
      MPO = 35,

      [DescriptionAttribute("TSC")]
      [Jurisdictional]
      [TatukLayerName("TTK_TSC")]
      TSC = 36,

      [DescriptionAttribute("JALLETEC Curve")]
      [TatukLayerName("TTK_JALLETECCurve")]
      [ImportableLayer((Importable.Data))]
      [BasemapLayer]
      JALLETECCurve = 37,

      [DescriptionAttribute("FW Migration Issues Layer")]
      [TatukLayerName("TTK_FW_MIGRIssues")]
      [BasemapLayer]
      FW_MigrationIssues = 98,

      /// <summary>
      /// Carries only a Description, with no module, layer name or other marker.
      /// </summary>
      [DescriptionAttribute("External User Layer")]
      External = 99,

      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.MapAnnotation)]
      [DescriptionAttribute("Map Annotation Layer")]
      [TatukLayerName("TTK_MapAnnotation")]
      [BasemapLayer]
      MapAnnotation = 500,

      /// <summary>
      /// CustomPoint and CustomLine have the highest values, 1000 and 2000. Both have a Module, a
      /// layer name and ConditionalVisibility, but no ImportableLayer.
      /// </summary>
      [DescriptionAttribute("Custom Point Layer")]
      [TatukLayerName("TTK_Custom_Point")]
      [ConditionalVisibility(true)]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.CustomPoint)]
      CustomPoint = 1000,

      [DescriptionAttribute("Custom Line Layer")]
      [TatukLayerName("TTK_Custom_Line")]
      [ConditionalVisibility(true)]
      [Module(RoadsoftModuleTypeLookup.RoadsoftModule.CustomLine)]
      CustomLine = 2000,
    }
  }
}
