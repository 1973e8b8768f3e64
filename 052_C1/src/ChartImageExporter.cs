/*
 * Renders drawing supplied by a callback into an enhanced metafile or a bitmap of a fixed size,
 * and saves the result to a stream, a file or a byte array. Metafiles are created against the
 * control's screen device context, so the control must be able to create graphics. When
 * ImageAttributes are set, the first rendering is replayed through them into a second image of the
 * same kind, which replaces the first. SaveToFile and SaveToBytes both go through SaveToStream,
 * and a zero width or height makes every render and save produce nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Renders a control's drawing to metafiles and images.
/// </summary>
internal class ChartImageExporter
{
	#region ** fields

	/// <summary>
	/// Callback that draws the content into the given graphics, within a rectangle at the origin
	/// sized to ImageSize.
	/// </summary>
	public delegate void ImageRenderCallback(Graphics g, Rectangle rect);

	private Control _ctrl;
	private Size _size;
	private EmfType _emfType;
	ImageAttributes _ia;
	#endregion

	#region ** constructor

	public ChartImageExporter(Control ctrl)
	{
		_ctrl	= ctrl;
		// EmfPlusDual records both EMF+ records and plain EMF records.
		_emfType = EmfType.EmfPlusDual;
		_size	= Size.Empty;
	}

	public ChartImageExporter(Control ctrl, Size	size)
	{
		_ctrl	= ctrl;
		_emfType = EmfType.EmfPlusDual;
		_size	= size;
	}

	public ChartImageExporter(Control ctrl, Size size, EmfType type)
	{
		_ctrl = ctrl;
		_emfType = type;
		_size	= size;
	}

	#endregion

	#region ** paorperties

	public Size ImageSize
	{
		get
		{
			return _size; 
		}
		set
		{
			_size = value; 
		}
	}

	public EmfType MetafileType
	{
		get
		{
			return _emfType; 
		}
		set
		{
			_emfType = value; 
		}
	}

	public ImageAttributes ImageAttributes
	{
		get
		{
			return _ia; 
		}
		set
		{
			_ia = value; 
		}
	}
	#endregion

	#region ** Save method

	/// <summary>
	/// Creates a metafile compatible with the control's device context.
	/// </summary>
	private Metafile CreateMetafile(Stream stream, Rectangle rect)
	{
		Metafile mf = null;
		Graphics g = null;
		IntPtr hdc = new IntPtr(0);

		// Each failure returns null instead of throwing: no graphics, no device context, or a
		// failed Metafile constructor.
		try
		{
			g = _ctrl.CreateGraphics();
		}
		catch
		{
			return mf;
		}

		// The graphics is disposed here on failure, because the finally below covers only the
		// construction step.
		try
		{
			hdc = g.GetHdc();
		}
		catch
		{
			try
			{
				if (g != null)
					g.Dispose();
			}
			catch
			{
			}
			return mf;
		}

		try
		{
			// With a stream the metafile records into it; without one it is kept in memory. The
			// frame is in pixels, so a 400x300 size gives a 400x300 frame.
			if (stream != null)
				mf = new Metafile(stream, hdc, rect, MetafileFrameUnit.Pixel, _emfType);
			else
				mf = new Metafile(hdc, rect, MetafileFrameUnit.Pixel, _emfType);
		}
		catch
		{
		}
		finally
		{
			// The device context is released and the graphics disposed whether or not construction
			// succeeded. The device context serves only as the reference for creating the
			// metafile.
			try
			{
				g.ReleaseHdc(hdc);
			}
			catch
			{
			}
			try
			{
				g.Dispose();
			}
			catch
			{
			}
		}

		return mf;
	}

	/// <summary>
	/// Returns the Metafile.
	/// </summary>
	public Image RenderImage(ImageRenderCallback metafile)
	{
		// A zero width or height returns null without touching the control.
		if (_size.Width == 0 || _size.Height == 0) return null;

		Rectangle rect = new Rectangle(Point.Empty, _size);
		Metafile mf = CreateMetafile(null, rect);

		if (mf != null)
		{
			Graphics gmf = null;
			try
			{
				gmf = Graphics.FromImage(mf);
				// Exceptions thrown by the callback are swallowed, so a partly drawn metafile may
				// still be returned.
				metafile(gmf, rect);
			}
			catch
			{
			}
			finally
			{
				try
				{
					if (gmf != null)
						gmf.Dispose();
				}
				catch
				{
				}
			}
		}

		// With attributes set, the recorded metafile is replayed through them into a second
		// metafile, which replaces the first. If the second cannot be created, the unfiltered
		// first one is returned.
		if (mf != null && _ia != null)
		{
			Metafile mf2 = CreateMetafile(null, rect);
			if (mf2 != null)
			{
				Graphics gmf2 = null;
				try
				{
					gmf2 = Graphics.FromImage(mf2);
					gmf2.DrawImage(mf, rect, rect.X, rect.Y, rect.Width, rect.Height, GraphicsUnit.Pixel, _ia);
				}
				catch
				{
				}
				finally
				{
					if (gmf2 != null)
						gmf2.Dispose();
					// The first metafile is disposed even when drawing into the second failed. In
					// that case the caller receives the second one, which may be empty.
					mf.Dispose();
					mf = mf2;
				}
			}
		}

		return mf;
	}

	/// <summary>
	/// Returns the Image.
	/// </summary>
	public Image RenderImageAs(ImageRenderCallback metafile, ImageFormat imgFormat)
	{
		if (_size.Width == 0 || _size.Height == 0) return null;

		Rectangle rect = new Rectangle(Point.Empty, _size);
		Image img = null;

		// Only EMF and WMF requests record vector output. Every other format draws into a bitmap
		// of the full size.
		if (imgFormat.Equals(ImageFormat.Emf) || imgFormat.Equals(ImageFormat.Wmf))
			img = CreateMetafile(null, rect);
		else
			img = new Bitmap(_size.Width, _size.Height);

		if (img != null)
		{
			Graphics gg = null;
			try
			{
				gg = Graphics.FromImage(img);
				metafile(gg, rect);
			}
			catch
			{
			}
			finally
			{
				try
				{
					if (gg != null)
						gg.Dispose();
				}
				catch
				{
				}
			}
		}

		if (img != null && _ia != null)
		{
			Image img2 = null;
			// The filtered copy is the same kind as the first image, so the result stays vector or
			// raster as requested.
			if (img is Metafile)
				img2 = CreateMetafile(null, rect);
			else
				img2 = new Bitmap(_size.Width, _size.Height);

			if (img2 != null)
			{
				Graphics gmf2 = null;
				try
				{
					gmf2 = Graphics.FromImage(img2);
					gmf2.DrawImage(img, rect, rect.X, rect.Y, rect.Width, rect.Height, GraphicsUnit.Pixel, _ia);
				}
				catch
				{
				}
				finally
				{
					if (gmf2 != null)
						gmf2.Dispose();
					img.Dispose();
					img = img2;
				}
			}
		}
		return img;
	}
	#endregion

	#region save methods

	/// <summary>
	/// Holds a pre-filtered rendering that SaveToStream passes to CreateGraphics. It is used once
	/// and then released.
	/// </summary>
	Image _imgGraphics = null;
	/// <summary>
	/// Draws the stored background image for exporting.
	/// </summary>
	/// <param name="g"></param>
	/// <param name="rect"></param>
	private void CreateGraphics(Graphics g, Rectangle rect)
	{
		// Draws the stored image at the origin once, then disposes and clears it, so a second call
		// draws nothing.
		if (_imgGraphics != null)
		{
			try
			{
				g.DrawImageUnscaled(_imgGraphics, 0, 0);
			}
			finally
			{
				_imgGraphics.Dispose();
				_imgGraphics = null;
			}
		}
	}

	/// <summary>
	/// Save the control's display Image to a Stream.
	/// </summary>
	/// <param name="stream"></param>
	/// <param name="imgFormat"></param>
	/// <param name="metafile"></param>
	public void SaveToStream(Stream stream, ImageFormat imgFormat, ImageRenderCallback metafile)
	{
		if (_size.Width == 0 || _size.Height == 0) return;

		if (imgFormat.Equals(ImageFormat.Emf) || imgFormat.Equals(ImageFormat.Wmf))
		{
			// Attributes are applied by first rendering a filtered metafile in memory. The
			// callback is then swapped for CreateGraphics, which copies that image into the
			// stream-backed metafile.
			if (_ia != null)
			{
				_imgGraphics = RenderImage(metafile);
				if (_imgGraphics != null)
					metafile = new ImageRenderCallback(CreateGraphics);
			}

			Rectangle rect = new Rectangle(Point.Empty, _size);
			Metafile mf = CreateMetafile(stream, rect);
			if (mf != null)
			{
				Graphics g = null;
				try
				{
					g = Graphics.FromImage(mf);
					metafile(g, rect);
					mf.Dispose();

					g.Dispose();
					g = null;
					// Flushing pushes buffered bytes to the stream. The stream itself stays open
					// for the caller.
					stream.Flush();
				}
				catch (Exception)
				{
					// On failure both the metafile and the graphics are disposed, ignoring
					// secondary errors, and the original exception is rethrown.
					try
					{
						mf.Dispose();
					}
					catch
					{
					}						
					try
					{
						if (g != null)
						{
							g.Dispose();
						}
					}
					catch
					{
					}
					throw;
				}
			}

        }
        else
		{
			// Raster formats reuse RenderImage, which returns a metafile, and let Image.Save
			// convert it to the requested format. The temporary image is disposed afterwards.
			Image img = RenderImage(metafile);
			if (img != null)	
			{
				try
				{
					img.Save(stream, imgFormat);
				}
				finally
				{
					img.Dispose();
				}
			}	
		}
	}

	/// <summary>
	/// Save the control's display Image to a file.
	/// </summary>
	/// <param name="fileName"></param>
	/// <param name="imgFormat"></param>
	/// <param name="metafile"></param>
	public void SaveToFile(string fileName,	ImageFormat imgFormat, ImageRenderCallback metafile)
	{
		FileStream stream = null;
		try
		{
			// File.Create truncates an existing file. With a zero size the file is left empty,
			// because SaveToStream writes nothing.
			stream = System.IO.File.Create(fileName);
			SaveToStream(stream, imgFormat, metafile);
		}
		finally
		{
			if (stream != null)
				stream.Close();
		}
	}

	/// <summary>
	/// Save the control's display Image to a byte array.
	/// </summary>
	/// <param name="buffer"></param>
	/// <param name="imgFormat"></param>
	/// <param name="metafile"></param>
	public void SaveToBytes(ref byte[] buffer,	ImageFormat imgFormat, ImageRenderCallback metafile)
	{
		// The buffer is cleared first, so a zero size or an exception leaves it null.
		buffer = null;
		
		if (_size.Width == 0 || _size.Height == 0) return;

		MemoryStream stream = null;

		try 
		{
			stream = new MemoryStream();
			SaveToStream(stream, imgFormat, metafile);
			// Rewinds to the start so that the whole written content can be read back into the
			// array.
			stream.Seek(0, System.IO.SeekOrigin.Begin);
			
			int len = (int)stream.Length;
			byte[] data = new byte[len];
			stream.Read(data, 0, len);
			stream.Close();
			stream = null;
			buffer = data;
		} 
		finally 
		{
			if (stream != null) 
				stream.Close();
		}
	}
	#endregion

}
