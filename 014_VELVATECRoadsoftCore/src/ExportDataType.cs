/*
 * Kinds of data that can be exported. Most members carry a Layer attribute that ties them to a
 * legacy layer type. Interchange carries a Module attribute instead, and Map and EntityMirror
 * carry neither. Culvert, Sign, Driveway, Intersection, Sidewalk and Bridge have no Description.
 */
using VELVATEC.Roadsoft.Shared;
using System.ComponentModel;
using DALRINOR.Common.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using static DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleTypeLookup;
using RoadsoftLayerTypeLegacy = DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum;
using RoadsoftModuleTypeLegacy = DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleTypeLookup.RoadsoftModule;

namespace VELVATEC.Roadsoft.Core
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter<ExportDataType>))]
    public enum ExportDataType
    {
        [Description("Road")][Layer(RoadsoftLayerTypeLegacy.Road)] Road,
        [Description("Networks/Filters and Report/CSV settings")] Map,
        [Description("Traffic Count")]	[Layer(RoadsoftLayerTypeLegacy.TrafficCount)] TrafficCount,
        [Layer(RoadsoftLayerTypeLegacy.Culvert)]Culvert,
        [Layer(RoadsoftLayerTypeLegacy.Sign)] Sign,
        [Description("Guardrail")]	[Layer(RoadsoftLayerTypeLegacy.Guardrail)] Guardrail,
        [Layer(RoadsoftLayerTypeLegacy.Driveway)] Driveway,
        [Description("Point Pavement Marking")]	[Layer(RoadsoftLayerTypeLegacy.PointPavementMarking)] PavementMarkingPoint,
        [Description("Linear Pavement Marking")][Layer(RoadsoftLayerTypeLegacy.LinearPavementMarking)] PavementMarkingLinear,
        [Layer(RoadsoftLayerTypeLegacy.Intersection)] Intersection,
        [Layer(RoadsoftLayerTypeLegacy.Sidewalk)] Sidewalk,
        [Description("Traffic Signal") ][Layer(RoadsoftLayerTypeLegacy.TrafficSignal)]	TrafficSignal,
        [Layer(RoadsoftLayerTypeLegacy.Bridge)]Bridge,
        [Description("Interchange (Always Complete Set Exported)")] [Module(RoadsoftModuleTypeLegacy.Interchange)]	Interchange,
        [Description("User Defined Crash Weights")][Layer(RoadsoftLayerTypeLegacy.Crash)] Crash,
        [Description("URCI Sample")][Layer(RoadsoftLayerTypeLegacy.URCISample)] URCISample,
        /// <summary>
        /// Values are implicit, counting from Road = 0 to EntityMirror = 16 in declaration order.
        /// Inserting or moving a member changes the number of every member after it.
        /// </summary>
        [Description("Entity Mirror")] EntityMirror
    }
}
