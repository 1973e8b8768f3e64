/*
 * Defines the drainage structure map layer. Its constructor hands fixed layer defaults, including
 * ModuleID 23, to the base definition.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using VELVATEC.Roadsoft.Shared.PCL;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
	partial class DrainageStructure
	{
		public class DrainageStructureMapLayer : MapShapeLayerAttribute.MapLayerDefinition<DrainageStructureMapLayer>
		{
			/// <summary>
			/// Expression-bodied, so each read builds a fresh LayerDefaultLookupValue.
			/// </summary>
			private static LayerDefaultLookupValue Default => new LayerDefaultLookupValue(38, DrainageStructure.NAME, DrainageStructure.NAME, "TTK_Storm_DrainageStructure", "2C92C896-BD9C-496B-8882-A", DRAROVELShapeType.Point, 8421504, 7, 1, 16, 65793, 7, 1, 3, 100, "AssetType", 0, false, false, 4, DefaultViewMember.Label | DefaultViewMember.Map) { ModuleID = 23 };

			public DrainageStructureMapLayer() : base(Default)
			{
			}

			/// <summary>
			/// Each read returns a new DrainageStructureImageProvider.
			/// </summary>
			public override ImageProvider ImageProvider => new DrainageStructureImageProvider();
		}
	}
}
