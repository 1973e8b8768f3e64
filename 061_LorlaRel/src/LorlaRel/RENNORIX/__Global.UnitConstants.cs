/*
 * Holds shared unit names, length conversion factors and sizing constants, plus two string
 * helpers. Lengths convert through millimetres or metres using the *_TO_MM and *_TO_M factors.
 * TryParseFirstNumber finds the first run of characters accepted by InCharSet and passes that
 * substring to Val.
 */
namespace LorlaRel.RENNORIX
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Linq;
	using global::System.Text;
	using global::System.Drawing;
	using global::System.Diagnostics;
	using global::BranoMex.Elements.System;
	
	public static partial class __Global
	{
		public const Double LOCAL_TOLERANCE_DIV = 1000000;
		public const Double GISVIEWER3D_NORM_VALUE = 20;
		public const string GIS_PARAMTXT_SIZE_HAIR = "HAIR";
		public const string GIS_PARAMTXT_SIZE_DIP = "dip";
		public const string GIS_PARAMTXT_SIZE_TWIPS = "twips";
		public const string GIS_PARAMTXT_SIZE_KM = "km";
		public const string GIS_PARAMTXT_SIZE_FT = "ft";
		public const string GIS_PARAMTXT_SIZE_YD = "yd";
		public const string GIS_PARAMTXT_SIZE_MI = "mi";
		public const string GIS_PARAMTXT_SIZE_NM = "nm";
		public const string GIS_PARAMTXT_SIZE_MU = "mu";
		public const string GIS_PARAMTXT_ROTATION_DEG = "deg";
		/// <summary>
		/// Twips are 1/1440 inch, so 1440 / 25.4 gives about 56.69 twips per millimetre.
		/// </summary>
		public const Double MM_TO_TWIPS = 56.692913386;
		public const Double IN_TO_MM = 25.4;
		public const Double FT_TO_MM = 304.79999999999995;
		public const Double YD_TO_MM = 914.3999999999999;
		public const Double MI_TO_MM = 1609343.9999999998;
		public const Double NM_TO_MM = 1852000;
		public const Double FT_TO_M = 0.30479999999999996;
		public const Double YD_TO_M = 0.9143999999999999;
		public const Double MI_TO_M = 1609.3439999999998;
		public const Double CM_TO_M = 0.01;
		public const Double NM_TO_M = 1852;
		public const Int32 GIS_AUTOSIZE_SIZE = 1000000000;
		public const Int32 GIS_AUTOSIZE_SIZE_MU = 2000000000;
		internal static IntPtr libraryHandle;
		public const Int32 CADRG_LOC_COLORMAP_SUBSECTION = 135;
		public const string v0RvpzxCfWAue22dj7sMRU9z0 = "MPijgVLUV9Gl3b8etBk0IMwKa5HOI4wn2KeqCgq8h+NxKIgQMRBr7Q==";
		#region Nested Types
		#endregion
		#region Methods
		#region Private helpers
		
		internal static Int32 StringLastIndex(string text)
		{
			Int32 last;
			// Null and empty text both give -1, so loops bounded by start <= last never run.
			if (text != null) last = text.Length - 1;
			else last = -1;
			return last;
		}
		
		internal static bool TryParseFirstNumber(string text, ref Int32 value)
		{
			Int32 errorCode = 0;
			Int32 start, length, last;
			bool result;
			if (LorlaRel.RTL.__Global.IsStringEmpty(text))
			{
				result = false;
				// Empty input resets the caller's value to 0 instead of leaving it unchanged.
				value = 0;
				return result;
			}
			start = 0;
			last = LorlaRel.RTL.__Global.StringLast(text);
			while (start <= last && !InCharSet(text[start], new string[] { GDF_RELDEFREC })) start++;
			length = 0;
			while (start + length <= last && InCharSet(text[start + length], new string[] { GDF_RELDEFREC })) length++;
			LorlaRel.RTL.__Global.Val(LorlaRel.RTL.__Global.Copy(text, start, length), ref value, ref errorCode);
			// Success depends only on Val leaving errorCode at its initial 0.
			result = errorCode == 0;
			return result;
		}
		
		#endregion
		
		#endregion
	}
}
