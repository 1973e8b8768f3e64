/*
 * A per-pixel grid of byte marks, with an optional float value per cell, covering a pixel lock's
 * bounds. Callers pass absolute pixel coordinates, which are shifted by the stored left and top.
 * There are no range checks, so coordinates outside the bounds throw.
 */
using System;

using System.Drawing;
using LorlaRel.RENNORIX;

namespace Internal
{
	internal class PixelMarkGrid
	{
		private byte[][] marks;
		private float[][] values;
		private int width;
		private int height;
		private int left;
		private int top;
		public PixelMarkGrid(DRAROVEL_LayerPixelLock pixelLock, bool withValues)
		{
			{ avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi(); cc6.VTki(); }
			Rectangle bounds = pixelLock.Bounds;
			// Bounds are treated as inclusive. For example, Left 10 and Width 99 give 100 columns
			// for x from 10 to 109.
			width = bounds.Width + 1 ;
			bounds = pixelLock.Bounds;
			height = bounds.Height + 1 ;
			bounds = pixelLock.Bounds;
			left = bounds.Left ;
			bounds = pixelLock.Bounds;
			top = bounds.Top ;
			int row;
			int firstRow = 0;
			// In a new instance marks is null, so firstRow stays 0 and every row is allocated.
			if (marks != null)
			{
				firstRow = marks.Length ;
			}
			if (firstRow > 0 && marks[0].Length != width)
			{
				firstRow = 0 ;
			}
			Array.Resize<byte[]>(ref marks, height) ;
			for (row = firstRow; row < height; row++)
			{
				Array.Resize<byte>(ref marks[row], width) ;
			}
			// Without values, the values field stays null, and GetValue or SetValue throw
			// NullReferenceException.
			if (withValues)
			{
				firstRow = 0;
				if (values != null)
				{
					firstRow = values.Length ;
				}
				if (firstRow > 0 && values[0].Length != width)
				{
					firstRow = 0 ;
				}
				Array.Resize<float[]>(ref values, height) ;
				for (row = firstRow; row < height; row++)
				{
					Array.Resize<float>(ref values[row], width) ;
				}
			}
			Clear();
		}

		/// <summary>
		/// Zeroes only the marks. Stored values are kept.
		/// </summary>
		public void Clear()
		{
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					marks[y][x] = 0;
				}
			}
		}

		public void Mark(int x, int y) {
			marks[y - top][x - left] = 1;
		}

		public bool IsMarked(int x, int y) {
			bool result;
			if (marks[y - top][x - left] == 0)
			{
				result = false ;
			}
			else {
				result = true ;
			}
			return result;
		}

		public float GetValue(int x, int y) {
			float result = values[y - top][x - left] ;
			return result;
		}

		public void SetValue(int x, int y, float value)
		{
			values[y - top][x - left] = value;
		}
	}
}
