namespace LorlaRel.RENNORIX
{
/// <summary>
/// Tranformation parameters for one tranformation
/// </summary>
	internal struct T_ToWgs84 {
		/// <summary>
		/// True if transformation exists
		/// </summary>
		public bool    Any;

		/// <summary>
		/// Value shift X
		/// </summary>
		public double  A;
		/// <summary>
		/// Value shift Y
		/// </summary>
		public double  B;
		/// <summary>
		/// Value shift Z
		/// </summary>
		public double  C;
		/// <summary>
		/// Rotation X
		/// </summary>
		public double  D;
		/// <summary>
		/// Rotation Y
		/// </summary>
		public double  E;
		/// <summary>
		/// Rotation Z
		/// </summary>
		public double  F;
		/// <summary>
		/// Shift coefficient
		/// </summary>
		public double  G;
	} //~T_ToWgs84
 #region static
   #endregion

}// namespace LorlaRel.RENNORIX
