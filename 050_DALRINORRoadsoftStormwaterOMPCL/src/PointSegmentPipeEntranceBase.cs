/*
 * Defines a generic base for a pipe entrance record: measurements with their units, confidence
 * grades, flow direction and pipe shape, plus an optional link to another asset picked on the map.
 * Every property setter stores its value and raises a change notification, but the numeric setters
 * ignore changes of 1e-8 or less. The constructor builds three commands that work together:
 * linking awaits a map pick and hands it to RelateAsset, which sets the layer type, asset ID and
 * description and saves. Unlinking resets the layer type and ID, and viewing opens whatever layer
 * type and ID are currently held. The LayerType and LayerTypeID setters update each other, and
 * LayerTypeDefined is derived from them.
 */
namespace DALRINOR.Roadsoft.Stormwater.OM.PCL
{
    using DALRINOR.Common.DB.PCL;
    using DALRINOR.Common.Extensions.PCL;
    using DALRINOR.Common.PCL;
    using DALRINOR.Entity;
    using DALRINOR.Entity.Storage;
    using DALRINOR.Roadsoft.Shared.PCL;
    using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
    using static DALRINOR.Roadsoft.Shared.PCL.SelectionHandler;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Data;
    using System.Linq;
    using DataAnnotations = System.ComponentModel.DataAnnotations;
    using ReadOnlyAttribute = DALRINOR.Common.Extensions.PCL.ReadOnlyAttribute;

    /// <summary>
    /// Self-referencing generic: T must be the concrete subclass and have a parameterless
    /// constructor, so the base model, the sub-asset interface and the hosted pipe-shape lookup all
    /// work on that concrete type.
    /// </summary>
    [Icon("PipeEntrance", typeof(Properties.Resources))]
    public abstract class PointSegmentPipeEntranceBase<T> : BaseModel<T>, IRoadsoftSubAsset<T>, INodeEdgeLink
        where T : PointSegmentPipeEntranceBase<T>, new()
    {
        /// <summary>
        /// These lookups are static, so all instances of one closed type T share them. Each is
        /// built lazily by its property on first read, using the connection provider of whichever
        /// instance reads it first.
        /// </summary>
        private static EntityMirrorLookup<LengthUnitLookupValue> _LengthUnitLookup;
        private static EntityMirrorLookup<FlowDirectionLookupValue> _FlowDirectionLookup;
        private static EntityMirrorLookup<ConfidenceGradeLookupValue> _ConfidenceGradeLookupInternal;

        private double _CompassOrientation;
        /// <summary>
        /// New entrances start as an inlet, with the diameter in inches and the invert elevation
        /// and rim-to-invert in feet. Every confidence grade and the pipe shape start undefined.
        /// </summary>
        private ConfidenceGradeLookupValue _ConfidenceGradeCompassOrientation = ConfidenceGradeLookupValue.Undefined;
        private ConfidenceGradeLookupValue _ConfidenceGradeDiameter = ConfidenceGradeLookupValue.Undefined;
        private ConfidenceGradeLookupValue _ConfidenceGradePipeShape = ConfidenceGradeLookupValue.Undefined;
        private double _Diameter;
        private LengthUnitLookupValue _DiameterUnit = LengthUnitLookupValue.Inches;
        private FlowDirectionLookupValue _FlowDirection = FlowDirectionLookupValue.Inlet;
        private double _InvertElevation;
        private LengthUnitLookupValue _InvertElevationUnit = LengthUnitLookupValue.Feet;
        /// <summary>
        /// _LayerTypeDefined and _LayerTypeID are derived from _LayerType through the property
        /// setters, and they must stay in step with it.
        /// </summary>
        private bool _LayerTypeDefined;
        private int _LayerTypeID;
        private RoadsoftLayerType _LayerType = RoadsoftLayerType.Unknown;
        private EntityHostedLookupValue<T, PipeShapeRedirect> _PipeShape = EntityHostedLookupValue<T, PipeShapeRedirect>.Undefined;
        private double _RimToInvert;
        private LengthUnitLookupValue _RimToInvertUnit = LengthUnitLookupValue.Feet;

        /// <summary>
        /// Every command catches its own exceptions and shows them to the user rather than letting
        /// them reach the caller, and every command's can-execute test always returns true.
        /// </summary>
        protected PointSegmentPipeEntranceBase (DBSet<T> dbSet, IModuleSettingsPortable moduleSettings)
            : base(dbSet, moduleSettings)
        {
            // Async lambda cast to Action<object>, so it runs fire-and-forget and an exception
            // is caught and displayed inside the lambda.
            this.LinkRelatedAsset = new WinCommand((Action<object>)(async (o) =>
            {
                try
                {
                    // Awaits the user's pick of a related asset for this module. A null result
                    // leaves the entity and its link unchanged.
                    var results = await RoadsoftUIHelper.EditRelatedAsset(moduleSettings.Module);

                    if (results != null)
                        this.RelateAsset(results);
                }
                catch (Exception e)
                {
                    PortableUtils.DisplayException(e);
                }
            }), (o) => true);

            // Unlinking only clears the layer type and the ID.
            this.UnlinkRelatedAsset = new WinCommand(o =>
            {
                try
                {
                    // The LayerType setter chain also sets LayerTypeDefined to false and
                    // LayerTypeID to the Unknown value, provided the layer type was not already
                    // Unknown.
                    this.LayerType = RoadsoftLayerType.Unknown;
                    // -1 is the same value RelatedAssetID holds before any asset is linked.
                    this.RelatedAssetID = -1;
                }
                catch (Exception e)
                {
                    PortableUtils.DisplayException(e);
                }
            }, o => true);
            this.ViewRelatedAsset = new WinCommand(o =>
            {
                try
                {
                    // Passes the current layer type and ID as they stand, which are Unknown and -1
                    // when no asset has been linked.
                    ModSelectionHandler.ViewModuleAsset(this.LayerType, this.RelatedAssetID);
                }
                catch (Exception e)
                {
                    PortableUtils.DisplayException(e);
                }
            }, o => true);
        }

        /// <summary>
        /// Each concrete subclass supplies its own storage for EdgeID.
        /// </summary>
        [Browsable(false)]
        public abstract int EdgeID { get; set; }

        [Range(0d, 360d)]
        [Abbreviation("Ori. Compass")]
        [DisplayName("Compass Orientation")]
        [Column("CompassOrientation", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [View(ViewType.All, order: 3)]
        [DataAnnotations.Display(Order = 0)]
        [Description ("Compass direction (0-360 degrees) of this pipe in relation to the asset (example: 90 degrees = East).")]
        public double CompassOrientation
        {
            get { return this._CompassOrientation; }
            set
            {
                // A difference of 1e-8 or less counts as no change, so nothing is stored and no
                // notification is raised. For example, assigning 90 while the field holds
                // 90.000000005 does nothing.
                if (Math.Abs(this._CompassOrientation - value) > 0.00000001) 
                {
                    this._CompassOrientation = value;
                    this.OnPropertyChanged("CompassOrientation");
                }
            }
        }

        [View(ViewType.Edit, order: 3)]
        [LookupProperty("ConfidenceGradeLookup")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "ConfidenceGradeCompassOrientation")]
        [DisplayName("Compass Orientation Confidence Grade")]
        [Abbreviation("Conf.")]
        [DataAnnotations.Display(Order = 5)]
        [Parent("CompassOrientation", 0)]
        [Description("Confidence in the accuracy of the associated data field." + "\r\n"
            + "\r\n" + "Confidence Grade:" + "\r\n"
            + "\r\n" + "1 - Highly Reliable (+/- 2%) - Data is complete. Data accuracy estimate is +/- 2%." + "\r\n"
            + "2 - Reliable (+/- 10%) - Data is substantially complete and contains minimal extrapolations. Data accuracy estimate is +/- 10%." + "\r\n"
            + "3 - Uncertain (+/- 25%) - Data is somewhat complete but contains up to 50% extrapolations. Data accuracy estimate is +/- 25%." + "\r\n"
            + "4 - Very Uncertain (+/- 40%) - Data is not fully complete and contains estimations or extrapolations for most data. Data accuracy estimate is +/- 40%." + "\r\n"
            + "5 - All data estimated -Estimations made for all data in this category." + "\r\n"
            )]
        public ConfidenceGradeLookupValue ConfidenceGradeCompassOrientation
        {
            get { return this._ConfidenceGradeCompassOrientation; }
            set
            {
                // Unlike the numeric properties, the lookup-valued setters notify on every
                // assignment, even when the new value equals the old one.
                this._ConfidenceGradeCompassOrientation = value;
                this.OnPropertyChanged("ConfidenceGradeCompassOrientation");
            }
        }

        [View(ViewType.Edit, order: 3)]
        [LookupProperty("ConfidenceGradeLookup", false)]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "ConfidenceGradeDiameter")]
        [DisplayName("Diameter Confidence Grade")]
        [Abbreviation("Diam ConfGrd")]
        [DataAnnotations.Display(Order = 5)]
        [Parent("Diameter", 1)]
        [Description("Confidence in the accuracy of the associated data field." + "\r\n"
            + "\r\n" + "Confidence Grade:" + "\r\n"
            + "\r\n" + "1 - Highly Reliable (+/- 2%) - Data is complete. Data accuracy estimate is +/- 2%." + "\r\n"
            + "2 - Reliable (+/- 10%) - Data is substantially complete and contains minimal extrapolations. Data accuracy estimate is +/- 10%." + "\r\n"
            + "3 - Uncertain (+/- 25%) - Data is somewhat complete but contains up to 50% extrapolations. Data accuracy estimate is +/- 25%." + "\r\n"
            + "4 - Very Uncertain (+/- 40%) - Data is not fully complete and contains estimations or extrapolations for most data. Data accuracy estimate is +/- 40%." + "\r\n"
            + "5 - All data estimated -Estimations made for all data in this category." + "\r\n"
            )]
        public ConfidenceGradeLookupValue ConfidenceGradeDiameter
        {
            get { return this._ConfidenceGradeDiameter; }
            set
            {
                this._ConfidenceGradeDiameter = value;
                this.OnPropertyChanged("ConfidenceGradeDiameter");
            }
        }

        [Browsable(false)]
        public EntityMirrorLookup<ConfidenceGradeLookupValue> ConfidenceGradeLookup
        {
            // Built on first read and cached in the static field, so later instances of the same T
            // reuse this lookup and its connection provider.
            get { return _ConfidenceGradeLookupInternal ?? (_ConfidenceGradeLookupInternal = new EntityMirrorLookup<ConfidenceGradeLookupValue>(new DBSet<ConfidenceGradeLookupValue>(this._DBSet.ConnectionProvider))); }
        }

        [View(ViewType.Edit, order: 3)]
        [LookupProperty("ConfidenceGradeLookup")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "ConfidenceGradePipeShape")]
        [DisplayName("Pipe Shape Confidence Grade")]
        [Abbreviation("Conf.")]
        [DataAnnotations.Display(Order = 5)]
        [Parent("PipeShape", 0)]
        [Description("Confidence in the accuracy of the associated data field." + "\r\n"
            + "\r\n" + "Confidence Grade:" + "\r\n"
            + "\r\n" + "1 - Highly Reliable (+/- 2%) - Data is complete. Data accuracy estimate is +/- 2%." + "\r\n"
            + "2 - Reliable (+/- 10%) - Data is substantially complete and contains minimal extrapolations. Data accuracy estimate is +/- 10%." + "\r\n"
            + "3 - Uncertain (+/- 25%) - Data is somewhat complete but contains up to 50% extrapolations. Data accuracy estimate is +/- 25%." + "\r\n"
            + "4 - Very Uncertain (+/- 40%) - Data is not fully complete and contains estimations or extrapolations for most data. Data accuracy estimate is +/- 40%." + "\r\n"
            + "5 - All data estimated -Estimations made for all data in this category." + "\r\n"
            )]
        public ConfidenceGradeLookupValue ConfidenceGradePipeShape
        {
            get { return this._ConfidenceGradePipeShape; }
            set
            {
                this._ConfidenceGradePipeShape = value;
                this.OnPropertyChanged("ConfidenceGradePipeShape");
            }
        }

        [DisplayName("Diameter")]
        [Column("Diameter", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [View(ViewType.All, order: 3)]
        [Range(-1, 999999)]
        [DataAnnotations.Display(Order = 1)]
        [Description ("Measurement of the inside diameter of the pipe (includes measurement unit).")]
        public double Diameter
        {
            get { return this._Diameter; }
            set
            {
                // Uses the same 1e-8 tolerance as CompassOrientation.
                if (Math.Abs(this._Diameter - value) > 0.00000001) 
                {
                    this._Diameter = value;
                    this.OnPropertyChanged("Diameter");
                }
            }
        }

        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "DiameterUnit")]
        [DisplayName("Diameter Length Unit")]
        [LookupProperty("LengthUnitLookup", "FilterInFeCeMe")]
        [Parent("Diameter", 0)]
        [View(ViewType.Edit, order: 3, XAppend = PropertyGridAppendRule.As)]
        public LengthUnitLookupValue DiameterUnit
        {
            get { return this._DiameterUnit; }
            set
            {
                this._DiameterUnit = value;
                this.OnPropertyChanged("DiameterUnit");
            }
        }

        [Browsable(false)]
        public override string DisplayValue
        {
            // Rebuilt on every read from the flow direction's description and the orientation. For
            // example, an orientation of 90 gives the description followed by " at 90 Degrees".
            // Changes to those two properties raise no notification for this one.
            get { return $"{this.FlowDirection.Description} at {this.CompassOrientation} Degrees"; }
        }

        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "FlowDirection")]
        [DisplayName("Flow Direction")]
        [LookupProperty("FlowDirectionLookup")]
        [View(ViewType.Edit, order: 3)]
        [Description("Determination of whether the water is flowing into (inlet) or flowing out of (outlet) the drainage structure. A drainage structure should only have one outlet.")]
        [DataAnnotations.Display(Order = 2)]
        public FlowDirectionLookupValue FlowDirection
        {
            get { return this._FlowDirection; }
            set
            {
                this._FlowDirection = value;
                this.OnPropertyChanged("FlowDirection");
            }
        }

        [Browsable(false)]
        public EntityMirrorLookup<FlowDirectionLookupValue> FlowDirectionLookup
        {
            // Built lazily and shared, like ConfidenceGradeLookup.
            get { return _FlowDirectionLookup ?? (_FlowDirectionLookup = new EntityMirrorLookup<FlowDirectionLookupValue>(new DBSet<FlowDirectionLookupValue>(this._DBSet.ConnectionProvider))); }
        }

        [DisplayName("Invert Elevation")]
        [Column("Elevation", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [View(ViewType.All, order: 3)]
        [Range(-1d, double.MaxValue)]
        [DataAnnotations.Display(Order = 3)]
        [Description ("The elevation of the invert in feet (X.XX) or meters (X.XXX).")]
        public double InvertElevation
        {
            get { return this._InvertElevation; }
            set
            {
                // Uses the same 1e-8 tolerance as the other numeric properties.
                if (Math.Abs(this._InvertElevation - value) > 0.00000001) 
                {
                    this._InvertElevation = value;
                    this.OnPropertyChanged("InvertElevation");
                }
            }
        }

        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "InvertElevationUnit")]
        [DisplayName("Invert Elevation Unit")]
        [LookupProperty("LengthUnitLookup", "FilterFeMe")]
        [Parent("InvertElevation", 0)]
        [View(ViewType.Edit, order: 3, XAppend = PropertyGridAppendRule.As)]
        public LengthUnitLookupValue InvertElevationUnit
        {
            get { return this._InvertElevationUnit; }
            set
            {
                this._InvertElevationUnit = value;
                this.OnPropertyChanged("InvertElevationUnit");
            }
        }

        [Browsable(false)]
        [ReadOnly]
        [DisplayName("Layer Type")]
        [DataAnnotations.Display(Order = 4)]
        [Dependency("LayerTypeDefined", PropertyDependency.Value)]
        public RoadsoftLayerType LayerType
        {
            get { return this._LayerType; }
            set
            {
                // This equality guard ends the loop between this setter and the LayerTypeID
                // setter. A new value here sets LayerTypeID, whose setter casts the integer back
                // and assigns LayerType again. That value is now equal, so the call returns at
                // once.
                if (this._LayerType != value)
                {
                    this._LayerType = value;
                    this.OnPropertyChanged("LayerType");
                    // LayerTypeDefined is true for every layer type except Unknown.
                    this.LayerTypeDefined = this._LayerType != RoadsoftLayerType.Unknown;

                    // This keeps the integer column value in step with the enum.
                    this.LayerTypeID = (int)this._LayerType;
                }
            }
        }

        [Browsable(false)]
        public bool LayerTypeDefined
        {
            get { return this._LayerTypeDefined; }
            set
            {
                if (this._LayerTypeDefined != value)
                {
                    this._LayerTypeDefined = value;
                    this.OnPropertyChanged(nameof(this.LayerTypeDefined));
                }
            }
        }

        [Browsable(false)]
        [Column("LayerTypeID", SqlDbType.Int)]
        public int LayerTypeID
        {
            get { return this._LayerTypeID; }
            set
            {
                if (this._LayerTypeID != value)
                {
                    this._LayerTypeID = value;
                    // Routing the integer through LayerType keeps the enum and LayerTypeDefined in
                    // step whenever this column value is set directly. LayerType's notifications
                    // fire before this property's own notification.
                    this.LayerType = (RoadsoftLayerType)this._LayerTypeID;
                    this.OnPropertyChanged(nameof(this.LayerTypeID));
                }
            }
        }

        [Browsable(false)]
        public EntityMirrorLookup<LengthUnitLookupValue> LengthUnitLookup
        {
            // Shared by the three length-unit properties. Each of them names its own filter for
            // this lookup in its LookupProperty attribute.
            get { return _LengthUnitLookup ?? (_LengthUnitLookup = new EntityMirrorLookup<LengthUnitLookupValue>(new DBSet<LengthUnitLookupValue>(this._DBSet.ConnectionProvider))); }
        }

        /// <summary>
        /// Get-only: assigned once in the constructor.
        /// </summary>
        [Browsable(false)]
        [View(ViewType.ToolStrip, order: 3)]
        [DataAnnotations.Display(Order = 7)]
        [DisplayName("Link Related Asset")]
        [Description("After clicking the next selection on the map will be added as a related Asset.")]
        public WinCommand LinkRelatedAsset { get; }

        /// <summary>
        /// Its lookup value type is parameterised by PipeShapeRedirect, which names this property.
        /// </summary>
        [View(ViewType.Edit, order: 3)]
        [LookupProperty("PipeShapes", true)]
        [Foreign("E1A09AE8-FE26-44FE-A0C4-1B6F322A9051", "PipeShape", ForeignAttribute.TableAttributeSource.TableProvider)]
        [TableProvider(typeof(RoadsoftLookupTableProvider))]
        [DisplayName("Pipe Shape")]
        [Abbreviation("PipeShp")]
        [Description("General shape of this pipe")]
        [DataAnnotations.Display(Order = 6)]
        public EntityHostedLookupValue<T, PipeShapeRedirect> PipeShape
        {
            get { return this._PipeShape; }
            set
            {
                this._PipeShape = value;
                this.OnPropertyChanged("PipeShape");
            }
        }

        [DisplayName("Rim to Invert")]
        [Column("RimToInvert", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [View(ViewType.All, order: 3)]
        [Range(-1d, 1000d)]
        [DataAnnotations.Display(Order = 3)]
        [Description ("Length from top of frame cover to pipe invert.")]
        public double RimToInvert
        {
            get { return this._RimToInvert; }
            set
            {
                // Uses the same 1e-8 tolerance as the other numeric properties.
                if (Math.Abs(this._RimToInvert - value) > 0.00000001) 
                {
                    this._RimToInvert = value;
                    this.OnPropertyChanged("RimToInvert");
                }
            }
        }

        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "RimToInvertUnit")]
        [DisplayName("Rim To Invert Unit")]
        [LookupProperty("LengthUnitLookup", "FilterInFeCeMe")]
        [Parent("RimToInvert", 0)]
        [View(ViewType.Edit, order: 3, XAppend = PropertyGridAppendRule.As)]
        public LengthUnitLookupValue RimToInvertUnit
        {
            get { return this._RimToInvertUnit; }
            set
            {
                this._RimToInvertUnit = value;
                this.OnPropertyChanged("RimToInvertUnit");
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification. It starts as "No Related Asset", and in
        /// this code only RelateAsset assigns it.
        /// </summary>
        [Browsable(false)]
        [ReadOnly]
        [DisplayName("Related Asset Description")]
        [DataAnnotations.Display(Order = 5)]
        [Dependency(nameof(LayerTypeDefined), PropertyDependency.Value)]
        public string AssetDisplayValue
        {
            get;
            set;
        } = "No Related Asset";

        [View(ViewType.ToolStrip, order: 3)]
        [DataAnnotations.Display(Order = 8)]
        [DisplayName("Unlink Related Asset")]
        [Dependency(nameof(LayerTypeDefined), PropertyDependency.Value)]
        [Browsable(false)]
        public WinCommand UnlinkRelatedAsset { get; }

        [View(ViewType.ToolStrip, order: 3)]
        [DataAnnotations.Display(Order = 6)]
        [DisplayName("View Related Asset")]
        [Dependency(nameof(LayerTypeDefined), PropertyDependency.Value)]
        [Browsable(false)]
        public WinCommand ViewRelatedAsset { get; }
        /// <summary>
        /// Plain auto-property, so assignments raise no notification. It holds -1 both at creation
        /// and after unlinking, and RelateAsset replaces it with the picked asset's ID.
        /// </summary>
        [Column("RelatedAssetID", SqlDbType.Int)]
        [Browsable(false)]

        public int RelatedAssetID { get; set; } = -1;

        /// <summary>
        /// Sorts ascending by compass orientation. OrderBy is deferred and stable, so the sorting
        /// happens when the result is enumerated and equal orientations keep their input order.
        /// </summary>
        public IEnumerable<T> DefaultOrder (IEnumerable<T> items)
        {
            return items.OrderBy(ent => ent.CompassOrientation);
        }

        /// <summary>
        /// Called by the link command with a non-null map pick. LayerType is set first so that
        /// LayerTypeDefined and LayerTypeID follow it. The ID and description are then copied, and
        /// Save persists the link at once.
        /// </summary>
        void RelateAsset(MapSelectionData e)
        {
            this.LayerType = e.LayerType;
            this.RelatedAssetID = e.AssetID;
            this.AssetDisplayValue = e.DisplayString;
            this.Save();
        }

        /// <summary>
        /// Supplies the property name PipeShape through the redirect interface, so the hosted
        /// lookup value can refer back to this property on T.
        /// </summary>
        public class PipeShapeRedirect : EntityHostedLookupValue<T, PipeShapeRedirect>.IPropertyNameRedirect
        {
            public string PropertyName => nameof(PipeShape);
        }

        /// <summary>
        /// Adds nothing beyond the base disposal.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
