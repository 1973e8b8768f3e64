/*
 * Expands "<#name#>" tokens in text, and splits, extends, decodes and encodes URL strings.
 * TemplateProducer scans the text once with a four-state machine, copying plain characters and
 * resolving each token through a name list or, when no list is given, a callback. The URL helpers
 * work on the first '?' that Pos finds: URLGetPath and URLGetQuery split around it, and
 * URLAddParameter chooses '?' or '&' by it. URLDecode and URLEncode move between percent escapes
 * and UTF-8 bytes.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	public static partial class __Global
	{
			/// <summary>
			/// A token name is the text between "&lt;#" and "#&gt;", and a '#' inside it is kept,
			/// so "&lt;#a#b#&gt;" names "a#b". When _tokenlist is non-null it alone is used. A
			/// known name gives its value, and an unknown one is written back as "&lt;#name#&gt;"
			/// if _leavetoken is set, or as the bare name otherwise. _callback is asked only when
			/// _tokenlist is null, and with both null the token is dropped.
			/// </summary>
			public static string TemplateProducer(string _text, TStringList _tokenlist, DRAROVEL_TemplateProducerCallBack _callback, bool _leavetoken)
			{
				string result = "";
				System.Text.StringBuilder res = default(System.Text.StringBuilder);
				// State 0 copies text, 1 follows a '<', 2 collects a name, and 3 follows a '#'
				// inside the name.
				int state = 0;
				int i = 0;
				char c = '\0';
				System.Text.StringBuilder tagIdx = default(System.Text.StringBuilder);
				int j = 0;
				// Input that IsStringEmpty accepts returns "" before any builder is made.
				if (LorlaRel.RTL.__Global.IsStringEmpty(_text))
				{
					return result;
				}
				res = new System.Text.StringBuilder((_text != null) ? _text.Length : 0);
				tagIdx = new System.Text.StringBuilder();
				try
				{
					// Characters still held in tagIdx when the loop ends, from an unclosed "<" or
					// "<#", are not appended.
					for(int stop_ = LorlaRel.RTL.__Global.StringLast(_text), for__1 = 0, ovf_ = stop_ + 1; for__1 <= stop_; for__1++)
					{
						i = for__1;
						c = _text[i];
						switch(state)
						{
							case 0 :
							{
								if (c == '<')
								{
									tagIdx.Length = 0;
									tagIdx.Append(c);
									state = 1;
								}
								else
								{
									res.Append(c);
								}
								break;
							}
							// A '<' not followed by '#' is written out together with the character
							// after it, so "a<b" stays "a<b".
							case 1 :
							{
								if (c == '#')
								{
									tagIdx.Length = 0;
									state = 2;
								}
								else
								{
									tagIdx.Append(c);
									state = 0;
									res.Append(tagIdx);
									tagIdx.Length = 0;
								}
								break;
							}
							case 2 :
							{
								if (c == '#')
								{
									// tagIdx now holds the name plus this '#'; state 3 then
									// decides whether it ends the token.
									tagIdx.Append(c);
									state = 3;
								}
								else
								{
									tagIdx.Append(c);
								}
								break;
							}
							case 3 :
							{
								switch(c)
								{
									case '>' :
									{
										// Drops the trailing '#' appended in state 2, leaving only
										// the name.
										tagIdx.Length = tagIdx.Length - 1;
										if (_tokenlist != null)
										{
											j = _tokenlist.IndexOfName(tagIdx.ToString());
											if (j >= 0)
											{
												res.Append(_tokenlist.get_Values(tagIdx.ToString()));
											}
											else
											{
												if (_leavetoken)
												{
													res.Append(LorlaRel.RTL.__Global.Format("<#%s#>", new object[]{ tagIdx.ToString() }));
												}
												else
												{
													res.Append(tagIdx);
												}
											}
										}
										else
										{
											if (_callback != null)
											{
												res.Append(_callback(tagIdx.ToString()));
											}
										}
										state = 0;
										tagIdx.Length = 0;
										break;
									}
									// A run of '#' stays in state 3, so "<#a##>" names "a#".
									case '#' :
									{
										tagIdx.Append(c);
										break;
									}
									default:
									{
										tagIdx.Append(c);
										state = 2;
										break;
									}
								}
								break;
							}
						} // switch
					} // for
				} // try
				finally
				{
					// The result is read in finally, before both builders are passed to
					// FreeObject.
					result = res.ToString();
					{
						object __t1 = res;
						LorlaRel.RTL.__Global.FreeObject(ref __t1);
						res = (System.Text.StringBuilder)(__t1);
					}
					{
						object __t2 = tagIdx;
						LorlaRel.RTL.__Global.FreeObject(ref __t2);
						tagIdx = (System.Text.StringBuilder)(__t2);
					}
				} // finally

				return result;
			}
			

			

			public static string URLGetPath(string _url)
			{
				// The test against -1 means the whole URL comes back when there is no '?'.
				int i = LorlaRel.RTL.__Global.Pos("?", _url);
				if (i > -1)
					return LorlaRel.RTL.__Global.Copy(_url, 0, i + 1)
						;
				else
					return _url;
			}
			

			

			public static string URLGetQuery(string _url)
			{
				int i = LorlaRel.RTL.__Global.Pos("?", _url);
				// Up to 16384 characters after the '?' are taken.
				if (i > -1)
					return LorlaRel.RTL.__Global.Copy(_url, i + 1, 16384);
				else
					return "";
			}
			

			

			public static string URLAddParameter(string _url, string _param)
			{
				string result = _url;

				// An empty _param returns _url unchanged.
				if (!LorlaRel.RTL.__Global.IsStringEmpty(_param))
				{
					// Only a '?' at an index above 0 counts as present, and a URL already ending
					// in '?' gets no '&'. So "p?x=1" plus "y=2" gives "p?x=1&y=2", and "p" plus
					// "y=2" gives "p?y=2". _param is appended as given, without encoding.
					if (LorlaRel.RTL.__Global.Pos("?", _url) > 0)
					{
						if (_url[LorlaRel.RTL.__Global.StringLast(_url)] != '?')
							result = result + @"&";
					}
					else
						result = result + @"?";
					result = result + _param;
				}
				return result;
			}
			

			

			public static string URLDecode(string _encodedStr)
			{
				int i = 0;
				System.Text.StringBuilder sb = null;
				string result = "";

				// Null or empty input returns "".
				if ((_encodedStr != null ? _encodedStr.Length : 0) > 0)
				{
					sb = new System.Text.StringBuilder();
					try
					{
						for(i = 0; i <= LorlaRel.RTL.__Global.StringLast(_encodedStr); i++)
						{
							if (_encodedStr[i] == '%')
							{
								// A '%' must be followed by two hex digits. A run of such bytes
								// is collected and read as UTF-8, so multibyte sequences are
								// joined back into one character.
								System.IO.MemoryStream ms = new System.IO.MemoryStream();
								while (i <= LorlaRel.RTL.__Global.StringLast(_encodedStr) && _encodedStr[i] == '%')
								{
									// The two characters after '%' are parsed as hex with a "$"
									// prefix and written as one byte, so "%41%42" gives bytes 0x41
									// and 0x42 and then "AB".
									ms.WriteByte((byte)LorlaRel.RTL.__Global.StrToInt("$" + _encodedStr[i + 1] + _encodedStr[i + 2]));
									i = i + 3;
								}
								// Steps back one, because the while loop has already moved i past
								// the last escape and the for loop adds one more.
								i = i - 1;
								sb.Append(System.Text.Encoding.UTF8.GetString(ms.ToArray()));
							}
							else
								if (_encodedStr[i] == '+')
							{
								// '+' is read as a space, as in form encoding.
								sb.Append(' ');
							}
							else
							{
								sb.Append(_encodedStr[i]);
							}
						} // for

						result = sb.ToString();
					} // try
					finally
					{
						{
							object __t1 = sb;
							LorlaRel.RTL.__Global.FreeObject(ref __t1);
							sb = (System.Text.StringBuilder)(__t1);
						}
					} // finally
				}

				return result;
			}
			

			

			
			public static string URLEncode(string _decodedStr)
			{
				int c = 0;
				byte b = 0;
				byte[] s = null;
				string result = "";
				// Each character is encoded through its UTF-8 bytes, so a non-ASCII character
				// becomes several escapes.
				s = System.Text.Encoding.UTF8.GetBytes(_decodedStr);

				if (s != null)
				{
					for(int stop_ = s.Length - 1, for__1 = 0, ovf_ = stop_ + 1; for__1 <= stop_; for__1++)
					{
						c = for__1;
						b = s[c];
						if ((char)b == '1' || (char)b == '2' || (char)b == '3' || (char)b == '4' || (char)b == '5' ||
							(char)b == '6' || (char)b == '7' || (char)b == '8' || (char)b == '9' ||
							(char)b == 'A' || (char)b == 'B' || (char)b == 'C' || (char)b == 'D' ||
							(char)b == 'E' || (char)b == 'F' || (char)b == 'G' || (char)b == 'H' || (char)b == 'I' ||
							(char)b == 'J' || (char)b == 'K' || (char)b == 'L' || (char)b == 'M' || (char)b == 'N' ||
							(char)b == 'O' || (char)b == 'P' || (char)b == 'Q' || (char)b == 'R' || (char)b == 'S' ||
							(char)b == 'T' || (char)b == 'U' || (char)b == 'V' || (char)b == 'W' || (char)b == 'X' ||
							(char)b == 'Y' || (char)b == 'Z' || (char)b == '_' || (char)b == 'a' ||
							(char)b == 'b' || (char)b == 'c' || (char)b == 'd' || (char)b == 'e' || (char)b == 'f' ||
							(char)b == 'g' || (char)b == 'h' || (char)b == 'i' || (char)b == 'j' || (char)b == 'k' ||
							(char)b == 'l' || (char)b == 'm' || (char)b == 'n' || (char)b == 'o' || (char)b == 'p' ||
							(char)b == 'q' || (char)b == 'r' || (char)b == 's' || (char)b == 't' || (char)b == 'u' ||
							(char)b == 'v' || (char)b == 'w' || (char)b == 'x' || (char)b == 'y' || (char)b == 'z' ||
							(char)b == '-' || (char)b == '.' || (char)b == '~')
						{
							// Bytes in the listed set are copied as single characters; every other
							// byte is escaped.
							result += new string((char)b, 1);
						}
						else
						{
							// Uppercase hex padded to two digits, so a byte of 10 becomes "%0A".
							result += LorlaRel.RTL.__Global.Format("%%%.2x", new object[]{ b });
						}
					} // for
				}

				return result;
			}

	} //.__Global
} //.namespace LorlaRel.RENNORIX
