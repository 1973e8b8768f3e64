/*
 * Holds the SAX parser's error message templates and their numeric codes, plus small string
 * helpers. The templates carry printf-style %d and %s placeholders. The helpers clear
 * StringBuilders, give a null-safe length, and split a qualified name at a colon.
 */
using System;
using System.Text;
using System.Xml.XPath;
using System.Xml.Schema;
using LorlaRel.RTL;



namespace LorlaRel.RTL.XML
{
	public static class __Global
	{

		public const string SAX_MSG_ERROR = "Error parsing XML (line %d, column %d) with the message: ";
		public const string SAX_ERR_GENERIC = "Unexpected character.";
		/// <summary>
		/// The codes run consecutively from 61696 to 61701, one for each message.
		/// </summary>
		public const int SAX_ERR_CODE_GENERIC = 61696;
		public const string SAX_ERR_XML = "XML declaration must appear before the root element.";
		public const int SAX_ERR_CODE_XML = 61697;
		public const string SAX_ERR_DOCTYPE = "Document type declaration must appear before the root element.";
		public const int SAX_ERR_CODE_DOCTYPE = 61698;
		public const string SAX_ERR_ELEMENTEND = "End tag </%s> does not match the last start tag <%s>.";
		public const int SAX_ERR_CODE_ELEMENTEND = 61699;
		public const string SAX_ERR_ATTIRBUTEVALUE = "Attribute value is not placed between quotes.";
		public const int SAX_ERR_CODE_ATTIRBUTEVALUE = 61700;
		public const string SAX_ERR_CER = "Wrong character entity reference.";
		public const int SAX_ERR_CODE_CER = 61701;

		internal static void saxSBClear(StringBuilder _sb)
		{
			// Setting Length to 0 empties the builder in place, so callers keep using the same
			// instance.
			_sb.Length = 0;
		}

		internal static int saxLength(string _str)
		{
			string s = _str;
			// A null string yields 0 instead of throwing.
			int len = ((s != null)) ? s.Length : 0;
			return len;
		}

		/// <summary>
		/// Scanning starts at index 0 and stops at the first colon, so "a:b:c" is divided at index
		/// 1. If there is no colon, left becomes empty, right becomes the whole input, and the
		/// method returns false.
		/// </summary>
		internal static bool xml_colon_separate(string _str, out string _left, out string _right)
		{
			int l;
			bool found = false;
			_left = null;
			_right = null;
			l = LorlaRel.RTL.__Global.StringLast(_str);
			int upper = l;
			int i = 0;
			if (i <= upper) {
				// Stop is one past upper, so the do-while checks every index from 0 through upper
				// inclusive.
				int stop = upper; stop++;
				do {
					if ((_str[i] == ':')) {
						_left = LorlaRel.RTL.__Global.Copy(_str, 0, (i - 0));
						_right = LorlaRel.RTL.__Global.Copy(_str, (i + 1), (l - i));
						found = true;
						break;
					}
					i++;
				}
				while (i != stop);
			}
			if (!found) {
				_left = "";
				_right = _str;
			}
			return found;
		}


		internal static void xmlSBClear(StringBuilder _sb)
		{
			_sb.Length = 0;
		}
	}
}
