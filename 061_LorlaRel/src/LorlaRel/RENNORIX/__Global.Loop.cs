using System;
using System.Drawing ;
using System.Collections.Generic;
using System.Text ;
using System.IO ;
using System.IO.Compression ;
using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {
		/* pipeline operations */
		internal static DRAROVEL_PipelineOperations pipelineOperations = null;

		/* Coordinate System predefined sets */
		internal static DRAROVEL_CSUnitsList            csUnitsList             = null;
		internal static DRAROVEL_CSPrimeMeridianList    csPrimeMeridianList     = null;
		internal static DRAROVEL_CSEllipsoidList        csEllipsoidList         = null;
		internal static DRAROVEL_CSTransformList        csTransformList         = null;
		internal static DRAROVEL_CSDatumList            csDatumList             = null;
		internal static DRAROVEL_CSAreaList             csAreaList              = null;
		internal static DRAROVEL_CSMapinfoProjectionsMap csMapinfoProjectionsMap = null;
		internal static DRAROVEL_CSMapinfoDatumsMap     csMapinfoDatumsMap      = null;
		internal static DRAROVEL_CSMapinfoUnitsMap      csMapinfoUnitsMap       = null;
		internal static DRAROVEL_CSMapinfoUnits2Map     csMapinfoUnits2Map      = null;
		internal static DRAROVEL_CSMapinfoEllipsoidMap  csMapinfoEllipsoidMap   = null;
		internal static DRAROVEL_CSProjList                    csProjList     = null;
		internal static DRAROVEL_CSGeographicCoordinateSystemList csGeographicCoordinateSystemList  = null;
		internal static DRAROVEL_CSProjectedCoordinateSystemList  csProjectedCoordinateSystemList   = null;
		internal static DRAROVEL_CSUnknownCoordinateSystem        csUnknownCoordinateSystem         = null;

		/// <summary>
		/// Register new Pipeline.
		/// </summary>
		/// <param name="_name">
		/// Pipeline name.
		/// </param>
		/// <param name="_class">
		/// Pipeline.
		/// </param>
        public static void RegisterPipeline(string _name, DRAROVEL_PipelineOperationAbstract.MetaClass _class)
		{
			PipelineOperations().Add( _name, _class ) ;
		}

		/// <summary>
		/// Get list of all pipelines.
		/// </summary>
		/// <returns>
		/// List of all pipelines.
		/// </returns>
		public static DRAROVEL_PipelineOperations PipelineOperations()
		{
			if ( pipelineOperations == null )
				pipelineOperations = new DRAROVEL_PipelineOperations() ;
			return pipelineOperations ;
		}

		/// <summary>
		/// Draw chart.
		/// </summary>
		/// <param name="_canvas">
		/// canvas
		/// </param>
		/// <param name="_center">
		/// center
		/// </param>
		/// <param name="_size">
		/// size
		/// </param>
		/// <param name="_style">
		/// style
		/// </param>
		/// <param name="_values">
		/// values
		/// </param>
        public static void GisDrawChart( DRAROVEL_RendererAbstract _canvas, 
									     System.Drawing.Point _center, 
									     int _size, 
									     DRAROVEL_ChartStyle _style,
									     double[] _values )
		{
			int
				i, bar_id,
				cnt   ;
			double
				max_value, min_value, tmp ;

			DRAROVEL_Color[] colors = null;
			System.Drawing.Point
				pt_last   = System.Drawing.Point.Empty,
				pt_start  = System.Drawing.Point.Empty,
				pt_bar    = System.Drawing.Point.Empty ;
			double
				total = 0, angle, angle_last = 0, angle_arc   ;
			int
				bar_width = 0, bar_gap = 0 ;
			double
				minmax = 0 ;
			System.Drawing.Point
				t1  = System.Drawing.Point.Empty, t2  = System.Drawing.Point.Empty,
				p1  = System.Drawing.Point.Empty, p2  = System.Drawing.Point.Empty,
				p3  = System.Drawing.Point.Empty, p4  = System.Drawing.Point.Empty,
				p5  = System.Drawing.Point.Empty, p6  = System.Drawing.Point.Empty,
				gp4 = System.Drawing.Point.Empty, gp6 = System.Drawing.Point.Empty ;
          System.Drawing.Point[] parr ;
          System.Drawing.Point[] garr ;

			// _values[0] and _values[1] seed the bar minimum and maximum; chart data starts at
			// index 2, so at least three entries are needed.
			if( _values == null || _values.Length - 1 < 2 )
				return ;

			System.Array.Resize(ref colors, 9);
			for( i = 0 ; i < colors.Length ; i++ )
				colors[i] = DRAROVEL_Color.FromABGR( unchecked( (uint)ChartColorTable[i] ) ) ;

			// Only as many data values as there are colours are drawn. With 9 colours and 15
			// values, 12 data values exceed 8, so cnt becomes 10 and indices 2 to 10 are drawn;
			// with 6 values cnt is 5.
			if( _values.Length - 1 - 2 > colors.Length-1 )
				cnt = colors.Length - 1 + 2;
			else
				cnt = _values.Length-1;

			total      = 0;
			min_value  = _values[ 0 ];
			max_value  = _values[ 1 ];

			_canvas.CanvasPen.Color = DRAROVEL_Color.Black ;
			_canvas.CanvasPen.Width = 1 ;

			switch (_style) {
				case DRAROVEL_ChartStyle.Pie:
					for (i = 2; i <= cnt; i++)
					{
						// Values at or above GIS_HALF_MAX_DOUBLE mark a missing value; they add
						// nothing to the total and draw no slice.
						if( _values[i] >= GIS_HALF_MAX_DOUBLE )
						{}
						else if( _values[i] > 0 )
						{
							// Only positive values make up the pie total, so zero and negative
							// values never enlarge the circle's share.
							total += _values[i];
						}
					}
					// The first slice starts at minus a quarter turn, which is straight up when
					// screen Y grows downwards.
					angle_last                    = Math.PI / -2.0    ;
          pt_start.X = (int)(_center.X + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Cos(angle_last))) ;
          pt_start.Y = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Sin(angle_last))) ;
					pt_last                       = pt_start          ;
					_canvas.CanvasPen.Style= DRAROVEL_PenStyle.Solid ;
				  break ;
				case DRAROVEL_ChartStyle.Bar :
					bar_id = 0 ;
					for( i = 2; i <= cnt; i++)
					{
						tmp = _values[ i ] ;
						// In bar mode a missing value is detected on the absolute value, so very
						// large negative values are skipped as well.
						if( Math.Abs( tmp ) >= GIS_HALF_MAX_DOUBLE )
						{}
						else
						{
							// Positive values can only raise the maximum and the rest can only
							// lower the minimum, so the seeds from _values[0] and _values[1] are
							// limits that data values widen but never narrow.
							if( tmp > 0 ) {
								if( tmp > max_value ) max_value = tmp ;
							}
							else if( tmp < min_value )  min_value = tmp;
							++bar_id ;
						}
					}
					// The full value range maps onto _size pixels. With min -10, max 30 and size
					// 40, minmax is 40 and one unit is one pixel.
					minmax = (Math.Abs( min_value ) + max_value) ;
					// A zero range or no drawable bars would divide by zero below, so nothing is
					// drawn.
					if( minmax == 0 )
						return ;

					if( bar_id == 0 )
						return ;

					// Each bar slot is _size / bar_id wide, one fifth of it gap. With size 40 and
					// 4 bars the slot is 10, the gap 2 and the bar 8.
					bar_gap                    = (int)LorlaRel.RTL.__Global.RoundS( 1.0 * _size / bar_id * 1/5.0 ) ;
					bar_width                  = (int)LorlaRel.RTL.__Global.RoundS( 1.0 * _size / bar_id - bar_gap ) ;
					pt_start.X = _center.X - _size/2 ;
					// The zero baseline sits below the centre by half the size plus the scaled
					// minimum, which is negative or zero. With centre Y 100, size 40, min -10 and
					// minmax 40 the baseline is at 100 + 20 - 10 = 110.
					pt_start.Y = (int)(_center.Y + _size/2 + LorlaRel.RTL.__Global.RoundS( min_value / minmax * _size )) ;
					_canvas.CanvasPen.Style = DRAROVEL_PenStyle.Solid ;

					_canvas.CanvasDrawLine( _center.X - _size/2 - bar_gap, pt_start.Y,
					_center.X + _size/2 + bar_gap,  pt_start.Y ) ;

					// Bars of 3 pixels or less are drawn without an outline so the black border
					// does not hide the fill.
					if( bar_width > 3 ) {
						_canvas.CanvasPen.Style = DRAROVEL_PenStyle.Solid;
					}
					else {
						_canvas.CanvasPen.Style = DRAROVEL_PenStyle.Clear;
					}
					break ;
			}

			bar_id = 0;
			for( i = 2; i <= cnt; i++)
			{
				_canvas.CanvasBrush.Color = colors[i-2];

				// The None colour, which is the ninth colour, draws an unfilled slice or bar.
				if( colors[i-2].ARGB == DRAROVEL_Color.None.ARGB  ) {
					_canvas.CanvasBrush.Style = DRAROVEL_BrushStyle.Clear;
				}
				else {
					_canvas.CanvasBrush.Style = DRAROVEL_BrushStyle.Solid;
				}

				if( _values[i] >= GIS_HALF_MAX_DOUBLE )
				{}
				else
				{
				 switch (_style ) {
					case DRAROVEL_ChartStyle.Pie:
						{
							// Each slice covers its share of a full turn; a value of 25 out of a
							// total of 100 gives a quarter turn.
							angle_arc                    = ( _values[ i ] / total ) * ( Math.PI * 2 ) ;
							angle                        = angle_last + angle_arc ;

							pt_start         = pt_last ;
		  					
							// The last slice always ends exactly at the start angle plus a full
							// turn, so rounding in earlier slices cannot leave a gap in the
							// circle.
							if( i == cnt ) {
          pt_last.X = (int)(_center.X + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Cos(2.0 * Math.PI + Math.PI / -2.0))) ;
          pt_last.Y = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Sin(2.0 * Math.PI + Math.PI / -2.0))) ;
							}
							else {
          pt_last.X = (int)(_center.X + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Cos(angle))) ;
          pt_last.Y = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Sin(angle))) ;
							}
		  					
          // t1 and t2 lie on a circle of half the radius and, with the centre, form the inner
          // triangle of the slice.
          t1.X  = (int)(_center.X + LorlaRel.RTL.__Global.RoundS((_size/ 2.0) * LorlaRel.RTL.__Global.Cos(angle_last))) ;
          t1.Y  = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS((_size/ 2.0) * LorlaRel.RTL.__Global.Sin(angle_last))) ;
          t2.X  = (int)(_center.X + LorlaRel.RTL.__Global.RoundS((_size/ 2.0) * LorlaRel.RTL.__Global.Cos(angle))) ;
          t2.Y  = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS((_size/ 2.0) * LorlaRel.RTL.__Global.Sin(angle))) ;
		  					
          p1.X  = (int)(_center.X + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Cos(angle_last))) ;
          p1.Y  = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Sin(angle_last))) ;
          p2.X  = (int)(_center.X + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Cos(angle_last+(angle_arc/2)))) ;
          p2.Y  = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Sin(angle_last+(angle_arc/2)))) ;
          p3.X  = (int)(_center.X + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Cos(angle))) ;
          p3.Y  = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Sin(angle))) ;
		  					
          // p4 to p6 lie 10 pixels outside the radius and give the slice its outer rim.
          p4.X  = (int)(_center.X + LorlaRel.RTL.__Global.RoundS((_size + 10) * LorlaRel.RTL.__Global.Cos(angle_last))) ;
          p4.Y  = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS((_size + 10) * LorlaRel.RTL.__Global.Sin(angle_last))) ;
          p5.X  = (int)(_center.X + LorlaRel.RTL.__Global.RoundS((_size + 10) * LorlaRel.RTL.__Global.Cos(angle_last+(angle_arc/2)))) ;
          p5.Y  = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS((_size + 10) * LorlaRel.RTL.__Global.Sin(angle_last+(angle_arc/2)))) ;
          p6.X  = (int)(_center.X + LorlaRel.RTL.__Global.RoundS((_size + 10) * LorlaRel.RTL.__Global.Cos(angle))) ;
          p6.Y  = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS((_size + 10) * LorlaRel.RTL.__Global.Sin(angle))) ;

					gp4.X = p1.X; gp4.Y = p1.Y ;
					gp6.X = p3.X; gp6.Y = p3.Y ;

                    parr = new System.Drawing.Point[] { t1, t2, _center };
                    _canvas.CanvasDrawPolygon(parr);

                    garr = new System.Drawing.Point[] { p1, p2, p3, p6, p5, p4 };
                    _canvas.CanvasDrawPolygon(garr);

					_canvas.CanvasBrush.Style = DRAROVEL_BrushStyle.Clear ;
		  					
					_canvas.CanvasDrawLine( t1.X, t1.Y, p6.X, p6.Y ) ;
					_canvas.CanvasDrawLine( t1.X, t1.Y, p1.X, p1.Y ) ;
					_canvas.CanvasDrawLine( t2.X, t2.Y, p3.X, p3.Y ) ;
					_canvas.CanvasDrawLine( t2.X, t2.Y, p6.X, p6.Y ) ;
		  					
					_canvas.CanvasDrawArc( p1.X, p1.Y, p3.X - p1.X, p3.Y - p1.Y, p2.X, p2.Y, p5.X, p5.Y ) ;
		  					
					_canvas.CanvasDrawLine( p6.X, p6.Y, gp6.X- 10, gp6.Y- 10 ) ;
					_canvas.CanvasDrawLine( p1.X, p1.Y, gp4.X+ 10, gp4.Y+ 10 ) ;
					_canvas.CanvasDrawLine( p3.X, p3.Y, gp6.X- 10, gp6.Y- 10 ) ;
					_canvas.CanvasDrawLine( p6.X, p6.Y, gp6.X- 10, gp6.Y- 10 ) ;
		  					
					// The next slice begins where this one ended; a missing value leaves the angle
					// unchanged.
					angle_last = angle ;
				  break;
				}
				case DRAROVEL_ChartStyle.Bar :
				 {
					tmp = _values[ i ] ;
					if( tmp > 0 )
						pt_bar.Y = (int)(_center.Y + _size/2 + LorlaRel.RTL.__Global.RoundS( min_value / minmax * _size )
									   - LorlaRel.RTL.__Global.RoundS( tmp / minmax * _size )) ;
					else
						pt_bar.Y = (int)(_center.Y + _size/2 + LorlaRel.RTL.__Global.RoundS( min_value / minmax * _size )) ;

					// Bars are placed by their drawn index, so a missing value does not leave an
					// empty slot in this overload.
					pt_bar.X = _center.X - _size/ 2 + (bar_id ) * (bar_width + bar_gap) ;
					// Positive bars rise from the baseline by their scaled height; other bars hang
					// below it by the same scale. With minmax 40, size 40 and value 30 the bar
					// starts 30 pixels above the baseline and is 30 pixels tall.
					var barSize = new Size( bar_width, (int)LorlaRel.RTL.__Global.RoundS( Math.Abs(tmp) / minmax * _size )) ;
					_canvas.CanvasDrawRectangle( LorlaRel.RTL.__Global.Rect( pt_bar.X, pt_bar.Y, pt_bar.X+barSize.Width, pt_bar.Y+barSize.Height ) ) ;
					bar_id++ ;
				  break ;
				}

			  } //switch (_style) 
			 }
			}
		}

		/// <summary>
		/// Draw chart.
		/// </summary>
		/// <param name="_canvas">
		/// canvas
		/// </param>
		/// <param name="_center">
		/// center
		/// </param>
		/// <param name="_size">
		/// size
		/// </param>
		/// <param name="_style">
		/// style
		/// </param>
		/// <param name="_values">
		/// values
		/// </param>
		/// <param name="_colors">
		/// colors.
		/// </param>
		public static void GisDrawChart ( DRAROVEL_RendererAbstract _canvas,
                                          System.Drawing.Point _center,
										  int _size, 
										  DRAROVEL_ChartStyle _style,
										  double[] _values,
										  DRAROVEL_Color[] _colors 
										) 
		{
			int
				i, bar_id, 
				cnt   ;
			double
				max_value, min_value, tmp   ;
			DRAROVEL_Color[] colors = null ;
			System.Drawing.Point
				pt_last   = System.Drawing.Point.Empty,
				pt_start  = System.Drawing.Point.Empty,
				pt_bar    = System.Drawing.Point.Empty ;
			double
				total = 0, angle, angle_last = 0, angle_arc   ;
			int
				bar_width = 0, bar_gap = 0 ;
			double 
				minmax = 0 ;
			System.Drawing.Point
				t1  = System.Drawing.Point.Empty, t2  = System.Drawing.Point.Empty,
				p1  = System.Drawing.Point.Empty, p2  = System.Drawing.Point.Empty,
				p3  = System.Drawing.Point.Empty, p4  = System.Drawing.Point.Empty,
				p5  = System.Drawing.Point.Empty, p6  = System.Drawing.Point.Empty,
				gp4 = System.Drawing.Point.Empty, gp6 = System.Drawing.Point.Empty ;
            System.Drawing.Point[] parr ;
            System.Drawing.Point[] garr ;

			if ( _values == null || _values.Length - 1 < 2 )
				return ;

			// The palette always has 9 entries; when _colors is null or shorter, the remaining
			// entries keep their default value.
			System.Array.Resize( ref colors, 9 ) ;
			if ( _colors != null ) {
				for (i = 0; i < _colors.Length; i++) {
					colors[ i ] = _colors[ i ] ;
				}
			}

			if (_values.Length - 1 - 2 > colors.Length-1)
				cnt = colors.Length - 1 + 2;
			else
				cnt = _values.Length-1;

			total      = 0 ;
			min_value  = _values[ 0 ] ;
			max_value  = _values[ 1 ] ;

			_canvas.CanvasPen.Color = DRAROVEL_Color.Black ;
			_canvas.CanvasPen.Width = 1 ;

			switch ( _style ) {
				case DRAROVEL_ChartStyle.Pie :
					for (i = 2; i <= cnt; i++)
					{
						if( _values[i] >= GIS_HALF_MAX_DOUBLE )
						{}
						else if( _values[i] > 0 )
						{
							total += _values[i];
						}
					}
					angle_last                    = Math.PI / -2.0 ;
          pt_start.X = (int)(_center.X + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Cos(angle_last))) ;
          pt_start.Y = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Sin(angle_last))) ;
					pt_last                       = pt_start ;
					_canvas.CanvasPen.Style = DRAROVEL_PenStyle.Solid ;
				  break;
				case DRAROVEL_ChartStyle.Bar :
					bar_id = 0 ;
					for ( i = 2; i <= cnt; i++ )
					{
						tmp = _values[ i ] ;
						if( Math.Abs( tmp ) >= GIS_HALF_MAX_DOUBLE )
						{}
						else
						{
							if( tmp > 0 ) {
								if( tmp > max_value ) max_value = tmp ;
							}
							else if( tmp < min_value )  min_value = tmp;
							++bar_id ;
						}
					}
					minmax = (Math.Abs( min_value ) + max_value) ;
					if( minmax == 0 )
						return ;

					if( bar_id == 0 )
						return ;
					bar_gap                    = (int)LorlaRel.RTL.__Global.RoundS( 1.0 * _size / bar_id * 1/5.0 ) ;
					bar_width                  = (int)LorlaRel.RTL.__Global.RoundS( 1.0 * _size / bar_id - bar_gap ) ;
					pt_start.X = _center.X - _size/ 2 ;
					pt_start.Y = (int)(_center.Y + _size/2 + LorlaRel.RTL.__Global.RoundS( min_value / minmax * _size )) ;
					_canvas.CanvasPen.Style = DRAROVEL_PenStyle.Solid ;

					_canvas.CanvasDrawLine( _center.X - _size/ 2 - bar_gap, pt_start.Y,
											_center.X + _size/ 2 + bar_gap,  pt_start.Y);

					if( bar_width > 3 ) {
						_canvas.CanvasPen.Style = DRAROVEL_PenStyle.Solid;
					}
					else {
						_canvas.CanvasPen.Style = DRAROVEL_PenStyle.Clear;
					}
					break ;
			}

			bar_id = 0 ;
			for ( i = 2; i <= cnt; i++ )
			{
				_canvas.CanvasBrush.Color = colors[ i-2 ] ;

				if( colors[i-2].ARGB == DRAROVEL_Color.None.ARGB  ) {
					_canvas.CanvasBrush.Style = DRAROVEL_BrushStyle.Clear ;
				}
				else {
					_canvas.CanvasBrush.Style = DRAROVEL_BrushStyle.Solid ; 
				}

				if( _values[i] >= GIS_HALF_MAX_DOUBLE )
				{}
				else
				{
				 switch ( _style ) {
					case DRAROVEL_ChartStyle.Pie:
						// An opaque white colour hides its value: the slice is not drawn and the
						// angle does not advance, so the next slice starts where the previous one
						// ended.
						if ( !(( colors[ i-2 ].A == 255 ) && 
							   ( colors[ i-2 ].R == 255 ) && 
							   ( colors[ i-2 ].G == 255 ) &&
							   ( colors[ i-2 ].B == 255 ) ) ) {
							angle_arc                  = ( _values[ i ] / total ) * ( Math.PI * 2 ) ;
							angle                      = angle_last + angle_arc ;

							pt_start                   = pt_last ;

							if ( i == cnt ) {
          pt_last.X = (int)(_center.X + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Cos(2.0 * Math.PI + Math.PI / -2.0))) ;
          pt_last.Y = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Sin(2.0 * Math.PI + Math.PI / -2.0))) ;
							}
							else {
          pt_last.X = (int)(_center.X + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Cos(angle))) ;
          pt_last.Y = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Sin(angle))) ;
							}

          t1.X  = (int)(_center.X + LorlaRel.RTL.__Global.RoundS((_size/ 2.0) * LorlaRel.RTL.__Global.Cos(angle_last))) ;
          t1.Y  = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS((_size/ 2.0) * LorlaRel.RTL.__Global.Sin(angle_last))) ;
          t2.X  = (int)(_center.X + LorlaRel.RTL.__Global.RoundS((_size/ 2.0) * LorlaRel.RTL.__Global.Cos(angle))) ;
          t2.Y  = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS((_size/ 2.0) * LorlaRel.RTL.__Global.Sin(angle))) ;

          p1.X  = (int)(_center.X + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Cos(angle_last))) ;
          p1.Y  = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Sin(angle_last))) ;
          p2.X  = (int)(_center.X + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Cos(angle_last+(angle_arc/2)))) ;
          p2.Y  = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Sin(angle_last+(angle_arc/2)))) ;
          p3.X  = (int)(_center.X + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Cos(angle))) ;
          p3.Y  = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS(_size * LorlaRel.RTL.__Global.Sin(angle))) ;

          p4.X  = (int)(_center.X + LorlaRel.RTL.__Global.RoundS((_size + 10) * LorlaRel.RTL.__Global.Cos(angle_last))) ;
          p4.Y  = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS((_size + 10) * LorlaRel.RTL.__Global.Sin(angle_last))) ;
          p5.X  = (int)(_center.X + LorlaRel.RTL.__Global.RoundS((_size + 10) * LorlaRel.RTL.__Global.Cos(angle_last+(angle_arc/2)))) ;
          p5.Y  = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS((_size + 10) * LorlaRel.RTL.__Global.Sin(angle_last+(angle_arc/2)))) ;
          p6.X  = (int)(_center.X + LorlaRel.RTL.__Global.RoundS((_size + 10) * LorlaRel.RTL.__Global.Cos(angle))) ;
          p6.Y  = (int)(_center.Y + LorlaRel.RTL.__Global.RoundS((_size + 10) * LorlaRel.RTL.__Global.Sin(angle))) ;

							gp4.X = p1.X; gp4.Y = p1.Y ;
							gp6.X = p3.X; gp6.Y = p3.Y ;

                            parr = new System.Drawing.Point[] { t1, t2, _center };
                            _canvas.CanvasDrawPolygon(parr);

                            garr = new System.Drawing.Point[] { p1, p2, p3, p6, p5, p4 };
                            _canvas.CanvasDrawPolygon(garr);

							_canvas.CanvasBrush.Style = DRAROVEL_BrushStyle.Clear ;

							_canvas.CanvasDrawLine( t1.X, t1.Y, p6.X, p6.Y ) ;
							_canvas.CanvasDrawLine( t1.X, t1.Y, p1.X, p1.Y ) ;
							_canvas.CanvasDrawLine( t2.X, t2.Y, p3.X, p3.Y ) ;
							_canvas.CanvasDrawLine( t2.X, t2.Y, p6.X, p6.Y ) ;
                          
							_canvas.CanvasDrawArc( p1.X, p1.Y, p3.X - p1.X, p3.Y - p1.Y, p2.X, p2.Y, p5.X, p5.Y ) ;

							_canvas.CanvasDrawLine( p6.X, p6.Y, gp6.X- 10, gp6.Y- 10 ) ;
							_canvas.CanvasDrawLine( p1.X, p1.Y, gp4.X+ 10, gp4.Y+ 10 ) ;
							_canvas.CanvasDrawLine( p3.X, p3.Y, gp6.X- 10, gp6.Y- 10 ) ;
							_canvas.CanvasDrawLine( p6.X, p6.Y, gp6.X- 10, gp6.Y- 10 ) ;

							angle_last = angle ;
						}
					  break ;
					case DRAROVEL_ChartStyle.Bar:
						// An opaque white colour also hides a bar, but bar_id still advances
						// below, so its slot stays empty and later bars keep their places.
						if ( !(( colors[ i-2 ].A == 255 ) && 
							   ( colors[ i-2 ].R == 255 ) && 
							   ( colors[ i-2 ].G == 255 ) &&
							   ( colors[ i-2 ].B == 255 ) ) ) {
							tmp                        = _values[ i ] ;
							if( tmp > 0 )
								pt_bar.Y                 = (int)(_center.Y + _size/2
														   + LorlaRel.RTL.__Global.RoundS( min_value / minmax * _size )
														   - LorlaRel.RTL.__Global.RoundS( tmp / minmax * _size ));
							else
								pt_bar.Y                 = (int)(_center.Y + _size/2
														   + LorlaRel.RTL.__Global.RoundS( min_value / minmax * _size )) ;
							pt_bar.X = (int)(_center.X - _size/2 + (bar_id ) * (bar_width + bar_gap)) ;
							var barSize = new Size( bar_width,
											(int)LorlaRel.RTL.__Global.RoundS( Math.Abs(tmp) / minmax * _size )) ;
							_canvas.CanvasDrawRectangle( LorlaRel.RTL.__Global.Rect( pt_bar.X, pt_bar.Y, pt_bar.X+barSize.Width, pt_bar.Y+barSize.Height ) ) ;
						}
						bar_id++ ;

					  break;
				  }
				 }
			}
		}

		/// <summary>
		/// List of currently supported Coordinate System units.
		/// </summary>
		/// <returns>
		/// List of currently supported Coordinate System units.
		/// </returns>
		public static DRAROVEL_CSUnitsList CSUnitsList()
		{
			// The lists created without a lock can be created twice when first called from several
			// threads at once.
			if ( csUnitsList == null )
				csUnitsList = new DRAROVEL_CSUnitsList() ;
			return csUnitsList  ;
		}

		/// <summary>
		/// List of currently supported Prime Meridian.
		/// </summary>
		/// <returns>
		/// List of currently supported Prime Meridian.
		/// </returns>
		public static DRAROVEL_CSPrimeMeridianList CSPrimeMeridianList()
		{
			DRAROVEL_ThreadClass conn ;
			// Double-checked creation: the second test inside the lock stops a second thread from
			// replacing a list that another thread has just created.
			if ( csPrimeMeridianList == null )	{
				conn = new DRAROVEL_ThreadClass () ;
			  try {
				conn.LockThread() ;
			  try {
				if ( csPrimeMeridianList == null )
					csPrimeMeridianList = new DRAROVEL_CSPrimeMeridianList() ;
			  } finally {
				conn.UnlockThread() ;
			  }
			  } finally {
				object obj = conn ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			  }
			}
			return csPrimeMeridianList  ;
		}

		/// <summary>
		/// List of currently supported Ellipsoids.
		/// </summary>
		/// <returns>
		/// List of currently supported Ellipsoids.
		/// </returns>
		public static DRAROVEL_CSEllipsoidList CSEllipsoidList()
		{
			DRAROVEL_ThreadClass conn ;
			if ( csEllipsoidList == null ) {
				conn = new DRAROVEL_ThreadClass() ;
			  try {
				conn.LockThread() ;
			  try {
				if ( csEllipsoidList == null )
					csEllipsoidList = new DRAROVEL_CSEllipsoidList () ;
			  } finally {
				conn.UnlockThread();
			  }
			  } finally {
				object obj = conn ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			  }
			}
			return csEllipsoidList  ;
		}

		/// <summary>
		/// List of currently supported Transform methods and projections.
		/// </summary>
		/// <returns>
		/// List of currently supported Transform methods and projections.
		/// </returns>
		public static DRAROVEL_CSTransformList CSTransformList()
		{
			DRAROVEL_ThreadClass conn ;
			if ( csTransformList == null ) {
				conn = new DRAROVEL_ThreadClass() ;
			  try {
				conn.LockThread() ;
			  try {
				if ( csTransformList == null )
					csTransformList = new DRAROVEL_CSTransformList() ;
			  } finally {
				conn.UnlockThread() ;
			  }
			  } finally {
				object obj = conn ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			  }
			}
			return csTransformList ;
		}

		/// <summary>
		/// List of currently supported Datums.
		/// </summary>
		/// <returns>
		/// List of currently supported Datums.
		/// </returns>
		public static DRAROVEL_CSDatumList CSDatumList()
		{
			DRAROVEL_ThreadClass conn ;
			if ( csDatumList == null ) {
				conn = new DRAROVEL_ThreadClass() ;
			  try {
				conn.LockThread() ;
			  try {
				if ( csDatumList == null )
					csDatumList = new DRAROVEL_CSDatumList() ;
			  } finally {
				conn.UnlockThread() ;
			  }
			  } finally {
				object obj = conn ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			  }
			}
			return csDatumList  ;
		}

		/// <summary>
		/// List of currently supported Areas.
		/// </summary>
		/// <returns>
		/// List of currently supported Areas.
		/// </returns>
		public static DRAROVEL_CSAreaList CSAreaList()
		{
			DRAROVEL_ThreadClass conn ;
			if ( csAreaList == null ) {
				conn = new DRAROVEL_ThreadClass() ;
			  try {
				conn.LockThread() ;
			  try {
				if ( csAreaList == null )
					csAreaList = new DRAROVEL_CSAreaList() ;
			  } finally {
				conn.UnlockThread() ;
			  }
			  } finally {
				object obj = conn ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			  }
			}
			return csAreaList  ;
		}

		/// <summary>
		/// List of all known MapInfo Ellipsoid identifiers.
		/// </summary>
		/// <returns>
		/// List of all known MapInfo Ellipsoid identifiers.
		/// </returns>
		public static DRAROVEL_CSMapinfoEllipsoidMap CSMapinfoEllipsoidMap()
		{
			if ( csMapinfoEllipsoidMap == null )
				csMapinfoEllipsoidMap = new DRAROVEL_CSMapinfoEllipsoidMap() ;
			return csMapinfoEllipsoidMap ;
		}

		/// <summary>
		/// List of all known MapInfo Projection identifiers.
		/// </summary>
		/// <returns>
		/// List of all known MapInfo Projection identifiers.
		/// </returns>
		public static DRAROVEL_CSMapinfoProjectionsMap CSMapinfoProjectionsMap()
		{
			if ( csMapinfoProjectionsMap == null )
				csMapinfoProjectionsMap = new DRAROVEL_CSMapinfoProjectionsMap() ;
			return csMapinfoProjectionsMap ;
		}

		/// <summary>
		/// List of all known MapInfo Datum identifiers.
		/// </summary>
		/// <returns>
		/// List of all known MapInfo Datum identifiers.
		/// </returns>
		public static DRAROVEL_CSMapinfoDatumsMap CSMapinfoDatumsMap()
		{
			if ( csMapinfoDatumsMap == null )
				csMapinfoDatumsMap = new DRAROVEL_CSMapinfoDatumsMap();
			return csMapinfoDatumsMap ;
		}

		/// <summary>
		/// List of all known MapInfo esriUnit identifiers.
		/// </summary>
		/// <returns>
		/// List of all known MapInfo esriUnit identifiers.
		/// </returns>
		public static DRAROVEL_CSMapinfoUnitsMap CSMapinfoUnitsMap()
		{
			if ( csMapinfoUnitsMap == null )
				csMapinfoUnitsMap = new DRAROVEL_CSMapinfoUnitsMap() ;
			return csMapinfoUnitsMap ;
		}

		/// <summary>
		/// List of all known MapInfo VERT_CS_UNIT identifiers.
		/// </summary>
		/// <returns>
		/// List of all known MapInfo VERT_CS_UNIT identifiers.
		/// </returns>
		public static DRAROVEL_CSMapinfoUnits2Map CSMapinfoUnits2Map()
		{
			if ( csMapinfoUnits2Map == null )
				csMapinfoUnits2Map = new DRAROVEL_CSMapinfoUnits2Map() ;
			return csMapinfoUnits2Map ;
		}

		/// <summary>
		/// List of all known projection algorithms.
		/// </summary>
		/// <returns>
		/// List of all known projection algorithms.
		/// </returns>
		public static DRAROVEL_CSProjList CSProjList()
		{
			DRAROVEL_ThreadClass conn ;
			if ( csProjList == null ) {
				conn = new DRAROVEL_ThreadClass() ;
			  try {
				conn.LockThread() ;
			  try {
				if ( csProjList == null )
					csProjList = new DRAROVEL_CSProjList() ;
			  } finally {
				conn.UnlockThread() ;
			  }
			  } finally {
				object obj = conn ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			  }
			}
			return csProjList ;
		}

		/// <summary>
		/// List of all known geographic coordinate systems.
		/// </summary>
		/// <returns>
		/// List of all known geographic coordinate systems.
		/// </returns>
		public static DRAROVEL_CSGeographicCoordinateSystemList CSGeographicCoordinateSystemList()
		{
			DRAROVEL_ThreadClass conn ;
			if ( csGeographicCoordinateSystemList == null ) {
				conn = new DRAROVEL_ThreadClass() ;
			  try {
				conn.LockThread() ;
			  try {
				if ( csGeographicCoordinateSystemList == null )
					csGeographicCoordinateSystemList = new DRAROVEL_CSGeographicCoordinateSystemList() ;
			  } finally {
				conn.UnlockThread() ;
			  }
			  } finally {
				object obj = conn ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			  }
			}
			return csGeographicCoordinateSystemList ;
		}

		/// <summary>
		/// List of all known projected coordinate systems.
		/// </summary>
		/// <returns>
		/// List of all known projected coordinate systems.
		/// </returns>
		public static DRAROVEL_CSProjectedCoordinateSystemList CSProjectedCoordinateSystemList()
		{
			DRAROVEL_ThreadClass conn ;
			if ( csProjectedCoordinateSystemList == null ) {
				conn = new DRAROVEL_ThreadClass() ;
			  try {
				conn.LockThread() ;
			  try {
				if ( csProjectedCoordinateSystemList == null )
					csProjectedCoordinateSystemList = new DRAROVEL_CSProjectedCoordinateSystemList() ;
			  } finally {
				conn.UnlockThread() ;
			  }
			  } finally {
				object obj = conn ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			  }
			}
			return csProjectedCoordinateSystemList ;
		}

		/// <summary>
		/// Global instance of 'unknown' coordinate system.
		/// </summary>
		/// <returns>
		/// Global instance of 'unknown' coordinate system.
		/// </returns>
		public static DRAROVEL_CSUnknownCoordinateSystem CSUnknownCoordinateSystem()
		{
			DRAROVEL_ThreadClass conn ;
			if ( csUnknownCoordinateSystem == null ) {
				conn = new DRAROVEL_ThreadClass() ;
			  try {
				conn.LockThread() ;
			  try {
				if ( csUnknownCoordinateSystem == null )
					csUnknownCoordinateSystem = new DRAROVEL_CSUnknownCoordinateSystem(0, "UNKNOWN") ;
			  } finally {
				conn.UnlockThread() ;
			  }
			  } finally {
				object obj = conn ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			  }
			}
			return csUnknownCoordinateSystem ;
		}

		/// <summary>
		/// Draw Arc label in virtual space.
		/// </summary>
		/// <param name="_original">
		/// original Shape;
		/// </param>
		/// <param name="_truncated">
		/// truncated Shape;
		/// </param>
		/// <param name="_part">
		/// current part;
		/// </param>
		/// <param name="_label">
		/// label to be drawn;
		/// </param>
		/// <param name="_tiled">
		/// label is a part of tiling;
		/// </param>
		/// <param name="_savePoints">
		/// if true, then save points into _points
		/// </param>
		/// <param name="_points">
		/// virtual points of text box bounds
		/// </param>
		/// <returns>
		/// True if line label was drawn correctly.
		/// </returns>
        public static bool GisDrawArcLabel(Object _original, Object _truncated, int _part, string _label, bool _tiled, bool _savePoints, ref System.Drawing.Point[] _points)
		{
			T_arcLabel _worker;
			int
				pcount, newsize,
				i ;
			bool result = false ;

			// An empty label is never drawn and never registered as a duplicate; the method
			// reports false.
			if ( LorlaRel.RTL.__Global.IsStringEmpty( _label ) ) {
				return result ;
			}

			// Tiled labels skip the duplicate check, so each tile can repeat the same text.
			if ( !_tiled && !( _original as DRAROVEL_ShapeArc).Params.Labels.Duplicates )
				if ( (_original as DRAROVEL_ShapeArc).Layer.Viewer.Ref.LabelsReg.IsDuplicated( _label ) ) {
					return result ;
				}

			// Both shapes are cast to DRAROVEL_ShapeArc; other shape types reach the renderer as null.
			_worker = new T_arcLabel ( _original as DRAROVEL_ShapeArc, _truncated as DRAROVEL_ShapeArc, _part, _label, _tiled, _savePoints ) ;
		  try {
			result = _worker.DrawLabel() ;
			// New text-box points are appended after any points already in _points, so one array
			// can collect the bounds of several labels. For example, 4 existing points plus 4 new
			// ones give an array of 8 with the new ones at indices 4 to 7.
			if ( _savePoints ) {
				pcount = ( _worker.Points == null ) ? 0 : _worker.Points.Length ;
				if ( pcount > 0 ) {
					newsize = ( ( _points == null ) ? 0 : _points.Length ) + pcount ;
					System.Array.Resize ( ref _points, newsize ) ;
					for ( i=0; i <= pcount-1; i++) {
						_points [ newsize-pcount + i ] = _worker.Points [ i ] ;
					}
				}
			}
		  } finally {
			object obj = _worker ;
			// The renderer is released even when Draw throws, and only after its Points have been
			// copied out.
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
		}
		return result ;
		}



		/// <summary>
		/// Decompress the passed data into another destination buffer.
		/// </summary>
		/// <param name="_source">
		/// input buffer;
		/// </param>
		/// <param name="_offset">
		/// begining of input buffer;
		/// </param>
		/// <param name="_size">
		/// size of input buffer;
		/// </param>
		/// <param name="_output">
		/// output buffer (if length below, new buffer will be created);
		///</param>
		/// <param name="_length">
		/// uncompress size;
		/// </param>
        public static void DecompressDeflateBuffer(byte[] _source, int _offset, int _size, ref byte[] _output, ref int _length)
		{
            // The input bytes are copied into a separate memory stream because
            // DecompressDeflateStream rewinds its source to position 0.
            System.IO.Stream istream = new DRAROVEL_MemoryStream();
            System.IO.Stream ostream = null;
            try
            {
                istream.Write(_source, _offset, _size);
                ostream = DecompressDeflateStream(istream);
            
            // The caller's buffer is reused when it is large enough; it is only reallocated when
            // too small, so it can be longer than the data and _length gives the valid byte count.
            if ((_output == null ? 0 : _output.Length) < ostream.Size())
				{
              int size = (int)ostream.Size();
              System.Array.Resize(ref _output, size);
				}
              ostream.Seek(0, SeekOrigin.Begin);
              ostream.Read(_output, (int)ostream.Size());
              _length = (int)ostream.Size();
            }
            finally
            {
                object obj = ostream;
                // Both temporary streams are released even when decompression or copying throws.
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                obj = istream;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
        }
		}

		/// <summary>
		/// Comress the given stream using Deflate.
		/// </summary>
		/// <param name="_source">
		/// input stream.
		/// </param>
		/// <returns>
		/// created output stream.
		/// </returns>
        public static System.IO.Stream CompressDeflateStream( System.IO.Stream _source )
		{
			System.IO.Stream result   ;
			TZCompressionStream comp   ;
			int
				size       ;
			byte []
				buffer     ;
			buffer = null;

			result = new DRAROVEL_MemoryStream();
			comp = new TZCompressionStream ( result ) ;
		  try {
				System.Array.Resize<System.Byte> ( ref buffer, 8192 ) ;
				do {
					// Reading starts at the source's current position; the source is not rewound
					// here.
					size = _source.Read ( buffer, 0, buffer.Length  ) ;
					if ( size > 0 )
						comp.Write ( buffer, 0, (int)size ) ;
				} while ( size != 0 )                           ;
		  } finally {
              object obj = comp ;
              // The compression stream is released before the result is returned; the result
              // stream stays open for the caller, and its position is not reset.
              LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
		  }
		  return result ;
	    }

		/// <summary>
		/// Unzip specified ZIP file and return the first (or the desired) stream in it.
		/// </summary>
		/// <param name="_path">
		/// zip file path
		/// </param>
		/// <param name="_name">
		/// if set, then which file from zip should be read? If empty the first
		/// file will to be read regardless of its name. Otherwise only with
		/// extension will be searched;
		/// </param>
		/// <returns>
		/// entry's contents converted into stream 
		/// </returns>
		public static System.IO.Stream DecompressZipFile( String _path, String _name )
		{
			ZipArchive    oZip    ;
			System.IO.Stream           oStream =  null ;
			// The result is an empty stream when the archive has no entries. After CopyTo its
			// position is at the end, so callers must rewind it before reading.
			System.IO.Stream           result  =  new System.IO.MemoryStream() ;
			int i, foundExt ;
			String exp ;

			oZip = ZipFile.OpenRead( _path ) ;
			try {
				if( ( oZip != null ) &&  ( oZip.Entries.Count > 0 ) ) {
					if ( LorlaRel.RTL.__Global.IsStringEmpty( _name ) ) {
						oStream = oZip.Entries[0].Open() ;
						oStream.CopyTo( result ) ;
					} else {
						oStream = null ;
						exp = GetFileExt( _name );
                        foundExt = -1 ;
						for ( i=0; i <= oZip.Entries.Count-1; i++ ) {
							// An entry whose full name matches _name wins at once and ends the
							// search.
							if(
								LorlaRel.RTL.__Global.CompareText( oZip.Entries[i].FullName, _name ) == 0
							) {
								oStream = oZip.Entries[i].Open() ;
								oStream.CopyTo( result ) ;
								break ;
							}
							// Only the first entry with the same extension is remembered, as a
							// fallback for when no name matches.
							if( ( foundExt == -1 ) && ( LorlaRel.RTL.__Global.CompareText( GetFileExt( oZip.Entries[i].FullName ), exp ) == 0 ) ) {
								foundExt = i ;
							}
						}
						if ( oStream == null ) {
							// With neither a name nor an extension match, the first entry is
							// returned rather than nothing.
							if ( foundExt == -1 )
								foundExt = 0 ;
							oStream = oZip.Entries[foundExt].Open() ;
							oStream.CopyTo( result ) ;
						}
					}
				}
			} finally {
				object obj = oZip ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			}
			return result ;
		}

        /// <summary>
        /// Unzip specified zip file.
        /// </summary>
        /// <param name="_path">
        /// path to the file.
        /// </param>
        /// <returns>
        /// Resulting MemoryStream.
        /// </returns>
        public static System.IO.Stream DecompressZipFile( String _path )
        {
            // An empty name selects the first entry of the archive.
            return DecompressZipFile ( _path , "" ) ;
        }
    }
}
