using System;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   <para>Event arguments fired by DRAROVEL_ViewerWnd when a full line od the raster native
	///   data is not found in a cache, but are requiredf.</para>
	/// </summary>
	public class DRAROVEL_GetNativeLineEventArgs : EventArgs
	{
		/// <summary>
		/// The handler writes Count float values of line LineNr into Buffer from StartIdx; the
		/// array is passed by reference.
		/// </summary>
		public DRAROVEL_GetNativeLineEventArgs(float[] _buffer, int _linenr, int _startIdx, int _count)
		{
			this.FBuffer = _buffer;
			this.FLineNr = _linenr;
			this.FStartIdx = _startIdx;
			this.FCount = _count;
		}

		public float[] Buffer
		{
			get
			{
				return this.FBuffer;
			}
		}

		public int LineNr
		{
			get
			{
				return this.FLineNr;
			}
		}

		public int StartIdx
		{
			get
			{
				return this.FStartIdx;
			}
		}

		public int Count
		{
			get
			{
				return this.FCount;
			}
		}

		internal float[] FBuffer;

		internal int FLineNr;

		internal int FStartIdx;

		internal int FCount;
	}
}
