	using global::System;
	using global::System.Collections.Generic;
	using global::System.Linq;
	using global::System.Text;
	using global::System.Drawing;
	using global::System.Diagnostics;
	using global::BranoMex.Elements.System;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {
		

		
		
		
		internal static bool IsDelimiter(ref __Global.WordScanState state, byte value, byte[] delimiters)
		{
			bool found = false;
			byte[] list;
			byte item;
			Int32 index = 0;
			list = delimiters;
			// A null delimiter list matches nothing, so every byte counts as part of a word.
			if (list != null)
			{
				for (; index < list.Length; index++)
				{
					item = list[index];
					if (item == value)
					{
						found = true;
						break;
					}
				}
			}
			return found;
		}
		
		internal static bool SkipWord(ref __Global.WordScanState state, ref Int32 position)
		{
			// Moving forward (Direction 1), the first loop skips non-delimiters and the second
			// skips delimiters. Moving backward, the roles swap. Each step uses up one unit of
			// SearchCount, so the scan stops at the buffer bound the caller allowed.
			while (state.SearchCount > 0 ? (state.Direction == 1) ^ IsDelimiter(ref state, state.Buf[position], (byte[])state.WordDelimiters) : false)
			{
				position = position + state.Direction;
				state.SearchCount = state.SearchCount - 1;
			}
			while (state.SearchCount > 0 ? (state.Direction == -1) ^ IsDelimiter(ref state, state.Buf[position], (byte[])state.WordDelimiters) : false)
			{
				position = position + state.Direction;
				state.SearchCount = state.SearchCount - 1;
			}
			// True only if the search budget was not used up before the next word was reached.
			bool result = state.SearchCount > 0;
			// A backward scan overshoots by one byte. This step moves back onto that byte and
			// restores the count spent on it.
			if (state.Direction == -1)
			{
				position = position - state.Direction;
				state.SearchCount = state.SearchCount + 1;
			}
			return result;
		}
		
		internal static void ShowInfoMessage(ref __Global.SP state)
		{
			System.Windows.Forms.MessageBox.Show(state.vMY7we4RmhAXq5ohm5KRpWFRkg, KVP(v0RvpzxCfWAue22dj7sMRU9z0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
		}
		
		internal static void CollectHardwareIds(ref __Global.pH state)
		{
			try
			{
				string value;
				System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(KVP("x1xRP+Lk3fpLf0ehD0PYSPPvtGp4vwmdkMJXKbhuqC/h432yEiV3qFwehszWe1junPJZ29XeU6g="));
				System.Management.ManagementObjectCollection results = searcher.Get();
				System.Management.ManagementObjectCollection.ManagementObjectEnumerator enumerator;
				System.Management.ManagementBaseObject item;
				if (results != null)
				{
					enumerator = results.GetEnumerator();
					if (enumerator != null)
					{
						try
						{
							// Only the first non-empty value from each query is taken, because the
							// loop breaks after appending it.
							while (enumerator.MoveNext())
							{
								item = enumerator.Current;
								value = item[KVP("JI2J+sM8HKlO7rOHVRZ6LiI/Lzj2RJq+NIVVVEdzeVqZI/2d/cYF/Q==")].ToString().Trim();
								if (value != "")
								{
									// Values are joined with ";" and no separator is put before
									// the first.
									if (state.nIaLXOioYTXV3q0AvbMZEp8flE != "") state.nIaLXOioYTXV3q0AvbMZEp8flE = state.nIaLXOioYTXV3q0AvbMZEp8flE + ";";
									state.nIaLXOioYTXV3q0AvbMZEp8flE = state.nIaLXOioYTXV3q0AvbMZEp8flE + value;
									break;
								}
							}
						}
						finally
						{
							enumerator.Dispose();
						}
					}
				}
				searcher = new System.Management.ManagementObjectSearcher(KVP("Ebbsn1N20g2UPThSeCZqcdLelZOp6Dr//JwpZtIQNB6QsNJ1CzJiGEnYVFackfn7"));
				results = searcher.Get();
				if (results != null)
				{
					enumerator = results.GetEnumerator();
					if (enumerator != null)
					{
						try
						{
							while (enumerator.MoveNext())
							{
								item = enumerator.Current;
								value = item[KVP("FgChZ4/NRh1ehqHVnXC+I2rRJWzCblcZgqRcyumpVpsFbJfNO+B2+w==")].ToString().Trim();
								if (value != "")
								{
									if (state.nIaLXOioYTXV3q0AvbMZEp8flE != "") state.nIaLXOioYTXV3q0AvbMZEp8flE = state.nIaLXOioYTXV3q0AvbMZEp8flE + ";";
									state.nIaLXOioYTXV3q0AvbMZEp8flE = state.nIaLXOioYTXV3q0AvbMZEp8flE + value;
									break;
								}
							}
						}
						finally
						{
							enumerator.Dispose();
						}
					}
				}
				searcher = new System.Management.ManagementObjectSearcher(KVP("A5GAvWsgmvAonwiNicU+M+dwz82+2WQTelQ16JVhe8KWuEguaQb157W9OkhxC6oP"));
				results = searcher.Get();
				if (results != null)
				{
					enumerator = results.GetEnumerator();
					if (enumerator != null)
					{
						try
						{
							while (enumerator.MoveNext())
							{
								item = enumerator.Current;
								value = item[KVP("FgChZ4/NRh1ehqHVnXC+I2rRJWzCblcZgqRcyumpVpsFbJfNO+B2+w==")].ToString().Trim();
								if (value != "")
								{
									if (state.nIaLXOioYTXV3q0AvbMZEp8flE != "") state.nIaLXOioYTXV3q0AvbMZEp8flE = state.nIaLXOioYTXV3q0AvbMZEp8flE + ";";
									state.nIaLXOioYTXV3q0AvbMZEp8flE = state.nIaLXOioYTXV3q0AvbMZEp8flE + value;
									break;
								}
							}
						}
						finally
						{
							enumerator.Dispose();
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}
		
		internal static bool IsType(ref __Global.PenDecodeState state, string typeName)
		{
			bool result = LorlaRel.RTL.__Global.CompareText(state.stype, typeName) == 0;
			return result;
		}
		
		internal static bool IsType(ref __Global.RY state, string typeName)
		{
			bool result = LorlaRel.RTL.__Global.CompareText(state.stype, typeName) == 0;
			return result;
		}
		
		internal static bool IsType(ref __Global.PatternDecodeState state, string typeName)
		{
			bool result = LorlaRel.RTL.__Global.CompareText(state.stype, typeName) == 0;
			return result;
		}
		
		internal static bool IsType(ref __Global.Jm state, string typeName)
		{
			bool result = LorlaRel.RTL.__Global.CompareText(state.stype, typeName) == 0;
			return result;
		}
		
		internal static bool IsType(ref __Global.ColorFieldDecodeState state, string typeName)
		{
			bool result = LorlaRel.RTL.__Global.CompareText(state.stype, typeName) == 0;
			return result;
		}
		
		internal static bool IsType(ref __Global.ColorDecodeState state, string typeName)
		{
			bool result = LorlaRel.RTL.__Global.CompareText(state.stype, typeName) == 0;
			return result;
		}
		
		internal static bool IsType(ref __Global.PositionDecodeState state, string typeName)
		{
			bool result = LorlaRel.RTL.__Global.CompareText(state.stype, typeName) == 0;
			return result;
		}
		
		internal static string FieldToText(ref __Global.Pc state)
		{
			string number = LorlaRel.RTL.__Global.DotFloatToStr(LorlaRel.RTL.__Global.Abs(state._field.Factor));
			string unit;
			// The factor is matched with exact double equality, so only factors stored from these
			// same constants get a named unit. Any other scalable factor falls back to "m".
			if (state._field.Scalable)
			{
				if (state._field.Factor == 0.0254) unit = "in";
				else if (state._field.Factor == FT_TO_M) unit = GIS_PARAMTXT_SIZE_FT;
				else if (state._field.Factor == YD_TO_M) unit = GIS_PARAMTXT_SIZE_YD;
				else if (state._field.Factor == MI_TO_M) unit = GIS_PARAMTXT_SIZE_MI;
				else if (state._field.Factor == 0.001) unit = "mm";
				else if (state._field.Factor == CM_TO_M) unit = "cm";
				else if (state._field.Factor == 1) unit = new string('m', 1);
				else if (state._field.Factor == KM_TO_M) unit = GIS_PARAMTXT_SIZE_KM;
				else if (state._field.Factor == NM_TO_M) unit = GIS_PARAMTXT_SIZE_NM;
				else unit = new string('m', 1);
			}
			else if (state._field.Factor < 1) unit = "px";
			else unit = GIS_PARAMTXT_SIZE_TWIPS;
			string result = number + " " + unit;
			return result;
		}
		
		internal static string ScalableSizeToText(ref __Global.Pc state)
		{
			Int64 size;
			// Negative sizes already hold millimetres past the -1,000,000,000 offset. Positive
			// sizes are twips and are converted to millimetres. Both end up in tenths of a
			// millimetre.
			if (state._size < 0)
			{
				size = LorlaRel.RTL.__Global.Abs(state._size) % GIS_AUTOSIZE_SIZE;
				size = size * 10;
			}
			else
			{
				size = LorlaRel.RTL.__Global.RoundS(state._size % GIS_AUTOSIZE_SIZE / MM_TO_TWIPS) * 10;
			}
			string result;
			// Larger units are tried first, so the text uses the largest unit that divides the
			// size exactly. For example, "2 cm" is stored as -1,000,000,020. That gives size 20 *
			// 10 = 200 tenths, which is not a multiple of any earlier unit, and 200 % 100 == 0
			// yields "2 cm".
			if (size % LorlaRel.RTL.__Global.RoundS(NM_TO_MM * 10) == 0) result = LorlaRel.RTL.__Global.IntToStr(LorlaRel.RTL.__Global.RoundS(size / NM_TO_MM / 10)) + " " + GIS_PARAMTXT_SIZE_NM;
			else if (size % LorlaRel.RTL.__Global.RoundS(16093439.999999998) == 0) result = LorlaRel.RTL.__Global.IntToStr(LorlaRel.RTL.__Global.RoundS(size / MI_TO_MM / 10)) + " " + GIS_PARAMTXT_SIZE_MI;
			else if (size % LorlaRel.RTL.__Global.RoundS(3047.9999999999995) == 0) result = LorlaRel.RTL.__Global.IntToStr(LorlaRel.RTL.__Global.RoundS(size / FT_TO_MM / 10)) + " " + GIS_PARAMTXT_SIZE_FT;
			else if (size % LorlaRel.RTL.__Global.RoundS(254) == 0) result = LorlaRel.RTL.__Global.IntToStr(LorlaRel.RTL.__Global.RoundS(size / IN_TO_MM / 10)) + " " + "in";
			else if (size % LorlaRel.RTL.__Global.RoundS(10000000) == 0) result = LorlaRel.RTL.__Global.IntToStr(LorlaRel.RTL.__Global.RoundS(size / LOCAL_TOLERANCE_DIV / 10)) + " " + GIS_PARAMTXT_SIZE_KM;
			else if (size % LorlaRel.RTL.__Global.RoundS(10000) == 0) result = LorlaRel.RTL.__Global.IntToStr(LorlaRel.RTL.__Global.RoundS(size / KM_TO_M / 10)) + " " + "m";
			else if (size % LorlaRel.RTL.__Global.RoundS(100) == 0) result = LorlaRel.RTL.__Global.IntToStr(LorlaRel.RTL.__Global.RoundS(size / 10 / 10)) + " " + "cm";
			else result = LorlaRel.RTL.__Global.IntToStr(LorlaRel.RTL.__Global.RoundS(size / 10)) + " " + "mm";
			return result;
		}
		
		/// <summary>
		/// Sizes use range encoding. Values below -2,000,000,000 are map units in hundredths.
		/// Values from -2,000,000,000 to -1,000,000,001 are scalable millimetres. Other negatives
		/// are pixels. Values above 1,000,000,000 are scalable twips. Anything else is twips.
		/// </summary>
		internal static string SizeToText(ref __Global.Pc state)
		{
			string result;
			if (state._size < 0)
			{
				if (state._size < -2000000000) result = LorlaRel.RTL.__Global.DotFloatToStr(LorlaRel.RTL.__Global.Abs(state._size) % GIS_AUTOSIZE_SIZE_MU / 100) + " " + GIS_PARAMTXT_SIZE_MU;
				else if (state._size < -1000000000) result = ScalableSizeToText(ref state);
				else result = LorlaRel.RTL.__Global.IntToStr(LorlaRel.RTL.__Global.Abs(state._size)) + " " + "px";
			}
			else if (state._size > GIS_AUTOSIZE_SIZE) result = ScalableSizeToText(ref state);
			else if (state._size % 20 == 0)
			{
				if (state._size / GISVIEWER3D_NORM_VALUE < 100) result = LorlaRel.RTL.__Global.IntToStr(LorlaRel.RTL.__Global.RoundS(state._size / GISVIEWER3D_NORM_VALUE)) + " " + "pt";
				else result = LorlaRel.RTL.__Global.IntToStr(state._size) + " " + GIS_PARAMTXT_SIZE_TWIPS;
			}
			else result = LorlaRel.RTL.__Global.IntToStr(state._size) + " " + GIS_PARAMTXT_SIZE_TWIPS;
			return result;
		}
		
		internal static Int32 ParseSize(ref __Global.ParamSizeParseState state, string text)
		{
			__Global.SizeUnitParts parts;
			string number;
			__Global.SizeUnitParts empty;
			empty = default(__Global.SizeUnitParts);
			parts = empty;
			number = null;
			SplitUnit(text, ref number, ref parts.s2);
			Int32 result = 0;
			// With no recognised unit, the size defaults to -1, which means 1 px. "HAIR" gives 1
			// twip.
			state.dval = 1;
			if (UnitIs(ref state, ref parts, GIS_PARAMTXT_SIZE_HAIR)) state.dval = 1;
			else if (UnitIs(ref state, ref parts, "px")) state.dval = -LorlaRel.RTL.__Global.Abs(LorlaRel.RTL.__Global.DotStrToFloat(number));
			else if (UnitIs(ref state, ref parts, GIS_PARAMTXT_SIZE_DIP)) state.dval = LorlaRel.RTL.__Global.Abs(LorlaRel.RTL.__Global.DotStrToFloat(number)) * 15;
			else if (UnitIs(ref state, ref parts, GIS_PARAMTXT_SIZE_TWIPS)) state.dval = LorlaRel.RTL.__Global.Abs(LorlaRel.RTL.__Global.DotStrToFloat(number));
			else if (UnitIs(ref state, ref parts, "pt")) state.dval = LorlaRel.RTL.__Global.Abs(LorlaRel.RTL.__Global.DotStrToFloat(number)) * GISVIEWER3D_NORM_VALUE;
			else if (UnitIs(ref state, ref parts, "in"))
			{
				// Only a positive number gets the scalable offset. Zero or a negative number
				// leaves result 0, so the value is stored as a plain pixel or twip value.
				if (LorlaRel.RTL.__Global.DotStrToFloat(number) > 0) result = -1000000000;
				state.dval = -LorlaRel.RTL.__Global.DotStrToFloat(number) * IN_TO_MM;
			}
			else if (UnitIs(ref state, ref parts, GIS_PARAMTXT_SIZE_FT))
			{
				if (LorlaRel.RTL.__Global.DotStrToFloat(number) > 0) result = -1000000000;
				state.dval = -LorlaRel.RTL.__Global.DotStrToFloat(number) * FT_TO_MM;
			}
			else if (UnitIs(ref state, ref parts, GIS_PARAMTXT_SIZE_YD))
			{
				if (LorlaRel.RTL.__Global.DotStrToFloat(number) > 0) result = -1000000000;
				state.dval = -LorlaRel.RTL.__Global.DotStrToFloat(number) * YD_TO_MM;
			}
			else if (UnitIs(ref state, ref parts, GIS_PARAMTXT_SIZE_MI))
			{
				if (LorlaRel.RTL.__Global.DotStrToFloat(number) > 0) result = -1000000000;
				state.dval = -LorlaRel.RTL.__Global.DotStrToFloat(number) * MI_TO_MM;
			}
			else if (UnitIs(ref state, ref parts, "mm"))
			{
				if (LorlaRel.RTL.__Global.DotStrToFloat(number) > 0) result = -1000000000;
				state.dval = -LorlaRel.RTL.__Global.DotStrToFloat(number) * 1 * MM_TO_TWIPS;
			}
			else if (UnitIs(ref state, ref parts, "cm"))
			{
				if (LorlaRel.RTL.__Global.DotStrToFloat(number) > 0) result = -1000000000;
				state.dval = -LorlaRel.RTL.__Global.DotStrToFloat(number) * 10;
			}
			else if (UnitIs(ref state, ref parts, new string('m', 1)))
			{
				if (LorlaRel.RTL.__Global.DotStrToFloat(number) > 0) result = -1000000000;
				// A metre is stored as 1000 millimetres and a kilometre as 1,000,000, so
				// ScalableSizeToText can read both back.
				state.dval = -LorlaRel.RTL.__Global.DotStrToFloat(number) * KM_TO_M;
			}
			else if (UnitIs(ref state, ref parts, GIS_PARAMTXT_SIZE_KM))
			{
				if (LorlaRel.RTL.__Global.DotStrToFloat(number) > 0) result = -1000000000;
				state.dval = -LorlaRel.RTL.__Global.DotStrToFloat(number) * LOCAL_TOLERANCE_DIV;
			}
			else if (UnitIs(ref state, ref parts, GIS_PARAMTXT_SIZE_NM))
			{
				if (LorlaRel.RTL.__Global.DotStrToFloat(number) > 0) result = -1000000000;
				state.dval = -LorlaRel.RTL.__Global.DotStrToFloat(number) * NM_TO_MM;
			}
			else if (UnitIs(ref state, ref parts, GIS_PARAMTXT_SIZE_MU))
			{
				if (LorlaRel.RTL.__Global.DotStrToFloat(number) > 0) result = -2000000000;
				// Map units use their own -2,000,000,000 offset and are held in hundredths. For
				// example, "1.5 mu" becomes -2,000,000,150.
				state.dval = -LorlaRel.RTL.__Global.DotStrToFloat(number) * 100;
			}
			else state.dval = -1;
			// The magnitude is clamped just under 1,000,000,000, so it never spills into the
			// offset band. The modulo in SizeToText and ScalableSizeToText can then recover it.
			if (state.dval >= 0) state.dval = LorlaRel.RTL.__Global.Min(state.dval, 9.99999999E+08);
			else state.dval = -LorlaRel.RTL.__Global.Min(LorlaRel.RTL.__Global.Abs(state.dval), 9.99999999E+08);
			// The scalable flag comes from the offset alone, not from the unit name.
			state.bscalable = LorlaRel.RTL.__Global.Abs(result) == GIS_AUTOSIZE_SIZE || LorlaRel.RTL.__Global.Abs(result) == GIS_AUTOSIZE_SIZE_MU;
			// The offset and the signed value have the same sign, so they add up to a value in the
			// right band.
			result = (Int32)(result + LorlaRel.RTL.__Global.RoundS(state.dval));
			return result;
		}
		
		internal static bool UnitIs(ref __Global.ParamSizeParseState state, ref __Global.SizeUnitParts parts, string unit)
		{
			// Units are compared case-insensitively as whole strings, so "m" never matches "mm"
			// and branch order does not matter.
			bool result = LorlaRel.RTL.__Global.CompareText(parts.s2, unit) == 0;
			return result;
		}
		
		internal static void ApplySizeField(ref __Global.ParamSizeParseState state)
		{
			// A field is applied only when both the field name and the size text are present.
			// Otherwise the existing field is left unchanged.
			if (LorlaRel.RTL.__Global.IsStringEmpty(state.sval1) || LorlaRel.RTL.__Global.IsStringEmpty(state.sval2)) return;
			ParseSize(ref state, state.sval2);
			// The field object is created lazily on first use and reused after that.
			if (state._field == null) state._field = new LorlaRel.RENNORIX.DRAROVEL_ParamsField(state._parent);
			state._field.Field = state.sval1;
			state._field.Scalable = state.bscalable;
			state._field.Factor = state.dval;
		}
		
		internal static bool IsType(ref __Global.ParamSizeParseState state, string typeName)
		{
			bool result = LorlaRel.RTL.__Global.CompareText(state.stype, typeName) == 0;
			return result;
		}
		
		internal static string FieldToMeterText(ref __Global.ParamFloatSizeConstructState state)
		{
			string number = LorlaRel.RTL.__Global.DotFloatToStr(state._field.Factor);
			string result = number + "m";
			return result;
		}
		
		internal static string SizeToMeterText(ref __Global.ParamFloatSizeConstructState state)
		{
			string number = LorlaRel.RTL.__Global.DotFloatToStr(LorlaRel.RTL.__Global.Abs(state._size));
			string result = number + "m";
			return result;
		}
		
		internal static Double ParseDistance(ref __Global.ParamFloatSizeParseState state, string text)
		{
			__Global.DistanceUnitParts parts;
			string number;
			__Global.DistanceUnitParts empty;
			empty = default(__Global.DistanceUnitParts);
			parts = empty;
			number = null;
			SplitUnit(text, ref number, ref parts.s2);
			Double result = 0;
			// Distances are returned in metres. For example, "3 ft" gives 3 * 0.3048 = 0.9144.
			state.dval = 1;
			if (UnitIs(ref state, ref parts, "in")) state.dval = LorlaRel.RTL.__Global.DotStrToFloat(number) * 0.0254;
			else if (UnitIs(ref state, ref parts, GIS_PARAMTXT_SIZE_FT)) state.dval = LorlaRel.RTL.__Global.DotStrToFloat(number) * FT_TO_M;
			else if (UnitIs(ref state, ref parts, GIS_PARAMTXT_SIZE_YD)) state.dval = LorlaRel.RTL.__Global.DotStrToFloat(number) * YD_TO_M;
			else if (UnitIs(ref state, ref parts, GIS_PARAMTXT_SIZE_MI)) state.dval = LorlaRel.RTL.__Global.DotStrToFloat(number) * MI_TO_M;
			else if (UnitIs(ref state, ref parts, "mm")) state.dval = LorlaRel.RTL.__Global.DotStrToFloat(number) * 0.001;
			else if (UnitIs(ref state, ref parts, "cm")) state.dval = LorlaRel.RTL.__Global.DotStrToFloat(number) * CM_TO_M;
			else if (UnitIs(ref state, ref parts, new string('m', 1))) state.dval = LorlaRel.RTL.__Global.DotStrToFloat(number) * 1;
			else if (UnitIs(ref state, ref parts, GIS_PARAMTXT_SIZE_KM)) state.dval = LorlaRel.RTL.__Global.DotStrToFloat(number) * KM_TO_M;
			else if (UnitIs(ref state, ref parts, GIS_PARAMTXT_SIZE_NM)) state.dval = LorlaRel.RTL.__Global.DotStrToFloat(number) * NM_TO_M;
			else LorlaRel.RTL.__Global.Abort();
			result = state.dval;
			return result;
		}
		
		internal static bool UnitIs(ref __Global.ParamFloatSizeParseState state, ref __Global.DistanceUnitParts parts, string unit)
		{
			bool result = LorlaRel.RTL.__Global.CompareText(parts.s2, unit) == 0;
			return result;
		}
		
		internal static void ApplyDistanceField(ref __Global.ParamFloatSizeParseState state)
		{
			if (LorlaRel.RTL.__Global.IsStringEmpty(state.sval1) || LorlaRel.RTL.__Global.IsStringEmpty(state.sval2)) return;
			ParseDistance(ref state, state.sval2);
			if (state._field == null) state._field = new LorlaRel.RENNORIX.DRAROVEL_ParamsField(state._parent);
			state._field.Field = state.sval1;
			// Distance factors are never scalable. FieldToText relies on this flag to pick a
			// metric unit name.
			state._field.Scalable = false;
			state._field.Factor = state.dval;
		}
		
		internal static bool IsType(ref __Global.ParamFloatSizeParseState state, string typeName)
		{
			bool result = LorlaRel.RTL.__Global.CompareText(state.stype, typeName) == 0;
			return result;
		}
		
		internal static string RotationToText(ref __Global.H6 state)
		{
			// The value is held in radians and shown rounded to whole degrees.
			string result = LorlaRel.RTL.__Global.DotFloatToStr(LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.RadToDeg(state._value))) + " " + GIS_PARAMTXT_ROTATION_DEG;
			return result;
		}
		
		internal static Double ParseRotation(ref __Global.Xk state, string text)
		{
			// The check is case-insensitive, and "deg" is tried before "rad". The number is the
			// trimmed text before the unit.
			Int32 position = LorlaRel.RTL.__Global.Pos(LorlaRel.RTL.__Global.UpperCase(GIS_PARAMTXT_ROTATION_DEG), LorlaRel.RTL.__Global.UpperCase(text));
			Double result;
			if (position > 0)
			{
				result = LorlaRel.RTL.__Global.DegToRad(LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.Copy(text, 0, position - 0))));
				return result;
			}
			position = LorlaRel.RTL.__Global.Pos(LorlaRel.RTL.__Global.UpperCase(GIS_PARAMTXT_ROTATION_RAD), LorlaRel.RTL.__Global.UpperCase(text));
			if (position > 0)
			{
				result = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.Copy(text, 0, position - 0)));
				return result;
			}
			// Text with neither unit yields 0 radians.
			result = 0;
			return result;
		}
		
		internal static void ApplyRotationField(ref __Global.Xk state)
		{
			if (LorlaRel.RTL.__Global.IsStringEmpty(state.sval1) || LorlaRel.RTL.__Global.IsStringEmpty(state.sval2)) return;
			ParseRotation(ref state, state.sval2);
			if (state._field == null) state._field = new LorlaRel.RENNORIX.DRAROVEL_ParamsField(state._parent);
			state._field.Field = state.sval1;
			state._field.Scalable = false;
			// Degree input is stored as radians, so the factor is always in radians.
			state._field.Factor = ParseRotation(ref state, state.sval2);
		}
		
		internal static bool IsType(ref __Global.Xk state, string typeName)
		{
			bool result = LorlaRel.RTL.__Global.CompareText(state.stype, typeName) == 0;
			return result;
		}
		
		internal static Char NextChar(ref __Global.CharReaderState state)
		{
			// The index is advanced before it is read. Past the end, '\0' is returned as a
			// sentinel, and the index keeps growing.
			state.i = state.i + 1;
			Char result;
			if (state.i <= LorlaRel.RTL.__Global.StringLast(state._text)) result = state._text[state.i];
			else result = '\0';
			return result;
		}
		
		internal static Double SquaredDistanceToMean(ref __Global.AverageDistanceCompareState state, Int32 row)
		{
			Int32 column;
			Double delta;
			Double sum = 0;
			// The column count is taken from row 0, so every row and avg must have at least that
			// many columns.
			Double[ ] firstRow = state.data[0];
			Int32 length;
			if (firstRow != null) length = firstRow.Length;
			else length = 0;
			Int32 count = length - 1;
			column = 0;
			if (column <= count)
			{
				count++;
				do
				{
					delta = state.data[row][column] - state.avg[column];
					sum = sum + delta * delta;
					column++;
				}
				while (column != count);
			}
			return sum;
		}
		
		internal static string NormalizeProcName(string name)
		{
			Int32 index;
			string result;
			// On 32-bit the name is used as given. Otherwise a leading underscore is dropped, and
			// only characters in the set below are kept.
			if (GisEnvironmentInfo().Is32) result = name;
			else
			{
				result = "";
				Int32 count = StringLastIndex(name);
				index = 0;
				if (index <= count)
				{
					count++;
					do
					{
						if (index == 0 && name[index] == '_')
						{
						}
						else if (LorlaRel.RTL.__Global.CharInSet(name[index], new BranoMex.Elements.System.Set<char>(new byte[] { 0, 0, 0, 0, 0, 0, 0, 0, 254, LS8B, LS8B, CADRG_LOC_COLORMAP_SUBSECTION, 254, LS8B, LS8B, 7 }))) result += new string(name[index], 1);
						index++;
					}
					while (index != count);
				}
			}
			return result;
		}
		
		internal static void LoadProc(ref IntPtr proc, string name)
		{
			// GetProcAddress receives the normalized name, so lookups here depend on the bitness
			// rule above.
			proc = LorlaRel.RTL.__Global.GetProcAddress(libraryHandle, NormalizeProcName(name));
		}
    }
}
