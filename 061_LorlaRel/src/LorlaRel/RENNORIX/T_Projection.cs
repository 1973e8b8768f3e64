namespace LorlaRel.RENNORIX
{
	using System;

/// <summary>
/// Projection description
/// </summary>
	internal struct T_Projection {
		public String   WKT;
		public int    EPSG;
	} //~T_Projection
 #region static
   #endregion

}// namespace LorlaRel.RENNORIX
