namespace C1.Win.GaldaTia.Util
{
	/// <summary>
	/// Defines the color and style of grid lines.
	/// </summary>
	[
	System.ComponentModel.TypeConverter(typeof(C1.Win.GaldaTia.Util.GridLinesTypeConverter)),
	System.ComponentModel.Localizable(true)
	]
	public class GridLines 
	{

		/// <summary>
		/// line change delegate
		/// </summary>
		internal delegate void LineChangedHandler(object sender, System.EventArgs e);

		/// <summary>
		/// raised when the color or style of the line changes
		/// </summary>
		internal event LineChangedHandler LineChanged2;

		/// <summary>
		/// fire property attribute change event
		/// </summary>
		private void OnLineChanged()
		{
			if (LineChanged2 != null)
				LineChanged2(this, new System.EventArgs());
		}

		/// <summary>
		/// Defaults match Style = Single, giving a width of 1.
		/// </summary>
		private LineStyleEnum lineStyle = LineStyleEnum.Single;
		private System.Drawing.Color lineColor = System.Drawing.Color.DarkGray;
		private int lineWidth = 1;

		/// <summary>
		/// Initializes an instance of the <see cref="GridLines"/> class.
		/// </summary>
		public GridLines()
		{
		} 

		/// <summary>
		/// Initializes an instance of the <see cref="GridLines"/> class.
		/// </summary>
		internal GridLines(GridLines other) 
		{
			this.lineColor = other.lineColor;
			this.lineStyle = other.lineStyle;
			this.lineWidth = other.lineWidth;
		}

		/// <summary>
		/// line width in pixels
		/// </summary>
		internal int LineWidth
		{
			get {return lineWidth;}
		}

		/// <summary>
		/// Defines the Color property
		/// <P>Sets or retrieves the color of the line.</P>
		/// </summary>
		[
		System.ComponentModel.Localizable(true),
		C1.Win.GaldaTia.Localization.C1Description("GridLines.Color", "Sets or retrieves the color of the line.")
		]
		public System.Drawing.Color Color
		{
			get { return lineColor; }
			set 
			{
				lineColor = value;
				OnLineChanged();
			}
		}

		/// <summary>
		/// Defines the Style property
		/// <P>Sets or retrieves the style of the line.</P>
		/// </summary>
		[
		System.ComponentModel.Localizable(true),
		C1.Win.GaldaTia.Localization.C1Description("GridLines.Style", "Sets or retrieves the style of the line.")
		]
		public LineStyleEnum Style
		{
			get { return lineStyle; }
			set 
			{
				lineStyle = value;
				switch (lineStyle)
				{
					case LineStyleEnum.None:
						lineWidth = 0;
						break;

					case LineStyleEnum.Single:
						lineWidth = 1;
						break;

					case LineStyleEnum.Double:
						lineWidth = 3;
						break;

					case LineStyleEnum.Raised:
						lineWidth = 2;
						break;

					case LineStyleEnum.Inset:
						lineWidth = 2;
						break;
				}

				OnLineChanged();
			}
		}

		/// <summary>
		/// bos is a lighter shade: each nonzero channel gets 128 added, capped at 255; zero
		/// channels stay 0. Example: (100,0,200) becomes (228,0,255).
		/// </summary>
		private void CreatePens(System.Drawing.Color a, out System.Drawing.Pen bor, out System.Drawing.Pen bos)
		{
			int R = a.R;
			int G = a.G;
			int B = a.B;

			if (R != 0)
			{
				R = R + 128;
				if (R > 255) 
					R = 255;
			}

			if (G != 0)
			{
				G = G + 128;
				if (G > 255)
					G = 255;
			}

			if (B != 0)
			{	
				B = B + 128;
				if (B > 255)
					B = 255;
			}

			bor = new System.Drawing.Pen(a, 1);
			bos = new System.Drawing.Pen(System.Drawing.Color.FromArgb(R, G, B), 1);
		}

		/// <summary>
		/// paint the line at specified rectangle using the left or right side of the rectangle as an indicator for the line
		/// </summary>
		/// 
		internal void DrawVertical(System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds, bool left)
		{
			if (lineStyle != LineStyleEnum.None)
			{
				if(bounds.Height > 0 && bounds.Width > 0)
				{
					int x = left ? bounds.Left : bounds.Right;
					System.Drawing.Pen p;
					System.Drawing.Pen pLight;
					LineStyleEnum side = Style;

					switch (side)
					{
						default:
							return;

						case LineStyleEnum.Single:
							using (System.Drawing.Pen p0 = new System.Drawing.Pen(Color))
								graphics.DrawLine(p0, x, bounds.Top, x, bounds.Bottom);

							break;

						case LineStyleEnum.Double:
							using (System.Drawing.Pen p1 = new System.Drawing.Pen(Color))
							{
								graphics.DrawLine(p1, x, bounds.Top, x, bounds.Bottom);
								x = x - 2;
								graphics.DrawLine(p1, x, bounds.Top, x, bounds.Bottom);
							}

							break;

						// Vertical Raised draws the lighter pen on the outer edge; Inset reverses
						// the order.
						case LineStyleEnum.Raised:
							CreatePens(graphics.GetNearestColor(Color), out pLight, out p);
							graphics.DrawLine(p, x, bounds.Top, x, bounds.Bottom);
							x = x - 1;
							graphics.DrawLine(pLight, x, bounds.Top, x, bounds.Bottom);
							pLight.Dispose();
							p.Dispose();

							break;

						case LineStyleEnum.Inset:
							CreatePens(graphics.GetNearestColor(Color), out pLight, out p);
							graphics.DrawLine(pLight, x, bounds.Top, x, bounds.Bottom);
							x = x - 1;
							graphics.DrawLine(p, x, bounds.Top, x, bounds.Bottom);
							pLight.Dispose();
							p.Dispose();

							break;
					}
				}
			}
		}

		/// <summary>
		/// paint the horizontal line at the bottom of the bounds rectangle
		/// </summary>
		internal void DrawHorizontal(System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds)
		{
			if (lineStyle != LineStyleEnum.None)
			{
				if(bounds.Height > 0 && bounds.Width > 0)
				{
					System.Drawing.Pen p;
					System.Drawing.Pen pLight;
					LineStyleEnum top = Style;
					switch (top)
					{
						default:
							return;

						case LineStyleEnum.Single:
							p = new System.Drawing.Pen(Color);
							graphics.DrawLine(p, bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom);
							p.Dispose();
							return;

						case LineStyleEnum.Double:
							p = new System.Drawing.Pen(Color);
							graphics.DrawLine(p, bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom);
							bounds.Height = bounds.Height - 2;
							graphics.DrawLine(p, bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom);
							p.Dispose();
							return;

						case LineStyleEnum.Raised:
							// The out order is swapped compared with DrawVertical, so here p is
							// the base color and pLight the lighter one.
							CreatePens(graphics.GetNearestColor(Color), out p, out pLight);
							graphics.DrawLine(pLight, bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom);
							bounds.Height = bounds.Height - 1;
							graphics.DrawLine(p, bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom);
							p.Dispose();
							pLight.Dispose();

							return;

						case LineStyleEnum.Inset:
							CreatePens(graphics.GetNearestColor(Color), out p, out pLight);
							graphics.DrawLine(p, bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom);
							bounds.Height = bounds.Height - 1;
							graphics.DrawLine(pLight, bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom);
							p.Dispose();
							pLight.Dispose();

							return;
					}
				}
			}
		}
	}
}
