// Stand-in for the base pieces of C1.Util.DX (the vendor's DirectX wrappers): a disposable wrapped object, the
// helpers that C1Bitmap calls, a call result and integer rectangle and size. No COM object is ever made here.
using System;
using System.Runtime.InteropServices;

namespace C1.Util.DX
{
    /// <summary>Base of the wrapped objects; each frees what it holds on Dispose.</summary>
    public class ComObject : IDisposable
    {
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            if (!IsDisposed)
            {
                Dispose(true);
                IsDisposed = true;
            }
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public static partial class DXUtil
    {
        public static void Dispose<T>(ref T obj) where T : class, IDisposable
        {
            if (obj != null)
            {
                obj.Dispose();
                obj = null;
            }
        }

        public static void CopyMemory(IntPtr dst, IntPtr src, int count)
        {
            if (count <= 0)
            {
                return;
            }
            byte[] buffer = new byte[count];
            Marshal.Copy(src, buffer, 0, count);
            Marshal.Copy(buffer, 0, dst, count);
        }
    }

    /// <summary>Result of a call that may fail without an exception.</summary>
    public struct Result
    {
        public Result(bool success)
        {
            Success = success;
        }

        public bool Success { get; private set; }
    }

    public struct Size2L
    {
        public Size2L(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; set; }

        public int Height { get; set; }
    }

    /// <summary>Integer rectangle by its edges.</summary>
    /// <summary>A rectangle in whole pixels: position and size.</summary>
    public struct RectL
    {
        public static readonly RectL Empty = new RectL();

        public RectL(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public RectL(int width, int height)
            : this(0, 0, width, height)
        {
        }

        public int X { get; set; }

        public int Y { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>The left edge; moving it keeps the opposite edge.</summary>
        public int Left
        {
            get { return X; }
            set { Width += X - value; X = value; }
        }

        /// <summary>The top edge; moving it keeps the opposite edge.</summary>
        public int Top
        {
            get { return Y; }
            set { Height += Y - value; Y = value; }
        }

        public int Right
        {
            get { return X + Width; }
            set { Width = value - X; }
        }

        public int Bottom
        {
            get { return Y + Height; }
            set { Height = value - Y; }
        }

        public bool HasSpace
        {
            get { return Width > 0 && Height > 0; }
        }

        /// <summary>Gets whether the rectangle holds the whole of the other one.</summary>
        public bool Contains(RectL other)
        {
            return other.X >= X && other.Y >= Y && other.Right <= Right && other.Bottom <= Bottom;
        }

        public bool IntersectsWith(RectL other)
        {
            return other.X < Right && X < other.Right && other.Y < Bottom && Y < other.Bottom;
        }
    }
}

namespace C1.Util.DX.Storage
{
    /// <summary>A .NET stream handed to the wrappers where they take a COM stream.</summary>
    public class ComStream : ComObject
    {
        public ComStream(System.IO.Stream stream)
        {
            Stream = stream;
        }

        /// <summary>Wraps a native COM stream (its pointer); it has no .NET stream.</summary>
        public ComStream(IntPtr nativePointer)
        {
            NativePointer = nativePointer;
        }

        public System.IO.Stream Stream { get; private set; }

        public IntPtr NativePointer { get; private set; }
    }
}
