using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel.DataAnnotations;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using VELVATEC.Roadsoft.Shared.PCL;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{

    /// <summary>
    /// A database relation for the drainage pipe table.
    /// </summary>
    [LinearNetworkComponent((int)LinearNetworkComponentType.Pipe)]
    [Table("DrainagePipe", "Stormwater01", IsDataCollectEditable = true)]
    [DisplayName(NAME)]
    [MapShapeLayer(typeof(DrainagePipeMapLayer), LinearReferenceType = LinearReferenceType.Rectangle, ImageSource = "stormwater", AllowGeoReferenceOnly = true, IsLDCSupported = false)]
    public sealed class DrainagePipe : WaterLinkAssetBase<DrainagePipe, DrainagePipeProject, DrainagePipeWorkOrder, DrainagePipeInspection>, ILinkableEdge
    {
        public class DrainagePipeMapLayer : MapShapeLayerAttribute.MapLayerDefinition<DrainagePipeMapLayer>
        {
            public DrainagePipeMapLayer() : base(Default) { }

            public override ImageProvider ImageProvider
            {
                get
                {
                    return new DrainagePipeImageProvider();
                }
            }

            private static LayerDefaultLookupValue Default
            {
                get
                {
                    string guid = "A6B238BD-25BA-494C-BEA1-F";
                    DRAROVELShapeType shapeType = DRAROVELShapeType.Layer16;
                    string name = DrainagePipe.NAME;
                    string groupName = "TTK_Storm_DrainageLine";

                    // The first argument, 40, matches the "40" layer type key in the TwoKey
                    // attribute on LineReference. Change them together.
                    LayerDefaultLookupValue val = new LayerDefaultLookupValue(40, name, name, groupName, guid, shapeType,
                        8421504, 7, 1, 16, 65793, 7, 1, 3, 100, "AssetType", 0, false, false, 4, DefaultViewMember.All);
                    // ModuleID is set after construction because the constructor arguments above
                    // do not include it.
                    val.ModuleID = 26;
                    return val;
                }
            }
        }

        /// <summary>
        /// Surface Type refers to the type of surface for the location of the asset selected.
        /// </summary>
        [ReportDefault(false)]
        [View(ViewType.Lookup, PropertyGridAppendRule.AppendToNewLine, 3)]
        [LookupProperty("SurfaceTypeLookup", true)]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "SurfaceType")]
        [DisplayName("Surface Type")]
        [Abbreviation("SurfType")]
        [Description("Type of surface at the location of the selected asset.")]
        [Parent("StructureFeatures")]
        public UtilitySurfaceType SurfaceType
        {
            get
            {
                return _SurfaceType;
            }
            set
            {
                _SurfaceType = value;
                this.OnPropertyChanged("SurfaceType");
            }
        }
        /// <summary>
        /// Undefined is the starting value, so a new pipe has a surface type that is not null.
        /// </summary>
        private UtilitySurfaceType _SurfaceType = UtilitySurfaceType.Undefined;

        /// <summary>
        /// Diameter refers to diameter of the structure along with its unit of measure..
        /// </summary>
        [Column("Diameter", SqlDbType.Decimal)]
        [View(ViewType.Default, PropertyGridAppendRule.AppendToNewLine, 3)]
        [DisplayName("Diameter")]
        [Abbreviation("Diamtr")]
        [Range(-1, 999)]
        [Description("Diameter measurement of the selected asset (along with the unit of measurement).")]
        [Parent("StructureFeatures", 0)]
        public double Diameter
        {
            get
            {
                return _Diameter;
            }
            set
            {
                _Diameter = value;
                this.OnPropertyChanged("Diameter");
            }
        }
        /// <summary>
        /// Diameter is not tied to DiameterUnit; the number only has meaning together with the unit
        /// chosen.
        /// </summary>
        private double _Diameter;

        /// <summary>
        /// Diameter Unit describes the unit of measurement for the Diameter
        /// </summary>
        [View(ViewType.Lookup, PropertyGridAppendRule.AppendToNewLine, 3, XAppend = PropertyGridAppendRule.MergeToPreviousRow)]
        [LookupProperty("LengthUnitLookup")]
        [Parent("Diameter", 0)]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "DiameterUnit")]
        [DisplayName("Diameter Unit")]
        public LengthUnitLookupValue DiameterUnit { get; set; } = LengthUnitLookupValue.Undefined;

        /// <summary>
        /// Material refers to the material that the choosen asset is made from.
        /// </summary>        
        [ReportDefault(false)]
        [RoadsoftLabelField]
        [View(ViewType.Lookup, PropertyGridAppendRule.AppendToNewLine, 3)]
        [LookupProperty("Materials", true)]
        [ForeignLookup("_Materials")]
        [DisplayName("Material")]
        [Abbreviation("Mat.")]
        [Parent("StructureFeatures")]
        public EntityHostedLookupValue<DrainagePipe, MaterialRedirect> Material
        {
            get
            {
                return _Material;
            }
            set
            {
                _Material = value;
                this.OnPropertyChanged("Material");
            }
        }
        private EntityHostedLookupValue<DrainagePipe, MaterialRedirect> _Material = EntityHostedLookupValue<DrainagePipe, MaterialRedirect>.Undefined;


        /// <summary>
        /// A redirect needed for the Material property.
        /// </summary>
        public class MaterialRedirect : EntityHostedLookupValue<DrainagePipe, MaterialRedirect>.IPropertyNameRedirect
        {
            public string PropertyName
            {
                get
                {
                    return "Material";
                }
            }
        }

        /// <summary>
        /// The name of the feature in RoadSoft and the database.
        /// </summary>
        private const string NAME = "Drainage Pipe";

        /// <summary>
        /// The base is given the pipe DB context from App.DrainageStructure, so App must be
        /// initialised before any pipe is created.
        /// </summary>
        public DrainagePipe() :base(App.DrainageStructure.PipeDBContext.DrainagePipe)
        {
            // Association rows are DrainageStructurePipe records keyed back to this pipe through
            // "EdgeID". The lambda reads StructurePipeInformation when it is called, so it always
            // returns the current collection and not the one present at construction.
            PipeAssociationConfiguration = new AssetAssociationConfiguration(typeof(DrainageStructurePipe), "EdgeID",
                2, default(GraphEdgeNodeLinkAttribute.EdgeNodeType),
                CommonPCLTypeExtensions.BuildModelForView(typeof(DrainageStructurePipe)), new List<string>{ "CompassOrientation" }, () => { return this.StructurePipeInformation; }, App.DrainageStructure.PipeDBContext.DrainagePipe);

            // The handler is attached to the collection that exists at construction time. If the
            // StructurePipeInformation setter later swaps in another collection,
            // ConnectedStructures stops following it.
            StructurePipeInformation.CollectionChanged += StructurePipeInformation_CollectionChanged;
        }

        /// <summary>
        /// The cross references between this pipe and its connected drainage structures.
        /// </summary>
        [Foreign("BB772DAE-5B88-448C-A87E-1DD78133585B", "StructurePipeInformation", LeafKeyPropertyName ="EdgeID", CreateForeignKey = false)]
        [Browsable(false)]
        [ViewForm(Show = false)]
        public ObservableCollection<DrainageStructurePipe> StructurePipeInformation
        {
            get { return _StructurePipeInformation; }
            set
            {
                // The setter does not move the CollectionChanged subscription or refresh
                // ConnectedStructures; see the constructor.
                _StructurePipeInformation = value;
            }
        }
        private ObservableCollection<DrainageStructurePipe> _StructurePipeInformation = new ObservableCollection<DrainageStructurePipe>();

        /// <summary>
        /// The amount of structures connected to this pipe.
        /// </summary>
        [Browsable(false)]
        [FilterField(true)]
        [Column("ConnectedStructures", SqlDbType.Int)]
        public int ConnectedStructures
        {
            get
            {
                return _ConnectedStructures;
            }
            set
            {
                _ConnectedStructures = value;
                this.OnPropertyChanged("ConnectedStructures");
            }
        }
        /// <summary>
        /// A new pipe starts at 0, which matches the empty StructurePipeInformation collection.
        /// </summary>
        private int _ConnectedStructures = default(int);

        [ReportDefault(false)]
        [View(ViewType.Default, PropertyGridAppendRule.AppendToNewLine, 3)]
        [ParentAttribute("AdministrativeInformation", 0)]
        [RoadsoftLabelField]
        [Column("GroupName", SqlDbType.VarChar, 50)]
        [DisplayName("Group Name")]
        [Abbreviation("GroupName")]
        [StringLength(50)]
        [Description("An identifier of a particular portion of the network (Facility IDs, Geography, Maintenance district, etc.).")]
        [FindField]
        public string GroupName
        {
            get
            {
                return this._GroupName;
            }
            set
            {
                // Notification fires only on a real change, unlike the other setters here, which
                // notify on every assignment.
                if (this._GroupName != value)
                {
                    this._GroupName = value;
                    this.OnPropertyChanged("GroupName");
                }
            }
        }
        /// <summary>
        /// GroupName starts as an empty string rather than null.
        /// </summary>
        private string _GroupName = "";

        [DALRINOR.Common.Extensions.PCL.ReadOnly]
        [Browsable(false)]
        [SubCategoryModel("LineReferenceCategoryName", false)]
        [Foreign("ShapeReferenceRelationship", "LineReference", LeafKeyPropertyName = "AssetID", OneToOneForeignColumnName = "AssetID", CreateForeignKey = false, Actions = ForeignAttribute.RelationalAction.Replace)]
        [TwoKey("ID", "AssetID", "40", "LayerTypeID", true, true, false, true)]
        public override LineSingleLinkReference LineReference
        {
            get
            {
                return base.LineReference;
            }
            set
            {
                base.LineReference = value;
            }
        }

        /// <summary>
        /// Organization of the drain pipe information to the needed redirect for the interface.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<INodeEdgeLink> NodeEdgeLinks
        {
            // This exposes the live collection, so callers see later adds and removes made through
            // AddNodeLink and RemoveNodeLink.
            get { return StructurePipeInformation; }
        }

        /// <summary>
        /// The configuration for the drainage asset linking.
        /// </summary>
        [AssetAssociationView]
        [View(ViewType.AssetAssociation, PropertyGridAppendRule.AppendToNewLine, 3)]
        [DisplayName("Linked Drainage Assets")]
        public AssetAssociationConfiguration PipeAssociationConfiguration { get; set; }

        /// <summary>
        /// Add the node link to the Drainage pipe structure holder.
        /// </summary>
        /// <param name="link">The node link for the pipe.</param>
        /// <see cref="StructurePipeInformation"/>
        public void AddNodeLink(INodeEdgeLink link)
        {
            // Links are matched by ID, so adding a link whose ID is already present does nothing
            // and no duplicate is kept. The cast below throws InvalidCastException if the link is
            // not a DrainageStructurePipe.
            if (!StructurePipeInformation.Any((pipe) => { return pipe.ID == link.ID; }))
            {
                StructurePipeInformation.Add((DrainageStructurePipe)link);
            }
        }

        /// <summary>
        /// Deletes the asset, but first will take out the cross references for the drainage pipe structures.
        /// </summary>
        public override void Delete()
        {
            // Detaching sets each link's EdgeID to -1 and saves it instead of deleting the row, so
            // the structure side keeps its record. This has to run before base.Delete(), while
            // StructurePipeInformation still holds the links.
            foreach (var link in StructurePipeInformation)
            {
                //Less clear to me, but rather than drop the row, just make sure the data is accurate.
                link.EdgeID = -1;
                // Each link is saved on its own here, so a failing save throws before
                // base.Delete() runs and the pipe is not deleted.
                link.Save();
            }

            base.Delete();
        }

        /// <summary>
        /// Removes the Node Links.
        /// </summary>
        /// <param name="link">The node structure link.</param>
        public void RemoveNodeLink(INodeEdgeLink link)
        {
            // The link is looked up by ID rather than by reference, so an equal-ID instance from
            // elsewhere still removes the held entry. If no entry matches, nothing happens.
            DrainageStructurePipe dsp = StructurePipeInformation.FirstOrDefault((pip) => { return pip.ID == link.ID; });
            if (dsp != null)
                StructurePipeInformation.Remove(dsp);
        }

        /// <summary>
        /// When the collection is altered the amount of connected structures needs to be updated.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Data that describes what has been changed.</param>
        private void StructurePipeInformation_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The count is recomputed from the whole collection rather than adjusted by the change
            // in e, so adds, removes, resets and replaces all leave ConnectedStructures equal to
            // Count. For example, adding a third link sets it to 3.
            ConnectedStructures = StructurePipeInformation.Count;
        }

        /// <summary>
        /// The level of confidence that can be placed in the accurracy of this data. Reported as a percentage of the actual value and measured as A, B, C, D, or E
        /// </summary>
        [ReportDefault(false)]
        [View(ViewType.Lookup, PropertyGridAppendRule.AppendToNewLine, 3)]
        [LookupProperty("ConfidenceGradeLookup")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "ConfidenceGradeDiameter")]
        [DisplayName("Inside Diameter Confidence Grade")]
        [Abbreviation("InsdDiam ConfGrd")]
        [Display(Order = 5)]
        [Parent("Diameter", 1)]
        [Description("Confidence in the accuracy of the associated data field.\r\n\r\nConfidence Grade:\r\n\r\n1 - Highly Reliable (+/- 2%) - Data is complete. Data accuracy estimate is +/- 2%.\r\n2 - Reliable (+/- 10%) - Data is substantially complete and contains minimal extrapolations. Data accuracy estimate is +/- 10%.\r\n3 - Uncertain (+/- 25%) - Data is somewhat complete but contains up to 50% extrapolations. Data accuracy estimate is +/- 25%.\r\n4 - Very Uncertain (+/- 40%) - Data is not fully complete and contains estimations or extrapolations for most data. Data accuracy estimate is +/- 40%.\r\n5 - All data estimated -Estimations made for all data in this category.\r\n")]
        public ConfidenceGradeLookupValue ConfidenceGradeDiameter
        {
            get
            {
                return _ConfidenceGradeDiameter;
            }
            set
            {
                _ConfidenceGradeDiameter = value;
                this.OnPropertyChanged("ConfidenceGradeDiameter");
            }
        }
        /// <summary>
        /// Undefined is the starting value, so an unset confidence grade is never null.
        /// </summary>
        private ConfidenceGradeLookupValue _ConfidenceGradeDiameter = ConfidenceGradeLookupValue.Undefined;

        /// <summary>
        /// Field which allows for the definiton of shape type.
        /// </summary>
        [RoadsoftLabelField]
        [View(ViewType.Lookup, PropertyGridAppendRule.AppendToNewLine, 3)]
        [LookupProperty("Types", true)]
        [ForeignLookup("_ShapeTypes")]
        [DisplayName("Shape Type")]
        [Parent("StructureFeatures")]
        public override EntityHostedLookupValue<DrainagePipe, NetworkAssetBase<DrainagePipe, DrainagePipeProject, DrainagePipeWorkOrder, DrainagePipeInspection>.TypeRedirect> Type
        {
            get
            {
                return base.Type;
            }
            set
            {
                // The base setter runs first, so listeners notified of "Type" read the new value.
                base.Type = value;
                this.OnPropertyChanged("Type");
            }
        }
    }
}
