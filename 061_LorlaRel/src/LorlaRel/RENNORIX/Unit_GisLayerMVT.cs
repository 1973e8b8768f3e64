#undef LEVEL_RELEASE
namespace LorlaRel.RENNORIX
{
	using System.Windows.Forms ;

	using LorlaRel.RTL ;

	/// <summary>
	/// <para>
	/// Registration unit of the DRAROVEL_LayerMVT class.
	/// </para>
	/// </summary>
	public class Unit_GisLayerMVT
	{
		/// <summary>
		/// <para>
		/// Registers this layer in a GIS system.
		/// </para>
		/// </summary>
		public static void SelfRegisterLayer()
		{
			// Both extensions open with this layer; the extension list is one semicolon-separated
			// string.
			__Global.RegisterLayer(
				"DK-MVT",
				"Mapbox Vector Tile Format",
				DRAROVEL_LayerMVT.MetaClass.Instance,
				".mvt;.pbf",
				DRAROVEL_RegisteredLayerType.Vector,
				DRAROVEL_RegisteredFormatType.Local,
				1,
				true
			);
		}
	}
}
