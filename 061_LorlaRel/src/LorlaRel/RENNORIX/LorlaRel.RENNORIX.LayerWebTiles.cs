#region Related units
using LorlaRel.RTL;
#endregion

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Registers download using WebTiles.
	/// </summary>
	public class Unit_GisLayerWebTiles
	{
		/// <summary>
		/// Self registration procedure.
		/// </summary>
		public static void SelfRegisterLayer(
		)
		{
			// Claims the .ttkwp and .ttklayer extensions for the web-tile layer as a pixel layer
			// reached by protocol.
			__Global.RegisterLayer("DK-TTKWP",
									"Protocol Layer Connector",
									DRAROVEL_LayerWebTiles.MetaClass.Instance,
									".ttkwp;.ttklayer",
									DRAROVEL_RegisteredLayerType.Pixel,
																		DRAROVEL_RegisteredFormatType.Protocol,
									1, false);
		}
	}
}
