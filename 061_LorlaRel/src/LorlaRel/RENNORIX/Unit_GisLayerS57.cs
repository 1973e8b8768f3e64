/*
 * Registers the S-57 layer's metaclass with the global layer registry, under the "DK-S57" key and
 * ".000" extension, as a local vector format.
 */
namespace LorlaRel.RENNORIX
{
	using doru = LorlaRel.RTL;

	public class Unit_GisLayerS57
	{
		public static void SelfRegisterLayer()
		{
			__Global.RegisterLayer( "DK-S57", "IHO S-57 ENC", DRAROVEL_LayerS57.MetaClass.Instance, ".000",
							  DRAROVEL_RegisteredLayerType.Vector, DRAROVEL_RegisteredFormatType.Local, 1, false ) ;
		} // static SelfRegisterLayer

		public Unit_GisLayerS57()
		{		
		} // constructor
	}
}
