/*
 * Loads a byte table once, in the static constructor, from an embedded resource of the executing
 * assembly decoded by StreamDecoder. ReadString then serves interned strings from it by byte
 * offset, each stored as a length prefix followed by UTF-16 bytes.
 */
#pragma warning disable 618, 1591, 28


namespace AssemblyLoading {
	using System;
	using System.IO;
	using System.Reflection;
	using System.Text;

	internal sealed class StringTable {
		internal static readonly byte[] StringData;
		internal readonly int Reserved;

		static StringTable() {
			if (StringData == null) {
				string t = "Q2xhc3NMaWJHbG9iYWxXaW5GJA==";
				byte[] v = Convert.FromBase64String(t);
				t = Encoding.UTF8.GetString(v, 0, v.Length);
				Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(t);
				StringData = StreamDecoder.DecodeStreamWithFallback(0x61, s);
			}
		}

		public StringTable() {
		}

		/// <summary>
		/// The top bits of the first byte choose the prefix size: 0 gives one byte; 10 gives two
		/// bytes with 14 bits, e.g. 0x81 0x04 yields 0x104 = 260 bytes; 11 gives four bytes with 30
		/// bits. The length counts bytes, not chars.
		/// </summary>
		internal static string ReadString(int offset) {
			int l = 0;
			if ((StringData[offset] & 0x80) == 0) {
				l = StringData[offset];
				offset++;
			}
			else if ((StringData[offset] & 0x40) == 0) {
				l = (StringData[offset] & ~0x80) << 8;
				l |= StringData[offset + 1];
				offset += 2;
			}
			else {
				l = (StringData[offset] & ~0xC0) << 24;
				l |= StringData[offset + 1] << 16;
				l |= StringData[offset + 2] << 8;
				l |= StringData[offset + 3];
				offset += 4;
			}
			if (l < 1) {
				return String.Empty;
			}
			String o = Encoding.Unicode.GetString(StringData, offset, l);
			return String.Intern(o);
		}
	}
}
