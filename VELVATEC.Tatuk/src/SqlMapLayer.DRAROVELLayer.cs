using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    public partial class SqlMapLayer
    {
        /// <summary>
        /// The kernel's vector layer holding the layer's shapes (GetShape, CreateShape, AddShape); null until the layer is opened.
        /// </summary>
        public new DRAROVEL_LayerVector DRAROVELLayer
        {
            get { return (DRAROVEL_LayerVector)base.DRAROVELLayer; }
        }
    }
}
