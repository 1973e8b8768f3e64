/*
 * Accumulates coordinate sums and the first non-zero colour of points falling in one voxel, then
 * reports their mean position.
 */
namespace LorlaRel.RENNORIX
{
	internal class T_voxel 
	{
		public int numPoints	;
		public double x	;
		public double y	;
		public double z	;
		public uint c	;
	
		public T_voxel(				  ) : base() {
			numPoints = 0;
			x = 0;
			y = 0;
			z = 0;
			c = 0;
		}

		public void UpdateVoxel( 
			DRAROVEL_Point3D _ptg	,
			uint _color
		) {
			x += _ptg.X;
			y += _ptg.Y;
			z += _ptg.Z;
			if (c == 0) c = _color;
			numPoints ++;
		}
	
		public bool GetPoint( 
			ref DRAROVEL_Point3D _ptg	,
			ref uint _color
		) {
			// An empty voxel returns false and leaves the outputs untouched, avoiding division by
			// zero.
			if ( numPoints > 0 ) {
				_ptg.X = x / numPoints;
				_ptg.Y = y / numPoints;
				_ptg.Z = z / numPoints;
				_color = c;
				return true;
			}
			else
				return false;
		}
	}
}
