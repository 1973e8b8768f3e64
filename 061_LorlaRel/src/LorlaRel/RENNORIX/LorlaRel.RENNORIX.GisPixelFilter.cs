/*
 * Registers the filter pipeline operations by name, so each command text is paired with the
 * metaclass singleton of the operation that implements it. SelfRegisterPipeline passes every name
 * and Instance pair to __Global.RegisterPipeline in a single pass. Most entries use T_Pipeline_
 * types, and three come from the Internal namespace.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using Internal;

    /// <summary>
    /// Holds only the static registration method and keeps no state.
    /// </summary>
    public class Unit_GisPixelFilter
    {
        /// <summary>
        /// Registers 29 names, all with the "Filter." prefix. Each call reads a static Instance, so
        /// running this method triggers the static initialisation of each of those metaclasses.
        /// </summary>
        public static void SelfRegisterPipeline()
        {
            __Global.RegisterPipeline("Filter.Threshold", T_Pipeline_FilterThreshold.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.NoiseSaltPepper", T_Pipeline_FilterNoiseSaltPepper.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.NoiseGaussian", T_Pipeline_FilterNoiseGaussian.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Convolution", T_Pipeline_FilterConvolution.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.SobelMagnitude", T_Pipeline_FilterSobelMagnitude.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Range", T_Pipeline_FilterRange.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Midpoint", T_Pipeline_FilterMidpoint.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Minimum", T_Pipeline_FilterMinimum.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Maximum", T_Pipeline_FilterMaximum.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.ArithmeticMean", T_Pipeline_FilterArithmeticMean.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.AlphaTrimmedMean", T_Pipeline_FilterAlphaTrimmedMean.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.ContraHarmonicMean", T_Pipeline_FilterContraHarmonicMean.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.GeometricMean", T_Pipeline_FilterGeometricMean.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.HarmonicMean", T_Pipeline_FilterHarmonicMean.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.WeightedMean", T_Pipeline_FilterWeightedMean.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.YpMean", T_Pipeline_FilterYpMean.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Majority", T_Pipeline_FilterMajority.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Minority", T_Pipeline_FilterMinority.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Median", T_Pipeline_FilterMedian.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.WeightedMedian", T_Pipeline_FilterWeightedMedian.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Sum", T_Pipeline_FilterSum.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.StandardDeviation", T_Pipeline_FilterStandardDeviation.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.UniqueCount", T_Pipeline_FilterUniqueCount.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Erosion", T_Pipeline_FilterErosion.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Dilation", T_Pipeline_FilterDilation.MetaClass.Instance);
            // These three are written with global::Internal so the name resolves from the root
            // namespace and cannot bind to another Internal that is reachable from
            // LorlaRel.RENNORIX.
            __Global.RegisterPipeline("Filter.Opening", global::Internal.PipelineOperationOpening.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Closing", global::Internal.PipelineOperationClosing.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.TopHat", global::Internal.PipelineFilterTopHat.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.BottomHat", T_Pipeline_FilterBottomHat.MetaClass.Instance);
        }
    }
}
