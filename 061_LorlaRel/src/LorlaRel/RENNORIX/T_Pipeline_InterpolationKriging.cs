/*
 * Interpolates a field of a vector point layer onto a pixel layer by kriging. Execute reads
 * Source, Destination and the Field parameter declared in Initialize, then runs
 * DRAROVEL_InterpolationKriging with a Gaussian semivariance model over the full source and
 * destination extents. It frees the interpolator and then calls the base step.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
   internal class T_Pipeline_InterpolationKriging : DRAROVEL_PipelineOperationExtendedAbstract
   {
      public override void Initialize()
      {
         base.Initialize();

         defineParam("Field", DRAROVEL_PipelineParameterType.String,
             Double.NaN, Double.NaN, false,
             "", "");
      }

      public override void Execute()
      {
         DRAROVEL_LayerVector oSrc;
         DRAROVEL_LayerPixel oDst;
         String lsFld;

         oSrc = ParamAsLayerVector("Source");
         oDst = ParamAsLayerPixel("Destination");

         lsFld = ParamAsField(oSrc, "Field");

         DRAROVEL_InterpolationKriging interKrig = new DRAROVEL_InterpolationKriging();
         try
         {
            // The semivariance model is set here and not read from a parameter, so every run of
            // this step uses the Gaussian model.
            interKrig.Semivariance = new DRAROVEL_SemivarianceGaussian();
            interKrig.fadd_BusyEvent(DoBusyEvent);
            interKrig.Generate(oSrc, oSrc.Extent, lsFld, oDst, oDst.Extent);
         }
         finally
         {
            // Freed in finally so the interpolator is released even when Generate throws; an
            // exception then skips base.Execute.
            Object oFree = interKrig;
            LorlaRel.RTL.__Global.FreeObject(ref oFree);
         }
         
         base.Execute();
      }

      public T_Pipeline_InterpolationKriging(DRAROVEL_Pipeline _pipeline, String _name, int _line)
         : base(_pipeline, _name, _line)
      {
      }

      public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
      {
         return MetaClass.Instance;
      }

      public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
      {
         public readonly static MetaClass Instance = new MetaClass();
         protected internal MetaClass() : base() { }

         public override Type ActualType()
         {
            return typeof(T_Pipeline_InterpolationKriging);
         }

         public Object @new(DRAROVEL_Pipeline _pipeline, String _name, int _line)
         {
            return new T_Pipeline_InterpolationKriging(_pipeline, _name, _line);
         }
      }

   }
}
