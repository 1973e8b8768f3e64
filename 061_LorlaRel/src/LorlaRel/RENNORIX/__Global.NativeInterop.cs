/*
 * Static helper methods that connect managed code to native memory, plus small numeric routines.
 * Native strings are read as ANSI, UTF-16 or UTF-8, found by scanning for a zero terminator or
 * capped at a given length, and managed strings are copied into unmanaged memory. Thin wrappers
 * around the kernel32 FillMemory and CopyMemory imports, and around Marshal, handle raw bytes. A
 * block from StringToHGlobal must later be passed to FreeHGlobal or ReleaseHGlobal. Other routines
 * decode big-endian numbers, pack colour words, estimate the sun's position and compare list items
 * for sorting.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using LorlaRel.RTL;
    using G = LorlaRel.RENNORIX;
    using System.Runtime.InteropServices;
    using System.Drawing;
    using System.Device.Location;
    using LorlaRel.RENNORIX;
    using System.Data;
    using System.Data.Odbc;
    using System.Xml.Serialization;
    using System.Data.SqlClient;
    using System.Data.Common;

    using Microsoft.Win32;

    /// <summary>
    /// Global class containing global methods.
    /// </summary>
    public static partial class __Global
    {

        /// <summary>
        /// Conversion constant for converting between KMs and other units.
        /// Equals to 1000 by default.
        /// </summary>
        public const double KM_TO_M = 1000;
        /// <summary>
        /// List of common layers.
        /// </summary>
        public static LorlaRel.RTL.TDictionary<string, int> lstCommonLayers;

        /// <summary>
        /// Half of Pi.
        /// </summary>
        public const double HALFPI = Math.PI * 0.5;
        /// <summary>
        /// Twice of Pi.
        /// </summary>
        public const double TWOPI = Math.PI * 2;


        /// <summary>
        /// API Error message format.
        /// </summary>
        public const String SDO_ERROR_MSG_FORMAT = "000 OCI: %s %d";
        /// <summary>
        /// API Unknown error message.
        /// </summary>
        public const String SDO_ERROR_MSG_UNKNOWN = "Unknown";
        /// <summary>
        /// API Error message.
        /// </summary>
        public const String SDO_ERROR_MSG_FORMATEX = "000 OCI: %s";

        /// <summary>
        /// Native error lookup imported with cdecl and ANSI marshalling. The caller supplies the
        /// handle, record number and output buffers as raw pointers, and the error code comes back
        /// through the ref parameter.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("oci.dll", EntryPoint = "OCIErrorGet", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern Int32 OCIErrorGet(IntPtr a_1__hndlp, UInt32 a_2__recordNo, IntPtr a_3__sqlState, ref Int32 a_4__errcodep, IntPtr a_5__bufptr, UInt32 bufsize, UInt32 a_7__type);

        /// <summary>
        /// Sets a_2__Length bytes starting at a_1__Destination to a_3__Fill; the caller must own at
        /// least that many bytes.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "FillMemory", SetLastError = false)]
        internal static extern void FillMemory(IntPtr a_1__Destination, uint a_2__Length, byte a_3__Fill);

        /// <summary>
        /// Copies a_3__Count bytes in destination-first order, as kernel32 declares it; MoveBytes
        /// swaps its own source-first arguments into this order.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CopyMemory", SetLastError = false)]
        internal static extern void CopyMemory(IntPtr a_1__Dest, IntPtr a_2__Src, uint a_3__Count);

        /// <summary>
        /// Returns the path unchanged, so callers see the same text they passed in.
        /// </summary>
        internal static String ToPlatformPath(string a_path)
        {
            String RTLTypeCheckTempVar21 = a_path;
            return RTLTypeCheckTempVar21;
        }

        /// <summary>
        /// Each of the three channels is reduced the same way before packing. A value above LS8B is
        /// shifted right by 8 and then clamped to LS8B, so 51200 becomes 200 before the clamp. A
        /// value not above LS8B is kept as it is.
        /// </summary>
        internal static uint RgbFromWords(ushort a_r, ushort a_g, ushort a_b)
        {
            uint RTLTypeCheckTempVar22;

            ushort sR;
            if (a_r > LS8B)
            {
                sR = (ushort)(a_r >> 8);
                if (sR > LS8B)
                {
                    sR = (ushort)LS8B;
                }
            }
            else
            {
                sR = a_r;
            }

            ushort sG;
            if (a_g > LS8B)
            {
                sG = (ushort)(a_g >> 8);
                if (sG > LS8B)
                {
                    sG = (ushort)LS8B;
                }
            }
            else
            {
                sG = a_g;
            }

            ushort sB;
            if (a_b > LS8B)
            {
                sB = (ushort)(a_b >> 8);
                if (sB > LS8B)
                {
                    sB = (ushort)LS8B;
                }
            }
            else
            {
                sB = a_b;
            }

            // The packed value is masked with 16777215 so that only the low 24 bits, which hold
            // the three colour bytes, survive.
            RTLTypeCheckTempVar22 = LorlaRel.RTL.__Global.RGB(System.Convert.ToByte(sR), System.Convert.ToByte(sG), System.Convert.ToByte(sB)) & 16777215;
            return RTLTypeCheckTempVar22;
        }

        internal static string BytesToUtf8String(byte[] a_bytes)
        {
            string RTLTypeCheckTempVar23;
            RTLTypeCheckTempVar23 = System.Text.Encoding.UTF8.GetString(a_bytes);
            return RTLTypeCheckTempVar23;
        }

        internal static String PtrToAnsiString(IntPtr a_ptr)
        {
            string RTLTypeCheckTempVar24;
            RTLTypeCheckTempVar24 = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(a_ptr);
            return RTLTypeCheckTempVar24;
        }

        internal static Boolean StartsWithToken(String a_text, String a_token) { return a_text.StartsWith(a_token); }

        internal static String PtrToUtf8String(IntPtr a_s)
        {
            byte[] lbuf;
            Int32 len;
            String RTLTypeCheckTempVar26;

            // A null pointer yields an empty string instead of a read from address zero.
            if (a_s == IntPtr.Zero)
            {
                RTLTypeCheckTempVar26 = "";
                return RTLTypeCheckTempVar26;
            }
            len = 0;
            // Counts bytes up to the first zero; for the bytes 0x61 0x62 0x00, len ends at 2. No
            // upper bound is checked, so the memory must be zero-terminated.
            while (System.Runtime.InteropServices.Marshal.ReadByte(IntPtr.Add(a_s, len)) != 0)
                len++;
            if (len == 0)
            {
                RTLTypeCheckTempVar26 = "";
                return RTLTypeCheckTempVar26;
            }
            lbuf = new byte[len];
            System.Runtime.InteropServices.Marshal.Copy(a_s, lbuf, 0, len);
            // Only the counted bytes are decoded, so the terminator never enters the string.
            RTLTypeCheckTempVar26 = System.Text.Encoding.UTF8.GetString(lbuf, 0, len) ?? "";
            return RTLTypeCheckTempVar26;
        }

        internal static String ToPlatformPathEx(String a_path)
        {
            String RTLTypeCheckTempVar27 = a_path;
            return RTLTypeCheckTempVar27;
        }

        internal static void ExtendRange(ref float a_minx, ref float a_maxx, float a_val)
        {
            // Widens the range to include a_val; with min 2, max 5 and a value of 7, max becomes 7
            // and min stays 2.
            a_minx = LorlaRel.RTL.__Global.Min(a_minx, a_val);
            a_maxx = LorlaRel.RTL.__Global.Max(a_maxx, a_val);
        }

        internal static Boolean IsSameSingle(float a_1, float a_2) { return GisIsSameValue(a_1, a_2, 1E-7f); }

        /// <summary>
        /// A value counts as no-data when it matches -99999 within the same 1E-7 tolerance that
        /// IsSameSingle uses.
        /// </summary>
        internal static Boolean IsNoDataSingle(float a_1) { return GisIsSameValue(a_1, -99999, 1E-7f); }

        internal static String PtrToAnsiText(IntPtr a_ptr)
        {
            string RTLTypeCheckTempVar29;
            RTLTypeCheckTempVar29 = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(a_ptr);
            return RTLTypeCheckTempVar29;
        }

        internal static String ToPlatformFileName(String a_path)
        {
            String RTLTypeCheckTempVar30 = a_path;
            return RTLTypeCheckTempVar30;
        }

        internal static byte[] Utf8Bytes(String a_text)
        {
            byte[] RTLTypeCheckTempVar31;
            // Encodes to UTF-8 without a terminator; callers that pass the result to native code
            // must append one themselves.
            RTLTypeCheckTempVar31 = Encoding.UTF8.GetBytes(a_text);
            return RTLTypeCheckTempVar31;
        }

        internal static int DefaultCallback(double a_minz, String a_text, IntPtr a_userdef)
        {
            Boolean cond;
            int RTLTypeCheckTempVar32 = 1;
            if (AssignedPtr(a_userdef))
            {
                cond = false;
                if (cond)
                    RTLTypeCheckTempVar32 = 0;
            }
            return RTLTypeCheckTempVar32;
        }

        /// <summary>
        /// An empty mask gives an empty string. Otherwise the mask is formatted with (a_v, a_def),
        /// and if that throws, with (a_def, a_v). If both orders throw, the mask itself is
        /// returned, so no formatting error reaches the caller.
        /// </summary>
        internal static String FormatMask(String a_mask, String a_v, int a_def)
        {
            String RTLTypeCheckTempVar37;
            if (LorlaRel.RTL.__Global.IsStringEmpty(a_mask))
            {
                RTLTypeCheckTempVar37 = "";
                return RTLTypeCheckTempVar37;
            }
            try
            {
                RTLTypeCheckTempVar37 = LorlaRel.RTL.__Global.Format(a_mask, new object[] { a_v, a_def });
            }
            catch (Exception)
            {
                try
                {
                    RTLTypeCheckTempVar37 = LorlaRel.RTL.__Global.Format(a_mask, new object[] { a_def, a_v });
                }
                catch (Exception)
                {
                    RTLTypeCheckTempVar37 = a_mask;
                }
            }
            return RTLTypeCheckTempVar37;
        }

        internal static DRAROVEL_Complex MakeComplex(double a_re, double a_im)
        {
            DRAROVEL_Complex RTLTypeCheckTempVar38 = new DRAROVEL_Complex();
            RTLTypeCheckTempVar38.r = a_re;
            RTLTypeCheckTempVar38.i = a_im;
            return RTLTypeCheckTempVar38;
        }

        internal static String NewGuidString()
        {
            String RTLTypeCheckTempVar39;
            // The "D" format gives 32 hex digits in hyphen-separated groups.
            RTLTypeCheckTempVar39 = Guid.NewGuid().ToString(new string('D', 1));
            return RTLTypeCheckTempVar39;
        }

        internal static String GetDrawName(UInt32 a_draw)
        {
            String RTLTypeCheckTempVar40 = null;
            return RTLTypeCheckTempVar40;
        }

        internal static String AsciiZToString(Byte[] a_dataBytes)
        {
            Int32 I;
            Int32 l = 0;
            String RTLTypeCheckTempVar42;

            // Counts bytes until the first zero, so [x, y, 0, z] decodes only the first two. A
            // null array or a leading zero leaves l at 0 and yields an empty string.
            if (a_dataBytes != null)
            {
                for (I = 0; I < a_dataBytes.Length; I++)
                {
                    if (a_dataBytes[I] == 0)
                        break;
                    else
                        l++;
                }
            }
            if (l > 0)
                RTLTypeCheckTempVar42 = System.Text.Encoding.ASCII.GetString(a_dataBytes, 0, l);
            else
                RTLTypeCheckTempVar42 = "";
            return RTLTypeCheckTempVar42;
        }

        internal static void ReportInformation(String a_information)
        {
        }

        /// <summary>
        /// The int size is cast to uint, so callers must pass a non-negative count.
        /// </summary>
        internal static void FillBytes(IntPtr a_dest, int a_size, Byte a_b) { FillMemory(a_dest, (uint)(a_size), a_b); }

        /// <summary>
        /// a_widechar chooses UTF-16 or ANSI decoding, and both read up to the native terminator.
        /// </summary>
        internal static String PtrToString(IntPtr a_ptr, Boolean a_widechar)
        {
            String RTLTypeCheckTempVar43;
            if (a_widechar)
                RTLTypeCheckTempVar43 = System.Runtime.InteropServices.Marshal.PtrToStringUni(a_ptr);
            else
                RTLTypeCheckTempVar43 = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(a_ptr);
            return RTLTypeCheckTempVar43;
        }

        internal static String PtrToStringMax(IntPtr a_ptr, int a_len, Boolean a_widechar)
        {
            string tmpString;
            String RTLTypeCheckTempVar44;
            if (a_widechar)
                tmpString = System.Runtime.InteropServices.Marshal.PtrToStringUni(a_ptr);
            else
                tmpString = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(a_ptr);

            // A null result counts as length 0 and is returned as null. Only strings longer than
            // a_len are cut, so with a_len 5 a 12-character string is shortened to 5.
            int len = tmpString?.Length ?? 0;
            if (len > a_len)
                LorlaRel.RTL.__Global.SetLengthStr(ref tmpString, a_len);

            RTLTypeCheckTempVar44 = tmpString;
            return RTLTypeCheckTempVar44;
        }

        /// <summary>
        /// A length of zero or less returns null rather than an empty array. Otherwise Array.Resize
        /// allocates a_len bytes and they are copied from a_ptr.
        /// </summary>
        internal static Byte[] PtrToBytes(IntPtr a_ptr, int a_len)
        {
            Byte[] RTLTypeCheckTempVar45 = default(Byte[]);
            if (a_len > 0)
            {
                System.Array.Resize<Byte>(ref RTLTypeCheckTempVar45, a_len);
                System.Runtime.InteropServices.Marshal.Copy(a_ptr, RTLTypeCheckTempVar45, 0, a_len);
            }
            return RTLTypeCheckTempVar45;
        }

        /// <summary>
        /// ol receives the byte length without the terminator: character count times 2 for wide
        /// strings, the character count for ANSI. The returned block belongs to the caller and must
        /// be released with FreeHGlobal or ReleaseHGlobal.
        /// </summary>
        internal static IntPtr StringToHGlobal(String a_txt, ref int ol, Boolean a_widechar)
        {
            int czLen;
            IntPtr RTLTypeCheckTempVar46;
            if (a_widechar)
            {
                czLen = a_txt?.Length ?? 0;
                ol = czLen * 2;
                RTLTypeCheckTempVar46 = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(a_txt);
            }
            else
            {
                czLen = a_txt?.Length ?? 0;
                ol = czLen;
                RTLTypeCheckTempVar46 = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(a_txt);
            }
            return RTLTypeCheckTempVar46;
        }

        internal static void FreeHGlobal(IntPtr a_ptr) { System.Runtime.InteropServices.Marshal.FreeHGlobal(a_ptr); }

        /// <summary>
        /// The address is valid only while a_buf is pinned; if the collector moves the array, the
        /// pointer goes stale.
        /// </summary>
        internal static IntPtr AddressOfElement(Byte[] a_buf, int a_ofs)
        {
            IntPtr RTLTypeCheckTempVar47;
            RTLTypeCheckTempVar47 = System.Runtime.InteropServices.Marshal.UnsafeAddrOfPinnedArrayElement<Byte>(a_buf, a_ofs);
            return RTLTypeCheckTempVar47;
        }

        /// <summary>
        /// Takes source before destination and passes them to CopyMemory in its destination-first
        /// order.
        /// </summary>
        internal static void MoveBytes(IntPtr a_src, IntPtr a_dest, uint a_count) { CopyMemory(a_dest, a_src, a_count); }

        internal static void ReleaseHGlobal(IntPtr a_ptr) { System.Runtime.InteropServices.Marshal.FreeHGlobal(a_ptr); }

        /// <summary>
        /// Reverses the eight bytes at a_pos before decoding, because BitConverter uses the host's
        /// byte order; on a little-endian host this reads a big-endian double. a_pos + 7 must lie
        /// inside the buffer, or indexing throws.
        /// </summary>
        internal static double ReadDoubleBE(Byte[] a_buf, int a_pos)
        {
            Byte[] lb = new byte[8];
            lb[0] = a_buf[a_pos + 7];
            lb[1] = a_buf[a_pos + 6];
            lb[2] = a_buf[a_pos + 5];
            lb[3] = a_buf[a_pos + 4];
            lb[4] = a_buf[a_pos + 3];
            lb[5] = a_buf[a_pos + 2];
            lb[6] = a_buf[a_pos + 1];
            lb[7] = a_buf[a_pos + 0];
            double RTLTypeCheckTempVar49 = System.BitConverter.ToDouble(lb, 0);
            return RTLTypeCheckTempVar49;
        }

        /// <summary>
        /// Same reversal for four bytes: 00 00 01 00 at a_pos becomes 00 01 00 00 and, on a
        /// little-endian host, decodes to 256.
        /// </summary>
        internal static Int32 ReadInt32BE(Byte[] a_buf, int a_pos)
        {
            Byte[] lb = new byte[4];
            lb[0] = a_buf[a_pos + 3];
            lb[1] = a_buf[a_pos + 2];
            lb[2] = a_buf[a_pos + 1];
            lb[3] = a_buf[a_pos + 0];
            Int32 RTLTypeCheckTempVar50 = System.BitConverter.ToInt32(lb, 0);
            return RTLTypeCheckTempVar50;
        }

        /// <summary>
        /// X is taken as longitude and Y as latitude.
        /// </summary>
        internal static void PointToLatLon(DRAROVEL_Point a_pt, ref double a_lat, ref double a_lon)
        {
            a_lon = a_pt.X;
            a_lat = a_pt.Y;
        }

        internal static UInt16 DayOfYearOf(DateTime dt)
        {
            UInt16 RTLTypeCheckTempVar54;

            RTLTypeCheckTempVar54 = (UInt16)dt.DayOfYear;
            return RTLTypeCheckTempVar54;
        }

        /// <summary>
        /// The angle k is measured from day 81. At day 81, k is 0, so the result is 9.87*0 - 7.53*1
        /// - 1.50*0 = -7.53.
        /// </summary>
        internal static double EquationOfTime(UInt16 dayOfYear)
        {
            double RTLTypeCheckTempVar55;

            double k = LorlaRel.RTL.__Global.DegToRad((360.0 / 365.0) * (dayOfYear - 81));
            RTLTypeCheckTempVar55 = 9.87 * Math.Sin(2 * k) -
                   7.53 * Math.Cos(k) -
                   1.50 * Math.Sin(k);
            return RTLTypeCheckTempVar55;
        }

        /// <summary>
        /// latitude goes straight into Math.Sin, so it must be in radians. longtitude is used in
        /// degrees: 15 × (longtitude - 12) is converted to radians as the angle dec.
        /// </summary>
        internal static void SunPosition(double latitude, double longtitude, UInt16 dayOfYear, ref double altitude, ref double azimuth)
        {
            double dec = LorlaRel.RTL.__Global.DegToRad(15.0 * (longtitude - 12.0));
            // At dayOfYear 355 the cosine argument is (360/365)*365 = 360 degrees, so the
            // declination is -23.45 degrees.
            double declination = LorlaRel.RTL.__Global.DegToRad(-23.45 * Math.Cos(LorlaRel.RTL.__Global.DegToRad((360.0 / 365.0) * (dayOfYear + 10))));
            double alt = LorlaRel.RTL.__Global.ArcSin(Math.Sin(declination) * Math.Sin(latitude) + Math.Cos(declination) * Math.Cos(latitude) * Math.Cos(dec));
            // ArcCos yields an azimuth from 0 to π only, and the division by cos(alt) depends on
            // alt not reaching ±π/2.
            double azim = LorlaRel.RTL.__Global.ArcCos((Math.Sin(declination) * Math.Cos(latitude) - Math.Cos(declination) * Math.Sin(latitude) * Math.Cos(dec)) / Math.Cos(alt));
            altitude = alt;
            azimuth = azim;
            // Mirrors the azimuth into the other half-circle by subtracting it from TWOPI when
            // longtitude is above 12 or dec is positive.
            if (((longtitude > 12.0) || (dec > 0)))
                azimuth = TWOPI - azimuth;
        }
    
        /// <summary>
        /// Comparison callback for sorting. Both arguments must be VariantListItem instances, since
        /// the as casts give null otherwise and g5Nd is then read from null; the order comes from
        /// VarCompareInt on g5Nd.
        /// </summary>
        internal static int CompareByValue(Object a_vItem1, Object a_vItem2)
        {
            LorlaRel.RENNORIX.Internal.VariantListItem p1;
            LorlaRel.RENNORIX.Internal.VariantListItem p2;
            int RTLTypeCheckTempVar35;

            p1 = a_vItem1 as LorlaRel.RENNORIX.Internal.VariantListItem;
            p2 = a_vItem2 as LorlaRel.RENNORIX.Internal.VariantListItem;
            RTLTypeCheckTempVar35 = LorlaRel.RTL.__Global.VarCompareInt(p1.g5Nd, p2.g5Nd);
            return RTLTypeCheckTempVar35;
        }

        /// <summary>
        /// Same pattern for FieldListItem, ordering by c5Ny through VarCompareInt; both arguments
        /// must be of that type.
        /// </summary>
        internal static int CompareItems(object a_v1, object a_v2)
        {
            LorlaRel.RENNORIX.Internal.FieldListItem i1 = a_v1 as LorlaRel.RENNORIX.Internal.FieldListItem;
            LorlaRel.RENNORIX.Internal.FieldListItem i2 = a_v2 as LorlaRel.RENNORIX.Internal.FieldListItem;
            int RTLTypeCheckTempVar36 = LorlaRel.RTL.__Global.VarCompareInt(i1.c5Ny, i2.c5Ny);
            return RTLTypeCheckTempVar36;
        }
    }
}
