/*
 * Renders a control's drawing, given as a RenderCallback, into a metafile or bitmap and saves it
 * to a stream, file or byte array. Metafiles are created against the control's device context and
 * sized by RenderSize. When Attributes is set, the first rendering is redrawn through those
 * attributes into a second image that replaces it. RenderSize must be set, by property or
 * constructor, before use: while either dimension is zero the render methods return null and
 * SaveToStream and SaveToBytes write nothing.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// Class to provide support for rendering to a Metafile.
/// </summary>
internal class ControlImageExporter {
	#region ** fields / properties

	Control control;
	Size size = Size.Empty;
	/// <summary>
	/// EmfPlusDual records both EMF+ and plain EMF records.
	/// </summary>
	EmfType emfType = EmfType.EmfPlusDual;
	ImageAttributes attributes = null;

	public Size RenderSize {
		get {
			return this.size;
		}
		set {
			this.size = value;
		}
	}

	public EmfType MetafileType {
		get {
			return this.emfType;
		}
		set {
			this.emfType = value;
		}
	}

	public ImageAttributes Attributes {
		get {
			return this.attributes;
		}
		set {
			this.attributes = value;
		}
	}

	#endregion
	#region ** internal delegates

	public delegate void RenderCallback(Graphics graphics, Rectangle bounds);

	#endregion
	#region ** public constructor
	public ControlImageExporter(Control ctrl) {
		this.control = ctrl;
	}

	public ControlImageExporter(Control ctrl, Size sz) {
		this.control = ctrl;
		this.size = sz;
	}

	public ControlImageExporter(Control ctrl, Size sz, EmfType type) {
		this.control = ctrl;
		this.size = sz;
		this.emfType = type;
	}
	#endregion
	#region ** emf methods
	/// <summary>
	/// Returns null instead of throwing when the control's Graphics, its HDC or the metafile cannot
	/// be created. With a stream the metafile records into it, otherwise into memory; the reference
	/// HDC is released and its Graphics disposed in the finally block.
	/// </summary>
	Metafile CreateMetafile(Stream stream, Rectangle rect) {
		Metafile meta = null;
		Graphics referenceGraphics = null;
		System.IntPtr hdc = new System.IntPtr(0);
		try {
			referenceGraphics = control.CreateGraphics();
		}
		catch {
			return meta;
		}

		try {
			hdc = referenceGraphics.GetHdc();
		}
		catch {
			try { if(referenceGraphics != null) referenceGraphics.Dispose(); }
			catch { }
			return meta;
		}

		try {
			if(stream != null) {
				meta = new Metafile(stream, hdc, rect, MetafileFrameUnit.Pixel, emfType);
			}
			else {
				meta = new Metafile(hdc, rect, MetafileFrameUnit.Pixel, emfType);
			}
		}
		catch { }
		finally {
			try { referenceGraphics.ReleaseHdc(hdc); }
			catch { }
			try { referenceGraphics.Dispose(); }
			catch { }
		}

		return meta;
	}

	public Image RenderImage(RenderCallback callback) {
		if(size.Width == 0 || size.Height == 0) return null;
		Rectangle rectangle = new Rectangle(Point.Empty, size);
		Metafile meta = CreateMetafile(null, rectangle);
		if(meta != null) {
			Graphics grfx = null;
			// Exceptions from the callback are swallowed here, so a failing callback still yields
			// a partly drawn metafile.
			try {
				grfx = Graphics.FromImage(meta);
				callback(grfx, rectangle);
			}
			catch { }
			finally {
				try { if(grfx != null) grfx.Dispose(); }
				catch { }
			}
		}

		// The finished metafile is replayed through Attributes into a fresh one, which replaces
		// it; if the second metafile cannot be created, the unadjusted one is returned.
		if(meta != null && attributes != null) {
			Metafile meta2 = CreateMetafile(null, rectangle);
			if(meta2 != null) {
				Graphics grfx = null;
				try {
					grfx = Graphics.FromImage(meta2);
					grfx.DrawImage(meta, rectangle,
						rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height,
						GraphicsUnit.Pixel, attributes);
				}
				catch { }
				finally {
					if(grfx != null) grfx.Dispose();
					meta.Dispose();
					meta = meta2;
				}
			}
		}
		return meta;
	}
	#endregion
	#region ** image methods

	public Image RenderImageAs(RenderCallback callback, ImageFormat format) {
		if(size.Width == 0 || size.Height == 0) return null;
		Rectangle rectangle = new Rectangle(Point.Empty, size);
		Image image = null;
		// Emf and Wmf requests get a metafile, any other format a Bitmap of RenderSize; the
		// attribute pass below keeps the same kind of image.
		if(format.Equals(ImageFormat.Emf) || format.Equals(ImageFormat.Wmf)) {
			image = CreateMetafile(null, rectangle);
		}
		else {
			image = new Bitmap(size.Width, size.Height);
		}
		if(image != null) {
			Graphics grfx = null;
			try {
				grfx = Graphics.FromImage(image);
				callback(grfx, rectangle);
			}
			catch { }
			finally {
				try { if(grfx != null) grfx.Dispose(); }
				catch { }
			}
		}

		if(image != null && attributes != null) {
			Image image2 = null;
			if(image is Metafile) {
				image2 = CreateMetafile(null, rectangle);
			}
			else {
				image2 = new Bitmap(size.Width, size.Height);
			}
			if(image2 != null) {
				Graphics grfx = null;
				try {
					grfx = Graphics.FromImage(image2);
					grfx.DrawImage(image, rectangle,
						rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height,
						GraphicsUnit.Pixel, attributes);
				}
				catch { }
				finally {
					if(grfx != null) grfx.Dispose();
					image.Dispose();
					image = image2;
				}
			}
		}
		return image;
	}
	#endregion
	#region ** save methods
	Image cachedImage;
	/// <summary>
	/// Serves as a one-shot callback: it draws the pre-rendered image at the origin and disposes
	/// it, so a second call draws nothing.
	/// </summary>
	void DrawCachedImage(Graphics graphics, Rectangle bounds) {
		if(cachedImage != null) {
			try {
				graphics.DrawImageUnscaled(cachedImage, 0, 0);
			}
			finally {
				this.cachedImage.Dispose();
				this.cachedImage = null;
			}
		}
	}

	public void SaveToStream(Stream stream, ImageFormat format, RenderCallback callback) {
		if(this.size.Width == 0 || this.size.Height == 0) return;
		if(format.Equals(ImageFormat.Emf) || format.Equals(ImageFormat.Wmf)) {
			// With attributes, the adjusted metafile is rendered first and the callback is swapped
			// for DrawCachedImage, so the stream receives the adjusted drawing; if that rendering
			// fails, the original callback is used.
			if(attributes != null) {
				cachedImage = this.RenderImage(callback);
				if(cachedImage != null) {
					callback = new RenderCallback(this.DrawCachedImage);
				}
			}
			Rectangle rectangle = new Rectangle(Point.Empty, this.size);
			// Here the metafile records straight into the stream, and unlike the other paths,
			// exceptions are rethrown after cleanup.
			Metafile meta = CreateMetafile(stream, rectangle);
			if(meta != null) {
				Graphics grfx = null;
				try {
					grfx = Graphics.FromImage(meta);
					callback(grfx, rectangle);
					// The recording Graphics is disposed first, as that ends the recording; the
					// metafile must be disposed before the stream is flushed, because disposing it
					// completes the file data.
					grfx.Dispose();
					grfx = null;
					meta.Dispose();
					stream.Flush();
				}
				catch(System.Exception) {
					try { meta.Dispose(); }
					catch { }
					try { if(grfx != null) grfx.Dispose(); }
					catch { }
					throw;
				}
			}
		}
		else {
			// Other formats render through RenderImage and are converted by Image.Save into the
			// requested format; the image is disposed even if saving fails.
			Image image = this.RenderImage(callback);
			if(image != null) {
				try { image.Save(stream, format); }
				finally { image.Dispose(); }
			}
		}
	}

	public void SaveToFile(string path, ImageFormat format, RenderCallback callback) {
		FileStream fileStream = null;
		try {
			// File.Create creates the file or truncates an existing one, and the finally block
			// closes it whether or not saving succeeds.
			fileStream = File.Create(path);
			this.SaveToStream(fileStream, format, callback);
		}
		finally {
			if(fileStream != null) fileStream.Close();
		}
	}
	public void SaveToBytes(ref byte[] bytes, ImageFormat format, RenderCallback callback) {
		// Cleared first and assigned only after the stream is fully read, so an empty size or an
		// exception leaves it null.
		bytes = null;
		if(this.size.Width == 0 || this.size.Height == 0) return;
		MemoryStream memoryStream = null;
		try {
			memoryStream = new MemoryStream();
			this.SaveToStream(memoryStream, format, callback);
			// Rewound before reading, because writing leaves the position at the end.
			memoryStream.Seek(0, SeekOrigin.Begin);
			int length = (int)memoryStream.Length;
			byte[] numArray = new byte[length];
			memoryStream.Read(numArray, 0, length);
			memoryStream.Close();
			memoryStream = null;
			bytes = numArray;
		}
		finally {
			if(memoryStream != null) memoryStream.Close();
		}
	}
	#endregion
}
