using C1.Util.DX;
using C1.Util.DX.Direct2D;
using C1.Win.Touch;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using D3D11 = C1.Util.DX.Direct3D11;
using DWrite = C1.Util.DX.DirectWrite;
using DXGI = C1.Util.DX.DXGI;
using WIC = C1.Util.DX.WIC;

namespace C1.Win.DxToolkit
{
	using Bitmap = C1.Util.DX.Direct2D.Bitmap;

	/// <summary>
	/// Single buffered control that supports both DirectX and GDI+ drawing.  Use this as a base class
	/// when you want to implement an advanced custom drawing control.
	/// </summary>
	[ToolboxItem(false)]
	public class DxControl : Control, IGraphicsContext, ITouchDestination
	{
		/// <summary>
		/// Set only in the constructor, and only when the probe factory reports Direct2D support;
		/// Dispose, OnHandleCreated, OnHandleDestroyed, OnPaint and the WM_ERASEBKGND branch test
		/// it before touching DirectX state, so when it is false the control behaves as a plain
		/// GDI+ control.
		/// </summary>
		internal bool isD2dEnabled;
		/// <summary>
		/// Direct2D factory used by CreateD3dDevice to create the main Direct2D device; in Direct2D
		/// mode it is null between the constructor's probe and CreateDeviceIndependentResources,
		/// and again after DiscardDeviceIndependentResources.
		/// </summary>
		private Factory1 d2dFactory;
		private WIC.ImagingFactory2 wicFactory;
		private DWrite.Factory1 dwriteFactory;
		/// <summary>
		/// Cache exposed as IGraphicsContext.Cache and emptied by
		/// DiscardDeviceIndependentResources, unlike deviceCache, which DiscardDeviceResources
		/// empties whenever the swap chain and device context go away.
		/// </summary>
		private EmbeddedResources independentCache;
		private DWrite.RenderingParams textRenderingParams;
		private BitmapProperties1 targetBitmapProperties;
		/// <summary>
		/// Main Direct3D, DXGI and Direct2D devices, created together by CreateD3dDevice and
		/// disposed together at the end of DiscardDeviceResources; driverType records whether the
		/// Hardware or the Warp driver was used and is reused for the render task's devices.
		/// </summary>
		private D3D11.Device d3dDevice;
		private D3D11.DriverType driverType;
		private DXGI.Device1 dxgiDevice;
		private Device d2dDevice;
		/// <summary>
		/// Swap chain, the Direct2D context targeting its buffer, and the adapter output, all
		/// created by CreateDeviceResources; output stays null for a Warp device, which turns off
		/// the vertical-blank wait in UpdateLoop.
		/// </summary>
		private DXGI.SwapChain1 swapChain;
		private DeviceContext deviceContext;
		private DXGI.Output output;
		private EmbeddedResources deviceCache;
		/// <summary>
		/// Slot index passed by reference to deviceCache.GetOrCreate so DefaultBrush finds its
		/// cached black brush.
		/// </summary>
		private int solidBrushSlot;
		/// <summary>
		/// True from the end of CreateDeviceResources until DiscardDeviceResources; UpdateFrame
		/// rebuilds device resources whenever it is false.
		/// </summary>
		private bool hasDeviceResources;
		/// <summary>
		/// Task running RunRenderTask; stopRenderTask asks its loop to end, and renderTaskRunning
		/// stays true until RunRenderTask returns, which keeps StartRenderTask from starting a
		/// second task.
		/// </summary>
		private Task renderTask;
		private volatile bool stopRenderTask;
		private volatile bool renderTaskRunning;
		/// <summary>
		/// Devices and factory owned by the render task: CreateAsyncResources builds them on the
		/// task's thread and DiscardAsyncResources releases them when its loop ends, so the
		/// Fallback and Overlay members of IGraphicsContext return null while no task runs.
		/// </summary>
		private D3D11.Device asyncD3dDevice;
		private DXGI.Device1 asyncDxgiDevice;
		private Device asyncD2dDevice;
		private DeviceContext asyncDeviceContext;
		private Factory1 asyncD2dFactory;
		/// <summary>
		/// Update thread, stored as object so UpdateLoop can read it with Thread.VolatileRead; null
		/// means no loop is running, which lets the next OnPaint start one, and StopRendering sets
		/// it back to null.
		/// </summary>
		private object updateThread;
		/// <summary>
		/// Tells UpdateLoop to exit; set by StopRendering and cleared again by OnHandleCreated and
		/// OnVisibleChanged.
		/// </summary>
		private volatile bool stopUpdating;
		/// <summary>
		/// Set by OnPaint and cleared by StopRendering; while false UpdateLoop only idles,
		/// UpdateFrame does nothing and no frame is presented.
		/// </summary>
		private volatile bool canRender;
		/// <summary>
		/// Set by OnSizeChanged; UpdateFrame resizes the swap chain when it sees it, and UpdateLoop
		/// does not present while it is still set.
		/// </summary>
		private volatile bool sizeChanged;
		/// <summary>
		/// Set when the Invoke of UpdateFrame throws, Present1 fails or Render fails; the next
		/// UpdateFrame then discards and rebuilds all device resources, and DiscardDeviceResources
		/// clears it.
		/// </summary>
		private volatile bool deviceLost;
		/// <summary>
		/// Set by RequestRedraw from either thread; UpdateFrame folds it into needsPresent and
		/// afterwards keeps it true only while animations remain.
		/// </summary>
		private volatile bool redrawRequested;
		/// <summary>
		/// While true UpdateLoop still runs UpdateFrame but skips Present1.
		/// </summary>
		private volatile bool presentationFrozen;
		/// <summary>
		/// Reset by UpdateLoop before each Invoke and set by UpdateFrame on the UI thread when a
		/// frame was drawn or must be shown; UpdateLoop reads it after Invoke returns to decide
		/// whether to present.
		/// </summary>
		private bool needsPresent;
		private ChangeBatcher changeBatcher;
		/// <summary>
		/// Latest TouchProcessor timestamp, written with Interlocked by input handlers and by the
		/// idle branch of UpdateLoop, and read as IGraphicsContext.FrameCounter.
		/// </summary>
		private long lastInputTicks;
		/// <summary>
		/// Running animations, stepped once per UpdateFrame on the UI thread; a non-empty list
		/// keeps redrawRequested set so frames keep being produced.
		/// </summary>
		private List<Animation> animations;
		private ToolTip toolTip;
		private Control toolTipHost;
		/// <summary>
		/// SetToolTip method found by reflection on toolTipHost; while a host is set, UpdateToolTip
		/// calls it instead of using the control's own ToolTip.
		/// </summary>
		private MethodInfo setToolTipMethod;
		/// <summary>
		/// Parent whose VisibleChanged event is subscribed, kept so OnParentChanged can unsubscribe
		/// from it when the control moves.
		/// </summary>
		private Control parentControl;
		private LayoutContainer root;
		/// <summary>
		/// Size the swap chain buffers were last created or resized with; ResizeSwapChain compares
		/// it with the current Width and Height.
		/// </summary>
		private int surfaceWidth;
		private int surfaceHeight;
		/// <summary>
		/// Last pointer position handled; OnMouseMove ignores a move reported at the same position.
		/// </summary>
		private int lastMouseX;
		private int lastMouseY;
		/// <summary>
		/// Set after touch taps and at the end of a touch manipulation, cleared by OnMouseDown;
		/// while set, OnClick and OnDoubleClick do not raise the WinForms events.
		/// </summary>
		private bool suppressClick;
		/// <summary>
		/// Panning state: panningViewer is non-null while a viewer has been passed to
		/// IGraphicsContext.Draw, and mouse input then only steers or stops that panning instead of
		/// reaching elements; panMoved, panReleased and panCaptured track movement, the first
		/// release and mouse capture.
		/// </summary>
		private DxScrollViewer panningViewer;
		private DrawParameters panDirection;
		private bool panMoved;
		private bool panReleased;
		private bool panCaptured;
		private TouchProcessor touchProcessor;
		/// <summary>
		/// Touch manipulation state set by BeginManipulation: the viewer being manipulated, its
		/// offsets and zoom at the start, and the last scale applied.
		/// </summary>
		private DxScrollViewer manipulationTarget;
		private float manipulationOriginX;
		private float manipulationOriginY;
		private float manipulationZoom;
		private float manipulationScale;
		/// <summary>
		/// UseTileCache value of the manipulated viewer, saved while a pinch zoom turns tile
		/// caching off and restored when the manipulation ends.
		/// </summary>
		private bool savedTileCache;
		private bool isZooming;
		/// <summary>
		/// True only while root.HitTest runs for touch input; elements read it through
		/// IGraphicsContext.IsDrawing.
		/// </summary>
		private bool hitTestingTouch;
		private ViewElement hoverElement;
		private ViewElement pressedElement;
		private ViewElement focusElement;
		private ViewElement keyboardElement;
		/// <summary>
		/// Buttons of the last press sent to an element; OnMouseDown uses them to release that
		/// element before a new press.
		/// </summary>
		private MouseButtons pressedButtons;
		/// <summary>
		/// The element's IsDown value right after the press, compared again in OnMouseClick.
		/// </summary>
		private bool pressedState;
		/// <summary>
		/// Premultiplied BGRA format for bitmaps created by LoadBitmap, matching the 32bpp PBGRA
		/// conversion done there.
		/// </summary>
		private static PixelFormat premultipliedFormat = new PixelFormat(DXGI.Format.B8G8R8A8_UNorm, DXGI.AlphaMode.Premultiplied);

		/// <summary>
		/// Both start true so the first frame with a live root runs a full measure and arrange.
		/// </summary>
		private bool needsMeasure = true;
		private bool needsLayout = true;
		/// <summary>
		/// Last tooltip text pushed out; UpdateToolTip acts only when the hovered element's text
		/// differs from it.
		/// </summary>
		private string toolTipText = string.Empty;

		/// <summary>
		/// With PreserveSig false the interop layer turns a failing HRESULT into an exception and
		/// returns the native out parameter as the bool result.
		/// </summary>
		[DllImport("dwmapi.dll", EntryPoint = "DwmIsCompositionEnabled", ExactSpelling = true, PreserveSig = false)]
		[SuppressUnmanagedCodeSecurity]
		private static extern bool DwmIsCompositionEnabled();

		[DllImport("user32.dll", EntryPoint = "GetCursorInfo", ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		internal static extern bool GetCursorInfo(ref CursorInfo info);

		[DllImport("user32.dll", EntryPoint = "SendMessageW", ExactSpelling = true, CharSet = CharSet.Unicode)]
		[SuppressUnmanagedCodeSecurity]
		private static extern IntPtr SendMessage(HandleRef hWnd, int msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Create a new instance of the DxControl control.
		/// </summary>
		public DxControl()
		{
			// Opaque and AllPaintingInWmPaint stop WinForms from painting a background of its own,
			// and double buffering is off because frames reach the window through the swap chain
			// rather than a GDI+ back buffer.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.ContainerControl, false);
			this.SetStyle(ControlStyles.Opaque, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
			// Off because the update loop handles size changes; switched back on below when
			// Direct2D is not supported.
			this.SetStyle(ControlStyles.ResizeRedraw, false);
			this.SetStyle(ControlStyles.Selectable, true);
			this.SetStyle(ControlStyles.UserPaint, true);

			base.Padding = Padding.Empty;

			this.animations = new List<Animation>();

			// HitTestTouch is the hit-test callback; inertia runs without the processor's own
			// timer because UpdateFrame drives it through ProcessTimerTick on each frame.
			this.touchProcessor = new TouchProcessor(this, this.HitTestTouch);
			this.touchProcessor.UseTimerForInertia = false;
			this.touchProcessor.Touch += this.TouchProcessor_Touch;
			this.touchProcessor.QueryStatus += this.TouchProcessor_QueryStatus;
			this.touchProcessor.Tap += this.TouchProcessor_Tap;
			this.touchProcessor.MissedTap += this.TouchProcessor_MissedTap;
			this.touchProcessor.SecondaryTap += this.TouchProcessor_SecondaryTap;
			this.touchProcessor.DoubleTap += this.TouchProcessor_DoubleTap;

			// Probe factory, used only to check Direct2D support and read the desktop DPI.
			this.d2dFactory = Factory1.Create(FactoryType.SingleThreaded);
			if (!this.d2dFactory.IsSupported)
			{
				// Without Direct2D a resize repaints through ordinary OnPaint.
				this.SetStyle(ControlStyles.ResizeRedraw, true);
			}
			else
			{
				this.isD2dEnabled = true;
				float dpiX, dpiY;

				// The DPI reaches the touch processor and DisplayScale before the probe is
				// disposed; CreateDeviceIndependentResources creates the working factory once the
				// handle exists.
				this.d2dFactory.GetDesktopDpi(out dpiX, out dpiY);
				this.touchProcessor.SetDpi(dpiX, dpiY);
				DisplayScale.SetDpi(dpiX, dpiY);

				this.d2dFactory.Dispose();

				this.d2dFactory = null;
			}

			// Created in both modes, since hit testing and layout go through the root whether or
			// not Direct2D drawing is available.
			this.independentCache = new EmbeddedResources(this);
			this.deviceCache = new EmbeddedResources(this);
			this.root = new LayoutContainer(this);
			this.changeBatcher = new ChangeBatcher(this);
		}

		/// <summary>
		/// Release resources when object is disposed.
		/// </summary>
		/// <param name="disposing">True when the object is disposed via a call to Dispose().</param>
		protected override void Dispose(bool disposing)
		{
			// Only Direct2D mode has an update thread and DirectX resources to release; the root
			// and any own ToolTip are disposed in both modes.
			if (disposing)
			{
				if (this.isD2dEnabled)
				{
					this.StopRendering();
					this.DiscardDeviceIndependentResources();
				}

				this.root.Dispose();

				if (this.toolTip != null)
				{
					this.toolTip.Dispose();
					this.toolTip = null;
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Stops the update loop, when it is running.
		/// </summary>
		internal void StopRendering()
		{
			// canRender is cleared before the thread is told to stop, so a pass already past its
			// first checks finds it false and does not present.
			this.canRender = false;
			this.stopUpdating = true;
			if (this.updateThread != null)
			{
				Thread thread = (Thread)this.updateThread;
				// The thread gets 20 ms to finish; if it is still running, pending Invoke entries
				// are completed through ProcessInvokes and it gets up to 500 ms more, after which
				// the reference is dropped whether or not the thread has ended.
				if (!thread.Join(20))
				{
					this.ProcessInvokes();
					thread.Join(500);
				}
				this.updateThread = null;
			}
			// A root that is not live makes PerformElementLayout stop early and makes the
			// following DiscardDeviceResources skip ResetTiles.
			this.root.IsLive = false;
			this.DiscardDeviceResources();
		}

		/// <summary>
		/// Completes queued cross-thread calls by reflection: reads the private threadCallbackList
		/// queue of Control and calls the non-public Complete method on each entry, looking the
		/// method up once from the first entry's type. If the field is missing or is not a Queue,
		/// nothing happens.
		/// </summary>
		private void ProcessInvokes()
		{
			// Work around bug where "complete" objects for remaining invoke calls are left in message queue,
			// but never get signaled.
			var invokes = (Queue)null;
			var field = typeof(Control).GetField("threadCallbackList", BindingFlags.Instance | BindingFlags.NonPublic);
			if (field != null)
			{
				invokes = field.GetValue(this) as Queue;
			}

			if (invokes != null)
			{
				var method = (MethodInfo)null;
				while (invokes.Count > 0)
				{
					var entry = invokes.Dequeue();
					if (method == null)
					{
						method = entry.GetType().GetMethod("Complete", BindingFlags.Instance | BindingFlags.NonPublic);
					}
					if (method != null)
					{
						method.Invoke(entry, null);
					}
				}
			}
		}

		/// <summary>
		/// The IGraphicsContext members below hand out fields directly; the factories, cache and
		/// text parameters are null until CreateDeviceIndependentResources has run and again after
		/// DiscardDeviceIndependentResources.
		/// </summary>
		Factory1 IGraphicsContext.Direct2DFactory
		{
			get
			{
				return this.d2dFactory;
			}
		}

		EmbeddedResources IGraphicsContext.Cache
		{
			get
			{
				return this.independentCache;
			}
		}

		WIC.ImagingFactory2 IGraphicsContext.ImagingFactory
		{
			get
			{
				return this.wicFactory;
			}
		}

		DWrite.Factory1 IGraphicsContext.TextFactory
		{
			get
			{
				return this.dwriteFactory;
			}
		}

		DWrite.RenderingParams IGraphicsContext.TextRenderingParams
		{
			get
			{
				return this.textRenderingParams;
			}
		}

		/// <summary>
		/// Null until CreateD3dDevice runs and again after DiscardDeviceResources.
		/// </summary>
		Device IGraphicsContext.Device
		{
			get
			{
				return this.d2dDevice;
			}
		}

		DeviceContext IGraphicsContext.DeviceContext
		{
			get
			{
				return this.deviceContext;
			}
			// The setter only stores the reference; DiscardDeviceResources disposes whatever
			// context is stored at that time.
			set
			{
				this.deviceContext = value;
			}
		}

		EmbeddedResources IGraphicsContext.FallbackCache
		{
			get
			{
				return this.deviceCache;
			}
		}

		/// <summary>
		/// These three return the render task's resources, which are null while no render task
		/// runs.
		/// </summary>
		Device IGraphicsContext.FallbackDevice
		{
			get
			{
				return this.asyncD2dDevice;
			}
		}

		DeviceContext IGraphicsContext.FallbackDeviceContext
		{
			get
			{
				return this.asyncDeviceContext;
			}
		}

		Factory1 IGraphicsContext.OverlayFactory
		{
			get
			{
				return this.asyncD2dFactory;
			}
		}

		long IGraphicsContext.FrameCounter
		{
			get
			{
				// Read with Interlocked.Read because the update thread also writes this 64-bit
				// field.
				return Interlocked.Read(ref this.lastInputTicks);
			}
		}

		/// <summary>
		/// Searches newest first and removes the first animation matching both Owner and Id before
		/// returning it, so it stops being stepped; a caller that wants it to keep running has to
		/// pass it to StartAnimation again. Returns null when nothing matches.
		/// </summary>
		Animation IGraphicsContext.FindAnimation(ViewElement element, int id)
		{
			for (int i = this.animations.Count - 1; i >= 0; i--)
			{
				Animation animation = this.animations[i];
				if (animation.Owner == element && animation.Id == id)
				{
					this.animations.RemoveAt(i);
					return animation;
				}
			}
			return null;
		}

		void IGraphicsContext.StartAnimation(Animation animation)
		{
			// Appends without a duplicate check; the next UpdateFrame starts stepping it.
			this.animations.Add(animation);
		}

		SolidColorBrush IGraphicsContext.DefaultBrush
		{
			get
			{
				// Black brush created on first use from the device context and kept in
				// deviceCache, so it is released with the other device resources in
				// DiscardDeviceResources.
				return (SolidColorBrush)this.deviceCache.GetOrCreate(ref this.solidBrushSlot, host => host.DeviceContext.CreateSolidColorBrush(ColorF.Black, null));
			}
		}

		bool IGraphicsContext.IsDrawing
		{
			get
			{
				return this.hitTestingTouch;
			}
		}

		/// <summary>
		/// Getter returns hoverElement; the setter stores it and calls LayoutRoot, which in this
		/// class refreshes the tooltip for the new element.
		/// </summary>
		ViewElement IGraphicsContext.ClipRect
		{
			get
			{
				return this.hoverElement;
			}
			set
			{
				this.hoverElement = value;
				this.LayoutRoot();
			}
		}

		/// <summary>
		/// This setter and the two below store the element and then call a virtual hook for derived
		/// controls; the hooks are empty in this class.
		/// </summary>
		ViewElement IGraphicsContext.HelpUrls
		{
			get
			{
				return this.pressedElement;
			}
			set
			{
				this.pressedElement = value;
				this.OnPressedChanged();
			}
		}

		ViewElement IGraphicsContext.ScaleRect
		{
			get
			{
				return this.focusElement;
			}
			set
			{
				this.focusElement = value;
				this.OnFocusChanged();
			}
		}

		ViewElement IGraphicsContext.OffsetRect
		{
			get
			{
				return this.keyboardElement;
			}
			set
			{
				this.keyboardElement = value;
				this.OnKeyboardChanged();
			}
		}

		ChangeBatcher IGraphicsContext.StrokeStyleSettings
		{
			get
			{
				return this.changeBatcher;
			}
		}

		/// <summary>
		/// Only Redraw and Layout are acted on; any other kind is ignored.
		/// </summary>
		void IGraphicsContext.ApplyState(RedrawKind kind)
		{
			if (kind == RedrawKind.Redraw)
			{
				this.RequestRedraw();
			}
			else if (kind == RedrawKind.Layout)
			{
				this.root.InvalidateArrange();
			}
		}

		bool IGraphicsContext.IsDirty
		{
			get
			{
				return this.root.IsRightToLeft;
			}
		}

		bool IGraphicsContext.IsCompatible
		{
			get
			{
				return this.Enabled;
			}
		}

		bool IGraphicsContext.IsRecreated
		{
			get
			{
				return this.Visible;
			}
		}

		/// <summary>
		/// needsLayout is always set, while needsMeasure is ORed so a false argument never cancels
		/// a measure already pending.
		/// </summary>
		void IGraphicsContext.SetAntialias(bool measure)
		{
			this.needsLayout = true;
			this.needsMeasure |= measure;
			this.RequestRedraw();
		}

		bool IGraphicsContext.AntialiasEnabled
		{
			get
			{
				return this.deviceLost;
			}
			// Only true has an effect; false is ignored, so the flag is cleared only by
			// DiscardDeviceResources.
			set
			{
				if (value)
				{
					this.deviceLost = true;
					this.RequestRedraw();
				}
			}
		}

		void IGraphicsContext.EndFrame()
		{
			this.RequestRedraw();
		}

		bool IGraphicsContext.TryGetBounds(ViewElement element, bool clip, out RectF bounds)
		{
			return this.ComputeBounds(element, clip, out bounds);
		}

		/// <summary>
		/// Opens the embedded resource, decodes it with the given vendor GUID and passes the
		/// decoder to the other overload; the decoder and stream are disposed once the bitmap
		/// exists.
		/// </summary>
		Bitmap IGraphicsContext.LoadBitmap(string resourceName, Guid vendor)
		{
			System.IO.Stream stream = EmbeddedResources.OpenResource(resourceName);
			WIC.BitmapDecoder decoder = WIC.BitmapDecoder.Create(this.wicFactory, stream, vendor, WIC.DecodeOptions.CacheOnLoad);
			Bitmap bitmap = ((IGraphicsContext)this).LoadBitmap(decoder);
			decoder.Dispose();
			stream.Dispose();
			return bitmap;
		}

		/// <summary>
		/// Only frame 0 is used. It is converted to 32bpp premultiplied BGRA to fit
		/// premultipliedFormat, keeps the source DPI, and is created on deviceContext, so device
		/// resources must exist when this is called.
		/// </summary>
		Bitmap IGraphicsContext.LoadBitmap(WIC.BitmapDecoder decoder)
		{
			WIC.BitmapFrameDecode frame = decoder.GetFrame(0);
			WIC.FormatConverter converter = WIC.FormatConverter.Create(this.wicFactory);
			converter.Initialize(frame, WIC.PixelFormat.Format32bppPBGRA, WIC.BitmapDitherType.None, null, 0, WIC.PaletteType.Custom);
			double dpiX = 0, dpiY = 0;
			converter.GetResolution(ref dpiX, ref dpiY);
			Bitmap bitmap = this.deviceContext.CreateBitmapFromWicBitmap(converter, new BitmapProperties(DxControl.premultipliedFormat, (float)dpiX, (float)dpiY));
			converter.Dispose();
			frame.Dispose();
			return bitmap;
		}

		DxScrollViewer IGraphicsContext.Target
		{
			get
			{
				return this.manipulationTarget;
			}
		}

		bool IGraphicsContext.IsReady
		{
			get
			{
				return this.isZooming;
			}
		}

		bool IGraphicsContext.IsEnabled
		{
			get
			{
				return this.savedTileCache;
			}
			set
			{
				this.savedTileCache = value;
			}
		}

		/// <summary>
		/// Enters panning mode for a viewer or leaves it for null: pressed and hover flags of the
		/// current elements are cleared, panMoved restarts, and leaving also drops panReleased and
		/// releases mouse capture if panning took it.
		/// </summary>
		void IGraphicsContext.Draw(DxScrollViewer viewer, DrawParameters direction)
		{
			this.panningViewer = viewer;
			this.panDirection = direction;
			this.panMoved = false;
			if (this.pressedElement != null)
			{
				this.pressedElement.IsPressed = false;
			}
			if (this.hoverElement != null)
			{
				this.hoverElement.IsHovered = false;
			}
			if (viewer == null)
			{
				this.panReleased = false;
				if (this.panCaptured)
				{
					this.panCaptured = false;
					this.Capture = false;
				}
			}
			this.RequestRedraw();
		}

		/// <summary>
		/// This property is used to disable presentation.
		/// While it is true, frames are not presented on the screen.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool PresentationFrozen
		{
			get
			{
				return this.presentationFrozen;
			}
			set
			{
				this.presentationFrozen = value;
				// Unfreezing requests a redraw so the frame held back while frozen is drawn and
				// presented.
				if (!value)
				{
					this.RequestRedraw();
				}
			}
		}

		internal LayoutContainer RootLayer { get { return this.root; } }

		/// <summary>
		/// Whether the control draws through Direct2D (else it paints through GDI+ only).
		/// </summary>
		internal bool IsDxSupported { get { return this.isD2dEnabled; } }
		internal ViewElement HoverTarget { get { return this.hoverElement; } }
		internal ViewElement PressedTarget { get { return this.pressedElement; } }
		internal ViewElement FocusTarget { get { return this.focusElement; } }
		internal ViewElement KeyboardTarget { get { return this.keyboardElement; } }
		/// <summary>
		/// Direction last reported by the panning viewer or set through IGraphicsContext.Draw.
		/// </summary>
		internal DrawParameters HitState { get { return this.panDirection; } }

		/// <summary>
		/// Gets or sets a value indicating whether the control resizes based on its contents.
		/// This property is not supported for this control and it will always return false.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool AutoSize
		{
			get
			{
				return base.AutoSize;
			}
			// The setter ignores the value, so AutoSize keeps the base value.
			set
			{ }
		}

		/// <summary>
		/// Gets or sets the foreground color of the control.
		/// This property is not relevant for this class.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override System.Drawing.Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			// This setter, like those of BackgroundImage, BackgroundImageLayout and Padding below,
			// ignores the value.
			set
			{ }
		}

		/// <summary>
		/// Gets or sets the background image displayed in the control.
		/// This property is not relevant for this class.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override System.Drawing.Image BackgroundImage
		{
			get
			{
				return base.BackgroundImage;
			}
			set
			{ }
		}

		/// <summary>
		/// Gets or sets the background image layout of the control.
		/// This property is not relevant for this class.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override ImageLayout BackgroundImageLayout
		{
			get
			{
				return base.BackgroundImageLayout;
			}
			set
			{ }
		}

		/// <summary>
		/// Gets or sets the padding within the control.
		/// This property is not relevant for this class.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localizable(false)]
		public new Padding Padding
		{
			get
			{
				return base.Padding;
			}
			set
			{ }
		}

		/// <summary>Occurs when the value of the BackgroundImage property changes. This event is not supported for this class.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler BackgroundImageChanged
		{
			// Empty accessors: handlers added to these hidden events are never stored or raised.
			add
			{
			}
			remove
			{
			}
		}

		/// <summary>Occurs when the value of the BackgroundImageLayout property changes. This event is not supported for this class.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler BackgroundImageLayoutChanged
		{
			add
			{
			}
			remove
			{
			}
		}

		/// <summary>Occurs when the value of the ForeColor property changes. This event is not supported for this class.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler ForeColorChanged
		{
			add
			{
			}
			remove
			{
			}
		}

		/// <summary>Occurs when a new control is added to the System.Windows.Forms.Control.ControlCollection. This event is not supported for this class.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event ControlEventHandler ControlAdded
		{
			add
			{
			}
			remove
			{
			}
		}

		/// <summary>Occurs when a control is removed from the System.Windows.Forms.Control.ControlCollection.This event is not supported for this class.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event ControlEventHandler ControlRemoved
		{
			add
			{
			}
			remove
			{
			}
		}

		/// <summary>Occurs when the System.Windows.Forms.Control.Padding property has changed. This event is not supported for this class.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler PaddingChanged
		{
			add
			{
			}
			remove
			{
			}
		}

		/// <summary>
		/// Set the control object to use for tooltips.
		/// This method must be called BEFORE needed to show tooltips.
		/// This method needs to be called whenever the DxControl-based
		/// control is reparented into a new host control.
		/// </summary>
		/// <param name="toolTipHost">A control to host tooltips.</param>
		public bool SetToolTipHost(Control toolTipHost)
		{
			// Same host again: nothing changes and the result tells whether a host is set.
			if (this.toolTipHost == toolTipHost)
			{
				return toolTipHost != null;
			}

			// Clearing keeps any own ToolTip, so UpdateToolTip falls back to it.
			if (toolTipHost == null)
			{
				this.toolTipText = string.Empty;
				this.toolTipHost = null;
				this.setToolTipMethod = null;
				return false;
			}

			// Looks up a public SetToolTip(Control, string) by reflection; a host without one is
			// refused and the previous host stays in effect.
			MethodInfo method = toolTipHost.GetType().GetMethod("SetToolTip", new Type[] { typeof(Control), typeof(string) });
			if (method == null)
			{
				return false;
			}

			// toolTipText is emptied so the next UpdateToolTip pushes the current text to the new
			// host, and the own ToolTip is disposed because tooltips now go through the host.
			this.toolTipText = string.Empty;
			this.toolTipHost = toolTipHost;
			this.setToolTipMethod = method;
			if (this.toolTip != null)
			{
				this.toolTip.Dispose();
				this.toolTip = null;
			}
			return true;
		}

		/// <summary>
		/// Gets the bounding rectangle for this element within client coordinates.
		/// </summary>
		/// <returns>Bounding rectangle for this element.</returns>
		internal bool ComputeBounds(ViewElement element, bool clip, out RectF bounds)
		{
			// Example: element LayoutRect at (5,5) inside a parent whose LayoutRect is at (100,20) gives (105,25).
			// With clip set, each step is intersected with the parent rectangle, and the method
			// returns false with empty bounds once nothing is left.
			bounds = RectF.Empty;
			// Also returns false with empty bounds whenever element.IsCollapsed is true.
			if (element.IsCollapsed)
			{
				return false;
			}

			RectF result = element.LayoutRect;
			for (ViewElement parent = element.Parent; parent != null; parent = parent.Parent)
			{
				RectF value = parent.LayoutRect;
				// After the offset the rectangle is in the coordinates of the parent's own parent,
				// the same space as parent.LayoutRect, so the intersection compares like with
				// like.
				result.Offset(value.Left, value.Top);
				if (clip)
				{
					result.IntersectFast(ref value);
					if (!result.HasSpace)
					{
						return false;
					}
				}
			}

			bounds = result;
			return true;
		}

		/// <summary>
		/// Called by PerformElementLayout with the pass number after a pending scroll finishes;
		/// with no button held and IsCursorHidden returning true it re-runs hover so the hover
		/// state follows content that scrolled under a still cursor.
		/// </summary>
		internal virtual void ApplyLayout(int iteration)
		{
			if (MouseButtons == MouseButtons.None && DxControl.IsCursorHidden())
			{
				this.UpdateHover(this.lastInputTicks);
			}
		}

		/// <summary>
		/// Virtual hook reached from the IGraphicsContext.ClipRect setter; the base version only
		/// refreshes the tooltip.
		/// </summary>
		internal virtual void LayoutRoot()
		{
			this.UpdateToolTip();
		}

		internal virtual void OnPressedChanged()
		{
		}

		internal virtual void OnFocusChanged()
		{
		}

		internal virtual void OnKeyboardChanged()
		{
		}

		#region ** DirectX drawing

		/// <summary>
		/// DirectX device independant resources.
		/// This method is called by OnHandleCreated.
		/// </summary>
		protected virtual void CreateDeviceIndependentResources()
		{
			// wicFactory doubles as the marker that these resources exist, so repeated calls do
			// nothing until DiscardDeviceIndependentResources has run.
			if (this.wicFactory == null)
			{
				this.d2dFactory = Factory1.Create(FactoryType.SingleThreaded);
				this.wicFactory = WIC.ImagingFactory2.Create();

				this.dwriteFactory = DWrite.Factory1.Create(DWrite.FactoryType.Shared);
				// The default rendering parameters are read only to copy gamma, enhanced contrast,
				// ClearType level and pixel geometry into new parameters that force Natural
				// rendering; the temporary object is released afterwards.
				var r = DWrite.RenderingParams.Create(this.dwriteFactory);
				this.textRenderingParams = DWrite.RenderingParams.Create(this.dwriteFactory, r.GetGamma(), r.GetEnhancedContrast(), r.GetClearTypeLevel(), r.GetPixelGeometry(), DWrite.RenderingMode.Natural);
				r.Dispose();

				// Properties for the bitmap wrapping the swap chain buffer: alpha is ignored,
				// CannotDraw marks it as a target only, and GdiCompatible is added before Windows
				// 8 to match the GdiCompatible swap chain flag used in CreateDeviceResources and
				// ResizeSwapChain.
				var pixelFormat = new PixelFormat(DXGI.Format.B8G8R8A8_UNorm, DXGI.AlphaMode.Ignore);
				var bitmapOptions = BitmapOptions.Target | BitmapOptions.CannotDraw;
				if (!TouchProcessor.IsWindows8)
				{
					bitmapOptions |= BitmapOptions.GdiCompatible;
				}

				this.targetBitmapProperties = new BitmapProperties1(pixelFormat, DisplayScale.Dpi, DisplayScale.Dpi, bitmapOptions);
			}
		}

		/// <summary>
		/// Release device independant resources.  This method is
		/// called by the OnHandleDestroyed method.
		/// </summary>
		protected virtual void DiscardDeviceIndependentResources()
		{
			if (this.wicFactory != null)
			{
				// Cached resources and root resources are released and the change batcher is
				// stopped before the factories they were created from are disposed.
				this.independentCache.DisposeAll();
				this.root.ReleaseResources();

				this.changeBatcher.StopAll();

				DXUtil.Dispose(ref this.d2dFactory);
				DXUtil.Dispose(ref this.dwriteFactory);
				DXUtil.Dispose(ref this.textRenderingParams);
				this.wicFactory.Dispose();
				this.wicFactory = null;
			}
		}

		internal void CreateD3dDevice()
		{
			// Tries Hardware, then Warp. The loop goes on to Warp only when the hardware attempt
			// returns that one specific error code; any other result, success or failure, ends it,
			// and CheckError then throws if the last attempt failed.
			D3D11.FeatureLevel featureLevel = default(D3D11.FeatureLevel);
			D3D11.DeviceContext immediateContext = null;
			this.d3dDevice = new D3D11.Device(IntPtr.Zero);
			HResult result = HResult.Ok;
			for (int i = 0; i <= 1; i++)
			{
				this.driverType = (i == 0) ? D3D11.DriverType.Hardware : D3D11.DriverType.Warp;
				result = D3D11.D3D11.CreateDevice(null, this.driverType, IntPtr.Zero, D3D11.DeviceCreationFlags.BgraSupport | D3D11.DeviceCreationFlags.SingleThreaded, null, 0, 7, this.d3dDevice, ref featureLevel, ref immediateContext);
				if (result.Code != -2005270524)
					break;
			}
			result.CheckError();

			// The DXGI interface is kept for adapter lookup and frame latency; the immediate
			// context is not used and is released at once.
			this.dxgiDevice = this.d3dDevice.QueryInterface<DXGI.Device1>();
			immediateContext.Dispose();

			// Uses d2dFactory, so CreateDeviceIndependentResources must have run first.
			this.d2dDevice = this.d2dFactory.CreateDevice(this.dxgiDevice);
		}

		/// <summary>
		/// Create DirectX device resources.
		/// </summary>
		protected virtual void CreateDeviceResources()
		{
			// sizeChanged is cleared because the swap chain is about to be built at the current
			// size.
			this.sizeChanged = false;
			this.surfaceWidth = this.Width;
			this.surfaceHeight = this.Height;

			// DiscardDeviceResources always disposes the devices, so after it they are null and
			// are rebuilt here; otherwise the existing devices are reused.
			if (this.d2dDevice == null)
			{
				this.CreateD3dDevice();
			}

			DXGI.Adapter adapter = this.dxgiDevice.GetAdapter();
			DXGI.Factory2 factory = adapter.GetParent<DXGI.Factory2>();
			// Output 0 of the adapter is kept only for a hardware device; UpdateLoop waits for its
			// vertical blank.
			if (this.driverType == D3D11.DriverType.Hardware)
			{
				this.output = adapter.GetOutput(0);
			}
			else
			{
				this.output = null;
			}
			adapter.Dispose();

			// At most one frame is queued ahead of the display.
			this.dxgiDevice.SetMaximumFrameLatency(1);
			DXGI.SwapChainDescription1 description;
			description = new DXGI.SwapChainDescription1();
			description.Width = this.surfaceWidth;
			description.Height = this.surfaceHeight;
			description.Format = DXGI.Format.B8G8R8A8_UNorm;
			description.SampleDesc.Count = 1;
			description.SampleDesc.Quality = 0;
			description.BufferUsage = DXGI.Usage.RenderTargetOutput;
			// One buffer with sequential swapping; the Direct2D target wraps buffer 0 and
			// ResizeSwapChain rebuilds it after a resize.
			description.SwapEffect = DXGI.SwapEffect.Sequential;
			description.BufferCount = 1;
			description.AlphaMode = DXGI.AlphaMode.Ignore;

			if (!TouchProcessor.IsWindows8)
			{
				description.Flags = DXGI.SwapChainFlags.GdiCompatible;
			}
			else
			{
				description.Flags = DXGI.SwapChainFlags.None;
			}

			this.swapChain = factory.CreateSwapChain1ForHwnd(this.d3dDevice, this.Handle, ref description, null, null);
			factory.Dispose();

			DeviceContext context = this.d2dDevice.CreateDeviceContext(DeviceContextOptions.None);
			context.SetTextRenderingParams(this.textRenderingParams);
			this.deviceContext = context;

			// Buffer 0 becomes the context's target bitmap; the local surface and bitmap
			// references are released after SetTarget because the context keeps its own reference
			// to the target.
			DXGI.Surface2 dxgiSurface = new DXGI.Surface2(this.swapChain.GetBuffer(0, DXUtil.GetGuidFromType(typeof(DXGI.Surface2))));
			Bitmap1 bitmap = context.CreateBitmap1FromDxgiSurface(dxgiSurface, this.targetBitmapProperties);
			dxgiSurface.Dispose();
			context.SetTarget(bitmap);
			bitmap.Dispose();

			this.hasDeviceResources = true;
		}

		/// <summary>
		/// Release device dependant resources.
		/// </summary>
		protected virtual void DiscardDeviceResources()
		{
			// deviceLost is cleared first, and the render task is stopped and awaited before any
			// resources are released.
			this.deviceLost = false;
			this.WaitRenderTask();

			if (this.hasDeviceResources)
			{
				// Pending touch manipulations are completed and cached device resources disposed
				// before the context, swap chain and output they belong to; tiles are reset only
				// for a live root.
				this.touchProcessor.CompleteAll();
				this.deviceCache.DisposeAll();
				if (this.root.IsLive)
				{
					this.root.ResetTiles();
				}
				this.changeBatcher.StartAll();

				DXUtil.Dispose(ref this.deviceContext);
				DXUtil.Dispose(ref this.swapChain);
				DXUtil.Dispose(ref this.output);
				this.hasDeviceResources = false;
			}

			// Checked apart from hasDeviceResources, so the devices are released even when no swap
			// chain was created on them.
			if (this.d2dDevice != null)
			{
				DXUtil.Dispose(ref this.d3dDevice);
				DXUtil.Dispose(ref this.dxgiDevice);
				DXUtil.Dispose(ref this.d2dDevice);
			}
		}

		/// <summary>
		/// Resize swap chain when needed
		/// </summary>
		/// <returns>True if the surface renderer target was updated with a new surface.</returns>
		private bool ResizeSwapChain()
		{
			// Example: a surface built at 800x600 with the control now 1024x600 is resized and
			// returns true, making UpdateFrame present; an unchanged size returns false and
			// nothing is touched.
			var width = this.Width;
			var height = this.Height;
			if (this.surfaceWidth != width || this.surfaceHeight != height)
			{
				this.surfaceWidth = width;
				this.surfaceHeight = height;
				// The target bitmap holds a reference to the back buffer and DXGI refuses
				// ResizeBuffers while buffer references are outstanding, so the target is detached
				// first and rebuilt from the new buffer 0 afterwards; a buffer count of 0 keeps
				// the existing count.
				this.deviceContext.SetTarget(null);
				DXGI.SwapChainFlags flags = !TouchProcessor.IsWindows8 ? DXGI.SwapChainFlags.GdiCompatible : DXGI.SwapChainFlags.None;
				this.swapChain.ResizeBuffers(0, width, height, DXGI.Format.B8G8R8A8_UNorm, flags);

				DXGI.Surface2 dxgiSurface = new DXGI.Surface2(this.swapChain.GetBuffer(0, DXUtil.GetGuidFromType(typeof(DXGI.Surface2))));
				Bitmap1 bitmap = this.deviceContext.CreateBitmap1FromDxgiSurface(dxgiSurface, this.targetBitmapProperties);
				dxgiSurface.Dispose();
				this.deviceContext.SetTarget(bitmap);
				bitmap.Dispose();

				return true;
			}
			return false;
		}

		/// <summary>
		/// Start a new task and initialize updating.
		/// </summary>
		internal void StartRenderTask()
		{
			// renderTaskRunning is set before the task starts, so a second call made before
			// RunRenderTask begins does not start another task; RunRenderTask clears it when it
			// ends.
			if (!this.renderTaskRunning)
			{
				this.stopRenderTask = false;
				this.renderTaskRunning = true;
				this.renderTask = Task.Factory.StartNew(() => this.RunRenderTask());
			}
		}

		/// <summary>
		/// Stop updating and wait for the updater task.
		/// The updater task's run loop exits when the request is received.
		/// </summary>
		internal void WaitRenderTask()
		{
			// Blocks the caller until the task's loop sees stopRenderTask and RunRenderTask
			// returns; with no task it returns at once.
			if (this.renderTask != null)
			{
				this.stopRenderTask = true;
				this.renderTask.Wait();
				this.renderTask = null;
			}
		}

		/// <summary>
		/// The root run loop in the updater task.
		/// </summary>
		private void RunRenderTask()
		{
			// A stop requested before the task body starts skips resource creation and the loop
			// entirely.
			if (!this.stopRenderTask)
			{
				this.CreateAsyncResources();

				try
				{
					// OnDoWork is called again and again until it returns false or a stop is
					// requested; the base version returns false, so the loop then runs once. The
					// finally block runs the completion hook and releases the task's devices even
					// when OnDoWork throws.
					do
					{
					} while (!this.stopRenderTask && this.OnDoWork());
				}
				finally
				{
					this.OnRunWorkerCompleted();
					this.DiscardAsyncResources();
				}
			}
			this.renderTaskRunning = false;
		}

		/// <summary>
		/// Override in deriving classes.  This method executes on another
		/// thread.
		/// </summary>
		/// <returns>False to break the run loop.</returns>
		protected virtual bool OnDoWork()
		{
			return false;
		}

		/// <summary>
		/// Raised when the updater task quits.
		/// </summary>
		protected virtual void OnRunWorkerCompleted()
		{
		}

		/// <summary>
		/// Initialize DirectX resources used in the updater task.
		/// </summary>
		private void CreateAsyncResources()
		{
			D3D11.FeatureLevel featureLevel = default(D3D11.FeatureLevel);
			D3D11.DeviceContext immediateContext = null;
			this.asyncD3dDevice = new D3D11.Device(IntPtr.Zero);
			// Uses the driver type the main device ended up with, without the Warp retry;
			// CheckError throws if creation fails.
			D3D11.D3D11.CreateDevice(null, this.driverType, IntPtr.Zero, D3D11.DeviceCreationFlags.BgraSupport | D3D11.DeviceCreationFlags.SingleThreaded, null, 0, 7, this.asyncD3dDevice, ref featureLevel, ref immediateContext).CheckError();

			this.asyncDxgiDevice = this.asyncD3dDevice.QueryInterface<DXGI.Device1>();
			immediateContext.Dispose();
			this.asyncD2dFactory = Factory1.Create(FactoryType.SingleThreaded);
			this.asyncD2dDevice = this.asyncD2dFactory.CreateDevice(this.asyncDxgiDevice);
			this.asyncDeviceContext = this.asyncD2dDevice.CreateDeviceContext(DeviceContextOptions.None);
		}

		/// <summary>
		/// After the task completes, dispose of DirectX resources used
		/// in the updater task.
		/// </summary>
		private void DiscardAsyncResources()
		{
			// The Direct2D context and device are released before the Direct3D and DXGI interfaces
			// and the factory they came from.
			DXUtil.Dispose(ref this.asyncDeviceContext);
			DXUtil.Dispose(ref this.asyncD2dDevice);
			DXUtil.Dispose(ref this.asyncD3dDevice);
			DXUtil.Dispose(ref this.asyncDxgiDevice);
			DXUtil.Dispose(ref this.asyncD2dFactory);
		}

		/// <summary>
		/// Run by updater thread, this method drives drawing on the UI thread
		/// and presents the frames.
		/// </summary>
		private void UpdateLoop()
		{
			// Besides stopUpdating, the loop ends when updateThread no longer refers to this
			// thread, as after StopRendering clears it or a new thread replaces it.
			int managedThreadId = Thread.CurrentThread.ManagedThreadId;
			while (!this.stopUpdating)
			{
				Thread thread = (Thread)Thread.VolatileRead(ref this.updateThread);
				if (thread == null || thread.ManagedThreadId != managedThreadId)
					break;

				// Read as (no redraw requested and no inertia) or rendering disabled. In that idle
				// case the loop only records a timestamp and sleeps 10 ms; with canRender false,
				// for example, it idles even while redrawRequested is set.
				if (!this.redrawRequested && !this.touchProcessor.InertiaIsRunning || !this.canRender)
				{
					Interlocked.Exchange(ref this.lastInputTicks, TouchProcessor.GetTimestamp());
					Thread.Sleep(10);
				}
				else
				{
					// Cleared before the UI thread runs UpdateFrame, which sets it when something
					// must be shown.
					this.needsPresent = false;

					try
					{
						// Invoke blocks until UpdateFrame has run on the UI thread; any exception
						// from it, including the layout-pass limit thrown by PerformElementLayout,
						// is treated as a lost device.
						this.Invoke(new Action(this.UpdateFrame));
					}
					catch (Exception)
					{
						this.deviceLost = true;
					}

					if (this.stopUpdating)
					{
						break;
					}

					// Presents only a drawn frame with no device loss or pending resize, rendering
					// still allowed and presentation not frozen. The sync interval is 0, so pacing
					// comes from the vertical-blank wait below; a failed Present1 marks the device
					// as lost.
					if (this.needsPresent && !this.deviceLost && !this.sizeChanged && this.canRender && !this.presentationFrozen && !this.swapChain.Present1(0, DXGI.PresentFlags.None, null))
					{
						this.deviceLost = true;
					}

					// Warp devices have no output and run without this wait.
					if (!this.deviceLost)
					{
						if (this.output != null)
						{
							this.output.WaitForVBlank();
						}
					}
					else
					{
						// Requesting a redraw makes the next pass run UpdateFrame, which rebuilds
						// device resources through EnsureDeviceResources.
						this.redrawRequested = true;
					}
				}
			}
		}

		private void UpdateFrame()
		{
			if (this.canRender)
			{
				// One timestamp drives inertia and every animation step in this frame, and is
				// stored as the latest input time.
				long timestamp = TouchProcessor.GetTimestamp();
				this.touchProcessor.ProcessTimerTick(timestamp);
				this.lastInputTicks = timestamp;
				// Walks backwards so RemoveAt does not skip the next entry; Step returning true
				// means the animation has finished and it is removed. A finished scroll animation
				// re-runs hover when no button is held and IsCursorHidden returns true.
				for (int i = this.animations.Count - 1; i >= 0; i--)
				{
					Animation animation = this.animations[i];
					if (animation.Step(timestamp))
					{
						this.animations.RemoveAt(i);
						if (animation is DxScrollViewer.ScrollOffsetAnimation && MouseButtons == MouseButtons.None && DxControl.IsCursorHidden())
						{
							this.UpdateHover(timestamp);
						}
					}
				}
				// Device resources are ensured before layout and drawing so Render has a target.
				if (this.deviceLost || !this.hasDeviceResources)
				{
					this.EnsureDeviceResources();
				}
				if (this.needsLayout)
				{
					this.PerformElementLayout();
				}
				// A pending redraw becomes a present request for this frame; afterwards
				// redrawRequested stays set only while animations remain, so with one running
				// animation each pass draws again until its Step returns true.
				this.needsPresent |= this.redrawRequested;
				this.redrawRequested = (this.animations.Count > 0);
				// The resize comes after EnsureDeviceResources; CreateDeviceResources, when it has
				// just run, already built the swap chain at the current size and cleared
				// sizeChanged.
				if (this.sizeChanged)
				{
					this.sizeChanged = false;
					if (this.ResizeSwapChain())
					{
						this.needsPresent = true;
					}
				}
				// Render runs only when needsPresent is set; an EndDraw failure marks the device
				// as lost for the next pass.
				if (this.needsPresent && !this.Render())
				{
					this.deviceLost = true;
				}
			}
		}

		private void EnsureDeviceResources()
		{
			// A lost device is fully discarded first, then rebuilt, and the rebuilt frame is
			// always presented.
			if (this.deviceLost)
			{
				this.DiscardDeviceResources();
			}

			if (!this.hasDeviceResources)
			{
				this.CreateDeviceResources();
				this.needsPresent = true;
			}
		}

		private void RequestRedraw()
		{
			this.redrawRequested = true;
		}

		private void PerformElementLayout()
		{
			// Layout repeats while a pass sets needsLayout again, for example through ApplyLayout
			// after a finished scroll; num counts passes, and reaching 10 throws, which UpdateLoop
			// then handles as a lost device.
			int num = 0;
			LayoutContainer csRoot = this.root;
			while (this.needsLayout)
			{
				if (num == 10)
				{
					throw new ApplicationException("Layout loop exceeded 10 iterations.");
				}
				this.needsLayout = false;
				// If root.IsLive is false, layout stops with needsLayout already cleared.
				// OnSizeChanged and SetAntialias set it again later.
				if (!csRoot.IsLive)
				{
					return;
				}

				if (this.needsMeasure)
				{
					this.needsMeasure = false;
					float availableWidth = (float)this.Width;
					float availableHeight = (float)this.Height;

					// The minimum size is scaled and snapped before comparing: MinWidth 200 at
					// DisplayScale.Factor 1.5 gives 300 before snapping, so a 280-pixel-wide
					// control only resets the arrangement and nothing is measured.
					if (availableWidth < MathHelper.Snap(csRoot.MinWidth * DisplayScale.Factor) || availableHeight < MathHelper.Snap(csRoot.MinHeight * DisplayScale.Factor))
					{
						csRoot.ResetArrange();
					}
					else if (csRoot.ActualWidth == availableWidth && csRoot.ActualHeight == availableHeight)
					{
						// Same size as the last arrangement: only the scale is applied, without
						// re-arranging.
						csRoot.ApplyScale(DisplayScale.Factor);
					}
					else
					{
						csRoot.ArrangeContent(ref availableWidth, ref availableHeight, DisplayScale.Factor);
						// ArrangeContent writes the measured size back through the ref arguments, and that
						// size becomes the root rectangle.
						csRoot.LayoutRect = new RectF(availableWidth, availableHeight);
					}
				}
				else if (!csRoot.IsCollapsed)
				{
					// No measure pending: the scale is re-applied unless the root is collapsed.
					csRoot.ApplyScale(DisplayScale.Factor);
				}

				// ApplyLayout is called only when a pending scroll was completed in this pass.
				if (csRoot.FinishPendingScroll())
				{
					this.ApplyLayout(num);
				}
				num++;
			}
		}

		private bool Render()
		{
			// Draws one frame onto the swap chain buffer: clears with BackColor, then draws the
			// root from the origin within its layout rectangle unless it is collapsed; EndDraw's
			// result goes back so UpdateFrame can treat false as device loss.
			DeviceContext renderTarget = this.deviceContext;
			renderTarget.BeginDraw();
			renderTarget.Clear(new ColorF(this.BackColor));
			LayoutContainer csRoot = this.root;
			if (!csRoot.IsCollapsed)
			{
				csRoot.DrawContent(0, 0, csRoot.LayoutRect);
			}
			return renderTarget.EndDraw(true);
		}

		private ITouchDestination HitTestTouch(int x, int y)
		{
			if (!this.root.IsCollapsed)
			{
				if (this.root.LayoutRect.Contains(x, y))
				{
					// Set only across the HitTest call, so elements see it through IsDrawing
					// during touch hit testing alone.
					this.hitTestingTouch = true;
					var element = this.root.HitTest(x, y);
					this.hitTestingTouch = false;
					// Returns the nearest ancestor that is an ITouchDestination with IsPressable set,
					// otherwise the control itself. Points outside the root, or any point when
					// root.IsCollapsed is true, give null.
					for (; element != null; element = element.Parent)
					{
						var destination = element as ITouchDestination;
						if (destination != null && element.IsPressable)
						{
							return destination;
						}
					}
					return this;
				}
			}
			return null;
		}

		/// <summary>
		/// Each TouchProcessor event is forwarded to a virtual method so derived controls can
		/// change its handling.
		/// </summary>
		private void TouchProcessor_Touch(object sender, TouchEventArgs e)
		{
			this.OnTouchDown(e);
		}

		private void TouchProcessor_QueryStatus(object sender, QueryStatusEventArgs e)
		{
			this.ManipulableElement(e);
		}

		private void TouchProcessor_Tap(object sender, TouchEventArgs e)
		{
			this.OnTapEvent(e);
		}

		private void TouchProcessor_SecondaryTap(object sender, TouchEventArgs e)
		{
			this.OnSecondaryTapEvent(e);
		}

		private void TouchProcessor_MissedTap(object sender, TouchEventArgs e)
		{
			this.OnMissedTapEvent(e);
		}

		private void TouchProcessor_DoubleTap(object sender, TouchEventArgs e)
		{
			this.OnDoubleTapEvent(e);
		}

		/// <summary>
		/// HitTestTouch returns the control itself when no pressable element is hit, so
		/// manipulations over any part of the root arrive here and go to the virtual methods below.
		/// </summary>
		void ITouchDestination.StartManipulation(TouchManipulation manipulation)
		{
			this.BeginManipulation(manipulation);
		}

		void ITouchDestination.ProcessManipulation(TouchManipulation manipulation)
		{
			this.UpdateManipulation(manipulation);
		}
		#endregion

		internal virtual void OnTouchDown(TouchEventArgs e)
		{
			// A touch during panning only stops the panning, and a touch while an element is
			// already pressed is ignored.
			if (this.panningViewer != null)
			{
				this.panningViewer.StopPanning();
				return;
			}
			if (this.pressedElement != null)
			{
				return;
			}
			var timestamp = TouchProcessor.GetTimestamp();
			Interlocked.Exchange(ref this.lastInputTicks, timestamp);
			// On Windows 8 and later the control takes focus here and drops hover; earlier systems
			// do this in ManipulableElement for non-pen input.
			if (TouchProcessor.IsWindows8)
			{
				this.Focus();
				if (this.hoverElement != null)
				{
					this.hoverElement.IsHovered = false;
				}
			}
			this.hitTestingTouch = true;
			var element = this.root.HitTest(e.X, e.Y);
			this.hitTestingTouch = false;
			// Climbs from the hit element to the nearest ancestor for which IsPressable is true;
			// when there is none, no press is sent.
			for (; element != null && !element.IsPressable; element = element.Parent)
			{
			}
			if (element != null)
			{
				element.IsPressed = true;
				RectF bounds;
				// Coordinates go out relative to the element: a touch at (120, 40) over bounds
				// starting at (100, 30) gives HorizontalScale 20 and VerticalScale 10. The result
				// of ComputeBounds is not checked, so for a collapsed element the bounds stay
				// empty and the values equal client coordinates.
				this.ComputeBounds(element, false, out bounds);
				var args = new MouseInputEventArgs(MouseAction.Touch, e.X, e.Y, timestamp, true, false);
				args.Target = InputAction.Press;
				args.HorizontalScale = e.X - bounds.Left;
				args.VerticalScale = e.Y - bounds.Top;
				element.HandlePointerInput(args);
			}
		}

		internal virtual void ManipulableElement(QueryStatusEventArgs e)
		{
			var timestamp = TouchProcessor.GetTimestamp();
			Interlocked.Exchange(ref this.lastInputTicks, timestamp);
			if (!e.FromPen && !TouchProcessor.IsWindows8)
			{
				this.Focus();
				if (this.hoverElement != null)
				{
					this.hoverElement.IsHovered = false;
				}
			}
			// If an element is already pressed, it receives the event with the flag set. Otherwise
			// a fresh hit test picks the nearest ancestor for which IsPressable is true, and ClickCount is
			// 0.
			ViewElement element = this.pressedElement;
			bool zeroSize = true;
			if (element == null)
			{
				this.hitTestingTouch = !e.FromPen;
				element = this.root.HitTest(e.X, e.Y);
				this.hitTestingTouch = false;
				for (; element != null && !element.IsPressable; element = element.Parent)
				{
				}
				zeroSize = false;
			}
			if (element != null)
			{
				RectF bounds;
				this.ComputeBounds(element, false, out bounds);
				// Pen input is tagged as Pen, everything else as Touch.
				MouseInputEventArgs args = new MouseInputEventArgs(e.FromPen ? MouseAction.Pen : MouseAction.Touch, e.X, e.Y, timestamp, zeroSize, false);
				args.Target = InputAction.Hold;
				args.HorizontalScale = e.X - bounds.Left;
				args.VerticalScale = e.Y - bounds.Top;
				if (!zeroSize)
				{
					args.ClickCount = 0;
				}
				element.HandlePointerInput(args);
				// The element's answer in MiddleButtonState decides whether the touch processor
				// allows press-and-hold.
				e.AllowPressAndHold = args.MiddleButtonState;
			}
		}

		internal virtual void OnTapEvent(TouchEventArgs e)
		{
			// A tap sends Release and then Click to the pressed element, reusing the arguments
			// with Handled reset so a handled release does not mark the click as handled;
			// suppressClick is set even without a pressed element.
			ViewElement element = this.pressedElement;
			if (element != null)
			{
				RectF bounds;
				var timestamp = TouchProcessor.GetTimestamp();
				Interlocked.Exchange(ref this.lastInputTicks, timestamp);
				this.ComputeBounds(element, false, out bounds);
				var x = e.X - bounds.Left;
				var y = e.Y - bounds.Top;
				var args = new MouseInputEventArgs(MouseAction.Touch, e.X, e.Y, timestamp, true, false);
				args.Target = InputAction.Release;
				args.HorizontalScale = x;
				args.VerticalScale = y;
				element.HandlePointerInput(args);
				element.IsPressed = false;
				args.Target = InputAction.Click;
				args.HorizontalScale = x;
				args.VerticalScale = y;
				args.Handled = false;
				element.HandlePointerInput(args);
			}
			this.suppressClick = true;
		}

		internal virtual void OnSecondaryTapEvent(TouchEventArgs e)
		{
			ViewElement element = this.pressedElement;
			if (element != null)
			{
				RectF bounds;
				var timestamp = TouchProcessor.GetTimestamp();
				Interlocked.Exchange(ref this.lastInputTicks, timestamp);
				this.ComputeBounds(element, false, out bounds);
				var x = e.X - bounds.Left;
				var y = e.Y - bounds.Top;
				var args = new MouseInputEventArgs(MouseAction.Touch, e.X, e.Y, timestamp, true, false);
				args.Target = InputAction.Release;
				args.HorizontalScale = x;
				args.VerticalScale = y;
				element.HandlePointerInput(args);
				element.IsPressed = false;
				// The click uses new arguments whose flags differ from those of the release.
				args = new MouseInputEventArgs(MouseAction.Touch, e.X, e.Y, timestamp, false, true);
				args.Target = InputAction.Click;
				args.HorizontalScale = x;
				args.VerticalScale = y;
				element.HandlePointerInput(args);
			}
			this.suppressClick = true;
		}

		internal virtual void OnMissedTapEvent(TouchEventArgs e)
		{
			// A missed tap only releases the pressed element; no click follows.
			var element = this.pressedElement;
			if (element != null)
			{
				RectF bounds;
				var timestamp = TouchProcessor.GetTimestamp();
				Interlocked.Exchange(ref this.lastInputTicks, timestamp);
				this.ComputeBounds(element, false, out bounds);
				MouseInputEventArgs args = new MouseInputEventArgs(MouseAction.Touch, e.X, e.Y, timestamp, true, false);
				args.Target = InputAction.Release;
				args.HorizontalScale = e.X - bounds.Left;
				args.VerticalScale = e.Y - bounds.Top;
				element.HandlePointerInput(args);
				element.IsPressed = false;
			}
			this.suppressClick = true;
		}

		internal virtual void OnDoubleTapEvent(TouchEventArgs e)
		{
			// A double tap releases the pressed element and then sends DoubleClick with ClickCount
			// 2 on the same arguments.
			var element = this.pressedElement;
			if (element != null)
			{
				RectF bounds;
				var timestamp = TouchProcessor.GetTimestamp();
				Interlocked.Exchange(ref this.lastInputTicks, timestamp);
				this.ComputeBounds(element, false, out bounds);
				var x = e.X - bounds.Left;
				var y = e.Y - bounds.Top;
				var args = new MouseInputEventArgs(MouseAction.Touch, e.X, e.Y, timestamp, true, false);
				args.Target = InputAction.Release;
				args.HorizontalScale = x;
				args.VerticalScale = y;
				element.HandlePointerInput(args);
				element.IsPressed = false;
				args.Target = InputAction.DoubleClick;
				args.HorizontalScale = x;
				args.VerticalScale = y;
				args.ClickCount = 2;
				args.Handled = false;
				element.HandlePointerInput(args);
			}
			this.suppressClick = true;
		}

		internal virtual void BeginManipulation(TouchManipulation manipulation)
		{
			// Manipulation coordinates are scaled by DisplayScale.Factor into client pixels before hit
			// testing.
			float tx = manipulation.OriginX * DisplayScale.Factor;
			float ty = manipulation.OriginY * DisplayScale.Factor;
			this.hitTestingTouch = true;
			var element = this.root.HitTest(tx, ty);
			this.hitTestingTouch = false;
			// Walks up from the touched element to the first DxScrollViewer that supports at least
			// one of vertical pan, horizontal pan or zoom; when there is none, manipulationTarget
			// is left as it was.
			for (; element != null; element = element.Parent)
			{
				var viewer = element as DxScrollViewer;
				if (viewer != null)
				{
					Manipulations m = Manipulations.None;
					if (viewer.HasVerticalScroll)
					{
						m |= Manipulations.TranslateY;
					}
					if (viewer.HasHorizontalScroll)
					{
						m |= Manipulations.TranslateX;
					}
					if (viewer.ZoomEnabled)
					{
						m |= Manipulations.Scale;
					}
					if (m != Manipulations.None)
					{
						// The viewer's current offsets and zoom become the reference that
						// UpdateManipulation applies the cumulative transform to.
						var conf = manipulation.Configuration;
						conf.AllowPanningFeedback = viewer.IsDirty;
						conf.SupportedManipulations = m;
						conf.TranslationDeceleration = 0.005F;
						conf.UseRails = false;
						this.manipulationOriginX = viewer.HorizontalOffset;
						this.manipulationOriginY = viewer.VerticalOffset;
						this.manipulationZoom = viewer.ZoomFactor;
						this.manipulationScale = 1;
						this.isZooming = false;
						this.manipulationTarget = viewer;
						return;
					}
				}
			}
		}

		internal virtual void UpdateManipulation(TouchManipulation manipulation)
		{
			// At the end a zoom restores the viewer's saved tile caching, the target is dropped,
			// and suppressClick keeps a following Click from being raised.
			if (manipulation.End)
			{
				if (this.isZooming)
				{
					this.isZooming = false;
					this.manipulationTarget.UseTileCache = this.savedTileCache;
				}
				this.manipulationTarget = null;
				this.suppressClick = true;
				return;
			}
			if (this.manipulationTarget != null)
			{
				DxScrollViewer viewer = this.manipulationTarget;
				// The transform scale is cumulative, so the new zoom is the starting zoom times
				// that scale: starting zoom 2 and scale 1.25 give 2.5. manipulationScale is
				// updated even when ComputeBounds fails and no zoom is applied.
				if (viewer.ZoomEnabled && this.manipulationScale != manipulation.Transform.Scale)
				{
					this.manipulationScale = manipulation.Transform.Scale;
					RectF bounds;
					if (this.ComputeBounds(viewer, false, out bounds))
					{
						// On the first scale change tile caching is saved and turned off, and the
						// origin fields are reused for the pinch point in client pixels; from then
						// on isZooming blocks panning for the rest of the manipulation.
						if (!this.isZooming)
						{
							this.savedTileCache = viewer.UseTileCache;
							viewer.UseTileCache = false;
							this.manipulationOriginX = manipulation.OriginX * DisplayScale.Factor;
							this.manipulationOriginY = manipulation.OriginY * DisplayScale.Factor;
							this.isZooming = true;
						}
						viewer.ZoomAt(this.manipulationZoom * this.manipulationScale, this.manipulationOriginX, this.manipulationOriginY, bounds);
					}
				}
				if (!this.isZooming)
				{
					if (viewer.HasVerticalScroll)
					{
						// Example: start offset 200, TranslationY 30, DisplayScale.Factor 1.5 gives a
						// requested offset of 200 - 45 = 155. If the viewer clamps the request,
						// the difference is passed to MathHelper.Round as OverpanOffsetY.
						float offsetY = this.manipulationOriginY - manipulation.Transform.TranslationY * DisplayScale.Factor;
						viewer.SetVerticalOffset(offsetY);
						manipulation.OverpanOffsetY = MathHelper.Round(viewer.VerticalOffset - offsetY);
					}
					if (viewer.HasHorizontalScroll)
					{
						// Example: origin 100, TranslationX 20 and Factor 1 give 80 left to right
						// and 120 right to left.
						float offsetX = manipulation.Transform.TranslationX * DisplayScale.Factor;
						// root.IsRightToLeft follows RightToLeft (see OnRightToLeftChanged). With
						// right-to-left layout the horizontal translation is added instead of
						// subtracted, and the overpan difference is reversed.
						if (!this.root.IsRightToLeft)
						{
							offsetX = this.manipulationOriginX - offsetX;
							viewer.SetHorizontalOffset(offsetX);
							manipulation.OverpanOffsetX = MathHelper.Round(viewer.HorizontalOffset - offsetX);
							return;
						}
						offsetX = this.manipulationOriginX + offsetX;
						viewer.SetHorizontalOffset(offsetX);
						manipulation.OverpanOffsetX = MathHelper.Round(offsetX - viewer.HorizontalOffset);
					}
				}
			}
		}

		private void UpdateToolTip()
		{
			// The text is pushed only when it changed, either through the host's SetToolTip or
			// through an own ToolTip created on first use.
			string text = this.hoverElement != null ? this.hoverElement.ToolTipText : string.Empty;
			if (this.toolTipText != text)
			{
				this.toolTipText = text;
				if (this.toolTipHost != null)
				{
					this.setToolTipMethod.Invoke(this.toolTipHost, new object[] { this, text });
					return;
				}
				if (this.toolTip == null)
				{
					this.toolTip = new ToolTip();
				}
				this.toolTip.SetToolTip(this, text);
			}
		}

		private void UpdateHover(long timestamp)
		{
			// Hover is not updated while an element is pressed or panning runs.
			if (this.pressedElement != null || this.panningViewer != null)
			{
				return;
			}
			// Uses the current cursor position, so it works without a mouse message, and records
			// it as the last handled position.
			System.Drawing.Point point = this.PointToClient(System.Windows.Forms.Cursor.Position);
			this.lastMouseX = point.X;
			this.lastMouseY = point.Y;
			this.hitTestingTouch = false;
			ViewElement element = this.root.HitTest(point.X, point.Y);
			if (element != null)
			{
				element.IsHovered = true;
				RectF bounds;
				this.ComputeBounds(element, false, out bounds);
				MouseInputEventArgs args = new MouseInputEventArgs(MouseAction.Mouse, point.X, point.Y, timestamp, false, false);
				args.Target = InputAction.Move;
				args.HorizontalScale = point.X - bounds.Left;
				args.VerticalScale = point.Y - bounds.Top;
				args.ClickCount = 0;
				element.HandlePointerInput(args);
				this.UpdateToolTip();
				// Sends a set-cursor message so the cursor shape follows the new hover element
				// without waiting for the mouse to move.
				this.DeviceSurfaces();
				return;
			}
			// Nothing under the cursor: the previous hover element loses its flag.
			if (this.hoverElement != null)
			{
				this.hoverElement.IsHovered = false;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (this.panningViewer != null)
			{
				// While panning, moves only update the fling direction, and a direction value of 4
				// or more counts as movement; after a release without movement the next move
				// captures the mouse so panning keeps receiving moves outside the control.
				this.panDirection = this.panningViewer.GetFlingDirection(e.X, e.Y);
				if ((int)this.panDirection >= 4)
				{
					this.panMoved = true;
				}
				if (this.panReleased)
				{
					this.panCaptured = true;
					this.panReleased = false;
					this.Capture = true;
				}
				return;
			}
			long timestamp = TouchProcessor.GetTimestamp();
			Interlocked.Exchange(ref this.lastInputTicks, timestamp);
			// Moves are ignored during inertia, when TouchProcessor judges the message to come
			// from touch, or when the position has not changed; base.OnMouseMove is then skipped
			// too.
			if (this.touchProcessor.InertiaIsRunning || this.touchProcessor.GuessFromTouch(timestamp) || (this.lastMouseX == e.X && this.lastMouseY == e.Y))
			{
				return;
			}
			this.lastMouseX = e.X;
			this.lastMouseY = e.Y;
			// A pressed element receives every move wherever the pointer is; only without one is
			// the element under the pointer hit-tested and marked hovered.
			ViewElement element = this.pressedElement;
			if (element == null)
			{
				this.hitTestingTouch = false;
				element = this.root.HitTest(e.X, e.Y);
			}
			if (element != null)
			{
				if (this.pressedElement == null)
				{
					element.IsHovered = true;
				}
				RectF bounds;
				this.ComputeBounds(element, false, out bounds);
				MouseInputEventArgs args = new MouseInputEventArgs(timestamp, e);
				args.Target = InputAction.Move;
				args.HorizontalScale = e.X - bounds.Left;
				args.VerticalScale = e.Y - bounds.Top;
				args.ClickCount = e.Clicks;
				element.HandlePointerInput(args);
				this.UpdateToolTip();
			}
			else if (this.hoverElement != null)
			{
				this.hoverElement.IsHovered = false;
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			long timestamp = TouchProcessor.GetTimestamp();
			Interlocked.Exchange(ref this.lastInputTicks, timestamp);
			// Hover is not updated during inertia or when a button is held on entry.
			if (this.touchProcessor.InertiaIsRunning || MouseButtons != MouseButtons.None)
			{
				return;
			}
			this.UpdateHover(timestamp);
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			this.ClearHotElement();
			base.OnMouseLeave(e);
		}

		/// <summary>
		/// The element under the pointer is shown as not hovered any more.
		/// </summary>
		internal void ClearHotElement()
		{
			if (this.hoverElement != null)
			{
				this.hoverElement.IsHovered = false;
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			long timestamp = TouchProcessor.GetTimestamp();
			Interlocked.Exchange(ref this.lastInputTicks, timestamp);
			// The wheel goes to the panning viewer if there is one, otherwise to the hovered
			// element; when that element handles it, the WinForms args are marked handled and base
			// is skipped, so the message is not passed on.
			ViewElement element = this.panningViewer;
			if (element == null)
			{
				element = this.hoverElement;
			}
			if (element != null)
			{
				RectF bounds;
				this.ComputeBounds(element, false, out bounds);
				MouseInputEventArgs args = new MouseInputEventArgs(timestamp, e);
				args.Target = InputAction.MouseWheel;
				args.HorizontalScale = e.X - bounds.Left;
				args.VerticalScale = e.Y - bounds.Top;
				args.ClickCount = e.Clicks;
				element.HandlePointerInput(args);
				if (args.Handled)
				{
					HandledMouseEventArgs handledArgs = e as HandledMouseEventArgs;
					if (handledArgs != null)
					{
						handledArgs.Handled = true;
					}
					return;
				}
			}
			base.OnMouseWheel(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// During panning a press only marks movement, so the following mouse up stops panning.
			if (this.panningViewer != null)
			{
				this.panMoved = true;
				return;
			}
			this.suppressClick = false;
			long timestamp = TouchProcessor.GetTimestamp();
			Interlocked.Exchange(ref this.lastInputTicks, timestamp);
			// Mouse messages judged to come from touch are dropped entirely, base event included;
			// touch input reaches elements through the TouchProcessor events instead.
			if (!this.touchProcessor.GuessFromTouch(e.Location, timestamp))
			{
				this.Focus();
				this.lastMouseX = e.X;
				this.lastMouseY = e.Y;
				ViewElement element = this.pressedElement;
				if (element == null)
				{
					this.hitTestingTouch = false;
					element = this.root.HitTest(e.X, e.Y);
					if (element != null)
					{
						element.IsHovered = true;
						// The element under the cursor gets the hover flag, while the pressed flag
						// goes to its nearest ancestor for which IsPressable is true.
						do
						{
							if (element.IsPressable)
							{
								element.IsPressed = true;
								break;
							}
							element = element.Parent;
						} while (element != null);
					}
					else if (this.hoverElement != null)
					{
						this.hoverElement.IsHovered = false;
					}
				}
				else
				{
					// A press while another is held: the pressed element first gets a Release with
					// the buttons of the earlier press, then the new Press below.
					RectF bounds;
					this.ComputeBounds(element, false, out bounds);
					MouseInputEventArgs releaseArgs = new MouseInputEventArgs(timestamp, e);
					releaseArgs.SetButtons(this.pressedButtons);
					releaseArgs.Target = InputAction.Release;
					releaseArgs.HorizontalScale = e.X - bounds.Left;
					releaseArgs.VerticalScale = e.Y - bounds.Top;
					element.HandlePointerInput(releaseArgs);
				}
				// element is null here when the hit element had no pressable ancestor, and then no
				// Press is sent.
				if (element != null)
				{
					RectF bounds;
					this.ComputeBounds(element, false, out bounds);
					this.pressedButtons = e.Button;
					MouseInputEventArgs args = new MouseInputEventArgs(timestamp, e);
					args.Target = InputAction.Press;
					args.HorizontalScale = e.X - bounds.Left;
					args.VerticalScale = e.Y - bounds.Top;
					args.ClickCount = e.Clicks;
					element.HandlePointerInput(args);
					// Stored so OnMouseClick can compare element.IsDown at press time with its value at
					// click time.
					this.pressedState = element.IsDown;
					this.DeviceSurfaces();
				}
				base.OnMouseDown(e);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Nothing is done once the control is disposed.
			if (this.IsDisposed)
			{
				return;
			}
			if (this.panningViewer != null)
			{
				// Panning: a release after movement stops panning, while a release without
				// movement keeps panning and marks it released so the next move captures the
				// mouse.
				if (this.panMoved)
				{
					this.panningViewer.StopPanning();
					return;
				}
				this.panReleased = true;
				this.panCaptured = false;
				return;
			}
			long timestamp = TouchProcessor.GetTimestamp();
			Interlocked.Exchange(ref this.lastInputTicks, timestamp);
			if (!this.touchProcessor.GuessFromTouch(e.Location, timestamp))
			{
				this.lastMouseX = e.X;
				this.lastMouseY = e.Y;
				ViewElement element = this.pressedElement;
				// The pressed element gets a Release with element-relative coordinates and loses
				// its pressed flag, and hover is then recomputed at the cursor.
				if (element != null)
				{
					RectF bounds;
					this.ComputeBounds(element, false, out bounds);
					float x = e.X - bounds.Left;
					float y = e.Y - bounds.Top;
					MouseInputEventArgs args = new MouseInputEventArgs(timestamp, e);
					args.Target = InputAction.Release;
					args.HorizontalScale = x;
					args.VerticalScale = y;
					args.ClickCount = e.Clicks;
					element.HandlePointerInput(args);
					element.IsPressed = false;
					this.UpdateHover(timestamp);
				}
			}
			base.OnMouseUp(e);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			if (this.panningViewer != null)
			{
				return;
			}
			long timestamp = TouchProcessor.GetTimestamp();
			Interlocked.Exchange(ref this.lastInputTicks, timestamp);
			if (!this.touchProcessor.GuessFromTouch(e.Location, timestamp))
			{
				this.lastMouseX = e.X;
				this.lastMouseY = e.Y;
				ViewElement element = this.pressedElement;
				if (element != null)
				{
					RectF bounds;
					this.ComputeBounds(element, false, out bounds);
					float x = e.X - bounds.Left;
					float y = e.Y - bounds.Top;
					// Click is raised unless the element was down at press time and is no longer
					// down now; for example pressedState true with IsDown now false sends only the
					// Release. The arguments are reused with Handled reset.
					bool raiseClick = !this.pressedState || element.IsDown;
					MouseInputEventArgs args = new MouseInputEventArgs(timestamp, e);
					args.Target = InputAction.Release;
					args.HorizontalScale = x;
					args.VerticalScale = y;
					element.HandlePointerInput(args);
					element.IsPressed = false;
					if (raiseClick)
					{
						args.Target = InputAction.Click;
						args.HorizontalScale = x;
						args.VerticalScale = y;
						args.Handled = false;
						element.HandlePointerInput(args);
					}
					this.UpdateHover(timestamp);
				}
				base.OnMouseClick(e);
			}
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			long timestamp = TouchProcessor.GetTimestamp();
			Interlocked.Exchange(ref this.lastInputTicks, timestamp);
			if (!this.touchProcessor.GuessFromTouch(e.Location, timestamp))
			{
				this.lastMouseX = e.X;
				this.lastMouseY = e.Y;
				// Same release as a mouse up but with ClickCount 2, followed by DoubleClick on the
				// same arguments.
				ViewElement element = this.pressedElement;
				if (element != null)
				{
					RectF bounds;
					this.ComputeBounds(element, false, out bounds);
					float x = e.X - bounds.Left;
					float y = e.Y - bounds.Top;
					MouseInputEventArgs args = new MouseInputEventArgs(timestamp, e);
					args.Target = InputAction.Release;
					args.HorizontalScale = x;
					args.VerticalScale = y;
					args.ClickCount = 2;
					element.HandlePointerInput(args);
					element.IsPressed = false;
					args.Target = InputAction.DoubleClick;
					args.HorizontalScale = x;
					args.VerticalScale = y;
					args.Handled = false;
					element.HandlePointerInput(args);
					this.UpdateHover(timestamp);
				}
				base.OnMouseDoubleClick(e);
			}
		}

		protected override void OnClick(EventArgs e)
		{
			// suppressClick, set by touch handling, keeps the WinForms Click and DoubleClick
			// events from being raised.
			if (!this.suppressClick)
			{
				base.OnClick(e);
			}
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			if (!this.suppressClick)
			{
				base.OnDoubleClick(e);
			}
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// A key the keyboard element claims through QueryCommand is reported as an input key,
			// so WinForms passes it to OnKeyDown instead of using it for dialog navigation.
			ViewElement element = this.KeyboardTarget;
			if (element != null)
			{
				KeyStrokeEventArgs args = new KeyStrokeEventArgs(keyData);
				element.QueryCommand(args);
				if (args.Suppressed)
				{
					return true;
				}
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Any key stops panning.
			if (this.panningViewer != null)
			{
				this.panningViewer.StopPanning();
			}
			if (!e.Handled)
			{
				ViewElement element = this.KeyboardTarget;
				if (element != null)
				{
					KeyStrokeEventArgs args = new KeyStrokeEventArgs(e.KeyData);
					element.ExecuteCommand(args);
					// A suppressed key is marked handled and base is skipped; SuppressKeyPress
					// follows args.Handled, so a key suppressed but not handled still produces a
					// KeyPress.
					if (args.Suppressed)
					{
						e.SuppressKeyPress = args.Handled;
						e.Handled = true;
						return;
					}
				}
			}
			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// Key up, like key press below, goes to the keyboard element first, and base runs only
			// when the element does not take it.
			if (!e.Handled)
			{
				ViewElement element = this.KeyboardTarget;
				if (element != null)
				{
					KeyStrokeEventArgs args = new KeyStrokeEventArgs(e.KeyData);
					element.HandleKeyUp(args);
					if (args.Suppressed)
					{
						e.Handled = true;
						return;
					}
				}
			}
			base.OnKeyUp(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!e.Handled)
			{
				ViewElement element = this.KeyboardTarget;
				if (element != null)
				{
					CharInputEventArgs args = new CharInputEventArgs(e.KeyChar);
					element.HandleCharInput(args);
					if (args.IsHandled)
					{
						e.Handled = true;
						return;
					}
				}
			}
			base.OnKeyPress(e);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			// stopUpdating is cleared so the loop that the next OnPaint starts will run.
			if (this.isD2dEnabled)
			{
				this.CreateDeviceIndependentResources();
				this.stopUpdating = false;
				// root.IsLive is set only for a visible control; OnVisibleChanged sets it when the
				// control is shown later.
				if (this.Visible)
				{
					this.root.IsLive = true;
				}
			}
			base.OnHandleCreated(e);
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			if (this.isD2dEnabled)
			{
				// Panning is stopped before rendering stops and the factories go away.
				if (this.panningViewer != null)
				{
					this.panningViewer.StopPanning();
				}
				this.StopRendering();
				this.DiscardDeviceIndependentResources();
			}
			base.OnHandleDestroyed(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			if (this.panningViewer != null)
			{
				this.panningViewer.StopPanning();
			}
			base.OnLostFocus(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			this.sizeChanged = true;
			this.needsMeasure = true;
			// needsLayout is set only when root.IsLive is true. sizeChanged is picked up by
			// UpdateFrame on the UI thread and keeps a stale frame from being presented.
			if (this.root.IsLive)
			{
				this.needsLayout = true;
			}
			this.RequestRedraw();
			base.OnSizeChanged(e);
		}

		protected override void OnRightToLeftChanged(EventArgs e)
		{
			// Mirrored into the root, which UpdateManipulation reads to reverse horizontal
			// panning.
			this.root.IsRightToLeft = this.RightToLeft == RightToLeft.Yes;
			base.OnRightToLeftChanged(e);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			// Applied after base so handlers of EnabledChanged run before root.IsEnabled changes.
			this.root.IsEnabled = this.Enabled;
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// Hiding stops the loop and releases device resources; showing re-arms it, and the
			// next OnPaint starts a new thread because StopRendering cleared updateThread.
			if (!this.Visible)
			{
				this.StopRendering();
				return;
			}
			this.stopUpdating = false;
			this.root.IsLive = true;
		}

		protected override void OnParentChanged(EventArgs e)
		{
			// Only the direct parent is watched, and the handler moves with each reparenting.
			if (this.parentControl != null)
			{
				this.parentControl.VisibleChanged -= this.Parent_VisibleChanged;
				this.parentControl = null;
			}
			base.OnParentChanged(e);
			this.parentControl = this.Parent;
			if (this.parentControl != null)
			{
				this.parentControl.VisibleChanged += this.Parent_VisibleChanged;
			}
		}

		private void Parent_VisibleChanged(object sender, EventArgs e)
		{
			// In WinForms a control reports Visible as false when its parent is hidden, so hiding
			// the parent stops rendering unless the control is being disposed.
			if (!this.Disposing && !this.Visible)
			{
				this.StopRendering();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (!this.isD2dEnabled)
			{
				base.OnPaint(e);
				return;
			}
			// In Direct2D mode painting only enables rendering and requests a frame; the first
			// paint clears the window with BackColor through GDI+ and starts the update thread,
			// which draws from then on.
			this.canRender = true;
			this.RequestRedraw();
			if (this.updateThread == null)
			{
				e.Graphics.Clear(this.BackColor);
				Thread thread = new Thread(this.UpdateLoop);
				this.updateThread = thread;
				thread.Start();
			}
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		protected override void WndProc(ref Message m)
		{
			// Messages the touch processor consumes never reach the switch or base.
			if (this.touchProcessor.HandleMessage(ref m))
			{
				return;
			}
			switch (m.Msg)
			{
				case 0x0014: // WM_ERASEBKGND
					// Returning 1 reports the background as erased so nothing is painted over the
					// swap chain; without desktop composition a redraw is requested as well.
					if (this.isD2dEnabled && !DxControl.DwmIsCompositionEnabled())
					{
						this.RequestRedraw();
					}
					m.Result = new IntPtr(1);
					return;
				case 0x0215: // WM_CAPTURECHANGED
					// Losing the capture taken for panning ends the panning; the message then goes
					// on to base.
					if (this.panCaptured && this.panningViewer != null)
					{
						this.panCaptured = false;
						this.panningViewer.StopPanning();
					}
					break;
			}
			base.WndProc(ref m);
		}

		#region utils

		/// <summary>
		/// Checks the state of the Win32 global cursor.
		/// </summary>
		/// <returns>True if the cursor is showing or its state cannot be retrieved.</returns>
		internal static bool IsCursorHidden()
		{
			CursorInfo info;
			info = new CursorInfo();
			// Win32 requires the structure size to be filled in before the call.
			info.Size = DXUtil.SizeOf<CursorInfo>();
			return !DxControl.GetCursorInfo(ref info) || info.Flags == 1;
		}

		internal void DeviceSurfaces()
		{
			// Checked so that reading Handle does not create the window handle; the message
			// carries the control's own handle and an lParam of 1.
			if (this.IsHandleCreated)
			{
				IntPtr handle = this.Handle;
				SendMessage(new HandleRef(this, handle), 0x0020 /* WM_SETCURSOR */, handle, new IntPtr(1));
			}
		}

		/// <summary>
		/// Two ints in declaration order, the layout of a Win32 POINT, embedded in CursorInfo.
		/// </summary>
		internal struct NativePoint
		{
			public int X;
			public int Y;

			public NativePoint(int x, int y)
			{
				this.X = x;
				this.Y = y;
			}

			public NativePoint(System.Drawing.Point value)
			{
				this.X = value.X;
				this.Y = value.Y;
			}

			public void SetFromPoint(System.Drawing.Point value)
			{
				this.X = value.X;
				this.Y = value.Y;
			}

			public void CopyFrom(NativePoint value)
			{
				this.X = value.X;
				this.Y = value.Y;
			}

			public void CopyTo(ref System.Drawing.Point value)
			{
				value.X = this.X;
				value.Y = this.Y;
			}
		}

		// used for GetCursorInfo
		internal struct CursorInfo
		{
			/// <summary>
			/// Fields follow the Win32 CURSORINFO order: size, flags, cursor handle and screen
			/// position.
			/// </summary>
			public int Size;
			public int Flags;
			public IntPtr Cursor;
			[MarshalAs(UnmanagedType.Struct)]
			public NativePoint ScreenPosition;
		}

		#endregion
	}
}
