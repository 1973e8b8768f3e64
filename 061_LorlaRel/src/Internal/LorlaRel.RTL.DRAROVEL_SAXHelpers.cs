/*
 * Helpers for a SAX-style reader: a list of text pieces joined on demand, a stack of open element
 * names with the namespace mappings each element declared, a locator that reads its position from
 * a content handler, and a handler that only inspects the XML declaration to choose a code page.
 * When an element is popped, the stack calls its handler to end that element's prefix mappings. So
 * handler must be assigned before a mapping with a non-empty prefix is popped.
 */
using System ;
using System.Collections.Generic ;
using System.Text ;
using System.Windows.Controls ;

using LorlaRel.RTL ;

namespace Internal
{
	using LorlaRel.RTL;

	using LorlaRel.XML;

	/// <summary>
	/// GetText reads Count, not Items.Count. Add and Clear keep the two in step, so pieces put
	/// straight into Items are not joined.
	/// </summary>
	internal class SAXStringChunks
	{
		private int capacity;
		public System.Collections.Generic.List<String> Items;
		public int Count;
		public SAXStringChunks(int _capacity)
		{
			capacity = _capacity;
			Items = new System.Collections.Generic.List<String>();
			Items.Capacity=_capacity;
		}
		public void Add(string _text)
		{
			Items.Add(_text);
			Count++;
		}
		public void Clear()
		{
			Items.Clear();
			Count = 0;
		}
		public string GetText()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder() ;
			try
			{
				int i;
				int last;
				// Raising last by one makes the do/while walk i from 0 through Count-1 inclusive.
				// The guard skips the loop when Count is 0, which yields an empty string. Example:
				// pieces "ab" and "cd" give "abcd".
				last=Count-1;
				i = 0;
				if(i <= last) { last++; do
				{
					sb.Append(Items[i]);
				}
				while(++i != last); }
				;
				return sb.ToString() ;
			}
			finally
			{
				// Runs after ToString has produced the result, and strings are immutable, so
				// releasing the builder leaves the returned text intact.
				object obj=sb;LorlaRel.RTL.__Global.FreeObject(ref obj);sb=(System.Text.StringBuilder)obj;
			}
		}
	}

	internal class SAXNamespaceMapping
	{
		public string ElementName;
		public string Prefix;
		public string Uri;
		public SAXNamespaceMapping()
		{
		}
	}

	/// <summary>
	/// Element names are kept newest last. Mappings are appended in the same order, so the
	/// innermost element's mappings sit at the end of the list.
	/// </summary>
	internal class SAXElementStack
	{
		internal LorlaRel.XML.DRAROVEL_SAXContentHandler handler;
		internal List<String> elements;
		internal List<SAXNamespaceMapping> mappings;
		internal string getCurrentElement()
		{
			string res;
			if( elements.Count>0)
			{
				res = elements[elements.Count-1];
			}
			else
			{
				res  = "";
			}
			return res;
		}
		internal int getCount()
		{
			int res = elements.Count ;
			return res;
		}
		public SAXElementStack()
		{
			elements = new List<String>();
			mappings = new List<SAXNamespaceMapping>();
		}
		public void Push(string _name)
		{
			elements.Add(_name);
		}
		public void PushWithMappings(string _name,List<SAXNamespaceMapping> _mappings)
		{
			SAXElementStack self=this;
			self.Push(_name);
			int i;
			int last=_mappings.Count-1;
			i = 0;
			if(i <= last) { last++; do
			{
				mappings.Add(_mappings[i]);
			}
			while(++i != last); }
			;
		}
		public void Pop()
		{
			SAXElementStack self=this;
			if( elements.Count==0)
			{
				return;
			}
			string prefix;
			int i;
			int stop=0;
			// Walks mappings from newest to oldest. It removes each mapping whose ElementName
			// matches the current element and ends it in the handler when its prefix is non-empty.
			// The first mapping of another element stops the walk. Lowering stop to -1 lets the
			// loop reach index 0, and an empty list skips the loop.
			i=mappings.Count-1;
			if(i>=stop) { stop--; do
			{
				if( LorlaRel.RTL.__Global.CompareText( mappings[i].ElementName, self.CurrentElement())==0)
				{
					if( (((( mappings[i].Prefix )==null)?(0):(( mappings[i].Prefix ).Length)))!=0)
					{
						prefix = mappings[i].Prefix;
						handler.EndPrefixMapping(prefix);
					}
					mappings.RemoveAt( i) ;
				}
				else
				{
					break;
				}
			}
			while(--i != stop); }
			;
			// Removed only after the walk, because CurrentElement reads this top name during the
			// comparisons.
			elements.RemoveAt( elements.Count-1) ;
		}
		public void PopTo(string _name)
		{
			SAXElementStack self=this;
			int i;
			int stop=0;
			// Pops until the top name equals _name, and that element stays on the stack. Example:
			// [a, b, c] with "a" pops c and b, leaving [a]. If nothing matches, every element is
			// popped.
			i=elements.Count-1;
			if(i>=stop) { stop--; do
			{
				if( LorlaRel.RTL.__Global.CompareText( _name, elements[i])!=0)
				{
					self.Pop();
				}
				else
				{
					break;
				}
			}
			while(--i != stop); }
			;
		}
		public string FindUri(string _prefix)
		{
			int i;
			string res = default;
			if( mappings.Count==0)
			{
				return res;
			}
			int stop=0;
			// Searches newest first, so an inner binding of a prefix hides an outer one. With no
			// match, the result stays null.
			i=mappings.Count-1;
			if(i>=stop) { stop--; do
			{
				if( LorlaRel.RTL.__Global.CompareText( mappings[i].Prefix, _prefix)==0)
				{
					res = mappings[i].Uri;
					break;
				}
			}
			while(--i != stop); }
			;
			return res;
		}
		public void Clear()
		{
			mappings.Clear();
			elements.Clear();
		}
		public string CurrentElement()
		{
			SAXElementStack self=this;
			return self.getCurrentElement();
		}
		public int Count
        {
            get
            {
                SAXElementStack self=this;
                return self.getCount();
            }
        }
	}

	/// <summary>
	/// The column comes from the handler's OpJE and the line from SpJW, and both are -1 with no
	/// handler. Public and system IDs are always empty.
	/// </summary>
	internal class SAXLocator : LorlaRel.XML.ISAXLocator_
	{
		internal LorlaRel.XML.DRAROVEL_SAXContentHandler handler;
		protected internal override int fget_ColumnNumber()
		{
			int res;
			if( handler!=null)
			{
				res = handler.OpJE;
			}
			else
			{
				res = -1;
			}
			return res;
		}
		protected internal override int fget_LineNumber()
		{
			int res;
			if( handler!=null)
			{
				res = handler.SpJW;
			}
			else
			{
				res = -1;
			}
			return res;
		}
		protected internal override string fget_PublicId()
		{
			string res  = "";
			return res;
		}
		protected internal override string fget_SystemId()
		{
			string res  = "";
			return res;
		}
		public SAXLocator()
		{
		}
		public override void GetColumnNumber(out int _column)
		{
			if( handler!=null)
			{
				_column = handler.OpJE;
			}
			else
			{
				_column = -1;
			}
		}
		public override void GetLineNumber(out int _line)
		{
			if( handler!=null)
			{
				_line = handler.SpJW;
			}
			else
			{
				_line = -1;
			}
		}
		public override void GetPublicId(out string _id)
		{
			_id  = "";
		}
		public override void GetSystemId(out string _id)
		{
			_id  = "";
		}
	}

	/// <summary>
	/// Any start element, XML declaration or error sets bBreak. Only the declaration's encoding
	/// name changes CodePage.
	/// </summary>
	internal class SAXEncodingDetector : LorlaRel.XML.DRAROVEL_SAXContentHandler
	{
		public int CodePage;
		public SAXEncodingDetector()
		{
			bEncoding = false;
			bReadLineOnly = true;
			CodePage = 65001;
		}
		public override void StartElement(string _uri,string _lname,string _qname,LorlaRel.XML.IVBSAXAttributes _attribs)
		{
			bBreak = true;
		}
		public override void _XMLDecl(string _ver,string _enc,string _stndl)
		{
			// The first listed name that CompareText matches wins; for example "ISO-8859-2" sets
			// 28592. An unlisted or absent name leaves the constructor's 65001.
			if( LorlaRel.RTL.__Global.CompareText( _enc, "UTF-8")==0)
			{
				CodePage = 65001;
			}
			else
			if( LorlaRel.RTL.__Global.CompareText( _enc, "UTF-16")==0)
			{
				CodePage = 1200;
			}
			else
			if( LorlaRel.RTL.__Global.CompareText( _enc, "ISO-10646-UCS-2")==0)
			{
				CodePage = 1200;
			}
			else
			if( LorlaRel.RTL.__Global.CompareText( _enc, "ISO-10646-UCS-4")==0)
			{
				CodePage = 12000;
			}
			else
			if( ( LorlaRel.RTL.__Global.CompareText( _enc, "ISO-8859-1")==0  )  || (LorlaRel.RTL.__Global.CompareText( _enc, "Windows-1252")==0))
			{
				CodePage = 28591;
			}
			else
			if( LorlaRel.RTL.__Global.CompareText( _enc, "ISO-8859-2")==0)
			{
				CodePage = 28592;
			}
			else
			if( LorlaRel.RTL.__Global.CompareText( _enc, "ISO-8859-3")==0)
			{
				CodePage = 28593;
			}
			else
			if( LorlaRel.RTL.__Global.CompareText( _enc, "ISO-8859-4")==0)
			{
				CodePage = 28594;
			}
			else
			if( LorlaRel.RTL.__Global.CompareText( _enc, "ISO-8859-5")==0)
			{
				CodePage = 28595;
			}
			else
			if( LorlaRel.RTL.__Global.CompareText( _enc, "ISO-8859-6")==0)
			{
				CodePage = 28596;
			}
			else
			if( LorlaRel.RTL.__Global.CompareText( _enc, "ISO-8859-7")==0)
			{
				CodePage = 28597;
			}
			else
			if( LorlaRel.RTL.__Global.CompareText( _enc, "ISO-8859-8")==0)
			{
				CodePage = 28598;
			}
			else
			if( LorlaRel.RTL.__Global.CompareText( _enc, "ISO-8859-9")==0)
			{
				CodePage = 28599;
			}
			else
			if( LorlaRel.RTL.__Global.CompareText( _enc, "ISO-2022-JP")==0)
			{
				CodePage = 50220;
			}
			else
			if( LorlaRel.RTL.__Global.CompareText( _enc, "SHIFT_JIS")==0)
			{
				CodePage = 932;
			}
			else
			if( LorlaRel.RTL.__Global.CompareText( _enc, "EUC-JP")==0)
			{
				CodePage = 20932;
			}
			bBreak = true;
		}
		public override void Error(LorlaRel.XML.ISAXLocator_ _locator,string _message,int _code)
		{
			bBreak = true;
		}
		public override void FatalError(LorlaRel.XML.ISAXLocator_ _locator,string _message,int _code)
		{
			bBreak = true;
		}
	}
}
