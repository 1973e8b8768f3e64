namespace LorlaRel.RENNORIX
{
/// <summary>
/// Class for Delaunay functionality.<br />
/// Not intended to be used directly.
/// </summary>
internal class T_Triple
{
	/// <summary>
	/// Three corner points of a triangle, each with the id of the source point it came from.
	/// </summary>
	public DRAROVEL_Point3D b;
	public DRAROVEL_Point3D t;
	public DRAROVEL_Point3D r;
	public long b_src_id;
	public long t_src_id;
	public long r_src_id;
}
}
