/*
 * Runs one stream-order computation over an extent. BDZ checks the accumulation and output layers
 * against the direction layer, opens all three, locks them over the same extent in the direction
 * layer's coordinate system, and wraps each lock in a HydrologyGrid, so all grids share row and
 * column indexing. The grids and Threshold go to a processor built by
 * HydrologyStreamProcessorFactory for the chosen Method. Processor and grids are freed and the
 * locks released in finally, whether the run completes or throws.
 */
namespace Internal {
  using LorlaRel.RTL;

  using LorlaRel.RENNORIX;

  internal class LFJ : HydrologyOperation {
    private DRAROVEL_HydrologyStreamOrderMethod orderMethod;
    public LFJ()
    : base ()
    {
      // Strahler unless Method is changed before BDZ.
      orderMethod = DRAROVEL_HydrologyStreamOrderMethod.Strahler;
    }

    public void BDZ(LorlaRel.RENNORIX.DRAROVEL_LayerPixel directionLayer, LorlaRel.RENNORIX.DRAROVEL_LayerPixel accumulationLayer, LorlaRel.RENNORIX.DRAROVEL_Extent extent, LorlaRel.RENNORIX.DRAROVEL_LayerPixel outputLayer)
    {
      LFJ self = this;
      self.checkLayers(directionLayer, accumulationLayer);
      self.checkLayers(directionLayer, outputLayer);
      directionLayer.Open();
      accumulationLayer.Open();
      outputLayer.Open();
      // The output's height range starts inverted, minimum above maximum, before the processor
      // writes.
      outputLayer.MinHeight = 3.4e+38f;
      outputLayer.MaxHeight = -3.4e+38f;
      DRAROVEL_LayerPixelLock directionLock = directionLayer.LockPixels(extent, directionLayer.CS, false);
      DRAROVEL_LayerPixelLock accumulationLock = accumulationLayer.LockPixels(extent, directionLayer.CS, false);
      DRAROVEL_LayerPixelLock outputLock = outputLayer.LockPixels(extent, directionLayer.CS, true);
      HydrologyGrid directionGrid = new HydrologyGrid(directionLock);
      HydrologyGrid accumulationGrid = new HydrologyGrid(accumulationLock);
      HydrologyGrid outputGrid = new HydrologyGrid(outputLock);
      HydrologyProcessor processor = HydrologyStreamProcessorFactory.Create(FBusyManager, orderMethod);
      try {
        // Method values 0 and 3 go to an HFp processor and 1 and 2 to an HydrologyAccumulationProcessor processor; any other
        // value runs nothing and leaves the output untouched.
        switch ((int)orderMethod) {
          case 0:
            (processor as HydrologyStreamProcessor).StreamOrderELF(directionGrid, accumulationGrid, outputGrid, self.Threshold);
            break;

          case 1:
            (processor as HydrologyAccumulationProcessor).StreamOrderShreve(directionGrid, accumulationGrid, outputGrid, self.Threshold);
            break;

          case 2:
            (processor as HydrologyAccumulationProcessor).StreamOrderStrahler(directionGrid, accumulationGrid, outputGrid, self.Threshold);
            break;

          case 3:
            (processor as HydrologyStreamProcessor).StreamOrderS3(directionGrid, accumulationGrid, outputGrid, self.Threshold);
            break;
        }
      }
      finally {
        object obj = processor;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        processor = (HydrologyProcessor)obj;
        obj = directionGrid;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        directionGrid = (HydrologyGrid)obj;
        obj = accumulationGrid;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        accumulationGrid = (HydrologyGrid)obj;
        obj = outputGrid;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        outputGrid = (HydrologyGrid)obj;
        directionLayer.UnlockPixels(ref directionLock);
        accumulationLayer.UnlockPixels(ref accumulationLock);
        outputLayer.UnlockPixels(ref outputLock);
      }
    }

    public LorlaRel.RENNORIX.DRAROVEL_HydrologyStreamOrderMethod Method {
      get {
        return orderMethod;
      }
      set {
        orderMethod = value;
      }
    }

    /// <summary>
    /// Kept in the inherited FThreshold; for the Shreve and Strahler processors a positive value
    /// turns cells with lower accumulation into no-data, while zero or less applies no threshold.
    /// </summary>
    public int Threshold {
      get {
        return FThreshold;
      }
      set {
        FThreshold = value;
      }
    }
  }
}
