/*
 * Registers the GML vector layer under "DK-GML" for files ending in .gml or .xml, with
 * DRAROVEL_LayerGML as its class.
 */
using System.Resources;
using System.Drawing.Imaging;
using LorlaRel.RTL;

#pragma warning disable 1591

namespace  LorlaRel.RENNORIX
{
	public class Unit_GisLayerGML {
		public static void SelfRegisterLayer() {
			__Global.RegisterLayer("DK-GML", "Geographic Markup Language", DRAROVEL_LayerGML.MetaClass.Instance, ".gml;.xml", DRAROVEL_RegisteredLayerType.Vector, DRAROVEL_RegisteredFormatType.Local, 15, true);
		}
	}
}
