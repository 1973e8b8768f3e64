/*
 * Turns an embedded resource stream into a byte array, undoing DES encryption, deflate
 * compression, or both, as a header flag byte asks. Callers go through Decode(Stream), which holds
 * syncRoot because every decode writes into the two shared static MemoryStreams. The object
 * overload does the actual work and asks GetPublicKeyToken for a key when the stream carries none.
 * When both flags are set, the decrypted output feeds the inflate step, and whichever buffer was
 * filled last becomes the result.
 */
namespace A;

using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;

internal sealed class ResourceStreamDecoder
{
  /// <summary>
  /// Guards the two shared buffers below; only Decode(Stream) takes this lock.
  /// </summary>
  private static readonly object syncRoot;
  /// <summary>
  /// Reused by every call and cleared with SetLength(0) before each use, so its contents are only
  /// valid until the next decode.
  /// </summary>
  private static readonly MemoryStream decryptBuffer;
  private static readonly MemoryStream inflateBuffer;

  static ResourceStreamDecoder()
  {
    ResourceStreamDecoder.decryptBuffer = (MemoryStream) null;
    ResourceStreamDecoder.inflateBuffer = (MemoryStream) null;
    ResourceStreamDecoder.decryptBuffer = new MemoryStream(0);
    ResourceStreamDecoder.inflateBuffer = new MemoryStream(0);
    ResourceStreamDecoder.syncRoot = new object();
  }

  /// <summary>
  /// Returns the 16 hex digits after the token marker in the assembly's full name as 8 bytes, or
  /// null when the name has no token, the token is null, or parsing throws.
  /// </summary>
  private static byte[] GetPublicKeyToken(Assembly assembly)
  {
    try
    {
      string fullName = assembly.FullName;
      int startIndex = fullName.IndexOf("PublicKeyToken=");
      if (startIndex < 0)
      {
        startIndex = fullName.IndexOf("publickeytoken=");
        if (startIndex < 0)
          return (byte[]) null;
      }
      // 15 is the length of the marker text, so index points at the first character of the token.
      int index = startIndex + 15;
      if (fullName[index] == 'n' || fullName[index] == 'N')
        return (byte[]) null;
      long token = long.Parse(fullName.Substring(index, 16), NumberStyles.HexNumber);
      byte[] bytes = BitConverter.GetBytes(token);
      // BitConverter yields little-endian bytes on common machines, so reversing restores the
      // order in which the hex digits were written.
      Array.Reverse((Array) bytes);
      return bytes;
    }
    catch
    {
    }
    return (byte[]) null;
  }

  internal static byte[] Decode(Stream stream)
  {
    lock (ResourceStreamDecoder.syncRoot)
      return ResourceStreamDecoder.Decode(97L, (object) stream);
  }

  /// <summary>
  /// Tries the locking overload first and, if that throws, calls the worker overload directly;
  /// version is never read.
  /// </summary>
  internal static byte[] Decode(long version, Stream stream)
  {
    try
    {
      return ResourceStreamDecoder.Decode(stream);
    }
    catch
    {
      return ResourceStreamDecoder.Decode(97L, (object) stream);
    }
  }

  internal static byte[] Decode(long version, object source)
  {
    Stream input = source as Stream;
    Stream current = input;
    MemoryStream result = (MemoryStream) null;
    // Skips three header bytes; the fourth holds the flags, stored inverted. For example, a stored
    // 0xF5 becomes 0xFF0A after the complement, so bits 2 and 8 are both set and the data is
    // decrypted and then inflated.
    for (int index = 1; index < 4; ++index)
      input.ReadByte();
    ushort flags = (ushort) input.ReadByte();
    flags = (ushort) ~flags;
    if (((int) flags & 2) != 0)
    {
      DESCryptoServiceProvider cryptoServiceProvider = new DESCryptoServiceProvider();
      byte[] iv = new byte[8];
      input.Read(iv, 0, 8);
      cryptoServiceProvider.IV = iv;
      byte[] key = new byte[8];
      input.Read(key, 0, 8);
      // When the key field has no nonzero byte, the calling assembly's public key token is used as
      // the key instead.
      bool keyIsEmpty = true;
      foreach (byte value in key)
      {
        if ((int) value != 0)
        {
          keyIsEmpty = false;
          break;
        }
      }
      if (keyIsEmpty)
        key = ResourceStreamDecoder.GetPublicKeyToken(Assembly.GetCallingAssembly());
      cryptoServiceProvider.Key = key;
      ResourceStreamDecoder.decryptBuffer.SetLength(0L);
      ICryptoTransform cryptoTransform = cryptoServiceProvider.CreateDecryptor();
      int inputBlockSize = cryptoTransform.InputBlockSize;
      byte[] outputBuffer = new byte[cryptoTransform.OutputBlockSize];
      byte[] inputBuffer = new byte[cryptoTransform.InputBlockSize];
      int position = (int) input.Position;
      // Strict less-than leaves the last block, even a full one, for TransformFinalBlock, which
      // strips padding. With 8-byte blocks and 24 bytes left, two blocks go through this loop and
      // the last 8 go to the final call.
      while ((long) (position + inputBlockSize) < input.Length)
      {
        input.Read(inputBuffer, 0, inputBlockSize);
        int count = cryptoTransform.TransformBlock(inputBuffer, 0, inputBlockSize, outputBuffer, 0);
        ResourceStreamDecoder.decryptBuffer.Write(outputBuffer, 0, count);
        position += inputBlockSize;
      }
      input.Read(inputBuffer, 0, (int) (input.Length - (long) position));
      byte[] finalBlock = cryptoTransform.TransformFinalBlock(inputBuffer, 0, (int) (input.Length - (long) position));
      ResourceStreamDecoder.decryptBuffer.Write(finalBlock, 0, finalBlock.Length);
      current = (Stream) ResourceStreamDecoder.decryptBuffer;
      // Rewinds the buffer so the inflate step reads the decrypted bytes from the start.
      current.Position = 0L;
      result = ResourceStreamDecoder.decryptBuffer;
    }
    if (((int) flags & 8) != 0)
    {
      ResourceStreamDecoder.inflateBuffer.SetLength(0L);
      DeflateStream deflateStream = new DeflateStream(current, CompressionMode.Decompress);
      byte[] buffer = new byte[1000];
      int count;
      // A read shorter than 1000 bytes ends the loop, and that last chunk is written after it.
      while ((count = deflateStream.Read(buffer, 0, 1000)) >= 1000)
      {
        if (count > 0)
          ResourceStreamDecoder.inflateBuffer.Write(buffer, 0, count);
      }
      if (count > 0)
        ResourceStreamDecoder.inflateBuffer.Write(buffer, 0, count);
      result = ResourceStreamDecoder.inflateBuffer;
    }
    // ToArray copies the shared buffer, so the returned array stays valid after later calls reuse
    // the buffer.
    if (result != null)
      return result.ToArray();
    // With neither flag set, the rest of the input after the four header bytes is returned
    // unchanged.
    byte[] remaining = new byte[input.Length - input.Position];
    input.Read(remaining, 0, remaining.Length);
    return remaining;
  }
}
