/*
 * Holds a string-and-stream pair, and a BinaryReader variant whose disposal leaves the stream
 * open.
 */
using System.Text;

using System.IO;

namespace LorlaRel.RENNORIX
{
	internal class T_Entry
	{
		public string sValue;
		public Stream sStream;
	}

	internal class T_BinaryReaderNoClosing : BinaryReader
	{
		/// <summary>
		/// Not calling the base Dispose means the wrapped stream is never closed here, whatever
		/// leaveOpen was passed.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
		}

		public T_BinaryReaderNoClosing(Stream input, System.Text.Encoding encoding, bool leaveOpen) : base( input, encoding, leaveOpen )
		{
		}

		public T_BinaryReaderNoClosing( Stream input, System.Text.Encoding encoding ) : base( input, encoding )
		{
		}

		public T_BinaryReaderNoClosing( Stream input ) : base( input )
		{
		}
	}

}
