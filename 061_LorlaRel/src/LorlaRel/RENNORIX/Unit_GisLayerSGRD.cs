namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;

    using LorlaRel.RENNORIX;


    /// <summary>
    /// Auto-registration of buid-in DK11 supported layers.
    /// </summary>
    public class Unit_GisLayerSGRD
    {
        /// <summary>
        /// Register layers with LayerFactory.
        /// </summary>
        public static void SelfRegisterLayer()
        {
            // SAGA grids take .sdat files; the 7 and true are passed to the factory as they stand.
            __Global.RegisterLayer( "DK-SGRD", "SAGA GIS Binary Grid", 
                                     DRAROVEL_LayerSGRD.MetaClass.Instance, ".sdat",
                                     DRAROVEL_RegisteredLayerType.Grid, 
                                     DRAROVEL_RegisteredFormatType.Local, 7, true );
        }
    }
}
