/*
 * Describes a drainage basin as a polygon-mapped water asset that also acts as a network node
 * joined to drainage pipes. Attributes on each property set its database column, where it sits in
 * the property grid, its allowed range and its unit lookup. Unit properties are tied to their
 * value properties by Parent attributes that name the value property as a string, so renaming
 * either side means updating that string. Most setters store into a backing field or the base and
 * then raise a change notification under the property's own name. The nested map layer class,
 * which the class-level map shape attribute points to, builds the default styling for the basin
 * layer.
 */
namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
    using DALRINOR.Common.DB.PCL;
    using DALRINOR.Common.Extensions.PCL;
    using DALRINOR.Entity.Storage;
    using DALRINOR.Roadsoft.Shared.PCL;
    using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel;
    using System.Data;

    /// <summary>
    /// Class DrainageBasin. This class cannot be inherited.
    /// </summary>
    [TableAttribute("DrainageBasin", "Stormwater01", IsDataCollectEditable = true)]
    [LinearNetworkComponentAttribute(1)]
    [DisplayName("Drainage Basin")]
    [MapShapeLayerAttribute(typeof(DrainageBasinMapLayer), LinearReferenceType = LinearReferenceType.Point, AllowGeoReferenceOnly = true, IsLDCSupported = false, ImageSource = "stormwater")]
    public sealed class DrainageBasin : WaterPolygonAssetBase<DrainageBasin, DrainageBasinProject, DrainageBasinWorkOrder, DrainageBasinInspection, DrainageStructurePipe>, ILinkableNode
    {
        /// <summary>
        /// The name
        /// </summary>
        private const string NAME = "Drainage Basin";

        /// <summary>
        /// Gets or sets the name of the group.
        /// </summary>
        /// <value>The name of the group.</value>
        [ReportDefault(false)]
        [FindField]
        [RoadsoftLabelField]
        [ColumnAttribute("GroupName", SqlDbType.VarChar, 50)]
        [ViewAttribute(ViewType.All)]
        [DisplayName("Group Name")]
        [AbbreviationAttribute("GroupName")]
        [StringLengthAttribute(50)]
        [Description("An identifier of a particular portion of the network (Facility IDs, Geography, Maintenance district, etc.).")]
        [Parent("AdministrativeInformation", 0)]
        public string GroupName
        {
            get
            {
                return this._GroupName;
            }

            set
            {
                // The equality check means that assigning the same string raises no notification.
                // The other setters in this class notify on every assignment, so only GroupName
                // skips repeats.
                if (this._GroupName != value)
                {
                    this._GroupName = value;
                    this.OnPropertyChanged("GroupName");
                }
            }
        }

        /// <summary>
        /// The group name
        /// </summary>
        private string _GroupName = "";

        /// <summary>
        /// Gets or sets the depth.
        /// </summary>
        /// <value>The depth.</value>
        [ReportDefault(true)]
        [RoadsoftLabelField]
        [ColumnAttribute("FloorElevation", global::System.Data.SqlDbType.Decimal)]
        [ViewAttribute(ViewType.All)]
        [DisplayName("Floor Elevation")]
        [RangeAttribute(-1.0, 999.0)]
        [Parent("StructureFeatures", 0)]
        [Description("The basin's floor elevation. This can be important for ground water separation from the basin, the deepest part of the basin.")]
        public override double Depth
        {
            get
            {
                return base.Depth;
            }

            set
            {
                // Storage and any change notification come from the base implementation, because
                // this override changes only the attributes. It maps the inherited Depth to the
                // FloorElevation column, limits it to -1 through 999, and places it under
                // StructureFeatures.
                base.Depth = value;
            }
        }

        /// <summary>
        /// Gets or sets the depth unit.
        /// </summary>
        /// <value>The depth unit.</value>
        [ReportDefault(false)]
        [ViewAttribute(ViewType.NoStructureTab, XAppend = PropertyGridAppendRule.Append)]
        [LookupProperty("LengthUnitLookup", "FilterInFeCeMe")]
        [Parent("Depth", 0)]
        [ForeignAttribute("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "DepthUnit", ForeignAttribute.TableAttributeSource.Self)]
        [DisplayName("Floor Elevation Unit")]
        public override DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.LengthUnitLookupValue DepthUnit
        {
            get
            {
                return base.DepthUnit;
            }

            set
            {
                // Like Depth, this override changes only the attributes. Parent("Depth") nests it
                // under the floor elevation in the grid, and the LookupProperty names
                // LengthUnitLookup, which must resolve to a member of that name elsewhere in the
                // type's hierarchy.
                base.DepthUnit = value;
            }
        }

        /// <summary>
        /// Gets the node edge links.
        /// </summary>
        /// <value>The node edge links.</value>
        [Browsable(false)]
        public IEnumerable<INodeEdgeLink> NodeEdgeLinks
        {
            get
            {
                // Returns the Pipes collection itself, typed as INodeEdgeLink, so every entry in
                // Pipes counts as a link from this basin node. Pipes passed to AddNode show up
                // here as long as Pipes returns the same collection.
                return this.Pipes;
            }
        }

        /// <summary>
        /// Adds the node.
        /// </summary>
        /// <param name="node">The node.</param>
        [Browsable(false)]
        public void AddNode(INodeEdgeLink node)
        {
            // The cast throws InvalidCastException for any INodeEdgeLink that is not a
            // DrainageStructurePipe, so only pipes can be linked to a basin.
            this.Pipes.Add((DrainageStructurePipe)node);
        }

        /// <summary>
        /// Creates the node.
        /// </summary>
        /// <returns>INodeEdgeLink.</returns>
        [Browsable(false)]
        public INodeEdgeLink CreateNode()
        {
            // The new pipe is not added to Pipes. A caller links it by passing it to AddNode
            // afterwards; otherwise it stays detached from this basin.
            return new DrainageStructurePipe();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="DrainageBasin" /> class.
        /// </summary>
        public DrainageBasin() : base(App.DrainageStructure.BasinDBContext.DrainageBasin)
        {
        }

        /// <summary>
        /// The capacity
        /// </summary>
        private double _Capacity;
        
        /// <summary>
        /// The capacity unit
        /// </summary>
        private DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.CapacityUnitLookupValue _CapacityUnit = Shared.PCL.EntityMirroring.CapacityUnitLookupValue.Undefined;
        /// <summary>
        /// Gets or sets the capacity.
        /// </summary>
        /// <value>The capacity.</value>
        [ReportDefault(false)]
        [RoadsoftLabelField]
        [ColumnAttribute("Capacity", global::System.Data.SqlDbType.Decimal)]
        [ViewAttribute(ViewType.All)]
        [DisplayName("Capacity")]
        [RangeAttribute(-1.0, 99999.0)]
        [Parent("StructureFeatures", 0)]
        public double Capacity
        {
            get
            {
                return this._Capacity;
            }

            set
            {
                // This setter raises the notification even when the value is unchanged. The range
                // attribute allows -1 through 99999, and the value is stored in the Capacity
                // decimal column.
                this._Capacity = value;
                this.OnPropertyChanged("Capacity");
            }
        }

        /// <summary>
        /// Gets or sets the capacity unit.
        /// </summary>
        /// <value>The capacity unit.</value>
        [ReportDefault(false)]
        [ViewAttribute(ViewType.NoStructureTab, XAppend = PropertyGridAppendRule.Append)]
        [LookupProperty("CapacityUnitLookup", false)]
        [Parent("Capacity", 0)]
        [ForeignAttribute("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "CapacityUnit", ForeignAttribute.TableAttributeSource.Self)]
        [DisplayName("Capacity Unit")]
        public Shared.PCL.EntityMirroring.CapacityUnitLookupValue CapacityUnit
        {
            get
            {
                return this._CapacityUnit;
            }

            set
            {
                // Until it is assigned, the unit is CapacityUnitLookupValue.Undefined, from the
                // field initializer, so a capacity can exist without a unit.
                this._CapacityUnit = value;
                this.OnPropertyChanged("CapacityUnit");
            }
        }

        /// <summary>
        /// Gets the capacity unit lookup.
        /// </summary>
        /// <value>The capacity unit lookup.</value>
        [Browsable(false)]
        public EntityMirrorLookup<CapacityUnitLookupValue> CapacityUnitLookup
        {
            get
            {
                // Undefined is used only as a handle for reaching the shared Values set of all
                // capacity units. The cast throws if that set is not an EntityMirrorLookup of
                // CapacityUnitLookupValue. CapacityUnit's LookupProperty attribute refers to this
                // property by the name "CapacityUnitLookup".
                return (EntityMirrorLookup<CapacityUnitLookupValue>)CapacityUnitLookupValue.Undefined.Values;
            }
        }
        
        /// <summary>
        /// The detention time
        /// </summary>
        private double _DetentionTime;

        /// <summary>
        /// The detention time unit
        /// </summary>
        private Shared.PCL.EntityMirroring.TimeUnitLookupValue _DetentionTimeUnit = Shared.PCL.EntityMirroring.TimeUnitLookupValue.Undefined;
        /// <summary>
        /// Gets or sets the detention time.
        /// </summary>
        /// <value>The detention time.</value>
        [ReportDefault(false)]
        [RoadsoftLabelField]
        [ColumnAttribute("DetentionTime", global::System.Data.SqlDbType.Decimal)]
        [ViewAttribute(ViewType.All)]
        [DisplayName("Detention Time")]
        [RangeAttribute(-1.0, 99999.0)]
        [Parent("StructureFeatures", 0)]
        [Description("The time it takes for a drop of water from entering to leaving the basin. This could also be the time for the water to infiltrate into the ground as well.")]
        public double DetentionTime
        {
            get
            {
                return this._DetentionTime;
            }

            set
            {
                // This setter notifies on every assignment, with no check for an unchanged value.
                // The range is -1 through 99999, matching Capacity, and the unit is kept
                // separately in DetentionTimeUnit.
                this._DetentionTime = value;
                this.OnPropertyChanged("DetentionTime");
            }
        }

        /// <summary>
        /// Gets or sets the detention time unit.
        /// </summary>
        /// <value>The detention time unit.</value>
        [ReportDefault(false)]
        [ViewAttribute(ViewType.NoStructureTab, XAppend = PropertyGridAppendRule.Append)]
        [LookupProperty("TimeUnitLookup", false)]
        [Parent("DetentionTime", 0)]
        [ForeignAttribute("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "DetentionTimeUnit", ForeignAttribute.TableAttributeSource.Self)]
        [DisplayName("Detention Time Unit")]
        public Shared.PCL.EntityMirroring.TimeUnitLookupValue DetentionTimeUnit
        {
            get
            {
                return this._DetentionTimeUnit;
            }

            set
            {
                // Defaults to TimeUnitLookupValue.Undefined until set. Parent("DetentionTime")
                // places it next to the detention time value in the grid.
                this._DetentionTimeUnit = value;
                this.OnPropertyChanged("DetentionTimeUnit");
            }
        }

        /// <summary>
        /// Gets the time unit lookup.
        /// </summary>
        /// <value>The time unit lookup.</value>
        [Browsable(false)]
        public EntityMirrorLookup<TimeUnitLookupValue> TimeUnitLookup
        {
            get
            {
                // Follows the same pattern as CapacityUnitLookup: it reaches the full time-unit
                // set through Undefined.Values and casts it. DetentionTimeUnit finds it by the
                // string "TimeUnitLookup".
                return (EntityMirrorLookup<TimeUnitLookupValue>)TimeUnitLookupValue.Undefined.Values;
            }
        }
        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [RoadsoftLabelField]
        [ViewAttribute(ViewType.NoStructureTab)]
        [LookupProperty("Types", true)]
        [ForeignLookup("_LiningTypes")]
        [DisplayName("Lining Type")]
        [Parent("StructureFeatures", 0)]
        public override DALRINOR.Roadsoft.Shared.PCL.EntityHostedLookupValue<DrainageBasin, NetworkAssetBase<DrainageBasin, DrainageBasinProject, DrainageBasinWorkOrder, DrainageBasinInspection>.TypeRedirect> Type
        {
            get
            {
                return base.Type;
            }

            set
            {
                // The value is assigned through the base first, so listeners that handle "Type"
                // read the new base.Type. The attributes relabel the inherited Type as the lining
                // type and draw its choices from the _LiningTypes foreign lookup.
                base.Type = value;
                this.OnPropertyChanged("Type");
            }
        }

        /// <summary>
        /// The bench elevation
        /// </summary>
        private double _BenchElevation;

        /// <summary>
        /// The bench elevation unit
        /// </summary>
        private Shared.PCL.EntityMirroring.LengthUnitLookupValue _BenchElevationUnit = Shared.PCL.EntityMirroring.LengthUnitLookupValue.Undefined;
        /// <summary>
        /// Gets or sets the bench elevation.
        /// </summary>
        /// <value>The bench elevation.</value>
        [ReportDefault(true)]
        [RoadsoftLabelField]
        [ColumnAttribute("BenchElevation", global::System.Data.SqlDbType.Decimal)]
        [ViewAttribute(ViewType.All)]
        [DisplayName("Bench Elevation")]
        [RangeAttribute(-1.0, 999.0)]
        [Parent("StructureFeatures", 0)]
        [Description("The basein's bench elevation.")]
        public double BenchElevation
        {
            get
            {
                return this._BenchElevation;
            }

            set
            {
                // This setter notifies on every assignment. Bench elevation shares the -1 through
                // 999 range used for the floor and rim elevations, and it is shown in reports by
                // default.
                this._BenchElevation = value;
                this.OnPropertyChanged("BenchElevation");
            }
        }

        /// <summary>
        /// Gets or sets the bench elevation unit.
        /// </summary>
        /// <value>The bench elevation unit.</value>
        [ReportDefault(false)]
        [ViewAttribute(ViewType.NoStructureTab, XAppend = PropertyGridAppendRule.Append)]
        [LookupProperty("LengthUnitLookup", "FilterInFeCeMe")]
        [Parent("BenchElevation", 0)]
        [ForeignAttribute("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "BenchElevationUnit", ForeignAttribute.TableAttributeSource.Self)]
        [DisplayName("Bench Elevation Unit")]
        public Shared.PCL.EntityMirroring.LengthUnitLookupValue BenchElevationUnit
        {
            get
            {
                return this._BenchElevationUnit;
            }

            set
            {
                // Starts as LengthUnitLookupValue.Undefined. It uses the same
                // FilterInFeCeMe-filtered length lookup as the floor and rim elevation units.
                this._BenchElevationUnit = value;
                this.OnPropertyChanged("BenchElevationUnit");
            }
        }

        /// <summary>
        /// The rim elevation
        /// </summary>
        private double _RimElevation;

        /// <summary>
        /// The rim elevation unit
        /// </summary>
        private Shared.PCL.EntityMirroring.LengthUnitLookupValue _RimElevationUnit = Shared.PCL.EntityMirroring.LengthUnitLookupValue.Undefined;
        /// <summary>
        /// Gets or sets the rim elevation.
        /// </summary>
        /// <value>The rim elevation.</value>
        [ReportDefault(true)]
        [RoadsoftLabelField]
        [ColumnAttribute("RimElevation", global::System.Data.SqlDbType.Decimal)]
        [ViewAttribute(ViewType.All)]
        [DisplayName("Rim Elevation")]
        [RangeAttribute(-1.0, 999.0)]
        [Parent("StructureFeatures", 0)]
        [Description("The top elevation of the basin walls.")]
        public double RimElevation
        {
            get
            {
                return this._RimElevation;
            }

            set
            {
                // This setter notifies on every assignment. The rim value sits in the RimElevation
                // column with the same -1 through 999 range as the other elevations.
                this._RimElevation = value;
                this.OnPropertyChanged("RimElevation");
            }
        }

        /// <summary>
        /// Gets or sets the rim elevation unit.
        /// </summary>
        /// <value>The rim elevation unit.</value>
        [ReportDefault(false)]
        [ViewAttribute(ViewType.NoStructureTab, XAppend = PropertyGridAppendRule.Append)]
        [LookupProperty("LengthUnitLookup", "FilterInFeCeMe")]
        [Parent("RimElevation", 0)]
        [ForeignAttribute("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "RimElevationUnit", ForeignAttribute.TableAttributeSource.Self)]
        [DisplayName("Rim Elevation Unit")]
        public Shared.PCL.EntityMirroring.LengthUnitLookupValue RimElevationUnit
        {
            get
            {
                return this._RimElevationUnit;
            }

            set
            {
                // Starts as LengthUnitLookupValue.Undefined. It is grouped under RimElevation
                // through its Parent attribute and shares the filtered length-unit lookup.
                this._RimElevationUnit = value;
                this.OnPropertyChanged("RimElevationUnit");
            }
        }

        /// <summary>
        /// Class DrainageBasinMapLayer.
        /// Implements the <see cref="DALRINOR.Roadsoft.Shared.PCL.MapShapeLayerAttribute.MapLayerDefinition{DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01.DrainageBasin.DrainageBasinMapLayer}" />
        /// </summary>
        /// <seealso cref="DALRINOR.Roadsoft.Shared.PCL.MapShapeLayerAttribute.MapLayerDefinition{DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01.DrainageBasin.DrainageBasinMapLayer}" />
        public class DrainageBasinMapLayer : MapShapeLayerAttribute.MapLayerDefinition<DrainageBasinMapLayer>
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="DrainageBasinMapLayer"/> class.
            /// </summary>
            public DrainageBasinMapLayer() : base(Default)
            {
            }

            /// <summary>
            /// Gets the default.
            /// </summary>
            /// <value>The default.</value>
            static LayerDefaultLookupValue Default
            {
                get
                {
                    const string uuid = "A9F49915-8079-418F-A839-B";

                    // A new LayerDefaultLookupValue is built on every read, so each
                    // DrainageBasinMapLayer constructor gets its own instance. NAME supplies both
                    // name arguments, and the object initializer sets ModuleID after the
                    // constructor has run.
                    return new LayerDefaultLookupValue(39, //modulecode stormwater
                        NAME, NAME, "TTK_Storm_DrainageBasin",
                        uuid, DRAROVELShapeType.Polygon, 0x808080,
                        7, 1, 16, // mediumgray
                        0x010101, // black
                        7, 1, 3, 100,
                        "AssetType", 0, false, false, 4, VELVATEC.Roadsoft.Shared.PCL.DefaultViewMember.DistrictMaintenance) { ModuleID = 25 };
                }
            }

            /// <summary>
            /// Gets the image provider.
            /// </summary>
            /// <value>The image provider.</value>
            public override ImageProvider ImageProvider
            {
                get
                {
                    // Returns a new DrainageBasinImageProvider on each access instead of caching
                    // one.
                    return new DrainageBasinImageProvider();
                }
            }
        }
    }
}
