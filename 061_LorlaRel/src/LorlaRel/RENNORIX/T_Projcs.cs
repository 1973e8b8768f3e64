namespace LorlaRel.RENNORIX
{
	using System;

/// <summary>
/// Projection coordinate system description
/// </summary>
	internal struct T_Projcs {

		/// <summary>
		/// Original definition in WKT
		/// </summary>
		public String    WKT;

		/// <summary>
		/// EPSG code
		/// </summary>
		public int     EPSG;
		public T_Projection Projection;

		/// <summary>
		/// Projection parameters as defined in OGC
		/// </summary>
		public DRAROVEL_CSProjParameters Parameters;

		/// <summary>
		/// Units information
		/// </summary>
		public T_Units  Units;
	} //~T_Projcs
 #region static
   #endregion

}// namespace LorlaRel.RENNORIX
