using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Factory returning proper classification for given layer. 
    /// </summary>
    public static class DRAROVEL_ClassificationFactory
    {
        /// <summary>
        /// Creates classification for given layer.
        /// </summary>
        /// <param name="_layer">
        ///   Layer.
        /// </param>
        /// <returns>
        ///   Classification.
        /// </returns>
        public static DRAROVEL_ClassificationAbstract CreateClassifier(
            DRAROVEL_Layer _layer)
        {
            // Vector is tested first. A layer that is neither vector nor pixel gives null, so
            // callers must check the result.
            DRAROVEL_ClassificationAbstract value;

            if (_layer is DRAROVEL_LayerVector)
                value = new DRAROVEL_ClassificationVector(_layer as DRAROVEL_LayerVector);
            else if (_layer is DRAROVEL_LayerPixel)
                value = new DRAROVEL_ClassificationPixel(_layer as DRAROVEL_LayerPixel);
            else
                value = null;

            return value;
        }
    }
}
