namespace LorlaRel.RENNORIX
{
	using System.Windows.Forms;
	using LorlaRel.RTL;
	
	
    /// <summary>
    /// Extra functions
    /// </summary>
    public class Unit_GisLayerOSM
    {
		/// <summary>
		/// Self registration the Layer.
		/// </summary>
		public static void SelfRegisterLayer()
		{
			// Registers .osm and .pbf as a local vector format under the "DK-OSM" subtype, with
			// coordinate system setting supported.
			__Global.RegisterLayer(
				"DK-OSM",                                                       // Layer SubType
				"OpenStreetMap Format",                                      // layer description as display in LorlaRel Viewer
				DRAROVEL_LayerOSM.MetaClass.Instance,                                      // pointer to a self initializer
				".osm;.pbf",                                                  // file extensions
				DRAROVEL_RegisteredLayerType.Vector,                                  // vector layer
				DRAROVEL_RegisteredFormatType.Local,                                 // file type
				1,                                                              // 1st file ID or -1
				true                                                            // support for SetCS
			);
		}
    }
	
}
