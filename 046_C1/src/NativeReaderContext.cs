/*
 * Base for reader contexts: it keeps the stream being read and a DocumentSerializer that callers
 * attach through Context, and it declares integer tag constants for derived readers. The stream is
 * stored as given, with no check. Dispose does nothing here, so closing the stream is left to the
 * owner of the stream or to an override.
 */
using System;
using System.IO;

internal abstract class NativeReaderContext : IDisposable
{
	#region Member types

	/// <summary>
	/// Tag01 to Tag16 equal 1 to 16. From Tag17 on, each value is one more than the number in the
	/// name, for example Tag17 = 18 and Tag53 = 54, so no constant in this group equals 17.
	/// </summary>
	protected const int Tag01 = 1;
	protected const int Tag02 = 2;
	protected const int Tag03 = 3;
	protected const int Tag04 = 4;
	protected const int Tag05 = 5;
	protected const int Tag06 = 6;
	protected const int Tag07 = 7;
	protected const int Tag08 = 8;
	protected const int Tag09 = 9;
	protected const int Tag10 = 10;
	protected const int Tag11 = 11;
	protected const int Tag12 = 12;
	protected const int Tag13 = 13;
	protected const int Tag14 = 14;
	protected const int Tag15 = 15;
	protected const int Tag16 = 16;
	protected const int Tag17 = 18;
	protected const int Tag18 = 19;
	protected const int Tag19 = 20;
	protected const int Tag20 = 21;
	protected const int Tag21 = 22;
	protected const int Tag22 = 23;
	protected const int Tag23 = 24;
	protected const int Tag24 = 25;
	protected const int Tag25 = 26;
	protected const int Tag26 = 27;
	protected const int Tag27 = 28;
	protected const int Tag28 = 29;
	protected const int Tag29 = 30;
	protected const int Tag30 = 31;
	protected const int Tag31 = 32;
	protected const int Tag32 = 33;
	protected const int Tag33 = 34;
	protected const int Tag34 = 35;
	protected const int Tag35 = 36;
	protected const int Tag36 = 37;
	protected const int Tag37 = 38;
	protected const int Tag38 = 39;
	protected const int Tag39 = 40;
	protected const int Tag40 = 41;
	protected const int Tag41 = 42;
	protected const int Tag42 = 43;
	protected const int Tag43 = 44;
	protected const int Tag44 = 45;
	protected const int Tag45 = 46;
	protected const int Tag46 = 47;
	protected const int Tag47 = 48;
	protected const int Tag48 = 49;
	protected const int Tag49 = 50;
	protected const int Tag50 = 51;
	protected const int Tag51 = 52;
	protected const int Tag52 = 53;
	protected const int Tag53 = 54;

	/// <summary>
	/// A second group restarting at 1, Tag54 = 1 to Tag58 = 5, so these values cannot be told apart
	/// from Tag01 to Tag05 by value alone.
	/// </summary>
	protected const int Tag54 = 1;
	protected const int Tag55 = 2;
	protected const int Tag56 = 3;
	protected const int Tag57 = 4;
	protected const int Tag58 = 5;

	/// <summary>
	/// A third group, Tag59 = 1 to Tag72 = 14, again overlapping the values above.
	/// </summary>
	protected const int Tag59 = 1;
	protected const int Tag60 = 2;
	protected const int Tag61 = 3;
	protected const int Tag62 = 4;
	protected const int Tag63 = 5;
	protected const int Tag64 = 6;
	protected const int Tag65 = 7;
	protected const int Tag66 = 8;
	protected const int Tag67 = 9;
	protected const int Tag68 = 10;
	protected const int Tag69 = 11;
	protected const int Tag70 = 12;
	protected const int Tag71 = 13;
	protected const int Tag72 = 14;

	#endregion Member types

	#region Properties & member fields

	private Stream _dataStream;
	/// <summary>
	/// Null until assigned through Context; nothing in this class sets it.
	/// </summary>
	private DocumentSerializer _context;

	#endregion Properties & member fields

	#region Constructors & destructors

	public NativeReaderContext(Stream dataStream)
	{
		this._dataStream = dataStream;
	}

	#endregion Constructors & destructors

	#region Disposing

	public virtual void Dispose()
	{
	}

	#endregion Disposing

	#region Public Members

	public Stream BaseStream
	{
		get { return this._dataStream; }
	}

	public DocumentSerializer Context
	{
		get { return this._context; }
		set { this._context = value; }
	}

	#endregion Public Members
}
