using System;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// Use this class to preserve images in strings (for serialization).
	/// </summary>
	public class BitmapTypeConverter : BaseTypeConverter
	{
		/// <summary>
		/// Convert from a string to an object.
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		protected override object ObjFromString(string str)
		{
			// An empty string means no value and becomes null. The string itself is returned
			// unparsed, so the result is text, not an image.
			if(str.Length < 1) {
				return null;
			}
			return str;
		}

		/// <summary>
		/// Convert from an object to a string.
		/// </summary>
		/// <param name="o"></param>
		/// <returns></returns>
		protected override string StringFromObj(object o)
		{
			// Null becomes an empty string, which ObjFromString turns back into null.
			if(o != null) {
				return o.ToString();
			}
			return "";
		}
	}
}
