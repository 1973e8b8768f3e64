using System;
using C1.Util.DX;
using D2D = C1.Util.DX.Direct2D;
using DWrite = C1.Util.DX.DirectWrite;

namespace C1.Win.BeldaTor.Util
{
	/// <summary>
	/// Draws document content on a Direct2D device context: between <see cref="InitContext"/> and
	/// <see cref="CleanUpContext"/> it draws on the context's target.
	/// </summary>
	public class C1DXGraphics : C1Graphics
	{
		readonly D2D.Device _device;
		readonly D2D.Factory1 _factory;
		readonly C1.Util.DX.WIC.ImagingFactory _imagingFactory;
		readonly DWrite.Factory _textFactory;
		D2D.DeviceContext _context;

		public C1DXGraphics(D2D.DeviceContext context, D2D.Device device, D2D.Factory1 factory, C1.Util.DX.WIC.ImagingFactory imagingFactory, DWrite.Factory textFactory)
			: base(context != null ? context.GdiGraphics : null)
		{
			_context = context;
			_device = device;
			_factory = factory;
			_imagingFactory = imagingFactory;
			_textFactory = textFactory;
		}

		/// <summary>
		/// Gets or sets the colour that pages are filled with instead of their draw attributes' fill.
		/// </summary>
		public ColorF? FillColor { get; set; }

		/// <summary>
		/// Gets or sets whether the target is a GDI-compatible context.
		/// </summary>
		public bool GdiCompatibleContext { get; set; }

		/// <summary>
		/// Gets or sets whether the drawing goes to a printer.
		/// </summary>
		public bool Printing { get; set; }

		public D2D.DeviceContext DeviceContext { get { return _context; } }

		/// <summary>
		/// Draws on the context's target from now on.
		/// </summary>
		public void InitContext(D2D.DeviceContext context)
		{
			_context = context;
			SetGraphics(context != null ? context.GdiGraphics : null);
		}

		/// <summary>
		/// Lets the context go and forgets the fill colour.
		/// </summary>
		public void CleanUpContext()
		{
			_context = null;
			SetGraphics(null);
			FillColor = null;
		}

		public override void Dispose()
		{
			CleanUpContext();
		}
	}
}
