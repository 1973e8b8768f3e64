 /*
  * Turns a vector tile layer into a raster: a pixel layer whose bitmap comes from drawing a
  * DRAROVEL_LayerMVT into an off-screen viewer. GetBitmap works out how many pixels the whole tile
  * needs at the requested scale and passes that to RenderSize. RenderSize resizes the raster,
  * builds a vector layer on the same stream and extent, and draws it through DoBitmapRender before
  * the base class serves the pixels.
  */
 namespace LorlaRel.RENNORIX
{
	using System;
	using System.IO ;
	using System.Runtime.CompilerServices;
	using System.Drawing;
	using System.Windows.Forms;
    using LorlaRel.RTL;
			
	/// <summary>
	/// Class responsible for handling MVT pixel layers and its renderers on client side.
	/// </summary>
	public class DRAROVEL_LayerMVTPixel : DRAROVEL_LayerPixel
	{
		#region Nested classes

		public new class MetaClass : DRAROVEL_LayerPixel.MetaClass
		{
			public static readonly DRAROVEL_LayerMVTPixel.MetaClass Instance ;
            static MetaClass()
            {
                Instance = new DRAROVEL_LayerMVTPixel.MetaClass();

            }
			protected internal MetaClass()
			{
			}
			public override System.Type ActualType()
			{
				return typeof(DRAROVEL_LayerMVTPixel);
			}
			/// <summary>
			/// Factory taking the tile level, which later becomes the style level of the rendered
			/// vector layer.
			/// </summary>
			public Object @new( Int32 _level)
			{
				  return new DRAROVEL_LayerMVTPixel( _level)  ;
			}
		}
		/// <summary>
		/// Carries the target bitmap, this pixel layer and the vector layer being drawn into
		/// DoBitmapRender.
		/// </summary>
		internal struct RenderContext
		{
			public DRAROVEL_Bitmap bmp;
			public DRAROVEL_LayerMVTPixel nw;
			public DRAROVEL_LayerMVT lv;
		}
		#endregion //Nested classes

		
		internal Int32 tileLevel ;
		internal Object styler ;
		
		/// <summary>
		/// Kept empty so the base setup does not run when the layer opens; RenderSize calls
		/// base.setUp once the raster size is known.
		/// </summary>
		protected internal override void setUp ()
		{
		}
		
		protected internal override void doDestroy ()
		{
			base.doDestroy() ;
		}
		
        public DRAROVEL_LayerMVTPixel (Int32 _level) 
			:base( )
		{
			tileLevel = _level ;
			styler = null ;
		}
		
		public override bool GetBitmap( DRAROVEL_Extent _extent, Int32[] _bitmap, Int32 _width, Int32 _height )
		{
			DRAROVEL_LayerMVTPixel self = this;
			// Scales the requested pixel width by the ratio of tile extent to requested extent. A
			// tile 10 units wide, viewed through a 5-unit window at 256 pixels, gives w = 512.
			Int32 w = (Int32)LorlaRel.RTL.__Global.RoundS( ( FExtent.XMax - FExtent.XMin ) / ( _extent.XMax - _extent.XMin ) * _width ) ;
			Int32 h = (Int32)LorlaRel.RTL.__Global.RoundS( ( FExtent.YMax - FExtent.YMin ) / ( _extent.YMax - _extent.YMin ) * _height ) ;
			// A tile much smaller than the view rounds to 0, which is raised to 1 so the raster
			// never has zero size.
			if ( w == 0 ) w = 1 ;
			self.RenderSize( w, styler ) ;
			bool res = base.GetBitmap( _extent, _bitmap, _width, _height ) ;
            return res;
		}
		
		/// <summary>
		/// Change tile size. The layer is rendered anew at this size.
		/// </summary>
		/// <param name="_size">
		/// destination tile size
		/// </param>
		/// <param name="_styler">
		/// style object
		/// </param>
		public void RenderSize(Int32 _size, Object _styler)
		{
			DRAROVEL_LayerMVTPixel self = this;
			RenderContext obj;
			{
				RenderContext _temp_struct_0  = new RenderContext();
				obj = _temp_struct_0  ;
			}
			obj.nw = this;
			// An unchanged size returns before anything else, so the styler argument is then not
			// stored and nothing is re-rendered.
			if ((FBitWidth == _size) && (FBitHeight == _size))
				return;

			FBitWidth = _size;
			FBitHeight = _size;
			FCellWidth = FBitWidth;
			FCellHeight = FBitHeight;
			baseCellWidth = FBitWidth;
			baseCellHeight = FBitHeight;
			FBandsCount = 3;
			realBitCount = 24;
			// Three 8-bit bands give 3 bytes per pixel, so a 256-pixel row is 768 bytes.
			realLineWidth = self.BitWidth * this.realBitCount / 8;
			intLineWidth = realLineWidth;

			styler = _styler;
			  obj.lv = new DRAROVEL_LayerMVT()  ;
			obj.lv.Extent = self.Extent;
			obj.lv.Stream = self.Stream;
			obj.lv.Path = "";
			obj.lv.styleLevel = tileLevel;
			obj.lv.Params.Style = self.Params.Style;
			obj.lv.styler = styler;

			try
			{
				base.setUp();
			}
			catch( System.Exception ex )
			{
				// Any failure in base setup surfaces as an EGIS_Exception with the server-error
				// text and the original message.
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_SERVER_ERROR ), ex.Message, 0);
			}

			obj.bmp = new DRAROVEL_Bitmap(FBitWidth, FBitHeight);
            try
            {
                obj.bmp.Premultiplied = true;
                DoBitmapRender(ref obj);
                obj.bmp.LockPixels(ref oBitmap, false, FBitmapFormat, FBitmapLinesOrder);
            }
            finally
            {
                // The temporary bitmap is freed whether rendering succeeds or throws.
                Object bmp = obj.bmp;
                LorlaRel.RTL.__Global.FreeObject(ref bmp);
                obj.bmp = null;
            }        
		}
		
		/// <pasref name="GetMetaClass"/>
		public override DRAROVEL_Layer.MetaClass GetMetaClass ()
		{
			return DRAROVEL_LayerMVTPixel.MetaClass.Instance ;
		}
		internal static void DoBitmapRender(ref RenderContext a)
		{
			IGIS_Viewer obj = a.bmp.CreateViewer() as IGIS_Viewer;
	
			// Background color is taken only when a styler is set, and the styler is then expected
			// to be a DRAROVEL_MVTStyler.
			if (a.nw.styler != null)
			{
				DRAROVEL_Color clr = (a.nw.styler as DRAROVEL_MVTStyler).BackgroundColor;
                obj.Color = clr;
			}
			// The off-screen viewer takes its PPI from the viewer this pixel layer refers to.
			obj.CustomPPI = a.nw.Viewer.Ref.PPI;


			obj.RestrictedDrag = false;
			obj.UseRTree = false;
			// The MVT layer is added, and the visible extent set to this layer's extent, between
			// Lock and Unlock.
			obj.Lock();
			obj.Add(a.lv);
            obj.VisibleExtent = a.nw.Extent ;
			obj.Unlock();
		}
    }
}
