/*
 * Reads one raster layer from a set of SDTS-style DDF modules and, separately, gives a
 * shapefile-style stream its header and byte-order helpers. DRAROVEL_SDTSRasterReader.Open must
 * run first: it walks the LDEF, RSDF, DDSH and optional DDOM modules to fill the size, origin,
 * format and value-range fields, and then leaves the layer's own module open in oDDFModule.
 * GetBlock then reads that module one row at a time, with GetRasterType deciding how many bytes
 * each cell takes. DRAROVEL_FileSHPInternal mixes big-endian integers and doubles, swapped here by
 * hand, with little-endian ones passed straight to the base stream, and ReadHeader and WriteHeader
 * use both orders in a fixed layout.
 */
#region Related units
using System;

using LorlaRel.RTL;
#endregion

namespace LorlaRel.RENNORIX
{
    public class DRAROVEL_SDTSRasterReader : DRAROVEL_ObjectDisposable
    {

        /// <summary>
        /// Kept open after a successful Open and read in sequence by GetBlock, so the read position
        /// carries over from one GetBlock call to the next.
        /// </summary>
        internal DRAROVEL_DDFModule oDDFModule;
        internal string szModule;
        internal int nXSize;
        internal int nYSize;
        internal int nBlockXSize;
        internal int nBlockYSize;
        /// <summary>
        /// First column and row numbers from the LDEF record; GetBlock adds nYStart to the
        /// requested row before matching a record's ROWI.
        /// </summary>
        internal int nXStart;
        internal int nYStart;
        /// <summary>
        /// Six numbers filled by Open: [0] and [3] are the X and Y origin, [1] the cell width and
        /// [5] the negated cell height, while [2] and [4] stay 0. The array stays null until Open
        /// reaches the RSDF step.
        /// </summary>
        internal double[] adfTransform;
        internal double dfMin;
        internal double dfMax;
        internal double dfFill;
        internal double dfVoid;
        protected internal string szINTR; // CE-center, TL
        protected internal string szFMT; // I,BI8,BUI8,BI16,BUI16,BI32,BUI32,BFP32,R
        protected internal string szUNITS; // METERS
        protected internal string szLabel;

        /// <summary>
        /// FreeObject takes a ref object, so the field goes through a local object and whatever
        /// comes back is cast into the field again before the base teardown runs.
        /// </summary>
        protected internal override void doDestroy()
        {
            object aFree = this.oDDFModule;
            LorlaRel.RTL.__Global.FreeObject(ref aFree);
            this.oDDFModule = (DRAROVEL_DDFModule)(aFree);
            base.doDestroy();
        }

        /// <summary>
        /// Sizes start at zero and szINTR at "CE", so a reader whose Open failed early still gives
        /// zero sizes and the centre rule.
        /// </summary>
        public DRAROVEL_SDTSRasterReader()
        {
            this.oDDFModule = new DRAROVEL_DDFModule();
            this.nXSize = 0;
            this.nYSize = 0;
            this.nBlockXSize = 0;
            this.nBlockYSize = 0;
            this.nXStart = 0;
            this.nYStart = 0;
            this.szINTR = "CE";
        }

        /// <summary>
        /// Returns false as soon as a required module path is empty, a module fails to open, or no
        /// matching record is found. Fields set before that point keep their new values. Each
        /// helper module is freed in its finally block, even on an early return. DDOM is the only
        /// optional module.
        /// </summary>
        public bool Open(DRAROVEL_SDTS_CATD _poCATD,
                              DRAROVEL_SDTS_IREF _poIREF,
                              string _pszModule)
        {
            DRAROVEL_SDTSRasterReader oSelf = this;
            DRAROVEL_DDFModule oDDFM;
            DRAROVEL_DDFRecord oDDFR;
            int nRCID;
            DRAROVEL_DDFModule oDDFM2;
            double[] pdfSomX = null;
            double[] pdfSomY = null;
            double[] pdfVal = null;
            oSelf.szModule = _pszModule;
            string psz;
            DRAROVEL_DDFModule oDDFM22;
            bool ___rtnValue = default;

            // open LDEF module

            if (LorlaRel.RTL.__Global.IsStringEmpty(_poCATD.GetModuleFilePath("LDEF")))
            {
                ___rtnValue = false;

                return ___rtnValue;
            }

            oDDFM = new DRAROVEL_DDFModule();
            try
            {
                if (!oDDFM.Open(_poCATD.GetModuleFilePath("LDEF")))
                {
                    ___rtnValue = false;

                    return ___rtnValue;
                }
                oDDFR = oDDFM.ReadRecord();
                // Linear scan, where the first record that matches wins; if the scan reaches the
                // end, ReadRecord returns null and the method fails.
                while (oDDFR != null)
                {
                    if (oDDFR.GetStringSubfield("LDEF", 0, "CMNM", 0) == oSelf.szModule)
                    {
                        break;
                    }
                    oDDFR = oDDFM.ReadRecord();
                }
                if (oDDFR == null)
                {
                    ___rtnValue = false;

                    return ___rtnValue;
                }

                // Collect LDEF stuff
                oSelf.nXSize = oDDFR.GetIntSubfield("LDEF", 0, "NCOL", 0);
                oSelf.nYSize = oDDFR.GetIntSubfield("LDEF", 0, "NROW", 0);
                oSelf.nXStart = oDDFR.GetIntSubfield("LDEF", 0, "SOCI", 0);
                oSelf.nYStart = oDDFR.GetIntSubfield("LDEF", 0, "SORI", 0);
                oSelf.szINTR = oDDFR.GetStringSubfield("LDEF", 0, "INTR", 0);
                // An empty or unknown INTR value falls back to "CE", so later code only ever sees
                // "CE" or "TL".
                if (LorlaRel.RTL.__Global.IsStringEmpty(oSelf.szINTR))
                {
                    oSelf.szINTR = "CE";
                }

                if ((oSelf.szINTR != "CE") && (oSelf.szINTR != "TL"))
                {
                    oSelf.szINTR = "CE";
                }
                nRCID = oDDFR.GetIntSubfield("LDEF", 0, "RCID", 0);
            }
            finally
            {
                object aFree = oDDFM;
                LorlaRel.RTL.__Global.FreeObject(ref aFree);
                oDDFM = (DRAROVEL_DDFModule)(aFree);
            }

            // open RSDF module
            if (LorlaRel.RTL.__Global.IsStringEmpty(_poCATD.GetModuleFilePath("RSDF")))
            {
                ___rtnValue = false;

                return ___rtnValue;
            }

            oDDFM = new DRAROVEL_DDFModule();
            try
            {
                if (!oDDFM.Open(_poCATD.GetModuleFilePath("RSDF")))
                {
                    ___rtnValue = false;

                    return ___rtnValue;
                }

                oDDFR = oDDFM.ReadRecord();
                while (oDDFR != null)
                {
                    // The RSDF record is joined to the LDEF record through RCID: its LYID RCID
                    // subfield must equal the RCID read above.
                    if (oDDFR.GetIntSubfield("LYID", 0, "RCID", 0) == nRCID)
                    {
                        break;
                    }
                    oDDFR = oDDFM.ReadRecord();
                }
                if (oDDFR == null)
                {
                    ___rtnValue = false;

                    return ___rtnValue;
                }

                // Without an SADR field there is no origin to read, so the transform is never
                // built and Open fails.
                if (oDDFR.FindField("SADR", 0) == null)
                {
                    ___rtnValue = false;

                    return ___rtnValue;
                }

                // GetSADR is asked for one point, so each output array needs exactly one slot
                // before the call.
                Array.Resize(ref pdfSomX, 1);
                Array.Resize(ref pdfSomY, 1);
                Array.Resize(ref pdfVal, 1);

                Array.Resize(ref oSelf.adfTransform, 6);
                _poIREF.GetSADR(oDDFR,
                                oDDFR.FindField("SADR", 0),
                                1,
                                pdfSomX,
                                pdfSomY,
                                pdfVal);
                oSelf.adfTransform[0] = pdfSomX[0];
                oSelf.adfTransform[1] = _poIREF.dfXResol;
                oSelf.adfTransform[2] = 0.0;
                oSelf.adfTransform[3] = pdfSomY[0];
                oSelf.adfTransform[4] = 0.0;
                // Y resolution is stored negated because the origin is taken as the top edge and Y
                // falls as rows go down, which GetExtent relies on.
                oSelf.adfTransform[5] = -1.0 * _poIREF.dfYResol;

                // With "CE" the SADR point is a cell centre, so the origin moves half a cell left
                // and half a cell up. For example, with X=1000, Y=5000 and both resolutions 30,
                // [5] is -30, so [0] becomes 1000-15=985 and [3] becomes 5000-(-30*0.5)=5015. With
                // "TL" the point is used as it stands.
                if (oSelf.szINTR == "CE")
                {
                    oSelf.adfTransform[0] = oSelf.adfTransform[0] - oSelf.adfTransform[1] * 0.5;
                    oSelf.adfTransform[3] = oSelf.adfTransform[3] - oSelf.adfTransform[5] * 0.5;
                }

                psz = oDDFR.GetStringSubfield("RSDF", 0, "OBRP", 0);
                psz = oDDFR.GetStringSubfield("RSDF", 0, "SCOR", 0);
            }

            finally
            {
                object aFree = oDDFM;
                LorlaRel.RTL.__Global.FreeObject(ref aFree);
                oDDFM = (DRAROVEL_DDFModule)(aFree);
            }

            // Each block is one full row, so BlockXSize equals the raster width and BlockYSize is
            // 1, which matches GetBlock returning one ROWI record per call.
            oSelf.nBlockXSize = oSelf.nXSize;
            oSelf.nBlockYSize = 1;

            // open DDSH
            oDDFM2 = new DRAROVEL_DDFModule();
            try
            {
                // Unlike LDEF and RSDF, this module object is created before the path check, so
                // the finally block frees it on that early return too.
                if (LorlaRel.RTL.__Global.IsStringEmpty(_poCATD.GetModuleFilePath("DDSH")))
                {
                    ___rtnValue = false;

                    return ___rtnValue;
                }
                if (!oDDFM2.Open(_poCATD.GetModuleFilePath("DDSH")))
                {
                    ___rtnValue = false;

                    return ___rtnValue;
                }
                oDDFR = oDDFM2.ReadRecord();
                while (oDDFR != null)
                {
                    // The DDSH record is matched on NAME against the module name, the same key
                    // that LDEF used in CMNM.
                    if (oDDFR.GetStringSubfield("DDSH", 0, "NAME", 0) == oSelf.szModule)
                    {
                        break;
                    }
                    oDDFR = oDDFM2.ReadRecord();
                }
                if (oDDFR == null)
                {
                    ___rtnValue = false;

                    return ___rtnValue;
                }

                // An empty FMT falls back to "BUI16", which GetRasterType maps to 2 bytes per
                // cell.
                if (!LorlaRel.RTL.__Global.IsStringEmpty(oDDFR.GetStringSubfield("DDSH", 0, "FMT", 0)))
                {
                    oSelf.szFMT = oDDFR.GetStringSubfield("DDSH", 0, "FMT", 0);
                }
                else
                {
                    oSelf.szFMT = "BUI16";
                }
                if (!LorlaRel.RTL.__Global.IsStringEmpty(oDDFR.GetStringSubfield("DDSH", 0, "UNIT", 0)))
                {
                    oSelf.szUNITS = oDDFR.GetStringSubfield("DDSH", 0, "UNIT", 0);
                }
                else
                {
                    oSelf.szUNITS = "METERS";
                }

                if (!LorlaRel.RTL.__Global.IsStringEmpty(oDDFR.GetStringSubfield("DDSH", 0, "ATLB", 0)))
                {
                    oSelf.szLabel = oDDFR.GetStringSubfield("DDSH", 0, "ATLB", 0);
                }
                else
                {
                    oSelf.szLabel = "";
                }
            }
            finally
            {
                object aFree = oDDFM2;
                LorlaRel.RTL.__Global.FreeObject(ref aFree);
                oDDFM2 = (DRAROVEL_DDFModule)(aFree);
            }

            // open DDOM
            if (!LorlaRel.RTL.__Global.IsStringEmpty(_poCATD.GetModuleFilePath("DDOM")))
            {
                oDDFM22 = new DRAROVEL_DDFModule();
                try
                {
                    if (!oDDFM22.Open(_poCATD.GetModuleFilePath("DDOM")))
                    {
                        ___rtnValue = false;

                        return ___rtnValue;
                    }
                    oDDFR = oDDFM22.ReadRecord();
                    while (oDDFR != null)
                    {
                        // DVDF is upper-cased and matched by substring in the order MIN, MAX,
                        // FILL, VOID, and only the first hit is used. For example, "MINIMUM" sets
                        // dfMin, and a label containing both "MAX" and "FILL" sets only dfMax. A
                        // later record with the same key overwrites an earlier one.
                        psz = LorlaRel.RTL.__Global.UpperCase(oDDFR.GetStringSubfield("DDOM", 0, "DVDF", 0));

                        if (LorlaRel.RTL.__Global.Pos("MIN", psz) > -1)
                        {
                            oSelf.dfMin = oDDFR.GetFloatSubfield("DDOM", 0, "DVAL", 0);
                        }
                        else
                        if (LorlaRel.RTL.__Global.Pos("MAX", psz) > -1)
                        {
                            oSelf.dfMax = oDDFR.GetFloatSubfield("DDOM", 0, "DVAL", 0);
                        }
                        else
                        if (LorlaRel.RTL.__Global.Pos("FILL", psz) > -1)
                        {
                            oSelf.dfFill = oDDFR.GetFloatSubfield("DDOM", 0, "DVAL", 0);
                        }
                        else
                        if (LorlaRel.RTL.__Global.Pos("VOID", psz) > -1)
                        {
                            oSelf.dfVoid = oDDFR.GetFloatSubfield("DDOM", 0, "DVAL", 0);
                        }

                        oDDFR = oDDFM22.ReadRecord();
                    }
                }
                finally
                {
                    object aFree = oDDFM22;
                    LorlaRel.RTL.__Global.FreeObject(ref aFree);
                    oDDFM22 = (DRAROVEL_DDFModule)(aFree);
                }
            }

            // open actual module

            ___rtnValue = oSelf.oDDFModule.Open(_poCATD.GetModuleFilePath(oSelf.szModule));

            return ___rtnValue;
        }

        /// <summary>
        /// Needs adfTransform from a successful Open. For example, with origin (985, 5015), cell
        /// size 30, XSize 100 and YSize 50, xmax=985+100*30=3985, ymax=5015, and
        /// ymin=5015+50*(-30)=3515.
        /// </summary>
        public void GetExtent(ref double _xmin,
                                   ref double _ymin,
                                   ref double _xmax,
                                   ref double _ymax)
        {
            DRAROVEL_SDTSRasterReader oSelf = this;
            _xmin = oSelf.adfTransform[0];
            _xmax = _xmin + (double)(oSelf.XSize) * (double)(oSelf.adfTransform[1]);
            _ymax = oSelf.adfTransform[3];
            _ymin = _ymax + (double)(oSelf.YSize) * (double)(oSelf.adfTransform[5]);
        }


        /// <summary>
        /// Returns the raw transform terms, so _y comes back negative, for example -30 for a
        /// 30-unit cell height.
        /// </summary>
        public void GetScale(ref double _x,
                                  ref double _y)
        {
            DRAROVEL_SDTSRasterReader oSelf = this;
            _x = oSelf.adfTransform[1];
            _y = oSelf.adfTransform[5];
        }

        /// <summary>
        /// Fills _pData with one row of cells for row _nYOffset, stored in host byte order for 2-
        /// and 4-byte cells. Returns false if the row is not found, the record has no CVLS field,
        /// or the field size does not fit the format. _nXOffset is not used, because a block is
        /// always a whole row.
        /// </summary>
        public bool GetBlock(int _nXOffset,
                                  int _nYOffset,
                                  ref byte[] _pData)
        {
            DRAROVEL_SDTSRasterReader oSelf = this;
            DRAROVEL_DDFRecord oDDFR = null;
            int nStride;
            int nIter;
            DRAROVEL_DDFField oDDFF;
            int nStep;
            short nValue;
            int nValue32;
            bool ___rtnValue = default;

            nStride = oSelf.GetRasterType();

            // Two passes at most: ___stop becomes 2, so nIter takes the values 0 and 1. The first
            // pass scans forward from where the last call stopped. If that finds nothing, the
            // module is rewound and scanned once more from the start, and a second miss returns
            // false.
            int ___stop = 1;
            nIter = 0;
            if (nIter <= ___stop)
            {
                ___stop++;
                do
                {
                    oDDFR = oSelf.oDDFModule.ReadRecord();
                    while (oDDFR != null)
                    {
                        // Record rows use file numbering, so the requested row is shifted by
                        // nYStart. For example, with SORI 1, row 0 matches ROWI 1.
                        if (oDDFR.GetIntSubfield("CELL", 0, "ROWI", 0) == (_nYOffset + oSelf.nYStart))
                        {
                            break;
                        }
                        oDDFR = oSelf.oDDFModule.ReadRecord();
                    }
                    if (oDDFR == null)
                    {
                        if (nIter == 0)
                        {
                            oSelf.oDDFModule.Rewind();
                        }
                        else
                        {
                            return ___rtnValue;
                        }
                    }
                    else
                    {
                        break;
                    }
                    nIter++;
                } while (nIter != ___stop);
            }

            oDDFF = oDDFR.FindField("CVLS", 0);

            if (oDDFF == null)
            {
                return ___rtnValue;
            }

            // The field must hold exactly nStride*nXSize bytes, or one more for a trailing byte.
            // For example, with BUI16 and 100 columns, DataSize must be 200 or 201. An unknown
            // format gives a stride of 0, so only sizes 0 and 1 pass.
            if ((oDDFF.DataSize < nStride * oSelf.nXSize) || (oDDFF.DataSize > nStride * oSelf.nXSize + 1))
            {
                return ___rtnValue;
            }

            // Copies only stride*width bytes from the field's offset within the record data,
            // leaving out any trailing byte allowed above.
            _pData = LorlaRel.RTL.__Global.Copy(oDDFR.Data, oDDFF.Data, (oSelf.nXSize) * nStride);

            // 16-bit cells are stored big-endian; each pair is read, swapped and written back in
            // place. The loop bound nStep+1 keeps the two-byte read inside the buffer.
            if (nStride == 2)
            {
                nStep = 0;
                for (; nStep + 1 < (oSelf.nXSize) * nStride; nStep += 2)
                {
                    nValue = BitConverter.ToInt16(_pData, nStep);
                    nValue = LorlaRel.RTL.__Global.Swap(nValue);
                    _pData[nStep] = BitConverter.GetBytes(nValue)[0];
                    _pData[nStep + 1] = BitConverter.GetBytes(nValue)[1];
                }
            }
            else
            if (nStride == 4)
            {
                nStep = 0;
                for (; nStep + 3 < (oSelf.nXSize) * nStride; nStep += 4)
                {
                    nValue32 = BitConverter.ToInt32(_pData, nStep);
                    nValue32 = (int)__Global.SwapLongInt((uint)nValue32);
                    _pData[nStep] = BitConverter.GetBytes(nValue32)[0];
                    _pData[nStep + 1] = BitConverter.GetBytes(nValue32)[1];
                    _pData[nStep + 2] = BitConverter.GetBytes(nValue32)[2];
                    _pData[nStep + 3] = BitConverter.GetBytes(nValue32)[3];
                }
            }

            ___rtnValue = true;
            return ___rtnValue;
        }


        /// <summary>
        /// Maps the format string to bytes per cell: "I" and the 32-bit codes give 4, the 8-bit
        /// codes 1, the 16-bit codes 2, "R" 8, and anything else, including a null szFMT, gives 0.
        /// GetBlock uses this value as its stride.
        /// </summary>
        public int GetRasterType()
        {
            DRAROVEL_SDTSRasterReader oSelf = this;
            int ___rtnValue = default;
            if ((oSelf.szFMT == new string('I', 1)) ||
                (oSelf.szFMT == "BI32") ||
                (oSelf.szFMT == "BUI32") ||
                (oSelf.szFMT == "BFP32"))
            {
                ___rtnValue = 4;
            }
            else
            if ((oSelf.szFMT == "BI8") ||
                (oSelf.szFMT == "BUI8"))
            {
                ___rtnValue = 1;
            }
            else
            if ((oSelf.szFMT == "BI16") ||
                 (oSelf.szFMT == "BUI16"))
            {
                ___rtnValue = 2;
            }
            else
            if (oSelf.szFMT == new string('R', 1))
            {
                ___rtnValue = 8;
            }
            else
            {
                ___rtnValue = 0;
            }

            return ___rtnValue;
        }

        public double Min
        {
            get
            {
                DRAROVEL_SDTSRasterReader oSelf = this;
                return oSelf.dfMin;
            }
        }

        public double Max
        {
            get
            {
                DRAROVEL_SDTSRasterReader oSelf = this;
                return oSelf.dfMax;
            }
        }

        /// <summary>
        /// Returns the VOID value from DDOM, not the FILL value, which Fill exposes separately;
        /// both stay 0 when DDOM gives no such entry.
        /// </summary>
        public double NoData
        {
            get
            {
                DRAROVEL_SDTSRasterReader oSelf = this;
                return oSelf.dfVoid;
            }
        }

        public double Fill
        {
            get
            {
                DRAROVEL_SDTSRasterReader oSelf = this;
                return oSelf.dfFill;
            }
        }

        public int XSize
        {
            get
            {
                DRAROVEL_SDTSRasterReader oSelf = this;
                return oSelf.nXSize;
            }
        }

        public string Units
        {
            get
            {
                DRAROVEL_SDTSRasterReader oSelf = this;
                return oSelf.szUNITS;
            }
        }

        public int YSize
        {
            get
            {
                DRAROVEL_SDTSRasterReader oSelf = this;
                return oSelf.nYSize;
            }
        }

        /// <summary>
        /// Equal to XSize after Open, because each block is one row.
        /// </summary>
        public int BlockXSize
        {
            get
            {
                DRAROVEL_SDTSRasterReader oSelf = this;
                return oSelf.nBlockXSize;
            }
        }

        public int BlockYSize
        {
            get
            {
                DRAROVEL_SDTSRasterReader oSelf = this;
                return oSelf.nBlockYSize;
            }
        }
    }

    public abstract partial class DRAROVEL_FileSHPInternal : DRAROVEL_BufferedFileStream
    {
        /// <summary>
        /// The path as passed to the constructor, kept next to the base stream's own state.
        /// </summary>
        internal string filePath;
        internal byte[] intBuffer;

        /// <summary>
        /// Header values read by ReadHeader. WriteHeader writes fixed values in place of FileCode
        /// and Version, and takes the length from the stream size rather than from FileLength.
        /// </summary>
        public int FileCode;
        public int Unused1;
        public int Unused2;
        public int Unused3;
        public int Unused4;
        public int Unused5;
        public int FileLength;
        public int Version;
        public int ShapeType;
        public DRAROVEL_Extent3D Extent;


        public abstract void CursorOpen(int _cursor);


        public abstract void CursorClose(int _cursor);


        /// <summary>
        /// Writes the most significant byte first. For example, 9994 (0x0000270A) is written as 00
        /// 00 27 0A.
        /// </summary>
        protected internal void writeIntegerBE(int _value)
        {
            DRAROVEL_FileSHPInternal oSelf = this;
            byte[] a = new byte[4];

            a[3] = (byte)(_value & 0xFF);
            a[2] = (byte)((_value >> 8) & 0xFF);
            a[1] = (byte)((_value >> 16) & 0xFF);
            a[0] = (byte)((_value >> 24) & 0xFF);

            oSelf.WriteBuffer(a, 4);
        }


        protected internal int readIntegerBE()
        {
            DRAROVEL_FileSHPInternal oSelf = this;
            byte[] a = new byte[4];

            // The read side of writeIntegerBE: the most significant byte comes first.
            oSelf.ReadBuffer(ref a, 4);

            return (a[0] << 24) | (a[1] << 16) | (a[2] << 8) | a[3];
        }


        /// <summary>
        /// Passes straight to the base stream's ReadInteger, with no byte swapping done here; the
        /// same holds for the LE double helpers.
        /// </summary>
        protected internal int readIntegerLE()
        {
            int ___rtnValue = default;
            DRAROVEL_FileSHPInternal oSelf = this;
            oSelf.ReadInteger(ref ___rtnValue);
            return ___rtnValue;
        }


        protected internal void writeIntegerLE(int _value)
        {
            DRAROVEL_FileSHPInternal oSelf = this;
            oSelf.WriteInteger(_value);
        }


        /// <summary>
        /// Reads 8 bytes and reverses them in place, since swapping positions x and 7-x for x=0..3
        /// reverses the whole array. BitConverter then decodes the value in host order, so a
        /// big-endian double becomes correct on a little-endian host.
        /// </summary>
        protected internal double readDoubleBE()
        {
            DRAROVEL_FileSHPInternal oSelf = this;
            byte _tmp;
            int _x;

            byte[] temp = new byte[8];

            oSelf.ReadBuffer(ref temp, 8);


            // ___stop is raised from 3 to 4, so the do-while runs four times; more swaps would
            // start undoing the first ones.
            int ___stop = 3;
            _x = 0;
            if (_x <= ___stop)
            {
                ___stop++;
                do
                {
                    _tmp = temp[_x];
                    temp[_x] = temp[7 - _x];
                    temp[7 - _x] = _tmp;
                    _x++;
                } while (_x != ___stop);
            }

            double rs = BitConverter.ToDouble(temp, 0);

            return rs;
        }


        /// <summary>
        /// Mirror of readDoubleBE: the host-order bytes from BitConverter are reversed before
        /// writing, so the most significant byte is written first on a little-endian host.
        /// </summary>
        protected internal void writeDoubleBE(double _value)
        {
            DRAROVEL_FileSHPInternal oSelf = this;
            byte[] temp = new byte[8];
            byte _tmp;
            int _x;

            temp = BitConverter.GetBytes(_value);

            int ___stop = 3;
            _x = 0;
            if (_x <= ___stop)
            {
                ___stop++;
                do
                {
                    _tmp = temp[_x];
                    temp[_x] = temp[7 - _x];
                    temp[7 - _x] = _tmp;
                    _x++;
                } while (_x != ___stop);
            }

            oSelf.WriteBuffer(temp, 8);
        }


        protected internal double readDoubleLE()
        {
            DRAROVEL_FileSHPInternal oSelf = this;
            double ___rtnValue = default;
            oSelf.ReadDouble(ref ___rtnValue);
            return ___rtnValue;
        }


        protected internal void writeDoubleLE(double _value)
        {
            DRAROVEL_FileSHPInternal oSelf = this;
            oSelf.WriteDouble(_value);
        }


        /// <summary>
        /// Always seeks to 0 first. It then reads seven big-endian integers (28 bytes), two
        /// integers through the LE helper (8 bytes) and eight LE doubles (64 bytes), 100 bytes in
        /// all.
        /// </summary>
        public virtual void ReadHeader()
        {
            DRAROVEL_FileSHPInternal oSelf = this;
            Position = 0;
            FileCode = oSelf.readIntegerBE();
            Unused1 = oSelf.readIntegerBE();
            Unused2 = oSelf.readIntegerBE();
            Unused3 = oSelf.readIntegerBE();
            Unused4 = oSelf.readIntegerBE();
            Unused5 = oSelf.readIntegerBE();
            // The stored length counts 16-bit words, so it is doubled to get bytes; for example,
            // 50 becomes 100.
            FileLength = oSelf.readIntegerBE() * 2;
            Version = oSelf.readIntegerLE();
            ShapeType = oSelf.readIntegerLE();
            Extent = oSelf.ReadExtent();
        }


        /// <summary>
        /// Rewrites the header at position 0 in the same layout ReadHeader expects. The length
        /// comes from Size/2 at call time, so it covers only what has been written by then; for
        /// example, a 100-byte file stores 50.
        /// </summary>
        public void WriteHeader()
        {
            DRAROVEL_FileSHPInternal oSelf = this;
            Position = 0;
            // Constants are written here, not the FileCode and Version fields, so any values set
            // in those fields are ignored on write.
            oSelf.writeIntegerBE(9994);
            oSelf.writeIntegerBE(Unused1);
            oSelf.writeIntegerBE(Unused2);
            oSelf.writeIntegerBE(Unused3);
            oSelf.writeIntegerBE(Unused4);
            oSelf.writeIntegerBE(Unused5);
            oSelf.writeIntegerBE((int)(oSelf.Size / 2));
            oSelf.writeIntegerLE(1000);
            oSelf.writeIntegerLE(ShapeType);
            oSelf.WriteExtent(Extent);
        }


        /// <summary>
        /// Reads eight doubles in the order X min/max pairs, then Z, then M. NaN is replaced by 0
        /// only for the Z and M bounds, while NaN X and Y bounds are kept as read.
        /// </summary>
        public DRAROVEL_Extent3D ReadExtent()
        {
            DRAROVEL_FileSHPInternal oSelf = this;
            DRAROVEL_Extent3D ___rtnValue = default;
            ___rtnValue.XMin = oSelf.readDoubleLE();
            ___rtnValue.YMin = oSelf.readDoubleLE();
            ___rtnValue.XMax = oSelf.readDoubleLE();
            ___rtnValue.YMax = oSelf.readDoubleLE();
            ___rtnValue.ZMin = oSelf.readDoubleLE();
            ___rtnValue.ZMax = oSelf.readDoubleLE();
            ___rtnValue.MMin = oSelf.readDoubleLE();
            ___rtnValue.MMax = oSelf.readDoubleLE();

            if (LorlaRel.RTL.__Global.IsNan(___rtnValue.ZMin))
            {
                ___rtnValue.ZMin = 0;
            }
            if (LorlaRel.RTL.__Global.IsNan(___rtnValue.ZMax))
            {
                ___rtnValue.ZMax = 0;
            }
            if (LorlaRel.RTL.__Global.IsNan(___rtnValue.MMin))
            {
                ___rtnValue.MMin = 0;
            }
            if (LorlaRel.RTL.__Global.IsNan(___rtnValue.MMax))
            {
                ___rtnValue.MMax = 0;
            }

            return ___rtnValue;
        }


        /// <summary>
        /// Writes the eight doubles in the same order ReadExtent reads them, with no NaN handling,
        /// so a value read as NaN and turned into 0 is written back as 0.
        /// </summary>
        public void WriteExtent(DRAROVEL_Extent3D _value)
        {
            DRAROVEL_FileSHPInternal oSelf = this;
            DRAROVEL_Extent3D e = _value;

            oSelf.writeDoubleLE((double)e.XMin);
            oSelf.writeDoubleLE((double)e.YMin);
            oSelf.writeDoubleLE((double)e.XMax);
            oSelf.writeDoubleLE((double)e.YMax);

            oSelf.writeDoubleLE((double)e.ZMin);
            oSelf.writeDoubleLE((double)e.ZMax);

            oSelf.writeDoubleLE((double)e.MMin);
            oSelf.writeDoubleLE((double)e.MMax);
        }


        /// <summary>
        /// For Point, Arc, Polygon and MultiPoint, XY gives the base code, XYZ and XYZM both give
        /// base+10, and XYM gives base+20; for example, Polygon gives 5, 15, 15 and 25. An unlisted
        /// dimension falls back to the XY code, MultiPatch is 31 for every dimension, and an
        /// unlisted shape gives 1.
        /// </summary>
        public int ShapeTypeToInt(DRAROVEL_ShapeType _value,
                                       DRAROVEL_DimensionType _dim)
        {
            int ___rtnValue = default;
            switch (_value)
            {
                case DRAROVEL_ShapeType.Point:
                    switch (_dim)
                    {
                        case DRAROVEL_DimensionType.XY:
                            ___rtnValue = 1;
                            break;
                        case DRAROVEL_DimensionType.XYZ:
                            ___rtnValue = 11;
                            break;
                        case DRAROVEL_DimensionType.XYZM:
                            ___rtnValue = 11;
                            break;
                        case DRAROVEL_DimensionType.XYM:
                            ___rtnValue = 21;
                            break;
                        default: ___rtnValue = 1; break;
                    }
                    break;

                case DRAROVEL_ShapeType.Arc:
                    switch (_dim)
                    {
                        case DRAROVEL_DimensionType.XY:
                            ___rtnValue = 3;
                            break;
                        case DRAROVEL_DimensionType.XYZ:
                            ___rtnValue = 13;
                            break;
                        case DRAROVEL_DimensionType.XYZM:
                            ___rtnValue = 13;
                            break;
                        case DRAROVEL_DimensionType.XYM:
                            ___rtnValue = 23;
                            break;
                        default: ___rtnValue = 3; break;
                    }
                    break;

                case DRAROVEL_ShapeType.Polygon:
                    switch (_dim)
                    {
                        case DRAROVEL_DimensionType.XY:
                            ___rtnValue = 5;
                            break;
                        case DRAROVEL_DimensionType.XYZ:
                            ___rtnValue = 15;
                            break;
                        case DRAROVEL_DimensionType.XYZM:
                            ___rtnValue = 15;
                            break;
                        case DRAROVEL_DimensionType.XYM:
                            ___rtnValue = 25;
                            break;
                        default: ___rtnValue = 5; break;
                    }
                    break;

                case DRAROVEL_ShapeType.MultiPoint:
                    switch (_dim)
                    {
                        case DRAROVEL_DimensionType.XY:
                            ___rtnValue = 8;
                            break;
                        case DRAROVEL_DimensionType.XYZ:
                            ___rtnValue = 18;
                            break;
                        case DRAROVEL_DimensionType.XYZM:
                            ___rtnValue = 18;
                            break;
                        case DRAROVEL_DimensionType.XYM:
                            ___rtnValue = 28;
                            break;
                        default: ___rtnValue = 8; break;
                    }
                    break;

                case DRAROVEL_ShapeType.MultiPatch:
                    switch (_dim)
                    {
                        case DRAROVEL_DimensionType.XY:
                            ___rtnValue = 31;
                            break;
                        case DRAROVEL_DimensionType.XYZ:
                            ___rtnValue = 31;
                            break;
                        case DRAROVEL_DimensionType.XYZM:
                            ___rtnValue = 31;
                            break;
                        case DRAROVEL_DimensionType.XYM:
                            ___rtnValue = 31;
                            break;
                        default: ___rtnValue = 31; break;
                    }
                    break;
                default:
                    ___rtnValue = 1;
                    break;
            }
            return ___rtnValue;
        }


        protected internal override void doDestroy()
        {
            base.doDestroy();
        }

        /// <summary>
        /// The base constructor opens the stream with the given mode and read and write callbacks.
        /// intBuffer is a 4-byte scratch array that this class does not read.
        /// </summary>
        public DRAROVEL_FileSHPInternal(string _path,
                                      DRAROVEL_StreamMode _mode,
                                      DRAROVEL_ReadWriteEvent _onread,
                                      DRAROVEL_ReadWriteEvent _onwrite) : base(_path, _mode, _onread, _onwrite)
        {
            DRAROVEL_FileSHPInternal oSelf = this;
            intBuffer = new byte[4];
            filePath = _path;
        }


        public virtual DRAROVEL_FileSHPInternal.MetaClass GetMetaClass()
        {
            return DRAROVEL_FileSHPInternal.MetaClass.Instance;
        }
        #region MetaClass

        /// <summary>
        /// Class reference for the abstract type: one instance is made by the static constructor,
        /// and it converts implicitly to the matching System.Type through ActualType.
        /// </summary>
        public class MetaClass
        {
            public static readonly DRAROVEL_FileSHPInternal.MetaClass Instance;


            protected internal MetaClass()
            {
            }


            static MetaClass()
            {
                Instance = new DRAROVEL_FileSHPInternal.MetaClass();
            }


            public virtual System.Type ActualType()
            {
                return typeof(DRAROVEL_FileSHPInternal);
            }


            public static implicit operator System.Type(DRAROVEL_FileSHPInternal.MetaClass aInst)
            {
                return aInst.ActualType();
            }


            /// <summary>
            /// Always throws here, since the class is abstract; a derived class's MetaClass is the
            /// one that can create objects.
            /// </summary>
            public virtual System.Object @new(System.String _path, DRAROVEL_StreamMode _mode, DRAROVEL_ReadWriteEvent _onread, DRAROVEL_ReadWriteEvent _onwrite)
            {
                throw new System.Exception("abstract method");
            }
        }

        #endregion MetaClass
    }
}
