/*
 * Wraps a stream in a BinaryWriter whose constructors forward to the base writer, but whose
 * disposal does nothing.
 */
using System.IO;
using LorlaRel.RTL;

namespace Internal
{
	#region oPA (class)

	internal class oPA : System.IO.BinaryWriter
	{
		/// <summary>
		/// The empty override skips the base disposal, so disposing this writer neither flushes nor
		/// closes the stream, whatever _leaveOpen says.
		/// </summary>
		protected override void Dispose(bool _disposing)
		{
		}

		public oPA( System.IO.Stream _output, System.Text.Encoding _encoding, bool _leaveOpen ) : base( _output, _encoding, _leaveOpen)
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.J9HqykjO3O3kTS04fa();v4J.C3EQ();
		}

		public oPA( System.IO.Stream _output, System.Text.Encoding _encoding ) : base( _output, _encoding)
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.J9HqykjO3O3kTS04fa();v4J.C3EQ();
		}

		public oPA( System.IO.Stream _output ) : base( _output)
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.J9HqykjO3O3kTS04fa();v4J.C3EQ();
		}

		public oPA() : base()
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.J9HqykjO3O3kTS04fa();v4J.C3EQ();
		}

	}
	#endregion oPA (class)
}
