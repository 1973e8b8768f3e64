/*
 * Holds a single shared DRAROVEL_Renderer3DVertex, Vertex; the type initializer calls cc6.VTki()
 * once before first use.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class CadEditor3DPoint
	{
        public static LorlaRel.RENNORIX.DRAROVEL_Renderer3DVertex Vertex;

        static CadEditor3DPoint()
        {
			cc6.VTki();
        }
	}
}
