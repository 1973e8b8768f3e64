/*
 * Turns a resource stream into a byte array. After three skipped header bytes, an inverted flags
 * byte selects DES decryption, deflate decompression, both in that order, or neither. Decrypted
 * and inflated bytes pass through two shared static MemoryStreams, so DecodeStream holds SyncRoot
 * around the whole decode. The result is copied out with ToArray before the lock is released.
 */
#pragma warning disable 618, 1591, 28


namespace AssemblyLoading {
	using System;
	using System.Globalization;
	using System.IO;
	using System.IO.Compression;
	using System.Reflection;
	using System.Security.Cryptography;

	internal sealed class StreamDecoder {
		private static readonly object SyncRoot = new object();
		private static readonly MemoryStream DecryptBuffer = new MemoryStream(0);
		private static readonly MemoryStream InflateBuffer = new MemoryStream(0);

		public StreamDecoder() {
		}

		/// <summary>
		/// Takes the 16 hex digits after the PublicKeyToken= marker in the assembly's full name and
		/// returns them as 8 bytes, most significant first; e.g. 0123456789abcdef gives 01 23 45 67
		/// 89 ab cd ef. It returns null when the token is missing, reads null, or fails to parse.
		/// </summary>
		private static byte[] GetPublicKeyToken(Assembly assembly) {
			try {
				string name = assembly.FullName;
				int index = name.IndexOf("PublicKeyToken=");
				if (index < 0) {
					index = name.IndexOf("publickeytoken=");
				}
				if (index < 0) {
					return null;
				}
				index += 15;
				if (name[index] == 'n' || name[index] == 'N') {
					return null;
				}
				string token = name.Substring(index, 16);
				long value = Int64.Parse(token, NumberStyles.HexNumber);
				byte[] bytes = BitConverter.GetBytes(value);
				Array.Reverse(bytes);
				return bytes;
			}
			catch { }
			return null;
		}

		internal static byte[] DecodeStream(Stream stream) {
			lock (SyncRoot) {
				return DecodeStreamCore(0x61, stream);
			}
		}

		/// <summary>
		/// On any exception it calls DecodeStreamCore again directly, without taking SyncRoot.
		/// </summary>
		internal static byte[] DecodeStreamWithFallback(long tag, Stream stream) {
			try {
				return DecodeStream(stream);
			}
			catch {
				return DecodeStreamCore(0x61, stream);
			}
		}

		internal static byte[] DecodeStreamCore(long tag, object source) {
			Stream input = source as Stream;
			Stream data = input;
			MemoryStream result = null;
			for (int i = 1; i < 4; i++) {
				input.ReadByte();
			}
			// The stored byte is complemented before testing; e.g. a stored 0xF5 becomes 0xFF0A,
			// which sets both 0x02 and 0x08, so the data is decrypted and then inflated.
			ushort flags = (ushort)input.ReadByte();
			flags = (ushort)~flags;
			if ((flags & 0x02) != 0) {
				DESCryptoServiceProvider des = new DESCryptoServiceProvider();
				byte[] iv = new byte[8];
				input.Read(iv, 0, 8);
				des.IV = iv;
				byte[] key = new byte[8];
				input.Read(key, 0, 8);
				bool keyEmpty = true;
				foreach (byte b in key) {
					if (b != 0) {
						keyEmpty = false;
						break;
					}
				}
				// An all-zero key in the header means the assembly's public key token is used as
				// the DES key.
				if (keyEmpty) {
					key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
				}
				des.Key = key;
				DecryptBuffer.Position = 0;
				ICryptoTransform transform = des.CreateDecryptor();
				int inputBlockSize = transform.InputBlockSize;
				byte[] outputBlock = new byte[transform.OutputBlockSize];
				byte[] inputBlock = new byte[transform.InputBlockSize];
				int position = (int)input.Position;
				// Full blocks are transformed while more than one block's worth remains. The
				// remainder, at most one block, goes to TransformFinalBlock, which also removes
				// the padding.
				while (position + inputBlockSize < input.Length) {
					input.Read(inputBlock, 0, inputBlockSize);
					int written = transform.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
					DecryptBuffer.Write(outputBlock, 0, written);
					position += inputBlockSize;
				}
				input.Read(inputBlock, 0, (int)(input.Length - position));
				byte[] lastBlock = transform.TransformFinalBlock(inputBlock, 0, (int)(input.Length - position));
				DecryptBuffer.Write(lastBlock, 0, lastBlock.Length);
				data = DecryptBuffer;
				data.Position = 0;
				result = DecryptBuffer;
			}
			// Inflation reads the decrypted buffer when decryption ran, and otherwise reads
			// straight from the input stream.
			if ((flags & 0x08) != 0) {
				InflateBuffer.Position = 0;
				DeflateStream inflater = new DeflateStream(data, CompressionMode.Decompress);
				int bufferSize = 1000;
				byte[] buffer = new byte[bufferSize];
				int read;
				do {
					read = inflater.Read(buffer, 0, bufferSize);
					if (read > 0) {
						InflateBuffer.Write(buffer, 0, read);
					}
				} while (read >= bufferSize);
				result = InflateBuffer;
			}
			// With neither flag set, everything after the header is returned unchanged.
			if (result != null) {
				return result.ToArray();
			}
			byte[] raw = new byte[input.Length - input.Position];
			input.Read(raw, 0, raw.Length);
			return raw;
		}
	}
}
