/*
 * Moves pixel data between GDI+ bitmaps, Direct3D 10 textures and Direct2D bitmaps.
 * Texture2DAsBitmap reads a texture back into a System.Drawing bitmap through a CPU-readable
 * staging copy. BitmapToBitmap and the CreateBitmap overloads build Direct2D bitmaps in B8G8R8A8
 * format with premultiplied alpha, the layout the hatch tiles and image brushes also use.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using SharpDX.DXGI;


namespace LorlaRel.RENNORIX
{
    internal static partial class T_dxUtilities
    {
        /// <summary>
        /// The CPU cannot map GPU textures for reading, so the contents are copied into a new
        /// staging texture with the same size, array size, mip levels and sampling; the caller
        /// disposes the returned clone.
        /// </summary>
        private static global::SharpDX.Direct3D10.Texture2D CloneStagingTexture2D(global::SharpDX.Direct3D10.Texture2D source)
		{
			using(var device = source.Device)
			{
				var texture2DDescription = new global::SharpDX.Direct3D10.Texture2DDescription
				{
					Usage = global::SharpDX.Direct3D10.ResourceUsage.Staging,
					BindFlags = global::SharpDX.Direct3D10.BindFlags.None,
					CpuAccessFlags = global::SharpDX.Direct3D10.CpuAccessFlags.Read,
					Format = Format.B8G8R8A8_UNorm,
					OptionFlags = global::SharpDX.Direct3D10.ResourceOptionFlags.None,
					ArraySize = source.Description.ArraySize,
					Width = source.Description.Width,
					Height = source.Description.Height,
					MipLevels = source.Description.MipLevels,
					SampleDescription = source.Description.SampleDescription
				};

				global::SharpDX.Direct3D10.Texture2D clone = new global::SharpDX.Direct3D10.Texture2D(device, texture2DDescription);
				device.CopyResource(source, clone);
				return clone;
			}
		}
		/// <summary>
		/// Expects _bmp to have the texture's height and rows wide enough for its pixels; the
		/// texture itself is left unchanged.
		/// </summary>
		public static void Texture2DAsBitmap(global::SharpDX.Direct3D10.Texture2D _texture, System.Drawing.Bitmap _bmp)
		{
			global::SharpDX.Direct3D10.Texture2D lTexture = CloneStagingTexture2D(_texture);
			global::SharpDX.DXGI.Surface lSurface = lTexture.AsSurface();
			global::SharpDX.DataRectangle data = lSurface.Map(global::SharpDX.DXGI.MapFlags.Read);

			int height = _texture.Description.Height;
			// Mapped rows may be padded, so the buffer holds height × Pitch bytes rather than
			// height × width × 4.
			int pixelDataSize = height * data.Pitch;
			byte[] pixelData = null;
			System.Array.Resize<byte>(ref pixelData, pixelDataSize);

			BitmapData bmd = _bmp.LockBits(new Rectangle(0, 0, _bmp.Width, _bmp.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppPArgb);
			System.Runtime.InteropServices.Marshal.Copy(data.DataPointer, pixelData, 0, height * data.Pitch);

			// When the row sizes match, one block copy does the job; otherwise each row is copied
			// on its own, skipping the padding. For a width of 100 the stride is 400, and with a
			// pitch of 448 row i is read from byte 448 × i and 400 bytes are written.
			if (data.Pitch == bmd.Stride)
				System.Runtime.InteropServices.Marshal.Copy(pixelData, 0, bmd.Scan0, _bmp.Height * bmd.Stride);
			else
			{
				int _i;
				for (_i = 0; _i <= _bmp.Height - 1; _i++)
				{
					System.Runtime.InteropServices.Marshal.Copy(pixelData, _i * data.Pitch, bmd.Scan0 + _i * bmd.Stride, bmd.Stride);
				}
			}

			_bmp.UnlockBits(bmd);
			System.Array.Resize<byte>(ref pixelData, 0);

			// The surface is unmapped before the surface and the staging texture are disposed.
			lSurface.Unmap();
			(lSurface as IDisposable)?.Dispose();
			lSurface = null;
			(lTexture as IDisposable)?.Dispose();
			lTexture = null;			
		}		
		/// <summary>
		/// Direct2D needs premultiplied 32-bit pixels, so other formats are first cloned into
		/// Format32bppPArgb; only that temporary clone is freed, never the caller's bitmap.
		/// </summary>
		public static global::SharpDX.Direct2D1.Bitmap BitmapToBitmap(global::SharpDX.Direct2D1.RenderTarget _target, System.Drawing.Bitmap _bmp)
        {
			byte[] bits = null;
			Bitmap bmp32;


			if (_bmp.PixelFormat == PixelFormat.Format32bppPArgb)
                bmp32 = _bmp;
			else
			{
				bmp32 = _bmp.Clone(new Rectangle(0, 0, _bmp.Width, _bmp.Height), PixelFormat.Format32bppPArgb);
			}				

			var totalBytes = 4 * bmp32.Width * _bmp.Height;
			System.Array.Resize<byte>(ref bits, totalBytes);

			BitmapData bmpData = bmp32.LockBits(new Rectangle(0, 0, bmp32.Width, bmp32.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppPArgb);
			// Copies the locked rows into the managed buffer before unlocking; CreateBitmap then
			// reads rows spaced 4 × width bytes apart.
			System.Runtime.InteropServices.Marshal.Copy(bmpData.Scan0, bits, 0, bmp32.Height * bmpData.Stride);
			bmp32.UnlockBits(bmpData);

			if (_bmp.PixelFormat != PixelFormat.Format32bppPArgb)
			{
				var tmp = (Object)bmp32;
				LorlaRel.RTL.__Global.FreeObject(ref tmp);
				bmp32 = (Bitmap)tmp;
			}

            global::SharpDX.Direct2D1.Bitmap res = CreateBitmap(_target, LorlaRel.RTL.__Global.Point(_bmp.Width, _bmp.Height), bits, false);
            System.Array.Resize<byte>(ref bits, 0);
			return res;	
		}
		/// <summary>
		/// Creates a bitmap of _size.X by _size.Y pixels from premultiplied B,G,R,A bytes, four
		/// bytes per pixel; with _opaque the alpha bytes are ignored.
		/// </summary>
		public static global::SharpDX.Direct2D1.Bitmap CreateBitmap( global::SharpDX.Direct2D1.RenderTarget _target, System.Drawing.Point _size, byte[] _data, bool _opaque )
		{
			global::SharpDX.Direct2D1.BitmapProperties bmp_prop = new global::SharpDX.Direct2D1.BitmapProperties(new global::SharpDX.Direct2D1.PixelFormat( global::SharpDX.DXGI.Format.B8G8R8A8_UNorm,
                                                                                                                            _opaque ? global::SharpDX.Direct2D1.AlphaMode.Ignore : global::SharpDX.Direct2D1.AlphaMode.Premultiplied));
			global::SharpDX.Direct2D1.Bitmap res = new global::SharpDX.Direct2D1.Bitmap(_target,
				                                new global::SharpDX.Size2(_size.X, _size.Y),
				                                bmp_prop);
			// The row pitch is 4 × width: an 8×8 hatch tile gives 32 bytes per row and 256 bytes
			// in all.
			res.CopyFromMemory(_data, 4 * _size.X);
			return res;
		}
		/// <summary>
		/// Creates a premultiplied bitmap of the given size without copying any pixels into it.
		/// </summary>
		public static global::SharpDX.Direct2D1.Bitmap CreateBitmap( global::SharpDX.Direct2D1.RenderTarget _target, System.Drawing.Point _size )
		{
			global::SharpDX.Direct2D1.BitmapProperties bmp_prop = new global::SharpDX.Direct2D1.BitmapProperties(new global::SharpDX.Direct2D1.PixelFormat( global::SharpDX.DXGI.Format.B8G8R8A8_UNorm,
                                                                                                                            global::SharpDX.Direct2D1.AlphaMode.Premultiplied));
			
			return new global::SharpDX.Direct2D1.Bitmap(_target,
				                                new global::SharpDX.Size2(Convert.ToInt32(_size.X), Convert.ToInt32(_size.Y)),
				                                bmp_prop);
		}
    }
}
