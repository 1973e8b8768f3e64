/*
 * Adds the KML layer class to the global layer registry as the handler for local .kml and .kmz
 * vector files.
 */
namespace LorlaRel.RENNORIX
{
    public class Unit_GisLayerKML
    {
        public static void SelfRegisterLayer()
        {
            // Both file extensions go in one semicolon-separated string.
            __Global.RegisterLayer("DK-KML", "Google Earth Keyhole Markup Language", DRAROVEL_LayerKML.MetaClass.Instance, ".kml;.kmz", DRAROVEL_RegisteredLayerType.Vector, DRAROVEL_RegisteredFormatType.Local, 7, true);
        }
    }
}
