/*
 * Turns SAX events into a node tree for DRAROVEL_XMLDocument. oNode is a cursor: StartElement adds
 * a child and moves down, EndElement moves back to the parent, and every other event adds a leaf
 * at the cursor. Prefix mappings reported before an element wait in oPending and are declared on
 * that element when it is created. Character data arrives through _Content, while Characters is
 * ignored. A fatal error empties the document and throws.
 */
using System;
using System.Text;
using LorlaRel.RTL;

namespace LorlaRel.XML
{
	/// <summary>
	/// A plain list of prefix/URI pairs searched linearly. Duplicates are kept, and FindURI returns
	/// the first one added.
	/// </summary>
	internal class T_xmlPrefixMap
	{
		internal TList<T_xmlNamespaceDef> oList;
		public T_xmlPrefixMap(
		)
		{
			oList = new TList<T_xmlNamespaceDef>();
		}
		public void Add(string _prfx, string _uri) {
			T_xmlNamespaceDef nsdef;
			nsdef.Prefix = _prfx; nsdef.URI = _uri;
			oList.Add(nsdef);
		}
		public string FindURI(string _prfx) { //returns "" if not found
			int i;
			string result = "";
			int lv_1 = oList.Count-1; i = 0; 
			if (i <= lv_1) { lv_1++; do {
				if (_prfx == oList[i].Prefix) {
					result = oList[i].URI;
					break;
				}
				i++; } while(i != lv_1); }
			return result;
		}
		public bool HasURI(string _uri) {
			int i;
			bool result = false;
			int lv_1 = oList.Count-1; i = 0; 
			if (i <= lv_1) { lv_1++; do {
				if (_uri == oList[i].URI) {
					result = true;
					break;
				}
				i++; } while(i != lv_1); }
			return result;
		}
	}
	
	internal class T_domContentHandler : DRAROVEL_SAXContentHandler {
		internal DRAROVEL_XMLDocument oDoc;
		internal DRAROVEL_XMLNode oNode;
		internal T_xmlPrefixMap oPending;
		public T_domContentHandler(DRAROVEL_XMLDocument _doc) {
			oDoc = _doc;
			oPending = new T_xmlPrefixMap();
			// Bit 4 of the document's ParseOptions keeps whitespace.
			if (0 != (oDoc.ParseOptions & 4))
				bPreserveWhiteSpace = true;
			else
				bPreserveWhiteSpace = false;
		}
		public override void StartDocument() {
			// Resetting makes every load replace the previous tree. The cursor starts at the new
			// document node.
			oDoc.Reset();
			oNode = oDoc.FNode;
			oPending = new T_xmlPrefixMap();
		}
		public override void EndDocument() {}
		public override void StartElement(string _uri, string _lname,
			string _qname, IVBSAXAttributes _attribs) {
			// The new element becomes the cursor, so later events attach inside it until its
			// EndElement.
			oNode = oNode.addChild(_uri, _lname, _qname, TNodeType.ntElement, "");
			for (int k = 0; k < oPending.oList.Count; k++)
				oNode.DeclareNamespace(oPending.oList[k].Prefix, oPending.oList[k].URI);
			// A new map is started so that these declarations are not applied to following
			// elements.
			oPending = new T_xmlPrefixMap();
			int i;
			int lv_1 = _attribs.Length-1; i = 0; 
			if (i <= lv_1) { lv_1++; do {
				oNode.addAttribute(_attribs.GetURI(i), _attribs.GetLocalName(i),
					_attribs.GetQName(i), _attribs.GetType(i), _attribs.GetValue(i));
				i++; } while(i != lv_1); }
		}
		public override void EndElement(string _uri, string _lname, string _qname) {
			oNode = oNode.ParentNode as DRAROVEL_XMLNode;
		}
		/// <summary>
		/// Ignored; character data is added through _Content.
		/// </summary>
		public override void Characters(string _chars) {
		}
		public override void StartPrefixMapping(string _prefix, string _uri) {
            // The namespace is held until the element that is about to start is created, and
            // is then declared on that element.
            oPending.Add(_prefix, _uri);
		}
		public override void EndPrefixMapping(string _prefix) {}
		public override void ProcessingInstruction(string _target, string _data) {
 			oNode.addChild("", _target, _target,TNodeType.ntProcessingInstr, _data);
		}

		public override void FatalError(
			ISAXLocator_ _locator,
			string _message,
			int _code
		)
        {
			// The document is emptied before the exception, so a failed load leaves no partial
			// tree.
			oDoc.Reset();
			throw new EXMLDocError(_message);
		}
		public override void _XMLDecl(string _ver, string _enc, string _stndl) {
			// Replaces the document's version, encoding and standalone values, which SaveToStream
			// writes back out.
			oDoc.Version = _ver; oDoc.Encoding = _enc; oDoc.StandAlone = _stndl;
		}
		public override void _DocType(string _data) {
 			oNode.addChild("", "#doctype", "#doctype",TNodeType.ntDocType, _data);
		}
		public override void _Content(string _chars) {
 			oNode.addChild("", "#text", "#text",TNodeType.ntText, _chars);
		}
		public override void _Comment(string _chars) {
 			oNode.addChild("", "#comment", "#comment",TNodeType.ntComment, _chars);
		}
		public override void _CDATA(string _chars) {
 			oNode.addChild("", "#cdata-section", "#cdata-section",TNodeType.ntCData, _chars);
		}
    }

	internal struct T_xmlNamespaceDef {
		public string Prefix;
		public string URI;
    }
}
