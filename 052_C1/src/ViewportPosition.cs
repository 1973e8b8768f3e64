using System;

/// <summary>
/// Position of the data inside the chart's bounding box: shifts are fractions of the box size,
/// scale is a zoom factor where 1 means unscaled.
/// </summary>
internal class ViewportPosition : EventArgs
{
	private float _hShift = 0.0f;   // EN: The horizontal shift to the data inside the bounding box of the chart

	private float _vShift = 0.0f;   // EN: The vertical shift to the data inside the bounding box of the chart
	private float _scale = 1.0f;  // EN: Viewport scaling factor

	public float HorizontalShift   // EN: The horizontal shift to the data inside the bounding box of the chart
	{
		get
		{
			return _hShift;
		}
	}

	public float VerticalShift // EN: The vertical shift to the data inside the bounding box of the chart
	{
		get
		{
			return _vShift;
		}
	}

	public float Scale     // EN: Viewport scaling factor
	{
		get
		{
			return _scale;
		}
	}

	public ViewportPosition(float hShift, float vShift, float scale)
	{
		_hShift = hShift;
		_vShift = vShift;
		_scale = scale;
	}

	public ViewportPosition(double hShift, double vShift, double scale)
	{
		_hShift = (float)hShift;
		_vShift = (float)vShift;
		_scale = (float)scale;
	}
}
