namespace Internal
{
	using System;
	using LorlaRel.RENNORIX;

	internal partial class BKL
	{
		/// <summary>
		/// Cache of looked-up pixel colours of this sub-layer; DRAROVEL_LayerCADRG frees its
		/// dictionary before every paint.
		/// </summary>
		internal class T_PixelCache
		{
			/// <summary>Cached entries.</summary>
			internal LorlaRel.RTL.TDictionary<uint, int> Dct;
		}

		/// <summary>
		/// Pixel cache of this sub-layer.
		/// </summary>
		internal T_PixelCache pixelCache = new T_PixelCache();

		/// <summary>
		/// Reads the source block of rows _startRow.._startRow+_rows-1 and columns
		/// _startCol.._startCol+_cols-1 into _pixels (_width x _height, ARGB), beginning at output
		/// pixel (_offsetX, _offsetY). Each source cell covers _ratioX x _ratioY output pixels
		/// (at most 1 each, as getBitmapData clamps them), so every output pixel takes the nearest
		/// source pixel. Pixels of the decoder's transparent colour are not written, so the
		/// caller's zero-alpha fill stays there.
		/// </summary>
		internal void XVuJ(int[] _pixels, int _width, int _height, int _offsetX, int _offsetY,
			int _startRow, int _rows, int _startCol, int _cols, float _ratioY, float _ratioX)
		{
			byte[] line = new byte[3 * _cols];
			int lastRow = -1;

			for (int oy = _offsetY; oy < _height; oy++)
			{
				int srcRow = (int)LorlaRel.RTL.__Global.TruncS((oy - _offsetY) / _ratioY);
				if (srcRow >= _rows)
					break;
				if (srcRow != lastRow)
				{
					getLine(line, 0, _startRow + srcRow, 3 * _startCol, 3 * _cols);
					lastRow = srcRow;
				}

				for (int ox = _offsetX; ox < _width; ox++)
				{
					int srcCol = (int)LorlaRel.RTL.__Global.TruncS((ox - _offsetX) / _ratioX);
					if (srcCol >= _cols)
						break;

					// getLine gives the colours in BGR order.
					byte b = line[3 * srcCol];
					byte g = line[3 * srcCol + 1];
					byte r = line[3 * srcCol + 2];
					if ((r == decoder.TransparentRed) && (g == decoder.TransparentGreen) &&
						(b == decoder.TransparentBlue))
						continue;

					_pixels[oy * _width + ox] = unchecked((int)0xFF000000) | (r << 16) | (g << 8) | b;
				}
			}
		}
	}
}
