using System ;


namespace Internal
{
	/// <summary>
	/// Base class building a shape from topology records.
	/// </summary>
	class VpfTopologyShape
	{
		/// <summary>
		/// Load topology as a shape from feature.
		/// </summary>
		/// <param name="tl">
		/// parent topology layer </param>
		/// <param name="rec">
		/// record of result </param>
		/// <exception cref="Exception">
		/// Exception </exception>
		public virtual void LoadShape( gr4 tl, xr6 rec )
		{
		// by default no shape is returned
		  rec.HWuu( LorlaRel.RENNORIX.DRAROVEL_ShapeType.Unknown ) ;
		}

		/// <summary>
		/// Create an instance 
		/// </summary>
		/// <exception cref="Exception">
		/// Exception </exception>
		public VpfTopologyShape( )
		{
		}
	}
}
