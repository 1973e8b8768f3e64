/*
 * Supplies the default settings for the custom point map layer and the image provider it uses;
 * each read of either property builds a new object.
 */
using DALRINOR.Roadsoft.Shared.PCL;
using System.Drawing;

namespace DALRINOR.Roadsoft.Custom.OM.PCL
{
    public class CustomPointMapLayer : MapShapeLayerAttribute.MapLayerDefinition<CustomPointMapLayer>
    {
        public CustomPointMapLayer()
            : base(Default)
        {
        }

        /// <summary>
        /// Values are passed positionally as they stand; ModuleID is set to 1000 after
        /// construction, the same number given as the first argument.
        /// </summary>
        private static LayerDefaultLookupValue Default
        {
            get
            {
                return new LayerDefaultLookupValue(
                    1000,
                    "Custom Point",
                    "Custom Point",
                    "TTK_Custom_Point",
                    "DALRINOR_CustomPoint",
                    DRAROVELShapeType.Point,
                    ColorTranslator.ToOle(Color.Red),
                    0,
                    0,
                    8,
                    ColorTranslator.ToOle(Color.Black),
                    0,
                    0,
                    1,
                    100,
                    "AssetType",
                    0,
                    false,
                    false,
                    4,
                    VELVATEC.Roadsoft.Shared.PCL.DefaultViewMember.PointReference)
                {
                    ModuleID = 1000
                };
            }
        }

        public override ImageProvider ImageProvider
        {
            get
            {
                // A new provider per read still serves the same static image list and default
                // item.
                return new CustomPointImageProvider();
            }
        }
    }
}
