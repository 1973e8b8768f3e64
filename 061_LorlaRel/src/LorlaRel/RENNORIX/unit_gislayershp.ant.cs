/*
 * Registers the ArcView shapefile layer class with the global layer registry: SelfRegisterLayer
 * passes the "DK-SHP" name, its description, the class's MetaClass instance, the .shp extension
 * and the local vector type.
 */
namespace LorlaRel.RENNORIX
{
    using LorlaRel.RENNORIX;

    public class Unit_GisLayerShp
    {


        public static void SelfRegisterLayer()
        {
            __Global.RegisterLayer("DK-SHP",
                                 "ArcView Shape Files",
                                 DRAROVEL_LayerSHP.MetaClass.Instance,
                                 ".shp",
                                 DRAROVEL_RegisteredLayerType.Vector,
                                 DRAROVEL_RegisteredFormatType.Local,
                                 15, 1,
                                 true);
        }
    }
}
