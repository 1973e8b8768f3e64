namespace LorlaRel.RENNORIX
{
	using System;

/// <summary>
/// Units information
/// </summary>
	internal struct T_Units {

		public String    WKT;

		public int     EPSG;

		public double  Factor;
	} //~T_Units
 #region static
   #endregion

}// namespace LorlaRel.RENNORIX
