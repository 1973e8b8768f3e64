/*
 * Defines the module lookup and an internal short-backed module enum whose members carry each
 * module's metadata: a description, an optional legacy name, the map layer it uses and its default
 * permission. The nested LayerAttribute links a module member to a layer enum value. Because both
 * are internal, they are visible only to this assembly and to the two assemblies named in
 * InternalsVisibleTo.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage;
using JetBrains.Annotations;

// The core and the map program name the module and layer enums and their attributes under their legacy names.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("VELVATEC.Roadsoft.Core")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("VELVATEC.Roadsoft.Map")]

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public class RoadsoftModuleTypeLookup : Lookup<RoadsoftModuleType>
    {
        /// <summary>
        /// Passes the connection provider straight to the Lookup base; this class adds nothing else
        /// beyond its nested types.
        /// </summary>
        public RoadsoftModuleTypeLookup(IDBConnectionProvider connectionProvider) : base(connectionProvider)
        {
        }

        // ReSharper disable UnusedMember.Local

        [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = false)]
        [UsedImplicitly]
        internal sealed class LayerAttribute : Attribute
        {
            /// <summary>
            /// LayerAttribute allows at most one use per member and is not inherited, so each
            /// module names no more than one layer, fixed at construction.
            /// </summary>
            private readonly RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum _Layer;

            /// <summary>
            /// The argument named module is in fact a layer enum value, and it is stored as the
            /// layer.
            /// </summary>
            public LayerAttribute(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum module)
            {
                _Layer = module;
            }

            public RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum Layer => _Layer;
        }

        /// <summary>
        /// The enum is backed by short, so any new member needs an unused value between -32768 and
        /// 32767. The type converter is given this enum together with its Description texts.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter<RoadsoftModule>))]
        internal enum RoadsoftModule : short
        {
            /// <summary>
            /// Unspecified (-1) and None (0) carry only a description, with no layer and no default
            /// permission.
            /// </summary>
            [Description("Unspecified / invalid Modules value.")]
            Unspecified = -1,
            [Description("No Specific Module")]
            None = 0,
            /// <summary>
            /// Every module from 1 to 22 has a Layer with the same member name, except MapMarkup,
            /// Project, Interchange, Utility, GenericMaster and PhotologMaster.
            /// </summary>
            [Description("Bridge Module")]
            [Layer(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Bridge)]
            [ModuleDefaultPermissions(ModulePermissions.ReadWrite)]
            Bridge = 1,
            /// <summary>
            /// Crash defaults to no permissions, unlike the neighbouring asset modules, which
            /// default to ReadWrite.
            /// </summary>
            [Description("Crash Module")]
            [Layer(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Crash)]
            [ModuleDefaultPermissions(ModulePermissions.None)]
            Crash = 2,
            [Description("Culvert Module")]
            [Layer(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Culvert)]
            [ModuleDefaultPermissions(ModulePermissions.ReadWrite)]
            Culvert = 3,
            [Description("Driveway Module")]
            [Layer(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Driveway)]
            [ModuleDefaultPermissions(ModulePermissions.ReadWrite)]
            Driveway = 4,
            /// <summary>
            /// Guardrail is one of six members with a LegacyName; the others are the two pavement
            /// marking modules, Road, TrafficSignal and Project.
            /// </summary>
            [Description("Guardrail Module")]
            [LegacyName("Grail")]
            [Layer(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Guardrail)]
            [ModuleDefaultPermissions(ModulePermissions.ReadWrite)]
            Guardrail = 5,
            [Description("Intersection Module")]
            [Layer(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Intersection)]
            [ModuleDefaultPermissions(ModulePermissions.ReadWrite)]
            Intersection = 6,
            [Description("Linear Pavement Marking Module")]
            [LegacyName("PMarkL")]
            [Layer(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.LinearPavementMarking)]
            [ModuleDefaultPermissions(ModulePermissions.ReadWrite)]
            LinearPavementMarking = 7,
            [Description("Point Pavement Marking Module")]
            [LegacyName("PMarkP")]
            [Layer(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.PointPavementMarking)]
            [ModuleDefaultPermissions(ModulePermissions.ReadWrite)]
            PointPavementMarking = 8,
            [Description("Road Module")]
            [LegacyName("RptSeg")]
            [Layer(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Road)]
            [ModuleDefaultPermissions(ModulePermissions.ReadWrite)]
            Road = 9,
            [Description("Sidewalk Module")]
            [Layer(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Sidewalk)]
            [ModuleDefaultPermissions(ModulePermissions.ReadWrite)]
            Sidewalk = 10,
            [Description("Sign Module")]
            [Layer(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Sign)]
            [ModuleDefaultPermissions(ModulePermissions.ReadWrite)]
            Sign = 11,
            [Description("Traffic Signal Module")]
            [LegacyName("ElecDevice")]
            [Layer(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.TrafficSignal)]
            [ModuleDefaultPermissions(ModulePermissions.ReadWrite)]
            TrafficSignal = 12,
            /// <summary>
            /// MapMarkup has neither a layer nor a legacy name and, like Crash, defaults to no
            /// permissions.
            /// </summary>
            [Description("Map Markup/Edit Module")]
            [ModuleDefaultPermissions(ModulePermissions.None)]
            MapMarkup = 13,
            [Description("Traffic Count Module")]
            [Layer(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.TrafficCount)]
            [ModuleDefaultPermissions(ModulePermissions.ReadWrite)]
            TrafficCount = 14,
            /// <summary>
            /// Project's legacy name is the same as its member name.
            /// </summary>
            [Description("Project Module")]
            [LegacyName("Project")]
            [ModuleDefaultPermissions(ModulePermissions.ReadWrite)]
            Project = 15,
            [Description("Interchange Module")]
            [ModuleDefaultPermissions(ModulePermissions.ReadWrite)]
            Interchange = 16,
            [Description("Utility Module")]
            [ModuleDefaultPermissions(ModulePermissions.ReadWrite)]
            Utility = 17,
            /// <summary>
            /// The four Generic and Photolog members default to Read only; of these, only Generic
            /// and Photolog themselves map to layers.
            /// </summary>
            [Description("Generic Master Module")]
            [ModuleDefaultPermissions(ModulePermissions.Read)]
            GenericMaster = 18,
            [Description("Generic Module")]
            [ModuleDefaultPermissions(ModulePermissions.Read)]
            [Layer(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Generic)]
            Generic = 19,
            [Description("Photolog Master Module")]
            [ModuleDefaultPermissions(ModulePermissions.Read)]
            PhotologMaster = 20,
            [Description("Photolog Module")]
            [ModuleDefaultPermissions(ModulePermissions.Read)]
            [Layer(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Photolog)]
            Photolog = 21,
            [Description("URCI Sample Module")]
            [Layer(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.URCISample)]
            [ModuleDefaultPermissions(ModulePermissions.ReadWrite)]
            URCISample = 22,
            /// <summary>
            /// Strategy carries only a description, and it is declared before MapAnnotation even
            /// though its value, 600, is higher.
            /// </summary>
            [Description("Strategy")] Strategy = 600, // the road module's strategy settings are stored under it; no file shows its ID: chosen (free)
            [Description("Map Annotation")]
            [Layer(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.MapAnnotation)]
            [ModuleDefaultPermissions(ModulePermissions.ReadWrite)]
            MapAnnotation = 500,
            /// <summary>
            /// CustomPoint and CustomLine sit at 1000 and 2000, well above the numbered asset
            /// modules, and each has its own layer.
            /// </summary>
            [Description("Custom Point Module")]
            [Layer(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.CustomPoint)]
            [ModuleDefaultPermissions(ModulePermissions.ReadWrite)]
            CustomPoint = 1000,
            [Description("Custom Line Module")]
            [Layer(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.CustomLine)]
            [ModuleDefaultPermissions(ModulePermissions.ReadWrite)]
            CustomLine = 2000
        }
    }
}
