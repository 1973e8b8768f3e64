using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// <para>
	/// Class representin Custom Symbol Object.
	/// </para>
	/// </summary>
	public class DRAROVEL_MVTCustomSymbol : DRAROVEL_ParamsUserObject
	{
		/// <summary>
		///  symbol name
		/// </summary>
		public String SymbolName;

		/// <summary>
		///  symbol with
		/// </summary>
		public float SymbolWidth;

		/// <summary>
		///  transparency
		/// </summary>
		public float Transparency;

		/// <summary>
		///  query color fill
		/// </summary>
		public DRAROVEL_MVTQuery QFillColor;

		/// <summary>
		///  query fill pattern
		/// </summary>
		public DRAROVEL_MVTQuery QFillPattern;

		/// <summary>
		///  query fill outline color
		/// </summary>
		public DRAROVEL_MVTQuery QFillOutlineColor;

		/// <summary>
		///  query fill opacity
		/// </summary>
		public DRAROVEL_MVTQuery QFillOpacity;

		/// <summary>
		///  query line color
		/// </summary>
		public DRAROVEL_MVTQuery QLineColor;

		/// <summary>
		///  query line width
		/// </summary>
		public DRAROVEL_MVTQuery QLineWidth;

		/// <summary>
		///  query line opacity
		/// </summary>
		public DRAROVEL_MVTQuery QLineOpacity;

		/// <summary>
		///  query text size
		/// </summary>
		public DRAROVEL_MVTQuery QTextSize;

		/// <summary>
		///  query text color
		/// </summary>
		public DRAROVEL_MVTQuery QTextColor;

		/// <summary>
		///  query text halo color
		/// </summary>
		public DRAROVEL_MVTQuery QTextHaloColor;

		/// <summary>
		///  query symbol size
		/// </summary>
		public DRAROVEL_MVTQuery QSymbolSize;


		/// <summary>
		/// Destroy object.
		/// </summary>
		protected internal override void doDestroy(
		)
		{
            // Each query is owned by this symbol and freed here; any of them may still be null, as
            // set in the constructor, and is freed through a local.
            Object tmp = this.QFillColor ;
            LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
            this.QFillColor = (DRAROVEL_MVTQuery)( tmp ) ;
            tmp = this.QFillPattern ;
            LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
            this.QFillPattern = (DRAROVEL_MVTQuery)( tmp ) ;
            tmp = this.QFillOutlineColor ;
            LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
            this.QFillOutlineColor = (DRAROVEL_MVTQuery)( tmp ) ;
            tmp = this.QFillOpacity ;
            LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
            this.QFillOpacity = (DRAROVEL_MVTQuery)( tmp ) ;
            tmp = this.QLineColor ;
            LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
            this.QLineColor = (DRAROVEL_MVTQuery)( tmp ) ;
            tmp = this.QLineWidth ;
            LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
            this.QLineWidth = (DRAROVEL_MVTQuery)( tmp ) ;
            tmp = this.QLineOpacity ;
            LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
            this.QLineOpacity = (DRAROVEL_MVTQuery)( tmp ) ;
            tmp = this.QTextSize ;
            LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
            this.QTextSize = (DRAROVEL_MVTQuery)( tmp ) ;
            tmp = this.QTextColor ;
            LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
            this.QTextColor = (DRAROVEL_MVTQuery)( tmp ) ;
            tmp = this.QTextHaloColor ;
            LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
            this.QTextHaloColor = (DRAROVEL_MVTQuery)( tmp ) ;
            tmp = this.QSymbolSize ;
            LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
            this.QSymbolSize = (DRAROVEL_MVTQuery)( tmp ) ;
			base.doDestroy();
		}


		/// <summary>
		/// Default constructor
		/// </summary>
		public DRAROVEL_MVTCustomSymbol()
		{
		    this.SymbolName = "";
		    this.SymbolWidth = 0;
		    // Transparency starts at 1 while every query starts null, so a new symbol has no
		    // property-based values until queries are assigned.
		    this.Transparency = 1;

		    this.QFillColor = null;
		    this.QFillPattern = null;
		    this.QFillOutlineColor = null;
		    this.QFillOpacity = null;

		    this.QLineColor =  null;
		    this.QLineWidth =   null;
		    this.QLineOpacity = null;

		    this.QTextSize = null;
		    this.QTextColor = null;
		    this.QTextHaloColor = null;

		    this.QSymbolSize = null;
		}

		/// <summary>
		///  Creates an instance of the object of the same value as this instance.
		/// </summary>
		/// <returns>
		///  Copy of the object.
		/// </returns>
		public override DRAROVEL_ParamsUserObject CreateCopy(
			)
		{
            unchecked {
			// Every query is copied through copyQuery, so the copy owns its own query objects and
			// both symbols can be destroyed separately.
			DRAROVEL_MVTCustomSymbol retObject = new DRAROVEL_MVTCustomSymbol() ;
			retObject.SymbolName   = this.SymbolName ;
			retObject.SymbolWidth  = this.SymbolWidth ;
			retObject.Transparency = this.Transparency ;
			retObject.QFillColor        = copyQuery(this.QFillColor ) ;
			retObject.QFillPattern      = copyQuery(this.QFillPattern) ;
			retObject.QFillOutlineColor = copyQuery(this.QFillOutlineColor) ;
			retObject.QFillOpacity      = copyQuery(this.QFillOpacity) ;
			retObject.QLineColor        = copyQuery(this.QLineColor) ;
			retObject.QLineWidth        = copyQuery(this.QLineWidth ) ;
			retObject.QLineOpacity      = copyQuery(this.QLineOpacity) ;
			retObject.QTextSize         = copyQuery(this.QTextSize) ;
			retObject.QTextColor        = copyQuery(this.QTextColor) ;
			retObject.QTextHaloColor    = copyQuery(this.QTextHaloColor) ;
			retObject.QSymbolSize       = copyQuery(this.QSymbolSize) ;
			return retObject;
            }
		}

		/// <summary>
		/// A null query stays null in the copy instead of failing on CreateCopy.
		/// </summary>
		internal static DRAROVEL_MVTQuery copyQuery( DRAROVEL_MVTQuery query )
		{
			if ( query != null )
			  return query.CreateCopy() ;
			else
			  return null ;
		}


	}
}
