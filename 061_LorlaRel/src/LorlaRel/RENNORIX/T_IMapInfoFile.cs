/*
 * Acts as a base layer whose open, close, bounds and feature-writing methods do nothing here, and
 * turns a generic shape into a typed feature carrying its drawing style. CreateFeature first picks
 * the feature subtype from the shape type, then attaches the shape. It then copies the marker,
 * line or area parameters, converting brush styles, pen styles and sizes through cqz, cra and crb.
 * MetaClass supplies a single shared instance that reports this type and creates new layers.
 */
using System;
using System.IO;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Object encpsulation of TAB map reader and writer. 
    /// </summary>
	public class T_IMapInfoFile : DRAROVEL_LayerVector
	{
		protected internal T_Feature    poCurFeature;

		/// <inheritdoc/>
		protected internal override void doDestroy()
		{
			base.doDestroy();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public T_IMapInfoFile()
		{
		}

		/// <inheritdoc/>
		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		/// <summary>
		/// Read the file.
		/// </summary>
		/// <param name="_pszFname">File to be read</param>
		/// <returns>0 if successful</returns>
		public virtual int OpenEx(String _pszFname)
        {
			// Returns -1, not the 0 that means success, when a derived class does not override it.
			return -1;
		}

		/// <summary>
		/// Close the file.
		/// </summary>
		public virtual void Close()
		{
            return;
		}

		/// <summary>
		/// Set map bounding rectangle.
		/// </summary>
		/// <param name="_ext">map bounding rectangle</param>
		public virtual void SetBounds(ref DRAROVEL_Extent _ext)
		{
            return;
        }

		/// <summary>
		/// Write a feature into the file
		/// </summary>
		/// <param name="_poFeature">Feature to be written</param>
		public virtual void SetFeature(T_Feature _poFeature)
		{
			return;
		}

		/// <summary>
		/// Create default feature
		/// </summary>
		/// <param name="_feature">base feature</param>
		/// <returns>created feature</returns>
		public T_Feature CreateFeature( DRAROVEL_Shape _feature )
		{
			// When this metadata flag is set, labelled points are still written as plain points.
			// The flag defaults to false.
			bool point_as_label = __Global.GisMetadataAsBoolean( "DRAROVEL_LayerTAB.ExportLabelAsPoint", false );
			T_Feature poFeature ;
			switch( _feature.ShapeType ) {
				case DRAROVEL_ShapeType.Point :					
					// With the flag on, a point feature is created. Otherwise a non-empty label
					// gives a text feature and an empty label gives a point.
					if( point_as_label )
						poFeature = new T_FeaturePoint( ) ;
					else if( !LorlaRel.RTL.__Global.IsStringEmpty( _feature.GetLabel() ) )
						poFeature = new T_FeatureText( ) ;
					else
						poFeature = new T_FeaturePoint( ) ;
					break ;
                case DRAROVEL_ShapeType.MultiPoint:
					poFeature = new T_FeatureMultiPoint( ) ;
					break ;
				case DRAROVEL_ShapeType.Arc :
					poFeature = new T_FeaturePolyline( ) ;
					break ;
				case DRAROVEL_ShapeType.Polygon :
                case DRAROVEL_ShapeType.MultiPatch :
					poFeature = new T_FeatureRegion( ) ;
					break ;
				// Unlisted shape types get a plain feature. The style switch below has no case for
				// them, so they keep no style settings.
				default :
					poFeature = new T_Feature( ) ;
					break ;
			}
			poFeature.FShape = _feature;
			switch( _feature.ShapeType ) {
				case DRAROVEL_ShapeType.Point :
				case DRAROVEL_ShapeType.MultiPoint :
					// Points and multipoints all get symbol number 32, and the marker size is
					// converted by crb; for example, size 30 becomes symbol size 2.
					poFeature.SetSymbolNo( 32 ) ;
					poFeature.SetSymbolSize( ( ushort )crb( _feature.Params.Marker.Size ) ) ;
					poFeature.SetSymbolColor( _feature.Params.Marker.Color ) ;
					// This condition repeats the one that chose T_FeatureText above, so the cast
					// below yields that text feature rather than null.
					if( _feature.ShapeType == DRAROVEL_ShapeType.Point && !point_as_label && !LorlaRel.RTL.__Global.IsStringEmpty( _feature.GetLabel() ) ) {
						poFeature.SetPenColor( _feature.Params.Marker.Color ) ;
						( ( poFeature as T_FeatureText ) as T_FeatureText ).SetText( 
							LorlaRel.RTL.__Global.RadToDeg( _feature.Layer.Params.Labels.Rotate ),
							0.1, 0, 
							_feature.Layer.Params.Labels.FontColor,
							_feature.Layer.Params.Labels.Color,
							-1, -1, -1, _feature
						);
					}
					break ;
				case DRAROVEL_ShapeType.Arc :
					poFeature.SetPenColor( _feature.Params.Line.Color ) ;
					poFeature.SetPenPattern( ( byte )cra( _feature.Params.Line.Style ) ) ;
					poFeature.SetPenWidth( crb( _feature.Params.Line.Width ) ) ;
					break ;
				case DRAROVEL_ShapeType.Polygon :
                case DRAROVEL_ShapeType.MultiPatch :
					poFeature.SetBrushFGColor( _feature.Params.Area.Color ) ;
					poFeature.SetBrushBGColor( _feature.Params.Area.Color ) ;
					poFeature.SetBrushPattern( ( byte )cqz( _feature.Params.Area.Pattern ) ) ;
					// Areas always get transparency 0, and both brush colors come from the same
					// area color.
					poFeature.SetBrushTransparent( 0 ) ;
					poFeature.SetPenColor( _feature.Params.Area.OutlineColor ) ;
					poFeature.SetPenPattern( ( byte )cra( _feature.Params.Area.OutlineStyle ) ) ;
					poFeature.SetPenWidth( crb( _feature.Params.Area.OutlineWidth ) ) ;
					break ;
			}
			return poFeature ;
		}

		/// <summary>
		/// Maps the eight listed brush styles to codes 1 to 8. Any other style returns 0.
		/// </summary>
		internal static int cqz( DRAROVEL_BrushStyle _pattern )
		{
			switch( _pattern ) {
				case DRAROVEL_BrushStyle.Clear :
					return 1 ;
				case DRAROVEL_BrushStyle.Solid :
					return 2 ;
				case DRAROVEL_BrushStyle.Horizontal :
					return 3 ;
				case DRAROVEL_BrushStyle.Vertical :
					return 4 ;
				case DRAROVEL_BrushStyle.BDiagonal :
					return 5 ;
				case DRAROVEL_BrushStyle.FDiagonal :
					return 6 ;
				case DRAROVEL_BrushStyle.Cross :
					return 7 ;
				case DRAROVEL_BrushStyle.DiagCross :
					return 8 ;
				default :
					return 0 ;
			}
		}

		/// <summary>
		/// Maps pen styles to numeric codes: Clear returns 1 and Solid returns 2, while Nil and any
		/// unlisted style return 0.
		/// </summary>
		internal static int cra( DRAROVEL_PenStyle _style )
		{
			switch (_style)
			{
				case DRAROVEL_PenStyle.Nil:
					return 0 ;
				case DRAROVEL_PenStyle.Dot :
					return 3 ;
				case DRAROVEL_PenStyle.Dash :
					return 5 ;
				case DRAROVEL_PenStyle.DashDot :
					return 14 ;
				case DRAROVEL_PenStyle.DashDotDot :
					return 20 ;
				case DRAROVEL_PenStyle.Clear :
					return 1 ;
				case DRAROVEL_PenStyle.Solid :
					return 2 ;
				default :
					return 0 ;
			}
		}

		/// <summary>
		/// Negative sizes return their absolute value and zero returns 0. Positive sizes are
		/// multiplied by 96, and if the product exceeds 1440 it is divided by 1440 and rounded: 30
		/// gives 2880 and returns 2, and 20 gives 1920 and returns 1. Products up to 1440 (sizes 1
		/// to 15) return 1, so a positive size never maps to 0.
		/// </summary>
		internal static int crb( int _size )
		{
			double PointSize ;
			if( _size < 0 )
				return -_size ;
			else if( _size > 0 ) {
				PointSize = 1.0 * _size * 96 ;
				if( PointSize > 1440 )
					return ( int )LorlaRel.RTL.__Global.RoundS( PointSize / 1440 ) ;
				else
					return 1 ;
			}
			else
				return 0 ;
		}

		/// <summary>
		/// Meta class of the layer.
		/// </summary>
		public class MetaClass : DRAROVEL_LayerVector.MetaClass
		{
			/// <summary>
			/// Meta class instance.
			/// </summary>
			public static readonly MetaClass Instance;

			protected internal MetaClass()
			{
			}

			static MetaClass()
			{
				// The static constructor builds the single shared instance that GetMetaClass
				// returns.
				Instance = new MetaClass();
			}

			/// <inheritdoc/>
			public override Type ActualType()
			{
				return typeof(T_IMapInfoFile);
			}

			/// <inheritdoc/>
			public override object @new()
			{
				return new T_IMapInfoFile();
			}
		}
	}
}
