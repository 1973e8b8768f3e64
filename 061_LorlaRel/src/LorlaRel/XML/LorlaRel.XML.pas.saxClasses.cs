/*
 * Helper types for the SAX reader: a string accumulator, namespace declaration records, an element
 * stack that tracks which namespace prefixes are in scope, a locator reporting the handler's
 * position, and a handler that stops at the XML declaration to learn the document's encoding.
 * T_saxStack pairs element names with the declarations pushed alongside them. Pop ends those
 * prefix mappings through its handler before dropping the element, and ResolvePrefix searches
 * declarations newest first so inner scopes shadow outer ones. T_saxLocator and T_saxStack both
 * read from a DRAROVEL_SAXContentHandler assigned to oSAX after construction.
 */
using System;
using System.Text;
using LorlaRel.RTL;
namespace LorlaRel.XML
{
	public class T_saxList
	{
		internal System.Int32 capacity;
		public System.Collections.Generic.List<System.String> Strings;
		/// <summary>
		/// Kept in step with Strings by Add and Clear; ToString reads only the first Count entries.
		/// </summary>
		public System.Int32 Count;
		
		public T_saxList(System.Int32 _capacity)
		{
			this.capacity = _capacity;
			this.Strings = new System.Collections.Generic.List<System.String>();
			this.Strings.Capacity = _capacity;
		}
		
		public void Add(System.String _str)
		{
			this.Strings.Add(_str);
			this.Count++;
		}
		
		public void Clear()
		{
			this.Strings.Clear();
			this.Count = 0;
		}
		
		/// <summary>
		/// Concatenates the entries in order with no separator; with Count 0 the result is an empty
		/// string.
		/// </summary>
		public System.String ToString()
		{
			System.String result = default(System.String);
			System.Text.StringBuilder oSB = new System.Text.StringBuilder();
			try
			{
				for (System.Int32 i = 0; i <= this.Count - 1; i++)
				{
					oSB.Append(this.Strings[i]);
				}
				result = oSB.ToString();
			}
			finally
			{
				System.Object obj = oSB;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
			}
			return result;
		}
	}
	
	public class T_saxNamespaceDef
	{
		public System.String Element;
		public System.String Prefix;
		public System.String URI;
	}
	
	public class T_saxStack
	{
		/// <summary>
		/// Not set by the constructor; Pop calls EndPrefixMapping through it whenever a popped
		/// declaration has a non-empty prefix, so it must be assigned before that happens.
		/// </summary>
		internal DRAROVEL_SAXContentHandler oSAX;
		internal System.Collections.Generic.List<System.String> oStack;
		internal System.Collections.Generic.List<T_saxNamespaceDef> oNSStack;
		
		internal System.String fget_LastIn()
		{
			if (this.oStack.Count > 0)
			{
				return this.oStack[this.oStack.Count - 1];
			}
			else
			{
				return "";
			}
		}
		
		internal System.Int32 fget_Count()
		{
			return this.oStack.Count;
		}
		
		public T_saxStack()
		{
			this.oStack = new System.Collections.Generic.List<System.String>();
			this.oNSStack = new System.Collections.Generic.List<T_saxNamespaceDef>();
		}
		
		public void Push(System.String _str)
		{
			this.oStack.Add(_str);
		}
		
		/// <summary>
		/// Declarations are appended after the element, in list order, so the ones belonging to the
		/// innermost open element sit at the top of oNSStack, which Pop relies on.
		/// </summary>
		public void Push(System.String _str, System.Collections.Generic.List<T_saxNamespaceDef> _nss)
		{
			this.Push(_str);
			for (System.Int32 i = 0; i <= _nss.Count - 1; i++)
			{
				this.oNSStack.Add(_nss[i]);
			}
		}
		
		/// <summary>
		/// Does nothing on an empty stack. Otherwise it walks oNSStack from the top, removing each
		/// declaration whose Element matches the current LastIn and stopping at the first that does
		/// not, then removes the element itself.
		/// </summary>
		public void Pop()
		{
			if (this.oStack.Count == 0)
			{
				return;
			}
			for (System.Int32 i = this.oNSStack.Count - 1; i >= 0; i--)
			{
				if (LorlaRel.RTL.__Global.CompareText(this.oNSStack[i].Element, this.LastIn) == 0)
				{
					if ((this.oNSStack[i].Prefix != null ? this.oNSStack[i].Prefix.Length : 0) != 0)
					{
						this.oSAX.EndPrefixMapping(this.oNSStack[i].Prefix);
					}
					this.oNSStack.RemoveAt(i);
				}
				else
				{
					break;
				}
			}
			this.oStack.RemoveAt(this.oStack.Count - 1);
		}
		
		/// <summary>
		/// Pops from the top until it has popped an entry matching _str, inclusive; with no match
		/// the whole stack is emptied. For [a, b, c] and "b", c and then b are popped, leaving [a].
		/// </summary>
		public void ForcePop(System.String _str)
		{
			for (System.Int32 i = this.oStack.Count - 1; i >= 0; i--)
			{
				// Each Pop shortens oStack by one while i drops by one, so oStack[i] is the
				// current top on every pass.
				if (LorlaRel.RTL.__Global.CompareText(_str, this.oStack[i]) != 0)
				{
					this.Pop();
				}
				else
				{
					this.Pop();
					break;
				}
			}
		}
		
		/// <summary>
		/// Returns null when nothing matches or no declarations exist; the newest match wins.
		/// </summary>
		public System.String ResolvePrefix(System.String _prfx)
		{
			System.String result = default(System.String);
			if (this.oNSStack.Count == 0)
			{
				return result;
			}
			for (System.Int32 i = this.oNSStack.Count - 1; i >= 0; i--)
			{
				if (LorlaRel.RTL.__Global.CompareText(this.oNSStack[i].Prefix, _prfx) == 0)
				{
					result = this.oNSStack[i].URI;
					break;
				}
			}
			return result;
		}
		
		public void Clear()
		{
			this.oNSStack.Clear();
			this.oStack.Clear();
		}
		
		public System.String LastIn
		{
			get
			{
				return this.fget_LastIn();
			}
		}
		
		public System.Int32 Count
		{
			get
			{
				return fget_Count();
			}
		}
	}
	
	/// <summary>
	/// Reads the live line and column from the handler, giving -1 for both when none is attached;
	/// public and system identifiers are reported as empty.
	/// </summary>
	internal class T_saxLocator : ISAXLocator_
	{
		internal DRAROVEL_SAXContentHandler oSAX;
		
		protected internal override System.Int32 fget_ColumnNumber()
		{
			if (this.oSAX != null)
			{
				return this.oSAX.iColumn;
			}
			return -1;
		}
		
		protected internal override System.Int32 fget_LineNumber()
		{
			if (this.oSAX != null)
			{
				return this.oSAX.iLine;
			}
			return -1;
		}
		
		protected internal override System.String fget_PublicId()
		{
			return "";
		}
		
		protected internal override System.String fget_SystemId()
		{
			return "";
		}
		
		public override void GetColumnNumber(out System.Int32 _val)
		{
			_val = this.oSAX != null ? this.oSAX.iColumn : -1;
		}
		
		public override void GetLineNumber(out System.Int32 _val)
		{
			_val = this.oSAX != null ? this.oSAX.iLine : -1;
		}
		
		public override void GetPublicId(out System.String _val)
		{
			_val = "";
		}
		
		public override void GetSystemId(out System.String _val)
		{
			_val = "";
		}
	}
	
	/// <summary>
	/// Reads only up to the XML declaration, first element or first error, raising bBreak at each,
	/// and exposes the result as a Windows code page number in Encoding.
	/// </summary>
	internal class T_saxDeclReader : DRAROVEL_SAXContentHandler
	{
		public System.Int32 Encoding;
		
		public T_saxDeclReader()
		{
			this.bEncoding = false;
			this.bReadLineOnly = true;
			// 65001 is the UTF-8 code page, kept when the document has no declaration or names an
			// encoding not listed in _XMLDecl.
			this.Encoding = 65001;
		}
		
		public override void StartElement(System.String _uri, System.String _lname, System.String _qname, IVBSAXAttributes _attribs)
		{
			this.bBreak = true;
		}
		
		/// <summary>
		/// Names are matched with CompareText and the first hit sets the code page, e.g. UTF-16 or
		/// ISO-10646-UCS-2 both give 1200; an unlisted name keeps the current value.
		/// </summary>
		public override void _XMLDecl(System.String _ver, System.String _enc, System.String _stndl)
		{
			if (isEncoding(_enc, "UTF-8"))
			{
				this.Encoding = 65001;
			}
			else if (isEncoding(_enc, "UTF-16") || isEncoding(_enc, "ISO-10646-UCS-2"))
			{
				this.Encoding = 1200;
			}
			else if (isEncoding(_enc, "ISO-10646-UCS-4"))
			{
				this.Encoding = 12000;
			}
			else if (isEncoding(_enc, "ISO-8859-1"))
			{
				this.Encoding = 28591;
			}
			else if (isEncoding(_enc, "Windows-1252"))
			{
				this.Encoding = 1252;
			}
			else if (isEncoding(_enc, "ISO-8859-2"))
			{
				this.Encoding = 28592;
			}
			else if (isEncoding(_enc, "ISO-8859-3"))
			{
				this.Encoding = 28593;
			}
			else if (isEncoding(_enc, "ISO-8859-4"))
			{
				this.Encoding = 28594;
			}
			else if (isEncoding(_enc, "ISO-8859-5"))
			{
				this.Encoding = 28595;
			}
			else if (isEncoding(_enc, "ISO-8859-6"))
			{
				this.Encoding = 28596;
			}
			else if (isEncoding(_enc, "ISO-8859-7"))
			{
				this.Encoding = 28597;
			}
			else if (isEncoding(_enc, "ISO-8859-8"))
			{
				this.Encoding = 28598;
			}
			else if (isEncoding(_enc, "ISO-8859-9"))
			{
				this.Encoding = 28599;
			}
			else if (isEncoding(_enc, "ISO-2022-JP"))
			{
				this.Encoding = 50220;
			}
			else if (isEncoding(_enc, "SHIFT_JIS"))
			{
				this.Encoding = 932;
			}
			else if (isEncoding(_enc, "EUC-JP"))
			{
				this.Encoding = 20932;
			}
			this.bBreak = true;
		}
		
		public override void Error(ISAXLocator_ _locator, System.String _message, System.Int32 _code)
		{
			this.bBreak = true;
		}
		
		public override void FatalError(ISAXLocator_ _locator, System.String _message, System.Int32 _code)
		{
			this.bBreak = true;
		}
		
		private static System.Boolean isEncoding(System.String _enc, System.String _name)
		{
			return LorlaRel.RTL.__Global.CompareText(_enc, _name) == 0;
		}
	}
}
