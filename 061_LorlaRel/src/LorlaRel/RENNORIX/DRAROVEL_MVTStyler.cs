using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// <para>
	///  MVT Vector Tiles Style.
	/// </para>
	/// <para>
	/// More information at <see cref="http://docs.mapbox.com/mapbox-gl-js/style-spec"/>.
	/// </para>
	/// </summary>
	public class DRAROVEL_MVTStyler : DRAROVEL_Object
	{
		internal Object inherited ;

		/// <summary>
		/// Destroy style Object.
		/// </summary>
		protected internal override void doDestroy(
		)
		{
            // The wrapped styler is freed through a local and written back, so the field ends up
            // as whatever FreeObject leaves in the reference.
            Object tmp = this.inherited ;
            LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
            this.inherited = (Object)( tmp ) ;
			base.doDestroy();
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		public DRAROVEL_MVTStyler()
		{
        // Every public member casts this field to T_MVTStyler, so it must hold that type for the
        // object's whole life.
        unchecked {
			this.inherited = new LorlaRel.Internal.T_MVTStyler() ;
        }
		}

		/// <summary>
		/// Clear the content.
		/// </summary>
		public void Clear (
		)
		{
			(this.inherited as LorlaRel.Internal.T_MVTStyler).
			 Clear( );
		}

		/// <summary>
		/// Parse the style.
		/// </summary>
		/// <param name="_path">
		///  path with a style, may begin with "file://"
		/// </param>
		public void ParseStyle (
			   String _path
		)
		{
            // Parse failures are logged and swallowed; the styler keeps whatever state the parse
            // left behind, and callers get no exception.
            try{
			(this.inherited as LorlaRel.Internal.T_MVTStyler).
			 ParseStyle( _path ) ;
            }catch(Exception exception){
                DRAROVEL_Logger.AsError(exception.Message, "Error parsing style");
            }
		}

		/// <summary>
		/// Parse the sprites.
		/// </summary>
		/// <param name="_path">
		///  path that contains the sprites, may begin with "file://"
		/// </param>
		/// <param name="_key">
		///  key to be added to sprites path
		/// </param>
		public void ParseSprites (
			   String _path,
			   String _key
		)
		{
            // Sprite failures are logged the same way, so GetSprite may later return whatever the
            // styler holds for a name that failed to load.
            try{
			(this.inherited as LorlaRel.Internal.T_MVTStyler).
			 ParseSprites( _path,
			               _key
			            ) ;
            }catch(Exception exception){
                DRAROVEL_Logger.AsError(exception.Message, "Error parsing sprites");
            }
		}

		/// <summary>
		/// Build the params.
		/// </summary>
		/// <param name="_layer">
		///  vector layer related to the style
		/// </param>
		/// <param name="_level">
		///  level on param should be built
		/// </param>
		public void BuildParams (
			   DRAROVEL_Layer _layer ,
			   int           _level
		)
		{
			(this.inherited as LorlaRel.Internal.T_MVTStyler).
			 BuildParams( _layer,
			              _level
			            ) ;
		}

		/// <summary>
		/// Sort layers for the proper rendering order.
		/// </summary>
		/// <param name="_layers">
		///  layers to sort
		/// </param>
		public void SortLayers (
			   LorlaRel.RTL.TObjectList<DRAROVEL_LayerAbstract> _layers
		)
		{
			(this.inherited as LorlaRel.Internal.T_MVTStyler).
			 SortLayers( _layers
			           ) ;
		}

		/// <summary>
		/// Get sprite.
		/// </summary>
		/// <param name="_name">
		///  sprite name
		/// </param>
		/// <returns>
		///  symbol matched to a sprite name
		/// </returns>
		public DRAROVEL_SymbolAbstract GetSprite (
			   String _name
		)
		{
			// The symbol comes straight from the wrapped styler; this wrapper adds no lookup or
			// fallback of its own.
			DRAROVEL_SymbolAbstract
               retObj ;
			retObj = (this.inherited as LorlaRel.Internal.T_MVTStyler).
			 GetSprite( _name ) ;
			return retObj ;
		}

		/// <summary>
		/// Get background color
		/// </summary>
		/// <returns>
		///  background color
		/// </returns>
		public DRAROVEL_Color BackgroundColor
		{
			get {
				return interopGet_BackgroundColor();
			}
		}

		/// <summary>
		/// Get sprite url
		/// </summary>
		/// <returns>
		///  sprite url
		/// </returns>
		public String SpritesUrl
		{
			get {
				return interopGet_SpritesUrl();
			}
		}

		/// <summary>
		/// Pixel size factor
		/// </summary>
		public double PixelSizeFactor
		{
			get {
				return interopGet_PixelSizeFactor();
			}
			// The value is passed through unchanged; no range is checked here.
			set {
				interopSet_PixelSizeFactor(value);
			}
		}

		/// <summary>
		/// The interop accessors hold the real reads and writes; the public properties only forward
		/// to them.
		/// </summary>
		internal DRAROVEL_Color interopGet_BackgroundColor() {
			DRAROVEL_Color
				retValue ;
			retValue = (this.inherited as LorlaRel.Internal.T_MVTStyler).BackgroundColor ;
			return retValue;
		}

		internal String  interopGet_SpritesUrl() {
			String retValue ;
			retValue = (this.inherited as LorlaRel.Internal.T_MVTStyler).GetSpritesUrl() ;
			return retValue;
		}

		internal double interopGet_PixelSizeFactor() {
			double retValue ;
			retValue = (this.inherited as LorlaRel.Internal.T_MVTStyler).PixelSizeFactor ;
			return retValue;
		}

		internal void interopSet_PixelSizeFactor( double _value ) {
			(this.inherited as LorlaRel.Internal.T_MVTStyler).PixelSizeFactor = _value ;
		}
	}
}
