/*
 * Renders a viewer's content into a pixel layer tile by tile. ExportFrom saves the viewer's
 * settings and turns the extent into a clamped raster rectangle and a level count. It then walks
 * the levels from coarsest to finest and calls __drawTile for each tile, which draws through the
 * off-screen drawer and copies colours or grid values into locked layer pixels. TExportParams
 * carries the per-tile state to the static helpers by ref. When Fill is set, __processClipping
 * first paints the layer outside the export rectangle, and the finally blocks put the viewer back.
 */
namespace LorlaRel.RENNORIX
{
	using System;
	using System.Drawing;

	using LorlaRel.RTL;

	/// <summary>
	///   Exports the content of a viewer into a pixel layer.
	/// </summary>
	public class DRAROVEL_PixelExportManager
		: DRAROVEL_Object
	{
		#region NestedTypes

		/// <summary>
		///   Level parameters
		/// </summary>
		internal struct TLevelParams
		{
			/// <summary>
			///   Locked image
			/// </summary>
			public DRAROVEL_LayerPixelLock plock;
		}

		/// <summary>
		///   Export parameters
		/// </summary>
		internal struct TExportParams
		{
			/// <summary>
			///   Export
			/// </summary>
			public DRAROVEL_PixelExportManager manager;
			/// <summary>
			///   Rectangle with tile
			/// </summary>
			public Rectangle tile_rect;
			/// <summary>
			///   Tile extent.
			/// </summary>
			public DRAROVEL_Extent ext;
			/// <summary>
			///   Level number.
			/// </summary>
			public int level;
			/// <summary>
			///   Row.
			/// </summary>
			public int row;
			/// <summary>
			///   Cell.
			/// </summary>
			public int cell;
			/// <summary>
			///   Transparent special shading
			/// </summary>
			public bool tss;
			/// <summary>
			///   Viewer scale.
			/// </summary>
			public double scale;
			/// <summary>
			///   Max level
			/// </summary>
			public int max_level;
		}

		#endregion

		#region Privates

		/// <summary>
		/// On non-tiled layers, walks the whole raster in fixed 512-pixel blocks and paints every
		/// block that is not fully inside tile_rect with FillColor, or FillValue for grids.
		/// Example: a 1200-pixel-wide layer gives blocks at 0, 512 and 1024, and the last one is
		/// 176 pixels wide.
		/// </summary>
		internal static void __processClipping( ref TExportParams a )
		{
			if (a.manager.m_layer.IsTiled)
				return;
			for ( var j = 0; j < a.manager.m_layer.BitHeight; j += 512 )
				{
					for ( var i = 0; i < a.manager.m_layer.BitWidth; i += 512 )
					{
						var tile_width = LorlaRel.RTL.__Global.Min( 512, a.manager.m_layer.BitWidth - i );
						var tile_height = LorlaRel.RTL.__Global.Min( 512, a.manager.m_layer.BitHeight - j );

						// A block that only partly overlaps tile_rect is painted whole; tiles
						// drawn later overwrite the inside part.
						if ( ( i < a.tile_rect.Left || j < a.tile_rect.Top ) ||
							 ( i + tile_width > a.tile_rect.Right ) ||
							 ( j + tile_height > a.tile_rect.Bottom ) )
						{
							// The lock always asks for a full 512 square, but the writes below
							// stop at tile_width and tile_height.
							var plock = a.manager.m_layer.LockPixels( LorlaRel.RTL.__Global.Rect( i, j, i + 512, j + 512 ), false );
							try
							{
								if ( !a.manager.m_layer.IsGrid() )
								{
									for ( var k = 0; k < tile_height; k++ )
									{
										// BitmapPos gives the flat index of the row start for
										// these layer coordinates; the row is then filled left to
										// right.
										var pos = plock.BitmapPos( i, j + k );
										for ( var l = 0; l < tile_width; l++ )
											plock.Bitmap[pos + l] = ( int )a.manager.FillColor.ARGB;
									}
								}
								else
								{
									for ( var k = 0; k < tile_height; k++ )
									for ( var l = 0; l < tile_width; l++ )
										plock.Grid[plock.Bounds.Top + k][plock.Bounds.Left + l] = a.manager.FillValue;
								}
							}
							finally
							{
								a.manager.m_layer.UnlockPixels( ref plock );
							}
						}
					}
				}
		} // __processClipping

		/// <summary>
		/// Publishes the label-overwrite choice as the text "true" or "false" under a global
		/// metadata key; ExportFrom sets it before drawing and resets it to false in its finally.
		/// </summary>
		internal static void __overwriteLabels( ref TExportParams a, bool _overwrite )
		{
			if ( _overwrite )
				DRAROVEL_Utils.GisMetadata().Values["DRAROVEL_PixelExportManager.Export.Draw.LabelSettings"] = "true";
			else
				DRAROVEL_Utils.GisMetadata().Values["DRAROVEL_PixelExportManager.Export.Draw.LabelSettings"] = "false";
		} // __overwriteLabels


		/// <summary>
		///   Draw the tile.
		/// </summary>
		/// <param name="a">
		///   export parameters;
		/// </param>
		/// <param name="_rect">
		///   Rectangle with pixels to draw;
		/// </param>
		internal static void __drawTile( ref TExportParams a, Rectangle _rect )
		{
			// Draws one tile through m_drawer and copies the result into the layer. Colour layers
			// receive bitmap pixels and grid layers receive float values.
			TLevelParams lvl = default(TLevelParams);

			// An empty rectangle returns before any lock is taken.
			if ( _rect.Width == 0 || _rect.Height == 0 )
				return;

			var tw = a.manager.m_tileSize;
			var th = a.manager.m_tileSize;
			// Tiled layers are locked by extent, level, row and cell; other layers are locked by
			// raster rectangle. The lock is released in the outer finally.
			lvl.plock = a.manager.m_layer.IsTiled
						? a.manager.m_layer.LockPixels( _rect, a.ext, a.level, a.row, a.cell, true )
						: a.manager.m_layer.LockPixels( _rect, true );
			try
			{
				if ( !a.manager.m_layer.IsGridImage )
				{
					// Background colour choice: the fill colour when Fill is on; otherwise the
					// viewer colour, with its alpha cleared when tss is set.
					if ( a.manager.m_fill )
						a.manager.m_drawer.Color = a.manager.FillColor;
					else
					if ( a.tss )
					{
						// Masking with 0xFFFFFF keeps the RGB and zeroes the alpha, e.g.
						// 0xFF800000 becomes 0x00800000, so __removeColors can later find the
						// background.
						a.manager.m_drawer.Color = DRAROVEL_Color.FromARGB( a.manager.m_viewer.Color.ARGB & 0xFFFFFF );
					}
					else
						a.manager.m_drawer.Color = a.manager.m_viewer.Color;

					a.manager.m_drawer.Lock();

					a.manager.m_drawer.VisibleExtent = a.ext;
					// At the coarsest level the exponent is 0 and the scale is set to 0. Below
					// that, the coarse scale is multiplied by 2 per level, e.g. max_level 3 and
					// level 0 give scale × 4.
					a.manager.m_drawer.TemporaryScaleInternal = ( a.max_level - a.level - 1 ) == 0 ? 0 : a.scale * LorlaRel.RTL.__Global.Power( 2, a.max_level - a.level - 1 );
					a.manager.m_drawer.Unlock( false );
					a.manager.m_drawer.TileRect = _rect;
					a.manager.m_drawer.Draw();

					using ( var bmp = new DRAROVEL_Bitmap() )
					{
						bmp.Assign( a.manager.m_drawer.GIS_Bitmap );
						bmp.GetData( __Global.NativeBitmapFactory, null );

						int[] sourceData = null;
						bmp.LockPixels( ref sourceData );

						// The index of column 0, row 1 equals the lock buffer's row stride; the
						// fast path below compares it with Width.
						var dataPos = lvl.plock.BitmapPos( 0, 1 );
						var pixelScanWidth = lvl.plock.bitmap_width;

						var Top = lvl.plock.Bounds.Top;
						var Left = lvl.plock.Bounds.Left;
						// Copy width is the smaller of the lock width plus one capped at tw, and
						// the room left before tile_rect.Right. Example: tw 512, Left 1024, Right
						// 1300 gives min(512, 276) = 276.
						var Width = LorlaRel.RTL.__Global.Min( lvl.plock.Bounds.Width + 1, tw ) < ( a.tile_rect.Right - lvl.plock.Bounds.Left )
									? LorlaRel.RTL.__Global.Min( lvl.plock.Bounds.Width + 1, tw )
									: ( a.tile_rect.Right - lvl.plock.Bounds.Left );

						var Height = LorlaRel.RTL.__Global.Min( lvl.plock.Bounds.Height + 1, th ) < ( a.tile_rect.Bottom - lvl.plock.Bounds.Top )
							   ? LorlaRel.RTL.__Global.Min( lvl.plock.Bounds.Height + 1, th )
							   : ( a.tile_rect.Bottom - lvl.plock.Bounds.Top );

						// When the lock stride and the copy size both match a full tile, one
						// Array.Copy moves th·tw pixels. Otherwise rows are copied one by one,
						// using the drawer bitmap's width as the source stride.
						if ( Width == dataPos && Width == tw && Height == th )
						{
							int iMain = lvl.plock.BitmapPos( Left, Top );
							var pixelData = lvl.plock.Bitmap;
							var len = th * tw;
							Array.Copy( sourceData, 0, pixelData, iMain, len );
							// Background removal runs only on this full-tile path.
							if ( a.tss )
								__removeColors( ref a, ref lvl );
						}
						else
						{
							for ( var y = 0; y < Height; y++ )
							{
								var iMain = lvl.plock.BitmapPos( Left, Top + y );
								var iiMain = ( y * bmp.Width );
								var pixelData = lvl.plock.Bitmap;
								Array.Copy( sourceData, iiMain, pixelData, iMain, Width );
							}
						}

					}
				}
				else
				{
					float[][] grid = null;
					try
					{
						// When the lock spans the whole layer grid, the drawer fills a separate
						// tile-sized buffer preset to -99999, and only the clipped part is copied
						// in. Otherwise the lock grid itself is preset to -99999 and handed to
						// GetGrid. GetGrid's result is ignored in both cases.
						if ( ( a.manager.m_layer.BitWidth == lvl.plock.Grid[0].Length ) && ( a.manager.m_layer.BitHeight == lvl.plock.Grid.Length ) )
						{
							grid = __Global.InitializeGrid( tw, th );

							for ( var y = 0; y < th; y++ )
								for ( var x = 0; x < tw; x++ )
								grid[y][x] = -99999f;

							if ( a.manager.m_drawer.GetGrid( a.ext, grid ) )
							{}

							// Inclusive upper bounds for the loops: the smallest of the rows left
							// in tile_rect, the lock height and th-1; x_left does the same for
							// columns.
							var x_top = Math.Min( a.tile_rect.Bottom - lvl.plock.Bounds.Top, Math.Min( lvl.plock.Bounds.Height, th - 1 ) );
							var x_left = Math.Min( a.tile_rect.Right - lvl.plock.Bounds.Left, Math.Min( lvl.plock.Bounds.Width, tw - 1 ) );
							for ( var y = 0; y <= x_top; y++ )
								for ( var x = 0; x <= x_left; x++ )
						 lvl.plock.Grid[lvl.plock.Bounds.Top + y][lvl.plock.Bounds.Left + x] = grid[y][x];
						}
						else
						{
							for ( var y = 0; y < lvl.plock.Grid.Length; y++ )
								for ( var x = 0; x < lvl.plock.Grid[0].Length; x++ )
							 lvl.plock.Grid[y][x] = -99999f;

							if ( a.manager.m_drawer.GetGrid( a.ext, lvl.plock.Grid ) )
							{}
						}
					}
					finally
					{
						Array.Resize( ref grid, 0 );
					}
				}
			}
			finally
			{
				a.manager.m_layer.UnlockPixels( ref lvl.plock );
			}
		} // drawTile

		/// <summary>
		/// Zeroes every pixel of the locked bitmap whose RGB equals the viewer colour's RGB,
		/// whatever its alpha, so the background ends up fully transparent.
		/// </summary>
		internal static void __removeColors( ref TExportParams a, ref TLevelParams L )
		{
			int j;

			var noDataColor = ( int )( a.manager.m_viewer.Color.ARGB & 0xFFFFFF );
			for ( j = 0; j < L.plock.Bitmap.Length; j++ )
				if ( ( L.plock.Bitmap[j] & 0xFFFFFF ) == noDataColor )
				L.plock.Bitmap[j] = 0;
		} // __removeColors
		#endregion

		#region Fields

		/// <summary>
		/// Set on entry to ExportFrom and nulled when it ends; the helpers read them through
		/// a.manager.
		/// </summary>
		internal IGIS_Viewer m_viewer;
		internal IGIS_ViewerBmp m_drawer;

		internal DRAROVEL_LayerPixel m_layer;

		internal int m_ppi;
		/// <summary>
		/// Pixel edge of one tile; it sets the drawer size, the tile grid and the copy limits.
		/// </summary>
		internal int m_tileSize;
		internal int m_imageSize;

		internal DRAROVEL_BusyEvent m_busyEvent;
		internal bool m_fill;
		internal DRAROVEL_Color m_fillColor;
		internal float m_fillValue;
		/// <summary>
		/// A negative value means the viewer margin is set to 2880 twips converted to pixels.
		/// </summary>
		internal int m_overlappedExtentMargin;
		/// <summary>
		/// NoWorld means the export extent itself is used as the viewer's temporary visible extent.
		/// </summary>
		internal DRAROVEL_Extent m_temporaryVisibleExtent;

		#endregion

		#region Constructors

		/// <summary>
		///   PixelExportManager constructor (pixel layer export).
		/// </summary>
		/// <param name="_lp">
		///   target layer;
		/// </param>
		public DRAROVEL_PixelExportManager(
									   DRAROVEL_LayerPixel _lp
									  )
		{
			m_layer = _lp;
			m_tileSize = 512;
			m_imageSize = 2 * m_tileSize;
			m_fill = false;
			m_fillColor = DRAROVEL_Color.None;
			m_fillValue = -99999f;
			// Defaults: 512-pixel tiles, no fill, grid fill -99999, automatic margin and no
			// temporary extent.
			m_overlappedExtentMargin = -1;
			m_temporaryVisibleExtent = __Global.GisNoWorld();
		} // DRAROVEL_PixelExportManager

		#endregion

		#region Public

		/// <summary>
		///   Export viewer content into the pixel layer.
		/// </summary>
		/// <param name="_viewer">
		///   source viewer;
		/// </param>
		/// <param name="_drawer">
		///   buffered viewer used for drawing;
		/// </param>
		/// <param name="_extent">
		///   extent to export;
		/// </param>
		/// <param name="_ppi">
		///   PPI setting;
		/// </param>
		public void ExportFrom( IGIS_Viewer _viewer,
								IGIS_ViewerBmp _drawer,
								DRAROVEL_Extent _extent,
								int _ppi
							  )
		{
			TExportParams a = default(TExportParams);
			a.manager = this;
			// A NoWorld extent returns before any viewer state is touched.
			if ( __Global.GisIsNoWorld( _extent ) )
				return;

			m_viewer = _viewer;
			m_drawer = _drawer;
			m_ppi = _ppi;

			DRAROVEL_Extent extent = _extent;

			var busyExit = false;
			// The extent is mapped to raster pixels, then clamped to the layer bounds.
			a.tile_rect = m_layer.MapToRasterRect( extent, null );
			a.tile_rect = LorlaRel.RTL.__Global.Rect( LorlaRel.RTL.__Global.Max( 0, a.tile_rect.Left ),
										 LorlaRel.RTL.__Global.Max( 0, a.tile_rect.Top ),
										 LorlaRel.RTL.__Global.Min( m_layer.BitWidth, a.tile_rect.Right ),
										 LorlaRel.RTL.__Global.Min( m_layer.BitHeight, a.tile_rect.Bottom ) );
			// Degenerate sizes are rebuilt from the extent's aspect ratio. Example: if both sides
			// are 0, Height becomes 512, and a 2000×1000 extent then gives Width round(2·512) =
			// 1024.
			if ( a.tile_rect.Width == 0 && a.tile_rect.Height == 0 )
				a.tile_rect.Height = 512;
			if ( a.tile_rect.Width == 0 )
				a.tile_rect.Width = ( int ) (LorlaRel.RTL.__Global.RoundS( ( extent.XMax - extent.XMin ) / ( extent.YMax - extent.YMin ) * a.tile_rect.Height ));
			if ( a.tile_rect.Height == 0 )
				a.tile_rect.Height = ( int ) (LorlaRel.RTL.__Global.RoundS( ( extent.YMax - extent.YMin ) / ( extent.XMax - extent.XMin ) * a.tile_rect.Width ));

			// Everything captured here and below is restored in the outer finally, including each
			// layer's Basemap flag.
			var prevRestrictedMode = m_viewer.RestrictedDrag;
			var prevExtent = m_viewer.VisibleExtent;

			if ( m_busyEvent != null )
				m_busyEvent( this, new DRAROVEL_BusyEventArgs( -1, -1, busyExit ) );

			var prevPPI = m_viewer.CustomPPI;
			var prevRestDrag = m_viewer.RestrictedDrag;
			var prevVis = m_viewer.TemporaryVisibleExtent;
			var prevOEM = m_viewer.OverlappedExtentMargin;

			var prevColor = m_viewer.Color;
			bool[] prevBasemap = { };

			if ( m_viewer.Items.Count > 0 )
			{
				Array.Resize( ref prevBasemap, m_viewer.Items.Count );
				for ( var ii = 0; ii <= m_viewer.Items.Count - 1; ii++ )
					prevBasemap[ii] = ( m_viewer.Items[ii] as DRAROVEL_Layer ).Basemap;
		}

		// Paired with ReParentUnlock at the end of the outer finally.
		m_viewer.ReParentLock();

			a.max_level = 1;
			var curr_tile = 0;
			var tiles_nr = 0;

			Object oldParent = null;
			try
			{
				m_viewer.CustomPPI = m_ppi;
				m_viewer.RestrictedDrag = false;

				m_viewer.LabelsReg.Reset();

				if ( __Global.GisIsNoWorld( m_temporaryVisibleExtent ) )
					m_viewer.TemporaryVisibleExtent = extent;
				else
					m_viewer.TemporaryVisibleExtent = m_temporaryVisibleExtent;

				if ( m_overlappedExtentMargin < 0 )
					m_viewer.OverlappedExtentMargin = m_viewer.TwipsToPixels( 2880 );
				else
					m_viewer.OverlappedExtentMargin = m_overlappedExtentMargin;

				// Basemap is switched off on every layer while tiles are drawn.
				if ( m_viewer.Items.Count > 0 )
				{
					for ( var ii = 0; ii <= m_viewer.Items.Count - 1; ii++ )
							( m_viewer.Items[ii] as DRAROVEL_Layer ).Basemap = false;
				}

				// Ceiling division: a width of 1300 with 512-pixel tiles gives 2 + 1 = 3 columns.
				var tcols = a.tile_rect.Width / m_tileSize + ( ( a.tile_rect.Width % m_tileSize ) > 0 ? 1 : 0 );
				var trows = a.tile_rect.Height / m_tileSize + ( ( a.tile_rect.Height % m_tileSize ) > 0 ? 1 : 0 );

				a.tss = false;
				if ( m_layer.IsTiled )
				{
					// max_level = floor(log2(max(tcols, trows))) + 1; 3 columns give floor(1.58) +
					// 1 = 2. Non-tiled layers keep a single level.
					a.max_level = ( int ) ( LorlaRel.RTL.__Global.TruncS( LorlaRel.RTL.__Global.Ln( Math.Max( tcols, trows ) ) / LorlaRel.RTL.__Global.Ln( 2 ) ) + 1 );
					// Transparent background handling is used only for tiled colour layers whose
					// no-data colour is Maroon.
					if ((m_layer.NoDataColor == DRAROVEL_Color.Maroon) && (!m_layer.IsGridImage))
						a.tss = true;
				}

				for ( a.level = 0; a.level < a.max_level; a.level++ )
				{
					// Sums an estimated tile count over all levels as the progress total. Example:
					// 1300×600 at level 0 gives (2+1)·(1+1) = 6.
					tiles_nr = ( int ) ( tiles_nr + ( ( LorlaRel.RTL.__Global.TruncS( ( a.tile_rect.Width ) / m_tileSize / LorlaRel.RTL.__Global.Power( 2, a.level ) ) ) + 1 ) *
									   ( LorlaRel.RTL.__Global.TruncS( ( a.tile_rect.Height ) / m_tileSize / LorlaRel.RTL.__Global.Power( 2, a.level ) + 1 ) ) );
				}

				// The drawer renders exactly one tile and is temporarily attached to the viewer's
				// parent; the old parent is restored in the finally.
				m_drawer.SetSize( m_tileSize, m_tileSize );
				oldParent = (m_drawer as IGIS_ViewerParent).SetViewer( ( m_viewer as IGIS_ViewerParent ).GetViewer() );

				m_layer.InitializeWrite();
				try
				{
					// Clipping runs before any tile is drawn, so the tiles overwrite the painted
					// edge blocks that overlap the export area.
					if ( m_fill )
						DRAROVEL_PixelExportManager.__processClipping( ref a );

					// Map size of one tile at the coarsest level. Example: 2600 units over 1300
					// pixels with 512-pixel tiles gives 1024 units, and max_level 2 doubles it to
					// 2048.
					var tile_lng = ((extent.XMax - extent.XMin) / ((double)a.tile_rect.Width
							/ (double)m_tileSize)) * LorlaRel.RTL.__Global.Power(2, a.max_level - 1);
					var tile_lat = ((extent.YMax - extent.YMin) / ((double)a.tile_rect.Height
							/ (double)m_tileSize)) * LorlaRel.RTL.__Global.Power(2, a.max_level - 1);
					var m_i = tile_lng;
					var m_j = tile_lat;

					DRAROVEL_PixelExportManager.__overwriteLabels( ref a, __Global.GisMetadataAsBoolean( "DRAROVEL_PixelExportManager.Export.LabelSettings", false ) );

					m_viewer.Lock();
					try
					{
						// The viewer is shown the top-left coarsest tile only to read a.scale,
						// which __drawTile uses to derive each level's scale.
						m_viewer.VisibleExtent = __Global.GisExtent( extent.XMin, extent.YMax - m_j, extent.XMin + m_i, extent.YMax );
						a.scale = m_viewer.ScaleAsFloat;
						// Levels are drawn from coarsest to finest; each level halves the tile's
						// map size.
						for ( a.level = a.max_level - 1; a.level >= 0; a.level-- )
						{
							tile_lng = ( ( extent.XMax - extent.XMin ) / ( ( ( double ) a.tile_rect.Width ) / ( ( double ) m_tileSize ) ) )
									 * LorlaRel.RTL.__Global.Power( 2, a.level );
							tile_lat = ( ( extent.YMax - extent.YMin ) / ( ( ( double ) a.tile_rect.Height ) / ( ( double ) m_tileSize ) ) )
									 * LorlaRel.RTL.__Global.Power( 2, a.level );
							m_i = tile_lng;
							m_j = tile_lat;


							var y = extent.YMax;
							var row_pos = 0;
							a.row = 0;
							while ( y > extent.YMin )
							{
								var x = extent.XMin;
								var col_pos = 0;
								a.cell = 0;
								while ( x < extent.XMax )
							 	{
							 		var L_ext = __Global.GisExtent( x, y - m_j, x + m_i, y );

							 		Rectangle rect;

							 		// Level 0 uses the real raster rectangle of the tile extent;
							 		// higher levels use a rectangle built from the row and cell
							 		// pixel offsets.
							 		if ( a.level == 0 )
							 			rect = m_layer.MapToRasterRect( L_ext, null );
							 		else
							 			rect = LorlaRel.RTL.__Global.Rect( a.cell, a.row, a.cell + m_tileSize, a.row + m_tileSize );

							 		// Tiles that start beyond the right or bottom edge of
							 		// tile_rect are not drawn.
							 		if ( ( a.tile_rect.Right > rect.Left ) && ( a.tile_rect.Bottom > rect.Top ) )
							 		{
										a.ext = L_ext;
										DRAROVEL_PixelExportManager.__drawTile( ref a, rect);
									}

									a.cell = a.cell + m_tileSize;
									col_pos++;
									// x is recomputed from the column index rather than
									// accumulated, so rounding does not build up across a row.
									x = extent.XMin + col_pos * m_i;

									// Progress reports the current tile against the estimated
									// tiles_nr.
									if ( m_busyEvent != null )
										m_busyEvent( this, new DRAROVEL_BusyEventArgs( curr_tile, tiles_nr, busyExit ) );

									if ( busyExit )
										break;
									curr_tile++;
							 	}
							 	row_pos++;
							 	y = extent.YMax - row_pos * m_j;
								a.row = a.row + m_tileSize;
							 	if ( busyExit )
							 		break;
							}
						}
					}
					finally
					{
						m_viewer.Unlock( false );
					}
				}
				finally
				{
					// Undone in order: the layer write, the drawer's parent, the viewer's
					// reparenting and the label metadata flag.
					m_layer.FinalizeWrite();
					( m_drawer as IGIS_ViewerParent ).SetViewer( oldParent );
					m_viewer.ReParent( m_viewer as IGIS_ViewerParent );
					DRAROVEL_PixelExportManager.__overwriteLabels( ref a, false );
				}
			}
			finally
			{
				// TemporaryScaleInternal is reset to 0 because __drawTile changed it for each
				// tile.
				m_viewer.CustomPPI = prevPPI;
				m_viewer.RestrictedDrag = prevRestDrag;
				m_viewer.TemporaryVisibleExtent = prevVis;
				m_viewer.OverlappedExtentMargin = prevOEM;
				m_viewer.TemporaryScaleInternal = 0;

				// A second -1,-1 busy call ends the export, matching the one sent before drawing.
				if ( m_busyEvent != null )
						m_busyEvent( this, new DRAROVEL_BusyEventArgs( -1, -1, busyExit ) );

				// Basemap flags are restored by index and assume the viewer still holds the same
				// layers.
				if ( (prevBasemap != null? prevBasemap.Length : 0) > 0 )
				{
					for ( var ii = 0; ii < prevBasemap.Length; ii++ )
							( m_viewer.Items[ii] as DRAROVEL_Layer ).Basemap = prevBasemap[ii];
			}

				m_viewer.RestrictedDrag = prevRestrictedMode;
				m_viewer.VisibleExtent = prevExtent;
				m_viewer.Color = prevColor;

				m_viewer.ReParentUnlock();

				// The references are dropped so the manager holds no viewer between exports.
				m_viewer = null;
				m_drawer = null;
			}
		} // ExportFrom

		/// <summary>
		///   Export viewer content into the pixel layer.
		/// </summary>
		/// <param name="_viewer">
		///   source viewer;
		/// </param>
		/// <param name="_drawer">
		///   buffered viewer used for drawing;
		/// </param>
		/// <param name="_extent">
		///   extent to export;
		/// </param>
		/// <param name="_width">
		///   width size for exported image;
		/// </param>
		/// <param name="_height">
		///   height size for exported image;
		/// </param>
		/// <param name="_ppi">
		///   PPI setting;
		/// </param>
		public void ExportFrom( IGIS_Viewer _viewer,
								IGIS_ViewerBmp _drawer,
								DRAROVEL_Extent _extent,
								int _width,
								int _height,
								int _ppi
							  )
		{
			ExportFrom( _viewer, _drawer, _extent, _ppi );
		} // ExportFrom
		#endregion

		#region Events
		/// <summary>
		///   Event which is called during Busy event.
		/// </summary>
		public event DRAROVEL_BusyEvent BusyEvent
		{
			// Handlers are combined into m_busyEvent, which ExportFrom calls before, during and
			// after the export.
			add { m_busyEvent = (DRAROVEL_BusyEvent)Delegate.Combine( m_busyEvent, value ); }
			remove { m_busyEvent = (DRAROVEL_BusyEvent)Delegate.Remove( m_busyEvent, value ); }
		}
		#endregion

		#region Properties

		/// <summary>
		///   Tile size for export.
		/// </summary>
		/// <remarks>
		///   If any side of the tile is greater than the source set value than actual
		///   data will be smaller.
		/// </remarks>
		public int TileSize
		{
			get
			{
				return m_tileSize;
			}
			set
			{
				// There is no check on the value; __processClipping still walks in fixed 512-pixel
				// blocks whatever the tile size.
				m_tileSize = value;
			}
		}

		/// <summary>
		///   If true, export will fill image with fill color;
		/// </summary>
		public bool Fill
		{
			get
			{
				return m_fill;
			}
			set
			{
				m_fill = value;
			}
		}

		/// <summary>
		///   Color for image fill.
		///   Valid only if Fill is set to true.
		/// </summary>
		public DRAROVEL_Color FillColor
		{
			get
			{
				return m_fillColor;
			}
			set
			{
				m_fillColor = value;
			}
		}

		/// <summary>
		///   Value for the image fill (valid for grids only).
		///   Valid only if Fill is set to true.
		/// </summary>
		public float FillValue
		{
			get
			{
				return m_fillValue;
			}
			set
			{
				m_fillValue = value;
			}
		}

		/// <summary>
		///   Current Overlapped Margin in pixels.
		/// </summary>
		/// <remarks>
		///   If this value is negative the default value from source viewer is used, otherwise
		///   the given value is used. Default value is -1.
		/// </remarks>
		public int OverlappedExtentMargin
		{
			get
			{
				return m_overlappedExtentMargin;
			}
			set
			{
				m_overlappedExtentMargin = value;
			}
		}

		/// <summary>
		///   Temporary set value of VisibleExtent.
		/// </summary>
		/// <remarks>
		///   Only for overlapped area calculation.
		///   If left as NoWorld extent will be set to VisibleExtent of _drawer for export.
		/// </remarks>
		public DRAROVEL_Extent TemporaryVisibleExtent
		{
			get
			{
				return m_temporaryVisibleExtent;
			}
			set
			{
				m_temporaryVisibleExtent = value;
			}
		}
		#endregion
	}
}
