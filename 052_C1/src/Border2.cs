using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using C1.Util.Styles.Borders;

/// <summary>
/// Represents the box model borders.
/// </summary>
internal class Border2 : IDisposable
{
	protected internal Brush Brush = null;
	protected internal BorderStyleEnum BorderStyle = BorderStyleEnum.None;
	protected internal int BorderWidth = 1;
	protected internal Margins BorderWidths = new Margins(0,0,0,0);
	internal bool JoinCorners = true;
	internal Color StartColor = Color.Empty;
	internal int TopLeftRadiusValue;
	internal int TopRightRadiusValue;
	internal int BottomRightRadiusValue;
	internal int BottomLeftRadiusValue;
	internal bool IsInset;

	/// <summary>
	/// Default border constructor.
	/// </summary>
	public Border2() {
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="Border2"/> class with specified parameters.
	/// </summary>
	/// <param name="brush">Specifies the brush for the border color.</param>
	/// <param name="width">Specifies the border width.</param>
	public Border2(Brush brush, int width) {
		this.Init(BorderStyleEnum.Solid, brush, width);
		BorderWidths = new Margins(width, width, width, width);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="Border2"/> class with specified parameters.
	/// </summary>
	/// <param name="st">Specifies the border style.</param>
	/// <param name="brush">Specifies the brush for the border color.</param>
	/// <param name="width">Specifies the border width.</param>
	public Border2(BorderStyleEnum st, Brush brush, int width){
		this.Init(st, brush, width);
		BorderWidths = new Margins(width, width, width, width);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="Border2"/> class with specified parameters.
	/// </summary>
	/// <param name="brush">Specifies the brush for the border color.</param>
	/// <param name="left">Specifies the left border width.</param>
	/// <param name="right">Specifies the right border width.</param>
	/// <param name="top">Specifies the top border width.</param>
	/// <param name="bottom">Specifies the bottom border width.</param>
	public Border2(Brush brush, int left, int right, int top, int bottom) {
		// The base width is set to 1, so the per-side widths act as multiples of 1 when Width is
		// changed later.
		this.Init(BorderStyleEnum.Solid, brush, 1);
		BorderWidths = new Margins(left, right, top, bottom);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="Border2"/> class with specified parameters.
	/// </summary>
	/// <param name="color">Specifies the border color.</param>
	/// <param name="width">Specifies the border.</param>
	public Border2(Color color, int width) {
		this.Init(BorderStyleEnum.Solid, new SolidBrush(color), width);
		BorderWidths = new Margins(width, width, width, width);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="Border2"/> class with specified parameters.
	/// </summary>
	/// <param name="st">Specifies the border style.</param>
	/// <param name="color">Specifies the border color.</param>
	/// <param name="width">Specifies the border.</param>
	public Border2(BorderStyleEnum st, Color color, int width){
		this.Init(st, new SolidBrush(color), width);
		BorderWidths = new Margins(width, width, width, width);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="Border2"/> class with specified parameters.
	/// </summary>
	/// <param name="color">Specifies the border color.</param>
	/// <param name="left">Specifies the border left side width.</param>
	/// <param name="right">Specifies the border right side width.</param>
	/// <param name="top">Specifies the border top side width.</param>
	/// <param name="bottom">Specifies the border bottom side width.</param>
	public Border2(Color color, int left, int right, int top, int bottom) {
		// The SolidBrush created here is owned by the border and released by Dispose or by the
		// Color setter.
		this.Init(BorderStyleEnum.Solid, new SolidBrush(color), 1);
		BorderWidths = new Margins(left, right, top, bottom);
	}

	/// <summary>
	/// Gets the border style.
	/// </summary>
	public BorderStyleEnum Style {
		get {
			return BorderStyle;
		}
	}

	/// <summary>
	/// Gets or sets the border color.
	/// </summary>
	public virtual Color Color{
		get{
			// Only a solid brush has a single color. Gradient, texture or other brushes report
			// Transparent.
			return (Brush is SolidBrush ? ((SolidBrush)Brush).Color : Color.Transparent);
		}
		set{
			if (this.Brush != null) {
				// The border owns its brush. The previous brush, including one handed to a
				// constructor by the caller, is disposed here.
				this.Brush.Dispose();
			}
			this.Brush = new SolidBrush(value);
		}
	}

	/// <summary>
	/// Gets or sets the border width.
	/// </summary>
	public virtual int Width{
		get{
			return BorderWidth;
		}
		set {
			// Zero or negative widths become 1. Per-side widths are later divided by the stored
			// width; a border built with width 0 has sides of 0, which are scaled from 1 instead.
			if(value <= 0){
				value = 1;
			}
			if(value != this.BorderWidth){
				if(this.BorderWidth <= 0) this.BorderWidth = 1;
				// Each side is rescaled in proportion to the new width, with integer truncation.
				// For example, sides of 3 at width 2 become 9/2 = 4 when the width is set to 3.
				BorderWidths.Left = Divide(BorderWidths.Left * value, this.BorderWidth);
				BorderWidths.Right = Divide(BorderWidths.Right * value, this.BorderWidth);
				BorderWidths.Top = Divide(BorderWidths.Top * value, this.BorderWidth);
				BorderWidths.Bottom = Divide(BorderWidths.Bottom * value, this.BorderWidth);
				// The width is stored only after all four sides have been scaled against the old
				// value.
				this.BorderWidth = value;
			}
		}
	}

	/// <summary>
	/// Represents the smoothing graphics context control.
	/// </summary>
	protected internal class SmoothingScope:IDisposable{
		private Graphics m_g;
		private SmoothingMode m_oldMode = SmoothingMode.AntiAlias;

		private SmoothingScope(){
		}

		/// <summary>
		/// Switches the graphics context to anti-aliased smoothing.
		/// </summary>
		/// <param name="g">The graphics context.</param>
		public SmoothingScope(Graphics g){
			this.m_g = g;
			// The previous mode is captured so Dispose can put it back.
			this.m_oldMode = g.SmoothingMode;
			if(this.m_oldMode != SmoothingMode.AntiAlias)
				g.SmoothingMode = SmoothingMode.AntiAlias;
		}

		/// <summary>
		/// Restores the previous smoothing mode.
		/// </summary>
		public void Dispose(){
			// The mode is restored only when this scope changed it. When it was already
			// anti-aliased there is nothing to undo.
			if (this.m_oldMode != SmoothingMode.AntiAlias)
				this.m_g.SmoothingMode = this.m_oldMode;
		}
	}

	/// <summary>
	/// Disposes of this border brush resources.
	/// </summary>
	public virtual void Dispose(){
		if(this.Brush != null){
			// The brush is set to null so a second Dispose does nothing, and Draw returns early
			// instead of using a disposed brush.
			this.Brush.Dispose();
			this.Brush = null;
		}
	}

	/// <summary>
	/// Divides the value by the divisor.
	/// </summary>
	/// <param name="v0">The value.</param>
	/// <param name="v1">The divisor.</param>
	/// <returns>Returns an int.</returns>
	public int Divide(int v0, int v1){
		return v0 / v1;
	}

	/// <summary>
	/// Gets the int truncated value.
	/// </summary>
	/// <param name="v">The value.</param>
	/// <returns>returns an int.</returns>
	public int ToInt(float v){
		return (int)v;
	}

	/// <summary>
	/// Gets the int truncated value.
	/// </summary>
	/// <param name="v">The value.</param>
	/// <returns>Returns an int.</returns>
	public int ToInt(double v){
		return (int)v;
	}

	/// <summary>
	/// Initializes this <see cref="Border2"/> instance.
	/// </summary>
	/// <param name="st">The border style.</param>
	/// <param name="brush">The brush for the background.</param>
	/// <param name="width">The border width.</param>
	private void Init(BorderStyleEnum st, Brush brush, int width){
		this.BorderStyle = st;
		this.Brush = brush;
		this.BorderWidth = width;
	}

	/// <summary>
	/// Gets a rectangle that is contained by the specified container rectangle and excluding the border width.
	/// </summary>
	/// <param name="rc">The container rectangle.</param>
	/// <returns>Returns a rectangle.</returns>
	public Rectangle GetClientRectangle(Rectangle rc){
		Margins margin = this.GetMargins();
		Rectangle rt = StyleContext.DeflateByMargins(rc, margin);
		// Rounded corners shrink the client area beyond the border widths. Opaque borders ignore
		// radii, so they only deflate by the margins.
		if(HasRadius && Style != BorderStyleEnum.Opaque){
			int mgl = 0, mgt = 0, mgb = 0, mgr = 0;
			// The out order is top-left, top-right, bottom-right, bottom-left. Despite their
			// names, mgl, mgt, mgr and mgb receive tl, tr, br and bl.
			this.GetCornerRadii(rc, out mgl, out mgt, out mgr, out mgb);
			// The left inset is the larger left-side radius and the right inset the larger
			// right-side radius. Vertical insets use only half the larger top or bottom radius.
			int mgc0 = System.Math.Max(mgl, mgb);
			int mgc1 = System.Math.Max(mgt, mgr);
			int mgm0 = System.Math.Max(mgl, mgt)/2;
			int mgm1 = System.Math.Max(mgb, mgr)/2;
			// For example, with top-left radius 10, all other radii 0, and 1-pixel margins: X
			// grows by 10, Y by 5, Width shrinks by 10 and Height by 5, on top of the 1-pixel
			// deflation.
			rt.X += mgc0;
			rt.Y += mgm0;
			rt.Width -= mgc0 + mgc1;
			rt.Height -= mgm0 + mgm1;
			
		}
		return rt;
	}

	/// <summary>
	/// Gets a rectangle that is contained by the specified container rectangle and excluding the border width.
	/// </summary>
	/// <param name="rc">The container rectangle.</param>
	/// <returns>Returns a rectangle.</returns>
	public Rectangle GetPaddedRectangle(Rectangle rc){
		Margins margin = this.GetMargins();
		return StyleContext.DeflateByMargins(rc, margin);
	}

	/// <summary>
	/// Gets a value indicating whether the Box model border has a brush.
	/// </summary>
	/// <returns>Returns true if the brush is set, otherwise false.</returns>
	public virtual bool HasBrush() {
		return this.Brush != null;
	}

	/// <summary>
	/// Gets a <see cref="Margins"/> associated to this border.
	/// </summary>
	/// <returns>Returns a copy of the Margins instance associated with this border.</returns>
	public virtual Margins GetMargins(){
		// A copy is returned so callers such as Draw can clamp it without altering the stored
		// widths.
		return (Margins)BorderWidths.Clone();
	}

	/// <summary>
	/// Paints this border to the specified <see cref="Rectangle"/>.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="bounds">The rectangle.</param>
	public virtual void Draw(Graphics g,  Rectangle bounds){
		// Both the zero value and None mean there is nothing to paint.
		if((int)this.BorderStyle == 0 || this.BorderStyle == BorderStyleEnum.None){
			return;
		}
		int xx = bounds.Width;
		int yy = bounds.Height;
		// A disposed or missing brush, or an empty rectangle, paints nothing.
		if(this.Brush == null || xx <= 0 || yy <= 0){
			return;
		}
		System.Drawing.Drawing2D.SmoothingMode oMode = g.SmoothingMode;
		// Opaque borders are filled without anti-aliasing. The original mode is restored after the
		// joined-corner painting below.
		if(BorderStyle == BorderStyleEnum.Opaque && oMode != System.Drawing.Drawing2D.SmoothingMode.None){
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
		}
		Margins margin = this.GetMargins();
		// Each side is clamped to the full width or height, so oversized borders cover the
		// rectangle rather than spill past it.
		if(margin.Left > xx){
			margin.Left = xx;
		}
		if(margin.Right > xx){
			margin.Right = xx;
		}
		if(margin.Top > yy){
			margin.Top = yy;
		}
		if(margin.Bottom > yy){
			margin.Bottom = yy;
		}
		// Without corner joining, the four bands are plain rectangles that overlap in the corners.
		if(!JoinCorners){
			if(margin.Left > 0){
				g.FillRectangle(this.Brush, bounds.X, bounds.Y, margin.Left, bounds.Height);
			}
			if(margin.Top > 0){
				g.FillRectangle(this.Brush, bounds.X, bounds.Y, bounds.Width, margin.Top);
			}
			if(margin.Right > 0){
				g.FillRectangle(this.Brush, bounds.X + bounds.Width - margin.Right, bounds.Y, margin.Right, bounds.Height);
			}
			if(margin.Bottom > 0){
				g.FillRectangle(this.Brush, bounds.X, bounds.Y + bounds.Height - margin.Bottom, bounds.Width, margin.Bottom);
			}
		}
		else {
			// Rounded corners are drawn anti-aliased through a scope that restores the previous
			// mode. Opaque borders fall through to square mitred corners even when radii are set.
			if(HasRadius && BorderStyle != BorderStyleEnum.Opaque){
				using (new SmoothingScope(g)){
					PaintRectCorner(g, bounds, margin);
				}
			}
			else {
				// Each side is a trapezoid: the outer edge runs the full length, and the inner
				// edge is shortened by the neighbouring sides' widths, giving diagonal joins. For
				// example, with bounds (0,0,100,50), left 4, top 2 and bottom 0, the left polygon
				// is (0,0),(4,2),(4,46),(0,50).
				Point[] pts = (Point[])Array.CreateInstance(typeof(Point), 4);
				int w = 0;
				if(margin.Left > 0){
					w = margin.Left;
					pts[0].X = bounds.Left;
					pts[0].Y = bounds.Top;
					pts[1].X = pts[0].X + w;
					pts[1].Y = pts[0].Y;
					if(margin.Top > 0){
						pts[1].Y += margin.Top;
					}
					else {
						// When the adjoining side has no width, this side's own width is used, so
						// the end is still cut at 45 degrees.
						pts[1].Y += w;
					}
					pts[2].X = pts[1].X;
					pts[2].Y = bounds.Bottom;
					if(margin.Bottom > 0){
						pts[2].Y -= margin.Bottom;
					}
					else {
						pts[2].Y -= w;
					}
					pts[3].X = pts[0].X;
					pts[3].Y = bounds.Bottom;
					g.FillPolygon(this.Brush, pts);
				}
				if(margin.Top > 0){
					w = margin.Top;
					pts[0].X = bounds.Left;
					pts[0].Y = bounds.Top;
					pts[1].X = pts[0].X;
					if(margin.Left > 0){
						pts[1].X += margin.Left;
					}
					else {
						pts[1].X += w;
					}
					pts[1].Y = pts[0].Y + w;
					pts[2].X = bounds.Right;
					if(margin.Right > 0){
						pts[2].X -= margin.Right;
					}
					else {
						pts[2].X -= w;
					}
					pts[2].Y = pts[1].Y;
					pts[3].X = bounds.Right;
					pts[3].Y = pts[0].Y;
					g.FillPolygon(this.Brush, pts);
				}
				if(margin.Right > 0){
					w = margin.Right;
					pts[0].X = bounds.Right;
					pts[0].Y = bounds.Top;
					pts[1].X = pts[0].X - w;
					pts[1].Y = pts[0].Y;
					if(margin.Top > 0){
						pts[1].Y += margin.Top;
					}
					else {
						pts[1].Y += w;
					}
					pts[2].X = pts[1].X;
					pts[2].Y = bounds.Bottom;
					if(margin.Bottom > 0){
						pts[2].Y -= margin.Bottom;
					}
					else {
						pts[2].Y -= w;
					}
					pts[3].X = pts[0].X;
					pts[3].Y = bounds.Bottom;
					g.FillPolygon(this.Brush, pts);
				}
				if(margin.Bottom > 0){
					w = margin.Bottom;
					pts[0].X = bounds.Left;
					pts[0].Y = bounds.Bottom;
					pts[1].X = pts[0].X;
					if(margin.Left > 0){
						pts[1].X += margin.Left;
					}
					else {
						pts[1].X += w;
					}
					pts[1].Y = pts[0].Y - w;
					pts[2].X = bounds.Right;
					if(margin.Right > 0){
						pts[2].X -= margin.Right;
					}
					else {
						pts[2].X -= w;
					}
					pts[2].Y = pts[1].Y;
					pts[3].X = bounds.Right;
					pts[3].Y = pts[0].Y;
					g.FillPolygon(this.Brush, pts);
				}
			}
			if(g.SmoothingMode != oMode){
				g.SmoothingMode = oMode;
			}
		}
	}

	/// <summary>
	/// Paints the border with rounded corners.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="bounds">The border rectangle.</param>
	/// <param name="margin">The border side widths.</param>
	private void PaintRectCorner(Graphics g, Rectangle bounds, Margins margin){
		int sideWidth = 0;
		int crossWidth = 0;
		int tl, tr, br, bl;
		// Radii are clamped to half the smaller side, so arcs always fit within the bounds.
		this.GetCornerRadii(bounds, out tl, out tr, out br, out bl);

		int w;
		float a0, a1;
		// path0 collects the outer outline and path1 the inner outline. The band between them is
		// what gets filled.
		System.Drawing.Drawing2D.GraphicsPath path0 = new System.Drawing.Drawing2D.GraphicsPath();
		System.Drawing.Drawing2D.GraphicsPath path1 = new System.Drawing.Drawing2D.GraphicsPath();

		//bottom-left corner
		if(margin.Left > 0){
			sideWidth = margin.Left;
			crossWidth = margin.Bottom;
			// Inside this branch the side width is positive, so only the cross-width fallback can
			// apply. A missing neighbouring width borrows this side's width.
			if(sideWidth == 0){
				sideWidth = crossWidth;
			}
			if(crossWidth == 0){
				crossWidth = sideWidth;
			}
			w = bl * 2;
			a0 = 90;
			a1 = 90;
			// With no right side, the bottom-left arc covers only the part of the corner from 134
			// to 180 degrees, so the border tapers into the bottom edge instead of turning fully.
			if(margin.Right == 0){
				a0 = 134;
				a1 = 46;
			}
			if(w > 0){
				path0.AddArc(bounds.Left, bounds.Bottom - w, w, w, a0, a1);
			}
			else {
				// A zero radius adds a single-point line so the outline still has a vertex at the
				// exact corner.
				path0.AddLine(bounds.Left, bounds.Bottom, bounds.Left, bounds.Bottom);
			}
			// For an inset border, the inner arc has the same size as the outer one, shifted
			// inward by the side widths. Otherwise the inner arc shrinks by twice each width.
			if (IsInset) {
				if(w > 0){
					path1.AddArc(bounds.Left + sideWidth, bounds.Bottom - w - crossWidth, w, w, a0, a1);
				}
				else {
					path1.AddLine(bounds.Left + sideWidth, bounds.Bottom - crossWidth, bounds.Left + sideWidth, bounds.Bottom - crossWidth);
				}
			}
			else {
				// For example, radius 10 with 2-pixel sides gives a 20-pixel outer arc and a 16 by
				// 16 inner arc. When the band is wider than the radius, the inner corner becomes a
				// point.
				int aw = w - sideWidth*2;
				int ah = w - crossWidth*2;
				if (aw > 0 && ah > 0) {
					path1.AddArc(bounds.Left + sideWidth, bounds.Bottom - w + crossWidth, aw, ah, a0, a1);
				}
				else {
					path1.AddLine(bounds.Left + sideWidth, bounds.Bottom - crossWidth, bounds.Left + sideWidth, bounds.Bottom - crossWidth);
				}
			}

			//top-left corner
			sideWidth = margin.Left;
			crossWidth = margin.Top;
			if (sideWidth == 0) {
				sideWidth = crossWidth;
			}
			if (crossWidth == 0) {
				crossWidth = sideWidth;
			}
			w = tl * 2;
			if(w > 0){
				path0.AddArc(bounds.Left, bounds.Top, w, w, 180, 90);
			}
			else {
				path0.AddLine(bounds.Left, bounds.Top, bounds.Left, bounds.Top);
			}
			if (IsInset) {
				if(w > 0) {
					path1.AddArc(bounds.Left + sideWidth, bounds.Top + crossWidth, w, w, 180, 90);
				}
				else {
					path1.AddLine(bounds.Left + sideWidth, bounds.Top + crossWidth, bounds.Left + sideWidth, bounds.Top + crossWidth);
				}
			}
			else {
				int aw = w - sideWidth*2;
				int ah = w - crossWidth*2;
				if (aw > 0 && ah > 0) {
					path1.AddArc(bounds.Left + sideWidth, bounds.Top + crossWidth, aw, ah, 180, 90);
				}
				else {
					path1.AddLine(bounds.Left + sideWidth, bounds.Top + crossWidth, bounds.Left + sideWidth, bounds.Top + crossWidth);
				}
			}
		}
		//top-right corner
		if(margin.Right > 0){
			sideWidth = margin.Right;
			crossWidth = margin.Top;
			if (sideWidth == 0) {
				sideWidth = crossWidth;
			}
			if (crossWidth == 0) {
				crossWidth = sideWidth;
			}
			w = tr * 2;
			// This mirrors the bottom-left case: with no left side, the top-right arc spans only
			// 314 to 360 degrees.
			a0 = 270;
			a1 = 90;
			if(margin.Left == 0){
				a0 = 314;
				a1 = 46;
			}
			if(w > 0){
				path0.AddArc(bounds.Right - w, bounds.Top, w, w, a0, a1);
			}
			else {
				path0.AddLine(bounds.Right, bounds.Top, bounds.Right, bounds.Top);
			}
			if (IsInset) {
				if(w > 0){
					path1.AddArc(bounds.Right - w - sideWidth, bounds.Top + crossWidth, w, w, a0, a1);
				}
				else {
					path1.AddLine(bounds.Right - sideWidth, bounds.Top + crossWidth, bounds.Right - sideWidth, bounds.Top + crossWidth);
				}
			}
			else {
				int aw = w - sideWidth*2;
				int ah = w - crossWidth*2;
				if (aw > 0 && ah > 0) {
					path1.AddArc(bounds.Right - w + sideWidth, bounds.Top + crossWidth, aw, ah, a0, a1);
				}
				else {
					path1.AddLine(bounds.Right - sideWidth, bounds.Top + crossWidth, bounds.Right - sideWidth, bounds.Top + crossWidth);
				}
			}

			//bottom-right corner
			sideWidth = margin.Right;
			crossWidth = margin.Bottom;
			if (sideWidth == 0) {
				sideWidth = crossWidth;
			}
			if (crossWidth == 0) {
				crossWidth = sideWidth;
			}
			w = br * 2;
			if(w > 0){
				path0.AddArc(bounds.Right - w, bounds.Bottom - w, w, w, 0, 90);
			}
			else {
				path0.AddLine(bounds.Right, bounds.Bottom, bounds.Right, bounds.Bottom);
			}
			if (IsInset) {
				if(w > 0){
					path1.AddArc(bounds.Right - w - sideWidth, bounds.Bottom - w - crossWidth, w, w, 0, 90);
				}
				else {
					path1.AddLine(bounds.Right - sideWidth, bounds.Bottom - crossWidth, bounds.Right - sideWidth, bounds.Bottom - crossWidth);
				}
			}
			else {
				int aw = w - sideWidth*2;
				int ah = w - crossWidth*2;
				if (aw > 0 && ah > 0) {
					path1.AddArc(bounds.Right - w + sideWidth, bounds.Bottom - w + crossWidth, aw, ah, 0, 90);
				}
				else {
					path1.AddLine(bounds.Right - sideWidth, bounds.Bottom - crossWidth, bounds.Right - sideWidth, bounds.Bottom - crossWidth);
				}
			}
			//bottom edge when there is no left side.
			if(margin.Left <= 0){
				path0.AddLine(bounds.Right - br, bounds.Bottom, bounds.Left + bl, bounds.Bottom);
				if(margin.Right > bl && !IsInset){
					path0.AddLine(bounds.Left + bl, bounds.Bottom, bounds.Left + bl, bounds.Bottom - bl);
				}
				if(sideWidth > bl && IsInset && bl > 0){
					path1.AddLine(bounds.Right - System.Math.Max(br, margin.Right), bounds.Bottom - crossWidth, bounds.Left + bl + margin.Right, bounds.Bottom - crossWidth);
					// For an inset band wider than the corner radius, the inner outline ends with
					// a 45-degree arc matching the tapered outer corner.
					path1.AddArc(bounds.Left + margin.Right, bounds.Bottom - crossWidth - bl * 2, bl * 2, bl * 2, 90, 45);
					path1.AddLine(bounds.Left + bl, bounds.Bottom - bl, bounds.Left + bl, bounds.Bottom - bl);
				}
				else {
					path1.AddLine(bounds.Right - System.Math.Max(br, margin.Right), bounds.Bottom - crossWidth, bounds.Left + System.Math.Max(bl, margin.Right), bounds.Bottom - crossWidth);
				}
			}
		}
		//top edge when there is no right side.
		else
		{
			// With no right side, only the left corners were added above. This adds the top edge
			// out to the top-right radius.
			path0.AddLine(bounds.Left + tl, bounds.Top, bounds.Right - tr, bounds.Top);
			if (margin.Left > tr && !IsInset) {
				path0.AddLine(bounds.Right - tr, bounds.Top, bounds.Right - tr, bounds.Top + tr);
			}
			if (sideWidth > tr && IsInset && tr > 0) {
				path1.AddLine(bounds.Left + System.Math.Max(tl, margin.Left), bounds.Top + crossWidth, bounds.Right - tr - margin.Left, bounds.Top + crossWidth);
				path1.AddArc(bounds.Right - margin.Left - tr * 2, bounds.Top + crossWidth, tr * 2, tr * 2, 270, 45);
				path1.AddLine(bounds.Right - tr, bounds.Top + bl, bounds.Right - tr, bounds.Top + tr);
			}
			else {
				path1.AddLine(bounds.Left + System.Math.Max(tl, margin.Left), bounds.Top + crossWidth, bounds.Right - System.Math.Max(tr, margin.Left), bounds.Top + crossWidth);
			}
		}
		// When one side is missing, the shape is a single open band. The inner outline is reversed
		// and joined to the outer one to form one closed figure.
		if(margin.Left == 0 || margin.Right == 0){
			path1.Reverse();
			path0.AddPath(path1, true);
			g.FillPath(this.Brush, path0);
			// The gradient tips are painted only when a start color is set, and only on the
			// tapered corners left by a missing opposite side.
			if(margin.Left > 0 && !this.StartColor.IsEmpty && bl > 0){
				FillGradientArc(g, bounds.Left, bounds.Bottom - bl * 2, bl * 2, bl * 2, 90, 90, margin.Left);
			}
			if(margin.Right > 0 && !this.StartColor.IsEmpty && tr > 0){
				FillGradientArc(g, bounds.Right - tr * 2, bounds.Top, tr * 2, tr * 2, 270, 90, margin.Right);
			}
		}
		else {
			// With both sides present, the two closed figures are added unconnected. FillPath's
			// default alternate fill mode then leaves the inner area unfilled, so only the ring is
			// painted.
			path0.CloseFigure();
			path1.CloseFigure();
			path0.AddPath(path1, false);
			g.FillPath(this.Brush, path0);
		}
		path1.Dispose();
		path0.Dispose();
	}

	/// <summary>
	/// Fills a rectangle with all round borders for the specified rectangle and corresponding with the border style.
	/// </summary>
	/// <param name="g">The graphic context.</param>
	/// <param name="brush">The brush color.</param>
	/// <param name="bounds">The container rectangle for the rounded border.</param>
	public void Fill(Graphics g, Brush brush, Rectangle bounds){
		if(bounds.Width > 0 && bounds.Height > 0){
			// Rounded filling follows the same rule as drawing: Opaque borders and borders without
			// radii fill a plain rectangle.
			if(HasRadius && BorderStyle != BorderStyleEnum.Opaque){
				// The path is disposed here after filling, so it is created fresh for each call.
				System.Drawing.Drawing2D.GraphicsPath path = CreateRoundedPath(bounds);
				using (new SmoothingScope(g)){
					g.FillPath(brush, path);
				}
				path.Dispose();
			}
			else {
				g.FillRectangle(brush, bounds);
			}
		}
	}

	/// <summary>
	/// Creates the rounded outline path for the specified rectangle.
	/// </summary>
	/// <param name="bounds">The container rectangle.</param>
	/// <returns>Returns the outline path.</returns>
	internal System.Drawing.Drawing2D.GraphicsPath CreateRoundedPath(Rectangle bounds)
	{
		int mgl;int mgt;int mgb;int mgr;
		GetCornerRadii(bounds, out mgl, out mgt, out mgr, out mgb);
		System.Drawing.Drawing2D.GraphicsPath path0 = new System.Drawing.Drawing2D.GraphicsPath();
		// Corners are added clockwise from bottom-left. Zero radii add a single-point line so the
		// outline keeps a sharp vertex there.
		if(mgb > 0){
			path0.AddArc(bounds.Left, bounds.Bottom - mgb * 2, mgb * 2, mgb * 2, 90, 90);
		}
		else {
			path0.AddLine(bounds.Left, bounds.Bottom, bounds.Left, bounds.Bottom);
		}
		if(mgl > 0){
			path0.AddArc(bounds.Left, bounds.Top, mgl * 2, mgl * 2, 180, 90);
		}
		else {
			path0.AddLine(bounds.Left, bounds.Top, bounds.Left, bounds.Top);
		}
		if(mgt > 0){
			path0.AddArc(bounds.Right - mgt * 2, bounds.Top, mgt * 2, mgt * 2, 270, 90);
		}
		else {
			path0.AddLine(bounds.Right, bounds.Top, bounds.Right, bounds.Top);
		}
		if(mgr > 0){
			path0.AddArc(bounds.Right - mgr * 2, bounds.Bottom - mgr * 2, mgr * 2, mgr * 2, 0, 90);
		}
		else {
			path0.AddLine(bounds.Right, bounds.Bottom, bounds.Right, bounds.Bottom);
		}
		return path0;
	}

	/// <summary>
	/// Gets the corner radii limited to half of the smaller rectangle side.
	/// </summary>
	/// <param name="bounds">The rectangle.</param>
	/// <param name="topLeft">The top-left radius.</param>
	/// <param name="topRight">The top-right radius.</param>
	/// <param name="bottomRight">The bottom-right radius.</param>
	/// <param name="bottomLeft">The bottom-left radius.</param>
	internal void GetCornerRadii(Rectangle bounds, out int topLeft, out int topRight, out int bottomRight, out int bottomLeft){
		// For example, 40 by 20 bounds give a limit of 10, so a requested radius of 15 is drawn as
		// 10. Odd sizes round the limit down.
		int maxRadius = System.Math.Min(bounds.Width, bounds.Height)/2;

		topLeft = System.Math.Min(maxRadius, this.TopLeftRadiusValue);
		topRight = System.Math.Min(maxRadius, this.TopRightRadiusValue);
		bottomRight = System.Math.Min(maxRadius, this.BottomRightRadiusValue);
		bottomLeft = System.Math.Min(maxRadius, this.BottomLeftRadiusValue);
	}

	/// <summary>
	/// Gets a value indicating whether any corner is rounded.
	/// </summary>
	internal bool HasRadius{
		get {
			// The raw values are tested, so zero or negative radii everywhere mean square corners
			// even on large bounds.
			return this.TopLeftRadiusValue > 0 || this.TopRightRadiusValue > 0 || this.BottomRightRadiusValue > 0 || this.BottomLeftRadiusValue > 0;
		}
	}

	/// <summary>
	/// Gets the largest corner radius.
	/// </summary>
	internal int GetMaxRadius(){
		// The stored values are returned here, not the radii clamped to any rectangle.
		return System.Math.Max(System.Math.Max(this.TopLeftRadiusValue, this.TopRightRadiusValue), System.Math.Max(this.BottomRightRadiusValue, this.BottomLeftRadiusValue));
	}

	/// <summary>
	/// Gets or sets the top-left border corner (arc) radius value, measured in pixels.
	/// </summary>
	public virtual int TopLeftRadius {
		get {
			return this.TopLeftRadiusValue;
		}
		set { 
			this.TopLeftRadiusValue = value;
		}
	}

	/// <summary>
	/// Gets or sets the top-right border corner (arc) radius value, measured in pixels.
	/// </summary>
	public virtual int TopRightRadius {
		get {
			return this.TopRightRadiusValue;
		}
		set { 
			this.TopRightRadiusValue = value;
		}
	}

	/// <summary>
	/// Gets or sets the bottom-right border corner (arc) radius value, measured in pixels.
	/// </summary>
	public virtual int BottomRightRadius {
		get {
			return this.BottomRightRadiusValue;
		}
		set { 
			this.BottomRightRadiusValue = value;
		}
	}

	/// <summary>
	/// Gets or sets the bottom-left border corner (arc) radius value, measured in pixels.
	/// </summary>
	public virtual int BottomLeftRadius {
		get {
			return this.BottomLeftRadiusValue;
		}
		set {
			this.BottomLeftRadiusValue = value;
		}
	}

	/// <summary>
	/// Gets the color halfway between two colors.
	/// </summary>
	/// <param name="c1">The first color.</param>
	/// <param name="c2">The second color.</param>
	/// <returns>Returns the middle color.</returns>
	internal Color AverageColor(Color c1, Color c2){
		int r0 = c1.R;
		int r1 = c2.R;
		int g0 = c1.G;
		int g1 = c2.G;
		int b0 = c1.B;
		int b1 = c2.B;
		int al0 = c1.A;
		int al1 = c2.A;
		// Each channel moves half the difference, with integer division toward zero. For example,
		// 0 and 255 give 127, while 255 and 0 give 128.
		return Color.FromArgb((al0 + (al1 - al0) / 2), (r0 + (r1 - r0) / 2), (g0 + (g1 - g0) / 2), (b0 + (b1 - b0) / 2));
	}

	/// <summary>
	/// Gets the color between two colors at the specified rate.
	/// </summary>
	/// <param name="c1">The first color.</param>
	/// <param name="c2">The second color.</param>
	/// <param name="rate">The rate, between 0 and 1.</param>
	/// <returns>Returns the interpolated color.</returns>
	public Color Interpolate(Color c1, Color c2, float rate) {
		// The rate is clamped to [0,1], so channels always stay within 0–255.
		if (rate < 0) {
			rate = 0;
		}
		if (rate > 1) {
			rate = 1;
		}
		int r0 = c1.R;
		int r1 = c2.R;
		int g0 = c1.G;
		int g1 = c2.G;
		int b0 = c1.B;
		int b1 = c2.B;
		int al0 = c1.A;
		int al1 = c2.A;
		// Channels are truncated, not rounded. For example, 0 to 255 at rate 0.5 gives 127.
		return Color.FromArgb((int)(al0 + (al1 - al0)*rate), (int)(r0 + (r1 - r0)*rate), (int)(g0 + (g1 - g0)*rate), (int)(b0 + (b1 - b0)*rate));
	}

	internal void FillGradientArc(Graphics g,
		int boundsX, int boundsY, int boundsWidth, int boundsHeight,
		float startAngle, float sweepAngle, int widthTick){
		// mgw and mgh are the inner ellipse size once the band thickness is removed on both sides.
		int mgw = boundsWidth - widthTick * 2;
		int mgh = boundsHeight - widthTick * 2;
		int ww = System.Math.Min(boundsWidth, boundsHeight);
		// The sweep is cut into one slice per pixel of the smaller side. For example, a 90-degree
		// sweep over 20 pixels gives 4.5-degree slices.
		float angle = sweepAngle / (float)ww;
		SolidBrush br = new SolidBrush(this.StartColor);
		for(int i = 0; i < ww; i ++){
			// The color runs from StartColor on the first slice to the border color on the last.
			br.Color = Interpolate(this.StartColor, this.Color, (float)i/(float)(ww - 1));
			if (widthTick > 0 && mgw > 0 && mgh > 0)
			{
				GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
				// Each slice starts half a degree early and is half a degree wider, so
				// neighbouring slices overlap and no anti-aliased seams show between them.
				path.AddArc(boundsX, boundsY, boundsWidth, boundsHeight, startAngle + angle * i - (float)0.5, angle + (float)0.5);
				// The outer arc is reversed so that, joined with the inner arc, it forms one
				// closed wedge of the band.
				path.Reverse();
				if (IsInset)
				{
					// For inset bands, the inner arc is shifted diagonally by the band width.
					// Corners starting past 180 degrees shift left and down, the others right and
					// up.
					if (startAngle > 180)
					{
						path.AddArc(boundsX - widthTick, boundsY + widthTick, boundsWidth, boundsHeight, startAngle + angle * i - (float)0.5, angle + (float)0.5);
					}
					else
					{
						path.AddArc(boundsX + widthTick, boundsY - widthTick, boundsWidth, boundsHeight, startAngle + angle * i - (float)0.5, angle + (float)0.5);
					}
				}
				else
				{
					path.AddArc(boundsX + widthTick, boundsY + widthTick, mgw, mgh, startAngle + angle * i - (float)0.5, angle + (float)0.5);
				}
				g.FillPath(br, path);
				path.Dispose();
			}
			else
			{
				// When the band is as thick as the arc, or thicker, or has no width, each slice is
				// a full pie wedge instead of a ring segment.
				g.FillPie(br, (float)boundsX, (float)boundsY, (float)boundsWidth, (float)boundsHeight, startAngle + angle * i - (float)0.5, angle + (float)0.5);
			}
		}
		br.Dispose();
	}
}
