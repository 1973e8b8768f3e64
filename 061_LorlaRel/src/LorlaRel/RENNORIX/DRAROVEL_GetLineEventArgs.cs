using System;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   <para>Event fired by DRAROVEL_ViewerWnd when a full line od the raster data is not found
	///   in a cache, but are requiredf.</para>
	/// </summary>
	public class DRAROVEL_GetLineEventArgs : EventArgs
	{
		/// <summary>
		/// The handler fills Bytes bytes of line LineNr starting at column Start into Buffer at
		/// Offset; the buffer is shared, not copied.
		/// </summary>
		public DRAROVEL_GetLineEventArgs(byte[] _buffer, int _offset, int _linenr, int _start, int _bytes)
		{
			this.FBuffer = _buffer;
			this.FOffset = _offset;
			this.FLineNr = _linenr;
			this.FStart = _start;
			this.FBytes = _bytes;
		}

		public byte[] Buffer
		{
			get
			{
				return this.FBuffer;
			}
		}

		public int Offset
		{
			get
			{
				return this.FOffset;
			}
		}

		public int LineNr
		{
			get
			{
				return this.FLineNr;
			}
		}

		public int Start
		{
			get
			{
				return this.FStart;
			}
		}

		public int Bytes
		{
			get
			{
				return this.FBytes;
			}
		}

		internal byte[] FBuffer;

		internal int FOffset;

		internal int FLineNr;

		internal int FStart;

		internal int FBytes;
	}
}
