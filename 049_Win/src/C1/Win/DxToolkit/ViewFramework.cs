using System;
using System.Collections.Generic;
using C1.Util.DX;
using C1.Util.DX.Direct2D;
using Bitmap = C1.Util.DX.Direct2D.Bitmap;

/// <summary>
/// The direction a panning viewer flings in, as shown by the panning cursor: the first values
/// name only the scrollable axes (the pointer is still in the dead zone), the others a movement.
/// </summary>
internal enum DrawParameters
{
	None = 0,
	Horizontal = 1,
	Vertical = 2,
	Both = 3,
	Up = 4,
	Down = 5,
	Left = 6,
	Right = 7,
	UpLeft = 8,
	UpRight = 9,
	DownLeft = 10,
	DownRight = 11,
}

/// <summary>
/// An animation of a view element, stepped by its host on each frame until it reports that it
/// has ended. The host keeps one per element and id.
/// </summary>
internal abstract class Animation
{
	private readonly ViewElement _owner;
	private readonly int _id;

	protected Animation(ViewElement owner, int id)
	{
		_owner = owner;
		_id = id;
	}

	internal ViewElement Owner
	{
		get { return _owner; }
	}

	internal int Id
	{
		get { return _id; }
	}

	internal long StartTime { get; set; }

	/// <summary>
	/// Moves the animation to the given time; true when it has ended.
	/// </summary>
	internal abstract bool Step(long time);

	internal virtual void Cancel()
	{
	}
}

/// <summary>
/// An effect made for an image, drawn in place of the image.
/// </summary>
internal interface IImageEffect
{
	float Width { get; }

	float Height { get; }

	Bitmap Image { get; }
}


/// <summary>
/// The layout, input and drawing members of a view element that the elements override.
/// </summary>
internal partial class ViewElement
{
	internal virtual bool HandlesScrollInput
	{
		get { return false; }
	}

	internal virtual bool CanPan
	{
		get { return false; }
	}

	internal virtual bool CanWheelScroll
	{
		get { return false; }
	}

	/// <summary>
	/// Asks whether the element takes a key command (sets Suppressed when it does).
	/// </summary>
	internal virtual void QueryCommand(KeyStrokeEventArgs e)
	{
		if (!e.Suppressed && Parent != null)
			Parent.QueryCommand(e);
	}

	internal virtual void ExecuteCommand(KeyStrokeEventArgs e)
	{
		if (!e.Suppressed && Parent != null)
			Parent.ExecuteCommand(e);
	}

	/// <summary>
	/// Takes a pointer input (position in HorizontalScale/VerticalScale, in the element's
	/// coordinates); what the element leaves unhandled goes on to its parent.
	/// </summary>
	internal virtual void HandlePointerInput(MouseInputEventArgs e)
	{
		if (!e.Handled && Parent != null)
		{
			e.HorizontalScale += LayoutRect.Left;
			e.VerticalScale += LayoutRect.Top;
			Parent.HandlePointerInput(e);
		}
	}

	internal virtual void AttachToHost(IGraphicsContext host)
	{
		_host = host;
	}

	/// <summary>
	/// Drops the cached drawing of the element.
	/// </summary>
	internal virtual void ResetTiles()
	{
	}

	internal virtual void OnEnabledChanged(bool enabled)
	{
	}

	/// <summary>
	/// Ends a scroll change that waits for the layout to finish; true when something changed.
	/// </summary>
	internal virtual bool FinishPendingScroll()
	{
		return false;
	}

	internal virtual void DrawContent(float left, float top, C1.Util.DX.RectF clip)
	{
	}

	internal virtual void OnViewportChanged()
	{
	}

	internal virtual void OnContentChanged()
	{
	}

	/// <summary>
	/// Lays the element out in the given size (0 where the size is free), giving back its size;
	/// a plain element takes the size it is given, where free the size it asks for (scaled).
	/// </summary>
	internal virtual void ArrangeContent(ref float width, ref float height, float scale)
	{
		if (SkipArrange(ref width, ref height, scale))
			return;
		if (width == 0f && !IsAutoWidth)
			width = DesiredWidth * scale;
		if (height == 0f && !IsAutoHeight)
			height = DesiredHeight * scale;
	}

	internal virtual void ApplyScale(float scale)
	{
	}

	private IGraphicsContext _host;

	internal IGraphicsContext Host
	{
		get { return _host; }
	}
}

/// <summary>
/// Where an element stands in the room its parent gives it.
/// </summary>
internal enum DisplayMode
{
	/// <summary>At the start (left, or right in right-to-left layout; top).</summary>
	Normal,
	/// <summary>Stretched over the whole room.</summary>
	Full,
	/// <summary>At the end (right, or left in right-to-left layout; bottom).</summary>
	Compact,
	/// <summary>Centered.</summary>
	Wide,
}

/// <summary>
/// The scale of the display: device pixels per 96-dpi unit, set from the desktop DPI.
/// </summary>
internal static class DisplayScale
{
	internal static float Factor = 1f;

	internal static float Dpi = 96f;

	internal static void SetDpi(float dpiX, float dpiY)
	{
		Dpi = dpiY;
		Factor = dpiY / 96f;
	}
}

internal static class MathHelper
{
	/// <summary>
	/// Rounds a length to whole pixels.
	/// </summary>
	internal static float Snap(float value)
	{
		return (float)Math.Floor(value + 0.5f);
	}

	internal static float Round(float value)
	{
		return (float)Math.Round(value);
	}

	/// <summary>
	/// The horizontal alignment as it stands in right-to-left layout (start and end swap).
	/// </summary>
	internal static DisplayMode Mirror(DisplayMode mode, bool rightToLeft)
	{
		if (rightToLeft)
		{
			if (mode == DisplayMode.Normal)
				return DisplayMode.Compact;
			if (mode == DisplayMode.Compact)
				return DisplayMode.Normal;
		}
		return mode;
	}
}

/// <summary>
/// The tree, layout, state and input routing of view elements. LayoutRect is the element's
/// rectangle in its parent; drawing and hit testing take the parent's origin.
/// </summary>
internal partial class ViewElement : IDisposable
{
	private ViewElement _parent;
	private C1.Util.DX.RectF _layoutRect;
	private float _scale = 1f;
	private uint _stateFlags;
	private bool _visible = true;
	private bool _arranged;
	private bool _enabled = true;
	private bool _rightToLeft;
	private bool _hovered;
	private bool _pressed;
	private EdgeInsets _padding;

	internal ViewElement()
	{
		DesiredWidth = float.NaN;
		DesiredHeight = float.NaN;
	}

	internal ViewElement Parent
	{
		get { return _parent; }
		set { _parent = value; }
	}

	/// <summary>
	/// The topmost element of the tree.
	/// </summary>
	internal ViewElement Root
	{
		get
		{
			ViewElement element = this;
			while (element._parent != null)
				element = element._parent;
			return element;
		}
	}

	/// <summary>
	/// The scale the element was last laid out at.
	/// </summary>
	internal float Scale
	{
		get { return _scale; }
	}

	internal C1.Util.DX.RectF LayoutRect
	{
		get { return _layoutRect; }
		set { _layoutRect = value; }
	}

	internal float ActualWidth
	{
		get { return _layoutRect.Width; }
	}

	internal float ActualHeight
	{
		get { return _layoutRect.Height; }
	}

	internal float OffsetX
	{
		get { return _layoutRect.Left; }
	}

	internal float OffsetY
	{
		get { return _layoutRect.Top; }
	}

	internal float RightEdge
	{
		get { return _layoutRect.Right; }
	}

	internal float Bottom
	{
		get { return _layoutRect.Bottom; }
	}

	internal void SetOffsetX(float x)
	{
		_layoutRect.X = x;
	}

	internal void SetOffsetY(float y)
	{
		_layoutRect.Y = y;
	}

	internal float MinWidth { get; set; }

	internal float MinHeight { get; set; }

	/// <summary>
	/// The width the element asks for at scale 1; NaN lets the parent decide.
	/// </summary>
	internal float DesiredWidth { get; set; }

	internal float DesiredHeight { get; set; }

	internal bool IsAutoWidth
	{
		get { return float.IsNaN(DesiredWidth); }
	}

	internal bool IsAutoHeight
	{
		get { return float.IsNaN(DesiredHeight); }
	}

	/// <summary>
	/// Set by the parent when one of the sizes it arranges the element in is free.
	/// </summary>
	internal bool IsUnconstrained { get; set; }

	internal DisplayMode HorizontalAlignment { get; set; }

	internal DisplayMode VerticalAlignment { get; set; }

	internal EdgeInsets Padding
	{
		get
		{
			if (_padding == null)
				_padding = new EdgeInsets(this);
			return _padding;
		}
	}

	internal bool IsVisible
	{
		get { return _visible; }
		set
		{
			if (_visible != value)
			{
				_visible = value;
				InvalidateArrange();
			}
		}
	}

	internal bool IsArranged
	{
		get { return _arranged; }
	}

	/// <summary>
	/// True when the element takes no room: hidden, or not laid out (too small).
	/// </summary>
	internal bool IsCollapsed
	{
		get { return !_visible || !_arranged; }
	}

	/// <summary>
	/// Set on the root while its control is shown with a handle: only then does layout run.
	/// </summary>
	internal bool IsLive { get; set; }

	internal bool IsEnabled
	{
		get { return _enabled; }
		set
		{
			if (_enabled != value)
			{
				_enabled = value;
				OnEnabledChanged(value);
				Invalidate();
			}
		}
	}

	/// <summary>
	/// Right-to-left layout, set on the root and read by every element of its tree.
	/// </summary>
	internal bool IsRightToLeft
	{
		get { return Root._rightToLeft; }
		set
		{
			if (_rightToLeft != value)
			{
				_rightToLeft = value;
				InvalidateArrange();
			}
		}
	}

	/// <summary>
	/// Whether a press on the element makes it the pressed element (else its parent is asked).
	/// </summary>
	internal virtual bool IsPressable
	{
		get { return false; }
	}

	// Capability flags that the pane's elements set (pressing and hovering are read above and by
	// the host; these are the element's own, off unless an element turns them on).
	internal virtual bool CanFocus
	{
		get { return false; }
	}

	internal virtual bool CanHover
	{
		get { return false; }
	}

	internal virtual bool CanDrag
	{
		get { return false; }
	}

	internal virtual bool AcceptsTouch
	{
		get { return false; }
	}

	internal virtual bool AllowsScrolling
	{
		get { return false; }
	}

	internal virtual bool IsSelectable
	{
		get { return false; }
	}

	internal virtual bool CanDragSelection
	{
		get { return false; }
	}

	internal virtual bool IsInteractive
	{
		get { return false; }
	}

	internal virtual bool AcceptsKeys
	{
		get { return false; }
	}

	internal virtual bool CanNavigate
	{
		get { return false; }
	}

	/// <summary>
	/// Makes the element the host's focused element, which its keyboard commands then go to.
	/// </summary>
	internal void Focus()
	{
		IGraphicsContext host = Host;
		if (host != null)
		{
			host.ScaleRect = this;
			host.OffsetRect = this;
		}
	}

	/// <summary>
	/// Drawing and hit-test layer among siblings (higher lies above).
	/// </summary>
	internal virtual int LayerOrder
	{
		get { return 0; }
	}

	/// <summary>
	/// Marks pointer input that the element has consumed.
	/// </summary>
	internal virtual void MarkHandled(MouseInputEventArgs e)
	{
	}

	/// <summary>
	/// The element is under the pointer; the host keeps one hovered element.
	/// </summary>
	internal bool IsHovered
	{
		get { return _hovered; }
		set
		{
			if (_hovered == value)
				return;
			_hovered = value;
			IGraphicsContext host = Host;
			if (host != null)
			{
				if (value)
				{
					ViewElement old = host.ClipRect;
					if (old != null && old != this)
						old.IsHovered = false;
					host.ClipRect = this;
				}
				else if (host.ClipRect == this)
				{
					host.ClipRect = null;
				}
			}
			Invalidate();
		}
	}

	/// <summary>
	/// The pointer is over the element or over one of its children.
	/// </summary>
	internal bool IsHot
	{
		get
		{
			IGraphicsContext host = Host;
			for (ViewElement element = host != null ? host.ClipRect : null; element != null; element = element.Parent)
				if (element == this)
					return true;
			return false;
		}
	}

	/// <summary>
	/// The element holds the pointer press; the host keeps one pressed element.
	/// </summary>
	internal bool IsPressed
	{
		get { return _pressed; }
		set
		{
			if (_pressed == value)
				return;
			_pressed = value;
			IGraphicsContext host = Host;
			if (host != null)
			{
				if (value)
				{
					ViewElement old = host.HelpUrls;
					if (old != null && old != this)
						old.IsPressed = false;
					host.HelpUrls = this;
				}
				else if (host.HelpUrls == this)
				{
					host.HelpUrls = null;
				}
			}
			Invalidate();
		}
	}

	/// <summary>
	/// The element's own pressed-down state, kept by its input handling.
	/// </summary>
	internal bool IsDown { get; set; }

	internal virtual string ToolTipText
	{
		get { return string.Empty; }
	}

	/// <summary>
	/// The cursor the host shows over the element (a value of the host's cursor list; 0 is the
	/// default cursor).
	/// </summary>
	internal virtual int CursorKind
	{
		get { return 0; }
	}

	internal virtual bool NeedsPrepare
	{
		get { return false; }
	}

	/// <summary>
	/// Makes what the drawing needs before the element is drawn.
	/// </summary>
	internal virtual void Prepare(float left, float top, C1.Util.DX.RectF clip)
	{
	}

	internal virtual bool HasOverlay
	{
		get { return false; }
	}

	internal virtual void DrawOverlay(float left, float top, C1.Util.DX.RectF clip)
	{
	}

	internal bool HasStateFlags(uint flags)
	{
		return (_stateFlags & flags) == flags;
	}

	internal void SetStateFlags(uint flags)
	{
		_stateFlags |= flags;
	}

	internal void ClearStateFlags(uint flags)
	{
		_stateFlags &= ~flags;
	}

	internal bool ChangeStateFlags(uint flags, bool value)
	{
		uint old = _stateFlags;
		if (value)
			_stateFlags |= flags;
		else
			_stateFlags &= ~flags;
		return old != _stateFlags;
	}

	/// <summary>
	/// Starts an arrange: keeps the scale and gives true (an empty size) when the element is hidden.
	/// </summary>
	internal bool SkipArrange(ref float width, ref float height, float scale)
	{
		_scale = scale;
		if (!_visible)
		{
			width = 0f;
			height = 0f;
			ResetArrange();
			return true;
		}
		_arranged = true;
		return false;
	}

	/// <summary>
	/// Leaves the element without layout (it takes no room and isn't drawn).
	/// </summary>
	internal void ResetArrange()
	{
		_arranged = false;
		_layoutRect = C1.Util.DX.RectF.Empty;
	}

	/// <summary>
	/// Asks for the element to be arranged again in its current size on the next layout pass.
	/// </summary>
	internal void InvalidateArrange()
	{
		SetStateFlags(2u);
		IGraphicsContext host = Host;
		if (host != null)
			host.SetAntialias(false);
	}

	/// <summary>
	/// Asks for the element to be drawn again; the cached drawings of its ancestors are dropped.
	/// </summary>
	internal void Invalidate()
	{
		for (ViewElement parent = _parent; parent != null; parent = parent._parent)
			parent.OnContentChanged();
		IGraphicsContext host = Host;
		if (host != null)
			host.EndFrame();
	}

	/// <summary>
	/// The rectangle of a descendant in this element's coordinates; with clip, cut to the
	/// ancestors between them. False when the element isn't under this one or has no room.
	/// </summary>
	internal bool GetBoundsIn(ViewElement element, bool clip, out C1.Util.DX.RectF bounds)
	{
		bounds = C1.Util.DX.RectF.Empty;
		if (element == null || element.IsCollapsed)
			return false;
		C1.Util.DX.RectF result = element._layoutRect;
		for (ViewElement parent = element._parent; parent != this; parent = parent._parent)
		{
			if (parent == null)
				return false;
			C1.Util.DX.RectF rect = parent._layoutRect;
			if (clip)
			{
				C1.Util.DX.RectF room = new C1.Util.DX.RectF(rect.Width, rect.Height);
				result.IntersectFast(ref room);
				if (!result.HasSpace)
					return false;
			}
			result.Offset(rect.Left, rect.Top);
		}
		bounds = result;
		return true;
	}

	/// <summary>
	/// The element under a point given in the parent's coordinates, or null.
	/// </summary>
	internal virtual ViewElement HitTest(float x, float y)
	{
		if (IsCollapsed || !_layoutRect.Contains(x, y))
			return null;
		return this;
	}

	internal virtual void HandleKeyUp(KeyStrokeEventArgs e)
	{
		if (!e.Suppressed && _parent != null)
			_parent.HandleKeyUp(e);
	}

	internal virtual void HandleCharInput(CharInputEventArgs e)
	{
		if (!e.IsHandled && _parent != null)
			_parent.HandleCharInput(e);
	}

	/// <summary>
	/// Drops the device-independent resources of the element.
	/// </summary>
	internal virtual void ReleaseResources()
	{
	}

	public virtual void Dispose()
	{
	}
}

/// <summary>
/// An element with one child, which it lays out, draws and hit tests inside its own rectangle.
/// </summary>
internal abstract class ElementBase : ViewElement
{
	private ViewElement _child;

	internal ViewElement Child
	{
		get { return _child; }
		set
		{
			if (_child == value)
				return;
			if (_child != null)
			{
				_child.AttachToHost(null);
				_child.Parent = null;
			}
			_child = value;
			if (value != null)
			{
				value.Parent = this;
				if (Host != null)
					value.AttachToHost(Host);
			}
			InvalidateArrange();
		}
	}

	internal override void AttachToHost(IGraphicsContext host)
	{
		base.AttachToHost(host);
		if (_child != null)
			_child.AttachToHost(host);
	}

	internal override ViewElement HitTest(float x, float y)
	{
		if (base.HitTest(x, y) == null)
			return null;
		if (_child != null)
		{
			ViewElement hit = _child.HitTest(x - LayoutRect.Left, y - LayoutRect.Top);
			if (hit != null)
				return hit;
		}
		return this;
	}

	/// <summary>
	/// The child takes the whole size given (or gives its own where the size is free).
	/// </summary>
	internal override void ArrangeContent(ref float width, ref float height, float scale)
	{
		if (SkipArrange(ref width, ref height, scale))
			return;
		ClearStateFlags(2u);
		if (_child == null)
			return;
		float childWidth = width;
		float childHeight = height;
		_child.IsUnconstrained = width == 0f || height == 0f;
		_child.ArrangeContent(ref childWidth, ref childHeight, scale);
		_child.LayoutRect = new C1.Util.DX.RectF(childWidth, childHeight);
		if (width == 0f)
			width = childWidth;
		if (height == 0f)
			height = childHeight;
	}

	/// <summary>
	/// Passes a new scale on; an element marked for arrange is arranged again in its size.
	/// </summary>
	internal override void ApplyScale(float scale)
	{
		if (HasStateFlags(2u))
		{
			float width = LayoutRect.Width;
			float height = LayoutRect.Height;
			ArrangeContent(ref width, ref height, scale);
			return;
		}
		if (_child != null && !_child.IsCollapsed)
			_child.ApplyScale(scale);
	}

	internal override void DrawContent(float left, float top, C1.Util.DX.RectF clip)
	{
		if (_child == null || _child.IsCollapsed)
			return;
		C1.Util.DX.RectF rect = LayoutRect;
		rect.Offset(left, top);
		clip.IntersectFast(ref rect);
		if (!clip.HasSpace)
			return;
		if (_child.NeedsPrepare)
			_child.Prepare(rect.Left, rect.Top, clip);
		_child.DrawContent(rect.Left, rect.Top, clip);
		if (_child.HasOverlay)
			_child.DrawOverlay(rect.Left, rect.Top, clip);
	}

	internal override void ResetTiles()
	{
		if (_child != null)
			_child.ResetTiles();
	}

	internal override void ReleaseResources()
	{
		if (_child != null)
			_child.ReleaseResources();
	}

	internal override bool FinishPendingScroll()
	{
		return _child != null && _child.FinishPendingScroll();
	}

	internal override void OnEnabledChanged(bool enabled)
	{
		if (_child != null)
			_child.OnEnabledChanged(enabled);
	}

	public override void Dispose()
	{
		if (_child != null)
			_child.Dispose();
	}
}

/// <summary>
/// The root of a host's view: it holds the host's content and is laid out in the host's area.
/// </summary>
internal class LayoutContainer : ElementBase
{
	internal LayoutContainer(IGraphicsContext host)
	{
		AttachToHost(host);
	}
}

/// <summary>
/// An image effect that takes a part (Bounds) of its input bitmap and colors it with two colors.
/// </summary>
internal interface IColorEffect : IImageEffect
{
	C1.Util.DX.RectL Bounds { get; set; }

	C1.Util.DX.ColorF TopLeftColor { get; set; }

	C1.Util.DX.ColorF TopRightColor { get; set; }

	/// <summary>
	/// The third colour of the glyph (the foreground of glyphs drawn in three colours).
	/// </summary>
	C1.Util.DX.ColorF BottomLeftColor { get; set; }

	/// <summary>
	/// Makes the effect's image from the input of the effect object.
	/// </summary>
	void ApplyEffect(Effect effect);
}

/// <summary>
/// The panning glyph: a frame of the glyph bitmap whose dark pixels take the foreground color
/// (TopLeftColor) and light ones the background color (TopRightColor), alpha kept.
/// </summary>
internal class PanSpotEffectType : IColorEffect, IDisposable
{
	private Bitmap _image;

	public C1.Util.DX.RectL Bounds { get; set; }

	public ColorF TopLeftColor { get; set; }

	public ColorF TopRightColor { get; set; }

	public ColorF BottomLeftColor { get; set; }

	public float Width
	{
		get { return Bounds.Width; }
	}

	public float Height
	{
		get { return Bounds.Height; }
	}

	public Bitmap Image
	{
		get { return _image; }
	}

	public void ApplyEffect(Effect effect)
	{
		Bitmap input = effect.GetInput(0);
		C1.Util.DX.RectL bounds = Bounds;
		var image = new System.Drawing.Bitmap(bounds.Width, bounds.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		for (int y = 0; y < bounds.Height; y++)
		{
			for (int x = 0; x < bounds.Width; x++)
			{
				System.Drawing.Color pixel = input.Image.GetPixel(bounds.X + x, bounds.Y + y);
				float dark = 1f - pixel.GetBrightness();
				ColorF color = new ColorF(
					TopRightColor.R + (TopLeftColor.R - TopRightColor.R) * dark,
					TopRightColor.G + (TopLeftColor.G - TopRightColor.G) * dark,
					TopRightColor.B + (TopLeftColor.B - TopRightColor.B) * dark, 1f);
				image.SetPixel(x, y, System.Drawing.Color.FromArgb(pixel.A, (int)(color.R * 255), (int)(color.G * 255), (int)(color.B * 255)));
			}
		}
		Dispose();
		if (Mirrored)
			image.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX);
		float dpiX, dpiY;
		input.GetDpi(out dpiX, out dpiY);
		_image = Bitmap.FromGdi(image, dpiX, dpiY);
	}

	/// <summary>
	/// Whether the image is turned left to right (for right-to-left layout).
	/// </summary>
	protected virtual bool Mirrored
	{
		get { return false; }
	}

	public void Dispose()
	{
		if (_image != null)
		{
			_image.Dispose();
			_image = null;
		}
	}
}

/// <summary>
/// The glyph effect of right-to-left layout: the colouring of <see cref="PanSpotEffectType"/>,
/// with the image turned left to right.
/// </summary>
internal class ReverseEffect : PanSpotEffectType
{
	protected override bool Mirrored
	{
		get { return true; }
	}
}
