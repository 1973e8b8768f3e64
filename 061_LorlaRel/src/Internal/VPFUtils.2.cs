/*
 * Static helpers that decode raw attribute bytes into values. The integer and floating-point
 * readers treat the array as big-endian: the first byte goes into the highest position, and
 * reading stops once the type's width is filled. BytesToDateTime parses a fixed-width digit
 * string. BytesToValue chooses one of these readers from a one-character type code, and AttrSize
 * maps codes to sizes that match the bytes the readers take for F, R, S and I. The class holds no
 * state.
 */
namespace Internal
{
    /// <summary>
    ///   Utilities functions.
    /// </summary>
    internal class VPFUtils
    {
        /// <summary>
        ///   Constructor.
        /// </summary>
        public VPFUtils()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
        }

        /// <summary>
        ///   Reverse byte order.
        /// </summary>
        /// <param name="_x">
        ///   value
        /// </param>
        /// <returns>
        ///   reversed value
        /// </returns>
        public static byte[] ReverseBytes(byte[] _x)
        {
            int i;
            // A null input counts as length zero, and Array.Resize on the null result then creates
            // an empty array, so null returns an empty array rather than null. {1, 2, 3} returns
            // {3, 2, 1}, and the input array is not modified.
            int len = (_x != null) ? _x.Length : 0;
            byte[] result = default;

            System.Array.Resize(ref result, len);
            for (i = 0; i <= len - 1; i++)
                result[i] = _x[len - (i + 1)];
            return result;
        }
        /// <summary>
        ///   Convert byte array to short.
        /// </summary>
        /// <param name="_x">
        ///   Value
        /// </param>
        /// <returns>
        ///   Converted Value
        /// </returns>
        public static ushort BytesToShort(byte[] _x)
        {
            ushort result = (ushort)0;
            int shift = 8;
            int idx = 0;

            // Big-endian order: the first byte fills bits 8 to 15 and the second fills bits 0 to
            // 7. The loop stops once shift drops below zero, so any bytes after the second are
            // ignored. {0x01, 0x02} gives 258, {0x01} alone gives 256, and null or empty input
            // gives 0.
            while ((idx < ((_x != null) ? _x.Length : 0)) && (shift >= 0))
            {
                result |= (ushort)((_x[idx] & 0xFF) << shift);
                shift -= 8;
                ++idx;
            }
            return result;
        }

        /// <summary>
        ///   Convert byte array to int.
        /// </summary>
        /// <param name="_x">
        ///   Value
        /// </param>
        /// <returns>
        ///   Converted Value
        /// </returns>
        public static int BytesToInt(byte[] _x)
        {
            int result = 0;
            int shift = 24;
            int idx = 0;

            // Same scheme over four bytes, with the first byte in bits 24 to 31, so {0, 0, 1, 0}
            // gives 256. A first byte of 0x80 or more sets the sign bit and makes the result
            // negative. A shorter array is left-aligned, so {1} gives 16777216.
            while ((idx < ((_x != null) ? _x.Length : 0)) && (shift >= 0))
            {
                result |= ((_x[idx] & 0xFF) << shift);
                shift -= 8;
                ++idx;
            }
            return result;
        }

        /// <summary>
        ///   Convert byte array to double.
        /// </summary>
        /// <param name="_x">
        ///   Value
        /// </param>
        /// <returns>
        ///   Converted Value
        /// </returns>
        public static double BytesToDouble(byte[] _x)
        {
            long result = 0;
            int shift = 56;
            int idx = 0;

            while ((idx < ((_x != null) ? _x.Length : 0)) && (shift >= 0))
            {
                // The byte is widened to long before shifting; with an int operand, C# would mask
                // the shift count to 0–31 and the high bytes would land in the wrong place.
                result |= ((long)(_x[idx] & 0xFF) << shift);
                shift -= 8;
                ++idx;
            }
            // The assembled 64 bits are reinterpreted as an IEEE 754 double rather than converted
            // numerically; null input gives 0.0.
            return System.BitConverter.Int64BitsToDouble(result);
        }

        /// <summary>
        ///   Convert byte array to float.
        /// </summary>
        /// <param name="_x">
        ///   Value
        /// </param>
        /// <returns>
        ///   Converted Value
        /// </returns>
        public static float BytesToFloat(byte[] _x)
        {
            int result = 0;
            int shift = 24;
            int idx = 0;

            while ((idx < ((_x != null) ? _x.Length : 0)) && (shift >= 0))
            {
                result |= ((_x[idx] & 0xFF) << shift);
                shift -= 8;
                ++idx;
            }
            // GetBytes and ToSingle both use the machine's byte order, so this round trip passes
            // the int's bit pattern to the float unchanged. {0x3F, 0x80, 0, 0} builds 0x3F800000,
            // which is 1.0f.
            return System.BitConverter.ToSingle(System.BitConverter.GetBytes(result),
                0);
        }

        /// <summary>
        ///   Convert byte array to time.
        /// </summary>
        /// <param name="_x">
        ///   Value
        /// </param>
        /// <returns>
        ///   Converted Value
        /// </returns>
        public static System.DateTime BytesToDateTime(byte[] _x)
        {
            string str;
            System.DateTime result;

            try
            {
                // The bytes are read as ANSI text and trimmed. An all-zero stamp returns the base
                // date that the code constructs below.
                str = LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.ConvertAnsiString(_x));
                if (str == "00000000000000.00000")
                    result = new System.DateTime(1899, 12, 30, 0, 0, 0);
                else
                {
                    System.DateTime time;

                    // Hour, minute and second are the two-character pieces Copy takes at 8, 10 and
                    // 12. Strings shorter than 14 characters get the base date's midnight as their
                    // time, and StrToIntDef turns any non-numeric piece into 0.
                    if (((str != null) ? str.Length : 0) >= 14)
                        time = LorlaRel.RTL.__Global.EncodeTime((ushort)LorlaRel.RTL.__Global.StrToIntDef(
                            LorlaRel.RTL.__Global.Copy(str, 8, 2), 0), (ushort)LorlaRel.RTL.__Global.StrToIntDef(
                            LorlaRel.RTL.__Global.Copy(str, 10, 2), 0), (ushort)LorlaRel.RTL.__Global.StrToIntDef(
                            LorlaRel.RTL.__Global.Copy(str, 12, 2), 0), 0);
                    else
                        time = new System.DateTime(1899, 12, 30, 0, 0, 0);
                    // Year, month and day are the pieces at 0 (four characters), 4 and 6. A stamp
                    // laid out as YYYYMMDDhhmmss gives that day plus hh hours, mm minutes and ss
                    // seconds, and nothing after the fourteenth character is read.
                    result = LorlaRel.RTL.__Global.EncodeDate((ushort)LorlaRel.RTL.__Global.StrToIntDef(
                        LorlaRel.RTL.__Global.Copy(str, 0, 4), 0), (ushort)LorlaRel.RTL.__Global.StrToIntDef(
                        LorlaRel.RTL.__Global.Copy(str, 4, 2), 0), (ushort)LorlaRel.RTL.__Global.StrToIntDef(
                        LorlaRel.RTL.__Global.Copy(str, 6, 2), 0));
                    // For a date earlier than the base date, the time parts are subtracted rather
                    // than added, which moves the result further back.
                    if (result < new System.DateTime(1899, 12, 30, 0, 0, 0))
                    {
                        result = result.AddHours(-time.Hour).AddMinutes(
                            -time.Minute).AddSeconds(-time.Second);
                    }
                    else
                        result = result.AddHours(time.Hour).AddMinutes(time.Minute).
                            AddSeconds(time.Second);
                }
            }
            catch (System.Exception)
            {
                // Any exception raised while converting or encoding returns the base date instead
                // of propagating to the caller.
                result = new System.DateTime(1899, 12, 30, 0, 0, 0);
            }
            return result;
        }

        /// <summary>
        ///   Convert byte array to attribute.
        /// </summary>
        /// <param name="_a">
        ///   Value to convert
        /// </param>
        /// <param name="_t">
        ///   Value type
        /// </param>
        /// <returns>
        ///   Converted Value
        /// </returns>
        public static object BytesToValue(byte[] _a, char _t)
        {
            int i;
            bool isNull;
            string str;
            object result;

            // Codes not listed here, including ones AttrSize handles such as C, B, Z, Y, X and K,
            // fall to default and give Unassigned.
            switch (_t)
            {
                case 'T':

                case 'L':

                case 'N':

                case 'M':
                    {
                        str = LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.ConvertAnsiString(_a))
                            ;
                        isNull = false;
                        // The trimmed text is compared case-insensitively with entries 0 to 2 of
                        // tRa. Once one of them matches, isNull stays true and the result is
                        // NullVar instead of the string.
                        for (i = 0; i <= 2; i++)
                            isNull = !isNull ? (LorlaRel.RTL.__Global.CompareText(str, LorlaRel.RENNORIX.__Global.tRa[i])
                                == 0) : true;
                        if (isNull)
                            result = LorlaRel.RTL.__Global.NullVar();
                        else
                            result = str;
                        break;
                    }
                case 'F':
                    {
                        // The numeric codes use the big-endian readers above, and each one reads
                        // only as many leading bytes as its type holds.
                        result = BytesToFloat(_a);
                        break;
                    }
                case 'R':
                    {
                        result = BytesToDouble(_a);
                        break;
                    }
                case 'S':
                    {
                        // The result is boxed as a ushort, so callers receive an unsigned 16-bit
                        // value.
                        result = BytesToShort(_a);
                        break;
                    }
                case 'I':
                    {
                        result = BytesToInt(_a);
                        break;
                    }
                case 'D':
                    {
                        result = BytesToDateTime(_a);
                        break;
                    }
                default:
                    {
                        result = LorlaRel.RTL.__Global.Unassigned();
                        break;
                    }
            }
            return result;
        }
        /// <summary>
        ///   Get attribute size.
        /// </summary>
        /// <param name="_a">
        ///   Value type
        /// </param>
        /// <returns>
        ///   attribute size
        /// </returns>
        public static int AttrSize(char _a)
        {
            int size;

            switch (_a)
            {
                case 'T':

                case 'L':

                case 'N':

                case 'M':
                    {
                        size = 1;
                        break;
                    }
                case 'F':
                    {
                        size = 4;
                        break;
                    }
                case 'R':
                    {
                        size = 8;
                        break;
                    }
                case 'S':
                    {
                        size = 2;
                        break;
                    }
                case 'I':
                    {
                        size = 4;
                        break;
                    }
                case 'C':
                    {
                        size = 8;
                        break;
                    }
                case 'B':
                    {
                        size = 16;
                        break;
                    }
                case 'Z':
                    {
                        size = 12;
                        break;
                    }
                case 'Y':
                    {
                        size = 24;
                        break;
                    }
                case 'D':
                    {
                        // 20 is the length of the all-zero stamp that BytesToDateTime checks for:
                        // fourteen digits, a dot and five more digits.
                        size = 20;
                        break;
                    }
                // X gives 0, K gives -2 and any unlisted code gives -1, so these cases stay
                // distinct from the positive sizes.
                case 'X':
                    {
                        size = 0;
                        break;
                    }
                case 'K':
                    {
                        size = -2;
                        break;
                    }
                default:
                    {
                        size = -1;
                        break;
                    }
            }
            return size;
        }
    }
}
