/*
 * A float grid matching a pixel lock's inclusive bounds, addressed by absolute pixel coordinates
 * shifted by left and top, with every cell starting at -99999f. There is no range checking.
 */
using System;

using System.Drawing;
using LorlaRel.RENNORIX;

namespace Internal
{
	internal class PixelValueGrid
	{
		private float[][] values;
		private int width;
		private int height;
		private int left;
		private int top;
		public PixelValueGrid(DRAROVEL_LayerPixelLock pixelLock) 
		{
			{ avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi(); cc6.VTki(); }
			Rectangle bounds = pixelLock.Bounds;
			width = bounds.Width + 1 ;
			bounds = pixelLock.Bounds;
			height = bounds.Height + 1 ;
			bounds = pixelLock.Bounds;
			left = bounds.Left ;
			bounds = pixelLock.Bounds;
			top = bounds.Top ;
			int firstRow = 0;
			// In a new instance values is null, so every row is allocated.
			if (values != null)
			{
				firstRow = values.Length ;
			}
			if (firstRow > 0 && values[0].Length != width)
			{
				firstRow = 0 ;
			}
			Array.Resize<float[]>(ref values, height) ;
			for (int row = firstRow; row < height; row++)
			{
				Array.Resize<float>(ref values[row], width) ;
			}
			Reset();
		}

		/// <summary>
		/// Fills every cell with -99999f. The constructor calls it, so a new grid never holds
		/// zeros.
		/// </summary>
		public void Reset()
		{
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					values[y][x] = -99999f ;
				}
			}
		}

		public void SetValue(int x, int y, float value)
		{
			// For example, with left 10 and top 5, SetValue(12, 7, v) writes values[2][2].
			values[y - top][x - left] = value;
		}

		public float GetValue(int x, int y) {
			float result = values[y - top][x - left] ;
			return result;
		}
	}
}
