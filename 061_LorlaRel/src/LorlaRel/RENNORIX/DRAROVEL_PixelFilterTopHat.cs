/*
 * Produces a top-hat result in two stages over a temporary layer. A DRAROVEL_PixelFilterOpening
 * writes the opened source into ltemp. A RasterAlgebraOverlay with Subtract then takes the source
 * as first operand and ltemp as second, and writes the destination. This is the reverse operand
 * order of the bottom-hat filter. Band, color space, structuring element, the custom mask under
 * Custom, and the busy handler are copied into each stage. bCompound is set in the constructor,
 * and procBlock returns 0.
 */
namespace LorlaRel.RENNORIX
{
    using LorlaRel.RTL;

    /// <summary>
    /// Pixel filter that generate Top-Hatted version of the image based on the structuring element specified.
    /// </summary>
    public class DRAROVEL_PixelFilterTopHat : DRAROVEL_PixelFilterMorphological
    {
        /// <summary>
        /// Gives ltemp the source's grid flag, CS, extent and bit dimensions, so the opened image
        /// lines up with the source for the subtraction. SourceLayer must be set beforehand.
        /// </summary>
        void createTemp(ref DRAROVEL_LayerPixel ltemp)
        {
            ltemp.Build(SourceLayer.IsGrid(), SourceLayer.CS, SourceLayer.Extent, SourceLayer.BitWidth,
                                  SourceLayer.BitHeight);
            ltemp.Name = __Global.HVJ()
           .uBM(10);
        }

        #region Protected  implementation
        protected internal override void procCompound()
        {
            var self = this;

            // Allocated before the outer try so it is freed even when createTemp or a stage
            // throws.
            DRAROVEL_LayerPixel ltemp = new DRAROVEL_LayerPixel();

            DRAROVEL_PixelFilterMorphological ofil = default(DRAROVEL_PixelFilterMorphological);
            global::Internal.RasterAlgebraOverlay bfil = default(global::Internal.RasterAlgebraOverlay);

            try
            {
                createTemp(ref ltemp);

                // Stage one opens the source into ltemp. The opening filter itself runs an erosion
                // and a dilation over its own temporary layer.
                ofil = new DRAROVEL_PixelFilterOpening();
                try
                {
                    //mirror
                    if (this.FOnBusy != null)
                        ofil.FOnBusy = this.FOnBusy;

                    ofil.SourceLayer = this.SourceLayer;
                    ofil.DestinationLayer = ltemp;
                    ofil.Band = this.Band;
                    ofil.ColorSpace = this.ColorSpace;
                    ofil.StructuringElementType = this.StructuringElementType;
                    // The mask text is passed on only under Custom, once the type is set, since
                    // only that case reads it.
                    if (this.StructuringElementType == DRAROVEL_PixelFilterStructuringElementType.Custom)
                        ofil.CustomStructuringElement = this.CustomStructuringElement;

                    ofil.Execute();
                }

                finally
                {
                    // The opening filter is released before the overlay stage is created.
                    object _obj = ofil; LorlaRel.RTL.__Global.FreeObject(ref _obj); ofil = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterMorphological)_obj; }
                bfil = new global::Internal.RasterAlgebraOverlay();
                try
                {
                    //mirror
                    if (this.FOnBusy != null)
                        bfil.FBusyEvent = this.FOnBusy;

                    // The source is the first operand and the opened image the second, with
                    // Subtract set below; the result lands in this filter's destination.
                    bfil.SourceLayer1 = this.SourceLayer;
                    bfil.SourceLayer2 = ltemp;
                    bfil.DestinationLayer = this.DestinationLayer;
                    bfil.Band = this.Band;
                    bfil.ColorSpace = this.ColorSpace;
                    bfil.Operation = T_pixelOperationType.Subtract;
                    bfil.Execute();
                }

                finally
                {
                    object _obj = bfil; LorlaRel.RTL.__Global.FreeObject(ref _obj); bfil = (global::Internal.RasterAlgebraOverlay)_obj; }
            }
            finally
            {
                // Frees ltemp after the overlay stage, or as soon as either stage throws.
                object _obj = ltemp; LorlaRel.RTL.__Global.FreeObject(ref _obj); ltemp = (LorlaRel.RENNORIX.DRAROVEL_LayerPixel)_obj; }
        }

        /// <summary>
        /// Returns 0 without looking at aBlock; the overlay in procCompound writes this filter's
        /// destination.
        /// </summary>
        protected internal override float procBlock()
        {
            var self = this;
            return 0; //stub needed
        }

        #endregion Protected  implementation

        #region Constructors
        /// <summary>
        /// Create an object.
        /// </summary>
        public DRAROVEL_PixelFilterTopHat()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            global::Internal.cc6.VTki();
            // Sets the compound flag so that procCompound carries the processing.
            this.bCompound = true;
        }

        /// <summary>
        /// <inheritdoc cref ="LorlaRel.RTL.DRAROVEL_ObjectDisposable.DoDestroy"/>
        /// </summary>
        protected internal override void doDestroy()
        {
            base.doDestroy();
        }
        #endregion Constructors
    }
}
