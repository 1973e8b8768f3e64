using System;
using C1.Util.DX;
using C1.Util.DX.Direct2D;

/// <summary>
/// A scroll bar drawn in the view: a track with a thumb whose length shows the viewport's share of
/// the content (Maximum) and whose place shows Value. Dragging the thumb or pressing the track
/// (a LargeChange step towards the press) changes Value and raises ValueChanged with the new value
/// (in both fields of the event data).
/// </summary>
internal abstract class ScrollBarElement : ViewElement
{
	private const float MinThumbLength = 16f;
	private const float ThumbInset = 2f;

	private float _maximum;
	private float _viewportSize;
	private float _value;
	private float _dragOffset = -1f;

	/// <summary>
	/// The length of the content.
	/// </summary>
	internal float Maximum
	{
		get { return _maximum; }
		set { _maximum = Math.Max(0f, value); Invalidate(); }
	}

	/// <summary>
	/// The length of the part of the content that is in view.
	/// </summary>
	internal float ViewportSize
	{
		get { return _viewportSize; }
		set { _viewportSize = Math.Max(0f, value); Invalidate(); }
	}

	/// <summary>
	/// The step of a press on the track.
	/// </summary>
	internal float LargeChange { get; set; }

	/// <summary>
	/// The start of the part in view: from 0 to Maximum - ViewportSize.
	/// </summary>
	internal float Value
	{
		get { return _value; }
		set { _value = Clamp(value); Invalidate(); }
	}

	/// <summary>
	/// The element that the bar scrolls.
	/// </summary>
	internal ViewElement ScrollTarget { get; set; }

	/// <summary>
	/// Whether the bar takes the keyboard focus when pressed.
	/// </summary>
	internal bool Focusable { get; set; }

	internal event EventHandler<SizeChangeEventArgs> ValueChanged;

	/// <summary>
	/// The colours of the host's scroll bar theme (see <see cref="ThemeStyling.ThemeApplier"/>).
	/// </summary>
	internal ColorF TrackColor
	{
		get { return ThemeStyling.ThemeApplier.For(Host).TrackColor; }
	}

	internal ColorF ThumbColor
	{
		get { return ThemeStyling.ThemeApplier.For(Host).ThumbColor; }
	}

	protected abstract bool IsVertical { get; }

	private float Clamp(float value)
	{
		return Math.Max(0f, Math.Min(value, Math.Max(0f, _maximum - _viewportSize)));
	}

	private float TrackLength
	{
		get { return IsVertical ? LayoutRect.Height : LayoutRect.Width; }
	}

	/// <summary>
	/// The thumb's start and length along the track.
	/// </summary>
	private void GetThumb(out float start, out float length)
	{
		float track = TrackLength;
		length = _maximum > 0f ? Math.Max(MinThumbLength, track * Math.Min(1f, _viewportSize / _maximum)) : track;
		length = Math.Min(length, track);
		float range = _maximum - _viewportSize;
		start = range > 0f ? (track - length) * _value / range : 0f;
	}

	private void ChangeValue(float value)
	{
		value = Clamp(value);
		if (value == _value)
			return;
		_value = value;
		Invalidate();
		ValueChanged?.Invoke(this, new SizeChangeEventArgs(value, value));
	}

	internal override void HandlePointerInput(MouseInputEventArgs e)
	{
		if (!IsEnabled || _maximum <= _viewportSize)
		{
			base.HandlePointerInput(e);
			return;
		}
		float position = IsVertical ? e.VerticalScale : e.HorizontalScale;
		float start, length;
		GetThumb(out start, out length);
		switch (e.Target)
		{
			case InputAction.Press:
				if (position >= start && position < start + length)
					_dragOffset = position - start;
				else
					ChangeValue(_value + (position < start ? -LargeChange : LargeChange));
				e.Handled = true;
				break;
			case InputAction.Move:
				if (_dragOffset >= 0f && TrackLength > length)
				{
					float range = _maximum - _viewportSize;
					ChangeValue((position - _dragOffset) * range / (TrackLength - length));
					e.Handled = true;
				}
				break;
			case InputAction.Release:
				_dragOffset = -1f;
				e.Handled = true;
				break;
		}
		base.HandlePointerInput(e);
	}

	internal override void DrawContent(float left, float top, RectF clip)
	{
		IGraphicsContext host = Host;
		DeviceContext dc = host != null ? host.DeviceContext : null;
		if (dc == null)
			return;
		SolidColorBrush brush = host.DefaultBrush;
		RectF bounds = LayoutRect;
		brush.SetColor(TrackColor);
		dc.FillRectangle(new RectF(left, top, bounds.Width, bounds.Height), brush);
		if (!IsEnabled || _maximum <= _viewportSize)
			return;
		float start, length;
		GetThumb(out start, out length);
		RectF thumb = IsVertical
			? new RectF(left + ThumbInset, top + start, Math.Max(0f, bounds.Width - 2 * ThumbInset), length)
			: new RectF(left + start, top + ThumbInset, length, Math.Max(0f, bounds.Height - 2 * ThumbInset));
		brush.SetColor(ThumbColor);
		dc.FillRectangle(thumb, brush);
	}
}

/// <summary>
/// The vertical scroll bar of the pane's page area and outline.
/// </summary>
internal class ThumbnailPanel : ScrollBarElement
{
	protected override bool IsVertical
	{
		get { return true; }
	}
}

/// <summary>
/// The horizontal scroll bar of the pane's page area.
/// </summary>
internal class HorizontalScrollController : ScrollBarElement
{
	protected override bool IsVertical
	{
		get { return false; }
	}
}

/// <summary>
/// The theming of the scroll bars of a host.
/// </summary>
internal static class ThemeStyling
{
	/// <summary>
	/// The track and thumb colours that the scroll bars of a host draw with: the defaults, or
	/// those of the theme applied last.
	/// </summary>
	internal sealed class ThemeApplier : ContextItem
	{
		private const string ThemePath = "BaseThemeProperties\\ScrollBars";
		private static readonly System.Drawing.Color DefaultTrack = System.Drawing.Color.FromArgb(240, 240, 240);
		private static readonly System.Drawing.Color DefaultThumb = System.Drawing.Color.FromArgb(194, 194, 194);

		private ColorF _trackColor = new ColorF(DefaultTrack);
		private ColorF _thumbColor = new ColorF(DefaultThumb);

		internal ColorF TrackColor
		{
			get { return _trackColor; }
		}

		internal ColorF ThumbColor
		{
			get { return _thumbColor; }
		}

		/// <summary>
		/// The host's applier, made on first use.
		/// </summary>
		internal static ThemeApplier For(IGraphicsContext host)
		{
			return (ThemeApplier)host.StrokeStyleSettings.GetOrAddItem("DxScrollBar", () => new ThemeApplier());
		}

		/// <summary>
		/// Goes back to the default colours.
		/// </summary>
		internal void Reset()
		{
			SetColors(DefaultTrack, DefaultThumb);
		}

		/// <summary>
		/// Takes the colours the theme gives its scroll bars (the defaults where it gives none).
		/// </summary>
		internal void Apply(ThemeReader theme)
		{
			SetColors(theme.GetColor(ThemePath + "\\Background", DefaultTrack), theme.GetColor(ThemePath + "\\Thumb", DefaultThumb));
		}

		private void SetColors(System.Drawing.Color track, System.Drawing.Color thumb)
		{
			_trackColor = new ColorF(track);
			_thumbColor = new ColorF(thumb);
			if (Batcher != null)
				Batcher.RequestRedraw(RedrawKind.Redraw);
		}
	}
}
