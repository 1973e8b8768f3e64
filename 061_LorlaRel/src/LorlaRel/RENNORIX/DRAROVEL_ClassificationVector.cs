using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Description of a vector layer classification.
	/// </summary>
	public class DRAROVEL_ClassificationVector : DRAROVEL_ClassificationAbstract
	{
		#region Internal

			/// <summary>
			/// Upper bound on class count, returned by getDefaultNumClasses.
			/// </summary>
			internal const int
								MAX_CLASSES        = 256         ,
								DEFAULT_START_SIZE = 1          ,
								DEFAULT_END_SIZE   = 480
								;
			/**
			 * Shape type used for vector classification.
			 */
			internal DRAROVEL_ShapeType FShapeType ;

			/**
			 * Symbols starting size in pixels
			 * The min size of a point symbol in pixels (the bin with the smallest numeric values only).
			 * The line width of a line in pixels (the bin with the smallest numeric values only ).
			 * The line width of a polygon outline in pixels (the bin with the smallest numeric values only.)
			 */
			internal int FStartSize ;

			/**
			 * Ending symbols size in pixels
			 * The max size of a point symbol in pixels (the bin with the largest numeric values only)
			 * The line width of a line in pixels (the bin with the largest numeric values only)
			 * The line width of a polygon outline in pixels (the bin with the largest numeric values only)
			 */
			internal int FEndSize ;

			/**
			 * The name of field added to shapes during classification.
			 * This field will contain classification ranges index.
			 */
			internal string FClassIdField ;

			/**
			 * Vector render type.
			 */
			internal DRAROVEL_ClassificationRenderType FRenderType ;

			/**
			 * Default marker color.
			 */
			internal DRAROVEL_Color FMarkerColor ;

			/**
			 * Default line color.
			 */
			internal DRAROVEL_Color FLineColor ;

			internal DRAROVEL_Color FAreaColor ;

			/**
			 * Default marker outline color.
			 */
			internal DRAROVEL_Color FMarkerOutlineColor ;

			/**
			 * Default line outline color.
			 */
			internal DRAROVEL_Color FLineOutlineColor ;

			internal DRAROVEL_Color FAreaOutlineColor ;

			/**
			 * Default point symbol size.
			 */
			internal int FMarkerSize ;

			/**
			 * Default line width.
			 */
			internal int FLineWidth ;

			/**
			 * Default point symbol outline width.
			 */
			internal int FMarkerOutlineWidth ;

			/**
			 * Default line outline width.
			 */
			internal int FLineOutlineWidth ;

			/**
			 * Default polygon outline width.
			 */
			internal int FAreaOutlineWidth ;

			internal void setClassId (
								 string _query ,
					  int       _classIndex
			) {
				DRAROVEL_Shape shp       ;
				// Visits every shape in the whole world that matches the class query.
				DRAROVEL_LayerVectorEnumeratorFactory shapes = ((DRAROVEL_LayerVector)Layer).Loop(
																					 __Global.GisWholeWorld(),
																					 _query
																					) ;
				if ( shapes != null ) {
					foreach ( DRAROVEL_Shape shp_ in shapes ) {
						shp = shp_ ;

						// The shape is made editable before its field is written.
						shp.MakeEditable().SetField( FClassIdField, _classIndex ) ;
					}
				}
			}

			internal void setSectionParams (
								 DRAROVEL_ParamsList    _list ,
					  DRAROVEL_ShapeType     _shapeType ,
								 string    _query ,
								 string    _legend ,
					  DRAROVEL_Color         _color ,
					  int                _size
			) {
				DRAROVEL_ClassificationVector self=this ;

				// Always writes into the last section of the list, so the caller must add a
				// section before each call except the first.
				DRAROVEL_ParamsSectionVector section = (DRAROVEL_ParamsSectionVector)_list
										   [ _list.Count - 1 ] ;
				section.Query  = _query ;
				section.Legend = _legend ;

				bool noColor,
				     noSize ;
				// A color of None or a size of 0 means "not given" and falls back to the stored
				// default for that shape kind.
				noColor = _color  == DRAROVEL_Color   .None ;
				noSize  = _size == 0 ;

				DRAROVEL_ParamsMarker  marker;
				DRAROVEL_ParamsLine    line;
				DRAROVEL_ParamsArea    area;

				switch ( _shapeType ) {
					case DRAROVEL_ShapeType.Point       :
					case DRAROVEL_ShapeType.MultiPoint  :
						marker = section.Marker;
						switch ( FRenderType ) {
							case DRAROVEL_ClassificationRenderType.Size         :
								if ( noSize  ) ( marker.Size         ) = FMarkerSize ;
								else           ( marker.Size         ) = _size       ;
								break ;

							case DRAROVEL_ClassificationRenderType.Color        :
								if ( noColor ) ( marker.Color        ) = FMarkerColor ;
								else           ( marker.Color        ) = _color       ;
								break ;

							case DRAROVEL_ClassificationRenderType.OutlineWidth :
								if ( noSize  ) ( marker.OutlineWidth ) = FMarkerOutlineWidth ;
								else           ( marker.OutlineWidth ) = _size               ;
								break ;

							case DRAROVEL_ClassificationRenderType.OutlineColor :
								if ( noColor ) ( marker.OutlineColor ) = FMarkerOutlineColor ;
								else           ( marker.OutlineColor ) = _color              ;
								break ;
						}
						section.Marker.ShowLegend = self.ShowLegend ;
						break ;

					case DRAROVEL_ShapeType.Arc         :
						line = section.Line;
						switch ( FRenderType ) {
							case DRAROVEL_ClassificationRenderType.Size         :
								if ( noSize  ) ( line.Width        ) = FLineWidth ;
								else           ( line.Width        ) = _size      ;
								break ;

							case DRAROVEL_ClassificationRenderType.Color        :
								if ( noColor ) ( line.Color        ) = FLineColor ;
								else           ( line.Color        ) = _color     ;
								break ;

							case DRAROVEL_ClassificationRenderType.OutlineWidth :
								if ( noSize  ) ( line.OutlineWidth ) = FLineOutlineWidth ;
								else           ( line.OutlineWidth ) = _size             ;
								break ;

							case DRAROVEL_ClassificationRenderType.OutlineColor :
								if ( noColor ) ( line.OutlineColor ) = FLineOutlineColor ;
								else           ( line.OutlineColor ) = _color            ;
								break ;
						}
						section.Line.ShowLegend = self.ShowLegend ;
						break ;

					case DRAROVEL_ShapeType.Polygon     :
					case DRAROVEL_ShapeType.MultiPatch  :
						area = section.Area;
						switch ( FRenderType ) {
							// With size rendering, polygons keep their section unchanged apart
							// from query and legend, and ShowLegend is not set.
							case DRAROVEL_ClassificationRenderType.Size         : return ;

							case DRAROVEL_ClassificationRenderType.Color        :
								// Polygon fill has no default fallback: a None color leaves the
								// section's own color as it is.
								if ( !noColor ) ( area.Color        ) = _color ;
								break ;

							case DRAROVEL_ClassificationRenderType.OutlineWidth :
								if ( noSize  ) ( area.OutlineWidth ) = FAreaOutlineWidth ;
								else           ( area.OutlineWidth ) = _size             ;
								break ;

							case DRAROVEL_ClassificationRenderType.OutlineColor :
								if ( noColor ) ( area.OutlineColor ) = FAreaOutlineColor ;
								else           ( area.OutlineColor ) = _color            ;
								break ;
						}
						section.Area.ShowLegend = self.ShowLegend ;
						break ;
				}
			}
			
			internal int computeSize (
								int _index ,
					 int _count
			) {
				DRAROVEL_ClassificationVector self=this ;

				double factor ;
				factor = self.calculateColorIndex( _index, _count ) ;
				int size   ;

				// Linear blend between start and end size. Factor 0 gives FStartSize and factor 1
				// gives FEndSize. With sizes 1 and 480, factor 0.25 gives 0.75 + 120 = 120.75,
				// rounded to 121.
				size = (int)LorlaRel.RTL.__Global.RoundS(
										   ( 1 - factor ) * FStartSize +
										   (     factor ) * FEndSize
										  ) ;

				return size ;
			}

			internal string buildQuery (
								  object _classValue ,
					   bool   _last
			) {
				DRAROVEL_ClassificationVector self=this ;

				string op, fieldName ;
				string fmt, val ;

				Internal.ClassBreak cls = _classValue as Internal.ClassBreak;

				fieldName = __Global.GisNormalizedSQLName( fTarget ) ;

				string res ;
				if ( fMethod  == DRAROVEL_ClassificationMethod.Unique ) {
					if ( self.isStringField( fTarget ) ) {
						fmt = "%s = '%s'" ;
						val = LorlaRel.RTL.__Global.VarToString( ( cls ).Unique  ) ;
						// Single quotes are doubled so the value stays one SQL string literal,
						// e.g. `it's` becomes `'it''s'`.
						if ( val != null )
							val = val.Replace( "'", "''" ) ;
					}
					else {
						fmt = "%s = %s" ;
						// Numbers are written with a dot decimal separator whatever the current
						// culture.
						val = LorlaRel.RTL.__Global.DotFloatToStr( ( LorlaRel.RTL.__Global.VarToDouble( ( cls ).Unique  ) ) ) ;
					}
					res = LorlaRel.RTL.__Global.Format( fmt, new object[] { fieldName, val } ) ;
				}
				else {
					// Lower bound inclusive, upper bound exclusive. For example, `VALUE >= 0 AND
					// VALUE < 10` for every class but the last, and `VALUE >= 10 AND VALUE <= 20`
					// for the last.
					fmt = "%s >= %s AND %s %s %s" ;
					op = "<" ;
					if ( _last ) {
						op = "<=" ;
					}
					res = LorlaRel.RTL.__Global.Format( fmt, new object[] { fieldName, LorlaRel.RTL.__Global.DotFloatToStr( cls.GetClass().X  ), fieldName, op, LorlaRel.RTL.__Global.DotFloatToStr( cls.GetClass().Y  ) } ) ;
				}

				return res;
			}

			internal bool isStringField (
								 string _name
			) {
				DRAROVEL_LayerVector         lv = (DRAROVEL_LayerVector)Layer ;
				int                      fieldIndex   ;
				fieldIndex = lv.FindField( fTarget ) ;
				bool res ;

				// Field indices below 100000 address regular fields; indices from 100000 upward
				// address virtual fields, offset by 100000.
				if ( fieldIndex < 100000 ) res = lv.Fields[ fieldIndex ].FieldType == DRAROVEL_FieldType.String ;
				else                       res = lv.FieldsVirtual[ fieldIndex - 100000 ].FieldType == DRAROVEL_FieldType.String ;

				return res ;
			}

			internal override bool classify (
										  DRAROVEL_ParamsList    _params,
									 bool           _discreteRamp
			) {
				DRAROVEL_ClassificationVector self=this ;

				bool    updateIds, first, last ;
				object              cls       ;
				string       query, legend    ;
				DRAROVEL_Color  color      ;
				int      size    ;
				DRAROVEL_ShapeType shpType  ;
				bool res = false ;

				DRAROVEL_LayerVector lv = (DRAROVEL_LayerVector)Layer;
				// Class ids are written only when a field name is set and that field already
				// exists; no field is created here.
				updateIds = !LorlaRel.RTL.__Global.IsStringEmpty(FClassIdField) && lv.FindField(FClassIdField) >= 0;
				shpType  = self.ShapeType;
				// Unknown shape type falls back to the layer's default shape type.
				if (shpType== DRAROVEL_ShapeType.Unknown ) {
					shpType = lv.DefaultShapeType;
				}

				_params.Clear() ;

				first = true;
				// Unique classification fills the section left by Clear with an empty query and
				// the "other" legend as a catch-all. Classes then start in added sections.
				if ( fMethod == DRAROVEL_ClassificationMethod.Unique ) {
					query  = "";
					legend = __Global.GIS_RS_LEGEND_OTHER;
					color  = DRAROVEL_Color.None ;
					size   = 0;
					self.setSectionParams( _params, shpType, query, legend, color, size ) ;
					first = false;
				}

				int cnt = classBreaks.Count ;
				// With no classes the result is false, though the unique catch-all section has
				// already been written.
				if ( cnt == 0 ) return res;

				int hi ;
				int idx ;
				hi = cnt - 1 ;
				idx = 0;
				if ( idx <= ( hi ) )
				{
					hi = hi + 1 ;

					do {
						last = idx == cnt - 1 ;

						if ( !first ) {
							_params.Add() ;
						}

						cls = classBreaks[idx] ;
						// When isClassEmpty reports true for a class, no query, style or id is written for
						// it.
						if ( self.isClassEmpty( cls ) )
						{
						}
						else
						{
							// For range classes, `last` turns the upper bound inclusive, so the
							// largest value falls into the final class instead of matching no
							// query.
							query  = self.buildQuery( cls, last ) ;
							legend = self.getClassLabel( cls, first, last ) ;
							color  = self.getClassColor( idx, cnt, _discreteRamp ) ;
							size   = self.computeSize( idx, cnt ) ;
							self.setSectionParams ( _params, shpType, query, legend, color, size ) ;

							if (first) {
								first = false;
							}

							if (updateIds) {
								// The id written is the class index in classBreaks. It is not the section
								// index, which is one higher for unique classification.
								self.setClassId(query, idx);
							}
						}

						idx ++ ;
					} while ( !( idx == hi ) ) ;
				}
				// True whenever at least one class exists, even if every class was skipped.
				res = true;

				return res ;
			}

			internal override void calculateKMeansSpatial (
					 )
			{
				DRAROVEL_ClassificationVector self=this ;

				T_KMeansData     data        ;
				double[][] points = default( double[][] ) ;
				int[]      clusters  = default( int[]      ) ;

				T_KMeansData tmp = new T_KMeansData();
				data = tmp;

				data.Owner   = this ;

				clusters  = null ;
				fShowLegend = false ;
				data.Layer = (DRAROVEL_LayerVector)Layer ;
				// The same field name is read by prepareData and is later created, if absent, and
				// filled with cluster numbers by applyClusters.
				fTarget  = "KMEANS_ID" ;
				// Clearing the id field keeps classify from tagging shapes with class numbers.
				FClassIdField    = "" ;
				points  = prepareData( ref data ) ;
				if ( self.Bdd( points,ref clusters ) ) {
					applyClusters( ref data,clusters ) ;
				}
				else
				{
					self.addClass( double.NaN, double.NaN, 0, 0 ) ;
				}
			}

			/// <summary>
			///   Runs K-means over the prepared points with the current number of classes.
			/// </summary>
			/// <returns>
			///   True when the clustering ends without fault; then _clusters holds the cluster
			///   number of each point.
			/// </returns>
			internal bool Bdd (
					   double[][] _points ,
					   ref int[]  _clusters
					 )
			{
				T_KMeans km ;

				km = new T_KMeans( _points ) ;
				if ( !km.Run( NumClasses, KMEANS_MAX_ITERATIONS ) )
				  return false ;

				_clusters = km.Clusters ;
				return true ;
			}

			// The original iteration limit is lost; this cap is this build's choice.
			internal const int KMEANS_MAX_ITERATIONS = 100 ;

			internal override int getDefaultNumClasses (
					 )
			{
				int res        ;
				res = MAX_CLASSES ;
				return res;
			}

		#endregion // Internal

		#region Public

			/// <summary>
			///   Constructor.
			/// </summary>
			/// <param name="_layer">
			///   vector layer base of a classification
			/// </param>
			public DRAROVEL_ClassificationVector (
											   DRAROVEL_LayerVector _layer
			)
			{
				avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
				global::Internal.cc6.VTki();

				doCreate( _layer ) ;

				FShapeType    = DRAROVEL_ShapeType.Unknown          ;
				FClassIdField      ="" ;
				FStartSize = 1;
				FEndSize = DEFAULT_END_SIZE ;
				FRenderType = DRAROVEL_ClassificationRenderType.Color ;

				// A fresh section supplies the default colors and widths. It is freed in `finally`
				// even if reading a value throws.
				DRAROVEL_ParamsSectionVector section = new DRAROVEL_ParamsSectionVector();
				try {
					FMarkerColor  = ( section.Marker.Color ) ;
					FLineColor  = ( section.Line.Color ) ;
					FAreaColor  = ( section.Area.Color ) ;
					FMarkerOutlineColor  = ( section.Marker.OutlineColor ) ;
					FLineOutlineColor  = ( section.Line.OutlineColor ) ;
					FAreaOutlineColor  = ( section.Area.OutlineColor ) ;
					FMarkerSize = ( section.Marker.Size ) ;
					FLineWidth = ( section.Line.Width ) ;
					FMarkerOutlineWidth  = ( section.Marker.OutlineWidth ) ;
					FLineOutlineWidth  = ( section.Line.OutlineWidth ) ;
					FAreaOutlineWidth  = ( section.Area.OutlineWidth ) ;
				}
				finally
				{
				  object vrec = (object)section;
				  LorlaRel.RTL.__Global.FreeObject(ref vrec);
				  section = (DRAROVEL_ParamsSectionVector)vrec;
				}
			}

			/// <summary>
			///   The name of field added to shapes during classification. This field will contain
			///   classification ranges index in text and class will be created as a Unique Value.
			/// </summary>
			public string ClassIdField
			{
			  get{
				    return FClassIdField ;
			     }

			  set{
				    FClassIdField = value ;
			     }
			}

			/// <summary>
			///   Setting up a numeric value and its range associated with the classification
			///   value for Legend generation only. Works for Unique Values, EqualInterval, Quantile.
			/// </summary>
			public string Field
			{
			  get{
				    return fTarget ;
			     }

			  set{
				    fTarget = value ;
			     }
			}

			/// <summary>
			///   Minimal symbol size in pixels
			///   <list type="bullet">
			///     <item>
			///       The min size of a point symbol in pixels (the bin with the smallest
			///       numeric values only)
			///     </item>
			///     <item>
			///       The line width of a line in pixels (the bin with the smallest numeric
			///       values only )
			///     </item>
			///     <item>
			///       The line width of a polygon outline in pixels (the bin with the smallest
			///       numeric values only.)
			///     </item>
			///   </list>
			/// </summary>
			public int StartSize
			{
			  get{
				    return FStartSize ;
			     }

			  set{
				    FStartSize = value ;
			     }
			}

			/// <summary>
			///   Maximal symbol size in pixels.
			///   <list type="bullet">
			///     <item>
			///       The max size of a point symbol in pixels (the bin with the largest
			///       numeric values only)
			///     </item>
			///     <item>
			///       The line width of a line in pixels (the bin with the largest numeric
			///       values only)
			///     </item>
			///     <item>
			///       The line width of a polygon outline in pixels (the bin with the
			///       largest numeric values only)
			///     </item>
			///   </list>
			/// </summary>
			public int EndSize
			{
			  get{
				    return FEndSize ;
			     }

			  set{
				    FEndSize = value ;
			     }
			}

			/// <summary>
			///   Type of the classification renderer
			/// </summary>
			public DRAROVEL_ClassificationRenderType RenderType
			{
			  get{
				    return FRenderType ;
			     }

			  set{
				    FRenderType = value ;
			     }
			}

			/// <summary>
			///   Shape type used for vector classification.
			/// </summary>
			public DRAROVEL_ShapeType ShapeType
			{
			  get{
				    return FShapeType ;
			     }

			  set{
				    FShapeType = value ;
			     }
			}

		#endregion // Public

		#region InternalSupport

			internal static double[][] prepareData (
										  ref T_KMeansData _data
			)
			{
				int row ;

				// The row count comes from the last uid, and rows are filled in enumeration order.
				// At most this many shapes may be enumerated.
				int count = (int)_data.Layer.GetLastUid();
				bool hasField = !LorlaRel.RTL.__Global.IsStringEmpty(_data.Owner.fTarget);

				DRAROVEL_Point ptg ;
				DRAROVEL_Shape shp ;
				int i, len, hi ;
				double[][] arr = default( double[][] ) ;
				if ( hasField )
				{
					i = 0;
					len = 0;
					len = 0 ;
					if ( arr != null )
						len = arr.Length;
					if ( ( len > 0 ) && ( arr[0].Length != 3 ) )
						len = 0 ;
					System.Array.Resize<double[]>(ref  arr, ( count ) ) ;
					hi = ( count ) - 1 ;
					i = len ;
					if ( ( i ) <= ( hi ) ) {
						hi = ( hi ) + 1 ;
						for ( ; ; ) {
							// Array.Resize on a null element creates a new array, so each row gets
							// X, Y and the field value.
							System.Array.Resize<double>(ref  arr[i], ( ( int )( 3 ) ) ) ;
							i = ( i ) + 1 ;
							if ( ( i ) == ( hi ) )
								break ;
						}
					}
				}
				else
				{
					i = 0;
					len = 0;
					len = 0 ;
					if ( arr != null )
						len = arr.Length;
					if ( ( len > 0 ) && ( arr[0].Length != 2 ) )
						len = 0 ;
					System.Array.Resize<double[]>(ref  arr, ( count ) ) ;
					hi = ( count ) - 1 ;
					i = len ;
					if ( ( i ) <= ( hi ) ) {
						hi = ( hi ) + 1 ;
						for ( ; ; ) {
							// Without a field each row holds only the centroid X and Y.
							System.Array.Resize<double>(ref  arr[i], ( ( int )( 2 ) ) ) ;
							i = ( i ) + 1 ;
							if ( ( i ) == ( hi ) )
								break ;
						}
					}
				}
				row = 0 ;
				DRAROVEL_LayerVectorEnumeratorFactory shapes = _data.Layer.Loop();
				if ( shapes!= null ) {
					foreach ( DRAROVEL_Shape shp_ in shapes ) {
						shp = shp_ ;

						// Every shape is reduced to its centroid, so lines and polygons cluster by
						// their center point.
						ptg      = shp.Centroid() ;
						arr[row][0] = ptg.X ;
						arr[row][1] = ptg.Y ;
						if ( hasField )
							arr[row][2] = LorlaRel.RTL.__Global.VarToDouble( shp.GetField( _data.Owner.fTarget ) ) ;
						row ++ ;
					}
				}

				return arr ;
			}

			internal static void applyClusters (
								  ref T_KMeansData    _data ,
					   int[] _clusters
			)
			{
				if ( _data.Layer.FindField( _data.Owner.fTarget ) < 0 )
					_data.Layer.AddField( _data.Owner.fTarget, DRAROVEL_FieldType.Number, 2, 0 ) ;

				int row = 0 ;
				DRAROVEL_Shape shp ;

				DRAROVEL_LayerVectorEnumeratorFactory shapes = _data.Layer.Loop();
				if ( shapes != null ) {
					foreach ( DRAROVEL_Shape shp_ in shapes ) {
						shp = shp_ ;

						// Cluster numbers are matched to shapes by position, so this loop must
						// enumerate shapes in the same order as the loop in prepareData that built
						// the rows, and `_clusters` needs at least one entry per enumerated shape.
						shp.MakeEditable().SetField( _data.Owner.fTarget, _clusters[row] ) ;
						row ++ ;
					}
				}

				int hi ;
				int cls ;
				hi = ( (DRAROVEL_ClassificationVector)_data.Owner).NumClasses - 1 ;
				cls = 0;
				if ( cls <= ( hi ) ) {
					hi = ( hi ) + 1 ;
					do 
					{
						( (DRAROVEL_ClassificationVector)_data.Owner).addClass( cls, cls + 1, cls, 0 ) ;
						cls = ( cls ) + 1 ;
					} while ( !( cls == ( hi ) ) );
				}
			}


			/// <summary>
			/// Passed by ref so both helpers share one layer and owner.
			/// </summary>
			internal struct T_KMeansData
			{
				public DRAROVEL_LayerVector Layer ;
				public  DRAROVEL_ClassificationVector Owner ;
			}

		

		#endregion // InternalSupport

	}

	/// <summary>
	///   Description of a pixel layer classification.
	/// </summary>
	public class DRAROVEL_ClassificationPixel : DRAROVEL_ClassificationAbstract
	{
		#region Internal

			internal const int MAX_CLASSES = 256 ;
			internal const char DEFAULT_BAND = '1' ;

			internal override bool classify (
										  DRAROVEL_ParamsList    _params,
									 bool           _discreteRamp
			)
			{
				DRAROVEL_ClassificationPixel self=this ;

				DRAROVEL_LayerPixel     lp ;
				int           idx ;
				int          band ;
				int          cnt ;

				bool first ;
				bool last ;

				string zone, legend ;

				DRAROVEL_Color color ;

				Internal.ClassBreak cls ;

				DRAROVEL_ParamsSectionPixel    section     ;
				double         minVal, maxVal ;
				bool res = false ;

				lp = (DRAROVEL_LayerPixel)self.Layer ;

				// The value range is widened to the layer's height range so zones can cover all
				// pixels.
				fMinimum = LorlaRel.RTL.__Global.Min(fMinimum, ( double )( lp.MinHeight  ) ) ;
				fMaximum = LorlaRel.RTL.__Global.Max(fMaximum, ( double )( lp.MaxHeight  ) ) ;

				maxVal = fMaximum ;

				cnt = classBreaks.Count ;
				if ( cnt == 0 ) return res;

				section = new DRAROVEL_ParamsSectionPixel();

				try {
					section.Pixel.Antialias  = lp.Params.Pixel.Antialias ;
					section.Pixel.GridShadow = lp.Params.Pixel.GridShadow ;

					// A band that is not an integer falls back to band 0.
					if (
						 LorlaRel.RTL.__Global.TryStrToInt(
							self.Band, out    band
							)
					) {
						section.Pixel.GridBand = band ;
					}
					else {
						section.Pixel.GridBand = LorlaRel.RTL.__Global.StrToInt( "0" );
					}

					int hi ;
					
					hi = cnt - 1;
					idx = 0;
					if ( idx <= ( hi ) ) {
						hi = ( hi ) + 1 ;

						do 
						{
							first = idx == 0 ;
							last = idx == cnt - 1 ;
							cls  = ( self.classBreaks[idx] ) as Internal.ClassBreak ;
							color = self.getClassColor( idx, cnt, _discreteRamp ) ;
							legend = self.getClassLabel( cls, first, last ) ;

							if ( fMethod == DRAROVEL_ClassificationMethod.Unique ) {
								minVal = LorlaRel.RTL.__Global.VarToDouble( ( cls ).Unique  ) ;
								maxVal = minVal ;
								// For unique values, a gray "other" zone covers values below the
								// first class. The 1e-12 tolerance avoids a zone of near-zero
								// width.
								if ( first && ( fMinimum - minVal < -1e-012 ) ) {
									zone = __Global.ConstructParamAltitudeMapZone( ( double )( fMinimum ), ( double )( minVal ), DRAROVEL_Color.LightGray, __Global.GIS_RS_LEGEND_OTHER, false, 0 ) ;
									section.Pixel.AltitudeMapZones.Add( zone ) ;
								}
							}
							else {
								minVal = ( cls ).GetClass().X ;
								maxVal = ( cls ).GetClass().Y ;
							}
							zone = __Global.ConstructParamAltitudeMapZone( ( double )( minVal ), ( double )( maxVal ), color, legend, false, 0 ) ;
							section.Pixel.AltitudeMapZones.Add( zone ) ;
							idx ++ ;

						} while ( !( idx == hi ) ) ;
					}
					// Likewise, a gray "other" zone covers values above the last unique value.
					// maxVal holds that last value here.
					if ( ( fMethod == DRAROVEL_ClassificationMethod.Unique ) && ( fMaximum - maxVal > 1e-012 ) ) {
						zone = __Global.ConstructParamAltitudeMapZone( ( double )( maxVal ), ( double )( fMaximum ), DRAROVEL_Color.LightGray, __Global.GIS_RS_LEGEND_OTHER, false, 0 ) ;
						section.Pixel.AltitudeMapZones.Add( zone ) ;
					}
					section.Pixel.ShowLegend = fShowLegend ;
					_params.Clear() ;
					// Clear leaves one section in the list, which receives the built pixel
					// section.
					_params[0].Assign( section ) ;
					res = true ;
				}
				finally
				{
				  // The temporary section is freed in `finally`, even if building zones throws.
				  object vrec = (object)section;
				  LorlaRel.RTL.__Global.FreeObject(ref vrec);
				  section = (DRAROVEL_ParamsSectionPixel)vrec;
				}

				return res;
			}

			/// <summary>
			/// Pixel classification has no clustering step.
			/// </summary>
			internal override void calculateKMeansSpatial (
					 )
			{
			}

			internal override int getDefaultNumClasses (
					 )
			{
				int res        ;
				res = MAX_CLASSES ;
				return res;
			}

		#endregion // Internal

		#region Public

			/// <summary>
			///   Constructor.
			/// </summary>
			/// <param name="_layer">
			///   pixel layer base of a classification
			/// </param>
			public DRAROVEL_ClassificationPixel (
											  DRAROVEL_LayerPixel _layer
			)
			{
				avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
				global::Internal.cc6.VTki();

				doCreate( _layer ) ;

				// Band "1" is the default, matching DEFAULT_BAND.
				fTarget = "1" ;
			}

			/// <summary>
			///   Value numerical representation of unique color values. If empty then real
			///   colors will be used.
			/// </summary>
			public string Band
			{
			  get{
				    return fTarget ;
			     }

			  set{
				    fTarget = value ;
			     }
			}

		#endregion // Public

	}//DRAROVEL_ClassificationPixel
}
