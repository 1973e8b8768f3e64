/*
 * Maps one road segment row of ROAD_Segment to a model object whose columns are plain properties
 * and whose coded fields are lookup values. Each lookup value's LookupProperty attribute names a
 * getter here, and that getter builds an entity lookup over a small zlk table the first time it is
 * read. The built lookup is then kept in a static field, so every RoadEM instance shares one
 * lookup per table with cached values turned on. The segment is placed on its road by PRNo and the
 * milepoint range BMP to EMP, and the constructor hands the base class the road network and a
 * shared module settings object.
 */
using DALRINOR.Common.DB;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View;
using DALRINOR.Entity.View.CopyPaste;
using DALRINOR.MapComponent;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Linq.Expressions;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// Binds the model to dbo.ROAD_Segment with data-collect editing, the custom fields table, the
    /// settings table and DB context initialization all switched off. Every lookup table attribute
    /// further down repeats these same four flags, so a new lookup table should normally copy them.
    /// </summary>
    [Table("ROAD_Segment", "dbo", IsDataCollectEditable = false, IncludeCustomFieldsTable = false, IncludeSettingsTable = false, InitializeDBContext = false)]
    [DisplayName("Road")]
    public class RoadEM : BaseModel<RoadEM>
    {
        #region Module settings portable
        
        /// <summary>
        /// Gives the base model its module identity. Both members are fixed expressions that return
        /// the Road layer type and the Road module type, so the object has no state and one shared
        /// instance is enough.
        /// </summary>
        private class ModuleSettingsPortable : IModuleSettingsPortable
        {
            public RoadsoftLayerType LayerType => RoadsoftLayerType.Road;
            public RoadsoftModuleType Module => RoadsoftModuleType.Road;
        }

        /// <summary>
        /// Static, so a single settings object serves all RoadEM instances. It stays null until the
        /// Settings getter first runs.
        /// </summary>
        private static ModuleSettingsPortable _Settings;
        /// <summary>
        /// Created by the null-coalescing assignment on the first read, which happens when the
        /// first RoadEM is constructed. Every later read returns that same object.
        /// </summary>
        private static ModuleSettingsPortable Settings => _Settings ?? (_Settings = new ModuleSettingsPortable());

        #endregion

        #region Lookups

        /// <summary>
        /// Read by name through LookupProperty("AccessControlLookup") on AccessControl, so renaming
        /// this property also means changing that string. Browsable(false) keeps the lookup itself
        /// out of the property grid.
        /// </summary>
        [Browsable(false)]
        public EntityKeyedLookup AccessControlLookup
        {
            get
            {
                // The static field is null until the first read of this getter from any instance.
                // After that the one lookup built here is returned to all instances, and none of
                // them builds it again.
                if (_AccessControlLookup == null)
                {
                    _AccessControlLookup = new EntityKeyedLookup(AccessControlTable);
                    // Caching is switched on before the lookup is returned, so even the first
                    // caller gets a lookup that reuses cached rows. The flag is set only here,
                    // once, at creation.
                    _AccessControlLookup.DBSet.UseCachedValues = true;
                }
                return _AccessControlLookup;
            }
        }

        /// <summary>
        /// Code lookup over Act51Table, backing the Act51 property ("Legal System"). It follows the
        /// same lazy static pattern as the other getters in this region.
        /// </summary>
        [Browsable(false)]
        public EntityKeyedCodeLookup Act51Lookup
        {
            get
            {
                if (_Act51Lookup == null)
                {
                    _Act51Lookup = new EntityKeyedCodeLookup(Act51Table);
                    _Act51Lookup.DBSet.UseCachedValues = true;
                }
                return _Act51Lookup;
            }
        }

        /// <summary>
        /// The backing field is _CityTownships, not a name ending in Lookup. The CityTwp property
        /// reaches this getter through LookupProperty("CityTownshipLookup"), and that string must
        /// track the property name.
        /// </summary>
        [Browsable(false)]
        public EntityKeyedCodeLookup CityTownshipLookup
        {
            get
            {
                if (_CityTownships == null)
                {
                    _CityTownships = new EntityKeyedCodeLookup(CityTwpTable);
                    _CityTownships.DBSet.UseCachedValues = true;
                }
                return _CityTownships;
            }
        }

        /// <summary>
        /// Keyed lookup over DividedDirectionTable, named by the DividedDirection property. It is
        /// built on first read and shared statically.
        /// </summary>
        [Browsable(false)]
        public EntityKeyedLookup DividedDirectionLookup
        {
            get
            {
                if (_DividedDirectionLookup == null)
                {
                    _DividedDirectionLookup = new EntityKeyedLookup(DividedDirectionTable);
                    _DividedDirectionLookup.DBSet.UseCachedValues = true;
                }
                return _DividedDirectionLookup;
            }
        }

        /// <summary>
        /// Keyed lookup for FacilityType, built from FacilityTypeTable on first read. It lives in
        /// the static _FacilityTypeLookup field.
        /// </summary>
        [Browsable(false)]
        public EntityKeyedLookup FacilityTypeLookup
        {
            get
            {
                if (_FacilityTypeLookup == null)
                {
                    _FacilityTypeLookup = new EntityKeyedLookup(FacilityTypeTable);
                    _FacilityTypeLookup.DBSet.UseCachedValues = true;
                }
                return _FacilityTypeLookup;
            }
        }

        /// <summary>
        /// Code lookup over GovOwnerTable for the GovOwner property. Like the others, it is built
        /// once and shared by all instances.
        /// </summary>
        [Browsable(false)]
        public EntityKeyedCodeLookup GovOwnerLookup
        {
            get
            {
                if (_GovOwnerLookup == null)
                {
                    _GovOwnerLookup = new EntityKeyedCodeLookup(GovOwnerTable);
                    _GovOwnerLookup.DBSet.UseCachedValues = true;
                }
                return _GovOwnerLookup;
            }
        }

        /// <summary>
        /// Keyed lookup over MedianTypeTable for the MedianType property, created lazily.
        /// </summary>
        [Browsable(false)]
        public EntityKeyedLookup MedianTypeLookup
        {
            get
            {
                if (_MedianTypeLookup == null)
                {
                    _MedianTypeLookup = new EntityKeyedLookup(MedianTypeTable);
                    _MedianTypeLookup.DBSet.UseCachedValues = true;
                }
                return _MedianTypeLookup;
            }
        }

        /// <summary>
        /// Keyed lookup over MIRESurfaceTypeTable, referenced by
        /// LookupProperty("MIRESurfaceTypeLookup") on MIRESurfaceType.
        /// </summary>
        [Browsable(false)]
        public EntityKeyedLookup MIRESurfaceTypeLookup
        {
            get
            {
                if (_MIRESurfaceTypeLookup == null)
                {
                    _MIRESurfaceTypeLookup = new EntityKeyedLookup(MIRESurfaceTypeTable);
                    _MIRESurfaceTypeLookup.DBSet.UseCachedValues = true;
                }
                return _MIRESurfaceTypeLookup;
            }
        }

        /// <summary>
        /// Backs the NFC ("Function Class") property.
        /// </summary>
        [Browsable(false)]
        public EntityKeyedCodeLookup NFCLookup
        {
            get
            {
                if (_NFCLookup == null)
                {
                    // Builds its own TableAttribute inline instead of reading NFCTable, yet names
                    // the same table with the same flags. The ForeignLookup on NFC points at
                    // NFCTable while this lookup reads from here, so a change to the table name or
                    // flags has to be made in both places.
                    _NFCLookup = new EntityKeyedCodeLookup(new TableAttribute("zlkROAD_FunctionClass", "dbo")
                    {
                        IsDataCollectEditable = false,
                        IncludeCustomFieldsTable = false,
                        IncludeSettingsTable = false,
                        InitializeDBContext = false
                    });
                    _NFCLookup.DBSet.UseCachedValues = true;
                }
                return _NFCLookup;
            }
        }

        /// <summary>
        /// Code lookup over NHSTable for the NHS property, built once and shared.
        /// </summary>
        [Browsable(false)]
        public EntityKeyedCodeLookup NHSLookup
        {
            get
            {
                if (_NHSLookup == null)
                {
                    _NHSLookup = new EntityKeyedCodeLookup(NHSTable);
                    _NHSLookup.DBSet.UseCachedValues = true;
                }
                return _NHSLookup;
            }
        }

        /// <summary>
        /// RU_L and RU_R both name this getter, so the left and right rural/urban values draw from
        /// one shared lookup instance.
        /// </summary>
        [Browsable(false)]
        public EntityKeyedCodeLookup RuralUrbanLookup
        {
            get
            {
                if (_RuralUrbanLookup == null)
                {
                    _RuralUrbanLookup = new EntityKeyedCodeLookup(RuralUrbanTable);
                    _RuralUrbanLookup.DBSet.UseCachedValues = true;
                }
                return _RuralUrbanLookup;
            }
        }

        /// <summary>
        /// The property name differs from the pattern: it is SurfaceRating, not
        /// SurfaceRatingLookup. The CurrRating property names it through
        /// LookupProperty("SurfaceRating"), and the lookup is built from CurrRatingTable.
        /// </summary>
        [Browsable(false)]
        public EntityKeyedCodeLookup SurfaceRating
        {
            get
            {
                if (_SurfaceRating == null)
                {
                    _SurfaceRating = new EntityKeyedCodeLookup(CurrRatingTable);
                    _SurfaceRating.DBSet.UseCachedValues = true;
                }
                return _SurfaceRating;
            }
        }

        /// <summary>
        /// Named SurfaceSubTypes and referenced that way by LookupProperty on SurfaceSubType. The
        /// lookup is built from SurfaceSubTypeTable.
        /// </summary>
        [Browsable(false)]
        public EntityKeyedCodeLookup SurfaceSubTypes
        {
            get
            {
                if (_SurfaceSubTypes == null)
                {
                    _SurfaceSubTypes = new EntityKeyedCodeLookup(SurfaceSubTypeTable);
                    _SurfaceSubTypes.DBSet.UseCachedValues = true;
                }
                return _SurfaceSubTypes;
            }
        }

        #endregion

        #region Inventory properties
        /// <summary>
        /// These static backing fields are assigned only by the getters in the Lookups region and
        /// remain null until those getters are first read. Because they are static, a lookup built
        /// through any one instance is seen by every instance for the lifetime of the process.
        /// </summary>
        private static EntityKeyedCodeLookup _CityTownships;
        private static EntityKeyedCodeLookup _SurfaceSubTypes;
        private static EntityKeyedCodeLookup _SurfaceRating;
        private static EntityKeyedCodeLookup _Act51Lookup;
        private static EntityKeyedCodeLookup _NFCLookup;
        private static EntityKeyedCodeLookup _RuralUrbanLookup;
        private static EntityKeyedCodeLookup _NHSLookup;
        private static EntityKeyedLookup _DividedDirectionLookup;
        private static EntityKeyedLookup _AccessControlLookup;
        private static EntityKeyedLookup _MedianTypeLookup;
        private static EntityKeyedLookup _FacilityTypeLookup;
        private static EntityKeyedCodeLookup _GovOwnerLookup;
        private static EntityKeyedLookup _MIRESurfaceTypeLookup;

        /// <summary>
        /// Value determining the access control status of the segment.
        /// </summary>
        [Foreign("E1A09AE8-FE26-44FE-A0C4-1B6F322A9051", "AccessControl", ForeignAttribute.TableAttributeSource.Property, OneToOneForeignColumnName = "AccessControl")]
        [Table("zlkROAD_AccessControl", "dbo", IsDataCollectEditable = false, IncludeCustomFieldsTable = false, IncludeSettingsTable = false, InitializeDBContext = false)]
        [View(ViewType.EntityKeyedLookup, PropertyGridAppendRule.Append, 3)]
        [LookupProperty("AccessControlLookup", false)]
        public EntityKeyedLookupValue AccessControl { get; set; } = EntityMirrorLookup<EntityKeyedLookupValue>.Undefined;

        /// <summary>
        /// Points to the Act 51 lookup.
        /// </summary>
        [ForeignLookup("Act51Table", true, ForeignColumnName = "Act51")]
        [DisplayName("Legal System")]
        [Description("The Legal Designation for this road segment.")]
        [View(ViewType.EntityKeyedLookup, PropertyGridAppendRule.Append, 3)]
        [LookupProperty("Act51Lookup", false)]
        public EntityKeyedCodeLookupValue Act51 { get; set; } = EntityMirrorLookup<EntityKeyedCodeLookupValue>.Undefined;

        /// <summary>
        /// Shared city township information between the segments of a road.
        /// </summary>
        [ForeignLookup("CityTwpTable", true, ForeignColumnName = "CityTwp")]
        [DisplayName("City/Township")]
        [Description("Jurisdiction location of the segment.")]
        [View(ViewType.EntityKeyedLookup, PropertyGridAppendRule.Append, 3)]
        [LookupProperty("CityTownshipLookup", false)]
        [FilterField(false)]
        [Browsable(false)]
        public EntityKeyedCodeLookupValue CityTwp { get; set; } = EntityMirrorLookup<EntityKeyedCodeLookupValue>.Undefined;

        /// <summary>
        /// Points to the surface rating status lookup
        /// </summary>
        [ForeignLookup("CurrRatingTable", true, ForeignColumnName = "CurrRating")]
        [DisplayName("Surface Rating")]
        [Description("The Surface rating for a road segment.")]
        [View(ViewType.EntityKeyedLookup, PropertyGridAppendRule.Append, 3)]
        [LookupProperty("SurfaceRating", false)]
        public EntityKeyedCodeLookupValue CurrRating { get; set; } = EntityMirrorLookup<EntityKeyedCodeLookupValue>.Undefined;

        /// <summary>
        /// Points to the divided direction lookup.
        /// </summary>
        [ForeignLookup("DividedDirectionTable", true, ForeignColumnName = "DividedDirection")]
        [View(ViewType.EntityKeyedLookup, PropertyGridAppendRule.Append, 3)]
        [LookupProperty("DividedDirectionLookup", false)]
        public EntityKeyedLookupValue DividedDirection { get; set; } = EntityMirrorLookup<EntityKeyedLookupValue>.Undefined;

        /// <summary>
        /// From description portion of the road segment location.
        /// </summary>
        [Column("FromDesc", SqlDbType.VarChar, 255)]
        [DisplayName("From Description")]
        [Description("Description of the start of the segment.")]
        [View(ViewType.String, PropertyGridAppendRule.Append, 3)]
        public string FromDesc { get; set; } = "";

        /// <summary>
        /// Points to the government owner lookup.
        /// </summary>
        [ForeignLookup("GovOwnerTable", true, ForeignColumnName = "GovOwner")]
        [View(ViewType.EntityKeyedLookup, PropertyGridAppendRule.Append, 3)]
        [LookupProperty("GovOwnerLookup", false)]
        public EntityKeyedCodeLookupValue GovOwner { get; set; } = EntityMirrorLookup<EntityKeyedCodeLookupValue>.Undefined;

        /// <summary>
        /// Points to the MedianType lookup.
        /// </summary>
        [ForeignLookup("MedianTypeTable", true, ForeignColumnName = "MedianType")]
        [View(ViewType.EntityKeyedLookup, PropertyGridAppendRule.Append, 3)]
        [LookupProperty("MedianTypeLookup", false)]
        public EntityKeyedLookupValue MedianType { get; set; } = EntityMirrorLookup<EntityKeyedLookupValue>.Undefined;

        /// <summary>
        /// Memorandum for the road segment.
        /// </summary>
        [Column("Memo", SqlDbType.VarChar)]
        public string Memo { get; set; } = "";

        /// <summary>
        /// Points to the MIRE surface type lookup.
        /// </summary>
        [ForeignLookup("MIRESurfaceTypeTable", true, ForeignColumnName = "MIRESurfaceType")]
        [View(ViewType.EntityKeyedLookup, PropertyGridAppendRule.Append, 3)]
        [LookupProperty("MIRESurfaceTypeLookup", false)]
        public EntityKeyedLookupValue MIRESurfaceType { get; set; } = EntityMirrorLookup<EntityKeyedLookupValue>.Undefined;

        /// <summary>
        /// The National Function Classification of the road as according to the DB's at the factory.
        /// </summary>
        [ForeignLookup("NFCTable", true, ForeignColumnName = "NFC")]
        [DisplayName("Function Class")]
        [Description("National function classification of the segment.")]
        [View(ViewType.EntityKeyedLookup, PropertyGridAppendRule.Append, 3)]
        [LookupProperty("NFCLookup", false)]
        public EntityKeyedCodeLookupValue NFC { get; set; } = EntityMirrorLookup<EntityKeyedCodeLookupValue>.Undefined;

        /// <summary>
        /// Indicates whether this segment is listed on the National Highway System.
        /// </summary>
        [ForeignLookup("NHSTable", true, ForeignColumnName = "NHS")]
        [View(ViewType.EntityKeyedLookup, PropertyGridAppendRule.Append, 3)]
        [LookupProperty("NHSLookup", false)]
        public EntityKeyedCodeLookupValue NHS { get; set; } = EntityMirrorLookup<EntityKeyedCodeLookupValue>.Undefined;

        /// <summary>
        /// Determines whether the segment on the left of the road is rural or urban.
        /// </summary>
        [ForeignLookup("RuralUrbanTable", true, ForeignColumnName = "RU_L")]
        [DisplayName("Rural Urban Left")]
        [View(ViewType.EntityKeyedLookup, PropertyGridAppendRule.Append, 3)]
        [LookupProperty("RuralUrbanLookup", false)]
        public EntityKeyedCodeLookupValue RU_L { get; set; } = EntityMirrorLookup<EntityKeyedCodeLookupValue>.Undefined;

        /// <summary>
        /// Determines whether the segment on the right of the road is rural or urban.
        /// </summary>
        [ForeignLookup("RuralUrbanTable", true, ForeignColumnName = "RU_R")]
        [DisplayName("Rural Urban Right")]
        [View(ViewType.EntityKeyedLookup, PropertyGridAppendRule.Append, 3)]
        [LookupProperty("RuralUrbanLookup", false)]
        public EntityKeyedCodeLookupValue RU_R { get; set; } = EntityMirrorLookup<EntityKeyedCodeLookupValue>.Undefined;

        /// <summary>
        /// Points to the lookup for the SurfaceType
        /// </summary>
        [ForeignLookup("SurfaceSubTypeTable", true, ForeignColumnName = "SurfaceSubType")]
        [DisplayName("Surface SubType")]
        [Description("The Surface sub-type for a road segment.")]
        [View(ViewType.EntityKeyedLookup, PropertyGridAppendRule.Append, 3)]
        [LookupProperty("SurfaceSubTypes", false)]
        public EntityKeyedCodeLookupValue SurfaceSubType { get; set; } = EntityMirrorLookup<EntityKeyedCodeLookupValue>.Undefined;

        /// <summary>
        /// To description portion of the road segment location.
        /// Binds to the Database.
        /// </summary>
        [Column("ToDesc", SqlDbType.VarChar, 255)]
        [DisplayName("To Description" )]
        [Description("Description of the end of the segment.")]
        [View(ViewType.String, PropertyGridAppendRule.Append, 3)]
        public string ToDesc { get; set; } = "";

        /// <summary>
        /// Id of the segment.
        /// </summary>
        [SpanIdentifier]
        [Column("PRNo", SqlDbType.Int)]
        [FilterField(false)]
        [Browsable(false)]
        public int PRNo { get; set; }

        /// <summary>
        /// Points to the lookup for the facility types.
        /// </summary>
        [ForeignLookup("FacilityTypeTable", true, ForeignColumnName = "FacilityType")]
        [View(ViewType.EntityKeyedLookup, PropertyGridAppendRule.Append, 3)]
        [LookupProperty("FacilityTypeLookup", false)]
        public EntityKeyedLookupValue FacilityType { get; set; } = EntityMirrorLookup<EntityKeyedLookupValue>.Undefined;

        /// <summary>
        /// Number of Lanes
        /// </summary>
        [DisplayName("Number of Lanes")]
        [Description("Number of through lanes for the segment.")]
        [Range(0, 8)]
        [Column("Lanes", SqlDbType.TinyInt)]
        [View(ViewType.String, PropertyGridAppendRule.Append, 3)]
        public byte Lanes { get; set; }

        /// <summary>
        /// A bit column mapped to a bool. It is shown in the grid as a Boolean view labelled
        /// "Maintained By".
        /// </summary>
        [Column("MaintainedBy", SqlDbType.Bit)]
        [DisplayName("Maintained By")]
        [Description("Indicates whether the current user maintains the segment.")]
        [View(ViewType.Boolean, PropertyGridAppendRule.Append, 3)]
        public bool MaintainedBy { get; set; }

        /// <summary>
        /// Right of way for the segment.
        /// </summary>
        [Column("RightOfWay", SqlDbType.Decimal, Precision = 7, Scale = 2)]
        [DisplayName("Right of Way")]
        [Description("Right of way for the segment.")]
        [View(ViewType.String, PropertyGridAppendRule.Append, 3)]
        [Range(0d, 1000d)]
        public double RightOfWay { get; set; }


        /// <summary>
        /// Stored as smallint but exposed as int. The project's own ReadOnly attribute marks it as
        /// not editable, and it is labelled "Remaining Service Life" rather than by its column
        /// name.
        /// </summary>
        [DisplayName("Remaining Service Life")]
        [Column("BRATETOR", SqlDbType.SmallInt)]
        [DALRINOR.Common.Extensions.PCL.ReadOnly(true)]
        public int BRATETOR { get; set; }

        /// <summary>
        /// Year paired with BRATETOR. It is also smallint and read-only in the grid.
        /// </summary>
        [DisplayName("BRATETOR Year")]
        [Column("BRATETORYear", SqlDbType.SmallInt)]
        [DALRINOR.Common.Extensions.PCL.ReadOnly(true)]
        public int BRATETORYear { get; set; }

        /// <summary>
        /// A bit column hidden from the property grid by Browsable(false). Its display name ties it
        /// to BRATETOR, though nothing in this class reads it.
        /// </summary>
        [DisplayName("BRATETOR Status")]
        [Column("RStatus", SqlDbType.Bit)]
        [Browsable(false)]
        public bool RStatus { get; set; }

        /// <summary>
        /// A smallint year column exposed as int. It has no display name, view or description
        /// attributes, so anything that shows it falls back on whatever defaults the framework
        /// applies to a bare column.
        /// </summary>
        [Column("RALLANEXYear", SqlDbType.SmallInt)]
        public int RALLANEXYear { get; set; }

        /// <summary>
        /// Surface width for the segment.
        /// </summary>
        [Column("Width", SqlDbType.Decimal, Precision = 5, Scale = 2)]
        [DisplayName("Surface Width")]
        [Description("Surface width for the segment.")]
        [View(ViewType.String, PropertyGridAppendRule.Append, 3)]
        [Range(0d, 1000d)]
        public double Width { get; set; }

        /// <summary>
        /// From milepoint of the segment.
        /// </summary>
        [LowerSpanRange]
        [FilterField(false)]
        [Browsable(false)]
        [Column("BMP", SqlDbType.Decimal, Precision = 6, Scale = 3)]
        public double BMP { get; set; }

        /// <summary>
        /// To milepoint of the segment.
        /// </summary>
        [UpperSpanRange]
        [FilterField(false)]
        [Browsable(false)]
        [Column("EMP", SqlDbType.Decimal, Precision = 6, Scale = 3)]
        public double EMP { get; set; }

        /// <summary>
        /// Identifies the first segment of a road.
        /// </summary>
        [FilterField(false)]
        [Browsable(false)]
        [Column("FirstSegment", SqlDbType.Bit)]
        public bool FirstSegment { get; set; }

        /// <summary>
        /// Indication of how well the rating data points fit the default deterioration curve.
        /// </summary>
        [Description("How well the rating data points fit the default deterioration curve.")]
        [Column("Confidence", SqlDbType.SmallInt)]
        public int Confidence { get; set; }

        /// <summary>
        /// User identification for this segment.
        /// </summary>
        [Column("UserInvID", SqlDbType.VarChar, 100)]
        [DisplayName("User Inventory ID")]
        [Description("User identification for this segment.")]
        public string UserInvID { get; set; } = "";


        #region Lookup Tables

        /// <summary>
        /// This one is static while the other table getters are instance members, so
        /// AccessControlLookup can build from it without an instance. Each read returns a new
        /// TableAttribute. The AccessControl property also carries its own Table attribute naming
        /// zlkROAD_AccessControl, so the two must be kept in step.
        /// </summary>
        public static TableAttribute AccessControlTable => new TableAttribute("zlkROAD_AccessControl", "dbo") { IsDataCollectEditable = false, IncludeCustomFieldsTable = false, IncludeSettingsTable = false, InitializeDBContext = false };

        /// <summary>
        /// Every table getter in this region builds a new TableAttribute on each read rather than
        /// caching one. Their names are what the ForeignLookup attributes refer to as strings, here
        /// "Act51Table" on Act51.
        /// </summary>
        public TableAttribute Act51Table => new TableAttribute("zlkROAD_Act51", "dbo") { IsDataCollectEditable = false, IncludeCustomFieldsTable = false, IncludeSettingsTable = false, InitializeDBContext = false };

        /// <summary>
        /// The City/Township lookup reads zlkROAD_Ownership, a table whose name differs from the
        /// property and getter names. CityTwp refers to this getter as "CityTwpTable".
        /// </summary>
        public TableAttribute CityTwpTable => new TableAttribute("zlkROAD_Ownership", "dbo") { IsDataCollectEditable = false, IncludeCustomFieldsTable = false, IncludeSettingsTable = false, InitializeDBContext = false };

        /// <summary>
        /// Feeds both the SurfaceRating lookup and the ForeignLookup on CurrRating, and reads
        /// zlkROAD_RatingStatus.
        /// </summary>
        public TableAttribute CurrRatingTable => new TableAttribute("zlkROAD_RatingStatus", "dbo") { IsDataCollectEditable = false, IncludeCustomFieldsTable = false, IncludeSettingsTable = false, InitializeDBContext = false };

        /// <summary>
        /// Named by ForeignLookup("DividedDirectionTable") on DividedDirection and also used by
        /// DividedDirectionLookup.
        /// </summary>
        public TableAttribute DividedDirectionTable => new TableAttribute("zlkROAD_DividedDirection", "dbo") { IsDataCollectEditable = false, IncludeCustomFieldsTable = false, IncludeSettingsTable = false, InitializeDBContext = false };

        /// <summary>
        /// The source table for FacilityType, read both through its ForeignLookup and through
        /// FacilityTypeLookup.
        /// </summary>
        public TableAttribute FacilityTypeTable => new TableAttribute("zlkROAD_FacilityType", "dbo") { IsDataCollectEditable = false, IncludeCustomFieldsTable = false, IncludeSettingsTable = false, InitializeDBContext = false };

        /// <summary>
        /// The source table for GovOwner and GovOwnerLookup.
        /// </summary>
        public TableAttribute GovOwnerTable => new TableAttribute("zlkROAD_GovOwner", "dbo") { IsDataCollectEditable = false, IncludeCustomFieldsTable = false, IncludeSettingsTable = false, InitializeDBContext = false };

        /// <summary>
        /// The source table for MedianType and MedianTypeLookup.
        /// </summary>
        public TableAttribute MedianTypeTable => new TableAttribute("zlkROAD_MedianType", "dbo") { IsDataCollectEditable = false, IncludeCustomFieldsTable = false, IncludeSettingsTable = false, InitializeDBContext = false };

        /// <summary>
        /// The source table for MIRESurfaceType and MIRESurfaceTypeLookup.
        /// </summary>
        public TableAttribute MIRESurfaceTypeTable => new TableAttribute("zlkROAD_MIRESurfaceType", "dbo") { IsDataCollectEditable = false, IncludeCustomFieldsTable = false, IncludeSettingsTable = false, InitializeDBContext = false };

        public TableAttribute NFCTable => new TableAttribute("zlkROAD_FunctionClass", "dbo") { IsDataCollectEditable = false, IncludeCustomFieldsTable = false, IncludeSettingsTable = false, InitializeDBContext = false };

        /// <summary>
        /// Unlike the zlkROAD_ tables, this one uses a zlkFW_ prefix. The NHS property and
        /// NHSLookup both resolve to it.
        /// </summary>
        public TableAttribute NHSTable => new TableAttribute("zlkFW_NHS", "dbo") { IsDataCollectEditable = false, IncludeCustomFieldsTable = false, IncludeSettingsTable = false, InitializeDBContext = false };

        /// <summary>
        /// One table serves two foreign columns, RU_L and RU_R, through separate ForeignLookup
        /// attributes that both name this getter.
        /// </summary>
        public TableAttribute RuralUrbanTable => new TableAttribute("zlkROAD_RuralUrbanDesignation", "dbo") { IsDataCollectEditable = false, IncludeCustomFieldsTable = false, IncludeSettingsTable = false, InitializeDBContext = false };

        /// <summary>
        /// Its name follows a ROAD_zlk_ pattern rather than the zlkROAD_ prefix used by the other
        /// lookup tables. It backs SurfaceSubType and the SurfaceSubTypes lookup.
        /// </summary>
        public TableAttribute SurfaceSubTypeTable => new TableAttribute("ROAD_zlk_SurfaceSubType", "dbo") { IsDataCollectEditable = false, IncludeCustomFieldsTable = false, IncludeSettingsTable = false, InitializeDBContext = false };
        #endregion

        /// <summary>
        /// Combines the segment id with its milepoint range. For example, PRNo 1234 with BMP 0.5
        /// and EMP 1.25 gives "1234: 0.5-1.25". The doubles are formatted with default
        /// interpolation, so the decimal separator follows the current culture.
        /// </summary>
        public override string DisplayValue => $"{PRNo}: {BMP}-{EMP}";
        #endregion

        /// <summary>
        /// Passes the road network object and the shared module settings to the base class. Because
        /// Settings is read here, the first construction is what creates the ModuleSettingsPortable
        /// instance.
        /// </summary>
        public RoadEM() : base(SharedDAL.OM.Network.Road, Settings) { }

        /// <summary>
        /// Starts as an empty string rather than null and is hidden from the property grid.
        /// Anything that assigns ids has to set it explicitly.
        /// </summary>
        [Browsable(false)]
         public override string Guid { get; set; } = "";
    }
}
