/*
 * Registers the CSV point layer type with the global layer registry, supplying the "DK-CSV" name,
 * a description, its metaclass instance and the ".csv" extension, as a local vector format.
 */
namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Unit for DRAROVEL_LayerCSV class.
    /// </summary>
    public class Unit_GisLayerCSV
    {
        /// <summary>
        /// Self registration on DK initialization.
        /// </summary>
        public static void SelfRegisterLayer()
        {
            __Global.RegisterLayer( "DK-CSV",
                                  "Comma Separated Values point layer (CSV)",
                                  DRAROVEL_LayerCSV.MetaClass.Instance,
                                  ".csv",
                                  DRAROVEL_RegisteredLayerType.Vector,
                                  DRAROVEL_RegisteredFormatType.Local,
                                        7, true
                                    );
        }
    };
}//namespace
