using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Util.Win;
using System.Drawing.Imaging;

// PURPOSE: Class keeps original bitmap and displays image on the screen leaving
// the original picture behind to allow easy restore
internal class ScreenImageOverlay
{
	private const uint SRCCOPY = 0x00CC0020;

	internal Point position;

	private IntPtr hScreenDC;
	private IntPtr hBmpMemDC;
	private IntPtr hOldBmp;
	private IntPtr hMemBmp;
	Graphics graphWindow;
	protected Bitmap image;
	private ImageAttributes imgAttrs;
	private bool _IsHidden;

	//**********************************************************
	//PUBLIC INTERFACE
	//**********************************************************

	// saves the screen under the image and displays the image
	public ScreenImageOverlay(Bitmap bitmap, Point position)
	{
		image = bitmap;
		this.position = position;

		// A zero window handle gets the DC of the whole screen, so the image is drawn over every
		// window.
		hScreenDC      = Win32.GetDC( new IntPtr(0) );
		graphWindow    = Graphics.FromHdc(hScreenDC);

		// Order matters: the memory bitmap must exist before the screen under the image is saved
		// into it, and that save must happen before the image is drawn.
		CopyOriginalToMem();
		SaveOriginalUnderImage();
		InitColorMatrix();
		OverlayImage();
	}

	// restores the original screen picture under the image
	public void Hide() { if(!_IsHidden) { _IsHidden = true; RestoreOriginalImageUnderTheMouse(); } }
	/// <summary>
	/// Unlike Hide, Show always saves and draws again, even when it is already visible.
	/// </summary>
	public void Show() { _IsHidden = false; SaveOriginalUnderImage(); OverlayImage(); }

	public void MoveTo(Point position)
	{
		// Moving to the current spot while visible is skipped; otherwise the old area is restored
		// before saving the new one.
		if( !_IsHidden && position.Equals(this.position) ) return;
		
		if( !_IsHidden )
			RestoreOriginalImageUnderTheMouse();

		this.position = position;
		SaveOriginalUnderImage();
		OverlayImage();
	}

	/// <summary>
	/// Frees the GDI objects and disposes the bitmap passed in, so the overlay owns it; the
	/// argument is not used.
	/// </summary>
	public void Release(Point where)
	{
		RestoreOriginalImageUnderTheMouse();

		Win32.SelectObject( hBmpMemDC, hOldBmp);
		Win32.DeleteObject( hMemBmp);
		Win32.DeleteDC( hBmpMemDC);
		
		graphWindow.Dispose();
		Win32.ReleaseDC( new IntPtr(0), hScreenDC);
		image.Dispose();
	}

	// releases all the resources
	public void Close()
	{
		Release(position);
	}

	// checks whether the mouse hits into the image
	internal bool ContainsPoint( Point pt )
	{
		Rectangle rect = new Rectangle(GetLeft(), GetTop(), ImageWidth, ImageHeight);
		return rect.Contains(pt);
	}

	// returns screen left
	internal virtual int GetLeft()
	{
		// The image is centered on position. For example a 40x20 image at (100,100) has its
		// top-left corner at (80,90).
		return position.X - image.Width/2;
	}

	// returns screen top
	internal virtual int GetTop()
	{
		return position.Y - image.Height/2;
	}

	internal int ImageWidth
	{
		get { return image.Width; }
	}

	internal int ImageHeight
	{
		get { return image.Height; }
	}

	/// <summary>
	/// Returns the hidden flag, so it is true when the image is not drawn.
	/// </summary>
	internal bool IsDrawn
	{
		get { return _IsHidden; }
	}

	//*************************************************************
	//*                     Private methods                       *
	//*************************************************************

	// creates the memory DC that keeps the original image
	private void CopyOriginalToMem()
	{
		hBmpMemDC = Win32.CreateCompatibleDC(hScreenDC);
		hMemBmp = Win32.CreateCompatibleBitmap(hScreenDC, image.Width, image.Height );
		hOldBmp = Win32.SelectObject(hBmpMemDC, hMemBmp);
	}

	//saves the original screen image under hBmpMemDC
	private void SaveOriginalUnderImage()
	{
		int left = GetLeft(), top = GetTop();
		Win32.BitBlt(hBmpMemDC, 0, 0, image.Width, image.Height, hScreenDC, left,top, 
			SRCCOPY );
	}

	// restore
	private void RestoreOriginalImageUnderTheMouse()
	{
		int left = GetLeft(), top = GetTop();
		Win32.BitBlt(hScreenDC, left, top, image.Width, image.Height, 
			hBmpMemDC, 0, 0, SRCCOPY);
	}

	// draws the image over the screen
	private void OverlayImage()
	{
		_IsHidden = false;
		int left = GetLeft(), top = GetTop();
		graphWindow.DrawImage (image, new Rectangle(left, top, image.Width, image.Height), 
			0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imgAttrs);
	}

	//allow to create transparency on the top image
	virtual internal void InitColorMatrix() 
	{
		ColorMatrix objCM;

		// Identity matrix except alpha scaled by 0.8, so the image is drawn at 80% opacity.
		objCM = new ColorMatrix(new float[][]{
												 new float[]{1,0,0,0,0},
												 new float[]{0,1,0,0,0},
												 new float[]{0,0,1,0,0},
												 new float[]{0,0,0,0.8F, 0},
												 new float[]{0,0,0,0,1}
											 });
		imgAttrs = new ImageAttributes();
		imgAttrs.SetColorMatrix (objCM, 
			ColorMatrixFlag.Default, 
			ColorAdjustType.Bitmap);
	}
}
