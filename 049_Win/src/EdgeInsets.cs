/*
 * Holds four padding or margin values for one ViewElement and calls its InvalidateArrange only
 * when a value actually changes. The bulk setters compare all four sides first and invalidate
 * once, so assigning the same values again causes no layout work.
 */
using System;

internal class EdgeInsets
{
	private float _top;
	private float _right;
	private float _left;
	private float _bottom;
	private ViewElement _element;

	public EdgeInsets(ViewElement element)
	{
		if (element == null) throw new ArgumentNullException("element");
		_element = element;
	}

	internal float Top
	{
		get { return _top; }
		set
		{
			if (_top != value)
			{
				_top = value;
				_element.InvalidateArrange();
			}
		}
	}
	internal float Right
	{
		get { return _right; }
		set
		{
			if (_right != value)
			{
				_right = value;
				_element.InvalidateArrange();
			}
		}
	}
	internal float Left
	{
		get { return _left; }
		set
		{
			if (_left != value)
			{
				_left = value;
				_element.InvalidateArrange();
			}
		}
	}
	internal float Bottom
	{
		get { return _bottom; }
		set
		{
			if (_bottom != value)
			{
				_bottom = value;
				_element.InvalidateArrange();
			}
		}
	}

	/// <summary>
	/// Both sums use the unscaled values.
	/// </summary>
	internal float HorizontalSum
	{
		get { return _left + _right; }
	}

	internal float VerticalSum
	{
		get { return _top + _bottom; }
	}

	internal void SetAll(float val)
	{
		// Comparisons use exact float equality. One differing side is enough to rewrite all four
		// sides and invalidate once.
		if (_left != val || _top != val || _right != val || _bottom != val)
		{
			_left = val;
			_top = val;
			_right = val;
			_bottom = val;

			_element.InvalidateArrange();
		}
	}

	internal void SetHorizontalVertical(float valWidth, float valHeight)
	{
		if (_left != valWidth
			|| _top != valHeight
			|| _right != valWidth
			|| _bottom != valHeight)
		{
			_left = valWidth;
			_top = valHeight;
			_right = valWidth;
			_bottom = valHeight;

			_element.InvalidateArrange();
		}
	}

	internal void SetEach(float valLeft, float valTop, float valRight, float valBottom)
	{
		if (_left != valLeft
			|| _top != valTop
			|| _right != valRight
			|| _bottom != valBottom)
		{
			_left = valLeft;
			_top = valTop;
			_right = valRight;
			_bottom = valBottom;

			_element.InvalidateArrange();
		}
	}

	/// <summary>
	/// Top and bottom are only scaled; in right-to-left layout the left and right sides swap.
	/// Example: left 4, right 8, scale 1.5 and bRtl true give pl 12 and pr 6.
	/// </summary>
	internal void GetScaledValues(out float pl, out float pt, out float pr, out float pb, float dpiScale, bool bRtl)
	{
		pt = _top * dpiScale;
		pb = _bottom * dpiScale;

		if (!bRtl)
		{
			pl = _left * dpiScale;
			pr = _right * dpiScale;
		}
		else
		{
			pl = _right * dpiScale;
			pr = _left * dpiScale;
		}
	}
}
