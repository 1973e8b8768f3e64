namespace LorlaRel.RENNORIX
{
	public abstract partial class DRAROVEL_Shape
	{
		/// <summary>
		/// Moves the whole shape so its centroid lands on _ptg, without snapping to a layer.
		/// </summary>
		public void SetPosition ( DRAROVEL_Point _ptg )
		{
			SetPosition ( _ptg , null , 0 ) ;
		}
	}

	public partial class DRAROVEL_Topology
	{
		/// <summary>
		/// A buffer of _dist around _shp with _pi2_points points per full circle; the shape is not fixed
		/// first (as the two-argument form).
		/// </summary>
		public DRAROVEL_Shape MakeBuffer ( DRAROVEL_Shape _shp , double _dist , int _pi2_points )
		{
			return MakeBuffer ( _shp , _dist , _pi2_points , false ) ;
		}
	}
}
