/*
 * Serializes SAX-style events as XML text into a stream, building each piece in oBuilder, writing
 * it through oWriter and clearing the builder after every event. StartElement leaves its tag open
 * (bEmpty), so the next event decides how it ends: EndElement with the same name writes "/>",
 * while text, a child element, a comment, CDATA or a processing instruction first closes it with
 * ">". iIndent follows element depth and drives indentation, and bInCDATA switches off escaping,
 * indentation and line breaks between StartCDATA and EndCDATA. EndDocument closes the writer, so
 * it has to come last.
 */
using System;
using System.IO;
using System.Text;
using LorlaRel.RTL;
namespace LorlaRel.XML
{
	public class DRAROVEL_SAXWriter
	{
		/// <summary>
		/// Finishes the pending start tag as self-closing or open, adds the line break and flushes;
		/// callers reset bEmpty.
		/// </summary>
		internal void closeElement(bool _empty)
		{
			if (_empty)
			{
				this.oBuilder.Append((System.Char)'/');
				this.oBuilder.Append((System.Char)'>');
				this.appendCRLF();
				this.oWriter.Write(this.oBuilder.ToString());
				__Global.saxSBClear(this.oBuilder);
			}
			else
			{
				this.oBuilder.Append((System.Char)'>');
				this.appendCRLF();
				this.oWriter.Write(this.oBuilder.ToString());
				__Global.saxSBClear(this.oBuilder);
			}
		}
		/// <summary>
		/// Scan state for appendChars: Start is where the pending unescaped run begins in _chars,
		/// Length how many characters it holds including the one at Index.
		/// </summary>
		public struct CharsState
		{
			public DRAROVEL_SAXWriter Writer;
			public System.String _chars;
			public System.Int32 Start;
			public System.Int32 Length;
			public System.Int32 Index;
		}
		
		/// <summary>
		/// Passes Length - 1 because Length already counts the character at Index that is about to
		/// be replaced; Start then skips past it and the run restarts empty.
		/// </summary>
		public static void flushChars(ref DRAROVEL_SAXWriter.CharsState a)
		{
			a.Writer.oBuilder.Append(LorlaRel.RTL.__Global.Copy(a._chars, a.Start, a.Length - 1));
			a.Start = a.Index + 1;
			a.Length = 0;
		}
		
		/// <summary>
		/// Only the five markup characters end the current run; anything else leaves the state
		/// alone so it stays in the run.
		/// </summary>
		public static void escapeChar(ref DRAROVEL_SAXWriter.CharsState a)
		{
			switch (a._chars[a.Index])
			{
				case '<':
					DRAROVEL_SAXWriter.flushChars(ref a);
					a.Writer.oBuilder.Append("&lt;");
					break;
				case '&':
					DRAROVEL_SAXWriter.flushChars(ref a);
					a.Writer.oBuilder.Append("&amp;");
					break;
				case '>':
					DRAROVEL_SAXWriter.flushChars(ref a);
					a.Writer.oBuilder.Append("&gt;");
					break;
				case '"':
					DRAROVEL_SAXWriter.flushChars(ref a);
					a.Writer.oBuilder.Append("&quot;");
					break;
				case '\'':
					DRAROVEL_SAXWriter.flushChars(ref a);
					a.Writer.oBuilder.Append("&apos;");
					break;
			}
		}
		
		/// <summary>
		/// Seeks to the start of the stream, so the stream has to be seekable and output is written
		/// from offset 0; the UTF-8 encoding is created without a byte order mark.
		/// </summary>
		public DRAROVEL_SAXWriter(System.IO.Stream _strm)
		{
			_strm.Seek(0, System.IO.SeekOrigin.Begin);
			this.oWriter = new System.IO.StreamWriter(_strm, (System.Text.Encoding)new UTF8Encoding(false));
			this.oBuilder = new System.Text.StringBuilder();
			this.iIndent = 0;
			this.FIndent = true;
			this.FIndentStr = "  ";
			this.bEmpty = false;
			this.bInCDATA = false;
		}
		
		public void StartDocument()
		{
		}
		
		public void EndDocument()
		{
			this.oWriter.Close();
		}
		
		/// <summary>
		/// Writes "&lt;qname" and the attributes but no "&gt;"; bEmpty and sQName remember the open
		/// tag until the next event closes it. Attribute values are escaped by putCharEntRef.
		/// </summary>
		public void StartElement(System.String _uri, System.String _lname, System.String _qname, LorlaRel.XML.IVBSAXAttributes _attribs)
		{
			this.closeNotEmpty();
			this.bEmpty = true;
			this.bTextNode = false;
			this.sQName = _qname;
			this.appendIndent();
			this.oBuilder.Append((System.Char)'<');
			this.oBuilder.Append(_qname);
			if (_attribs != null)
			{
				for (System.Int32 i = 0; i <= _attribs.Length - 1; i++)
				{
					this.oBuilder.Append((System.Char)' ');
					this.oBuilder.Append(_attribs.GetQName(i));
					this.oBuilder.Append((System.Char)'=');
					this.oBuilder.Append((System.Char)'"');
					this.oBuilder.Append(this.putCharEntRef(_attribs.GetValue(i)));
					this.oBuilder.Append((System.Char)'"');
				}
			}
			this.oWriter.Write(this.oBuilder.ToString());
			this.incIndent();
			__Global.saxSBClear(this.oBuilder);
		}
		
		public void EndElement(System.String _uri, System.String _lname, System.String _qname)
		{
			// Depth drops before any indent is written, so the closing tag lines up with its start
			// tag.
			this.decIndent();
			// Collapses to "/>" only when nothing was written since StartElement for this same
			// name.
			if (this.bEmpty && LorlaRel.RTL.__Global.CompareText(this.sQName, _qname) == 0)
			{
				this.closeElement(true);
				this.bEmpty = false;
				return;
			}
			// After text the closing tag follows the text directly, with no indentation.
			if (!this.bTextNode)
			{
				this.appendIndent();
			}
			this.bEmpty = false;
			this.bTextNode = false;
			this.oBuilder.Append("</");
			this.oBuilder.Append(_qname);
			this.oBuilder.Append((System.Char)'>');
			this.appendCRLF();
			this.oWriter.Write(this.oBuilder.ToString());
			__Global.saxSBClear(this.oBuilder);
		}
		
		public void Characters(System.String _chars)
		{
			// Closes a pending start tag with ">" but adds no line break, so text stays on the
			// tag's line; inside CDATA the text is written unescaped.
			this.bTextNode = true;
			if (this.bEmpty)
			{
				this.oBuilder.Append((System.Char)'>');
				this.bEmpty = false;
			}
			this.appendChars(_chars, !this.bInCDATA);
			this.oWriter.Write(this.oBuilder.ToString());
			__Global.saxSBClear(this.oBuilder);
		}
		
		public void ProcessingInstruction(System.String _target, System.String _data)
		{
			this.closeNotEmpty();
			this.appendIndent();
			this.oBuilder.Append((System.Char)'<');
			this.oBuilder.Append((System.Char)'?');
			this.oBuilder.Append(_target);
			this.oBuilder.Append((System.Char)' ');
			this.oBuilder.Append(_data);
			this.oBuilder.Append((System.Char)'?');
			this.oBuilder.Append((System.Char)'>');
			// A literal CRLF rather than appendCRLF, so this break is written even when
			// SaveCompact is set.
			this.oBuilder.Append("\r\n");
			this.oWriter.Write(this.oBuilder.ToString());
			__Global.saxSBClear(this.oBuilder);
		}
		
		public void StartCDATA()
		{
			this.closeNotEmpty();
			this.appendIndent();
			this.oBuilder.Append("<![CDATA[");
			this.oWriter.Write(this.oBuilder.ToString());
			__Global.saxSBClear(this.oBuilder);
			// Set after the flush, so the opening marker itself is indented normally.
			this.bInCDATA = true;
		}
		
		public void EndCDATA()
		{
			this.oBuilder.Append("]]>");
			this.oBuilder.Append("\r\n");
			this.oWriter.Write(this.oBuilder.ToString());
			__Global.saxSBClear(this.oBuilder);
			this.bInCDATA = false;
		}
		internal System.IO.StreamWriter oWriter;
		internal System.Text.StringBuilder oBuilder;
		internal System.Int32 iIndent;
		internal System.String sQName;
		internal System.Boolean bEmpty;
		internal System.Boolean bTextNode;
		internal System.Boolean bInCDATA;
		internal System.Text.Encoding oEnc;
		
		public bool Indent
		{
			get
			{
				return FIndent;
			}
			set
			{
				FIndent = value;
			}
		}
		
		public System.String IndentString
		{
			get { return FIndentStr; }
			set
			{
				FIndentStr = value;
			}
		}
		internal System.Boolean FIndent;
		internal System.String FIndentStr;
		
		/// <summary>
		/// Defaults version to 1.0 and encoding to UTF-8 when empty or null; standalone is written
		/// only when given. It does not close a pending start tag, so it belongs before the first
		/// element.
		/// </summary>
		public void _XMLDecl(System.String _ver, System.String _enc, System.String _stndl)
		{
			this.oBuilder.Append("<?xml ");
			this.oBuilder.Append("version=\"");
			if ((_ver != null ? _ver.Length : 0) > 0)
			{
				this.oBuilder.Append(_ver);
			}
			else
			{
				this.oBuilder.Append("1.0");
			}
			this.oBuilder.Append("\" encoding=\"");
			if ((_enc != null ? _enc.Length : 0) > 0)
			{
				this.oBuilder.Append(_enc);
			}
			else
			{
				this.oBuilder.Append("UTF-8");
			}
			if ((_stndl != null ? _stndl.Length : 0) > 0)
			{
				this.oBuilder.Append("\" standalone=\"");
				this.oBuilder.Append(_stndl);
			}
			this.oBuilder.Append("\"?>");
			this.oBuilder.Append("\r\n");
			this.oWriter.Write(this.oBuilder.ToString());
			__Global.saxSBClear(this.oBuilder);
		}
		
		/// <summary>
		/// The DOCTYPE body is copied unescaped.
		/// </summary>
		public void _DocType(System.String _data)
		{
			this.oBuilder.Append("<!DOCTYPE ");
			this.appendChars(_data, false);
			this.oBuilder.Append((System.Char)'>');
			this.oBuilder.Append("\r\n");
			this.oWriter.Write(this.oBuilder.ToString());
			__Global.saxSBClear(this.oBuilder);
		}
		
		public void _Content(System.String _chars)
		{
			this.Characters(_chars);
		}
		
		public void _Comment(System.String _chars)
		{
			this.closeNotEmpty();
			this.appendIndent();
			this.oBuilder.Append("<!-- ");
			this.appendChars(_chars, false);
			this.oBuilder.Append(" -->");
			this.oBuilder.Append("\r\n");
			this.oWriter.Write(this.oBuilder.ToString());
			__Global.saxSBClear(this.oBuilder);
		}
		
		/// <summary>
		/// Writes the whole section in one call without touching bInCDATA, so _chars is copied as
		/// is and the surrounding state is unchanged.
		/// </summary>
		public void _CDATA(System.String _chars)
		{
			this.closeNotEmpty();
			this.appendIndent();
			this.oBuilder.Append("<![CDATA[");
			this.oBuilder.Append(_chars);
			this.oBuilder.Append("]]>");
			this.oBuilder.Append("\r\n");
			this.oWriter.Write(this.oBuilder.ToString());
			__Global.saxSBClear(this.oBuilder);
		}
		
		
		public bool SaveCompact
		{
			get
			{
				return FCompact;
			}
			set
			{
				FCompact = value;
			}
		}
		internal System.Boolean FCompact;
		
		internal void closeNotEmpty()
		{
			if (this.bEmpty)
			{
				this.closeElement(false);
				this.bEmpty = false;
			}
		}
		
		internal void incIndent()
		{
			if (!this.bInCDATA)
			{
				this.iIndent++;
			}
		}
		
		internal void decIndent()
		{
			if (!this.bInCDATA)
			{
				this.iIndent--;
			}
		}
		
		/// <summary>
		/// Writes IndentString iIndent times, and nothing inside CDATA or in compact mode. At depth
		/// 2 with the default two spaces this gives four spaces.
		/// </summary>
		internal void appendIndent()
		{
			if (this.bInCDATA)
			{
				return;
			}
			if (this.SaveCompact)
			{
				return;
			}
			for (System.Int32 i = 1; i <= this.iIndent; i++)
			{
				this.oBuilder.Append(this.IndentString);
			}
		}
		
		internal void appendCRLF()
		{
			if (this.bInCDATA)
			{
				return;
			}
			if (this.SaveCompact)
			{
				return;
			}
			this.oBuilder.Append((System.Char)13);
			this.oBuilder.Append((System.Char)10);
		}
		
		/// <summary>
		/// With _bspc false the text is copied raw. Otherwise it scans with CharsState: for
		/// "a&lt;b", index 1 triggers a flush of one character from Start 0, then "&amp;lt;", Start
		/// becomes 2 and Length 0; after the loop the remaining run from Start 2 with Length 1 is
		/// appended.
		/// </summary>
		internal void appendChars(System.String _chars, System.Boolean _bspc)
		{
			CharsState T;
			T = new CharsState();
			T.Writer = this;
			T._chars = _chars;
			if (_bspc)
			{
				T.Start = 0;
				T.Length = 0;
				System.Int32 last = LorlaRel.RTL.__Global.StringLast(T._chars);
				for (T.Index = 0; T.Index <= last; T.Index++)
				{
					T.Length = T.Length + 1;
					DRAROVEL_SAXWriter.escapeChar(ref T);
				}
				this.oBuilder.Append(LorlaRel.RTL.__Global.Copy(T._chars, T.Start, T.Length));
			}
			else
			{
				this.oBuilder.Append(T._chars);
			}
		}
		
		/// <summary>
		/// Escapes attribute values character by character into a separate builder, which is
		/// released through FreeObject even if the loop throws.
		/// </summary>
		internal System.String putCharEntRef(System.String _str)
		{
			System.String result = default(System.String);
			System.Text.StringBuilder oBuilder = new System.Text.StringBuilder();
			try
			{
				System.Int32 last = LorlaRel.RTL.__Global.StringLast(_str);
				for (System.Int32 i = 0; i <= last; i++)
				{
					System.Char vChar = _str[i];
					switch (vChar)
					{
						case '<':
							oBuilder.Append("&lt;");
							break;
						case '&':
							oBuilder.Append("&amp;");
							break;
						case '>':
							oBuilder.Append("&gt;");
							break;
						case '"':
							oBuilder.Append("&quot;");
							break;
						case '\'':
							oBuilder.Append("&apos;");
							break;
						default:
							oBuilder.Append(vChar);
							break;
					}
				}
				result = oBuilder.ToString();
			}
			finally
			{
				System.Object obj = oBuilder;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
			}
			return result;
		}
	}
}
