/*
 * Converts System.Drawing bitmaps into Direct2D bitmaps and hands out one lazily created SharpDX
 * bitmap factory. bitmap2bitmap brings the pixels to 32-bit premultiplied ARGB, cloning the bitmap
 * when needed, and copies them into a managed byte array under LockBits. It then frees any clone
 * and fills a new Direct2D bitmap on the given render target from that array. The factory accessor
 * creates its instance on the first call and returns that same instance on every later call.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;

using DrawingColor = System.Drawing.Color;
using DrawingRectangle = System.Drawing.Rectangle;
using SharpDX.Direct2D1;
using SharpDX.Text;
using DWrite = global::SharpDX.DirectWrite;
using SharpDX;
using SharpDX.DXGI;
using System.Runtime.CompilerServices;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;



namespace LorlaRel.RENNORIX.SharpDX
{
	public static class __Global
	{
		public const string GIS_RENDERER_SHARPDX_CLASSNAME = "DRAROVEL_RendererSharpDX";

		internal static TCriticalSection wicLock;

		internal static Internal.NHD oCache;

		internal static DRAROVEL_BitmapFactorySharpDX oBitmapFactorySharpDX;

		static __Global()
		{
			oBitmapFactorySharpDX = null;
		}
		internal static global::SharpDX.Direct2D1.Bitmap bitmap2bitmap(global::SharpDX.Direct2D1.RenderTarget _target, System.Drawing.Bitmap _bmp)
		{
			System.Drawing.Bitmap lbmp;
			System.Drawing.Imaging.BitmapData bmpData;
			byte[] bytes = null;
			// A bitmap already in premultiplied ARGB is read in place, while any other format is
			// cloned into it; for example, a 24bpp RGB bitmap becomes a new 32bpp copy.
			if ((_bmp.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppPArgb)) {
				lbmp = _bmp;
			}
			else {
				lbmp = _bmp.Clone(new DrawingRectangle(0, 0, _bmp.Width, _bmp.Height), System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
			}

			// Four bytes per pixel, so a 100x50 bitmap needs 20000 bytes.
			int length = (4 * (lbmp.Width * _bmp.Height));
			Array.Resize(ref bytes, length);
			bmpData = lbmp.LockBits(new DrawingRectangle(0, 0, lbmp.Width, lbmp.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
			Marshal.Copy(bmpData.Scan0, bytes, 0, (lbmp.Height * bmpData.Stride));
			lbmp.UnlockBits(bmpData);
			global::SharpDX.Direct2D1.BitmapProperties bitmapProperties;
			object obj;
			// Only the temporary clone is freed here, and the caller's bitmap stays with the
			// caller.
			if ((_bmp.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppPArgb)) {
				obj = lbmp;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				lbmp = ((System.Drawing.Bitmap)(obj));
			}

			// B8G8R8A8 with premultiplied alpha matches the byte order in which GDI+ lays out
			// Format32bppPArgb pixels in little-endian memory, so the bytes are used without
			// reordering.
			bitmapProperties = new global::SharpDX.Direct2D1.BitmapProperties(new global::SharpDX.Direct2D1.PixelFormat(global::SharpDX.DXGI.Format.B8G8R8A8_UNorm, global::SharpDX.Direct2D1.AlphaMode.Premultiplied));
			global::SharpDX.Direct2D1.Bitmap result = new global::SharpDX.Direct2D1.Bitmap(_target, new global::SharpDX.Size2(Convert.ToInt32(_bmp.Width), Convert.ToInt32(_bmp.Height)), bitmapProperties);
			// The source pitch passed is four bytes times the width, meaning each row is read as
			// tightly packed pixels.
			result.CopyFromMemory(bytes, (4 * _bmp.Width));
			Array.Resize(ref bytes, 0);
			return result;
		}
		internal static DRAROVEL_BitmapFactorySharpDX BitmapFactorySharpDX()
		{
			if ((oBitmapFactorySharpDX == null)) {
				oBitmapFactorySharpDX = new DRAROVEL_BitmapFactorySharpDX();
			}

			DRAROVEL_BitmapFactorySharpDX result = oBitmapFactorySharpDX;
			return result;
		}
	}
}
