/*
 * Represents one row of the zlkMAP_LayerDefaults lookup table as a map layer type, and exposes a
 * cached static instance for each well-known layer. Every static accessor reads from the shared
 * Modules lookup. Modules is built on first use from SharedDAL.OM.ConnectionProvider and is then
 * topped up with four locally built layers (Unknown, Generic, Photolog, External) after its first
 * load and after every refresh. Instance properties work out their behaviour from ID: they cast it
 * to RoadsoftLayerTypeEnum and read attributes on the matching enum field, so an ID with no named
 * member falls back to a default. The int conversions go both ways: implicit from a layer to its
 * ID, and explicit from an ID back to the cached accessor or a Modules entry.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Shared.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// Maps the class to zlkMAP_LayerDefaults in dbo, with no settings or custom-fields table.
    /// UpdateDescription reads this attribute's Name at run time to build its UPDATE statement, so
    /// renaming the table here changes that query as well.
    /// </summary>
    [TableAttribute("zlkMAP_LayerDefaults", "dbo", IncludeSettingsTable = false, IncludeCustomFieldsTable = false)]
    public class RoadsoftLayerType : LookupValue
    {
        /// <summary>
        /// Shared lookup behind every static accessor. It stays null until Modules is first read,
        /// and after that it is only refreshed in place, never reassigned.
        /// </summary>
        private static RoadsoftLayerTypeLookup _Modules;

        /// <summary>
        /// Each static field like this one caches the instance its accessor found on the first
        /// successful read. Nothing clears these fields when Modules raises Refreshed, so after a
        /// refresh an accessor still returns the object it found earlier.
        /// </summary>
        private static RoadsoftLayerType _CustomLine;

        private static RoadsoftLayerType _CustomPoint;

        private static RoadsoftLayerType _Stormwater;

        public static RoadsoftLayerType CustomLine
        {
            // First throws InvalidOperationException when Modules has no entry with this ID. The
            // field then stays null, so the next read searches again; once an entry is found,
            // every later read reuses it without searching.
            get { return (_CustomLine ?? (_CustomLine = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.CustomLine))); }
        }

        public static RoadsoftLayerType CustomPoint
        {
            // Same First-based pattern as CustomLine, so a missing CustomPoint row surfaces as an
            // exception on read rather than as null.
            get { return (_CustomPoint ?? (_CustomPoint = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.CustomPoint))); }
        }

        /// <summary>The stormwater drainage structure layer (layer 38, as the stormwater model's map layer defines it).</summary>
        public static RoadsoftLayerType DrainageStructure
        {
            // Uses First, so it throws rather than returning null when the lookup has no row with
            // this ID.
            get { return (_DrainageStructure ?? (_DrainageStructure = Modules.First(mo => mo.ID == 38))); }
        }

        private static RoadsoftLayerType _DrainageStructure;

        /// <summary>The stormwater drainage pipe layer (layer 40, as the stormwater model's map layer defines it).</summary>
        public static RoadsoftLayerType DrainagePipe
        {
            // Same throwing First lookup as DrainageStructure, against its own ID.
            get { return (_DrainagePipe ?? (_DrainagePipe = Modules.First(mo => mo.ID == 40))); }
        }

        private static RoadsoftLayerType _DrainagePipe;

        /// <summary>
        /// True only when the enum member named by ID carries BasemapLayerAttribute. The
        /// attribute's contents are never read; only its presence counts.
        /// </summary>
        public bool BasemapLayer
        {
            get
            {
                // Casting any int to the enum succeeds even when no member has that value.
                // ToString then gives the digits: an ID with no named member, say 999, becomes
                // "999".
                RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum enumVal = (RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum)ID;
                // GetRuntimeField looks the enum member up by name. For an unnamed value the
                // search for "999" finds no field, so member is null.
                var member = typeof(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum).GetRuntimeField(enumVal.ToString());
                if (member != null)
                {
                    var attribs = (BasemapLayerAttribute[])member.GetCustomAttributes(typeof(BasemapLayerAttribute), true);
                    if (attribs == null || attribs.Length == 0)
                        return false;
                    return true;
                }
                // An ID that is not a named enum member is never treated as a basemap layer.
                return false;
            }
        }

        /// <summary>
        /// These obsolete accessors still work, and the explicit int conversion at the end of the
        /// class returns them for their enum values.
        /// </summary>
        [Obsolete("Layer types should no longer be statically referenced in this manner.")]
        public static RoadsoftLayerType Bridge
        {
            get { return _Bridge ?? (_Bridge = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Bridge)); }
        }

        private static RoadsoftLayerType _Bridge;

        [Obsolete("Layer types should no longer be statically referenced in this manner.")]
        public static RoadsoftLayerType City
        {
            get { return _City ?? (_City = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.City)); }
        }

        private static RoadsoftLayerType _City;

        /// <summary>
        /// Reads ConditionalVisibilityAttribute from the enum member named by ID.
        /// </summary>
        public bool ConditionalVisibility
        {
            get
            {
                RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum enumVal = (RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum)ID;
                var member = typeof(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum).GetRuntimeField(enumVal.ToString());
                // The two defaults differ here. A named member without the attribute gives false,
                // while an ID with no named member skips this block and gives true. When the
                // attribute is present, the first one's ConditionalVisibility value decides.
                if(member != null)
                {
                    var attribs = (ConditionalVisibilityAttribute[])member.GetCustomAttributes(typeof(ConditionalVisibilityAttribute), true);
                    if (attribs == null || attribs.Length == 0)
                        return false;
                    return attribs[0].ConditionalVisibility;
                }

                return true;
            }
        }

        [Obsolete("Layer types should no longer be statically referenced in this manner.")]
        public static RoadsoftLayerType County
        {
            get { return _County ?? (_County = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.County)); }
        }

        private static RoadsoftLayerType _County;

        [Obsolete("Layer types should no longer be statically referenced in this manner.")]
        public static RoadsoftLayerType Crash
        {
            get { return _Crash ?? (_Crash = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Crash)); }
        }

        private static RoadsoftLayerType _Crash;

        [Obsolete("Layer types should no longer be statically referenced in this manner.")]
        public static RoadsoftLayerType Culvert
        {
            get { return _Culvert ?? (_Culvert = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Culvert)); }
        }

        private static RoadsoftLayerType _Culvert;
        
        /// <summary>
        /// Re-declares the base Description only to attach a 50-character limit and the mapping to
        /// the DescriptiveName column. Both get and set pass straight through to LookupValue, and
        /// UpdateDescription reads this column mapping by property name.
        /// </summary>
        [StringLength(50)]
        [ColumnAttribute("DescriptiveName", System.Data.SqlDbType.VarChar)]
        public string Description
        {
            get {return base.Description;}
            set { base.Description = value; }
        }

        [Obsolete("Layer types should no longer be statically referenced in this manner.")]
        public static RoadsoftLayerType Driveway
        {
            get { return _Driveway ?? (_Driveway = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Driveway)); }
        }

        private static RoadsoftLayerType _Driveway;

        /// <summary>
        /// Never throws for a missing row, unlike the First-based accessors.
        /// </summary>
        public static RoadsoftLayerType FrameworkSegment
        {
            get
            {
                // FirstOrDefault returns null when the table lacks this row, and a stand-alone
                // instance carrying only ID and Description is built instead.
                if (_FrameworkSegment == null)
                {
                    _FrameworkSegment = Modules.FirstOrDefault(mo => (RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum) mo.ID ==
                                                                    RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.FrameworkSegment);
                    if (_FrameworkSegment == null)
                    {
                        // This fallback is cached here but never added to Modules.
                        // InitializeLocalData inserts only Unknown, Generic, Photolog and
                        // External.
                        _FrameworkSegment = new RoadsoftLayerType()
                                                {
                                                    ID = (int) RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.FrameworkSegment,
                                                    Description = "Framework Segment Layer"
                                                };
                    }
                }

                return _FrameworkSegment;
            }
        }

        private static RoadsoftLayerType _FrameworkSegment;

        public static RoadsoftLayerType FW_MigrationIssues
        {
            // FW_MigrationIssues has no case in the explicit conversion's switch, so converting
            // its ID from int goes through Modules.GetByID rather than this cache.
            get { return _FW_MigrationIssues ?? (_FW_MigrationIssues = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.FW_MigrationIssues)); }
        }

        private static RoadsoftLayerType _FW_MigrationIssues;

        [Obsolete("Layer types should no longer be statically referenced in this manner.")]
        public static RoadsoftLayerType Generic
        {
            get
            {
                // Generic is one of the four layers InitializeLocalData guarantees in Modules.
                // When the table lacks the row, the object built here is the same object that gets
                // added to the lookup, and it is re-added after each refresh that lacks it.
                if (_Generic == null)
                {
                    _Generic = Modules.FirstOrDefault(mo => (RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum) mo.ID ==
                                                            RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Generic);
                    if (_Generic == null)
                    {
                        _Generic = new RoadsoftLayerType()
                                       {
                                           ID = (int) RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Generic,
                                           Description = "Generic"
                                       };
                    }
                }

                return _Generic;
            }
        }

        private static RoadsoftLayerType _Generic;

        [Obsolete("Layer types should no longer be statically referenced in this manner.")]
        public static RoadsoftLayerType Guardrail
        {
            get { return _Guardrail ?? (_Guardrail = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Guardrail)); }
        }

        private static RoadsoftLayerType _Guardrail;

        public static RoadsoftLayerType Hydrography
        {
            get { return _Hydrography ?? (_Hydrography = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Hydrography)); }
        }

        private static RoadsoftLayerType _Hydrography;
        
        public static RoadsoftLayerType HydrographyPolygon
        {
            get { return _HydrographyPolygon ?? (_HydrographyPolygon = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.HydrographyPolygon)); }
        }

        private static RoadsoftLayerType _HydrographyPolygon;

        /// <summary>
        /// Re-declares the base ID so it can carry the key and the SmallInt column mapping. The
        /// property is an int, but the stored column holds only -32768 to 32767.
        /// </summary>
        [Key]
        [ColumnAttribute("ID", System.Data.SqlDbType.SmallInt)]
        public int ID
        {
            get
            {
                return base.ID;
            }

            set
            {
                base.ID = value;
            }
        }

        /// <summary>
        /// Gives the same answer as the Importable property below, by a different route: direct
        /// reflection on the enum field.
        /// </summary>
        public Importable ImportableLayer
        {
            get
            {
                RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum enumVal = (RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum)ID;
                
                var member = typeof(RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum).GetRuntimeField(enumVal.ToString());
                // Both failure paths return Importable.Unspecified: an ID with no named member
                // here, and a member without ImportableLayerAttribute just below. Otherwise the
                // first attribute's ImportableType is returned.
                if (member == null)
                    return Importable.Unspecified;
                var attribs = (ImportableLayerAttribute[])member.GetCustomAttributes(typeof(ImportableLayerAttribute), true);
                if (attribs == null || attribs.Length == 0)
                    return Importable.Unspecified;
                return attribs[0].ImportableType;
            }
        }

        public static RoadsoftLayerType Intersection
        {
            get { return (_Intersection ?? (_Intersection = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Intersection))); }
        }

        private static RoadsoftLayerType _Intersection;

        public static RoadsoftLayerType InventorySegment
        {
            get { return (_InventorySegment ?? (_InventorySegment = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.InventorySegment))); }
        }

        private static RoadsoftLayerType _InventorySegment;
        
        [ColumnAttribute("Jurisdiction", System.Data.SqlDbType.Bit)]
        public bool Jurisdictional { get; set; }

        /// <summary>
        /// Returns ID unchanged; ID is already an int, so the cast does nothing.
        /// </summary>
        public int LayerID
        {
            get { return (int)ID; }
        }

        [StringLength(25)]
        [ColumnAttribute("LegacyName", System.Data.SqlDbType.VarChar)]
        public string LegacyName { get; set; }

        [Obsolete("Layer types should no longer be statically referenced in this manner.")]
        public static RoadsoftLayerType LinearPavementMarking
        {
            get { return (_LinearPavementMarking ?? (_LinearPavementMarking = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.LinearPavementMarking))); }
        }

        private static RoadsoftLayerType _LinearPavementMarking;

        public static RoadsoftLayerType MapAnnotation
        {
            get { return (_MapAnnotation ?? (_MapAnnotation = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.MapAnnotation))); }
        }

        private static RoadsoftLayerType _MapAnnotation;

        /// <summary>
        /// Fallback for a missing JALLETECCurve row also sets TatukLayerName so the layer still has a
        /// shape table name.
        /// </summary>
        public static RoadsoftLayerType JALLETECCurve
        {
            get
            {
                if (_JALLETECCurve == null)
                {
                    _JALLETECCurve = Modules.FirstOrDefault(mo => (RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum) mo.ID ==
                                                              RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.JALLETECCurve);
                    if (_JALLETECCurve == null)
                    {
                        _JALLETECCurve = new RoadsoftLayerType()
                                         {
                                             ID = (int) RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.JALLETECCurve,
                                             Description = "JALLETEC Curve",
                                             TatukLayerName = "TTK_JALLETECCurve"
                                         };
                    }
                }

                return _JALLETECCurve;
            }
        }

        private static RoadsoftLayerType _JALLETECCurve;

        public static RoadsoftLayerType JALLETECRegion
        {
            get { return (_JALLETECRegion ?? (_JALLETECRegion = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.JALLETECRegion))); }
        }

        private static RoadsoftLayerType _JALLETECRegion;

        public static RoadsoftLayerType Miscellaneous
        {
            get { return (_Miscellaneous ?? (_Miscellaneous = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Miscellaneous))); }
        }

        private static RoadsoftLayerType _Miscellaneous;

        /// <summary>
        /// The logging and maintenance layers (the map hides them from users without rights to them). No file gives
        /// their IDs: 600 and 601 are chosen; null while the table has no row with that ID.
        /// </summary>
        public static RoadsoftLayerType Logging
        {
            // FirstOrDefault leaves _Logging null while no entry has this ID, so the ?? operator
            // repeats the search on every read until such an entry appears. Callers of Logging and
            // Maintenance must handle null.
            get { return _Logging ?? (_Logging = Modules.FirstOrDefault(mo => mo.ID == 600)); }
        }

        private static RoadsoftLayerType _Logging;

        public static RoadsoftLayerType Maintenance
        {
            get { return _Maintenance ?? (_Maintenance = Modules.FirstOrDefault(mo => mo.ID == 601)); }
        }

        private static RoadsoftLayerType _Maintenance;

        public int ModuleID
        {
            get
            {
                // Reads ModuleAttribute through the GetEnumAttribute extension. A null result, as
                // for a member without the attribute, leaves moduleID at -1.
                var moduleAttrib = ((RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum)ID).GetEnumAttribute<ModuleAttribute, RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum>();
                int moduleID = -1;

                if (moduleAttrib != null)
                    moduleID = (short)moduleAttrib.Module;
                
                return moduleID;
            }
        }

        /// <summary>
        /// The single entry point to the shared lookup. Every static accessor and the explicit
        /// conversion go through here.
        /// </summary>
        public static RoadsoftLayerTypeLookup Modules
        {
            get
            {
                if (_Modules == null)
                {
                    // Builds the lookup on first read against the shared connection provider.
                    _Modules = new RoadsoftLayerTypeLookup(SharedDAL.OM.ConnectionProvider);
                    // _Modules must be assigned before this call. InitializeLocalData reads
                    // Unknown, Generic, Photolog and External, and each of those reads Modules
                    // again; because the field is already set, those reads return this same lookup
                    // instead of recursing back into this block.
                    InitializeLocalData(_Modules);

                    // After each refresh, this puts back any of the four local layers that the
                    // reloaded data lacks. The handler is attached only once, because this block
                    // runs only while _Modules is null.
                    _Modules.Refreshed += (sender, args) => InitializeLocalData(_Modules);
                }

                return _Modules;
            }
        }

        /// <summary>
        /// Adds each of the four layers only when no entry already has its ID, so repeated calls
        /// add nothing twice. When the table holds the row, the accessor returns that row and
        /// nothing is inserted.
        /// </summary>
        private static void InitializeLocalData(RoadsoftLayerTypeLookup modules)
        {
            // Reading Unknown here may build its fallback instance, and that instance is then the
            // one inserted. Unknown is read first, so this happens on the very first Modules read.
            if (!modules.Any(lay => lay.ID == Unknown.ID))
                modules.Add(Unknown);

            if (!modules.Any(lay => lay.ID == Generic.ID))
                modules.Add(Generic);

            if (!modules.Any(lay => lay.ID == Photolog.ID))
                modules.Add(Photolog);

            if(!modules.Any(lay => lay.ID == External.ID))
                modules.Add(External);
        }

        public static RoadsoftLayerType MPO
        {
            get { return _MPO ?? (_MPO = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.MPO)); }
        }

        private static RoadsoftLayerType _MPO;

        [StringLength(25)]
        [ColumnAttribute("Name", System.Data.SqlDbType.VarChar)]
        public string Name { get; set; }

        public static RoadsoftLayerType NonFrameworkRoads
        {
            get { return (_NonFrameworkRoads ?? (_NonFrameworkRoads = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.NonFrameworkRoads))); }
        }

        private static RoadsoftLayerType _NonFrameworkRoads;

        [Obsolete("Layer types should no longer be statically referenced in this manner.")]
        public static RoadsoftLayerType Photolog
        {
            get
            {
                if (_Photolog == null)
                {
                    // Photolog follows the same fallback-and-insert path as Generic, with the
                    // built instance described as "Photolog".
                    _Photolog = Modules.FirstOrDefault(mo => (RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum) mo.ID ==
                                                             RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Photolog);
                    if (_Photolog == null)
                    {
                        _Photolog = new RoadsoftLayerType()
                                        {
                                            ID = (int) RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Photolog,
                                            Description = "Photolog"
                                        };
                    }
                }

                return _Photolog;
            }
        }

        private static RoadsoftLayerType _Photolog;

        public static RoadsoftLayerType PlanningRegion
        {
            get { return (_PlanningRegion ?? (_PlanningRegion = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.PlanningRegion))); }
        }

        private static RoadsoftLayerType _PlanningRegion;

        [Obsolete("Layer types should no longer be statically referenced in this manner.")]
        public static RoadsoftLayerType PointPavementMarking
        {
            get { return (_PointPavementMarking ?? (_PointPavementMarking = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.PointPavementMarking))); }
        }

        private static RoadsoftLayerType _PointPavementMarking;

        public static RoadsoftLayerType ProsperityRegion
        {
            get { return (_ProsperityRegion ?? (_ProsperityRegion = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.ProsperityRegion))); }
        }

        private static RoadsoftLayerType _ProsperityRegion;

        public static RoadsoftLayerType Railroad
        {
            get { return (_Railroad ?? (_Railroad = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Railroad))); }
        }

        private static RoadsoftLayerType _Railroad;

        public static RoadsoftLayerType RatingSegment
        {
            get { return (_RatingSegment ?? (_RatingSegment = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.RatingSegment))); }
        }

        private static RoadsoftLayerType _RatingSegment;

        public static RoadsoftLayerType River
        {
            get { return (_River ?? (_River = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.River))); }
        }

        private static RoadsoftLayerType _River;

        public static RoadsoftLayerType Road
        {
            get { return (_Road ?? (_Road = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Road))); }
        }

        private static RoadsoftLayerType _Road;

        public static RoadsoftLayerType SchoolDistrict
        {
            get { return (_SchoolDistrict ?? (_SchoolDistrict = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.SchoolDistrict))); }
        }

        private static RoadsoftLayerType _SchoolDistrict;

        /// <summary>
        /// Returns the instance itself, unchanged.
        /// </summary>
        public RoadsoftLayerType Self
        {
            get { return this; }
        }

        [Obsolete("Layer types should no longer be statically referenced in this manner.")]
        public static RoadsoftLayerType Sidewalk
        {
            get { return (_Sidewalk ?? (_Sidewalk = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Sidewalk))); }
        }

        private static RoadsoftLayerType _Sidewalk;

        [Obsolete("Layer types should no longer be statically referenced in this manner.")]
        public static RoadsoftLayerType Sign
        {
            get { return (_Sign ?? (_Sign = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Sign))); }
        }

        private static RoadsoftLayerType _Sign;

        public static RoadsoftLayerType SurfaceSegment
        {
            get { return (_SurfaceSegment ?? (_SurfaceSegment = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.SurfaceSegment))); }
        }

        private static RoadsoftLayerType _SurfaceSegment;

        /// <summary>
        /// Stored in the ShapeTable column, at most 30 characters. Among the locally built
        /// fallbacks, only JALLETECCurve sets it; the others leave it null.
        /// </summary>
        [ColumnAttribute("ShapeTable", System.Data.SqlDbType.VarChar, 30)]
        public string TatukLayerName { get; set; }

        public static RoadsoftLayerType Township
        {
            get { return (_Township ?? (_Township = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Township))); }
        }

        private static RoadsoftLayerType _Township;

        [Obsolete("Layer types should no longer be statically referenced in this manner.")]
        public static RoadsoftLayerType TrafficCount
        {
            get { return (_TrafficCount ?? (_TrafficCount = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.TrafficCount))); }
        }

        private static RoadsoftLayerType _TrafficCount;

        [Obsolete("Layer types should no longer be statically referenced in this manner.")]
        public static RoadsoftLayerType TrafficSignal
        {
            get { return (_TrafficSignal ?? (_TrafficSignal = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.TrafficSignal))); }
        }

        private static RoadsoftLayerType _TrafficSignal;

        public static RoadsoftLayerType TSC
        {
            get { return (_TSC ?? (_TSC = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.TSC))); }
        }

        private static RoadsoftLayerType _TSC;

        public static RoadsoftLayerType Unknown
        {
            get
            {
                if (_Unknown == null)
                {
                    // Matching on the enum value rather than a raw number means the search uses
                    // whatever int the Unknown member carries.
                    _Unknown = Modules.FirstOrDefault(mo => (RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum) mo.ID ==
                                                            RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Unknown);
                    if (_Unknown == null)
                    {
                        _Unknown = new RoadsoftLayerType()
                                       {
                                           ID = (int) RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Unknown,
                                           Description = "Unknown Layer"
                                       };
                    }
                }

                return _Unknown;
            }
        }

        private static RoadsoftLayerType _Unknown;

        [Obsolete("Layer types should no longer be statically referenced in this manner.")]
        public static RoadsoftLayerType URCISample
        {
            get { return (_URCISample ?? (_URCISample = Modules.First(mo => mo.ID == (int)RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.URCISample))); }
        }

        private static RoadsoftLayerType _URCISample;

        public static RoadsoftLayerType Utility
        {
            get
            {
                // Utility falls back to a built instance like Generic, but it is not one of the
                // layers InitializeLocalData inserts, so its fallback never reaches Modules.
                if (_Utility == null)
                {
                    _Utility = Modules.FirstOrDefault(mo => (RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum) mo.ID ==
                                                            RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Utility);
                    if (_Utility == null)
                    {
                        _Utility = new RoadsoftLayerType()
                                       {
                                           ID = (int) RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Utility,
                                           Description = "Utility"
                                       };
                    }
                }

                return _Utility;
            }
        }

        private static RoadsoftLayerType _Utility;

        /// <summary>
        /// Returns Name. This is null for every locally built fallback, because their initializers
        /// never set Name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        public static RoadsoftLayerType External
        {
            get
            {
                if (_External == null)
                {
                    // External is the last layer InitializeLocalData checks, so on a table without
                    // this row its fallback is created and inserted during the first Modules read.
                    _External = Modules.FirstOrDefault(mo => (RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum) mo.ID ==
                                                             RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.External);
                    if (_External == null)
                    {
                        _External = new RoadsoftLayerType()
                                        {
                                            ID = (int) RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.External,
                                            Description = "External User Layer"
                                        };
                    }
                }

                return _External;
            }
        }

        private static RoadsoftLayerType _External;

        /// <summary>
        /// Builds the name of the filter-field lookup table for this layer from its enum name.
        /// </summary>
        public string FilterFieldLookupTable
        {
            get
            {
                RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum enumVal = (RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum)ID;
                // Two pavement-marking layers use table names that break the pattern. Every other
                // value gets zlkFilterFields_ plus the enum ToString, even an ID with no named
                // member: an unnamed 999 gives zlkFilterFields_999.
                switch(enumVal)
                {
                    case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.LinearPavementMarking:
                        return "zlkFILTERFields_LinearMark";
                    case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.PointPavementMarking:
                        return "zlkFILTERFields_PMark_Point";
                    default:
                        return "zlkFilterFields_" + enumVal.ToString();
                }
            }
        }

        /// <summary>
        /// Reads ImportableLayerAttribute through the GetEnumAttribute extension instead of direct
        /// reflection. A null result gives Importable.Unspecified; otherwise the attribute's
        /// ImportableType is returned.
        /// </summary>
        public Importable Importable
        {
            get
            {
                var attrib =
                    ((RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum)ID).GetEnumAttribute
                    <ImportableLayerAttribute, RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum>();
                if (attrib == null)
                    return Importable.Unspecified;
                return attrib.ImportableType;
            }
        }

        public string EnumName
        {
            get
            {
                RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum enumVal = (RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum) ID;
                var enumName = enumVal.ToString();
                int intVal;
                // An ID with no named member prints as digits, which int.TryParse accepts, so that
                // case returns the row's Name. For example, 999 yields Name rather than "999". A
                // named member returns its identifier.
                if (int.TryParse(enumName, out intVal))
                    return this.Name;
                return enumName;
            }
        }

        /// <summary>
        /// Backing field so the setter can raise change notification. This is the only setter in
        /// the class that calls OnPropertyChanged directly.
        /// </summary>
        private bool _IsEntityMirrorModule;

        [ColumnAttribute("IsEntityMirrorModule", System.Data.SqlDbType.Bit)]
        public bool IsEntityMirrorModule
        {
            get
            {
                return _IsEntityMirrorModule;
            }
            set
            {
                _IsEntityMirrorModule = value;
                OnPropertyChanged("IsEntityMirrorModule");
            }
        }
        
        /// <summary>
        /// Stored in a SmallInt column named DefaultViewMember.
        /// </summary>
        [ColumnAttribute("DefaultViewMember", System.Data.SqlDbType.SmallInt)]
        public DefaultViewMember DefaultViewMember
        {
            get;
            set;
        }

        public void UpdateDescription(string description, IDBConnectionProvider connection)
        {
            // The in-memory Description is set before the write, so if the UPDATE fails the object
            // already holds the new text.
            this.Description = description;

            // Table and column names come from the mapping attributes, so with the current
            // mappings the statement reads UPDATE zlkMAP_LayerDefaults SET [DescriptiveName] =
            // @Description WHERE [ID] = @ID. Only the table attribute's Name is used, and both
            // values are passed as parameters.
            DAL.Inline.ExecuteNonQuery(connection,
                string.Format("UPDATE {0} " +
                                            "SET [{1}] = @Description " +
                                            "WHERE [{2}] = @ID",
                                            this.GetType().GetCustomAttribute<TableAttribute>().Name,
                                            this.GetType().GetProperty("Description").GetCustomAttribute<ColumnAttribute>().Name,
                                            this.GetType().GetProperty("ID").GetCustomAttribute<ColumnAttribute>().Name), 
                                            "@Description", description,
                                            "@ID", this.ID);
        }

        /// <summary>
        /// Lets a layer be used wherever an int ID is expected. A null layer throws
        /// NullReferenceException, because module.ID is dereferenced.
        /// </summary>
        public static implicit operator int(RoadsoftLayerType module)
        {
            return module.ID;
        }
        
        public static explicit operator RoadsoftLayerType(int id)
        {
            // The cast to the enum accepts any int, so numbers with no named member reach the
            // default branch.
            RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum enumVal = (RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum)id;
            switch (enumVal)
            {
                // Each listed member resolves to its cached static accessor, so repeated
                // conversions return the same object. Among them, Unknown, FrameworkSegment,
                // JALLETECCurve, External, Utility, Generic and Photolog fall back to a built
                // instance. The rest use First and throw InvalidOperationException when their row
                // is missing.
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Unknown:
                    return RoadsoftLayerType.Unknown;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.City:
                    return RoadsoftLayerType.City;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.County:
                    return RoadsoftLayerType.County;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Hydrography:
                    return RoadsoftLayerType.Hydrography;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.HydrographyPolygon:
                    return RoadsoftLayerType.HydrographyPolygon;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Miscellaneous:
                    return RoadsoftLayerType.Miscellaneous;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.NonFrameworkRoads:
                    return RoadsoftLayerType.NonFrameworkRoads;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Railroad:
                    return RoadsoftLayerType.Railroad;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.River:
                    return RoadsoftLayerType.River;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.SchoolDistrict:
                    return RoadsoftLayerType.SchoolDistrict;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Township:
                    return RoadsoftLayerType.Township;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.FrameworkSegment:
                    return RoadsoftLayerType.FrameworkSegment;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.InventorySegment:
                    return RoadsoftLayerType.InventorySegment;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.SurfaceSegment:
                    return RoadsoftLayerType.SurfaceSegment;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.RatingSegment:
                    return RoadsoftLayerType.RatingSegment;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.PlanningRegion:
                    return RoadsoftLayerType.PlanningRegion;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.JALLETECRegion:
                    return RoadsoftLayerType.JALLETECRegion;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.ProsperityRegion:
                    return RoadsoftLayerType.ProsperityRegion;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.MPO:
                    return RoadsoftLayerType.MPO;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.TSC:
                    return RoadsoftLayerType.TSC;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.JALLETECCurve:
                    return RoadsoftLayerType.JALLETECCurve;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.External:
                    return RoadsoftLayerType.External;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Bridge:
                    return RoadsoftLayerType.Bridge;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Crash:
                    return RoadsoftLayerType.Crash;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Culvert:
                    return RoadsoftLayerType.Culvert;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Driveway:
                    return RoadsoftLayerType.Driveway;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Guardrail:
                    return RoadsoftLayerType.Guardrail;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Intersection:
                    return RoadsoftLayerType.Intersection;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.LinearPavementMarking:
                    return RoadsoftLayerType.LinearPavementMarking;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.PointPavementMarking:
                    return RoadsoftLayerType.PointPavementMarking;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Road:
                    return RoadsoftLayerType.Road;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Sidewalk:
                    return RoadsoftLayerType.Sidewalk;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Sign:
                    return RoadsoftLayerType.Sign;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.TrafficSignal:
                    return RoadsoftLayerType.TrafficSignal;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.TrafficCount:
                    return RoadsoftLayerType.TrafficCount;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Utility:
                    return RoadsoftLayerType.Utility;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Generic:
                    return RoadsoftLayerType.Generic;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.Photolog:
                    return RoadsoftLayerType.Photolog;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.URCISample:
                    return RoadsoftLayerType.URCISample;
                case RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum.MapAnnotation:
                    return RoadsoftLayerType.MapAnnotation;
                default:
                    // Every ID without a case above, for example an unnamed 999, is looked up in
                    // Modules by GetByID. The code treats a null result as not found and throws
                    // ArgumentOutOfRangeException.
                    var layer = RoadsoftLayerType.Modules.GetByID(id);
                    if (layer == null)
                        throw new ArgumentOutOfRangeException();
                    return layer;
            }
        }
    }
}
