/*
 * Writes XML to a stream from SAX-style calls. Each call builds its text in buffer, writes it to a
 * UTF-8 StreamWriter with no byte order mark, and clears buffer. A start tag is left open after
 * its attributes, and the next call decides how it ends: EndElement for the same name makes it
 * "/>", Characters closes it with ">" on the same line, and other calls add ">" and a line break.
 * level counts open elements for indentation. inCData turns off indentation, line breaks and
 * escaping between StartCDATA and EndCDATA. Text reaches the stream for certain only after
 * EndDocument flushes the writer.
 */
using System.IO ;
using System.Text ;
using System.Windows.Controls ;

using LorlaRel.RTL ;

namespace LorlaRel.RTL
{
	namespace XML
	{
        /// <summary>
        /// <para>
        /// XML document writer class
        /// </para>
		/// </summary>
        public class DRAROVEL_SAXWriter
		{
			internal StreamWriter writer ;
			internal StringBuilder buffer ;
			internal int level ;
			internal string lastElement ;
			internal bool tagOpen ;
			internal bool hasText ;
			internal bool inCData ;
			internal System.Text.Encoding encoding ;
			internal bool indent ;
			internal string indentString ;
			internal bool saveCompact ;

			/// <summary>
			/// Creates new instance of DRAROVEL_SAXWriter component.
			/// </summary>
			/// <param name="_strm">
			/// Stream to store the XML
			/// </param>
            public DRAROVEL_SAXWriter(System.IO.Stream _strm)
			{
				// Writing begins at offset 0, so the stream must be seekable, and bytes already
				// there are overwritten from the start.
				_strm.Seek( 0, SeekOrigin.Begin) ;
				writer = new StreamWriter( _strm, new System.Text.UTF8Encoding(false)) ;
				buffer = new StringBuilder() ;
				level = 0;
				indent = true;
				indentString = "  ";
				tagOpen = false;
				inCData = false;
			}
			/// <summary>
			/// Only the closing "/&gt;" or "&gt;" is written here; StartElement already wrote the
			/// tag name and attributes.
			/// </summary>
			internal void closeTag( bool _empty)
			{
				DRAROVEL_SAXWriter self=this;
				if( _empty)
				{
					buffer.Append( "/>") ;
					self.writeNewLine();
					writer.Write( buffer.ToString());
					__Global.saxSBClear( buffer) ;
				}
				else
				{
					buffer.Append( '>') ;
					self.writeNewLine();
					writer.Write( buffer.ToString());
					__Global.saxSBClear( buffer) ;
				}
			}
			internal void closeOpenTag()
			{
				DRAROVEL_SAXWriter self=this;
				if( tagOpen)
				{
					self.closeTag( false) ;
					tagOpen = false;
				}
			}
			/// <summary>
			/// Both level changes are skipped inside CDATA, so an element started and ended there
			/// leaves level unchanged.
			/// </summary>
			internal void incLevel()
			{
				if( !inCData)
				{
					level++;
				}
			}
			internal void decLevel()
			{
				if( !inCData)
				{
					level--;
				}
			}
			internal void writeIndent()
			{
				DRAROVEL_SAXWriter self=this;
				if( inCData)
				{
					return;
				}
				if( self.SaveCompact)
				{
					return;
				}
				int i;
				// Appends IndentString once per level, counting from 1, so level 0 adds nothing.
				// With level 2 and the default two spaces, four spaces are added.
				int last=level;
				i = 1;
				if(i <= last) { last++; do
				{
					buffer.Append( self.IndentString) ;
				}
				while(++i != last); }
				;
			}
			/// <summary>
			/// Skipped inside CDATA and in compact mode. Methods that append "\r\n" themselves
			/// still break lines in both cases.
			/// </summary>
			internal void writeNewLine()
			{
				DRAROVEL_SAXWriter self=this;
				if( inCData)
				{
					return;
				}
				if( self.SaveCompact)
				{
					return;
				}
				buffer.Append( "\r\n") ;
			}
			internal void writeText(string _text,bool _escape)
			{
				EscapeState state = default(EscapeState);
				state.owner=this;
				state.chars=_text;
				// start marks the first character not yet written, and length counts characters
				// since start, including the current one. Each special character flushes the run
				// before it and appends its entity. The run left after the last special character
				// is appended below. Example: in "a<b", the '<' at position 1 flushes one
				// character, start becomes 2, and "b" is appended at the end.
				if( _escape)
				{
					state.start=0;
					state.length=0;
					int last=LorlaRel.RTL.__Global.StringLast(state.chars);
					state.pos=0;
					if(state.pos <= last) { last++; do
					{
						state.length=state.length+1;
						escapeChar(ref state);
					}
					while(++state.pos != last); }
					;
					buffer.Append( LorlaRel.RTL.__Global.Copy( state.chars, state.start, state.length)) ;
				}
				else
				{
					buffer.Append( state.chars) ;
				}
			}
			/// <summary>
			/// Replaces &lt;, &amp;, &gt;, double quote and single quote with entities and copies
			/// every other character; for example a"b becomes a&amp;quot;b.
			/// </summary>
			internal string escapeAttribute(string _value)
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder() ;
				try
				{
					int i;
					char ch;
					int last=LorlaRel.RTL.__Global.StringLast(_value);
					i = 0;
					if(i <= last) { last++; do
					{
						ch=_value[i];
						if( ch=='<')
						{
							sb.Append("&lt;");
						} else
						if( ch=='&')
						{
							sb.Append("&amp;");
						} else
						if( ch=='>')
						{
							sb.Append("&gt;");
						} else
						if( ch=='"')
						{
							sb.Append("&quot;");
						} else
						if( ch=='\'')
						{
							sb.Append("&apos;");
						} else
						{
							sb.Append(ch);
						}
					}
					while(++i != last); }
					;
					return sb.ToString() ;
				}
				finally
				{
					object obj=sb;LorlaRel.RTL.__Global.FreeObject(ref obj);sb=(System.Text.StringBuilder)obj;
				}
			}
			/// <summary>
			/// <para>
			/// See SAX API Reference for more details.
			/// </para>
			/// </summary>
			public void StartDocument()
			{
			}
			/// <summary>
			/// <para>
			/// See SAX API Reference for more details.
			/// </para>
			/// </summary>
			public void EndDocument()
			{
				writer.Flush();
			}
			/// <summary>
			/// <para>
			/// See SAX API Reference for more details.
			/// </para>
			/// </summary>
			public void StartElement(string _uri,string _lname,string _qname,LorlaRel.XML.IVBSAXAttributes _attribs)
			{
				DRAROVEL_SAXWriter self=this;
				// A parent start tag that is still open gets ">" and a line break, so this child
				// begins on a new line.
				self.closeOpenTag();
				tagOpen = true;
				hasText = false;
				// Kept so EndElement can tell it is closing this same, still empty element and
				// write "/>".
				lastElement = _qname;
				self.writeIndent();
				buffer.Append( '<') ;
				buffer.Append( _qname) ;
				// Attributes go out by index from 0 to Length-1 with escaped values; a null list
				// writes none. No ">" is added, so the tag stays open.
				if( _attribs!=null)
				{
					int i;
					int last=_attribs.Length-1;
					i = 0;
					if(i <= last) { last++; do
					{
						buffer.Append( ' ');
						buffer.Append( _attribs.GetQName(i));
						buffer.Append( "=\"");
						buffer.Append( self.escapeAttribute( _attribs.GetValue(i)));
						buffer.Append( '"');
					}
					while(++i != last); }
					;
				}
				writer.Write( buffer.ToString());
				// Raised after the indent is written, so this tag sits at its parent's depth and
				// its children one step deeper.
				self.incLevel();
				__Global.saxSBClear( buffer) ;
			}
			/// <summary>
			/// <para>
			/// See SAX API Reference for more details.
			/// </para>
			/// </summary>
			public void EndElement(string _uri,string _lname,string _qname)
			{
				DRAROVEL_SAXWriter self=this;
				self.decLevel();
				// Example: StartElement("br") then EndElement("br") with nothing between writes
				// <br/> and a line break.
				if( ( (tagOpen) && (LorlaRel.RTL.__Global.CompareText( lastElement, _qname)==0) ))
				{
					self.closeTag( true);
					tagOpen = false;
					return;
				}
				// After text, the closing tag follows it on the same line, as in <a>x</a>. After a
				// child element, hasText is false, so the tag gets its own indented line.
				if( !hasText)
				{
					self.writeIndent();
				}
				tagOpen = false;
				hasText = false;
				buffer.Append( "</");
				buffer.Append( _qname);
				buffer.Append( '>');
				self.writeNewLine();
				writer.Write( buffer.ToString());
				__Global.saxSBClear( buffer) ;
			}
			/// <summary>
			/// <para>
			/// See SAX API Reference for more details.
			/// </para>
			/// </summary>
			public void Characters(string _chars)
			{
				DRAROVEL_SAXWriter self=this;
				hasText = true;
				// Ended without a line break so the text follows the start tag directly.
				if( tagOpen)
				{
					buffer.Append( '>') ;
					tagOpen = false;
				}
				// Escaped except between StartCDATA and EndCDATA, where text is written as given.
				self.writeText( _chars, !inCData);
				writer.Write( buffer.ToString());
				__Global.saxSBClear( buffer) ;
			}
			/// <summary>
			/// <para>
			/// See SAX API Reference for more details.
			/// </para>
			/// </summary>
			public void ProcessingInstruction(string _target,string _data)
			{
				DRAROVEL_SAXWriter self=this;
				self.closeOpenTag();
				self.writeIndent();
				buffer.Append( "<?") ;
				buffer.Append( _target) ;
				buffer.Append( ' ') ;
				buffer.Append( _data) ;
				buffer.Append( "?>") ;
				buffer.Append( "\r\n") ;
				writer.Write( buffer.ToString());
				__Global.saxSBClear( buffer) ;
			}
			/// <summary>
			/// <para>
			/// See SAX API Reference for more details.
			/// </para>
			/// </summary>
			public void StartCDATA()
			{
				DRAROVEL_SAXWriter self=this;
				self.closeOpenTag();
				// Indented before inCData is set, so the opening marker gets its indent while
				// everything up to EndCDATA gets none.
				self.writeIndent();
				buffer.Append( "<![CDATA[");
				writer.Write( buffer.ToString());
				__Global.saxSBClear( buffer) ;
				inCData = true;
			}
			/// <summary>
			/// <para>
			/// See SAX API Reference for more details.
			/// </para>
			/// </summary>
			public void EndCDATA()
			{
				buffer.Append( "]]>") ;
				buffer.Append( "\r\n") ;
				writer.Write( buffer.ToString());
				__Global.saxSBClear( buffer) ;
				// Cleared after "]]>" is written, so the line break is appended unconditionally.
				inCData = false;
			}
			public bool Indent
			{
				get
				{
					return indent;
				}
				set
				{
					indent=value;
				}
			}
			public string IndentString
			{
				get
				{
					return indentString;
				}
				set
				{
					indentString=value;
				}
			}
			/// <summary>
			/// A null or empty version or encoding falls back to 1.0 or UTF-8, and standalone is
			/// written only when given. The encoding name is only text, because the constructor
			/// fixes the writer's encoding.
			/// </summary>
			public void _XMLDecl(string _ver,string _enc,string _stndl)
			{
				buffer.Append( "<?xml " ) ;
				buffer.Append( "version=\"" ) ;
				if( (((( _ver )==null)?(0):(( _ver ).Length)))>0)
				buffer.Append( _ver ) ;
				else
				buffer.Append( "1.0" ) ;
				buffer.Append( "\" encoding=\"" ) ;
				if( (((( _enc )==null)?(0):(( _enc ).Length)))>0)
				buffer.Append( _enc ) ;
				else
				buffer.Append( "UTF-8" ) ;
				if( (((( _stndl )==null)?(0):(( _stndl ).Length)))>0)
				{
				buffer.Append( "\" standalone=\"" ) ;
				buffer.Append( _stndl ) ;
				}
				buffer.Append( "\"?>" ) ;
				buffer.Append( "\r\n") ;
				writer.Write( buffer.ToString());
				__Global.saxSBClear( buffer) ;
			}
			public void _DocType(string _data)
			{
				DRAROVEL_SAXWriter self=this;
				buffer.Append( "<!DOCTYPE " ) ;
				// The DOCTYPE body is written unescaped.
				self.writeText( _data, false);
				buffer.Append( '>') ;
				buffer.Append( "\r\n") ;
				writer.Write( buffer.ToString());
				__Global.saxSBClear( buffer) ;
			}
			/// <summary>
			/// <para>
			/// Writes only content (contain no XML elements). Content is escaped.
			/// See SAX API Reference for more details.
			/// </para>
			/// </summary>
			/// <param name="_chars">
			/// content to save
			/// </param>
			public void _Content(string _chars)
			{
				DRAROVEL_SAXWriter self=this;
				self.Characters( _chars);
			}
			/// <summary>
			/// <para>
			/// Writes comment section &lt;!-- _chars --&gt;.
			/// </para>
			/// </summary>
			/// <param name="_chars">
			/// content to save
			/// </param>
			public void _Comment(string _chars)
			{
				DRAROVEL_SAXWriter self=this;
				self.closeOpenTag();
				self.writeIndent();
				buffer.Append( "<!-- ");
				// The comment text is not escaped.
				self.writeText( _chars, false);
				buffer.Append( " -->");
				buffer.Append( "\r\n");
				writer.Write( buffer.ToString());
				__Global.saxSBClear( buffer) ;
			}
			/// <summary>
			/// <para>
			/// Writes CDATA section &lt;![CDATA[_chars]]&gt;.
			/// </para>
			/// </summary>
			/// <param name="_chars">
			/// content to save
			/// </param>
			public void _CDATA(string _chars)
			{
				DRAROVEL_SAXWriter self=this;
				self.closeOpenTag();
				self.writeIndent();
				buffer.Append( "<![CDATA[");
				// The whole section goes out in one call, unescaped, without changing inCData or
				// level.
				buffer.Append( _chars);
				buffer.Append( "]]>");
				buffer.Append( "\r\n");
				writer.Write( buffer.ToString());
				__Global.saxSBClear( buffer) ;
			}
			/// <summary>
			/// If enabled document will be saved without any formatting
			/// </summary>
			public bool SaveCompact
			{
				get
				{
					return saveCompact;
				}
				set
				{
					saveCompact=value;
				}
			}
			/// <summary>
			/// The caller has already counted the current special character in length, so length-1
			/// copies only the run before it. start then moves past that character and length
			/// restarts at 0.
			/// </summary>
			internal static void flushText(ref EscapeState _state)
			{
				_state.owner.buffer.Append( LorlaRel.RTL.__Global.Copy( _state.chars, _state.start, _state.length-1)) ;
				_state.start=_state.pos+1;
				_state.length=0;
			}
			/// <summary>
			/// Plain characters append nothing here; they stay in the pending run until a special
			/// character or the end of writeText writes them.
			/// </summary>
			internal static void escapeChar(ref EscapeState _state)
			{
				char ch=_state.chars[_state.pos];
				if( ch=='<')
				{
					flushText( ref _state) ;
					_state.owner.buffer.Append( "&lt;") ;
				} else
				if( ch=='&')
				{
					flushText( ref _state) ;
					_state.owner.buffer.Append( "&amp;") ;
				} else
				if( ch=='>')
				{
					flushText( ref _state) ;
					_state.owner.buffer.Append( "&gt;") ;
				} else
				if( ch=='"')
				{
					flushText( ref _state) ;
					_state.owner.buffer.Append( "&quot;") ;
				} else
				if( ch=='\'')
				{
					flushText( ref _state) ;
					_state.owner.buffer.Append( "&apos;") ;
				}
			}
			/// <summary>
			/// Passed by ref so start, length and pos carry over from one character to the next.
			/// </summary>
			internal struct EscapeState
			{
				public DRAROVEL_SAXWriter owner;
				public string chars;
				public int start;
				public int length;
				public int pos;
			}
		}
	}
}
