#region Related units
using System;
using System.Drawing;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;
#endregion

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// WebTiles Level of Detail.
	/// </summary>
	public class DRAROVEL_LayerWebTileLod
	{
		#region protected

        internal String sId;
		internal double dbResolution;
		internal DRAROVEL_Point fpTopLeft;
		internal Point pTileSize;
		internal Rectangle rectTilesRange;

		#endregion

		#region public

		/// <summary>
		/// Constructor.
		/// </summary>
		public DRAROVEL_LayerWebTileLod(
			String _id,
			double _resolution,
			DRAROVEL_Point _topleft,
			Point _tilesize,
			Rectangle _tilesrange)
		{
			sId = _id;
			dbResolution = _resolution;
			fpTopLeft = _topleft;
			// Stores its own copies of the given size and range rather than the caller's values.
			pTileSize = LorlaRel.RTL.__Global.Point(_tilesize.X, _tilesize.Y);
			// Rect takes edges, so the stored range has the same left, top, right and bottom as
			// the one given.
			rectTilesRange = Rect(_tilesrange.Left, _tilesrange.Top,
								   _tilesrange.Right, _tilesrange.Bottom);
		}
		#endregion

		#region public

		/// <summary>
		/// ID
		/// </summary>
		public String Id
		{
			get { return sId; }
		}

		/// <summary>
		/// Resolution
		/// </summary>
		public double Resolution
		{
			get { return dbResolution; }
		}

		/// <summary>
		/// Top left point
		/// </summary>
		public DRAROVEL_Point TopLeft
		{
			get { return fpTopLeft; }
		}

		/// <summary>
		/// Tile size
		/// </summary>
		public Point TileSize
		{
			get { return pTileSize; }
		}

		/// <summary>
		/// Tile range.
		/// </summary>
		public Rectangle TilesRange
		{
			get { return rectTilesRange; }
		}
		#endregion
	}
}
