/*
 * Registers the WMS layer class with the layer registry under the "DK-TTKWP" key for the .ttkwp
 * and .ttklayer extensions. It is registered as a pixel layer with the protocol format type, using
 * the metaclass singleton to create instances.
 */
using System.Collections.Concurrent;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Unit for self registration.
	/// </summary>
	public class Unit_GisLayerWMS
	{
		/// <summary>
		///   Self registration procedure.
		/// </summary>
		public static void SelfRegisterLayer(
		)
		{
			__Global.RegisterLayer("DK-TTKWP",
			                       "Protocol Layer Connector",
			                       DRAROVEL_LayerWMS.MetaClass.Instance,
			                       ".ttkwp;.ttklayer",
			                       DRAROVEL_RegisteredLayerType.Pixel,
			                       DRAROVEL_RegisteredFormatType.Protocol,
			                       1,
			                       false);
		}
	}

}
