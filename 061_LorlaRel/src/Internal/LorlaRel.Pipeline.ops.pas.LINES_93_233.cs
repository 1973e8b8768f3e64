/*
 * Defines the pipeline step that hands a flow-direction layer, an extent and a threshold to
 * DRAROVEL_Hydrology.Basin, which writes into the Destination layer. The inherited hydrology step
 * then saves that layer when Save is true. MetaClass gives the pipeline a singleton that reports
 * the step's type and builds new instances.
 */
#pragma warning disable 1591

namespace Internal {
	using System;
	using LorlaRel.RTL;
	using LorlaRel.RENNORIX;

   /// <summary>
   /// Basin pipeline operation.
   /// </summary>
   internal class PipelineOperationBasin : PipelineOperationHydrology
   {
      

		public override void Initialize()
         { // procedure PLOperationBasin.Initialize
            PipelineOperationBasin self = this;
            // The flow-direction parameter is defined before the base parameters and Threshold
            // after them, so the parameters are defined in this order: flow direction,
            // Destination, Save, Extent, Threshold.
            self.defineParam(SOURCE_FLOW_DIRECTION, DRAROVEL_PipelineParameterType.String, double.NaN, 
               double.NaN, true, "", "");
            base.Initialize();
            // Threshold takes a minimum of 0 and has no maximum, and its default is stored as the
            // text "-1"; Execute reads it with a fallback of 0.
            self.defineParam(THRESHOLD, DRAROVEL_PipelineParameterType.Int, 0, 
               double.NaN, false, LorlaRel.RTL.__Global.IntToStr(-1), "");
         } // procedure PLOperationBasin.Initialize

      public override void Execute()
         { // procedure PLOperationBasin.Execute
            PipelineOperationBasin self = this;
            DRAROVEL_LayerPixel flowDir = self.ParamAsLayerPixel(SOURCE_FLOW_DIRECTION);
            DRAROVEL_LayerPixel destination = self.ParamAsLayerPixel("Destination");
            // With no Extent given, the whole extent of the flow-direction layer is used.
            DRAROVEL_Extent extent = self.ParamAsExtent("Extent", flowDir.Extent);
            int threshold = self.ParamAsInt(THRESHOLD, 0);
            DRAROVEL_Hydrology hydrology = new DRAROVEL_Hydrology();
            try
            {
               hydrology.busyEventManager.UseProgressThreshold = false;

               hydrology.BusyEvent += ( DoBusyEvent );

               // Progress events from the hydrology object are forwarded to DoBusyEvent while
               // Basin runs.
               hydrology.Basin(flowDir, extent, destination, threshold);
            }
            finally
            {
               object obj = hydrology;
               // The hydrology object is released in finally, so it is freed even when Basin
               // throws.
               LorlaRel.RTL.__Global.FreeObject( ref obj );
               hydrology = (DRAROVEL_Hydrology)obj;
            }
            // Runs only when Basin returns normally, so Destination is saved only after a
            // completed run.
            base.Execute();

           
         } // procedure PLOperationBasin.Execute
    
      public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
         { // PLOperationBasin.GetMetaClass
            // Returns the Basin metaclass singleton rather than the inherited hydrology one.
            return PipelineOperationBasin.MetaClass.Instance;
         } // PLOperationBasin.GetMetaClass
       public PipelineOperationBasin(
            DRAROVEL_Pipeline _pipeline,
            string _name,
            int _line
         ) : base(_pipeline, _name, _line)
         {
           
         } 

       public class MetaClass : PipelineOperationHydrology.MetaClass
      {
         /// <summary>
         /// Singleton instance.
         /// </summary>
         public static readonly MetaClass Instance ;

         protected internal MetaClass()
         {
         }

         static MetaClass()
         {
            // The static constructor creates the one shared instance before any member of
            // MetaClass is used.
            Instance = new MetaClass() ;
         }

         public override Type ActualType()
         {
            return typeof( PipelineOperationBasin );
         }

         public Object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line)
         {
            // Builds the operation with the same pipeline, name and line values the constructor
            // passes to its base.
            return  new PipelineOperationBasin( _pipeline, _name, _line);
         }
      }
   }

}
