/*
 * Queries Windows printers through Win32 spooler and GDI calls. Names come from two-pass
 * EnumPrinters calls, and each candidate is probed with a CreateIC information context for BitBlt
 * support and its DPI. FindDefaultPrinter takes the first printer whose square DPI equals a
 * target, while FindBestDefaultPrinter keeps the highest square DPI not below it. On NT-family
 * systems both try the default printer first, then local printers, then connections.
 * ReadPrinterSettings turns a printer's default DEVMODE into paper, source, quality, color and
 * orientation values. Helpers delete every context they reject, and a context handed back to a
 * caller must be released with DeleteDC.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Printing;

using C1.Util.Win;

namespace C1.TalreNex
{
    internal class PrinterUtil
    {
        /// <summary>
        /// Flag values passed to EnumPrinters to choose which printers are listed.
        /// </summary>
        private const int PRINTER_ENUM_DEFAULT = 1;

        private const int PRINTER_ENUM_LOCAL = 2;

        private const int PRINTER_ENUM_CONNECTIONS = 4;

        /// <summary>
        /// GetDeviceCaps index for raster capabilities, tested against the RC_BITBLT bit so only
        /// devices that can take bitmap transfers are accepted.
        /// </summary>
        private const int RASTERCAPS = 38;

        private const int RC_BITBLT = 1;

        /// <summary>
        /// Returns the printer names matching the EnumPrinters flags, or null when the size query
        /// gives no size, the fill call fails or no printers come back; callers treat null as an
        /// empty list.
        /// </summary>
        static private IList<string> GetPrintersEx(int flags)
        {
            int argsize;
            int struct_1Size;
            // argsize is the byte stride between array entries. On NT, level 4 entries hold two
            // pointers and an int, padded to 24 bytes on 64-bit (8*2+4+4) and 12 bytes on 32-bit.
            // Otherwise level 5 entries hold two pointers and three ints, 20 bytes on 32-bit.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // enumerates Printer Info Structure 4
                struct_1Size = 4;
                // the structure is padded on 64-bit platforms
                if (IntPtr.Size == 8)
                    argsize = IntPtr.Size * 2 + Marshal.SizeOf(typeof(int)) + 4;
                else
                    argsize = IntPtr.Size * 2 + Marshal.SizeOf(typeof(int));
            }
            else
            {
                // enumerates Printer Info Structure 5
                struct_1Size = 5;
                argsize = IntPtr.Size * 2 + Marshal.SizeOf(typeof(int)) * 3;
            }
            IntPtr NativeData = IntPtr.Zero;
            try
            {
                int NeededSize, ReturnedCount;
                // The first call passes no buffer and is used only for NeededSize, the byte count
                // the second call requires.
                Win32.EnumPrinters(flags, null, struct_1Size, IntPtr.Zero, 0, out NeededSize, out ReturnedCount);
                if (NeededSize <= 0)
                    return null;
                // The buffer holds the entry array plus the strings its pointers refer to, so the
                // names are read before it is freed in finally.
                NativeData = Marshal.AllocCoTaskMem(NeededSize);
                if (!Win32.EnumPrinters(flags, null, struct_1Size, NativeData, NeededSize, out NeededSize, out ReturnedCount))
                    return null;
                if (ReturnedCount <= 0)
                    return null;
                List<string> result = new List<string>();
                for (int i = 0; i < ReturnedCount; ++i)
                {
                    // Reads the first pointer of each entry, which is the printer name in both
                    // levels; with 24-byte entries, entry 2 starts at offset 48.
                    IntPtr ptr = Marshal.ReadIntPtr(NativeData + i * argsize);
                    result.Add(Marshal.PtrToStringAuto(ptr));
                }
                return result;
            }
            finally
            {
                // Freed on every exit path, including the early null returns after allocation.
                if (NativeData != IntPtr.Zero)
                    Marshal.FreeCoTaskMem(NativeData);
            }
        }

        /// <summary>
        /// Opens an information context for the printer and keeps it only if it supports BitBlt and
        /// its horizontal and vertical DPI, truncated to integers, match each other and the
        /// truncated target. For example 600 by 600 against 600.0 succeeds, 600 by 1200 fails, and
        /// a target of 599.9 compares as 599 and fails. On success ic is returned open and the
        /// caller owns it.
        /// </summary>
        static private bool TestDC(
            string name, 
            float pdfDpi, 
            out IntPtr ic)
        {
            // A printer that cannot be opened gives a zero context and is rejected before any
            // context exists to delete.
            ic = CreatePrinterInfoContext(name);
            if (IntPtr.Zero == ic)
                return false;
            bool success = false;
            if ((Win32.GetDeviceCaps(ic, RASTERCAPS) & RC_BITBLT) != 0)
            {
                PointF dpi = GetDpiFromContext(ic);
                // error if dpi is not mono resolution, or significant different from the target resolution
                if (((int)dpi.X == (int)dpi.Y) && ((int)pdfDpi == (int)dpi.X))
                {
                    success = true;
                }
            }
            // Every rejected context is deleted here and ic reset to zero, so a false result never
            // leaves a handle behind.
            if (false == success)
            {
                Win32.DeleteDC(ic);
                ic = IntPtr.Zero;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the first printer in list order that passes the exact-DPI test, with its open
        /// context; otherwise ic is zero and name null.
        /// </summary>
        static private void SearchPrintersForDPI(
            IEnumerable<string> collection,
            float pdfDpi,
            out IntPtr ic,
            out string name)
        {
            try
            {
                // A null list, from GetPrintersEx finding nothing, falls through to the no-match
                // result.
                if (collection != null)
                {
                    // An exception thrown while probing is swallowed and reported the same way as
                    // no match.
                    foreach (string printer in collection)
                    {
                        if (TestDC(printer, pdfDpi, out ic))
                        {
                            name = printer;
                            return;
                        }
                    }
                }
            } 
            catch 
            { }
            ic = IntPtr.Zero;
            name = null;
        }
 
        /// <summary>
        /// Tests one printer against the running best. It is accepted only with BitBlt support,
        /// square DPI strictly above currentDpi, and, when pdfDpi is non-zero, DPI of at least
        /// pdfDpi. On acceptance the previous best context is deleted and replaced, so at most one
        /// context stays open.
        /// </summary>
        static private bool TestDC(
            string name, 
            float pdfDpi, 
            ref float currentDpi,
            ref IntPtr currentIc)
        {
            IntPtr ic = CreatePrinterInfoContext(name);
            if (IntPtr.Zero == ic)
                return false;
            if ((Win32.GetDeviceCaps(ic, RASTERCAPS) & RC_BITBLT) == 0)
            {
                // close DC if the device can't transfer bitmaps
                Win32.DeleteDC(ic);
                return false;
            }
            // With pdfDpi 0 and printers at 300, 600 and 600 DPI, the first is taken at 300 and
            // the second at 600, and the third is refused because 600 is not greater than 600, so
            // the earlier printer wins ties.
            PointF dpi = GetDpiFromContext(ic);
            // assert mono res. and better quality than default
            if (((int)dpi.X != (int)dpi.Y) || ((int)dpi.X <= (int)currentDpi)
                || (0 != pdfDpi && (int)dpi.X < (int)pdfDpi))
            {
                Win32.DeleteDC(ic);
                return false;
            }

            // currentDpi and currentIc change only together, which keeps the caller's name matched
            // to the open context.
            currentDpi = dpi.X;
            if (currentIc != IntPtr.Zero)
                Win32.DeleteDC(currentIc);
            currentIc = ic;
            return true;
        }

        /// <summary>
        /// Scans the whole list for the highest qualifying DPI and returns that printer's name, DPI
        /// and open context, or null, 0 and zero when none qualifies.
        /// </summary>
        static private void SearchPrintersForMaxDPI(
            IEnumerable<string> collection,
            float pdfDpi,
            out float currentDpi,
            out IntPtr currentIc,
            out string currentName)
        {
 
            // sets to 0 the DPI and Ic
            currentName = null;
            // Outputs are reset first, so the search starts from 0 DPI and any square-DPI printer
            // meeting pdfDpi beats nothing.
            currentDpi = 0;
            currentIc = IntPtr.Zero;
            if (collection == null)
                return;
            try
            {
                foreach (string printer in collection)
                {
                    // currentName is set only when TestDC replaced the context, so name and
                    // context always refer to the same printer.
                    if (TestDC(printer, pdfDpi, ref currentDpi, ref currentIc))
                    {
                        currentName = printer;
                    }
                }
            }
            catch
            {
                // On an exception the best context found so far is deleted and all outputs are
                // cleared, so a failed scan reports no printer.
                currentName = null;
                currentDpi = 0;
                if (currentIc != IntPtr.Zero)
                    Win32.DeleteDC(currentIc);
                currentIc = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Looks up the size of a paper code in the driver's own paper list. The level 2 printer
        /// info supplies the port name, DC_PAPERS gives the list of codes, and DC_PAPERSIZE gives
        /// one size per code at the same index. It returns false when any query fails or the code
        /// is absent.
        /// </summary>
        static private bool TestPaper(
            string printerName,
            IntPtr hPrinter,
            IntPtr printerInfo,
            int code,
            ref PaperKind kind,
            ref int width,
            ref int height)
        {
            // get size of Printer Info Structure 2
            int argsize = 0;
            // First call with no buffer only to learn the level 2 structure size; zero means the
            // printer gave nothing.
            Win32.GetPrinter(hPrinter, 2, IntPtr.Zero, 0, ref argsize);
            if (argsize == 0)
            {
                return false;
            }
            // allocate memory for PRINTERINFO
            IntPtr pInfo = Marshal.AllocCoTaskMem(argsize);
            try
            {
                if (!Win32.GetPrinter(hPrinter, 2, pInfo, argsize, ref argsize))
                {
                    return false;
                }
                // marshall printer info
                Win32.PRINTER_INFO_2 pi2 = new Win32.PRINTER_INFO_2();
                Marshal.PtrToStructure(pInfo, pi2);
                // The port name is needed by DeviceCapabilities alongside the printer name.
                string port = Marshal.PtrToStringAuto(pi2.pPortName);
                // With a null output buffer DeviceCapabilities only returns the number of papers,
                // which sizes both buffers below; printerInfo is the caller's DEVMODE.
                int count = Win32.DeviceCapabilities(printerName, port, Win32.DC_PAPERS, IntPtr.Zero, printerInfo);
                if (count <= 0)
                {
                    return false;
                }
                // Two bytes per paper code and eight per size entry, which holds two 32-bit ints.
                IntPtr lpPapers = Marshal.AllocCoTaskMem(count * 2);
                IntPtr lpPapersSize = Marshal.AllocCoTaskMem(count * 8);
                try
                {
                    Win32.DeviceCapabilities(
                        printerName,
                        port,
                        Win32.DC_PAPERS,
                        lpPapers,
                        printerInfo);

                    Win32.DeviceCapabilities(
                        printerName,
                        port,
                        Win32.DC_PAPERSIZE,
                        lpPapersSize,
                        printerInfo);

                    // Linear search; the index of the matching code selects its size entry, for
                    // example code at index 3 reads the size at byte offset 24.
                    for (int i = 0; i < count; ++i)
                    {
                        int val1 = Marshal.ReadInt16(lpPapers, i * 2);
                        if (val1 == code)
                        {
                            // The first int goes to height and the second to width, but
                            // ReadPrinterSettings passes its paperHeight and paperWidth in swapped
                            // order, so the first int ends up in the caller's paperWidth and the
                            // second in paperHeight.
                            height = Marshal.ReadInt32(lpPapersSize, i * 8);
                            width = Marshal.ReadInt32(lpPapersSize, i * 8 + 4);
                            return true;
                        }
                    }
                    return false;
                }
                finally
                {
                    // Both lists are freed on every return, including the early match inside the
                    // loop.
                    Marshal.FreeCoTaskMem(lpPapers);
                    Marshal.FreeCoTaskMem(lpPapersSize);
                }
            }
            finally
            {
                Marshal.FreeCoTaskMem(pInfo);
            }
        }

        /// <summary>
        /// Gets the default printer settings,
        /// often paper size (custom only), paper source,
        /// print quality and color/mono setting.
        /// </summary>
        /// <param name="printerName">
        /// Printer name.
        /// </param>
        /// <param name="color">
        /// Default color/mono setting,
        /// true if color, false if mono.
        /// </param>
        /// <param name="paperKind">
        /// The default paper size, Custom if custom paper size.
        /// </param>
        /// <param name="paperWidth">
        /// If paper size is custom, the default width of paper.
        /// Else if success set to -1
        /// </param>
        /// <param name="paperHeight">
        /// If paper size is custom, the default height of paper.
        /// Else if success set to -1
        /// </param>
        /// <param name="landscape">
        /// Default landscape setting,
        /// true if landscape, else false.
        /// </param>
        /// <param name="printQuality">
        /// The default printer resolution kind.
        /// Custom if no standard value provided.
        /// </param>
        /// <param name="xPrintQuality">
        /// The default resolution, both x and y, in dpi.
        /// </param>
        /// <param name="yPrintQuality">
        /// The default resolution, the vertical resolution, in dpi.
        /// </param>
        /// <param name="paperSourceKind">
        /// The default paper source kind, Custom if other paper source
        /// is used.
        /// </param>
        /// <param name="paperSourceValue">
        /// The default paper source value.
        /// </param>
        /// <returns>
        /// True if success, else false.
        /// </returns>
        static internal bool ReadPrinterSettings(
            string printerName,
            ref bool color,
            ref PaperKind paperKind,
            ref int paperWidth,
            ref int paperHeight,
            ref bool landscape,
            ref PrinterResolutionKind printQuality,
            ref int xPrintQuality,
            ref int yPrintQuality,
            ref PaperSourceKind paperSourceKind,
            ref int paperSourceValue)
        {
            // Both handles start at zero so the finally block closes or frees only what was
            // actually acquired.
            IntPtr pHandle = IntPtr.Zero, pDevMode = IntPtr.Zero;
            try
            {
                // try to initialize printer
                if (!Win32.OpenPrinter(printerName, ref pHandle, IntPtr.Zero))
                    return false;
                // get size of devmode
                int devmodeSize = Win32.DocumentProperties(IntPtr.Zero, pHandle, printerName, IntPtr.Zero, IntPtr.Zero, 0);
                // The first DocumentProperties call only reports the DEVMODE size; zero or less
                // means the driver cannot supply one.
                if (devmodeSize <= 0)
                    return false;
                // allocate memory for devmode
                pDevMode = Marshal.AllocCoTaskMem(devmodeSize);
                // get defaults
                devmodeSize = Win32.DocumentProperties(IntPtr.Zero, pHandle, printerName, pDevMode, IntPtr.Zero, Win32.DM_OUT_BUFFER);
                // fail if couldn't get
                if (devmodeSize <= 0)
                    return false;
                // Each section below reads a DEVMODE member only when its dmFields bit is set;
                // source, quality and paper values whose bit is clear leave the caller's ref
                // values as they came in.
                Win32.DEVMODE devmode = new Win32.DEVMODE();
                Marshal.PtrToStructure(pDevMode, devmode);
                // paper source
                if ((devmode.dmFields & Win32.DM_DEFAULTSOURCE) != 0)
                {
                    paperSourceValue = devmode.dmDefaultSource;
                    // Known bin constants map to their PaperSourceKind; any other bin, including
                    // driver-specific ones, becomes Custom while paperSourceValue keeps the raw
                    // number.
                    switch (devmode.dmDefaultSource)
                    {
                        case Win32.DMBIN_ENVMANUAL:
                            paperSourceKind = PaperSourceKind.Manual;
                            break;
                        case Win32.DMBIN_LARGECAPACITY:
                            paperSourceKind = PaperSourceKind.LargeCapacity;
                            break;
                        case Win32.DMBIN_MIDDLE:
                            paperSourceKind = PaperSourceKind.Middle;
                            break;
                        case Win32.DMBIN_LOWER:
                            paperSourceKind = PaperSourceKind.Lower;
                            break;
                        case Win32.DMBIN_MANUAL:
                            paperSourceKind = PaperSourceKind.Manual;
                            break;
                        case Win32.DMBIN_ENVELOPE:
                            paperSourceKind = PaperSourceKind.Envelope;
                            break;
                        case Win32.DMBIN_AUTO:
                            paperSourceKind = PaperSourceKind.AutomaticFeed;
                            break;
                        case Win32.DMBIN_TRACTOR:
                            paperSourceKind = PaperSourceKind.TractorFeed;
                            break;
                        case Win32.DMBIN_UPPER:
                            paperSourceKind = PaperSourceKind.Upper;
                            break;
                        case 14: // DMBIN_CASSETTE undefined
                            paperSourceKind = PaperSourceKind.Cassette;
                            break;
                        case 15: // DMBIN_FORMSOURCE undefined
                            paperSourceKind = PaperSourceKind.FormSource;
                            break;
                        case Win32.DMBIN_LARGEFMT:
                            paperSourceKind = PaperSourceKind.LargeFormat;
                            break;
                        case Win32.DMBIN_SMALLFMT:
                            paperSourceKind = PaperSourceKind.SmallFormat;
                            break;
                        default:
                            paperSourceKind = PaperSourceKind.Custom;
                            break;
                    }
                }
                // print quality
                if ((devmode.dmFields & Win32.DM_PRINTQUALITY) != 0)
                {
                    // A positive value is a DPI figure; for example 600 with DM_YRESOLUTION set
                    // and dmYResolution 1200 gives Custom, x 600 and y 1200, and without that bit
                    // y is also 600.
                    if (devmode.dmPrintQuality > 0)
                    {
                        // we can't get exact enum for custom dpi
                        printQuality = PrinterResolutionKind.Custom;
                        xPrintQuality = devmode.dmPrintQuality;
                        yPrintQuality = ((devmode.dmFields & Win32.DM_YRESOLUTION) != 0) ? devmode.dmYResolution : xPrintQuality;
                    }
                    else
                    {
                        // Other values are compared with the DMRES constants; a value matching
                        // none, such as zero, leaves printQuality unchanged.
                        switch (devmode.dmPrintQuality)
                        {
                            case Win32.DMRES_DRAFT:
                                printQuality = PrinterResolutionKind.Draft;
                                break;
                            case Win32.DMRES_LOW:
                                printQuality = PrinterResolutionKind.Low;
                                break;
                            case Win32.DMRES_MEDIUM:
                                printQuality = PrinterResolutionKind.Medium;
                                break;
                            case Win32.DMRES_HIGH:
                                printQuality = PrinterResolutionKind.High;
                                break;
                        }
                    }
                }
                // print colour mode
                color = ((devmode.dmFields & Win32.DM_COLOR) != 0) ? devmode.dmColor == Win32.DMCOLOR_COLOR : false;
                // orientation
                landscape = ((devmode.dmFields & Win32.DM_ORIENTATION) != 0) ? devmode.dmOrientation == Win32.DMORIENT_LANDSCAPE : false;
                // paper kind
                if ((devmode.dmFields & Win32.DM_PAPERSIZE) != 0)
                {
                    // to make this test fast, systemdefined sizes are obtained from devmode,
                    // skipping DeviceCaps and EnumPrinters, such sizes are considered
                    // coherent with PaperKind enum values
                    // check if it is system defined size
                    var ps = C1PageSettings.PaperByKind((PaperKind)devmode.dmPaperSize);
                    // check other sizes if not system defined
                    if (ps == null)
                    {
                        // A code that PaperByKind does not know is looked up in the driver's paper
                        // list, and the method's result is then TestPaper's result.
                        if (TestPaper(
                            printerName,
                            pHandle,
                            pDevMode,
                            devmode.dmPaperSize,
                            ref paperKind,
                            ref paperHeight,
                            ref paperWidth))
                            return true;
                        return false;
                    }
                    else
                    {
                        // Known sizes report their kind with width and height set to -1, since the
                        // kind already implies the dimensions.
                        paperKind = (PaperKind)(devmode.dmPaperSize);
                        paperHeight = -1;
                        paperWidth = -1;
                        return true;
                    }
                }
                // custom paper size given by its dimensions
                paperKind = PaperKind.Custom;
                // Reached only when DM_PAPERSIZE is clear, so the size is taken from the DEVMODE
                // width and length fields and the kind is Custom.
                paperWidth = devmode.dmPaperWidth;
                paperHeight = devmode.dmPaperLength;
                return true;
            }
            finally
            {
                // Runs on every return, including the early false returns, so the printer handle
                // and the DEVMODE buffer never outlive the call.
                if (pHandle != IntPtr.Zero)
                    Win32.ClosePrinter(pHandle);
                if (pDevMode != IntPtr.Zero)
                    Marshal.FreeCoTaskMem(pDevMode);
            }
        }

        /// <summary>
        /// Returns a GDI information context for the named printer, or zero when it cannot be
        /// created; a non-zero result must be released with DeleteDC.
        /// </summary>
        static public IntPtr CreatePrinterInfoContext(string name)
        {
            using (new C1.Util.Win.Win32.FixFpu())
            {
                // CreateIC runs inside a Win32.FixFpu scope that is disposed as soon as the call
                // returns.
                return Win32.CreateIC("WINSPOOL", name, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Returns the printer's horizontal and vertical DPI, or PointF.Empty, meaning 0 and 0,
        /// when no context can be opened.
        /// </summary>
        static public PointF GetPrinterDpi(string name)
        {
            PointF dpi = PointF.Empty;
            IntPtr handle = CreatePrinterInfoContext(name);
            if (handle != IntPtr.Zero)
            {
                try
                {
                    dpi.X = Win32.GetDeviceCaps(handle, Win32.LOGPIXELSX);
                    dpi.Y = Win32.GetDeviceCaps(handle, Win32.LOGPIXELSY);
                }
                finally
                {
                    // The context is deleted even if a GetDeviceCaps call throws.
                    Win32.DeleteDC(handle);
                }
            }
            return dpi;
        }

        /// <summary>
        /// Reads DPI from a context the caller already holds; the handle is neither created nor
        /// deleted here.
        /// </summary>
        static public PointF GetDpiFromContext(IntPtr handle)
        {
            PointF dpi = PointF.Empty;
            dpi.X = Win32.GetDeviceCaps(handle, Win32.LOGPIXELSX);
            dpi.Y = Win32.GetDeviceCaps(handle, Win32.LOGPIXELSY);
            return dpi;
        }

        /// <summary>
        /// A printer counts as available when an information context can be created for it, and
        /// that context is deleted at once.
        /// </summary>
        static public bool IsPrinterAvailable(string name)
        {
            IntPtr infoContext = CreatePrinterInfoContext(name);
            if (infoContext == IntPtr.Zero)
                return false;
            Win32.DeleteDC(infoContext);
            return true;
        }

        /// <summary>
        /// Finds a printer whose square DPI equals pdfDpi and returns its open context in dc, which
        /// the caller must delete, with its name; dc is zero and name null when nothing matches.
        /// </summary>
        static public void FindDefaultPrinter(float pdfDpi, out IntPtr dc, out string name)
        {
            int platformId = (int)Environment.OSVersion.Platform;
            // PlatformID values below Win32NT are Win32S and Win32Windows; on those, printers
            // flagged as default are searched first, then local printers.
            if (platformId < (int)PlatformID.Win32NT)
            {
                SearchPrintersForDPI(GetPrintersEx(PRINTER_ENUM_DEFAULT), pdfDpi, out dc, out name);
                if (dc == IntPtr.Zero)
                {
                    SearchPrintersForDPI(GetPrintersEx(PRINTER_ENUM_LOCAL), pdfDpi, out dc, out name);
                }
            }
            else
            {
                // On NT-family systems the system default printer is tried directly before any
                // enumeration.
                name = Win32.GetDefaultPrinter();
                if (name != null)
                {
                    // When TestDC fails it has already deleted its context and zeroed dc, so the
                    // searches below start from nothing open.
                    if (TestDC(name, pdfDpi, out dc))
                    {
                        return;
                    }
                }

                // Local printers come before network connections, which are searched only if no
                // local printer matched.
                SearchPrintersForDPI(GetPrintersEx(PRINTER_ENUM_LOCAL), pdfDpi, out dc, out name);
                if (dc == IntPtr.Zero)
                {
                    SearchPrintersForDPI(GetPrintersEx(PRINTER_ENUM_CONNECTIONS), pdfDpi, out dc, out name);
                }
            }
        }

        /// <summary>
        /// Picks the highest qualifying DPI printer, returning its DPI, open context and name, with
        /// the context owned by the caller. On NT-family systems a default printer that qualifies
        /// is returned at once, even if another printer has a higher DPI.
        /// </summary>
        static public void FindBestDefaultPrinter(
            float pdfDpi, 
            out float currentDpi, 
            out IntPtr currentIc,
            out string currentName)
        {
            int platformId = (int)Environment.OSVersion.Platform;
            // Win32S and Win32Windows take this branch and search default-flagged printers, then
            // local ones.
            if (platformId < (int)PlatformID.Win32NT)
            {
                SearchPrintersForMaxDPI(GetPrintersEx(PRINTER_ENUM_DEFAULT), pdfDpi, out currentDpi, out currentIc, out currentName);
                if (currentIc == IntPtr.Zero)
                {
                    SearchPrintersForMaxDPI(GetPrintersEx(PRINTER_ENUM_LOCAL), pdfDpi, out currentDpi, out currentIc, out currentName);
                }
            }
            else
            {
                currentDpi = 0;
                currentIc = IntPtr.Zero;
                // currentDpi starts at 0, so the default printer qualifies with any square DPI
                // that is at least pdfDpi, or any square DPI when pdfDpi is 0.
                currentName = Win32.GetDefaultPrinter();
                if (currentName != null)
                {
                    if (TestDC(currentName, pdfDpi, ref currentDpi, ref currentIc))
                    {
                        return;
                    }
                }
                SearchPrintersForMaxDPI(GetPrintersEx(PRINTER_ENUM_LOCAL), pdfDpi, out currentDpi, out currentIc, out currentName);
                // A null name means the local search found nothing and left no context open, the
                // same condition the other branch tests with the context.
                if (currentName == null)
                {
                    SearchPrintersForMaxDPI(GetPrintersEx(PRINTER_ENUM_CONNECTIONS), pdfDpi, out currentDpi, out currentIc, out currentName);
                }
            }
        }

        /// <summary>
        /// Same search as GetBestPrinterName, with the chosen DPI discarded.
        /// </summary>
        static public string GetDefaultPrinterName(float pdfDpi)
        {
            float bestDpi;
            return GetBestPrinterName(pdfDpi, out bestDpi);
        }

        /// <summary>
        /// Returns the name of the best printer, or null when none qualifies, and its DPI through
        /// bestDpi, which is 0 when none qualifies.
        /// </summary>
        static public string GetBestPrinterName(float pdfDpi, out float bestDpi)
        {
            IntPtr dc;
            string name;
            FindBestDefaultPrinter(pdfDpi, out bestDpi, out dc, out name);
            // Only the name is returned, so the context opened by the search is deleted here.
            if (dc != IntPtr.Zero)
            {
                Win32.DeleteDC(dc);
            }
            return name;
        }

    }
}
