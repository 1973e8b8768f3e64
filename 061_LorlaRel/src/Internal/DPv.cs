/*
 * Wraps a stream in a BinaryReader whose constructors pass their arguments straight to the base
 * reader, but whose disposal does nothing.
 */
using System.IO;
using LorlaRel.RTL;

namespace Internal
{
	#region DPv (class)

	internal class DPv : System.IO.BinaryReader
	{
		/// <summary>
		/// The empty override skips the base disposal, so disposing this reader never closes the
		/// stream, whatever _leaveOpen says.
		/// </summary>
		protected override void Dispose(bool _disposing)
		{
		}

		public DPv( System.IO.Stream _input, System.Text.Encoding _encoding, bool _leaveOpen ) : base( _input, _encoding, _leaveOpen)
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.J9HqykjO3O3kTS04fa();v4J.C3EQ();
		}

		public DPv( System.IO.Stream _input, System.Text.Encoding _encoding ) : base( _input, _encoding)
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.J9HqykjO3O3kTS04fa();v4J.C3EQ();
		}

		public DPv( System.IO.Stream _input ) : base( _input)
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.J9HqykjO3O3kTS04fa();v4J.C3EQ();
		}

	}
	#endregion DPv (class)
}
