/*
 * Draws a one-pixel rectangle outline or a straight line directly on a viewer window's device
 * context through GDI calls. Both methods follow the same sequence. They borrow an HDC from a new
 * Graphics, create a pen in the given colour, set an exclusive-or mix mode and select the pen and
 * the stock null brush. After drawing, they reselect the old objects, delete the pen, release the
 * HDC and dispose the Graphics. Because of the mix mode, drawing the same shape again in the same
 * place restores the pixels underneath.
 */
using TGIS_ViewerWnd = LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd;
namespace Internal
{
using System;
using System.Drawing;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

	internal class GdiRubberBand
	{

		[System.Runtime.InteropServices.DllImportAttribute("gdi32.dll", EntryPoint="SetROP2")]
		internal static extern System.Int32 SetROP2( System.IntPtr p0 ,
												System.Int32 p1  ) ;

		[System.Runtime.InteropServices.DllImportAttribute("gdi32.dll", EntryPoint="CreatePen")]
		internal static extern System.IntPtr CreatePen( System.Int32 p0 ,
													System.Int32 p1 ,
													System.Int32 p2 ) ;

		[System.Runtime.InteropServices.DllImportAttribute("gdi32.dll", EntryPoint="DeleteObject")]
		internal static extern System.Boolean DeleteObject( System.IntPtr p0 ) ;

		[System.Runtime.InteropServices.DllImportAttribute("gdi32.dll", EntryPoint="SelectObject")]
		internal static extern System.IntPtr SelectObject( System.IntPtr p0 ,
													System.IntPtr p1 ) ;

		[System.Runtime.InteropServices.DllImportAttribute("gdi32.dll", EntryPoint="MoveToEx")]
		internal static extern void MoveToEx( System.IntPtr p0 ,
													  System.Int32  p1 ,
													  System.Int32  p2 ,
													  System.IntPtr p3 ) ;

		[System.Runtime.InteropServices.DllImportAttribute("gdi32.dll", EntryPoint="LineTo")]
		internal static extern void LineTo( System.IntPtr p0 ,
																System.Int32 p1  ,
																System.Int32 p2  );

		[System.Runtime.InteropServices.DllImportAttribute("gdi32.dll", EntryPoint="Rectangle")]
		internal static extern void Rectangle( System.IntPtr p0 ,
																System.Int32 p1  ,
																System.Int32 p2  ,
																System.Int32 p3  ,
																System.Int32 p4  );

		[System.Runtime.InteropServices.DllImportAttribute("gdi32.dll", EntryPoint="GetStockObject")]
		internal static extern System.IntPtr GetStockObject( System.Int32 p0 );

		public static void DrawRectangle( TGIS_ViewerWnd _v ,
								 Int32 _left   ,
								 Int32 _top    ,
								 Int32 _width  ,
								 Int32 _height ,
								 Color _fill   )
		{
			Graphics graphics      ;
			IntPtr   hdc      ;
			IntPtr   pen      ;
			IntPtr   oldPen      ;
			IntPtr   oldBrush      ;

			graphics = _v.CreateGraphics();
			hdc = graphics.GetHdc() ;
			// Masking with 0xFFFFFF drops the alpha byte that ToArgb puts in the top eight bits;
			// the pen is 1 pixel wide.
			pen = CreatePen( 2/*PS_SOLID      */,
											 1/*width       */,
											 _fill.ToArgb() & 0xFFFFFF);

			SetROP2( hdc, 7/*R2_NOTXORPEN*/ );
			oldPen = SelectObject( hdc, pen );
			// The null brush leaves the rectangle's interior untouched, so only the outline is
			// drawn.
			oldBrush = SelectObject( hdc, GetStockObject( 5/*NULL_BRUSH*/ ) );

			// GDI takes two corners, not a size: left 10, top 20, width 50 and height 30 give
			// corners (10,20) and (60,50).
			Rectangle( hdc, _left, _top, _left+_width, _top+_height);

			// The previous brush and pen go back into the device context before DeleteObject,
			// because the new pen must not be deleted while it is still selected.
			SelectObject(hdc, oldBrush) ;
			SelectObject(hdc, oldPen) ;

			DeleteObject(pen);

			// The HDC is released before the Graphics that handed it out is disposed.
			graphics.ReleaseHdc(hdc);
			graphics.Dispose();
		}
	public static void DrawLine(TGIS_ViewerWnd _v,
							Int32 _Xo,
							Int32 _Yo,
							Int32 _X1,
							Int32 _Y1,
							Color _color
							)
	{
		Graphics graphics    ;
		IntPtr   hdc   ;
		IntPtr   pen    ;
		IntPtr   oldPen    ;
		IntPtr   oldBrush    ;

		graphics = _v.CreateGraphics();
		hdc = graphics.GetHdc() ;

		pen = CreatePen(2/*PS_SOLID*/,
						 1/*width*/,
						 _color.ToArgb() & 0xFFFFFF
			);

		SetROP2( hdc, 7/*R2_NOTXORPEN*/ );
		oldPen = SelectObject( hdc, pen );
		oldBrush = SelectObject( hdc, GetStockObject( 5/*NULL_BRUSH*/ ));

		MoveToEx(hdc, _Xo, _Yo, IntPtr.Zero);
		LineTo(hdc, _X1, _Y1 );

		SelectObject(hdc, oldBrush) ;
		SelectObject(hdc, oldPen) ;

		DeleteObject(pen);

		graphics.ReleaseHdc(hdc);
		graphics.Dispose();
	}
	}
}
