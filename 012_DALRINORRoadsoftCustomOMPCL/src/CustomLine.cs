/*
 * Defines the custom line asset, bound to the line context's shape set, with its project, work
 * order and inspection types and the map layer it draws in. It fulfils the edge interface while
 * never holding node links. Its layer definition takes its name from NAME and its icons from
 * CustomLineImageProvider.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Shared.PCL.Lookups;
using System.Collections.Generic;
using VELVATEC.Roadsoft.Shared.PCL;
using System.ComponentModel;
using static DALRINOR.Roadsoft.Shared.PCL.MapShapeLayerAttribute;

namespace DALRINOR.Roadsoft.Custom.OM.PCL
{
    [LinearNetworkComponent((int)LinearNetworkComponentType.Line)]
    [TableAttribute("Line", "CustomModule", IsDataCollectEditable = true)]
    [MapShapeLayer(typeof(CustomLineMapLayer), ImageSource = "DefaultIcon", LinearReferenceType = LinearReferenceType.Line, AllowGeoReferenceOnly = true, IsLDCSupported = true)]
	[DisplayName(NAME)]
    public sealed partial class CustomLine : LinkAssetBase<CustomLine, CustomLineProject, CustomLineWorkOrder, CustomLineInspection>, ILinkableEdge
    {
        /// <summary>
        /// Used both as the display name and as the layer's name and description.
        /// </summary>
        private const string NAME = "Custom Line";

        /// <summary>
        /// Overridden only to attach the hidden, read-only and foreign-key attributes; getting and
        /// setting pass straight through to base.
        /// </summary>
        [DALRINOR.Common.Extensions.PCL.ReadOnly]
        [Browsable(false)]
        [SubCategoryModel("LineReferenceCategoryName", false, 0, "")]
        [Foreign("3FE39F68-295D-42A1-BF08-8FE7CE371705", "LineReference", LeafKeyPropertyName = "AssetID", OneToOneForeignColumnName = "AssetID", CreateForeignKey = false, Actions = ForeignAttribute.RelationalAction.Cascade)]
        public override LineSingleLinkReference LineReference
        {
            get { return base.LineReference; }
            set { base.LineReference = value; }
        }

        /// <summary>
        /// Each new instance reads App.CustomLine.DBContext, so constructing one opens the line
        /// context on first use and needs App.Application set.
        /// </summary>
        public CustomLine() : base(App.CustomLine.DBContext.CustomLine) { }

        /// <summary>
        /// A new empty list is returned on every read, so anything added to it is lost.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<INodeEdgeLink> NodeEdgeLinks { get { return new List<INodeEdgeLink>(); } }

        /// <summary>
        /// A custom line holds no node links (NodeEdgeLinks is always empty), so there is nothing
        /// to add a link to or remove it from.
        /// </summary>
        public void AddNodeLink(INodeEdgeLink link) { }

        public void RemoveNodeLink(INodeEdgeLink link) { }

		public class CustomLineMapLayer : MapLayerDefinition<CustomLineMapLayer>
		{
			public CustomLineMapLayer() : base(Default) { }
			public override ImageProvider ImageProvider { get { return new CustomLineImageProvider(); } }
			/// <summary>
			/// Built anew on each read. The colours are passed as OLE colour integers through
			/// ColorTranslator.ToOle, and the module ID appears both as the first argument and in
			/// the initializer.
			/// </summary>
			private static LayerDefaultLookupValue Default
			{
				get
				{
					string NameAndDescription = CustomLine.NAME;
                    return new LayerDefaultLookupValue(2000, NameAndDescription, NameAndDescription, "TTK_Custom_Line", "DALRINOR_CustomLine", DRAROVELShapeType.Line, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red),
							0, 0, 3, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black), 0, 0, 2,
							100, "AssetType", 0, false, false, 4, DefaultViewMember.ModuleToolImageDefault)
						{
							ModuleID = 2000,
						};
				}
			}
		}

    }
}
