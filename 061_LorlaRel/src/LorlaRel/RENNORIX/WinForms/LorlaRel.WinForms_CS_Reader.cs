/*
 * Draws a map scale bar for a linked viewer, either as an ordinary panel or painted onto the
 * viewer's own surface. Setting GIS_Viewer subscribes the control, and the viewer's notifications
 * reach SubscribedEvent. A non-transparent control then paints itself through OnPaint. A
 * transparent one keeps its window hidden and has PaintControl copy a cached bitmap into the
 * viewer's paint target. DrawBmp does the work for every path: it turns scale, PPI and units into
 * a rounded bar length, draws alternating segments and a label, and records the settings
 * isCacheValid later compares. Property setters go through doInvalidate, which sets IsDirty and
 * asks the viewer to repaint.
 */
namespace LorlaRel.RENNORIX.WinForms{

	/// <summary>
	/// The Viewer's scale bar visualization.
	/// </summary>
	[System.ComponentModel.ToolboxItem(true)]
	[System.Drawing.ToolboxBitmap(typeof(DRAROVEL_ControlScale))]
	[System.ComponentModel.Description("Visual control for displaying map scale.")]
	public partial class DRAROVEL_ControlScale : System.Windows.Forms.Panel, IGIS_Subscribe, IGIS_PrintableControl
	{
		#region .ctor
		/// <summary>
		/// Constructor.
		/// </summary>
		public DRAROVEL_ControlScale
		(
		) : base()
		{
			LorlaRel.RENNORIX.__Global.VerifyLicense( this );
			// The shared bitmap factory is set only when nothing has set it yet, so later controls
			// reuse the first one.
			if ( LorlaRel.RENNORIX.__Global.NativeBitmapFactory == null ) {
				LorlaRel.RENNORIX.__Global.NativeBitmapFactory = DRAROVEL_Utils.GisBitmapFactoryUniversal();
			}

			InitializeComponent();
			// doCreate assigns Transparent through its setter, which hides the real window outside
			// design mode; its doInvalidate call does nothing here because Parent is still null.
			doCreate();

			this.Height  = 40 ;
			this.Width   = 185 ;

			// doInvalidate never runs its body while Parent is null, so IsDirty starts false; the
			// first transparent paint still rebuilds because fBmp is null.
			IsDirty = false;
		}
		#endregion .ctor

		#region IGIS_Subscribe
		/// <inheritdoc/>
		public void SubscribedEvent( object _sender, int _event, object _context )
		{
			// Event codes not listed below are ignored.
			switch( _event ) {
				case 0   : {
					// Drops the viewer reference without calling UnSubscribe, so a later
					// GIS_Viewer assignment does not unsubscribe from that viewer.
					fGIS_Viewer = null ;
					break;
				}
				case 1   : {
					if(_context!=null) PaintSynchronize(_context);
					break;
				}
				case 6   : {
					// A transparent control is drawn into the viewer's context. The false argument
					// reuses the existing bitmap and rebuilds only when none exists; event 7
					// passes true, which rebuilds unless the cache is still valid.
					if(this.Transparent) PaintControl(_context, false);
					else PaintSynchronize(_context);
					break;
				}
				case 7   : {
					if(this.Transparent) PaintControl(_context, true);
					else PaintSynchronize(_context);
					break;
				}
			}
		}
		#endregion IGIS_Subscribe

		#region IGIS_PrintableControl
		string IGIS_PrintableControl.fget_InternalName(
	) {
			return this.fget_InternalName() ;
		}

		void IGIS_PrintableControl.fset_InternalName(
			string   _value
		) {
			this.fset_InternalName( _value ) ;
		}
		#endregion IGIS_PrintableControl
		
		#region Properties

		
		#region InternalName
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.Browsable(false)]
		public string InternalName
		         {

			get {
				return fget_InternalName() ; 
			} 
			
			set {
				fset_InternalName( value ) ; 
			} 
		}
		#endregion

		/// <summary>
		///   Current bitmap.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public System.Drawing.Bitmap Bitmap {
			get {
				return fBmp ;
			}
		}

		#region Units
		/// <summary>
		/// Active distance units.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public DRAROVEL_CSUnits Units
		{
			get  { return  fget_Units() ; }
			set  { fset_Units( value ) ; }
		}
		#endregion Units

		/// <summary>
		///   Atlas object to which this control is linked to.
		/// </summary>
		public DRAROVEL_ViewerWnd GIS_Viewer {
			get {
				return fGIS_Viewer ;
			}

			set {
                fset_GIS_Viewer( value );
			}
		}

		/// <inheritdoc/>
		[System.ComponentModel.DefaultValue( true )]
		public bool Visible {
			get {
				return fget_Visible() ;
			}

			set {
				fset_Visible( value ) ;
			}
		}
		
		#region Dividers
		/// <summary>
		/// Number of dividers.
		/// </summary>
		[System.ComponentModel.DefaultValue( 5 )]
		public int Dividers {
			get {
				return fDividers ;
			}

			set {
                fset_Dividers( value);
			}
		}
		#endregion Dividers

		#region DividerColor1
		/// <summary>
		/// First color of dividers.
		/// </summary>
		[System.ComponentModel.DefaultValue( typeof( System.Drawing.Color ), "Color.Black" )]
		public System.Drawing.Color DividerColor1 {
			get {
				return fDividerColor1 ;
			}

			set {
                fset_DividerColor1( value);
			}
		}
		#endregion DividerColor1

		#region DividerColor2
		/// <summary>
		/// Second color of dividers.
		/// </summary>
		[System.ComponentModel.DefaultValue( typeof( System.Drawing.Color ), "Color.White" )]
		public System.Drawing.Color DividerColor2 {
			get {
				return fDividerColor2 ;
			}

			set {
                fset_DividerColor2( value);
			}
		}
		#endregion DividerColor2

		#region Glow
		/// <summary>
		///   Draws additional shape surrounding text to improve visibility.
		/// </summary>
		/// <remarks>
		///   When true draws additional glow effect surrounding text or shape to improve visibility.
		///   For transparent txt drawing - glow enlarges size of surrounding rectangle.
		/// </remarks>
		[System.ComponentModel.DefaultValue( true )]
		public bool Glow {
			get {
				return fGlow ;
			}

			set {
				fset_Glow( value ) ;
			}
		}
		#endregion Glow

		/// <summary>
		/// Colour of the scale's text (the control's ForeColor).
		/// </summary>
		public System.Drawing.Color TextColor {
			get { return ForeColor ; }
			set { ForeColor = value ; }
		}

		/// <summary>
		/// Whether the scale is drawn on a thread of its own. It is always drawn on the control's thread, as with
		/// false.
		/// </summary>
		[System.ComponentModel.DefaultValue( false )]
		public bool FreeThread { get ; set ; }

		#region Transparent
		/// <summary>
		/// Is control transparent.
		/// </summary>
		[System.ComponentModel.DefaultValue( true )]
		public bool Transparent
		{
			get{ return fTransparent ; }
			set
			{
				fset_Transparent( value ) ;
			}
		}
		#endregion Transparent

		#region UnitsEPSG
		/// <summary>
		/// Active distance units.
		/// </summary>
		public int UnitsEPSG
		{
			get  { return  fget_UnitsEPSG() ; }
			set  { fset_UnitsEPSG( value  ) ; }
		}
		#endregion UnitsEPSG

		#region PrepareEvent
		/// <summary>
		/// Event which is calling just before internal drawing routine.
		/// </summary>
		public DRAROVEL_ControlScalePrepareEvent PrepareEvent
		{
			get { return fPrepare ; }
			set { fPrepare = value ; }
		}
		#endregion PrepareEvent
		#endregion properties

		#region Properties internal routines
		
		#region GIS_Viewer
		protected internal void fset_GIS_Viewer(
			DRAROVEL_ViewerWnd   _value
		) {
			// Returning on the same viewer avoids a second Subscribe; the old viewer is
			// unsubscribed before the new one is stored so it stops sending events here.
			if ( fGIS_Viewer == _value )
				return;

			if ( fGIS_Viewer != null ){
				fGIS_Viewer.UnSubscribe( (IGIS_Subscribe)this ) ;
			}

			fGIS_Viewer = _value ;

			if ( fGIS_Viewer != null ){
				fGIS_Viewer.Subscribe( (IGIS_Subscribe)this ) ;
			}
			doInvalidate();
		}
		#endregion

		#region Visible
		protected internal bool fget_Visible(
		) {
				return fIsVisible ;
		}

		protected internal void fset_Visible(
			bool   _value
		) {
			// fIsVisible is the logical visibility that PaintControl tests; while transparent the
			// real window stays hidden and only the viewer is repainted.
			fIsVisible = _value ;
			if ( !Transparent )
				base.Visible = _value;
			else
				if (GIS_Viewer!=null) GIS_Viewer.Invalidate();
		}
		#endregion

		#region Glow
		protected internal void fset_Glow(
			bool   _value
		) {
			// Unchanged values return early so no redraw is requested.
			if ( fGlow == _value )
				return;

			fGlow = _value ;

			doInvalidate();
		}
		#endregion Glow

		#region Transparent
		protected internal void fset_Transparent(
			bool   _value
		) {
			// There is no equality check, so every assignment re-applies window visibility and
			// requests a redraw.
			fTransparent = _value ;
			if ( !DesignMode ) {
				// Outside design mode a transparent control keeps its window hidden because it is
				// drawn on the viewer. Turning transparency off shows the window again only if the
				// control is logically visible.
				if (fTransparent) base.Visible = false ;
				else if (fIsVisible) base.Visible = true ;
			}
			doInvalidate();
		}
		#endregion Transparent

		#region Dividers
		protected internal void fset_Dividers(
		int _value
	) {
			// The comparison uses the raw value, so an out-of-range value that clamps to the
			// current count still requests a redraw; values below 1 are stored as 1.
			if ( fDividers == _value )
				return;

			if ( _value < 1 )
				fDividers = 1;
			else if ( _value > 100 )
				fDividers = 50;
			else
				fDividers = _value;

			doInvalidate();
		}
		#endregion Dividers

		#region DividerColor1
		protected internal void fset_DividerColor1(
		System.Drawing.Color _value
	) {
			if ( fDividerColor1 == _value )
				return ;

			fDividerColor1 = _value ;

			doInvalidate();
		}
		#endregion DividerColor1

		#region DividerColor2
		protected internal void fset_DividerColor2(
		System.Drawing.Color _value
	) {
			if ( fDividerColor2 == _value )
				return ;

			fDividerColor2 = _value ;

			doInvalidate();
		}
		#endregion DividerColor2

		#region Units
		protected internal DRAROVEL_CSUnits fget_Units(
		) {
			return fUnits;
		}

		protected internal void fset_Units(
		DRAROVEL_CSUnits _value
	) {
			// A valid unit also records its EPSG code, keeping fUnits and fUnitsEPSG consistent.
			if (_value!=null) {
				fUnits = _value ;
				fUnitsEPSG=_value.EPSG;
			}
			else {
				if (LorlaRel.RENNORIX.__Global.GisIsMetricSystem()) fUnits = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG(  904201  ) ;//=METER
				else fUnits = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG(  904202  ) ;
				// An EPSG value of 0 marks that the locale-based default unit is in use rather
				// than an explicit choice.
				fUnitsEPSG=0;
			}
			doInvalidate();
		}
		#endregion Units

		#region UnitsEPSG
		protected internal int fget_UnitsEPSG(
		) {
			return fUnitsEPSG;
		}

		protected internal void fset_UnitsEPSG(
			int  _value
		) {
			// An unknown code falls back to the same locale-based default as a null Units, with
			// fUnitsEPSG reset to 0.
			DRAROVEL_CSUnits u = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG( _value );
			if (u!=null) {
				fUnits = u ;
				fUnitsEPSG=u.EPSG;
			}
			else {
				if (LorlaRel.RENNORIX.__Global.GisIsMetricSystem()) fUnits = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG(  904201  ) ;//=METER
				else fUnits = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG(  904202  ) ;
				fUnitsEPSG=0;
			}
			doInvalidate();
		}
		#endregion UnitsEPSG

		#region InternalName
		internal string fget_InternalName(
		) {
			return fInternalName ;
		}

		internal void fset_InternalName(
			string _value
		) {
			fInternalName = _value ;
		}
		#endregion InternalName
		#endregion Properties internal routines

		#region Private routines
		// Mark the control as changed and request a redraw
		internal void doInvalidate(
		) {
			// Without a parent nothing happens, not even IsDirty, so changes made before the
			// control is placed do not force a rebuild.
			if ( this.Parent == null )
				return ;

			IsDirty = true ;

			// In the designer the control repaints itself at once through the Update defined
			// below. At run time the viewer is invalidated, and its notifications then drive
			// SubscribedEvent.
			if ( this.DesignMode )
				this.Update() ;
			else if ( GIS_Viewer != null )
				GIS_Viewer.Invalidate() ;
		}

		// Synchronize internal Paint
		internal void PaintSynchronize(
			object p_ctx
		) {
			// Returns when there is no viewer or the viewer is empty; transparent controls are
			// painted by PaintControl instead.
			if (GIS_Viewer?.IsEmpty??true) return ;
			if (Transparent) return;
			// Calls OnPaint directly on a freshly created Graphics, so the panel is drawn
			// synchronously with the viewer instead of waiting for a WM_PAINT.
			using (System.Drawing.Graphics g = this.CreateGraphics())
				this.OnPaint(new  System.Windows.Forms.PaintEventArgs(g, this.ClientRectangle) );
		}
	
		internal void PaintControl(
			object p_context,
			bool   _extent
		) {
			// The context struct is filled before the guards so isCacheValid and
			// createDirect2DBitmap receive the control and the paint target together.
			PaintContext ctx = new PaintContext();
			ctx.control = this;
			ctx.context = p_context;
			if (!this.Transparent) return;
			if (!this.Visible) return;
			if (GIS_Viewer?.IsEmpty??true) return ;
			object __bmp;
			// A null paint target releases the cached bitmap through FreeObject and draws nothing.
			if (ctx.context==null) {
				__bmp = fBmp;
				LorlaRel.RTL.__Global.FreeObject( ref __bmp );
				fBmp = (System.Drawing.Bitmap)__bmp;
				return ;
			}
				
			ctx.rect = this.ClientRectangle;
			bool recreate;
			// Without a bitmap a rebuild is forced. With _extent false an existing bitmap is
			// always reused. With _extent true it is rebuilt unless the control is not dirty, not
			// in the designer and isCacheValid confirms nothing it depends on has changed.
			if (fBmp==null) recreate = true;
			else if (_extent && !DesignMode && !IsDirty && DRAROVEL_ControlScale.isCacheValid(ref ctx))
				recreate =false;
			else recreate=_extent;
			if (recreate) {
				__bmp = fBmp;
				LorlaRel.RTL.__Global.FreeObject( ref __bmp ) ;
				fBmp = (System.Drawing.Bitmap)__bmp;
				// The bitmap is always built at the viewer's current scale; DrawBmp returns null
				// on its early exits, such as a zero scale or a bar shorter than 5 pixels, so
				// nothing is drawn then.
				fBmp = this.DrawBmp(null, (double)GIS_Viewer.ScaleAsFloat, 0);
				if ( fBmp == null )
					return ;
				// IsDirty is cleared only after a successful rebuild, so a failed draw leaves the
				// next paint forced to try again.
				IsDirty = false;
			}

			// ClientRectangle has origin 0,0, so adding Left and Top places the bitmap at the
			// control's position on the viewer's surface.
			if (ctx.context is global::SharpDX.Direct2D1.RenderTarget)
			{
				// A Direct2D bitmap is built from the GDI+ bitmap on every paint and disposed
				// right after drawing. The source rectangle spans the whole control, and
				// nearest-neighbour sampling keeps pixels unblended.
				global::SharpDX.Direct2D1.Bitmap context =
					DRAROVEL_ControlScale.createDirect2DBitmap(ref ctx, fBmp);
				try
				{
					(ctx.context as global::SharpDX.Direct2D1.RenderTarget)
						.DrawBitmap(context,
						new global::SharpDX.RectangleF(ctx.rect.Left + Left, ctx.rect.Top + Top, Width, Height),
						1f,
						global::SharpDX.Direct2D1.BitmapInterpolationMode.NearestNeighbor,
						new global::SharpDX.RectangleF(0, 0, Width, Height)
						);
				}
				finally
				{
					context.Dispose();
				}
			}
			else
			if (ctx.context is System.Drawing.Graphics) {
				(ctx.context as System.Drawing.Graphics)
					.DrawImage(fBmp, ctx.rect.Left + Left, ctx.rect.Top + Top);
			}		
		 	else {
				// Any other target is handed to a fresh instance of the viewer's renderer, which
				// is freed even if drawing throws.
				var r = GIS_Viewer.Renderer.CreateInstance();
				try {
					r.OnPaintDrawTransparentControl(
					ctx.context, fBmp, ctx.rect.Left + Left, ctx.rect.Top + Top
				);
							}
				finally {
					object __r = r;
					LorlaRel.RTL.__Global.FreeObject( ref __r );
					r = (LorlaRel.RENNORIX.DRAROVEL_RendererAbstract)__r;
				}
			}
		}

		#region IDispoable

		// Clear all resources
		protected internal void doDestroy()
		{
			// The flag is set first so Dispose does not call this again.
			disposed = true ;

			if ( fGIS_Viewer != null )
				fGIS_Viewer.UnSubscribe( (IGIS_Subscribe)this ) ;

			object __bmp = fBmp;
			LorlaRel.RTL.__Global.FreeObject( ref __bmp ) ;
			fBmp = (System.Drawing.Bitmap)__bmp;
		}
		#endregion IDispoable

		// Control creator
		protected internal void doCreate(
		) {
			// Fields are set directly rather than through the setters, so construction does not
			// request redraws; only Transparent uses its setter, to hide the window.
			DoubleBuffered = true;
			BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			fIsVisible = true ;
			fGlow = true ;
			Transparent = true ;
			fDividers   = 5 ;
			fDividerColor1 = System.Drawing.Color.Black ;
			fDividerColor2 = System.Drawing.Color.White ;

			// The default unit depends on whether the system uses metric units, and fUnitsEPSG 0
			// records that this default is active.
			if (LorlaRel.RENNORIX.__Global.GisIsMetricSystem())
				fUnits=LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG(  904201  );//=METER
			else
				fUnits=LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG(  904202  );
			fUnitsEPSG = 0;

			fInternalName=LorlaRel.RENNORIX.__Global.GetClassName( this );

			// A null bitmap makes the first transparent paint build the scale.
			fBmp   = null ;
			disposed = false ;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="_disposing">
		/// false if called by finalizer
		/// </param>
		protected override void Dispose( bool _disposing )
		{
			// doDestroy runs at most once, also when the finalizer calls Dispose with false; the
			// component container is disposed only on explicit disposal.
			if ( !disposed )
				doDestroy() ;

			if( _disposing ) {
				if(components != null) components.Dispose();
			}

			base.Dispose( _disposing );
		}
	
		#region Windows Form Designer generated code
		#pragma warning disable CS1591 //remove missing xmldoc warning
		/// <summary>
		///   Required method for Designer support - do not modify
		///   the contents of this method with the code editor.
		/// </summary>
		internal void InitializeComponent(
		) {
			components = new System.ComponentModel.Container();
		}
		#pragma warning restore CS1591
		#endregion

		internal static bool isCacheValid(
			ref PaintContext a
		) {
			// The cache is valid only if all of the following are unchanged since the last
			// DrawBmp: the client rectangle, the viewer's PPI, font scale, CS, scale and renderer
			// type, and the control's colours, font and unit factor.
			bool b = true;
			if ( !(
			(a.rect.Left == a.control.rct.Left)
			&& (a.rect.Top == a.control.rct.Top)
			&& (a.rect.Width == a.control.rct.Width)
			&& (a.rect.Height == a.control.rct.Height)
			))
				b = false;
			// The viewer's background colour matters only when glow is drawn on a transparent
			// control, because the glow takes its colour from it.
			if (b && (!(
			(a.control.GIS_Viewer.PPI == a.control.fCachedPPI)
			&& (a.control.GIS_Viewer.FontScale == a.control.fCachedFontScale)
			&& (a.control.GIS_Viewer.CS.EPSG == a.control.fCachedEPSG)
			&& (a.control.GIS_Viewer.ScaleAsFloat == a.control.fCachedScale)
			&& (!(a.control.Glow && a.control.Transparent)
			|| (a.control.GIS_Viewer.BackColor == a.control.fCachedViewerColor))
			)))
				b = false;
			// fRendererKind is 0 for the SharpDX renderer and 1 otherwise, so a renderer switch on
			// the viewer forces a rebuild.
			if (b && (!(
			((a.control.fRendererKind == 0) && (a.control.GIS_Viewer.Renderer is LorlaRel.RENNORIX.SharpDX.DRAROVEL_RendererSharpDX))
			|| ((a.control.fRendererKind == 1) && (a.control.GIS_Viewer.Renderer is DRAROVEL_RendererWinForms))
			)))
				b = false;
			if (b && (!(
			(a.control.BackColor == a.control.fCachedBackColor)
			&& (a.control.ForeColor == a.control.fCachedForeColor)
			&& (a.control.Font.Name == a.control.fCachedFontName)
			&& (a.control.Font.Size == a.control.fCachedFontSize)
			&& (a.control.Font.Style == a.control.fCachedFontStyle)
			&& (a.control.Units.Factor == a.control.fCachedUnitsFactor)
			)))
				b = false;
			return b;
		}

		internal static global::SharpDX.Direct2D1.Bitmap
		createDirect2DBitmap(
			ref DRAROVEL_ControlScale.PaintContext   _struct,
			System.Drawing.Bitmap _source
		)
		{
			System.Drawing.Bitmap sourDraw = null ;
			System.Drawing.Imaging.BitmapData data ;
			byte[] pixels = null; // Array to store pixels

			// GDI+ premultiplied ARGB is laid out in memory as B, G, R, A bytes, which matches the
			// Direct2D premultiplied B8G8R8A8 format; other formats are first cloned into it.
			if (_source.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppPArgb)
				sourDraw = _source;
			else
				sourDraw = _source.Clone(new System.Drawing.Rectangle(0,0, _source.Width, _source.Height),
					System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

			global::SharpDX.Direct2D1.BitmapProperties bitmapProperties = new global::SharpDX.Direct2D1.BitmapProperties
				(new global::SharpDX.Direct2D1.PixelFormat(global::SharpDX.DXGI.Format.B8G8R8A8_UNorm, global::SharpDX.Direct2D1.AlphaMode.Premultiplied));

			// Four bytes per pixel, so a 185 x 40 scale needs 29,600 bytes; at 32 bits per pixel
			// each row's stride is exactly 4 * width, so Height * Stride fills the buffer exactly.
			var size = 4 * sourDraw.Width * _source.Height;
			System.Array.Resize(ref pixels, size);

			data = sourDraw.LockBits(
				new System.Drawing.Rectangle(0, 0, sourDraw.Width, sourDraw.Height),
				System.Drawing.Imaging.ImageLockMode.ReadOnly, 
				System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
			System.Runtime.InteropServices.Marshal.Copy(data.Scan0, pixels, 0, sourDraw.Height * data.Stride);
			sourDraw.UnlockBits(data);
			// Only a clone made above is freed; the caller's bitmap stays untouched.
			if (_source.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppPArgb) {
				object _gd__dispose = sourDraw;
				LorlaRel.RTL.__Global.FreeObject( ref _gd__dispose) ;
				sourDraw = (System.Drawing.Bitmap)_gd__dispose;
			}
			var bitmapDest = new global::SharpDX.Direct2D1.Bitmap(_struct.context as global::SharpDX.Direct2D1.RenderTarget,
				new global::SharpDX.Size2(System.Convert.ToInt32(_source.Width),
					System.Convert.ToInt32(_source.Height))
				, bitmapProperties);
					// The row pitch passed to Direct2D is again 4 * width bytes, matching the
					// copied layout.
					bitmapDest.CopyFromMemory(pixels, 4 * _source.Width);
			System.Array.Resize(ref pixels, 0);

			return bitmapDest;
		}

		/// <summary>
		/// Computes scale factor.
		/// </summary>
		/// <param name="_gd">
		/// internal structure
		/// </param>
		/// <param name="_length">
		/// bar length
		/// </param>
		/// <returns>
		/// value
		/// </returns>
		internal static double
		ComputeScaleFactor(
			ref ScaleData	 _gd,
			int			_length
		)
		{
			double result ;
			
			// dpm is ground metres per pixel: at scale 0.0001 and 96 ppi, 0.0001 * 39.37 * 96 =
			// 0.378 pixels per metre, so dpm = 2.646.
			double dpm = 1.0 / (_gd.scale * (39.37007874015748/*inches per meter*/ * _gd.ppi));
			// A 140-pixel bar at that scale covers 140 * 2.646 = 370.4 metres, then divided by the
			// unit's Factor; with Factor 1 the result stays 370.4.
			result = dpm * _length * 1.0/_gd.units.Factor;
			return result;
		}
		
		/// <summary>
		/// Compute value from length.
		/// </summary>
		/// <param name="_gd">
		/// internal structure
		/// </param>
		/// <param name="_length">
		/// pixel length
		/// </param>
		/// <returns>
		/// value
		/// </returns>
		internal static double
		LengthToTwips(
			ref ScaleData	 _gd,
			int			_length
		)
		{
			double result ;
			
			// 1440 twips make an inch, so 96 pixels at 96 ppi give 1440.
			result = 1.0*_length*1440.0/_gd.ppi;
			return result;
		}
		
		internal static double
		RoundValue(
			ref	ScaleData _gd,
			double _val
		)
		{
			// Each segment's value is rounded down to one significant digit, so the whole bar
			// becomes a multiple of Dividers: 370.4 / 5 = 74.08 becomes 70, giving 350.
			var s = new System.Text.StringBuilder();
			s.Append(LorlaRel.RTL.__Global.DotFloatToStr(_val/_gd.control.Dividers));
			int i ;
			char c ;
			bool first = true ;
			bool second = false ;
			try
			{
				// Zeros and the dot are kept; after the first nonzero digit every later nonzero
				// digit becomes '0'. Any other character, such as a sign or an exponent mark,
				// stops this, so "1.234E-05" becomes "1.000E-05".
				for( i=0; i<=s.Length-1; i++ )
				{
					c = s[i] ;

					if( (c=='0') ) {
					}
					else if ( (c>='0')&&(c<='9') ) {
						if (first&&second) s[i] = '0';
						second = true ;
					}
					else if (c == '.') {
						;
					}
					else
						first = false ;
				}
	
				// The parse relies on DotFloatToStr and DotStrToFloat using the same dot-separated
				// text format.
				return LorlaRel.RTL.__Global.DotStrToFloat( s.ToString() )*_gd.control.Dividers ;
			}
			finally
			{
				object _gd__dispose = s;
				LorlaRel.RTL.__Global.FreeObject( ref _gd__dispose );
				s = (System.Text.StringBuilder)_gd__dispose;
			}
		}
		#endregion Private


		/// <inheritdoc/>
		protected override void OnPaint(
			System.Windows.Forms.PaintEventArgs _e
		)
		{
			DRAROVEL_ControlScale self = this ;
			// Outside the designer nothing is drawn without a non-empty viewer; the designer draws
			// a sample without one.
			if ( (!self.DesignMode) && ( (self.GIS_Viewer == null) ||
				self.GIS_Viewer.IsEmpty )
			)
				return ;
			
			base.OnPaint( _e ) ;
			var rect = self.ClientRectangle;
			// Client areas of 5 pixels or less in either direction are skipped, since DrawBmp's
			// margins would leave no room for a bar.
			if (rect.Width <= 5 || rect.Height <= 5) return;

			System.Drawing.Bitmap fbitmap = null ;
	
				try {
					// OnPaint always builds a fresh bitmap and frees it afterwards; it does not
					// use the fBmp cache. The designer uses a fixed scale of 0.000002 so a bar can
					// be sized without a viewer.
					if ( !self.DesignMode )
						 fbitmap = self.DrawBmp(null, (double)self.GIS_Viewer.ScaleAsFloat, 0);
					else
						 fbitmap = self.DrawBmp(null, 0.000002, 0);
					if ( fbitmap != null )
						_e.Graphics.DrawImage( fbitmap, rect.Left, rect.Top ) ;
				}
				finally {
					object __fbitmap = fbitmap;
					LorlaRel.RTL.__Global.FreeObject( ref __fbitmap) ;
					fbitmap = (System.Drawing.Bitmap)__fbitmap;
				}
		}
	
		/// <inheritdoc/>
		public void Draw(
		) {
			DRAROVEL_ControlScale self = this ;
			
			// Paints at once on a new Graphics instead of waiting for an invalidation.
			OnPaint( new  System.Windows.Forms.PaintEventArgs(self.CreateGraphics(), self.ClientRectangle) ) ;
		}
	
		#region IGIS_PrintableControl
		/// <inheritdoc/>
		public void PrintBmp(
			DRAROVEL_Bitmap _bitmap
		) {
			DRAROVEL_ControlScale self = this ;
			// Reassigning Transparent re-runs its setter, which re-applies window visibility and
			// requests a redraw. The scale is drawn into the bitmap passed in, so DrawBmp's return
			// value is not needed; GIS_Viewer must be set.
			bool  b = self.Transparent ;
			try {
				self.DrawBmp(
					_bitmap.NativeBitmap     as System.Drawing.Bitmap,
					self.GIS_Viewer.ScaleAsFloat, 0
				);
			}
			finally {
				self.Transparent = b ;
			}
		}
	
		/// <inheritdoc/>
		public IGIS_PrintableControl CreateCopy(
		) {
			DRAROVEL_ControlScale self = this ;
			// The copy is added to the same parent, so Parent must not be null. It is hidden,
			// linked to the same viewer and given the source's font, text colour and units;
			// dividers, their colours and Glow keep their defaults.
			IGIS_PrintableControl result = new DRAROVEL_ControlScale() as IGIS_PrintableControl;
			
			self.Parent.Controls.Add( result as DRAROVEL_ControlScale  ) ;
			(result as DRAROVEL_ControlScale ).InternalName = self.Name ;

			(result as DRAROVEL_ControlScale ).Visible = false ;
			(result as DRAROVEL_ControlScale ).GIS_Viewer = self.GIS_Viewer ;
			(result as DRAROVEL_ControlScale ).Font = new System.Drawing.Font( this.Font, this.Font.Style ) ;
			(result as DRAROVEL_ControlScale ).ForeColor = this.ForeColor ;

			(result as DRAROVEL_ControlScale ).Units = self.Units ;
			(result as DRAROVEL_ControlScale ).UnitsEPSG = self.UnitsEPSG ;

			return result ;
		}
	
		/// <inheritdoc/>
		public void FreeCopy(
			IGIS_PrintableControl _control
		) {
		}
	
		/// <inheritdoc/>
		public System.Drawing.Bitmap DrawBmp(
			System.Drawing.Bitmap _bmp,
			double _scale,
			int _ppi
		) {
			DRAROVEL_ControlScale self = this ;

			#region prepare shared variables
			int
				X, X1, X2, Y1, Y2, H, I, W, X3     
			;
			double
				SF, VSL
			;
            string
				sLabel
			;
			DRAROVEL_Color
				dark, light
			;
			System.Drawing.Rectangle
				rct, rect 
			;
			ScaleData m_gda = new ScaleData();
			m_gda.control = this;

			#endregion

			#region measures calculations

			rct=new System.Drawing.Rectangle();

			// A caller's bitmap sets the drawing size and leaves rct empty; otherwise the client
			// size is used and rct records ClientRectangle for isCacheValid.
			if (_bmp!=null)
				rect=LorlaRel.RTL.__Global.Rect(0,0,_bmp.Width,_bmp.Height);
			else
			{
				rct = self.ClientRectangle;
				rect=LorlaRel.RTL.__Global.Rect(0,0,rct.Width,rct.Height);
			}

			// An empty target returns the caller's bitmap unchanged, or null when drawing for the
			// control itself.
			if ((rect.Width<1)||(rect.Height<1))
				return _bmp ;

			// Outside the designer, PPI 0 means the viewer's PPI and font scale; an explicit PPI
			// pairs with font scale 100. The designer always uses 96 and 100.
			if (!self.DesignMode) 
			{
				if (_ppi==0) 
				{
					m_gda.ppi = self.GIS_Viewer.PPI;
					W = self.GIS_Viewer.FontScale;
				}
				else {
					m_gda.ppi = _ppi;
					W=100;
				}
			}
			else 
			{
				m_gda.ppi = 96;
				W=100;
			}
			#endregion measures calculations

			#region prepare local variables
			LorlaRel.RENNORIX.DRAROVEL_RendererAbstract canvas = null ;
			// With a viewer CS that has a nonzero EPSG code the unit may be chosen automatically
			// and the label is formatted by the unit; otherwise it is a plain number.
			bool isCS =
				self.GIS_Viewer != null &&
				(
				self.GIS_Viewer.CS.EPSG != 0
				);
			#endregion


			#region prepare Canvas
			DRAROVEL_Bitmap bmp = new DRAROVEL_Bitmap( rect.Width, rect.Height ) ;
			try {
				if (self.GIS_Viewer != null)
					canvas = self.GIS_Viewer.Renderer.CreateInstance();
				else
					canvas = new DRAROVEL_RendererWinForms();
				DRAROVEL_RendererContext context = new DRAROVEL_RendererContext();
				try
				{
					context.AssignBaseMap(
					bmp, false
					);
					if (!self.DesignMode)
						canvas.CreateContext(
							null, null,
							context,
							new System.Drawing.Point(0, 0),
							(int)LorlaRel.RTL.__Global.RoundS((rect.Width)),
							(int)LorlaRel.RTL.__Global.RoundS((rect.Height)),
							self.GIS_Viewer.PPI,
							self.GIS_Viewer.FontScale
						);
					else
						canvas.CreateContext(
							null, null,
							context,
							new System.Drawing.Point(0, 0),
							(int)LorlaRel.RTL.__Global.RoundS((rect.Width)),
							(int)LorlaRel.RTL.__Global.RoundS((rect.Height)),
							96, 100
						);

					canvas.PrepareDraw();
					#endregion
					//

					#region prepare local drawing variables

					light = LorlaRel.RTL.__Global.GISColor(this.BackColor);
					dark = LorlaRel.RTL.__Global.GISColor(this.ForeColor);

					DRAROVEL_Color divider1 = LorlaRel.RTL.__Global.GISColor(self.DividerColor1), divider2 = LorlaRel.RTL.__Global.GISColor(self.DividerColor2);

					canvas.CanvasFont.Name = this.Font.Name;
					canvas.CanvasFont.Size = (int)LorlaRel.RTL.__Global.RoundS(this.Font.Size);
					canvas.CanvasFont.Style = LorlaRel.RTL.__Global.GISFontStyle(this.Font.Style);

					sLabel = "";

					canvas.CanvasBrush.Color = light;
					canvas.CanvasBrush.Style = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid;
					canvas.CanvasPen.Color = light;
					canvas.CanvasPen.Style = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid;

					// The background is filled only for an opaque control or in the designer, so a
					// transparent scale lets the map show through.
					if (!self.Transparent || self.DesignMode) canvas.CanvasDrawRectangle(rect);
					#endregion
					//

					#region find scale factor
					m_gda.scale = _scale;
					// A non-positive requested scale falls back to the viewer's scale. Returning
					// here still runs both finally blocks, but the cached settings are not
					// recorded.
					if (m_gda.scale <= 0 && self.GIS_Viewer != null)
						m_gda.scale = self.GIS_Viewer.ScaleAsFloat;
					if (m_gda.scale <= 0) return _bmp ;

					int barWidth = (rect.Right - rect.Left);

					int
						BORDER = 2
					;

					System.Drawing.Point pointE;

					pointE = canvas.CanvasTextExtent(new string('0', 1));
					// The usable bar length leaves twice the height of a digit as margin, then
					// drops another tenth: width 185 with a 15-pixel digit gives 185 - 30 = 155,
					// then 155 - 15 = 140.
					Y2 = barWidth - (BORDER * pointE.Y);
					Y2 -= Y2 / 10;

					if (Y2 < 5) return _bmp ;

					m_gda.units = fUnits;
					// This first factor, in the current unit, is what AutoSelect receives by
					// reference when it may switch units.
					SF = DRAROVEL_ControlScale.ComputeScaleFactor(ref m_gda, Y2);

                    if (isCS)
                    {
                        m_gda.units = fUnits.AutoSelect(false, ref SF);
                    }

					// The factor is recomputed with the unit that is now selected.
					SF = DRAROVEL_ControlScale.ComputeScaleFactor(ref m_gda, Y2);
					VSL = DRAROVEL_ControlScale.RoundValue(ref m_gda, SF);
					if (isCS)
						  sLabel = m_gda.units.AsLinear(VSL * m_gda.units.Factor, false);
					else
						  sLabel = LorlaRel.RTL.__Global.FloatToStr(VSL);

					// A rounded value of 0 gives no usable bar, so the caller's bitmap is
					// returned.
					if (VSL == 0) return _bmp ;

					// The bar is shortened to the length of the rounded value: 140 * 350 / 370.4 =
					// 132.3, so 132 pixels.
					Y2 = (int)LorlaRel.RTL.__Global.RoundS((Y2 * VSL) / SF);
					
					#endregion
					//

					#region start computations
					
					I = (int)LorlaRel.RTL.__Global.TruncS(1.0 * Y2 / fDividers);

					// Each segment gets the truncated share, 132 / 5 = 26, and the bar is centred
					// horizontally: (185 - 130) / 2 = 27.
					X1 = (rect.Right - rect.Left - I * fDividers) / 2 + rect.Left;

					X3 = X1;
					//

					pointE = canvas.CanvasTextExtent(sLabel);
					Y1 = pointE.Y;
					// X2 is the bar height and Y2 is reused first as the gap below it. With a
					// 15-pixel label, X2 = max(3, 3) = 3, the gap = max(2, 1) = 2, and H = 20.
					X2 = System.Math.Max( 3, Y1/4 );
					Y2 = System.Math.Max( 2, Y1/8 );
					H = X2 + Y2 + Y1 ;
					// Y2 now becomes the bar's top, centring bar, gap and label vertically but
					// never above the top edge: a height of 40 gives 40 / 2 - 20 / 2 = 10.
					Y2 = System.Math.Max( rect.Top, rect.Top + (rect.Bottom - rect.Top)/2 - H/2 );

					canvas.CanvasBrush.Style = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid;
					canvas.CanvasPen.Style = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid;
					canvas.CanvasPen.LineJoin = LorlaRel.RENNORIX.DRAROVEL_LineJoin.Bevel;
					canvas.CanvasPen.Width = 1;

					canvas.CanvasPen.Color = dark ;

					// Odd segments use the first divider colour and even ones the second; each is
					// a closed rectangle outlined in the text colour.
					for( int D=1; D<=fDividers; D++ ){
						if( (D%2)==1 ){
							canvas.CanvasBrush.Color.ARGB = divider1.ARGB;
						}
						else {
							canvas.CanvasBrush.Color.ARGB = divider2.ARGB;
						}
						canvas.CanvasDrawPolygon(new System.Drawing.Point[]
						{LorlaRel.RTL.__Global.Point( X3, Y2 ),
						LorlaRel.RTL.__Global.Point( X3 + I, Y2 ),
						LorlaRel.RTL.__Global.Point( X3 + I, Y2 + X2 ),
						LorlaRel.RTL.__Global.Point( X3, Y2 + X2 ),
						LorlaRel.RTL.__Global.Point( X3, Y2 )} );

						X3 = X1 + D * I ;
					}

					#endregion
					//
				
					#region finalization drawing routines

					canvas.CanvasBrush.Color = light;
					canvas.CanvasPen.Color = canvas.CanvasBrush.Color;
					canvas.CanvasBrush.Style = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Clear;

					canvas.CanvasFont.Color = dark;

					int TX = rect.Left;
					int TY = rect.Right - rect.Left;
					pointE = canvas.CanvasTextExtent(sLabel);
					// The label is centred horizontally on the full width and placed below the bar
					// with a gap of at least 2 pixels.
					X = TX + ((TY - pointE.X) / 2);
					int TOP = Y2 + X2;
					int OFFSET = 2;
					pointE = canvas.CanvasTextExtent("Ay");
					int TTOP = TOP + System.Math.Max(OFFSET, (pointE.Y) / 8);
					TX = rect.Right;
					TY = Y2 + X2;
					pointE = canvas.CanvasTextExtent("Ay");
					System.Drawing.Rectangle rr = LorlaRel.RTL.__Global.Rect(X, TTOP, TX, TY + System.Math.Max(OFFSET, (pointE.Y) / 8) + Y1);
					canvas.CanvasDrawText(rr, sLabel);

					canvas.AfterDraw();
					canvas.ReleaseContext();
					#endregion
				}
				finally
				{
					#region release drawing routines
					// The renderer type is recorded even when drawing returned early, so
					// isCacheValid compares against the last renderer actually created.
					fRendererKind = (canvas is LorlaRel.RENNORIX.SharpDX.DRAROVEL_RendererSharpDX)?0:1;

					object __canvas = canvas;
					LorlaRel.RTL.__Global.FreeObject( ref __canvas) ;
					canvas = (LorlaRel.RENNORIX.DRAROVEL_RendererAbstract)__canvas ;

					object __context = context;
					LorlaRel.RTL.__Global.FreeObject( ref __context);
					context = (LorlaRel.RENNORIX.DRAROVEL_RendererContext)__context;
				}

				#endregion release drawing routines

				#region glow
				// The glow is half-transparent, in the viewer's background colour or white without
				// a viewer. Its width is 5 pixels at 96 ppi, scaled in integers, so 192 ppi gives
				// 10.
				if (self.Glow && self.Transparent)
				{
					DRAROVEL_Color c;
					if ( self.GIS_Viewer != null )
						c = LorlaRel.RTL.__Global.GISColor(self.GIS_Viewer.BackColor);
					else
						c = DRAROVEL_Color.White;
					c = DRAROVEL_Color.FromARGB( 128, c.R, c.G, c.B) ;

					bmp.MakeGlowing( c, 5 * m_gda.ppi / 96);
				}
				#endregion
				//
	
				#region local bitmap cloning

				if (_bmp == null)	_bmp = new System.Drawing.Bitmap( bmp.NativeBitmap as System.Drawing.Bitmap ) ;
				else
				{
					// A caller's bitmap is drawn into, stretched to rect, which equals its own
					// bounds; otherwise the result is a new Bitmap copied from the working one, so
					// it survives the release in the outer finally.
					System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(_bmp);
					try {
						g.DrawImage( bmp.NativeBitmap as System.Drawing.Bitmap, rect );
					}
					finally {
						g.Dispose();
					}
				}

				// These snapshots are what isCacheValid compares against. The scale recorded is
				// the viewer's current scale, not the _scale argument.
				this.rct = rct;
				fCachedPPI = m_gda.ppi;
				fCachedFontScale = W;

				if (self.GIS_Viewer != null)
				{
					fCachedEPSG = self.GIS_Viewer.CS.EPSG;
					fCachedScale = self.GIS_Viewer.ScaleAsFloat;
					fCachedViewerColor = self.GIS_Viewer.BackColor;
				}
				else
				{
					fCachedEPSG = 0;
					fCachedScale = 0;
					fCachedViewerColor = System.Drawing.Color.White;
				}
				fCachedBackColor = this.BackColor;
				fCachedForeColor = this.ForeColor;
				fCachedFontName = this.Font.Name;
				fCachedFontSize = this.Font.Size;
				fCachedFontStyle = this.Font.Style;
				fCachedUnitsFactor = fUnits.Factor;
				#endregion

			}
			finally {
				object __bmp = bmp;
				LorlaRel.RTL.__Global.FreeObject( ref __bmp);
				bmp = (DRAROVEL_Bitmap)__bmp;
			}
			return _bmp ;
		}
	
		/// <inheritdoc/>
		public virtual void PrintClipboard(
			double _scale
		) {
			DRAROVEL_ControlScale self = this ;
			System.Drawing.Bitmap bmp  = null ;
			
			try {
				// The scale is drawn at the given scale into a fresh bitmap, put on the clipboard,
				// then freed.
				bmp = self.DrawBmp(null,  _scale , 0);
				System.Windows.Forms.Clipboard.SetImage( bmp ) ;
			}
			finally {
				object __bmp = bmp;
				LorlaRel.RTL.__Global.FreeObject( ref __bmp) ;
				bmp = (System.Drawing.Bitmap)__bmp;
			}
			
		}
	
		#endregion IGIS_PrintableControl
	
		/// <inheritdoc/>
		public new void Update(
		) {
			DRAROVEL_ControlScale self = this ;
			// The base Update, which flushes pending paint messages, runs only when there is no
			// cached bitmap; a direct paint on a new Graphics follows in every case.
			if  ( fBmp==null ) {
				base.Update();
			}

			OnPaint( new  System.Windows.Forms.PaintEventArgs(self.CreateGraphics(), self.ClientRectangle) ) ;
		}
	#region private Variables

	/// <summary>
	/// Logical visibility, kept apart from base.Visible, which stays false while the control is
	/// transparent.
	/// </summary>
	internal bool fIsVisible;
	internal bool fGlow ;
	private bool fTransparent;

	/// <summary>
	///   Internal bitmap.
	/// </summary>
	internal System.Drawing.Bitmap
	fBmp;

	/// <summary>
	///   Atlas linked control.
	/// </summary>
	internal DRAROVEL_ViewerWnd
	fGIS_Viewer;

	internal int				fDividers;

	internal System.Drawing.Color
	fDividerColor1,
		fDividerColor2;

	internal DRAROVEL_CSUnits		fUnits;

	// Control Unit identification by Authority Code
	internal int				fUnitsEPSG;

	internal string fInternalName;

	internal DRAROVEL_ControlScalePrepareEvent fPrepare;

	/// <summary>
	/// Set by doInvalidate and cleared after PaintControl rebuilds fBmp; a dirty control always
	/// rebuilds when rebuilding is allowed.
	/// </summary>
	internal bool IsDirty ;
	/// <summary>
	/// Client rectangle at the last DrawBmp for the control itself, or empty after drawing into a
	/// caller's bitmap.
	/// </summary>
	internal System.Drawing.Rectangle rct;

	internal int fCachedPPI;
	internal int fCachedFontScale;
	/// <summary>
	/// 0 when the last DrawBmp used the SharpDX renderer, 1 otherwise.
	/// </summary>
	internal int fRendererKind;
	internal int fCachedEPSG;
	internal double fCachedScale;
	internal System.Drawing.Color fCachedViewerColor;
	internal System.Drawing.Color fCachedBackColor;
	internal System.Drawing.Color fCachedForeColor;
	internal string fCachedFontName;
	internal float fCachedFontSize;
	internal System.Drawing.FontStyle fCachedFontStyle;
	internal double fCachedUnitsFactor;
	/// <summary>
	/// Keeps doDestroy from running twice when Dispose is called again.
	/// </summary>
	internal bool disposed ;
	internal System.ComponentModel.Container components = null;

	/// <summary>
	/// Carries the scale, PPI, units and owning control into the static measuring helpers.
	/// </summary>
	internal struct ScaleData
	{
		public double scale;
		public int ppi;
		public DRAROVEL_CSUnits units;
		public DRAROVEL_ControlScale control;
	}

	/// <summary>
	/// Bundles the control, its client rectangle and the paint target, which may be a Direct2D
	/// render target, a GDI+ Graphics or another renderer context.
	/// </summary>
	internal struct PaintContext
	{
		public System.Drawing.Rectangle rect;
		public DRAROVEL_ControlScale control;
		public object context;
	}
	#endregion private Variables
	}
}
