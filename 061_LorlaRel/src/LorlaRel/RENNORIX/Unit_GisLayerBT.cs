/*
 * SelfRegisterLayer registers DRAROVEL_LayerBT's meta class under "DK-BT" for ".bt" files as a
 * local grid format.
 */
#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
	public class Unit_GisLayerBT
	{
		public static void SelfRegisterLayer()  // force unit registration
		{
				LorlaRel.RENNORIX.__Global.RegisterLayer( "DK-BT",
							 "Binary Terrian Grid",
							 LorlaRel.RENNORIX.DRAROVEL_LayerBT.MetaClass.Instance,
							 ".bt",
							 LorlaRel.RENNORIX.DRAROVEL_RegisteredLayerType.Grid,
							 LorlaRel.RENNORIX.DRAROVEL_RegisteredFormatType.Local,
							 1,
							 true
		);

		}
	}
}
#pragma warning restore 1591
