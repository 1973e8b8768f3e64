#pragma warning disable 1591

namespace LorlaRel.XML 
{
    using System;
    using System.Linq;
    using System.Text;

    using LorlaRel.RTL;

    /// <summary>
    /// Node.
    /// </summary>
    public class DRAROVEL_XMLNode : IXMLNode 
    {
        #region Internals

        /// <summary>
        /// Children list;
        /// </summary>
        internal DRAROVEL_XMLNodeList oNodes;

        /// <summary>
        /// Prefix map;
        /// </summary>
        internal Object oPrefixMap;

        /// <summary>
        /// Attribute list;
        /// </summary>
        internal DRAROVEL_XMLNodeList oAttributes;

        /// <summary>
        /// Owner document.
        /// </summary>
        internal DRAROVEL_XMLDocument FDocument;

        /// <summary>
        /// Parent node.
        /// </summary>
        internal DRAROVEL_XMLNode FParent;

        /// <summary>
        /// URI.
        /// </summary>
        internal String FURI;

        /// <summary>
        /// Local name
        /// </summary>
        internal String FLName;

        /// <summary>
        /// Qualified name.
        /// </summary>
        internal String FQname;

        /// <summary>
        /// Prefix
        /// </summary>
        internal String FPrefix;

        /// <summary>
        /// Node type.
        /// </summary>
        internal TNodeType FType;

        /// <summary>
        /// Node value.
        /// </summary>
        internal String FValue;

        /// <summary>
        /// Read-only flag.
        /// </summary>
        internal Boolean FReadOnly;
        #endregion

        #region Publics

        protected internal override Object fget_Attribute(String _name)
        {
            Object result = LorlaRel.RTL.__Global.Unassigned();

            if (this.NodeType != TNodeType.ntElement)
                return result;

            for (int i1 = 0; i1 <= oAttributes.Count - 1; i1++)
            {
                if (oAttributes[i1].NodeName == _name || oAttributes[i1].LocalName == _name)
                {
                    result = oAttributes[i1].NodeValue;

                    break;
                }
            }

            return result;
        }

        protected internal override void fset_Attribute(String _name,
                                                        Object _value
                                                       )
        {
            IXMLNode oattr;

            if (this.NodeType != TNodeType.ntElement)
                return;

            oattr = null ;
            for (int i1 = 0; i1 <= oAttributes.Count - 1; i1++)
            {
                if (oAttributes[i1].NodeName == _name || oAttributes[i1].LocalName == _name)
                {
                    oattr = oAttributes[i1];

                    break;
                }
            }

            if (oattr == null )
            {
                oattr = new DRAROVEL_XMLNode(FDocument, this, this.FURI, _name, _name,
                                         TNodeType.ntAttribute,
                                         LorlaRel.RTL.__Global.VarToString(_value)
                                        );
                oAttributes.Add(oattr);
            }

            oattr.NodeValue = _value;

            FDocument.markModified();
        }

        protected internal override IXMLNodeList fget_AttributeNodes()
        {
            return oAttributes;
        }

        protected internal override IXMLNodeList fget_ChildNodes()
        {
            return oNodes;
        }

        protected internal override Object fget_ChildValue(Object _iname)
        {
            IXMLNode node;
            String name;
            int index;
            Object result = default(Object );

            if (!LorlaRel.RTL.__Global.IsVariantString(_iname))
            {
                index = LorlaRel.RTL.__Global.VarToInt32(_iname);
                result = oNodes[index].NodeValue;

                return result;
            }

            name = LorlaRel.RTL.__Global.VarToString(_iname);

            node = null ;
            for (int i = 0; i <= oNodes.Count - 1; i++)
            {
                if (oNodes[i].NodeName == name || oNodes[i].LocalName == name)
                {
                    node = oNodes[i];

                    break;
                }
            }

            if (node == null )
            {
                for (int i = 0; i <= oAttributes.Count - 1; i++)
                {
                    if (oAttributes[i].NodeName == name || oAttributes[i].LocalName == name)
                    {
                        node = oAttributes[i];

                        break;
                    }
                }
            }

            if (node != null )
                result = node.NodeValue;

            return result;
        }

        protected internal override void fset_ChildValue(Object _iname,
                                                         Object _value
                                                        )
        {
            IXMLNode node;
            String name;
            int index;

            if (!LorlaRel.RTL.__Global.IsVariantString(_iname))
            {
                index = LorlaRel.RTL.__Global.VarToInt32(_iname);
                oNodes[index].NodeValue = _value;

                return;
            }

            name = LorlaRel.RTL.__Global.VarToString(_iname);

            node = null ;
            for (int i = 0; i <= oNodes.Count - 1; i++)
            {
                if (oNodes[i].NodeName == name || oNodes[i].LocalName == name)
                {
                    node = oNodes[i];

                    break;
                }
            }

            if (node == null )
            {
                for (int i = 0; i <= oAttributes.Count - 1; i++)
                {
                    if (oAttributes[i].NodeName == name || oAttributes[i].LocalName == name)
                    {
                        node = oAttributes[i];

                        break;
                    }
                }
            }

            if (node != null )
                node.NodeValue = _value;
        }

        protected internal override IXMLNodeCollection fget_Collection()
        {
            return null ;
        }

        protected internal override Boolean fget_HasChildNodes()
        {
            if (oNodes.Count > 0)
                return true ;
            else
                return false ;
        }

        protected internal override Boolean fget_IsTextElement()
        {
            if (oNodes.Count == 1 &&
                (oNodes[0].NodeType == TNodeType.ntText ||
                oNodes[0].NodeType == TNodeType.ntCData) 
               )
                return true ;
            else
                return false ;
        }

        protected internal override String fget_LocalName()
        {
            return FLName;
        }

        protected internal override String fget_NamespaceURI()
        {
            return FURI;
        }

        protected internal override String fget_NodeName()
        {
            return FQname;
        }

        protected internal override TNodeType fget_NodeType()
        {
            return FType;
        }

        protected internal override Object fget_NodeValue()
        {
            switch (this.NodeType)
            {
                case TNodeType.ntElement:
                {
                    if (this.IsTextElement)
                        return oNodes[0].NodeValue;
                    else
                        return "";
                }

                case TNodeType.ntAttribute:
                case TNodeType.ntText:
                case TNodeType.ntCData:
                case TNodeType.ntProcessingInstr:
                case TNodeType.ntComment:
                case TNodeType.ntDocType:
                {
                    return FValue;
                }

                default:
                    return "";
            }
        }

        protected internal override void fset_NodeValue(Object _value)
        {
            switch (this.NodeType)
            {
                case TNodeType.ntElement:
                {
                    this.Text = LorlaRel.RTL.__Global.VarToString(_value);
                    break;
                }

                case TNodeType.ntAttribute:
                case TNodeType.ntText:
                case TNodeType.ntCData:
                case TNodeType.ntProcessingInstr:
                case TNodeType.ntComment:
                case TNodeType.ntDocType:
                {
                    FValue = LorlaRel.RTL.__Global.VarToString(_value);
                    break;
                }
            }

            FDocument.markModified();
        }

        protected internal override IXMLDocument fget_OwnerDocument()
        {
            return FDocument;
        }

        protected internal override IXMLNode fget_ParentNode()
        {
            return FParent;
        }

        protected internal override String fget_Prefix()
        {
            return FPrefix;
        }

        protected internal override Boolean fget_ReadOnly()
        {
            return FReadOnly;
        }

        protected internal override void fset_ReadOnly(Boolean _value)
        {
            FReadOnly = _value;
        }

        protected internal override String fget_Text()
        {
            if (this.IsTextElement)
                return oNodes[0].Text;
            else
                if (this.NodeType == TNodeType.ntText ||
                    this.NodeType == TNodeType.ntAttribute ||
                    this.NodeType == TNodeType.ntCData
                   )
                    return FValue;
                else
                    return "";
        }

        protected internal override void fset_Text(String _value)
        {
            if (this.NodeType == TNodeType.ntElement && oNodes.Count == 0)
            {
                DRAROVEL_XMLNode node = new DRAROVEL_XMLNode(this.FDocument, this, 
                                                     "", "#text", "#text",
                                                     TNodeType.ntText, _value
                                                    ) ;
                oNodes.Add(node);
                FDocument.markModified();
            }
            else
                if (this.IsTextElement)
                {
                    oNodes[0].Text = _value;
                    FDocument.markModified();
                }
                else
                    if (this.NodeType == TNodeType.ntText)
                    {
                        this.FValue = _value;
                        FDocument.markModified();
                    }
        }

        protected internal override String fget_XML()
        {
            return indentXML(0);
        }
        #endregion


        #region Internals

        internal void genLNameAndPrefix()
        {
            Boolean sep;
            int i;

            sep = false;
            for (i = 0; i <= LorlaRel.RTL.__Global.StringLast(FQname); i++)
            {
                if (FQname[i] == ':')
                {
                    sep = true;

                    break;
                }
            }

            if (sep)
            {
                FPrefix = LorlaRel.RTL.__Global.Copy(FQname, 0, i);
                FLName = LorlaRel.RTL.__Global.Copy(FQname, i + 1, 
                                                    FQname.Length - (FPrefix == null ? 0 : FPrefix.Length) - 1
                                                   );
            }
            else
            {
                FPrefix = "";
                FLName = FQname;
            }
        }

        internal String indentChars(String _chars,
                                    Boolean _bspc,
                                    int _lvl
                                   )
        {
            XmlEscapeState q = default(XmlEscapeState);
            q._chars = _chars;
            String result;

            if (_bspc)
            {
                q.sb = new StringBuilder();
                q.k = 0;
                q.l = 0;
                int last = LorlaRel.RTL.__Global.StringLast( q._chars ) ;
                for (q.i = 0; q.i <= last; q.i++)
                {
                    if (!ckf( ref q ))
                        q.l = q.l + 1;
                }

                q.sb.Append(LorlaRel.RTL.__Global.Copy(q._chars, q.k, q.l));
                result = q.sb.ToString();
            }
            else
                result = q._chars;

            return result;
        }

        public static bool ckf( ref XmlEscapeState q )
        {
            bool result;

            switch (q._chars[q.i])
            {
                case '<':
                {
                    cke( ref q ) ;
                    q.sb.Append("&lt;");
                    result = true ;

                    break;
                }

                case '&':
                {
                    cke( ref q ) ;
                    q.sb.Append("&amp;");
                    result = true ;

                    break;
                }

                case '>':
                {
                    cke( ref q ) ;
                    q.sb.Append("&gt;");
                    result = true ;

                    break;
                }

                case '"':
                {
                    cke( ref q ) ;
                    q.sb.Append("&quot;");
                    result = true ;

                    break;
                }

                case '\'':
                {
                    cke( ref q ) ;
                    q.sb.Append("&apos;");
                    result = true ;

                    break;
                }

                default:
                {
                    result = false ;
                    break ;
                }
            }

            return result;
        }

        public static void cke( ref XmlEscapeState q )
        {
            q.sb.Append(LorlaRel.RTL.__Global.Copy(q._chars, q.k, q.l));
            q.k = q.i + 1;
            q.l = 0;
        }
        #endregion

        public DRAROVEL_XMLNode(DRAROVEL_XMLDocument _doc,
                            DRAROVEL_XMLNode _prnt,
                            String _uri,
                            String _lname,
                            String _qname,
                            TNodeType _type,
                            String _value
                           )
        {
            FDocument = _doc;
            FParent = _prnt;
            FURI = _uri;
            FLName = _lname;
            FQname = _qname;
            FType = _type;
            FValue = _value;
            FReadOnly = false ;
            genLNameAndPrefix();

            oNodes = new DRAROVEL_XMLNodeList(this);
            oAttributes = new DRAROVEL_XMLNodeList(this);
            oPrefixMap = new T_xmlPrefixMap();
        }

        #region Internals

        internal DRAROVEL_XMLNode addChild(String _uri,
                                        String _lname,
                                        String _qname,
                                        TNodeType _type,
                                        String _value
                                        )
        {
            DRAROVEL_XMLNode result;
            DRAROVEL_XMLNode node;

            result = new DRAROVEL_XMLNode(FDocument, this,
                                      _uri, _lname, _qname,
                                      _type, _value
                                     );
            oNodes.Add(result);
            node = oNodes[oNodes.Count - 1] as DRAROVEL_XMLNode;
            FDocument.markModified();

            return node;
        }
        #endregion

        public override IXMLNode AddChild(String _name,
                                        int _index = -1
                                       )
        {
            DRAROVEL_XMLNode node;
            String prfx;
            String lname;
            String s;
            IXMLNode result = default(IXMLNode );

            if (_index < -1)
                return result;

            __Global.xml_colon_separate( _name, out prfx, out lname );
            s = FindNamespaceURI(prfx);
            node = new DRAROVEL_XMLNode(this.FDocument, this, s,
                                    lname, _name, TNodeType.ntElement, ""
                                   );

            if (_index == -1)
            {
                oNodes.Add(node);
                result = oNodes[oNodes.Count - 1];
            }
            else
            {
                oNodes.Insert(_index, node);
                result = oNodes[_index];
            }

            FDocument.markModified();

            return result;
        }

        public override IXMLNode AddChild(String _name,
                                        String _uri,
                                        Boolean _prfx = false,
                                        int _index = -1
                                       )
        {
            DRAROVEL_XMLNode node;
            String nname;
            String p;
            String lname;
            IXMLNode result = default(IXMLNode );

            if (_index < -1)
                return result;

            __Global.xml_colon_separate( _name, out p, out lname );
            if (_prfx)
            {
                p = FDocument.GeneratePrefix(this);
                DeclareNamespace(p, _uri);
                nname = (p) + ":" + (lname);
            }
            else
                nname = _name;

            node = new DRAROVEL_XMLNode(this.FDocument, this, _uri, lname,
                                    nname, TNodeType.ntElement, ""
                                   );

            if (_index == -1)
            {
                oNodes.Add(node);
                result = oNodes[oNodes.Count - 1];
            }
            else
            {
                oNodes.Insert(_index, node);
                result = oNodes[_index];
            }

            FDocument.markModified();

            return result;
        }

        #region Internals

        internal void addAttribute(String _uri,
                                    String _lname,
                                    String _qname,
                                    String _type,
                                    String _value
                                   )
        {
            DRAROVEL_XMLNode node;

            node = new DRAROVEL_XMLNode(FDocument, this,
                                    _uri, _lname, _qname,
                                    TNodeType.ntAttribute, _value
                                   );

            oAttributes.Add(node);

            FDocument.markModified();
        }

        internal void setParentNode(DRAROVEL_XMLNode _node)
        {
            this.FParent = _node;

            FDocument.markModified();
        }

        internal String indentXML(int _lvl)
        {
            StringBuilder strb;
            String tab;
            IXMLNode n;
            String rslt = "";

            strb = new StringBuilder();

            for (int i = 1; i <= _lvl; i++)
                strb.Append(FDocument.NodeIndentStr);

            tab = strb.ToString();
            __Global.xmlSBClear(strb);

            switch (this.NodeType)
            {
                case TNodeType.ntElement:
                {
                    strb.Append(tab);
                    strb.Append('<');
                    strb.Append(this.NodeName);

                    for (int i = 0; i <= this.AttributeNodes.Count - 1; i++)
                    {
                        n = this.AttributeNodes[i];
                        strb.Append(' ');
                        strb.Append(n.NodeName);
                        strb.Append("=\"");
                        strb.Append(indentChars(LorlaRel.RTL.__Global.VarToString(n.NodeValue), true , _lvl));
                        strb.Append('"');
                    }

                    if (this.ChildNodes.Count == 0)
                    {
                        strb.Append("/>");
                        strb.Append("\r\n");
                    }
                    else
                    {
                        strb.Append('>');
                        if ( !this.IsTextElement )
                            strb.Append("\r\n");
                    }

                    if (this.ChildNodes.Count > 0)
                    {
                        for (int i = 0; i <= this.ChildNodes.Count - 1; i++)
                            strb.Append((this.ChildNodes[i] as DRAROVEL_XMLNode).indentXML(_lvl + 1));

                        if ( !this.IsTextElement )
                            strb.Append(tab);

                        strb.Append("</");
                        strb.Append(this.NodeName);
                        strb.Append('>');
                        strb.Append("\r\n");
                    }

                    break;
                }

                case TNodeType.ntText:
                {
                    strb.Append(indentChars(this.Text, true , _lvl));

                    break;
                }

                case TNodeType.ntCData:
                {
                    strb.Append(tab);
                    strb.Append("<![CDATA[");
                    strb.Append(LorlaRel.RTL.__Global.VarToString(this.NodeValue));
                    strb.Append("]]>");
                    strb.Append("\r\n");

                    break;
                }

                case TNodeType.ntProcessingInstr:
                {
                    strb.Append(tab);
                    strb.Append("<?");
                    strb.Append(this.NodeName);
                    strb.Append(' ');
                    strb.Append(LorlaRel.RTL.__Global.VarToString(this.NodeValue));
                    strb.Append("?>");
                    strb.Append("\r\n");

                    break;
                }

                case TNodeType.ntComment:
                {
                    strb.Append(tab);
                    strb.Append("<!-- ");
                    strb.Append(indentChars(LorlaRel.RTL.__Global.VarToString(this.NodeValue), false , _lvl));
                    strb.Append(" -->");
                    strb.Append("\r\n");

                    break;
                }

                case TNodeType.ntDocument:
                {
                    strb.Append("<?xml ");
                    strb.Append("version=\""); strb.Append(FDocument.Version); strb.Append("\" ");
                    strb.Append("encoding=\""); strb.Append(FDocument.Encoding); strb.Append("\" ");
                    strb.Append("standalone=\""); strb.Append(FDocument.StandAlone); strb.Append("\"");
                    strb.Append("?>");
                    strb.Append("\r\n");

                    for (int i = 0; i <= this.ChildNodes.Count - 1; i++)
                        strb.Append((this.ChildNodes[i] as DRAROVEL_XMLNode).indentXML(0));

                    break;
                }

                case TNodeType.ntDocType:
                {
                    strb.Append(tab);
                    strb.Append("<!DOCTYPE ");
                    strb.Append(indentChars(LorlaRel.RTL.__Global.VarToString(this.NodeValue), false , _lvl));
                    strb.Append('>');
                    strb.Append("\r\n");

                    break;
                }
            }

            rslt = strb.ToString();

            return rslt;
        }
        #endregion

        #region Publics

        public override IXMLNode CloneNode(Boolean _deep)
        {
            return null ;
        }

        public override void DeclareNamespace(String _prfx,
                                              String _uri
                                             )
        {
            DRAROVEL_XMLNode attr;
            String name;

            (oPrefixMap as T_xmlPrefixMap).Add(_prfx, _uri);

            name = "xmlns:" + _prfx;
            attr = oAttributes.FindNode(name) as DRAROVEL_XMLNode;
            if (attr != null )
                return;

            this.addAttribute(this.NamespaceURI, name, name, "CDATA", _uri);
            FDocument.markModified();
        }

        public override String FindNamespaceURI(String _prfx)
        {
            String s;

            var pM = (oPrefixMap as T_xmlPrefixMap);
            s = pM.FindURI(_prfx);
            if ( s == null || (s.Length) == 0 )
            {
                if (this.ParentNode != null )
                    s = this.ParentNode.FindNamespaceURI(_prfx);
            }

            return s;
        }

        public override IXMLNode FindNamespaceDecl(String _uri)
        {
            IXMLNode result = default(IXMLNode );

            var pM = (oPrefixMap as T_xmlPrefixMap);
            if (pM.HasURI(_uri))
                result = this;
            else
                if (this.ParentNode != null )
                    result = this.ParentNode.FindNamespaceDecl(_uri); 

            return result;
        }

        public override Object GetAttributeNS(String _name,
                                            String _uri
                                           )
        {
            Object result;

            result = "";

            if (this.NodeType != TNodeType.ntElement)
                return result;

            for (int i = 0; i <= oAttributes.Count - 1; i++)
            {
                if (oAttributes[i].LocalName == _name &&
                    oAttributes[i].NamespaceURI == _uri
                   )
                {
                    result = oAttributes[i].NodeValue;

                    break ;
                }
            }

            return result;
        }

        public override Boolean HasAttribute(String _name)
        {
            bool result;

            result = false ;
            for (int i1 = 0; i1 <= oAttributes.Count - 1; i1++)
            {
                if (oAttributes[i1].NodeName == _name || oAttributes[i1].LocalName == _name)
                {
                    result = true ;

                    break;
                }
            }

            return result;
        }

        public override Boolean HasAttribute(String _name,
                                            String _uri
                                           )
        {
            bool result;

            result = false ;
            for (int i1 = 0; i1 <= oAttributes.Count - 1; i1++)
            {
                if (oAttributes[i1].LocalName == _name && oAttributes[i1].NamespaceURI == _uri)
                {
                    result = true ;

                    break;
                }
            }

            return result;
        }

        public override IXMLNode NextSibling()
        {
            int idx;
            IXMLNode result = default(IXMLNode );

            if (FParent == null)
                return null ;

            idx = FParent.oNodes.IndexOf(this);
            if (idx >= 0 && idx < FParent.oNodes.Count - 1)
                result = FParent.oNodes[idx + 1];
            else
                result = null ;

            return result;
        }

        public override void Normalize()
        {
        }

        public override IXMLNode PreviousSibling()
        {
            int idx;
            IXMLNode result = default(IXMLNode );

            if (FParent == null)
                return null ;

            idx = FParent.oNodes.IndexOf(this);
            if (idx > 0)
                result = FParent.oNodes[idx - 1];
            else
                result = null ;

            return result;
        }

        public override void Resync()
        {
        }

        public override void SetAttributeNS(String _name,
                                           String _uri, Object _value
                                          )
        {
            if (this.NodeType != TNodeType.ntElement)
                return;

            for (int i1 = 0; i1 <= oAttributes.Count - 1; i1++)
            {
                if (oAttributes[i1].LocalName == _name && oAttributes[i1].NamespaceURI == _uri)
                {
                    oAttributes[i1].NodeValue = _value;

                    break;
                }
            }

            FDocument.markModified();
        }

        public override void TransformNode(IXMLNode _node,
                                        ref String _out
                                       )
        {
        }

        public override void TransformNode(IXMLNode _node,
                                        IXMLDocument _out
                                       )
        {
        }
        #endregion

        /// <summary>
        /// Escaping state.
        /// </summary>
        public struct XmlEscapeState
        {
            public StringBuilder sb;
            public String _chars;
            public int k;
            public int l;
            public int i;
        }
    }
}

//==================================== END =====================================
