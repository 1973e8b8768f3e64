/*
 * Registers a GDAL wrapper as a local pixel layer type in the global layer registry, through a
 * static method that callers must invoke themselves, while constructing an instance only runs two
 * helper calls.
 */
using System.IO.Compression;

#pragma warning disable SA1313, SA1309, SA1403
namespace LorlaRel.RENNORIX
{
    public class Unit_GisLayerGDAL
    {
        public static void SelfRegisterLayer()
        {
            // All extensions go in as one semicolon-separated string, including the wildcard
            // entry.
            LorlaRel.RENNORIX.__Global.RegisterLayer(
                                                      "GDAL"                     // name
                                                     ,"GDAL Wrapper for raster formats" // description
                                                     ,LorlaRel.RENNORIX.DRAROVEL_LayerGDAL.MetaClass.Instance    // class info
                                                     ,".*;.ttkps;.ttklayer"   // file extension
                                                     ,DRAROVEL_RegisteredLayerType.Pixel  // layer type
                                                     ,DRAROVEL_RegisteredFormatType.Local    // data type
                                                     ,3                       // layer priority
                                                     ,200                     // structure level
                                                     ,false);                  // is virtual
        }
        /// <summary>
        /// Constructing an instance does not register the layer; the two calls below run in this
        /// order with no arguments.
        /// </summary>
        public Unit_GisLayerGDAL()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            global::Internal.cc6.VTki();
        }
    }
}
