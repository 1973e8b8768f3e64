/*
 * A control that paints a grid of color swatches from a list and reports the color under a click.
 * AddColor and Clear mark the cached bitmap stale through bInit, and the next paint redraws every
 * swatch onto it, filling columns top to bottom and mirroring them for right-to-left parents. A
 * mouse-up reads the clicked pixel back from that bitmap, stores it as the selected color and
 * raises ColorClick.
 */
using System.Drawing;
using System;
using System.Windows.Forms;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.WinForms
{
	internal class T_defaultColors : Control
	{
	  /// <summary>
	  /// Selected color.
	  /// </summary>
	  internal DRAROVEL_Color FColor;
	  internal TList<DRAROVEL_Color> colorList;
	  internal bool bInit;
	  internal Bitmap colors;
	  internal int cWidth;
	  internal int cHeight;
	  internal EventHandler FOnColorClick;

	  /// <summary>
	  /// Selected color.
	  /// </summary>
	  internal DRAROVEL_Color fget_Color(
		  )
	  {
		DRAROVEL_Color result = FColor;
		return result;
	  }

	  internal bool checkMouse(
		  int _x,
		  int _y
		  )
	  {
		Color clrMid;
		bool notEmpty = true;

		// Rejects points off the bitmap, or a bitmap not yet built, before GetPixel is called,
		// because GetPixel throws on out-of-range points.
		if ( ( colors == null ) ||
			 ( _x < 0 ) || ( _y < 0 ) ||
			 ( _x >= colors.Width ) || ( _y >= colors.Height )
			)
		  return false;

		clrMid = colors.GetPixel(_x, _y);
		// A pixel that matches the ButtonFace background is a gap between swatches, so it counts
		// as no pick.
		if ( ( clrMid.A == SystemColors.ButtonFace.A ) &&
			 ( clrMid.R == SystemColors.ButtonFace.R ) &&
			 ( clrMid.G == SystemColors.ButtonFace.G ) &&
			 ( clrMid.B == SystemColors.ButtonFace.B )
			)
		  notEmpty = false;

		return notEmpty;
	  }

	  internal void makeColorList(
		  )
	  {
		Graphics gr;
		int yle;
		int xle;
		int xPos;
		int yPos;

		if ( colors == null )
		  colors = new Bitmap( Width, Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb ) ;

		gr = Graphics.FromImage( colors ) ;
		try
		{
		  gr.Clear( SystemColors.ButtonFace ) ;
		  xle = 0;
		  xPos = 0;
		  yle = 0;
		  for ( int ii = 0 ; ii <= colorList.Count - 1 ; ii++ )
		  {
			yPos = yle * ( cHeight + 5 ) ;
			// Cells stack down a column with a 5-pixel gap, and a cell that would pass the bottom
			// starts a new column. Example with 16-pixel cells and Height 50: the first two cells
			// sit at y 0 and 21, and the third (42+16=58>50) moves to x 21, y 0.
			if ( yPos + cHeight > Height )
			{
			  xle = xle + cWidth + 5;
			  yle = 0;
			  yPos = 0;
			}
			// DrawRectangle's outline spans cWidth+1 pixels, so the extra minus one keeps the
			// mirrored cell's right edge at Width-1.
			if ( Parent.RightToLeft == RightToLeft.Yes)
			  xPos = Width - xle - cWidth - 1;
			else
			  xPos = xle ;

			gr.FillRectangle(
			   new SolidBrush(System.Drawing.Color.FromArgb( colorList[ii].R, colorList[ii].G, colorList[ii].B )),
			   new System.Drawing.Rectangle( xPos, yPos, cWidth, cHeight )
			);
			gr.DrawRectangle(
			   new Pen(System.Drawing.Color.Black),
			   new System.Drawing.Rectangle( xPos, yPos, cWidth, cHeight )
			);
			yle++;
		  }
		}
		finally
		{
		  gr.Dispose() ;
		}
		bInit = true;
	  }

	  protected override void OnMouseUp(
		  MouseEventArgs _e
		  )
	  {
		if ( !checkMouse(_e.X, _e.Y) )
		  return;

		  // The color comes from the bitmap pixel rather than from colorList, so no index lookup
		  // is needed.
		  FColor = DRAROVEL_Color.FromRGB(colors.GetPixel(_e.X, _e.Y).R,
                                       colors.GetPixel(_e.X, _e.Y).G,
                                       colors.GetPixel(_e.X, _e.Y).B);
		if(FOnColorClick!=null) FOnColorClick(this, new EventArgs());
	  }

	  protected override void OnPaint(
		  PaintEventArgs _e
		  )
	  {
		// The bitmap is rebuilt lazily on paint only after AddColor or Clear resets bInit.
		if(!bInit) makeColorList();
		_e.Graphics.DrawImage(colors, 0, 0);
	  }

	  public T_defaultColors( )
		  : base()
	  {
		DoubleBuffered = true;
		cWidth = 16;
		cHeight = 16;
		colorList = new TList<DRAROVEL_Color>();
	  }

	  public void SetCellSize(
		  int _w,
		  int _h
		  )
	  {
		this.cWidth = _w;
		this.cHeight = _h;
	  }

	  // Add a new color to internal list.
	  public void AddColor(
		  DRAROVEL_Color _color
		  )
	  {
		colorList.Add(_color);
		bInit = false;
	  }

	  public void Clear()
	  {
		  colorList.Clear();
		  bInit = false;
	  }

	  /// <summary>
	  /// Selected color.
	  /// </summary>
	  public DRAROVEL_Color Color
	  {
		get
		{
		  return fget_Color();
		}
	  }

	  public event EventHandler ColorClick
	  {
		add  {FOnColorClick += value;}
		remove {FOnColorClick -= value;}
	  }
	}
}
