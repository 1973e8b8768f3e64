namespace LorlaRel.RENNORIX
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using Internal;

    /// <summary>
    /// Registers the raster filter operations under their pipeline names.
    /// </summary>
    public class Unit_GisPixelFilter
    {
        /// <summary>
        /// Each name is bound to a singleton metaclass instance, and the pipeline uses that
        /// instance to create the operation. The names are the strings that pipeline scripts refer
        /// to, so renaming one breaks any script that uses it.
        /// </summary>
        public static void SelfRegisterPipeline()
        {
            __Global.RegisterPipeline("Filter.Threshold", way.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.NoiseSaltPepper", Sao.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.NoiseGaussian", Ka5.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Convolution", daw.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.SobelMagnitude", haz.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Range", n8J.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Midpoint", w8N.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Minimum", o8Z.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Maximum", d8u.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.ArithmeticMean", i8a.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.AlphaTrimmedMean", Q88.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.ContraHarmonicMean", A8E.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.GeometricMean", b8L.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.HarmonicMean", O89.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.WeightedMean", S8n.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.YpMean", X8A.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Majority", j8p.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Minority", O8d.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Median", p8h.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.WeightedMedian", R8l.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Sum", B8D.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.StandardDeviation", H8b.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.UniqueCount", f8r.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Erosion", z8K.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Dilation", d8V.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Opening", L82.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.Closing", C8U.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.TopHat", d8P.MetaClass.Instance);
            __Global.RegisterPipeline("Filter.BottomHat", I8H.MetaClass.Instance);
        }
    }
}
