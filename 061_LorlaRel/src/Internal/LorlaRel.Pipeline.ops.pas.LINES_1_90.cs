#pragma warning disable 1591

namespace Internal {
   using System;
   using LorlaRel.RTL;
   using LorlaRel.RENNORIX;

   /// <summary>
   /// Base pipeline operation.
   /// </summary>
   internal class PipelineOperationHydrology : DRAROVEL_PipelineOperationAbstract
   {
      /// <summary>
      /// Source DEM grid layer.
      /// </summary>
      public const string SOURCE_DEM = "SourceDEM";

      /// <summary>
      /// Source flow direction.
      /// </summary>
      public const string SOURCE_FLOW_DIRECTION = "SourceFlowDirection";

      /// <summary>
      /// Source flow accumulation.
      /// </summary>
      public const string SOURCE_FLOW_ACCUMULATION = "SourceFlowAccumulation";

      /// <summary>
      /// Source stream.
      /// </summary>
      public const string SOURCE_STREAM = "SourceStream";

      /// <summary>
      /// Source outlets.
      /// </summary>
      public const string SOURCE_OUTLETS = "SourceOutlets";

      /// <summary>
      /// Threshold.
      /// </summary>
      public const string THRESHOLD = "Threshold";

         /// <summary>
         /// Defines the parameters shared by all hydrology steps: Destination is required, Save
         /// defaults to true, Extent is optional.
         /// </summary>
         public override void Initialize()
         {
            PipelineOperationHydrology self = this;
            self.defineParam("Destination", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, 
              true, "", "");
            self.defineParam("Save", DRAROVEL_PipelineParameterType.Boolean, double.NaN, double.NaN, 
              false, LorlaRel.RTL.__Global.BoolToStr(true, false), "");
            self.defineParam("Extent", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, 
              false, "", "");
         }

         /// <summary>
         /// Derived steps run their work first and call this last, so the destination is saved only
         /// after it is filled.
         /// </summary>
         public override void Execute()
         {
            PipelineOperationHydrology self = this;
            DRAROVEL_Layer destination = self.ParamAsLayer("Destination");
            if (self.ParamAsBool("Save", true))
               destination.SaveAll();
         }
         public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
         {
            return PipelineOperationHydrology.MetaClass.Instance;
         }
         
         /// <summary>
         /// Constructor.
         /// </summary>
         /// <param name="_pipeline">
         /// pipeline
         /// </param>
         /// <param name="_name">
         /// name
         /// </param>
         /// <param name="_line">
         /// line
         /// </param>
         public PipelineOperationHydrology(
            DRAROVEL_Pipeline _pipeline,
            string _name,
            int _line
         ) : base(_pipeline, _name, _line)
         {
           
         } 
       /// <summary>
       /// Singleton descriptor that lets the pipeline create this operation by type.
       /// </summary>
       public class MetaClass : DRAROVEL_PipelineOperationAbstract.MetaClass
      {
         /// <summary>
         /// Singleton instance.
         /// </summary>
         public static readonly MetaClass Instance ;

         /// <summary>
         /// Name of the operation, set by the metaclass of each hydrology step.
         /// </summary>
         public string Name ;

         /// <summary>
         /// Parameter names of the step with their descriptions, in order; a name can repeat.
         /// </summary>
         protected internal System.Collections.Specialized.NameValueCollection operationParamDefinitions =
           new System.Collections.Specialized.NameValueCollection() ;

         protected internal MetaClass()
         {
         }

         static MetaClass()
         {
            Instance = new MetaClass() ;
         }

         public override Type ActualType()
         {
            return typeof( PipelineOperationHydrology );
         }

         public Object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line)
         {
            return  new PipelineOperationHydrology( _pipeline, _name, _line);
         }
      }
   }

}
