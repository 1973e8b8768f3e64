/*
 * Converts raw field bytes read from a table file into values. Numbers are decoded big-endian,
 * first byte most significant, so callers holding little-endian data reverse the bytes with TpDM
 * first. jpDj dispatches on a one-letter type code to the matching decoder, and lpDN gives the
 * byte size of one element of each type code.
 */
using System;
using System.Text;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
	internal class Xuq
	{
		/// <summary>
		/// Returns a new array with the bytes in reverse order, and a null or empty source gives an
		/// empty array; for example [1, 2, 3] becomes [3, 2, 1].
		/// </summary>
		public static byte[] TpDM(byte[] source)
		{
			int sourceLength;
			if (source != null)
			{
				sourceLength = source.Length;
			}
			else
			{
				sourceLength = 0;
			}
			int index = default(int);
			int count = sourceLength;
			byte[] reversed = default(byte[]);
			global::System.Array.Resize<byte>(ref reversed, count);
			int lastIndex = count - 1;
			index = 0;
			if (index <= lastIndex)
			{
				lastIndex++;
				do
				{
					reversed[index] = source[count - (index + 1)];
					index++;
				}
				while (index != lastIndex);
			}
			return reversed;
		}

		/// <summary>
		/// Only the first two bytes are used; a shorter array leaves the low byte zero and null
		/// gives zero. For example [0x01, 0x02] gives 0x0102, which is 258.
		/// </summary>
		public static ushort IpDr(byte[] data)//for short
		{
			ushort value = (ushort) 0;
			int shift = 8;
			int index = 0;
			int dataLength;
			if (data != null)
			{
				dataLength = data.Length;
			}
			else
			{
				dataLength = 0;
			}
			while (index < dataLength && shift >= 0)
			{
				value |= (ushort) ((data[index] & byte.MaxValue) << shift);
				shift -= 8;
				index++;
			}
			return value;
		}

		/// <summary>
		/// Uses up to four bytes, most significant first, so with only two bytes [0x01, 0x02] the
		/// result is 0x01020000, not 0x0102.
		/// </summary>
		public static int cpDu(byte[] data)//for int
		{
			int value = 0;
			int shift = 24;
			int index = 0;
			int dataLength;
			if (data != null)
			{
				dataLength = data.Length;
			}
			else
			{
				dataLength = 0;
			}
			int count = dataLength;
			while (index < count && shift >= 0)
			{
				value |= (data[index] & byte.MaxValue) << shift;
				shift -= 8;
				index++;
			}
			return value;
		}

		/// <summary>
		/// Assembles up to eight bytes into a 64-bit pattern and reinterprets it as an IEEE double.
		/// </summary>
		public static double fpDx(byte[] data)
		{
			long bits = (long) 0;
			int shift = 56;
			int index = 0;
			int dataLength;
			if (data != null)
			{
				dataLength = data.Length;
			}
			else
			{
				dataLength = 0;
			}
			while (index < dataLength && shift >= 0)
			{
				bits |= (long) (data[index] & byte.MaxValue) << shift;
				shift -= 8;
				index++;
			}
			return BitConverter.Int64BitsToDouble(bits);
		}

		public static float tpDd(byte[] data)
		{
			int bits = 0;
			int shift = 24;
			int index = 0;
			int dataLength;
			if (data != null)
			{
				dataLength = data.Length;
			}
			else
			{
				dataLength = 0;
			}
			int count = dataLength;
			while (index < count && shift >= 0)
			{
				bits |= (data[index] & byte.MaxValue) << shift;
				shift -= 8;
				index++;
			}
			// GetBytes and ToSingle both use the machine's byte order, so together they
			// reinterpret the assembled 32-bit pattern as a float without reordering it.
			return BitConverter.ToSingle(BitConverter.GetBytes(bits), 0);
		}

		/// <summary>
		/// Parses ANSI text of the form yyyymmddhhmmss, taking year, month, day, hour, minute and
		/// second from fixed character positions. Unparsable pieces become 0, and any exception,
		/// such as one from an invalid date, yields the fixed base date.
		/// </summary>
		public static DateTime XpDv(byte[] data)//for date
		{
			string text;
			DateTime result;
			DateTime dateTime;
			try
			{
				text = LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.ConvertAnsiString(data));
				// The all-zero marker text stands for no date and maps straight to the base date.
				if (text == "00000000000000.00000")
				{
					result = new DateTime(1899, 12, 30, 0, 0, 0);
					return result;
				}
				DateTime time;
				string text2 = text;
				int num;
				if (text != null)
				{
					num = text2.Length;
				}
				else
				{
					num = 0;
				}
				if (num >= 14)
				{
					DateTime dateTime2 = LorlaRel.RTL.__Global.EncodeTime(
						(ushort) LorlaRel.RTL.__Global.StrToIntDef(LorlaRel.RTL.__Global.Copy(text, 8, 2), 0),
						(ushort) LorlaRel.RTL.__Global.StrToIntDef(LorlaRel.RTL.__Global.Copy(text, 10, 2), 0),
						(ushort) LorlaRel.RTL.__Global.StrToIntDef(LorlaRel.RTL.__Global.Copy(text, 12, 2), 0), 0);
					time =
						dateTime2;
				}
				else
				{
					// Without a time part, the base date supplies zero hours, minutes and seconds,
					// so only the date is kept.
					time = new DateTime(1899, 12, 30, 0, 0, 0);
				}
				DateTime value =
					LorlaRel.RTL.__Global.EncodeDate((ushort) LorlaRel.RTL.__Global.StrToIntDef(LorlaRel.RTL.__Global.Copy(text, 0, 4), 0),
						(ushort) LorlaRel.RTL.__Global.StrToIntDef(LorlaRel.RTL.__Global.Copy(text, 4, 2), 0),
						(ushort) LorlaRel.RTL.__Global.StrToIntDef(LorlaRel.RTL.__Global.Copy(text, 6, 2), 0));
				// The time of day is added to the date on both sides of the base date, since the
				// timeline here is linear.
				if (value < new DateTime(1899, 12, 30, 0, 0, 0))
				{
					DateTime t = value.AddHours(time.Hour);
					t = t.AddMinutes(time.Minute);
					value = t.AddSeconds(time.Second);
				}
				else
				{
					DateTime t2 = value.AddHours(time.Hour);
					t2 = t2.AddMinutes(time.Minute);
					value = t2.AddSeconds(time.Second);
				}
				result = value;
				return result;
			}
			catch (Exception)
			{
				dateTime = new DateTime(1899, 12, 30, 0, 0, 0);
			}
			result = dateTime;
			return result;
		}

		public static object jpDj(byte[] data, char dataType)//for Handling
		{
			object result;
			switch (dataType)
			{
				case 'L':
				case 'M':
				case 'N':
				case 'T':
				{
					string text = LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.ConvertAnsiString(data));
					bool flag = false;
					int num = 2;
					int num2 = 0;
					// Compares the text, ignoring case, with the first three entries of the
					// null-value list; a match gives a null variant instead of the string.
					if (num2 <= num)
					{
						num++;
						do
						{
							flag = flag ? true : LorlaRel.RTL.__Global.CompareText(text, LorlaRel.RENNORIX.__Global.STRING_NULL_VALUES[num2]) == 0;
							num2++;
						} while (num2 != num);
					}
					if (flag)
					{
						result = LorlaRel.RTL.__Global.NullVar();
					}
					else
					{
						result = text;
					}
					break;
				}
				case 'F':
					result = tpDd(data);
					break;
				case 'R':
					result = fpDx(data);
					break;
				case 'S':
					result = IpDr(data);
					break;
				case 'I':
					result = cpDu(data);
					break;
				case 'D':
					result = XpDv(data);
					break;
				// Codes without a decoder here, such as the coordinate and key codes, give an
				// unassigned variant.
				default:
					result = LorlaRel.RTL.__Global.Unassigned();
					break;
			}
			return result;
		}

		/// <summary>
		/// Gives the size in bytes of one element of a type code. Coordinate codes hold two or
		/// three 4-byte floats or 8-byte doubles, so 'Z' is 3 × 4 = 12 and 'B' is 2 × 8 = 16, and
		/// 'D' is 20, the length of the date text. 'K' gives -2, 'X' gives 0 and an unknown code
		/// gives -1.
		/// </summary>
		public static int lpDN(char dataType)//for hendle char
		{
			int result;
			switch (dataType)
			{
				case 'B':
					result = 16;
					return result;
				case 'C':
					result = 8;
					return result;
				case 'D':
					result = 20;
					return result;
				case 'F':
					result = 4;
					return result;
				case 'I':
					result = 4;
					return result;
				case 'K':
					result = -2;
					return result;
				case 'L':
				case 'M':
				case 'N':
				case 'T':
					result = 1;
					return result;
				case 'R':
					result = 8;
					return result;
				case 'S':
					result = 2;
					return result;
				case 'X':
					result = 0;
					return result;
				case 'Y':
					result = 24;
					return result;
				case 'Z':
					result = 12;
					return result;
			}
			result = -1;
			return result;
		}

		public Xuq()
		{
			global::NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
			UXQ.Whz0();
		}
	}
}
