using System;
using System.Drawing;
using LorlaRel.RTL;

#pragma warning disable
namespace LorlaRel.RENNORIX
{

	/// <summary>
	/// Basic grid object to keep elevation data.
	/// </summary>
	public class DRAROVEL_GridClass
	{

		#region internal

		internal float [][] grid ;
		internal int width, height;
		#endregion internal


		#region constructors & destructors

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_width">
		/// grid width
		/// </param>
		/// <param name="_height">
		/// grid height
		/// </param>
		public DRAROVEL_GridClass(
								int _width,
								int _height
							  )
		{
			int r ;
			int c ;

			r = 0 ;
			c = 0 ;

			if ( grid != null ) {
				r = grid.Length ;
			}
			if ( r > 0 ) {
				if ( grid[0].Length != _height ) {
					r = 0 ;
				}
			}

			Array.Resize( ref grid , _width ) ;
			for ( int i=r ; i<_width ; i++ ) {
				Array.Resize( ref grid[i] , _height ) ;
			}

			width  = _width ;
			height = _height ;
		}
		#endregion constructors & destructors


		#region interface

		/// <summary>
		/// Resize existings grid.
		/// </summary>
		/// <param name="_width">
		/// grid width
		/// </param>
		/// <param name="_height">
		/// grid height
		/// </param>
		public void Resize(
							int _width,
							int _height
						  )
		{
			int r ;
			int c ;

			r = 0 ;
			c = 0 ;

			if ( grid != null ) {
				r = grid.Length ;
			}
			if ( r > 0 ) {
				if ( grid[0].Length != _height ) {
					r = 0 ;
				}
			}

			Array.Resize( ref grid , _width ) ;
			for ( int i=r ; i<_width ; i++ ) {
				Array.Resize( ref grid[i] , _height ) ;
			}

			width  = _width ;
			height = _height ;
		}

		/// <summary>
		/// Clear all points an set it to no data value.
		/// </summary>
		public void Clear(
						   )
		{
			for ( int i=0 ; i<width ; i++ )
				for ( int j=0 ; j<height ; j++ )
					grid[i][j] = -99999f ;
		}

		/// <summary>
		/// Assign grid from other grid (grid will be resized if necessary).
		/// </summary>
		/// <param name="_grd">
		/// known grid to be assigned
		/// </param>
		public void Assign(
							float [][] _grd
						  )
		{
			int   w ;
			int   h ;

			if ( _grd == null ) w = 0 ;
			else                w = _grd.Length ;

			if ( w == 0 || _grd[0] == null ) h = 0 ;
			else                   h = _grd[0].Length ;

			int r ;
			r = 0 ;
			if ( grid != null ) {
				r = grid.Length ;
			}
			if ( r > 0 ) {
				if ( grid[0].Length != h ) {
					r = 0 ;
				}
			}

			Array.Resize( ref grid , w ) ;
			for ( int i=r ; i<w ; i++ ) {
				Array.Resize( ref grid[i] , h ) ;
			}

			width  = w ;
			height = h ;

			for ( int i=0 ; i<width ; i++ )
				for ( int j=0 ; j<height ; j++ )
					grid[i][j] = _grd[i][j]  ;
		}

		/// <summary>
		/// Assign grid from other grid (grid will be resized if necessary).
		/// </summary>
		/// <param name="_grd">
		/// known grid to be assigned
		/// </param>
		public void Assign(
							DRAROVEL_GridClass _grd
						  )
		{
			Assign( _grd.Grid ) ;
		}

		/// <summary>
		/// Load grid from the stream.
		/// </summary>
		/// <param name="_stream">
		/// stream to be loaded from
		/// </param>
		public void LoadFromStream(
									   DRAROVEL_BaseStream _stream
								  )
		{
			uint     ver      ;
			ushort   wid      ;
			ushort   hei      ;

			ver = 0 ;
			wid = 0 ;
			hei = 0 ;

			_stream.ReadCardinal( ref ver, 4);
			_stream.ReadWord    ( ref wid, 2);
			_stream.ReadWord    ( ref hei, 2);

			Resize( (int)( wid ),
					(int)( hei )
				   ) ;

			for ( int i=0 ; i<width ; i++ )
				for ( int j=0 ; j<height ; j++ )
					 _stream.ReadSingle(ref grid[i][j],4);
		} // LoadFromStream


		/// <summary>
		/// Save grid to the stream.
		/// </summary>
		/// <param name="_stream">
		/// stream to be saved to
		/// </param>
		public void SaveToStream(
									   DRAROVEL_BaseStream _stream
								  )
		{
			uint      ver    ;
			ushort    wid    ;
			ushort    hei    ;

			ver     = 1 ;
			wid     = (ushort) Width  ;
			hei     = (ushort) Height ;

			_stream.WriteCardinal(ref ver, 4);
			_stream.WriteWord    ( ref wid, 2);
			_stream.WriteWord    ( ref hei, 2);

			for ( int i=0 ; i<width ; i++ )
				for ( int j=0 ; j<height ; j++ )
					 _stream.WriteSingle(grid[i][j],4);
		} // SaveToStream

		/// <summary>
		/// Save grid to the file.
		/// </summary>
		/// <param name="_name">
		/// name of the file to be created
		/// </param>
		public void SaveToFile(
									string _name
							  )
		{
			var fs = new DRAROVEL_FileStream(
				_name, // file name
				0xFF00u
			);
			try {
				SaveToStream( fs ) ;
			}
			finally {
				fs.Dispose() ;
			}
		} // SaveToFile

		/// <summary>
		///  Copy from the sourceRect of a myGrid into destinRect of the grid.
		/// </summary>
		/// <param name="_dest">
		/// destin retangle
		/// </param>
		/// <param name="_grid">
		/// grid to copy from
		/// </param>
		/// <param name="_source">
		/// source rectangle
		/// </param>
		public void CopyRect(
							   Rectangle      _dest,
							   float [][]     _grid,
							   Rectangle      _source
							)
		{
			int w ;
			int h ;
			w = ( _grid==null ) ? 0 : _grid.Length ;
			h = ( _grid[0]==null ) ? 0 : _grid[0].Length ;

			double xRatio, yRatio;
			xRatio = ((double)(_source.Right  - _source.Left)) / (_dest.Right  - _dest.Left);
			yRatio = ((double)(_source.Bottom - _source.Top )) / (_dest.Bottom - _dest.Top );
			int x,y,i;
			int j ;
			int sourceX, sourceY;
			i = 0 ;
			for( x = Math.Max( 0, _dest.Left );x < Math.Min(Width, _dest.Right) ; ++x, ++i) {
				j = 0;
				for( y = Math.Max( 0, _dest.Top );y < Math.Min(Height, _dest.Bottom);++y) {
					sourceX = (int)LorlaRel.RTL.__Global.RoundS( _source.Left + i * xRatio );
					if ( sourceX < 0 ) continue ;
					if ( sourceX >= ( w - 1 ) ) continue ;
					sourceY = (int)LorlaRel.RTL.__Global.RoundS( _source.Top + j  * yRatio );
					if ( sourceY < 0 ) continue ;
					if ( sourceY >= ( h - 1 ) ) continue ;
					grid[x][y] = _grid[sourceX][sourceY];
					j ++;
				}
			}
		} // CopyRect

		#endregion interface

		#region public properties

		/// <summary>
		/// Grid array expressed as float[column][row].
		/// </summary>
		///  <remarks>
		/// Read-only.
		/// </remarks>
		public float [][] Grid
		{
			get {
				return grid ;
			}
		}

		/// <summary>
		/// Grid width.
		/// </summary>
		public int Width
		{
			get {
				return width ;
			}
		}

		/// <summary>
		/// Grid height.
		/// </summary>
		public int Height
		{
			get {
				return height ;
			}
		}
		#endregion public properties

	}


}
