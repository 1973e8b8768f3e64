/*
 * Carries horizontal and vertical ratios. The constructor takes the vertical one first, and only
 * Horizontal can change afterwards.
 */
using System;

internal class SizeChangeEventArgs : EventArgs
{
	internal SizeChangeEventArgs(float dpiYRatio, float dpiXRatio)
	{
		this.dpiX = dpiXRatio;
		this.dpiY = dpiYRatio;
	}

	public float Horizontal
	{
		get
		{
			return this.dpiX;
		}
		set
		{
			this.dpiX = value;
		}
	}

	public float Vertical
	{
		get
		{
			return this.dpiY;
		}
	}

	private float dpiX;
	private float dpiY;
}
