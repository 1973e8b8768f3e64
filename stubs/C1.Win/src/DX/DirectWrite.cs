// Stand-in for the DirectWrite wrappers of C1.Util.DX (the vendor's renderer): the types that the parts name. Text is
// measured and drawn with GDI+ here, so no DirectWrite factory or font face is ever made.
using System;

namespace C1.Util.DX.DirectWrite
{
    public class Factory : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class FontFace : IDisposable
    {
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
