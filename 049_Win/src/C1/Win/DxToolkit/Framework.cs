using System;

namespace C1.Win.FlexViewer
{
	/// <summary>
	/// A place in a document that the viewer can go to.
	/// </summary>
	public interface INavigationTarget
	{
	}
}

/// <summary>
/// An element of a view, laid out by its owner: a change to its size or padding makes it lay out
/// again before the next drawing (see ViewFramework.cs).
/// </summary>
internal partial class ViewElement
{
}

/// <summary>
/// The drawing context of a view: it redraws as asked.
/// </summary>
internal interface IGraphicsContext
{
	void ApplyState(RedrawKind state);

	C1.Util.DX.Direct2D.Factory1 Direct2DFactory { get; }

	EmbeddedResources Cache { get; }

	C1.Util.DX.WIC.ImagingFactory2 ImagingFactory { get; }

	C1.Util.DX.DirectWrite.Factory1 TextFactory { get; }

	C1.Util.DX.DirectWrite.RenderingParams TextRenderingParams { get; }

	C1.Util.DX.Direct2D.Device Device { get; }

	C1.Util.DX.Direct2D.DeviceContext DeviceContext { get; set; }

	EmbeddedResources FallbackCache { get; }

	C1.Util.DX.Direct2D.Device FallbackDevice { get; }

	C1.Util.DX.Direct2D.DeviceContext FallbackDeviceContext { get; }

	C1.Util.DX.Direct2D.Factory1 OverlayFactory { get; }

	long FrameCounter { get; }

	/// <summary>
	/// Takes the running animation of the element with the given id from the host, or null.
	/// </summary>
	Animation FindAnimation(ViewElement element, int id);

	/// <summary>
	/// Hands an animation to the host, which steps it on each frame.
	/// </summary>
	void StartAnimation(Animation animation);

	C1.Util.DX.Direct2D.SolidColorBrush DefaultBrush { get; }

	bool IsDrawing { get; }

	ViewElement ClipRect { get; set; }

	ViewElement HelpUrls { get; set; }

	ViewElement ScaleRect { get; set; }

	ViewElement OffsetRect { get; set; }

	ChangeBatcher StrokeStyleSettings { get; }

	bool IsDirty { get; }

	bool IsCompatible { get; }

	bool IsRecreated { get; }

	void SetAntialias(bool measure);

	bool AntialiasEnabled { get; set; }

	void EndFrame();

	bool TryGetBounds(ViewElement element, bool clip, out C1.Util.DX.RectF bounds);

	C1.Util.DX.Direct2D.Bitmap LoadBitmap(string resourceName, Guid vendor);

	C1.Util.DX.Direct2D.Bitmap LoadBitmap(C1.Util.DX.WIC.BitmapDecoder decoder);

	DxScrollViewer Target { get; }

	bool IsReady { get; }

	bool IsEnabled { get; set; }

	void Draw(DxScrollViewer viewer, DrawParameters direction);
}

/// <summary>
/// A resource of a drawing context (a table of bitmaps, colors or effects) that the context's
/// change batcher starts and stops with the drawing.
/// </summary>
internal abstract partial class ContextItem
{
	internal ChangeBatcher Batcher { get; set; }

	private bool _initialized;

	/// <summary>
	/// Sets up the tables' loaders and values once, before the first drawing.
	/// </summary>
	protected virtual void Initialize()
	{
	}

	internal void EnsureInitialized()
	{
		if (!_initialized)
		{
			_initialized = true;
			Initialize();
		}
	}

	internal virtual BitmapTable GetBitmapTable()
	{
		return null;
	}

	internal virtual ColorTable GetColorTable()
	{
		return null;
	}

	internal virtual EffectTable GetEffectTable()
	{
		return null;
	}

	/// <summary>
	/// Drawing starts: the tables load their resources again on their next use.
	/// </summary>
	internal virtual void Start()
	{
		EnsureInitialized();
	}

	/// <summary>
	/// Drawing stops (the device goes away): the device resources of the tables are released.
	/// </summary>
	internal virtual void Stop()
	{
		if (GetEffectTable() != null)
			GetEffectTable().ReleaseAll();
		if (GetBitmapTable() != null)
			GetBitmapTable().ReleaseAll();
	}

	internal IGraphicsContext Context
	{
		get { return Batcher != null ? Batcher.Context : null; }
	}

	/// <summary>
	/// Opens a batch of changes: the redraws they ask for are made once, at the matching
	/// <see cref="EndUpdate"/>.
	/// </summary>
	internal void BeginUpdate()
	{
		if (Batcher != null)
			Batcher.BeginBatch();
	}

	internal void EndUpdate()
	{
		if (Batcher != null)
			Batcher.EndBatch();
	}

	/// <summary>
	/// A table of values of an item, each with an action run on the item when it changes, and
	/// (for device resources) a loader that makes it on first use.
	/// </summary>
	internal abstract class Table<T> where T : class
	{
		private readonly ContextItem _owner;
		private readonly T[] _values;
		private readonly Func<IGraphicsContext, ContextItem, T>[] _loaders;
		private readonly Action<ContextItem>[] _invalidations;

		protected Table(ContextItem owner, int count)
		{
			_owner = owner;
			_values = new T[count];
			_loaders = new Func<IGraphicsContext, ContextItem, T>[count];
			_invalidations = new Action<ContextItem>[count];
		}

		internal T this[int index]
		{
			get
			{
				_owner.EnsureInitialized();
				if (_values[index] == null && _loaders[index] != null && _owner.Context != null)
					_values[index] = _loaders[index](_owner.Context, _owner);
				return _values[index];
			}
		}

		internal void SetLoader(int index, Func<IGraphicsContext, ContextItem, T> loader)
		{
			_loaders[index] = loader;
		}

		internal void SetInvalidation(int index, Action<ContextItem> invalidation)
		{
			_invalidations[index] = invalidation;
		}

		internal void Invalidate(int[] indexes)
		{
			foreach (int index in indexes)
				Release(index);
		}

		internal void ReleaseAll()
		{
			for (int i = 0; i < _values.Length; i++)
				Release(i);
		}

		private void Release(int index)
		{
			T value = _values[index];
			if (value == null)
				return;
			_values[index] = null;
			IDisposable disposable = value as IDisposable;
			if (disposable != null)
				disposable.Dispose();
			Changed(index);
		}

		protected void Changed(int index)
		{
			if (_invalidations[index] != null)
				_invalidations[index](_owner);
			if (_owner.Batcher != null)
				_owner.Batcher.RequestRedraw(RedrawKind.Redraw);
		}
	}

	internal sealed class BitmapTable : Table<C1.Util.DX.Direct2D.Bitmap>
	{
		internal BitmapTable(ContextItem owner, int count) : base(owner, count)
		{
		}
	}

	internal sealed class EffectTable : Table<IImageEffect>
	{
		internal EffectTable(ContextItem owner, int count) : base(owner, count)
		{
		}
	}

	/// <summary>
	/// The colors of an item: a change runs the color's invalidation.
	/// </summary>
	internal sealed class ColorTable
	{
		private readonly ContextItem _owner;
		private readonly C1.Util.DX.ColorF[] _values;
		private readonly Action<ContextItem>[] _invalidations;

		internal ColorTable(ContextItem owner, int count)
		{
			_owner = owner;
			_values = new C1.Util.DX.ColorF[count];
			_invalidations = new Action<ContextItem>[count];
		}

		internal C1.Util.DX.ColorF this[int index]
		{
			get { return _values[index]; }
			set
			{
				if (_values[index] == value)
					return;
				_values[index] = value;
				if (_invalidations[index] != null)
					_invalidations[index](_owner);
				if (_owner.Batcher != null)
					_owner.Batcher.RequestRedraw(RedrawKind.Redraw);
			}
		}

		internal void SetInvalidation(int index, Action<ContextItem> invalidation)
		{
			_invalidations[index] = invalidation;
		}
	}
}
