/*
 * SdeRasterBand holds one raster band's metadata as public fields, together with a byte buffer and
 * a jagged float grid for its pixel data, plus the extent and pyramid level that the grid covers.
 * ResizeGrid and ResizeBuffer size these arrays in place, so callers can reuse one band object
 * across reads.
 */
using System;
using LorlaRel.RENNORIX;
namespace Internal
{
	internal class SdeRasterBand
	{
		internal int RasterId;

		internal int RasterBandId;

		internal int BandNumber;

		internal int Width;

		internal int Height;

		internal int PixelType;

		internal int BandFlags;

		internal DRAROVEL_Point Origin;

		internal double ExtentMinX;

		internal double ExtentMinY;

		internal double ExtentMaxX;

		internal double ExtentMaxY;

		internal byte[] ColormapData;

		internal byte[] StatisticsData;

		internal byte[] AuxData;

		internal DRAROVEL_CompressionType Compression;

		internal int BlockWidth;

		internal int BlockHeight;

		internal int BlockOriginX;

		internal int BlockOriginY;

		internal int TileCountX;

		internal int TileCountY;

		internal int PyramidLevels;

		internal int MaxLevel;

		internal DRAROVEL_Extent extent;

		internal byte[] buffer;

		internal float[][] grid;

		internal int level;

		internal float NoDataValue;

		public void SetExtent(DRAROVEL_Extent a)
		{
			extent = a;
		}

		public void SetLevel(int a)
		{
			level = a;
		}

		/// <summary>
		/// Makes grid hold a rows of b floats each and keeps existing values where they fit. Rows
		/// below d are reused only when row 0 already has width b.
		/// </summary>
		public void ResizeGrid(int a, int b)
		{
			int c = 0;
			int d = 0;
			d = 0;
			if (grid != null)
			{
				d = grid.Length;
			}
			// If row 0 has a different width, d becomes 0 so that every row is resized to b, not
			// just the new ones.
			if (d <= 0 ? false : !(grid[0].Length == b))
			{
				d = 0;
			}
			System.Array.Resize<float[]>(ref grid, a);
			// With a = 5, b = 10 and three existing rows of width 10, c runs from 3 to 4, so only
			// the two new null rows get length 10. When a is 0 or a shrinks the grid, the loop is
			// skipped.
			int e = a - 1;
			c = d;
			if (c <= e)
			{
				e++;
				do
				{
					System.Array.Resize<float>(ref grid[c], b);
					c++;
				}
				while (c != e);
			}
		}

		public void ResizeBuffer(int a)
		{
			System.Array.Resize<byte>(ref buffer, a);
		}

		public DRAROVEL_Extent Extent
		{
			get
			{
				return extent;
			}
			set
			{
				extent = value;
			}
		}

		public byte[] Buffer
		{
			get
			{
				return buffer;
			}
			set
			{
				buffer = value;
			}
		}

		public float[][] Grid
		{
			get
			{
				return grid;
			}
		}

		public int Level
		{
			get
			{
				return level;
			}
		}

		public SdeRasterBand()
		{
		}
	}
}
