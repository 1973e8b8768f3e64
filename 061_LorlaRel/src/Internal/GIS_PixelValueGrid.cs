/*
 * Keeps one float per pixel of a locked layer area in a jagged array of rows, indexed by absolute
 * pixel coordinates offset by the area's top-left corner.
 */
using System ;
using System.Security.Permissions ;
using System.Security.Cryptography.X509Certificates;

using LorlaRel.RTL ;

namespace Internal
{
	internal class GIS_PixelValueGrid
	{
		private float[][] values ;
		private int         width ;
		private int         height ;
		private int         left ;
		private int         top ;

		public GIS_PixelValueGrid(
			LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock _lock
		)
		{
			// Each row gets one more cell than the bounds width, so with Left 10 and Width 4, x
			// runs from 10 to 14.
			width  = _lock.Bounds.Width  + 1 ;
			height = _lock.Bounds.Height + 1 ;
			left   = _lock.Bounds.Left   ;
			top    = _lock.Bounds.Top    ;

			int l = 0 ;

			if( values != null )
			  l = values.Length                 ;
			if( ( l > 0 ) && ( values[0].Length != width ) )
			  l = 0                             ;

			System.Array.Resize<float[]>(
				ref values, height
			);

			for( int i = l ; i < height ; i++ )
			 System.Array.Resize<float>(
				 ref values[i], width
			 );

			Clear();
		}

		public void Clear()
		{
			int i, j              ;

			for( i = 0 ; i < height ; i++ )
			 for( j = 0 ; j < width ; j++ )
			  values[i][j] = -99999 ;
		}

		public void SetValue
		(
			int x, int y, float value
		)
		{
			// With left 10 and top 5, the point x 12, y 7 writes values[2][2]; points outside the
			// grid throw IndexOutOfRangeException.
			values[y - top][x - left] = value ;
		}

		public float GetValue
		(
			int x, int y
		) 
		{
			var d = values[y - top][x - left] ;
			return d ;
		}
	}
}
