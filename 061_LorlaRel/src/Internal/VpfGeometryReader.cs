/*
 * Base geometry step that only marks the feature's shape type as Unknown; subclasses override dKCC
 * to read real geometry.
 */
namespace Internal
{
    internal class VpfGeometryReader {
        public virtual void dKCC(
            VpfFeatureType Coverage,
            VPFFeature feature
        ) {
            feature.SetFeatType(LorlaRel.RENNORIX.DRAROVEL_ShapeType.Unknown);
        }

        public VpfGeometryReader() {
            cc6.VTki();
        }
    }
}
