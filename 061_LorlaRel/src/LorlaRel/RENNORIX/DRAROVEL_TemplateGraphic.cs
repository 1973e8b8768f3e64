/*
 * Keeps a single image source, which is a copied bitmap, a file path or an in-memory copy of a
 * stream, and draws it scaled to fit a rectangle with its aspect ratio kept. Each Load method
 * first frees the previous bitmap and stream, then sets one source and clears the others. Draw
 * prefers the bitmap. Otherwise it prepares a symbol from the path or stream through the global
 * symbol list, draws it centred, unprepares it and asks the list to delete it again.
 */
using System;
using System.IO;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Generic object to render template graphic.
	/// </summary>
	public class DRAROVEL_TemplateGraphic : DRAROVEL_ObjectDisposable
	{

		#region variables 

		internal DRAROVEL_Bitmap bmp;
		internal string path;
		internal Stream  srm;

		#endregion variables 

		#region protected

		/// <summary>
		/// Destroy the instance.
		/// </summary>
		protected internal override void doDestroy()
		{
			object temp_bmp = bmp;
			LorlaRel.RTL.__Global.FreeObject( ref temp_bmp );
			bmp = (DRAROVEL_Bitmap)temp_bmp;
			object temp_srm = srm;
			LorlaRel.RTL.__Global.FreeObject( ref temp_srm );
			srm = (Stream)temp_srm;

			base.doDestroy();
		}

		#endregion protected

		#region .ctor

		/// <summary>
		/// Create a DRAROVEL_TemplateGraphic instance.
		/// </summary>
		public DRAROVEL_TemplateGraphic()
		{
			bmp  =  null;
			path = "";
			srm  =  null;
		}
		#endregion .ctor

		#region public

		/// <summary>
		/// Load from a given Bitmap.
		/// </summary>
		/// <param name="_bitmap">image to load</param>
		public void LoadFromBitmap(DRAROVEL_Bitmap _bitmap)
		{
			object temp_bmp = bmp;
			LorlaRel.RTL.__Global.FreeObject( ref temp_bmp );
			bmp = (DRAROVEL_Bitmap)temp_bmp;
			object temp_srm = srm;
			LorlaRel.RTL.__Global.FreeObject( ref temp_srm );
			srm = (Stream)temp_srm;

			bmp = new DRAROVEL_Bitmap( );
			bmp.Assign(_bitmap);

			path = "";
			srm  = null;
		}

		/// <summary>
		/// Load from a given path.
		/// </summary>
		/// <param name="_path">path to file (PNG, JPG, GIF or JSON)</param>
		public void LoadFromFile(string _path)
		{
			object temp_bmp = bmp;
			LorlaRel.RTL.__Global.FreeObject( ref temp_bmp );
			bmp = (DRAROVEL_Bitmap)temp_bmp;
			object temp_srm = srm;
			LorlaRel.RTL.__Global.FreeObject( ref temp_srm );
			srm = (Stream)temp_srm;

			path = _path;

			bmp  = null;
			srm  = null;
		}

		/// <summary>
		/// Load from a given stream.
		/// </summary>
		/// <param name="_stream">stream to load (SVG or JSON)</param>
		public void LoadFromStream(Stream _stream)
		{
			object temp_bmp = bmp;
			LorlaRel.RTL.__Global.FreeObject( ref temp_bmp );
			bmp = (DRAROVEL_Bitmap)temp_bmp;
			object temp_srm = srm;
			LorlaRel.RTL.__Global.FreeObject( ref temp_srm );
			srm = (Stream)temp_srm;

			// The stream is copied into a MemoryStream that this object owns. If copying throws,
			// srm becomes null and, with path and bmp cleared, Draw has nothing to draw.
			srm = new MemoryStream( );
			try
			{
				TStreamExtender.CopyFrom( srm, _stream, TStreamExtender.Size( _stream ) );
				srm.Position = 0;
			}
			catch ( Exception )
			{
				srm = null;
			}

			path = "";
			bmp = null;
		}

		/// <summary>
		/// Draw template graphic.
		/// </summary>
		/// <returns>
		/// True if draw is successfull.
		/// </returns>
		public virtual bool Draw( DRAROVEL_RendererAbstract _renderer,
								   System.Drawing.Rectangle _rect
								 )
			{
				int  w, h ;
				DRAROVEL_SymbolAbstract v ;
				string s  = null ;
				bool  result = false;

				// A zero width or height draws nothing and returns false.
				if ( ( _rect.Width == 0 ) || ( _rect.Height == 0) )
					return false ;

				w = _rect.Width  ;
				h = _rect.Height ;

				if ( bmp != null ) {
					if ( ! ( ( bmp.IsEmpty ) || ( bmp.Width <= 0 ) || ( bmp.Height <= 0 ) ) ) {
						// The scale c is the smaller of the two fit ratios, and the bitmap is
						// centred in a rectangle built from the width and height alone, starting
						// at 0,0. A 200x100 rect and a 50x50 bitmap give c 2 and the rectangle
						// (50,0)-(150,100).
						double c = Math.Min( w  / (double)bmp.Width  , h / (double)bmp.Height ) ;
						_renderer.RenderBitmap( null, bmp,
							LorlaRel.RTL.__Global.Rect(
								(int)LorlaRel.RTL.__Global.RoundS( ( w - c * bmp.Width  ) / 2 ),
								(int)LorlaRel.RTL.__Global.RoundS( ( h - c * bmp.Height ) / 2 ),
								(int)LorlaRel.RTL.__Global.RoundS( ( w + c * bmp.Width  ) / 2 ),
								(int)LorlaRel.RTL.__Global.RoundS( ( h + c * bmp.Height ) / 2 )
							),true
						);

						result = true;
					}
					// Once a bitmap is set, path and stream are never tried, even if the bitmap is
					// empty.
					return result ;
				}

				v = null ;
				if (!string.IsNullOrEmpty(path))
				{
					// Preparation failures are swallowed, leaving v null so that Draw returns
					// false.
					try
					{
						s  = path ;
						v = (DRAROVEL_SymbolAbstract) __Global.SymbolList().Prepare( s  ) ;
					}
					catch ( Exception )
					{
					}
				}
				else
				if (srm != null )
				{
					try
					{
						// The stream is rewound because each Draw reads it again from the start.
						srm.Position = 0;
						s = "##templategraphicstream##" ;
						v = (DRAROVEL_SymbolAbstract) __Global.SymbolList().Prepare( s , srm ) ;
					}
					catch ( Exception )
					{
					}
				}

				if ( v != null ) {
					try {
						if ( ! ( ( v.Width <= 0 ) || ( v.Height <= 0 ) ) ) {
							double c = Math.Min( w / (double)v.Width, h / (double )v.Height ) ;
							// The size passed is the negated larger extent after scaling. A 40x20
							// symbol in a 200x100 rect gives c 5 and size -200.
							v.Prepare( _renderer.Viewer,
								(int)-Math.Max( LorlaRel.RTL.__Global.RoundS( v.Width  * c ), LorlaRel.RTL.__Global.RoundS( v.Height * c ) ),
								DRAROVEL_Color.Black, DRAROVEL_Color.Black, 0, 0, DRAROVEL_LabelPosition.MiddleCenter, true, _renderer ) ;
							v.Draw( w / 2, h / 2 ) ;
							v.Unprepare() ;

							result = true;
						}
					}
					finally
					{
						// This runs even if drawing throws, so the entry prepared under s is
						// always handed to InternalDelete before Draw leaves.
						__Global.SymbolList().InternalDelete( s ) ;
					}
				}

			return result ;
			}

		#endregion public

	}
}
