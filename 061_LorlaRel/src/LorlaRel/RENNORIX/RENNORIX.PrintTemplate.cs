//=============================================================================
//
// The unit contains templates for printing layout
//
//=============================================================================
using System;
using LorlaRel.RTL;
using LorlaRel.XML;


namespace LorlaRel.RENNORIX
{
	/// <summary>
	///	Class describing Map element on print layout (for internal use only).
	/// </summary>
	public class DRAROVEL_PrintLayoutMap : DRAROVEL_PrintLayoutElement
	{
	  #region mcl

	  /// <summary>
	  /// Map metaclass.
	  /// </summary>
	  new public class MetaClass : DRAROVEL_PrintLayoutElement.MetaClass
	  {
		/// <summary>
		/// Map metaclass instance.
		/// </summary>
		public readonly static MetaClass Instance = new DRAROVEL_PrintLayoutMap.MetaClass();

		/// <summary>
		/// Constructor.
		/// </summary>
		protected internal MetaClass() {}

		/// <summary>
		/// Actual constructor.
		/// </summary>
		public override Type ActualType()
		{
		  return typeof( DRAROVEL_PrintLayoutMap );
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_location">element location</param>
		/// <param name="_viewer">viewer to render map</param>
		/// <param name="_extent">map extent</param>
		/// <param name="_background">map with background</param>
		/// <param name="_scale">print scale</param>
		/// <param name="_index">element visibility index</param>
		public Object @new( DRAROVEL_PrintLayoutLocation _location,
									IGIS_Viewer           _viewer,
									DRAROVEL_Extent           _extent,
									bool                  _background,
									double                _scale,
									int                   _index )
		{
		  // This passes the arguments through unchanged, so null or out-of-range values reach the
		  // constructor as given.
		  return new DRAROVEL_PrintLayoutMap( _location,
										  _viewer,
										  _extent,
										  _background,
										  _scale,
										  _index
										   );
		}
		/// <summary>
		/// Create instance with default parameters
		/// </summary>
		/// <returns>
		/// new DRAROVEL_PrintLayoutElement instance
		/// </returns>
		public override DRAROVEL_PrintLayoutElement CreateDefault()
		{
		  // This forwards to the static overload with this metaclass. That overload builds the
		  // element with fixed default arguments.
		  return DRAROVEL_PrintLayoutMap.CreateDefault( this );
		}
	  }

	  #endregion

	  // internal variable list

		/// <summary>
		///	Map to be printed.
		/// </summary>
		internal IGIS_Viewer map ;

		/// <summary>
		///	Extent of printed map.
		/// </summary>
		internal DRAROVEL_Extent mapCoord ;

		/// <summary>
		/// Map background color usage.
		/// </summary>
		internal Boolean mapBackground ;

	    /// <summary>
	    /// Print scale.
	    /// </summary>
		internal double mapScale ;

		/// <summary>
		/// Real printed extent.
		/// </summary>
		internal DRAROVEL_Extent mapRealExt;


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_location">
		///  element location
		///  </param>
		/// <param name="_viewer">
		///  viewer to render map
		///  </param>
		/// <param name="_extent">
		///  map extent
		///  </param>
		/// <param name="_background">
		///  map with background
		///  </param>
		/// <param name="_index">
		///  element visibility index
		///  </param>
		/// <param name="_scale">
		///  print scale
		///  </param>
		public DRAROVEL_PrintLayoutMap(
									DRAROVEL_PrintLayoutLocation _location,
									IGIS_Viewer _viewer,
									DRAROVEL_Extent _extent,
									Boolean _background,
									double     _scale,
									int        _index
								  ) : base( _location, DRAROVEL_PrintLayoutElementType.Map, _index )
		{
			map = _viewer ;
			mapCoord = _extent ;
			mapBackground = _background ;
			mapScale = _scale ;
			// This runs after the base constructor, so it overwrites any name the base may have
			// set.
			FName="map";
			// RealExtent starts as the no-world extent and keeps it until something assigns a real
			// printed extent through the setter.
			mapRealExt = __Global.GisNoWorld();
		}

		/// <summary>
		/// Create default instance.
		/// </summary>
		/// <returns>
		///  new default instance
		///  </returns>
		public static DRAROVEL_PrintLayoutElement CreateDefault()
		{
			// This uses the shared map metaclass, so it yields the same defaults as calling
			// CreateDefault on MetaClass.Instance.
			return CreateDefault( DRAROVEL_PrintLayoutMap.MetaClass.Instance ) ;
		}

		/// <summary>
		/// Create default instance (for internal use only).
		/// </summary>
		/// <returns>
		///  new default instance
		///  </returns>
		public static DRAROVEL_PrintLayoutElement CreateDefault(
															DRAROVEL_PrintLayoutElement.MetaClass _metaclass
														   )
		{
			// A default map has no viewer, the no-world extent, background on, scale 1 and
			// visibility index 1. Viewer has no setter, so a map built here keeps a null viewer,
			// and readers of Viewer must allow for that.
			DRAROVEL_PrintLayoutMap result = new DRAROVEL_PrintLayoutMap(
																	DRAROVEL_PrintLayoutLocation.CreateDefault(),
																	null,
																	__Global.GisNoWorld(),
																	true,
																	1,
																	1
																) ;
			return result ;
		}

		/// <summary>
		///  Old code support.
		///  </summary>
		protected internal override void Write( IXMLNode _node ) {
			// The base fields are written under a new child node named MAP rather than into _node
			// itself, so they stay grouped under that tag.
			base.Write(_node.AddChild("MAP")) ;
		}

	    /// <summary>
	    /// Map viewer to render (for internal use only).
	    /// </summary>
		public IGIS_Viewer Viewer
		{
			get { return map ; }
		}

	    /// <summary>
	    /// Map extent (for internal use only).
	    /// </summary>
		public DRAROVEL_Extent Extent
		{
			get { return mapCoord ; }
			set { mapCoord = value ; }
		}

	    /// <summary>
	    /// Map background usage (for internal use only).
	    /// </summary>
		public Boolean Background
		{
			get { return mapBackground ; }
			set { mapBackground = value ; }
		}

	    /// <summary>
	    /// Map scale (for internal use only).
	    /// </summary>
		public double Scale
		{
			get { return mapScale ; }
			set { mapScale = value ; }
		}

	    /// <summary>
	    /// Actual map extent (for internal use only).
	    /// </summary>
		public DRAROVEL_Extent RealExtent
		{
			get { return mapRealExt ; }
			set { mapRealExt = value ; }
		}

		/// <inheritdoc/>
		public override DRAROVEL_PrintLayoutElement.MetaClass GetMetaClass()
		{
		  // This returns the shared static instance, not a new object, so the result is the same
		  // reference for every map.
		  return DRAROVEL_PrintLayoutMap.MetaClass.Instance;
		}
	} // DRAROVEL_PrintLayoutMap


	/// <summary>
	///	Class describing Legend on print layout (for internal use only).
	/// </summary>
	public class DRAROVEL_PrintLayoutLegend : DRAROVEL_PrintLayoutElement
	{
	  #region mcl

	  /// <summary>
	  /// Legend metaclass.
	  /// </summary>
	  new public class MetaClass : DRAROVEL_PrintLayoutElement.MetaClass
	  {
		/// <summary>
		/// Legend metaclass instance.
		/// </summary>
		public readonly static MetaClass Instance = new DRAROVEL_PrintLayoutLegend.MetaClass();

		/// <summary>
		/// Constructor.
		/// </summary>
		protected internal MetaClass() {}

		/// <summary>
		/// Actual constructor.
		/// </summary>
		public override Type ActualType()
		{
		  return typeof( DRAROVEL_PrintLayoutLegend );
		}

		/// <summary>
		/// Create new instance.
		/// </summary>
		/// <param name="_location">element location</param>
		/// <param name="_control">DRAROVEL_PrintableControl from layout</param>
		/// <param name="_scale">print scale (not used)</param>
		/// <param name="_index">element visibility index</param>
		/// <returns>new instance</returns>
		public Object @new( DRAROVEL_PrintLayoutLocation _location,
									IGIS_PrintableControl    _control,
	                                double                   _scale,
									int                      _index
								  )
		{
		  return new DRAROVEL_PrintLayoutLegend( _location,
											 _control,
											 _scale,
											 _index
											);
		}
		/// <summary>
		/// Create instance with default parameters
		/// </summary>
		/// <returns>
		/// new DRAROVEL_PrintLayoutElement instance
		/// </returns>
		public override DRAROVEL_PrintLayoutElement CreateDefault()
		{
		  return DRAROVEL_PrintLayoutLegend.CreateDefault( this );
		}
	  }

	  #endregion

	  // internal variable list

		/// <summary>
		///	Control to be printed.
		/// </summary>
		internal IGIS_PrintableControl cntrl ;

	    /// <summary>
	    /// Print scale.
	    /// </summary>
		internal double lgndScale ;

		/// <summary>
		///	Control type.
		/// </summary>
		internal DRAROVEL_PrintLayoutControlType lgndCType ;

		/// <summary>
		/// Legend in compact mode.
		/// </summary>
		internal Boolean LgndCmpctView ;

		/// <summary>
		/// Legend draw icon style.
		/// </summary>
		internal DRAROVEL_LegendIconStyle LgndDrawIcnStl ;

		/// <summary>
		/// Order of layers reversed.
		/// </summary>
		internal Boolean LgndReverseOrder ;

		/// <summary>
		/// Font name.
		/// </summary>
		internal String LgndFnt ;

		/// <summary>
		/// Font size in pixels.
		/// </summary>
		internal int LgndFntSize ;

		/// <summary>
		/// Font color.
		/// </summary>
		internal DRAROVEL_Color LgndFntClr ;

	    /// <summary>
	    /// Compact mode (for internal use).
	    /// </summary>
	    internal String lgndCmpctViewStr;

		/// <summary>
		///	Draw icon style (for internal use).
		///	</summary>
		internal String lgndDrawIcnStlStr;

		/// <summary>
		///	Reversed order (for internal use).
		/// </summary>
		internal String lgndReverseOrderStr;

		/// <summary>
		///	Font (for internal use).
		/// </summary>
		internal String lgndFntStr;

		/// <summary>
		///	Font size (for internal use).
		/// </summary>
		internal String lgndFntSizeStr;

		/// <summary>
		///	Font color (for internal use).
		/// </summary>
		internal String lgndFntClrStr;


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_location">
		///  element location
		///  </param>
		/// <param name="_control">
		///  DRAROVEL_PrintableControl from layout
		///  </param>
		/// <param name="_scale">
		///  print scale, not used
		///  </param>
		/// <param name="_index">
		///  element visibility index
		///  </param>
		public DRAROVEL_PrintLayoutLegend(
										DRAROVEL_PrintLayoutLocation _location,
										IGIS_PrintableControl    _control,
										double _scale,
										int _index
									 ) : base( _location, DRAROVEL_PrintLayoutElementType.Legend, _index )
		{
			cntrl = _control ;
			lgndScale = _scale ;
			FName="legend";

			// These are the typed defaults: normal view, default icon style, normal layer order,
			// Arial at 8 black.
			LgndCmpctView = false;
			LgndDrawIcnStl = DRAROVEL_LegendIconStyle.Default;
			LgndReverseOrder = false;
			LgndFnt = "Arial" ;
			LgndFntSize = 8 ;
			LgndFntClr = DRAROVEL_Color.Black ;

			// Each companion string starts as the literal "nil", separate from the typed defaults
			// above. Code that reads these strings must match that exact literal, including case.
			lgndCmpctViewStr = "nil";
	        lgndDrawIcnStlStr = "nil";
	        lgndReverseOrderStr = "nil";
	        lgndFntStr = "nil";
	        lgndFntSizeStr = "nil";
	        lgndFntClrStr = "nil";
		}

		/// <summary>
		/// Create default instance.
		/// </summary>
		/// <returns>
		///  new default instance
		///  </returns>
		public static DRAROVEL_PrintLayoutElement CreateDefault()
		{
			return CreateDefault( DRAROVEL_PrintLayoutLegend.MetaClass.Instance ) ;
		}

		/// <summary>
		/// Create default instance (for internal use only).
		/// </summary>
		/// <returns>
		///  new default instance
		///  </returns>
		public static DRAROVEL_PrintLayoutElement CreateDefault(
														DRAROVEL_PrintLayoutElement.MetaClass _metaclass
														)
		{
			// A default legend has a null control, scale 1 and index 1. Control has no setter, so
			// the control stays null for instances built here.
			DRAROVEL_PrintLayoutElement result = new DRAROVEL_PrintLayoutLegend(
																		 DRAROVEL_PrintLayoutLocation.CreateDefault(),
																		 null,
																		 1,
																		 1
																		) ;
			return result ;
		}

		/// <summary>
		///  Control to be printed (for internal use only).
		///  </summary>
		public IGIS_PrintableControl Control
		{
			get { return cntrl ; }
		}

	    /// <summary>
	    /// Legend scale (for internal use).
	    /// </summary>
		public double Scale
		{
			get { return lgndScale ; }
			set { lgndScale = value ; }
		}

	    /// <summary>
	    /// Legend type (for internal use).
	    /// </summary>
		public DRAROVEL_PrintLayoutControlType CType
		{
			// lgndCType is never assigned in this class, so CType returns the enum's zero value
			// unless code elsewhere in the assembly sets the internal field.
			get { return lgndCType ; }
		}

		/// <summary>
		/// Legend compact mode (for internal use).
		/// </summary>
		public Boolean CompactView
		{
			get { return LgndCmpctView ; }
			set { LgndCmpctView = value ; }
		}

		/// <summary>
		/// Legend draw icon style (for internal use).
		/// </summary>
		public DRAROVEL_LegendIconStyle DrawIconStyle
		{
			get { return LgndDrawIcnStl ; }
			set { LgndDrawIcnStl = value ; }
		}

		/// <summary>
		/// Legend reversed order (for internal use).
		/// </summary>
		public Boolean ReverseOrder
		{
			get { return LgndReverseOrder ; }
			set { LgndReverseOrder = value ; }
		}

		/// <summary>
		/// Legend font name (for internal use).
		/// </summary>
		public String Font
		{
			get { return LgndFnt ; }
			set { LgndFnt = value ; }
		}

		/// <summary>
		/// Legend font size (for internal use).
		/// </summary>
		public int FontSize
		{
			get { return LgndFntSize ; }
			set { LgndFntSize = value ; }
		}

		/// <summary>
		/// Legend font color (for internal use).
		/// </summary>
		public DRAROVEL_Color FontColor
		{
			get { return LgndFntClr ; }
			set { LgndFntClr = value ; }
		}

	    /// <summary>
	    /// Legend compact mode (for internal use).
	    /// </summary>
		public String CompactViewStr
		{
			get { return lgndCmpctViewStr ; }
			set { lgndCmpctViewStr = value ; }
		}

	    /// <summary>
	    /// Legend draw icon style (for internal use).
	    /// </summary>
		public String DrawIconStyleStr
		{
			get { return lgndDrawIcnStlStr ; }
			set { lgndDrawIcnStlStr = value ; }
		}

	    /// <summary>
	    /// Legend reversed order usage (for internal use).
	    /// </summary>
		public String ReverseOrderStr
		{
			get { return lgndReverseOrderStr ; }
			set { lgndReverseOrderStr = value ; }
		}

	    /// <summary>
	    /// Legend font name usage (for internal use).
	    /// </summary>
		public String FontStr
		{
			get { return lgndFntStr ; }
			set { lgndFntStr = value ; }
		}

	    /// <summary>
	    /// Legend font size usage (for internal use).
	    /// </summary>
		public String FontSizeStr
		{
			get { return lgndFntSizeStr ; }
			set { lgndFntSizeStr = value ; }
		}

	    /// <summary>
	    /// Legend font color usage (for internal use).
	    /// </summary>
		public String FontColorStr
		{
			get { return lgndFntClrStr ; }
			set { lgndFntClrStr = value ; }
		}

	  /// <inheritdoc/>
	  public override DRAROVEL_PrintLayoutElement.MetaClass GetMetaClass()
	  {
		// This returns the same shared instance for every legend.
		return DRAROVEL_PrintLayoutLegend.MetaClass.Instance;
	  }

	} // DRAROVEL_PrintLayoutLegend


	/// <summary>
	///	Class describing Scale on print layout (for internal use only).
	/// </summary>
	public class DRAROVEL_PrintLayoutScale : DRAROVEL_PrintLayoutElement
	{
	  #region mcl

	  /// <summary>
	  /// Scale metaclass.
	  /// </summary>
	  new public class MetaClass : DRAROVEL_PrintLayoutElement.MetaClass
	  {
		/// <summary>
		/// Scale metaclass instance.
		/// </summary>
		public readonly static MetaClass Instance = new DRAROVEL_PrintLayoutScale.MetaClass();

		/// <summary>
		/// Constructor.
		/// </summary>
		protected internal MetaClass() {}

		/// <summary>
		/// Actual constructor.
		/// </summary>
		public override Type ActualType()
		{
		  return typeof( DRAROVEL_PrintLayoutScale );
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_location">element location</param>
		/// <param name="_control">DRAROVEL_PrintableControl from layout</param>
		/// <param name="_scale">initial print scale</param>
		/// <param name="_index">element visibility index</param>
		public Object @new( DRAROVEL_PrintLayoutLocation _location,
									IGIS_PrintableControl    _control,
									double                   _scale,
									int                      _index
								   )
		{
		  return new DRAROVEL_PrintLayoutScale( _location,
											_control,
											_scale,
											_index
										   );
		}
		/// <summary>
		/// Create instance with default parameters
		/// </summary>
		/// <returns>
		/// new DRAROVEL_PrintLayoutElement instance
		/// </returns>
		public override DRAROVEL_PrintLayoutElement CreateDefault()
		{
		  return DRAROVEL_PrintLayoutScale.CreateDefault( this );
		}
	  }

	  #endregion


	  // internal variable list

		/// <summary>
		///	Control to be printed.
		/// </summary>
		internal IGIS_PrintableControl cntrl ;

	    /// <summary>
	    /// Print scale.
	    /// </summary>
		internal double scale ;

		/// <summary>
		///	Control type.
		/// </summary>
		internal DRAROVEL_PrintLayoutControlType cType ;

		/// <summary>
		/// Number of dividers.
		/// </summary>
		internal int scaleDividers ;

		/// <summary>
		/// First divider color.
		/// </summary>
		  internal DRAROVEL_Color scaleDividerColor1 ;

		/// <summary>
		/// Second divider color.
		/// </summary>
		internal DRAROVEL_Color scaleDividerColor2 ;

		/// <summary>
		/// Font name.
		/// </summary>
		internal String scaleFont ;

		/// <summary>
		/// Font size in pixels.
		/// </summary>
		internal int scaleFontSize ;

		/// <summary>
		/// Font color.
		/// </summary>
		internal DRAROVEL_Color scaleFontClr ;

	    /// <summary>
	    /// Number of dividers usage (for internal use).
	    /// </summary>
	    internal String scaleDividersStr;

		/// <summary>
		///	First divider color usage (for internal use).
		///	</summary>
		internal String scaleDividerColor1Str;

		/// <summary>
		///	Second divider color usage (for internal use).
		/// </summary>
		internal String scaleDividerColor2Str;

		/// <summary>
		///	Font usage (for internal use).
		/// </summary>
		internal String scaleFontStr;

		/// <summary>
		///	Font size usage (for internal use).
		/// </summary>
		internal String scaleFontSizeStr;

		/// <summary>
		///	Font color usage (for internal use).
		/// </summary>
		internal String scaleFontClrStr;



		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_location">
		///  element location
		///  </param>
		/// <param name="_control">
		///  DRAROVEL_PrintableControl from layout
		///  </param>
		/// <param name="_scale">
		///  initial print scale
		///  </param>
		/// <param name="_index">
		///  element visibility index
		///  </param>
		public DRAROVEL_PrintLayoutScale(
										DRAROVEL_PrintLayoutLocation _location,
										IGIS_PrintableControl    _control,
										double _scale,
										int _index
									) : base( _location, DRAROVEL_PrintLayoutElementType.Scale, _index )
		{
			cntrl = _control ;
			scale = _scale ;
			FName="scale";

			// Defaults are five dividers, the first divider color black and the second white, and
			// the font Arial at 8 black.
			scaleDividers = 5 ;
			scaleDividerColor1 = DRAROVEL_Color.Black ;
			scaleDividerColor2 = DRAROVEL_Color.White ;
			scaleFont = "Arial" ;
			scaleFontSize = 8 ;
			scaleFontClr = DRAROVEL_Color.Black ;

			// The string forms start as "nil" independently of the typed values, so a typed
			// default and its string can differ.
			scaleDividersStr = "nil";
	        scaleDividerColor1Str = "nil";
	        scaleDividerColor2Str = "nil";
	        scaleFontStr = "nil";
	        scaleFontSizeStr = "nil";
	        scaleFontClrStr = "nil";
		}


		/// <summary>
		/// Create default instance.
		/// </summary>
		/// <returns>
		///  new default instance
		///  </returns>
		public static DRAROVEL_PrintLayoutElement CreateDefault()
		{
			return CreateDefault( DRAROVEL_PrintLayoutScale.MetaClass.Instance ) ;
		}

		/// <summary>
		/// Create default instance (for internal use only).
		/// </summary>
		/// <returns>
		///  new default instance
		///  </returns>
		public static DRAROVEL_PrintLayoutElement CreateDefault(
															DRAROVEL_PrintLayoutElement.MetaClass _metaclass
														   )
		{
			// A default scale bar has a null control, scale 1 and index 1. Control is read-only,
			// so the control stays null.
			DRAROVEL_PrintLayoutElement result = new DRAROVEL_PrintLayoutScale(
																		DRAROVEL_PrintLayoutLocation.CreateDefault(),
																		null,
																		1,
																		1
																	 ) ;
			return result ;
		}

		/// <summary>
		///  Control to be printed (for internal use only).
		///  </summary>
		public IGIS_PrintableControl Control
		{
			get { return cntrl ; }
		}

	    /// <summary>
	    /// Print scale (for internal use only).
	    /// </summary>
		public double Scale
		{
			get { return scale ; }
			set { scale = value ; }
		}

	    /// <summary>
	    /// Scale type (for internal use only).
	    /// </summary>
		public DRAROVEL_PrintLayoutControlType CType
		{
			// cType is not assigned here, so CType yields the enum's zero value unless the
			// internal field is set elsewhere.
			get { return cType ; }
		}

		/// <summary>
		/// Number of dividers (for internal use only).
		/// </summary>
		public int Dividers
		{
			get { return scaleDividers ; }
			set { scaleDividers = value ; }
		}

		/// <summary>
		/// First divider color (for internal use only).
		/// </summary>
		public DRAROVEL_Color DividerColor1
		{
			get { return scaleDividerColor1 ; }
			set { scaleDividerColor1 = value ; }
		}

		/// <summary>
		/// Second divider color (for internal use only).
		/// </summary>
		public DRAROVEL_Color DividerColor2
		{
			get { return scaleDividerColor2 ; }
			set { scaleDividerColor2 = value ; }
		}

		/// <summary>
		/// Font name (for internal use only).
		/// </summary>
		public String Font
		{
			get { return scaleFont ; }
			set { scaleFont = value ; }
		}

		/// <summary>
		/// Font size (for internal use only).
		/// </summary>
		public int FontSize
		{
			get { return scaleFontSize ; }
			set { scaleFontSize = value ; }
		}

		/// <summary>
		/// Font color (for internal use only).
		/// </summary>
		public DRAROVEL_Color FontColor
		{
			get { return scaleFontClr ; }
			set { scaleFontClr = value ; }
		}

	    /// <summary>
	    /// Number of dividers usage.
	    /// </summary>
		public String DividersStr
		{
			get { return scaleDividersStr ; }
			set { scaleDividersStr = value ; }
		}

	    /// <summary>
	    /// First divider color usage.
	    /// </summary>
		public String DividerColor1Str
		{
			get { return scaleDividerColor1Str ; }
			set { scaleDividerColor1Str = value ; }
		}

	    /// <summary>
	    /// Second divider color usage.
	    /// </summary>
		public String DividerColor2Str
		{
			get { return scaleDividerColor2Str ; }
			set { scaleDividerColor2Str = value ; }
		}

	    /// <summary>
	    /// Font name usage.
	    /// </summary>
		public String FontStr
		{
			get { return scaleFontStr ; }
			set { scaleFontStr = value ; }
		}

	    /// <summary>
	    /// Font size usage.
	    /// </summary>
		public String FontSizeStr
		{
			get { return scaleFontSizeStr ; }
			set { scaleFontSizeStr = value ; }
		}

	    /// <summary>
	    /// Font color usage.
	    /// </summary>
		public String FontColorStr
		{
			get { return scaleFontClrStr ; }
			set { scaleFontClrStr = value ; }
		}

	  /// <inheritdoc/>
	  public override DRAROVEL_PrintLayoutElement.MetaClass GetMetaClass()
	  {
		// This returns the same shared instance for every scale bar.
		return DRAROVEL_PrintLayoutScale.MetaClass.Instance;
	  }

	} // DRAROVEL_PrintLayoutScale

	/// <summary>
	///	Class describing North arrow on print layout (for internal use only).
	/// </summary>
	public class DRAROVEL_PrintLayoutNorthArrow : DRAROVEL_PrintLayoutElement
	{
	  #region mcl

	  /// <summary>
	  /// North arrow metaclass.
	  /// </summary>
	  new public class MetaClass : DRAROVEL_PrintLayoutElement.MetaClass
	  {
		/// <summary>
		/// North arrow metaclass instance.
		/// </summary>
		public readonly static MetaClass Instance = new DRAROVEL_PrintLayoutNorthArrow.MetaClass();

		/// <summary>
		/// Constructor.
		/// </summary>
		protected internal MetaClass() {}

		/// <summary>
		/// Actual constructor.
		/// </summary>
		public override Type ActualType()
		{
		  return typeof( DRAROVEL_PrintLayoutNorthArrow );
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_location">element location</param>
		/// <param name="_control">DRAROVEL_PrintableControl from layout</param>
		/// <param name="_scale">initial print scale</param>
		/// <param name="_index">element visibility index</param>
		public Object @new( DRAROVEL_PrintLayoutLocation _location,
									IGIS_PrintableControl    _control,
									double                   _scale,
									int                      _index
								  )
		{
		  return new DRAROVEL_PrintLayoutNorthArrow( _location,
												 _control,
												 _scale,
												 _index
												);
		}
		/// <summary>
		/// Create instance with default parameters
		/// </summary>
		/// <returns>
		/// new DRAROVEL_PrintLayoutElement instance
		/// </returns>
		public override DRAROVEL_PrintLayoutElement CreateDefault()
		{
		  return DRAROVEL_PrintLayoutNorthArrow.CreateDefault( this );
		}
	  }

	  #endregion

	  // internal variable list

		/// <summary>
		///	Control to be printed.
		/// </summary>
		internal IGIS_PrintableControl cntrl ;

	    /// <summary>
	    /// Print scale.
	    /// </summary>
		internal double narrowScale ;

		/// <summary>
		///	Control type.
		/// </summary>
		internal DRAROVEL_PrintLayoutControlType narrowCType ;

		/// <summary>
		/// Pointer color.
		/// </summary>
		internal DRAROVEL_Color narrowPtCr1 ;

		/// <summary>
		/// Hatched side color.
		/// </summary>
		internal DRAROVEL_Color narrowPtCr2 ;

		/// <summary>
		/// Arrow style.
		/// </summary>
		internal DRAROVEL_ControlNorthArrowStyle narrowStyle ;

		/// <summary>
		/// Path to picture file.
		/// </summary>
		internal String narrowPath ;

	    /// <summary>
	    /// Pointer color2 usage (for internal use).
	    /// </summary>
	    internal String narrowPtCr1Str;

		/// <summary>
		///	Hatched side color usage (for internal use).
		///	</summary>
		internal String narrowPtCr2Str;

		/// <summary>
		///	Arrow style usage (for internal use).
		/// </summary>
		internal String narrowStyleStr;

		/// <summary>
		///	Picture file path usage (for internal use).
		/// </summary>
		internal String narrowPathStr;

	  /// <inheritdoc/>
	  public override DRAROVEL_PrintLayoutElement.MetaClass GetMetaClass()
	  {
		// This returns the same shared instance for every north arrow.
		return DRAROVEL_PrintLayoutNorthArrow.MetaClass.Instance;
	  }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_location">
		///  element location
		///  </param>
		/// <param name="_control">
		///  DRAROVEL_PrintableControl from layout
		///  </param>
		/// <param name="_scale">
		///  initial print scale
		///  </param>
		/// <param name="_index">
		///  element visibility index
		///  </param>
		public DRAROVEL_PrintLayoutNorthArrow(
											DRAROVEL_PrintLayoutLocation _location,
											IGIS_PrintableControl    _control,
											double  _scale,
											int     _index
										 ) : base( _location, DRAROVEL_PrintLayoutElementType.NorthArrow, _index )
		{

			cntrl = _control ;
			narrowScale = _scale ;
			FName="northArrow";

			// Both arrow colors default to black, and the style defaults to Arial-free Arrow1.
			narrowPtCr1 = DRAROVEL_Color.Black ;
			narrowPtCr2 = DRAROVEL_Color.Black ;
			narrowStyle = DRAROVEL_ControlNorthArrowStyle.Arrow1 ;
			// The picture path defaults to an empty string, while PathStr below starts as "nil".
			// The two hold different values and are not interchangeable.
			narrowPath = "" ;

			narrowPtCr1Str = "nil";
	        narrowPtCr2Str = "nil";
	        narrowStyleStr = "nil";
	        narrowPathStr = "nil";

		}

		/// <summary>
		/// Create default instance.
		/// </summary>
		/// <returns>
		///  new default instance
		///  </returns>
		public static DRAROVEL_PrintLayoutElement CreateDefault()
		{
			return CreateDefault( DRAROVEL_PrintLayoutNorthArrow.MetaClass.Instance ) ;
		}

		/// <summary>
		/// Create default instance (for internal use only).
		/// </summary>
		/// <returns>
		///  new default instance
		///  </returns>
		public static DRAROVEL_PrintLayoutElement CreateDefault(
															DRAROVEL_PrintLayoutElement.MetaClass _metaclass
														   )
		{
			// A default north arrow has a null control, scale 1 and index 1, and the control
			// cannot be replaced afterwards.
			DRAROVEL_PrintLayoutElement result = new DRAROVEL_PrintLayoutNorthArrow(
																			 DRAROVEL_PrintLayoutLocation.CreateDefault(),
																			 null,
																			 1,
																			 1
																			) ;
			return result ;
		}

		/// <summary>
		///  Control to be printed (for internal use only).
		///  </summary>
		public IGIS_PrintableControl Control
		{
			get { return cntrl ; }
		}

	    /// <summary>
	    /// Arrow scale (for internal use only).
	    /// </summary>
		public double Scale
		{
			get { return narrowScale ; }
			set { narrowScale = value ; }
		}

	    /// <summary>
	    /// Control type (for internal use only).
	    /// </summary>
		public DRAROVEL_PrintLayoutControlType CType
		{
			// narrowCType is not assigned in this class, so CType returns the enum's zero value
			// unless the internal field is set elsewhere.
			get { return narrowCType ; }
		}

		/// <summary>
		/// Pointer color (for internal use only).
		/// </summary>
		public DRAROVEL_Color Color1
		{
			get { return narrowPtCr1 ; }
			set { narrowPtCr1 = value ; }
		}

		/// <summary>
		/// Hatched color (for internal use only).
		/// </summary>
		public DRAROVEL_Color Color2
		{
			get { return narrowPtCr2 ; }
			set { narrowPtCr2 = value ; }
		}

		/// <summary>
		/// Arrow style (for internal use only).
		/// </summary>
		public DRAROVEL_ControlNorthArrowStyle Style
		{
			get { return narrowStyle ; }
			set { narrowStyle = value ; }
		}

		/// <summary>
		/// Picture path (for internal use only).
		/// </summary>
		public String Path
		{
			get { return narrowPath ; }
			set { narrowPath = value ; }
		}

	    /// <summary>
	    /// Pointer color usage.
	    /// </summary>
		public String Color1Str
		{
			get { return narrowPtCr1Str ; }
			set { narrowPtCr1Str = value ; }
		}

	    /// <summary>
	    /// Hatched side color usage.
	    /// </summary>
		public String Color2Str
		{
			get { return narrowPtCr2Str ; }
			set { narrowPtCr2Str = value ; }
		}

	    /// <summary>
	    /// Arrow style usage.
	    /// </summary>
		public String StyleStr
		{
			get { return narrowStyleStr ; }
			set { narrowStyleStr = value ; }
		}

	    /// <summary>
	    /// Picture path usage.
	    /// </summary>
		public String PathStr
		{
			get { return narrowPathStr ; }
			set { narrowPathStr = value ; }
		}

	} // DRAROVEL_PrintLayoutNorthArrow

	/// <summary>
	///	Class describing Graphic element on print layout (for internal use only).
	/// </summary>
	public class DRAROVEL_PrintLayoutGraphic : DRAROVEL_PrintLayoutElement
	{
	  #region mcl

	  /// <summary>
	  /// Graphic metaclass.
	  /// </summary>
	  new public class MetaClass : DRAROVEL_PrintLayoutElement.MetaClass
	  {
		/// <summary>
		/// Graphic metaclass instance.
		/// </summary>
		public readonly static MetaClass Instance = new DRAROVEL_PrintLayoutGraphic.MetaClass();

		/// <summary>
		/// Constructor.
		/// </summary>
		protected internal MetaClass() {}

		/// <summary>
		/// Actual constructor.
		/// </summary>
		public override Type ActualType()
		{
		  return typeof( DRAROVEL_PrintLayoutGraphic );
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_location">element location</param>
		/// <param name="_graphic">graphic from template</param>
		/// <param name="_path">path to defining graphics</param>
		/// <param name="_index">element visibility index</param>
		public Object @new( DRAROVEL_PrintLayoutLocation _location,
									DRAROVEL_TemplateGraphic     _graphic,
									String                   _path,
									int                      _index
								   )
		{
		  return new DRAROVEL_PrintLayoutGraphic( _location,
											  _graphic,
											  _path,
											  _index
											 );
		}
		/// <summary>
		/// Create instance with default parameters
		/// </summary>
		/// <returns>
		/// new DRAROVEL_PrintLayoutElement instance
		/// </returns>
		public override DRAROVEL_PrintLayoutElement CreateDefault()
		{
		  return DRAROVEL_PrintLayoutGraphic.CreateDefault( this );
		}
	  }

	  #endregion

	  // internal variable list

		/// <summary>
		///  Graphic from template.
		///  </summary>
		internal DRAROVEL_TemplateGraphic graphic ;

	    /// <summary>
	    /// Picture file path.
	    /// </summary>
		internal String graphicPath ;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_location">
		///  element location
		///  </param>
		/// <param name="_graphic">
		///  graphic from template
		///  </param>
		/// <param name="_path">
		///  path to defining graphics
		///  </param>
		/// <param name="_index">
		///  element visibility index
		///  </param>
		public DRAROVEL_PrintLayoutGraphic(
										DRAROVEL_PrintLayoutLocation _location,
										DRAROVEL_TemplateGraphic        _graphic,
										String     _path,
										int        _index
									  ) : base( _location, DRAROVEL_PrintLayoutElementType.Graphic, _index )
		{
			// The path and the template graphic are stored independently. Either one may be null
			// or empty, and the default instance sets both that way.
			graphicPath = _path ;
			graphic = _graphic ;
			FName="graphic";
		}


		/// <summary>
		/// Create default instance.
		/// </summary>
		/// <returns>
		///  new default instance
		///  </returns>
		public static DRAROVEL_PrintLayoutElement CreateDefault()
		{
			return CreateDefault( DRAROVEL_PrintLayoutGraphic.MetaClass.Instance ) ;
		}

		/// <summary>
		/// Create default instance (for internal use only).
		/// </summary>
		/// <returns>
		///  new default instance
		///  </returns>
		public static DRAROVEL_PrintLayoutElement CreateDefault(
														DRAROVEL_PrintLayoutElement.MetaClass _metaclass
														   )
		{
		    // A default graphic has no template graphic, an empty path and visibility index 0.
		    // This index differs from the 1 used by the map, legend, scale and north arrow.
		    DRAROVEL_PrintLayoutElement result = new DRAROVEL_PrintLayoutGraphic(
																		  DRAROVEL_PrintLayoutLocation.CreateDefault(),
																		  null,
																		  "",
																		  0
														                   ) ;
			return result ;
		}

		/// <summary>
		///  Graphic from template (for internal use only).
		///  </summary>
		public DRAROVEL_TemplateGraphic Graphic
		{
			get { return graphic ; }
			set { graphic = value ; }
		}

		/// <summary>
		/// Picture path (for internal use only).
		/// </summary>
		public String Path
		{
			get { return graphicPath ; }
			set { graphicPath = value ; }
		}

	  /// <inheritdoc/>
	  public override DRAROVEL_PrintLayoutElement.MetaClass GetMetaClass()
	  {
		// This returns the same shared instance for every graphic element.
		return DRAROVEL_PrintLayoutGraphic.MetaClass.Instance;
	  }
	} // DRAROVEL_PrintLayoutGraphic


	/// <summary>
	///	Class describing Text on print layout (for internal use only).
	/// </summary>
	public class DRAROVEL_PrintLayoutText : DRAROVEL_PrintLayoutElement
	{
	  #region mcl

	  /// <summary>
	  /// Text metaclass.
	  /// </summary>
	  new public class MetaClass : DRAROVEL_PrintLayoutElement.MetaClass
	  {
		/// <summary>
		/// Text metaclass instance.
		/// </summary>
		public readonly static MetaClass Instance = new DRAROVEL_PrintLayoutText.MetaClass();

		/// <summary>
		/// Constructor.
		/// </summary>
		protected internal MetaClass() {}

		/// <summary>
		/// Actual constructor.
		/// </summary>
		public override Type ActualType()
		{
		  return typeof( DRAROVEL_PrintLayoutText );
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_location">element location</param>
		/// <param name="_text">
		///  label text and name of value defined in metadata of DRAROVEL_UtilsPrintLayouts component
		///  </param>
		/// <param name="_font">text font</param>
		/// <param name="_style">text style</param>
		/// <param name="_size">text size</param>
		/// <param name="_color">text color</param>
		/// <param name="_align">text align</param>
		/// <param name="_bgColor">
		///  canvas background color under label, eg. to hide graphics behind; 0 - not used, 1 - white
		///  </param>
		/// <param name="_bgWidth">background wide from text boundaries</param>
		/// <param name="_index">elemetn visibility index</param>
		public Object @new( DRAROVEL_PrintLayoutLocation _location,
									String                   _text,
									String                   _font,
	  								DRAROVEL_FontStyle           _style,
			 						int                      _size,
									DRAROVEL_Color               _color,
									DRAROVEL_LabelAlignment      _align,
									DRAROVEL_Color               _bgColor,
									DRAROVEL_PrintLayoutWidth    _bgWidth,
									int                      _index
								  )
		{
		  // The arguments are passed in the constructor's order. The background color comes before
		  // the background width, and the index comes last.
		  return new DRAROVEL_PrintLayoutText( _location,
										   _text,
										   _font,
										   _style,
										   _size,
										   _color,
	                                       _align,
										   _bgColor,
										   _bgWidth,
										   _index
										  );
		}
		/// <summary>
		/// Create instance with default parameters
		/// </summary>
		/// <returns>
		/// new DRAROVEL_PrintLayoutElement instance
		/// </returns>
		public override DRAROVEL_PrintLayoutElement CreateDefault()
		{
		  return DRAROVEL_PrintLayoutText.CreateDefault( this);
		}
	  }

	  #endregion

	  // internal variable list

		/// <summary>
		///	Label text.
		/// </summary>
		internal String lblText ;

	    /// <summary>
	    /// Label text font.
	    /// </summary>
		internal String lblFntName ;

	    /// <summary>
	    /// Label text style.
	    /// </summary>
		internal DRAROVEL_FontStyle lblFntStyle ;

		/// <summary>
		///	Label text size.
		///	</summary>
		internal int lblFntSize ;

		/// <summary>
		///	Label text color.
		/// </summary>
		internal DRAROVEL_Color lblFntClr ;

	    /// <summary>
	    /// Label text align.
	    /// </summary>
		internal DRAROVEL_LabelAlignment lblAlign ;

		/// <summary>
		///	Background color.
		/// </summary>
		internal DRAROVEL_Color lblBackGrndClr ;

	    /// <summary>
	    /// Background wide from text boundaries.
	    /// </summary>
		internal DRAROVEL_PrintLayoutWidth lblBackGrndWdth ;


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_location">
		///  element location
		///  </param>
		/// <param name="_text">
		///  label text and name of value defined in metadata of DRAROVEL_PrintableViewer component
		///  </param>
		/// <param name="_font">
		///  text font
		///  </param>
		/// <param name="_style">
		///  text style
		///  </param>
		/// <param name="_size">
		///  text size
		///  </param>
		/// <param name="_color">
		///  text color
		///  </param>
		/// <param name="_align">
		///  text alignment
		///  </param>
		/// <param name="_bgColor">
		///  canvas background color under label, eg. to hide graphics behind; 0 - not used, 1 - white
		///  </param>
		/// <param name="_bgWidth">
		///  background wide from text boundaries
		///  </param>
		/// <param name="_index">
		///  element visibility index
		///  </param>
		public DRAROVEL_PrintLayoutText(
									DRAROVEL_PrintLayoutLocation _location,
									String _text,
									String _font,
									DRAROVEL_FontStyle _style,
									int _size,
									DRAROVEL_Color     _color,
									DRAROVEL_LabelAlignment _align,
									DRAROVEL_Color   _bgColor,
									DRAROVEL_PrintLayoutWidth     _bgWidth,
									int _index
								  ) : base( _location, DRAROVEL_PrintLayoutElementType.Text, _index )
		{
			lblText = _text ;
			lblFntName = _font ;
			lblFntStyle = _style ;
			lblFntSize = _size ;
			lblFntClr = _color ;
			lblAlign = _align ;
			FName="text";
			// The background color and width are stored as given, with no check between them. A
			// None color with a nonzero width is kept unchanged.
			lblBackGrndClr = _bgColor ;
			lblBackGrndWdth = _bgWidth ;
		}

		/// <summary>
		/// Create default instance.
		/// </summary>
		/// <returns>
		///  new default instance
		///  </returns>
		public static DRAROVEL_PrintLayoutElement CreateDefault()
		{
			return CreateDefault( DRAROVEL_PrintLayoutText.MetaClass.Instance ) ;
		}

		/// <summary>
		/// Create default instance (for internal use only).
		/// </summary>
		/// <returns>
		///  new default instance
		///  </returns>
		public static DRAROVEL_PrintLayoutElement CreateDefault(
														DRAROVEL_PrintLayoutElement.MetaClass _metaclass
														   )
		{
			// A default text is "Text" in Arial regular 8, black and left-justified, with
			// visibility index -1. The background color is None and its width is 0 px, so by
			// default there is no background area around the text.
			DRAROVEL_PrintLayoutElement result = new DRAROVEL_PrintLayoutText(
						   												DRAROVEL_PrintLayoutLocation.CreateDefault(),
						   												"Text",
						   												"Arial",
						   												DRAROVEL_FontStyle.Regular,
						   												8,
						   												DRAROVEL_Color.Black,
						   												DRAROVEL_LabelAlignment.LeftJustify,
																		DRAROVEL_Color.None,
																		new DRAROVEL_PrintLayoutWidth( 0, DRAROVEL_PrintLayoutUnits.uPx ),
						   												-1
						   											   ) ;
			return result ;
		}

		/// <summary>
		///	Label text (for internal use only).
		///	</summary>
		public String Text
		{
			get { return lblText ; }
			set { lblText = value ; }
		}

		/// <summary>
		///	Label font (for internal use only).
		///	</summary>
		public String Font
		{
			get { return lblFntName ; }
			set { lblFntName = value ; }
		}

		/// <summary>
		///	Label style (for internal use only).
		/// </summary>
		public DRAROVEL_FontStyle Style
		{
			get { return lblFntStyle ; }
			set { lblFntStyle = value ; }
		}

		/// <summary>
		///	Label size (for internal use only).
		/// </summary>
		public int Size
		{
			get { return lblFntSize ; }
			set { lblFntSize = value ; }
		}

		/// <summary>
		///	Label color (for internal use only).
		///	</summary>
		public DRAROVEL_Color Color
		{
			get { return lblFntClr ; }
			set { lblFntClr = value ; }
		}

		/// <summary>
		///	Label align (for internal use only).
		/// </summary>
		public DRAROVEL_LabelAlignment Align
		{
			get { return lblAlign ; }
			set { lblAlign = value ; }
		}

		/// <summary>
		///	Background color (for internal use only).
		/// </summary>
		public DRAROVEL_Color BackgroundColor
		{
			get { return lblBackGrndClr ; }
			set { lblBackGrndClr = value ; }
		}

	    /// <summary>
	    /// Background wide (for internal use only).
	    /// </summary>
		public DRAROVEL_PrintLayoutWidth BackgroundWidth
		{
			get { return lblBackGrndWdth ; }
			set { lblBackGrndWdth = value ; }
		}

	  /// <inheritdoc/>
	  public override DRAROVEL_PrintLayoutElement.MetaClass GetMetaClass()
	  {
		// This returns the same shared instance for every text element.
		return DRAROVEL_PrintLayoutText.MetaClass.Instance;
	  }
	} // DRAROVEL_PrintLayoutText


	/// <summary>
	///	Class describing frame on print layout (for internal use only).
	/// </summary>
	public class DRAROVEL_PrintLayoutFrame : DRAROVEL_PrintLayoutElement
	{
	  #region mcl

	  /// <summary>
	  /// Frame metaclass.
	  /// </summary>
	  new public class MetaClass : DRAROVEL_PrintLayoutElement.MetaClass
	  {
		/// <summary>
		/// Frame metaclass instance.
		/// </summary>
		public readonly static MetaClass Instance = new DRAROVEL_PrintLayoutFrame.MetaClass();

		/// <summary>
		/// Constructor.
		/// </summary>
		protected internal MetaClass() {}

		/// <summary>
		/// Actual constructor.
		/// </summary>
		public override Type ActualType()
		{
		  return typeof( DRAROVEL_PrintLayoutFrame );
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_location">element location</param>
		/// <param name="_color">frame color</param>
		/// <param name="_width">frame width</param>
		/// <param name="_index">element visibility index</param>
		public Object @new( DRAROVEL_PrintLayoutLocation _location,
	                                DRAROVEL_Color               _color,
									DRAROVEL_PrintLayoutWidth   _width,
									int                      _index
								  )
		{
		  return new DRAROVEL_PrintLayoutFrame( _location,
											_color,
											_width,
											_index
										   );
		}
		/// <summary>
		/// Create instance with default parameters
		/// </summary>
		/// <returns>
		/// new DRAROVEL_PrintLayoutElement instance
		/// </returns>
		public override DRAROVEL_PrintLayoutElement CreateDefault()
		{
		  return DRAROVEL_PrintLayoutFrame.CreateDefault( this );
		}
	  }

	  #endregion

	  // internal variable list

		/// <summary>
		///	Frame color.
		///  </summary>
		internal DRAROVEL_Color frmeClr ;

		/// <summary>
		///	Frame width.
		/// </summary>
		internal DRAROVEL_PrintLayoutWidth frmeWdth ;


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_location">
		///  element location
		///  </param>
		/// <param name="_color">
		///  frame color
		///  </param>
		/// <param name="_width">
		///  frame width
		///  </param>
		/// <param name="_index">
		///  element visibility index
		///  </param>
		public DRAROVEL_PrintLayoutFrame(
										DRAROVEL_PrintLayoutLocation _location,
										DRAROVEL_Color   _color,
										DRAROVEL_PrintLayoutWidth    _width,
										int                      _index
									 ) : base( _location, DRAROVEL_PrintLayoutElementType.Frame, _index )
		{
			frmeClr = _color ;
			frmeWdth = _width ;
			FName="frame";
		}

		/// <summary>
		/// Create default instance.
		/// </summary>
		/// <returns>
		///  new default instance
		///  </returns>
		public static DRAROVEL_PrintLayoutElement CreateDefault()
		{
			return CreateDefault( DRAROVEL_PrintLayoutFrame.MetaClass.Instance ) ;
		}

		/// <summary>
		/// Create default instance (for internal use only).
		/// </summary>
		/// <returns>
		///  new default instance
		///  </returns>
		public static DRAROVEL_PrintLayoutElement CreateDefault(
														DRAROVEL_PrintLayoutElement.MetaClass _metaclass
														   )
		{
			// A default frame is black, 1 px wide, with visibility index 0.
			DRAROVEL_PrintLayoutElement result = new DRAROVEL_PrintLayoutFrame(
																		DRAROVEL_PrintLayoutLocation.CreateDefault(),
																		DRAROVEL_Color.Black,
																		new DRAROVEL_PrintLayoutWidth( 1, DRAROVEL_PrintLayoutUnits.uPx ),
																		0
																	  ) ;
			return result ;
		}

		/// <summary>
		/// Frame color (for internal use only).
		/// </summary>
		public DRAROVEL_Color Color
		{
			get { return frmeClr ; }
			set { frmeClr = value ; }
		}

	    /// <summary>
	    /// Frame width (for internal use only).
	    /// </summary>
		public DRAROVEL_PrintLayoutWidth Width
		{
			get { return frmeWdth ; }
			set { frmeWdth = value ; }
		}

	  /// <inheritdoc/>
	  public override DRAROVEL_PrintLayoutElement.MetaClass GetMetaClass()
	  {
		// This returns the same shared instance for every frame.
		return DRAROVEL_PrintLayoutFrame.MetaClass.Instance;
	  }
	} // DRAROVEL_PrintLayoutFrame

	/// <summary>
	///	Class describing page on print layout (for internal use only).
	/// </summary>
	public class DRAROVEL_PrintLayoutPage : DRAROVEL_PrintLayoutElement
	{
	  #region mcl

	  /// <summary>
	  /// Page metaclass.
	  /// </summary>
	  new public class MetaClass : DRAROVEL_PrintLayoutElement.MetaClass
	  {
		/// <summary>
		/// Page metaclass instance.
		/// </summary>
		public readonly static MetaClass Instance = new DRAROVEL_PrintLayoutPage.MetaClass();

		/// <summary>
		/// Constructor.
		/// </summary>
		protected internal MetaClass() {}

		/// <summary>
		/// Actual constructor.
		/// </summary>
		public override Type ActualType()
		{
		  return typeof( DRAROVEL_PrintLayoutPage );
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_location">element location</param>
		/// <param name="_width">page width</param>
		/// <param name="_height">page height</param>
		public Object @new( DRAROVEL_PrintLayoutLocation _location,
									DRAROVEL_PrintLayoutWidth    _width,
									DRAROVEL_PrintLayoutWidth    _height
		                          )
		{
		  return new DRAROVEL_PrintLayoutPage( _location,
						 				   _width,
		                                   _height
		                                 );
		}
		/// <summary>
		/// Create instance with default parameters
		/// </summary>
		/// <returns>
		/// new DRAROVEL_PrintLayoutElement instance
		/// </returns>
		public override DRAROVEL_PrintLayoutElement CreateDefault()
		{
		  return DRAROVEL_PrintLayoutPage.CreateDefault( this );
		}
	  }

	  #endregion

	  // internal variable list

		/// <summary>
		///	Width of page.
		/// </summary>
		internal DRAROVEL_PrintLayoutWidth pageWidth ;

		/// <summary>
		///	Height of page.
		///	</summary>
		internal DRAROVEL_PrintLayoutWidth pageHeight ;


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_location">
		///  element location
		///  </param>
		/// <param name="_width">
		///  page width
		///  </param>
		/// <param name="_height">
		///  page height
		///  </param>
		public DRAROVEL_PrintLayoutPage(
										DRAROVEL_PrintLayoutLocation _location,
										DRAROVEL_PrintLayoutWidth    _width,
										DRAROVEL_PrintLayoutWidth    _height
		                           ) : base( _location, DRAROVEL_PrintLayoutElementType.Page, 1 )
		{
			// The page always passes visibility index 1 to the base, because its constructor takes
			// no index parameter.
			pageWidth = _width ;
			pageHeight = _height ;
			FName="page";
		}

		/// <summary>
		/// Create default instance.
		/// </summary>
		/// <returns>
		///  new default instance
		///  </returns>
		public static DRAROVEL_PrintLayoutElement CreateDefault()
		{
			return CreateDefault( DRAROVEL_PrintLayoutPage.MetaClass.Instance ) ;
		}

		/// <summary>
		/// Create default instance (for internal use only).
		/// </summary>
		/// <returns>
		///  new default instance
		///  </returns>
		public static DRAROVEL_PrintLayoutElement CreateDefault(
														DRAROVEL_PrintLayoutElement.MetaClass _metaclass
														   )
		{
			// A default page is 1 px by 1 px. Callers are expected to set real dimensions through
			// Width and Height.
			DRAROVEL_PrintLayoutElement result = new DRAROVEL_PrintLayoutPage(
																	  DRAROVEL_PrintLayoutLocation.CreateDefault(),
																	  new DRAROVEL_PrintLayoutWidth( 1, DRAROVEL_PrintLayoutUnits.uPx ),
																	  new DRAROVEL_PrintLayoutWidth( 1, DRAROVEL_PrintLayoutUnits.uPx )
																	 ) ;

			return result ;
		}

		/// <summary>
		///	Width of page (for internal use only).
		///	</summary>
		public DRAROVEL_PrintLayoutWidth Width
		{
			get { return pageWidth ; }
			set { pageWidth = value ; }
		}

		/// <summary>
		///	Height of page (for internal use only).
		/// </summary>
		public DRAROVEL_PrintLayoutWidth Height
		{
			get { return pageHeight ; }
			set { pageHeight = value ; }
		}

	  /// <inheritdoc/>
	  public override DRAROVEL_PrintLayoutElement.MetaClass GetMetaClass()
	  {
		// This returns the same shared instance for every page.
		return DRAROVEL_PrintLayoutPage.MetaClass.Instance;
	  }
	} // DRAROVEL_PrintLayoutPage

}
