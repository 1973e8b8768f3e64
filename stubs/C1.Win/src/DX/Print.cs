// Stand-in for the Direct2D/XPS print pieces of C1.Util.DX (the vendor's renderer): Windows' print
// spooler and XPS package targets don't exist here, so no package target is made and callers take
// their "cannot print" path; the command list records nothing.
using System;

namespace C1.Util.DX.Storage
{
    /// <summary>A .NET stream offered to COM as a stream.</summary>
    public class ComStreamProxy : ComObject
    {
        public ComStreamProxy(System.IO.Stream stream)
        {
            Stream = stream;
        }

        public System.IO.Stream Stream { get; private set; }
    }

    public static class ComStreamShadow
    {
        /// <summary>The COM pointer of the proxy: none, as no COM stream is made here.</summary>
        public static IntPtr ToIntPtr(ComStreamProxy proxy)
        {
            return IntPtr.Zero;
        }
    }
}

namespace C1.Util.DX.DXGI
{
    public class PrintDocumentPackageTargetFactory : ComObject
    {
        public static PrintDocumentPackageTargetFactory Create()
        {
            return new PrintDocumentPackageTargetFactory();
        }

        /// <summary>The package target of a print job: null, there is no print spooler here.</summary>
        public PrintDocumentPackageTarget CreateDocumentPackageTargetForPrintJob(string printerName, string jobName, IntPtr outputStream, Storage.ComStream printTicket)
        {
            return null;
        }
    }

    public class PrintDocumentPackageTarget : ComObject
    {
        public IntPtr NativePointer
        {
            get { return IntPtr.Zero; }
        }

        public Guid[] GetPackageTargetTypes()
        {
            return new Guid[0];
        }
    }
}

namespace C1.Util.DX.Direct2D
{
    public enum PrintFontSubsetMode
    {
        Default = 0,
        EachPage = 1,
        None = 2,
    }

    public enum ColorSpace
    {
        Custom = 0,
        SRgb = 1,
        ScRgb = 2,
    }

    public class PrintControlProperties
    {
        public PrintFontSubsetMode FontSubset { get; set; }

        public float RasterDPI { get; set; }

        public ColorSpace ColorSpace { get; set; }
    }

    /// <summary>Drawing recorded for later playback (here: for a print control).</summary>
    public class CommandList : ComObject
    {
        public static CommandList Create(DeviceContext context)
        {
            return new CommandList();
        }

        public bool IsClosed { get; private set; }

        public void Close()
        {
            IsClosed = true;
        }
    }

    public partial class DeviceContext
    {
        /// <summary>Records the drawing into the command list: nothing is drawn on a surface. (Generic, so that
        /// SetTarget(null) still means no bitmap.)</summary>
        public void SetTarget<T>(T commandList) where T : CommandList
        {
            SetTarget((Bitmap1)null);
        }
    }

    /// <summary>Sends pages to a package target: there is none here, so none is made.</summary>
    public class PrintControl : ComObject
    {
        public static PrintControl Create(Device device, WIC.ImagingFactory imagingFactory, IntPtr packageTarget, PrintControlProperties properties)
        {
            return packageTarget == IntPtr.Zero ? null : new PrintControl();
        }

        public void AddPage(CommandList commandList, Size2F pageSize)
        {
        }

        public void Close()
        {
        }
    }
}
