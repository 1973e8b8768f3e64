namespace SharpDX.Win32 {
	using System;
	using SharpDX.Mathematics.Interop;

	/// <summary>
	///   Base stream interface.
	/// </summary>
	[Shadow(typeof(ComStreamBaseShadow))]
	[System.Runtime.InteropServices.Guid("0c733a30-2a1c-11ce-ade5-00aa0044773d")]
	public interface IStreamBase : IUnknown, ICallbackable, IDisposable {
		int Read(
			IntPtr _buffer,
			int    _numberOfBytesToRead
		);

		int Write(
			IntPtr _buffer,
			int    _numberOfBytesToRead
		);
	}

	/// <summary>
	///   Lock type.
	/// </summary>
	[Flags]
	public enum LockType : int {
		/// <summary>
		/// Values are powers of two so they can be combined; Write | Exclusive is 3, and all three
		/// flags together give 7.
		/// </summary>
		Write     = 1,
		Exclusive = 2,
		OnlyOnce  = 4,
	}

	/// <summary>
	///   Native window message.
	/// </summary>
	public struct NativeMessage {
		public IntPtr   handle;
		public uint     msg;
		public IntPtr   wParam;
		public IntPtr   lParam;
		public uint     time;
		public RawPoint p;
	}

	/// <summary>
	///   Storage statistics flags.
	/// </summary>
	[Flags]
	public enum StorageStatisticsFlags : int {
		/// <summary>
		/// Default and None both equal 0, so a bitwise test against either is never true; compare
		/// for equality instead.
		/// </summary>
		Default = 0,
		NoName  = 1,
		None    = 0,
	}

	/// <summary>
	///   Variant type.
	/// </summary>
	[Flags]
	public enum VariantType : ushort {
		Default  = 0,
		Vector   = 4096,
		Array    = 8192,
		ByRef    = 16384,
		Reserved = 32768,
	}
}
