using System.Windows;
using System.Windows.Controls;


#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Self registration of the unit.
    /// </summary>
    public class Unit_GisClassification
    {
        /// <summary>
        ///   Self registration of the unit.
        /// </summary>
        public static void SelfRegisterPipeline()
        {
            // The reclassify pipeline step is registered under the name Reclassification.
            __Global.RegisterPipeline( "Reclassification", global::Internal.PipelineReclass.MetaClass.Instance ) ;
        }
    }
}
