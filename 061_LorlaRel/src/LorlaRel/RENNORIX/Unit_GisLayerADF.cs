namespace LorlaRel.RENNORIX
{
 using LorlaRel.RENNORIX ;
 using LorlaRel.RTL ;

 /// <summary>
 /// <para>
	/// SelfRegister call for the dynamic layer type.
	/// </para>
	/// <para>
	/// Is supporting file(s): ADF.
	/// </para>
	/// <para>
	/// Save this unit within your source code and add to the list of units only
	/// if you need represented layer. The compiler will be able to see
	/// unused routines and will ommit them from the final executable file saving 
	/// a lot of space.
	/// </para>
	/// </summary>
	/// <seealso cref="DRAROVEL_LayerADF"/>
	public class Unit_GisLayerADF
	{
	    /// <summary>
	    /// Registration happens only when this method is called, so a toolkit run that never calls
	    /// it will not recognise .adf files as grid layers.
	    /// </summary>
	    public static void SelfRegisterLayer ()
		{
	        // Registers a local grid layer for the ".adf" extension under the "DK-ADF" name.
	        __Global.RegisterLayer("DK-ADF",
				        			"Arcinfo Binary Grid",
				        			DRAROVEL_LayerADF.MetaClass.Instance,
				        			".adf",
				        			DRAROVEL_RegisteredLayerType.Grid,
				        			DRAROVEL_RegisteredFormatType.Local,
				        			1,
				        			true
								    );
		}
	}
}
