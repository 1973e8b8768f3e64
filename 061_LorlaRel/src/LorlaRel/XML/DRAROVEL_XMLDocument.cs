/*
 * Keeps an XML document as a tree under one "#document" node (FNode), loads it through a SAX
 * content handler and saves it through a SAX writer. A load can come from a file, a stream, a
 * string, or the held string list FXML. Setting FileName or XML only records the source and clears
 * Active. Setting Active to true then reloads from the file name first, otherwise from FXML,
 * otherwise from an empty tree. Saving walks the tree recursively in xml_writeSAX, which emits the
 * declaration, elements, attributes and character data as SAX events.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.XML
{
	/// <summary>
	///  Abstract class representing an XML document.
	/// </summary>
	/// <remarks>
	///  This class provides a tree representation of an XML document.
	///  For data-aware applications the class also provides a data-behavior
	///  compatibility methods so allow visual data-aware controls to access the tree as
	///  if it was a table.
	/// </remarks>
	public class DRAROVEL_XMLDocument : IXMLDocument
	{
        /// <summary>
        /// Bundles the writer and the document so that the static, recursive xml_writeSAX can reach
        /// both. The document is needed for the declaration fields written at the root.
        /// </summary>
        public struct T_saxWriteState
        {
            public DRAROVEL_SAXWriter sax;
            public DRAROVEL_XMLDocument doc;
        }

		/// <summary>
		///  Creates an instance of IXMLDocument component.
		/// </summary>
		public DRAROVEL_XMLDocument(
        )
        {
	        // The defaults are version "1.0", encoding "UTF-8", standalone "yes", two-space indent
	        // and non-compact output. The new tree holds only the empty document node.
	        iPrefixGen = 1;
	        FActive = true;
	        FModified = false;
	        FVersion = "1.0";
	        FEncoding = "UTF-8";
	        FStandalone = "yes";
	        FFileName = "";
	        FIndentStr = "  ";
	        FCompact = false;
	        FParseOptions = 0;
	        FNode = new DRAROVEL_XMLNode( this, null, "", "#document", "#document",
		        TNodeType.ntDocument, "" );
	        markFresh();
        }

        /// <summary>
        /// Next number tried by GeneratePrefix. It keeps growing across calls, so no prefix is
        /// offered twice.
        /// </summary>
        internal int iPrefixGen;
        /// <summary>
        /// Root node of type ntDocument. Every loaded or added top-level node is a child of it.
        /// </summary>
        internal DRAROVEL_XMLNode FNode;
        internal bool FActive;
        /// <summary>
        /// Set by AddChild and by assigning DocumentElement. Cleared by markFresh after a load or
        /// reset.
        /// </summary>
        internal bool FModified;
        internal string FVersion;
        internal string FEncoding;
        internal string FStandalone;
        internal string FFileName;
        internal string FIndentStr;
        /// <summary>
        /// Source text used by loadFromStrings when Active is set to true and no file name is held.
        /// fget_XML also rebuilds it.
        /// </summary>
        internal TStrings FXML;
        internal bool FCompact;
        /// <summary>
        /// Bit 4 is read by the content handler to keep whitespace.
        /// </summary>
        internal int FParseOptions;
        internal void markModified(
        )
        {
	        FModified = true;
        }

        internal void clear(
        )
        {
	        FNode = null;
        }

        internal void markFresh(
        )
        {
	        FActive = true;
	        FModified = false;
        }

        /// <summary>
        /// The string list is serialized into a memory stream and parsed from it. The stream is
        /// rewound to the start before it is passed to the parser.
        /// </summary>
        internal void loadFromStrings(
        )
        {
            // The lines are written to memory and the stream is rewound to position 0. Without the
            // rewind, the parser would start at the end and read nothing.
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            try
            {
                FXML.SaveToStream(ms);
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                LoadFromStream(ms, TXMLEncodingType.xetUnknown);
            }
            finally
            {
            }
	        FFileName = "";
        }

		/// <summary>
		///  Reset XML tree
		/// </summary>
		public void Reset(
		)
        {
	        // IsEmptyDoc is false when there is no document element or it has children. In those
	        // cases the root is dropped before a fresh one is made, and the result is always a new
	        // empty document node.
	        if (!IsEmptyDoc())
		        clear();
	        FNode = new DRAROVEL_XMLNode( this, null, "", "#document", "#document",
		        TNodeType.ntDocument, "" );
	        markFresh();
        }

		protected internal override bool fget_Active(
		)
        {
			return FActive;
		}

		protected internal override void fset_Active(
			bool      _value
		)
        {
            // The file name wins over FXML. With neither, the tree is simply reset. Setting false
            // only stores the flag.
            if (_value)
            {
                {
                    if (LorlaRel.RTL.__Global.Length(FFileName) > 0)
                        LoadFromFile(FFileName);
                    else if (FXML != null)
                        loadFromStrings();
                    else
                        Reset();
                }
            }
            FActive = _value;
        }

		protected internal override IXMLNodeList fget_ChildNodes(
		)
        {
			return FNode.ChildNodes;
		}

		protected internal override IXMLNode fget_DocumentElement(
		)
        {
            IXMLNode result = null;
            // lv_1 is raised to Count so that the do-while visits indices 0..Count-1. The outer if
            // skips the loop for an empty list. The first child of type ntElement is returned, or
            // null if there is none.
            int lv_1 = FNode.ChildNodes.Count - 1;
            int i = 0;
            if (i <= lv_1)
            {
                lv_1++;
                do
                {
                    if (FNode.ChildNodes[i].NodeType == TNodeType.ntElement)
                    {
                        result = FNode.ChildNodes[i];
                        break;
                    }
                    i++;
                }
                while (i != lv_1);
            }
            return result;
		}

		protected internal override void fset_DocumentElement(
			IXMLNode  _node
		)
        {
			// When no document element exists, ReplaceNode finds nothing to remove and appends
			// _node. ReplaceNode writes to the inner list directly, so it does not call
			// setParentNode the way Add does.
			FNode.ChildNodes.ReplaceNode(this.DocumentElement, _node);
			markModified();
        }

		protected internal override IXMLNode fget_DocumentNode(
		)
        {
			return FNode;
		}

		protected internal override string fget_Encoding(
		)
        {
			return FEncoding;
		}

		protected internal override void fset_Encoding(
			string    _value
		)
        {
			FEncoding = _value;
		}

		protected internal override string fget_FileName(
		)
        {
			return FFileName;
		}

		protected internal override void fset_FileName(
			string    _path
		)
        {
			FFileName = _path;
			// Only records the path. Setting Active to true afterwards performs the load.
			FActive = false;
		}

		protected internal override bool fget_Modified(
		)
        {
			return FModified;
		}

		protected internal override string fget_NodeIndentStr(
		)
        {
			return FIndentStr;
		}

		protected internal override void fset_NodeIndentStr(
			string    _value
		)
        {
			FIndentStr = _value;
		}

		protected internal override int fget_Options(
		)
        {
            // Options always reads as zero, and the setter stores nothing.
            int result = new int();
			return result;
		}

		protected internal override void fset_Options(
			int       _value
		)
        {

        }

		protected internal override int fget_ParseOptions(
		)
        {
			return FParseOptions;
		}

		protected internal override void fset_ParseOptions(
			int       _value
		)
        {
			FParseOptions = _value;
		}

		protected internal override string fget_SchemaRef(
		)
        {
            string result = "";
			return result;
		}

		protected internal override string fget_StandAlone(
		)
        {
			return FStandalone;
		}

		protected internal override void fset_StandAlone(
			string    _value
		)
        {
			FStandalone = _value;
		}

		protected internal override string fget_Version(
		)
        {
			return FVersion;
		}

		protected internal override void fset_Version(
			string    _value
		)
        {
			FVersion = _value;
		}

		protected internal override TStrings fget_XML(
		)
        {
			// While inactive, the held list is returned as is, and it may be null. While active,
			// each call serializes the current tree into a new list that replaces FXML.
			if (!FActive)
            {
				if (FXML != null)
					return FXML;
				else
					return null;
            }
			FXML = new TStringList();
			FXML.Text = FNode.XML;
			return FXML;
		}

		protected internal override void fset_XML(
			TStrings  _xml
		)
        {
			// The list is kept for a later load when Active is set to true. The file name is
			// cleared so that it does not take precedence.
			FXML = _xml;
			FFileName = "";
			FActive = false;
		}

		public override IXMLNode AddChild(
			string _name
		)
        {
			// The node gets FNode as its parent, and ChildNodes.Add sets the parent again. Add
			// returns Count-1, which is the new node's index.
			DRAROVEL_XMLNode n = new DRAROVEL_XMLNode(
				this, FNode, "", _name, _name, TNodeType.ntElement, "");
            int i = FNode.ChildNodes.Add(n);
            IXMLNode result = FNode.ChildNodes[i];
            markModified();
			return result;
		}

		public override IXMLNode AddChild(
			string _name,
			string _uri
		)
        {
            String prfx; String lname;
            // Only the local part goes into LocalName, while the full name stays the NodeName. The
            // prefix output is not used.
            __Global.xml_colon_separate(_name, out prfx, out lname);
			DRAROVEL_XMLNode n = new DRAROVEL_XMLNode(
				this, FNode, _uri, lname, _name, TNodeType.ntElement, "");
            int i = FNode.ChildNodes.Add(n);
            IXMLNode result = FNode.ChildNodes[i];
            markModified();
			return result;
		}

		public override IXMLNode CreateElement(
			string _name,
			string _uri
		)
        {
            DRAROVEL_XMLNode result;
            String prfx; String lname;

            __Global.xml_colon_separate(_name, out prfx, out lname);
            // The node has no parent and is not added anywhere, and Modified is not set.
            result =
                new DRAROVEL_XMLNode(this, null, _uri, lname, _name, TNodeType.ntElement, "");
            return result;
		}

		public override IXMLNode CreateNode(
			string _name,
			TNodeType _type = TNodeType.ntElement,
			string _data = "")
        {
			DRAROVEL_XMLNode result = null;
            String prfx; String lname;
			// For element and attribute, _data is the namespace URI. For text, CDATA and comment,
			// _name is the value and the node name is fixed. For a processing instruction, _name
			// is the target and _data the value. Any other type returns null.
			switch (_type) {
				case TNodeType.ntElement:
                case TNodeType.ntAttribute:
                        __Global.xml_colon_separate(_name, out prfx, out lname);
                        result = new
                            DRAROVEL_XMLNode(this, null, _data, lname, _name, _type, "");
				break;
				case TNodeType.ntText:
					result = new
						DRAROVEL_XMLNode(this, null, "", "#text", "#text", _type, _name);
				break;
				case TNodeType.ntCData:
					result = new
						DRAROVEL_XMLNode(this, null, "", "#cdata-section", "#cdata-section", _type, _name);
				break;
				case TNodeType.ntComment:
					result = new
						DRAROVEL_XMLNode(this, null, "", "#comment", "#comment", _type, _name);
				break;
				case TNodeType.ntProcessingInstr:
					result = new
						DRAROVEL_XMLNode(this, null, "", _name, _name, _type, _data);
				break;

			}

			return result;
		}

		public override string GeneratePrefix(IXMLNode _node)
        {
            string result;

			// Tries "ns1", "ns2", and so on, from the shared counter. It skips any prefix that
			// already resolves to a URI from the document node. Example: with iPrefixGen = 1 and
			// "ns1" already bound, it returns "ns2" and leaves the counter at 3.
			for(;;) {
				result = "ns" + LorlaRel.RTL.__Global.IntToStr(iPrefixGen);
				iPrefixGen++;
				if (LorlaRel.RTL.__Global.Length(FNode.FindNamespaceURI(result)) == 0)
					break;
			}
			return result;
		}

		public override bool IsEmptyDoc(
		)
        {
            bool result;

			// True only when a document element exists and has no children.
			if ((DocumentElement == null) || (DocumentElement.ChildNodes.Count > 0))
				result = false;
			else
				result = true;
            return result;
		}

		public override void LoadFromFile(
			string _path
        )
        {
			// The handler's StartDocument resets this document, so the parsed content replaces the
			// old tree. The path is stored only after a successful parse. A fatal error resets the
			// tree and throws before that point.
			T_domContentHandler cd = new T_domContentHandler(this);
            try
            {
                cd.LoadFromFile(_path);
                markFresh();
                FFileName = _path;
            }
            finally
            {
            }
        }

		public override void LoadFromStream(
			System.IO.Stream _strm,
			TXMLEncodingType _enct = TXMLEncodingType.xetUnknown
		)
        {
            T_domContentHandler cd = new T_domContentHandler(this);
            try
            {
                cd.LoadFromStream(_strm);
                markFresh();
            }
            finally
            {
            }
	        // A stream has no file, so Refresh and setting Active will not reload from an old
	        // path.
	        FFileName = "";
        }

		public override void LoadFromXML(
			string _xml
		)
        {
            T_domContentHandler cd;
            System.IO.MemoryStream strm = new System.IO.MemoryStream();
            try
            {
                // Flush pushes the written text into the memory stream before it is rewound and
                // parsed.
                System.IO.StreamWriter sr = new System.IO.StreamWriter(strm);
                try { sr.Write(_xml); }
                finally { sr.Flush(); }

                strm.Seek(0, System.IO.SeekOrigin.Begin);

                cd = new T_domContentHandler(this);
                try
                {
                    cd.LoadFromStream(strm);
                    markFresh();
                }
                finally {}
            }
            finally
            {
            }
            FFileName = "";
        }

		public override void Refresh(
		)
        {
			// Does nothing when no file name is held, for example after LoadFromStream or
			// LoadFromXML.
			if (LorlaRel.RTL.__Global.Length(FFileName) == 0)
				return;
			LoadFromFile(FFileName);
        }

		public override void Resync(
		)
        { }

		public override void SaveToFile(
			string _path
		)
        {
			System.IO.FileStream fs =
				new System.IO.FileStream(_path, System.IO.FileMode.Create, System.IO.FileAccess.Write);
			try
			{
                SaveToStream(fs);
			}
			finally
			{ 
				fs.Close();
				if (fs is System.IDisposable)
					((System.IDisposable)fs).Dispose();
				fs = null;
			}
		}

		public override void SaveToStream(
			System.IO.Stream _strm
			)
        {
            T_saxWriteState state = new T_saxWriteState();
            state.doc = this;
            state.sax = new DRAROVEL_SAXWriter(_strm);
            try
            {
				// The compact flag and indent are copied to the writer before the walk starts.
				// EndDocument is called only after the whole tree has been written.
				state.sax.SaveCompact = SaveCompact;
				state.sax.IndentString = NodeIndentStr;
                xml_writeSAX(ref state, FNode);
                state.sax.EndDocument();
            }
            finally
            {}
        }

		public override void SaveToXML(
			ref string _xml
		)
        {
			_xml = FNode.XML;
		}

		/// <summary>
		/// Copied into the writer by SaveToStream.
		/// </summary>
		public bool SaveCompact {
			get {return FCompact;}
			set {FCompact = value;}
		} //end SaveCompact

	//==============================BEGIN xml=======================================

		public static void xml_writeSAX(ref DRAROVEL_XMLDocument.T_saxWriteState _state, IXMLNode _n) {
			DRAROVEL_SAXAttributes attrs;
			IXMLNode an;
			string nname, data;
			int i,lv_1;
			TNodeType ntype = _n.NodeType;
			switch (ntype) {
				case TNodeType.ntElement: 	{
					attrs = new DRAROVEL_SAXAttributes();
                    try
                    {
					// Every attribute is passed with type "CDATA". The value uses "as string", so
					// a non-string NodeValue is passed as null.
					lv_1 = _n.AttributeNodes.Count-1; i = 0; 
					if (i <= lv_1) { lv_1++; do {
						an = _n.AttributeNodes[i];
						attrs.AddAttribute(an.NamespaceURI, an.LocalName, an.NodeName, "CDATA", an.NodeValue as string);
						i++; } while(i != lv_1); }
					// Attributes are released right after StartElement, before the children are
					// written. The writer therefore must not keep the attribute list.
					_state.sax.StartElement(_n.NamespaceURI, _n.LocalName, _n.NodeName, attrs);
                    }
                    finally
                    {
                        object obj = attrs; LorlaRel.RTL.__Global.FreeObject(ref obj); attrs = (DRAROVEL_SAXAttributes)obj;
                    }
					lv_1 = _n.ChildNodes.Count-1; i = 0; 
					if (i <= lv_1) { lv_1++; do {
						xml_writeSAX(ref _state, _n.ChildNodes[i]);
						i++; } while(i != lv_1); }
					_state.sax.EndElement(_n.NamespaceURI, _n.LocalName, _n.NodeName);
				} break;
				case TNodeType.ntText: 	{
					// Text nodes are written from Text, while CDATA, comments, processing
					// instructions and doctype use NodeValue through VarToString.
					data = _n.Text;
					_state.sax._Content(data);
				} break;
				case TNodeType.ntCData: 	{
					data = LorlaRel.RTL.__Global.VarToString(_n.NodeValue);
					_state.sax._CDATA(data);
				} break;
				case TNodeType.ntProcessingInstr: 	{
					nname = _n.NodeName;
					data = LorlaRel.RTL.__Global.VarToString(_n.NodeValue);
					_state.sax.ProcessingInstruction(nname, data);
				} break;
				case TNodeType.ntComment: {
					data = LorlaRel.RTL.__Global.VarToString(_n.NodeValue);
					_state.sax._Comment(data);
				} break;
				case TNodeType.ntDocument: {
					// The declaration is written from the document's current Version, Encoding and
					// StandAlone before any child. Node types not listed in this switch, such as
					// attributes, produce no output.
					_state.sax._XMLDecl(_state.doc.Version, _state.doc.Encoding, _state.doc.StandAlone);
					lv_1 = _n.ChildNodes.Count-1; i = 0; 
					if (i <= lv_1) { lv_1++; do {
						xml_writeSAX(ref _state, _n.ChildNodes[i]);
						i++; } while(i != lv_1); }
				} break;
				case TNodeType.ntDocType: {
					data = LorlaRel.RTL.__Global.VarToString(_n.NodeValue);
					_state.sax._DocType(data);
				} break;
			} //end case
		} //end xml_writeSAX

	//===============================END xml==========================================
    }
}
