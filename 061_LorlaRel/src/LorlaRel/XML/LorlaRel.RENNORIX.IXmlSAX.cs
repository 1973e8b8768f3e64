/*
 * Declares abstract SAX-style contracts for an XML reader: a locator, a chain of content-handler
 * classes, an error handler and a writable attribute collection, plus one list-backed
 * implementation of that collection. The locator and the locator-aware content handler expose
 * their values as properties that call protected fget_ methods, so concrete subclasses implement
 * only those methods. DRAROVEL_SAXAttributes keeps attributes in a List in insertion order, and an
 * attribute's position in that list is its index. Indexes returned by lookups stay meaningful only
 * until RemoveAttribute or Clear shifts or empties the list. CoSAXAttributes adds static factories
 * that return a new, empty collection typed as IMXAttributes.
 */
using System;
using System.Collections.Generic;

namespace LorlaRel.XML
{
    /// <summary>
    /// Extends IVBSAXAttributes with operations that build and edit the collection; every member
    /// taking an index addresses an attribute by its position.
    /// </summary>
    public abstract class IMXAttributes : LorlaRel.XML.IVBSAXAttributes
    {
        public abstract void AddAttribute(String _uri,
                                          String _lname, String _qname,
                                          String _type,  String _value);
        public abstract void Clear();
        public abstract void SetAttribute(int    _index,
                                          String _uri, String _lname,
                                          String _qname, String _type,
                                          String _value);
        public abstract void RemoveAttribute(int _index);
        public abstract void SetLocalName(int _index, String _lname);
        public abstract void SetQName(int _index, String _qname);
        public abstract void SetType(int _index, String _type);
        public abstract void SetURI(int _index, String _uri);
        public abstract void SetValue(int _index, String _value);
    }

    /// <summary>
    /// SAX Document Locator Interface.
    /// </summary>
    public abstract class ISAXLocator_
    {
        /// <summary>
        /// Implementers supply these four values, and the properties below read through them, so
        /// each property read calls the method again rather than using a cached value.
        /// </summary>
        protected internal abstract int    fget_ColumnNumber();
        protected internal abstract int    fget_LineNumber();
        protected internal abstract String fget_PublicId();
        protected internal abstract String fget_SystemId();

        /// <summary>
        /// Out-parameter variants of the same four values; nothing in this class links them to the
        /// fget_ methods, so an implementation has to keep both in agreement.
        /// </summary>
        public abstract void GetColumnNumber( out int    _val );
        public abstract void GetLineNumber  ( out int    _val  );
        public abstract void GetPublicId    ( out String _val  );
        public abstract void GetSystemId    ( out String _val  );

        public int    ColumnNumber   { get { return this.fget_ColumnNumber(); } }

        public int    LineNumber     { get { return this.fget_LineNumber(); } }

        public String PublicId       { get { return this.fget_PublicId(); } }

        public String SystemId       { get { return this.fget_SystemId(); } }
    }

    /// <summary>
    /// SAXContentHandler Interface.
    /// </summary>
    public abstract class ISAXContentHandler_
    {
        public abstract void StartDocument();
        public abstract void EndDocument();
        /// <summary>
        /// Element callbacks receive both the namespace-split name and the qualified name, and
        /// attributes arrive through the IVBSAXAttributes contract that the collection below
        /// implements via IMXAttributes.
        /// </summary>
        public abstract void StartElement( String _uri, String _lname,
                                           String _qname, LorlaRel.XML.IVBSAXAttributes _attribs );
        public abstract void EndElement( String _uri, String _lname,
                                         String _qname );
        public abstract void Characters( String _chars);
        public abstract void IgnorableWhitespace( String _chars );

        public abstract void StartPrefixMapping( String _prefix, String _uri );
        public abstract void EndPrefixMapping( String _prefix );

        public abstract void ProcessingInstruction( String _target,
                                                    String _data );
        public abstract void SkippedEntity( String _name );
    }

    /// <summary>
    /// ISAXContentHandler Interface. 
    /// ISAXContentHandler_ plus Locator interface.
    /// </summary>
    public abstract class ISAXContentHandler : LorlaRel.XML.ISAXContentHandler_
    {
        /// <summary>
        /// Receives a locator object; the subclass below exposes a locator through DocumentLocator,
        /// which it reads through fget_Locator.
        /// </summary>
        public abstract void PutDocumentLocator(LorlaRel.XML.ISAXLocator_ _locator);
    }

    /// <summary>
    /// IVBSAXContentHandler Interface. 
    /// </summary>
    public abstract class IVBSAXContentHandler : LorlaRel.XML.ISAXContentHandler
    {
        /// <summary>
        /// DocumentLocator calls this on every read; whether it returns the object passed to
        /// PutDocumentLocator is left to the subclass.
        /// </summary>
        protected internal abstract ISAXLocator_ fget_Locator();

        public ISAXLocator_ DocumentLocator { get { return this.fget_Locator(); } }
    }

    /// <summary>
    /// SAX error handler interface.
    /// </summary>
    public abstract class ISAXErrorHandler_ : LorlaRel.XML.IVBSAXContentHandler
    {
        /// <summary>
        /// Because this class derives from the whole content-handler chain, a concrete error
        /// handler must also implement every content callback and locator method above. Each of
        /// these three methods takes a locator, a message and a numeric code.
        /// </summary>
        public abstract void Error(     ISAXLocator_ _locator,
                                   String            _message, int _code);
        public abstract void FatalError(ISAXLocator_ _locator,
                                   String            _message, int _code);
        public abstract void IgnorableWarning(ISAXLocator_ _locator,
                                   String                  _message,
                                   int                     _code);
    }

    // add-ons ::::

    public class DRAROVEL_SAXAttribute
    {
        /// <summary>
        /// Plain mutable record for one attribute; the Set methods of the collection change fields
        /// of the stored instance in place instead of replacing it.
        /// </summary>
        public String URI;
        public String LName;
        public String QName;
        /// <summary>
        /// Written by AddAttribute, SetAttribute and SetType; the type getters of the collection
        /// return a constant and do not read this field.
        /// </summary>
        public String AType;
        public String Value;
    }

    public class DRAROVEL_SAXAttributes : LorlaRel.XML.IMXAttributes
    {
        /// <summary>
        /// Backing list in insertion order. Position here is the index used by every index-based
        /// member, and duplicate names can coexist because AddAttribute does no lookup first.
        /// </summary>
        internal List<DRAROVEL_SAXAttribute> oAttributes;

        protected internal override int fget_Length()
        {
            int oResult = oAttributes.Count;
            return oResult;
        }

        public DRAROVEL_SAXAttributes()
        {
            oAttributes = new List<DRAROVEL_SAXAttribute>();
        }

        /// <summary>
        /// Scans from index 0 and stops at the first hit, so with duplicate URI and local-name
        /// pairs the earliest added wins. Comparison uses string ==, which is ordinal and
        /// case-sensitive, and two nulls match. Example: entries (a,x), (b,y), (a,x) queried with
        /// (a,x) give 0, and a query with no match gives -1.
        /// </summary>
        public override int GetIndexFromName(String _uri, String _lname)
        {
            int    I;
            int    oResult = -1;
            int    J       = oAttributes.Count - 1;

            for (I = 0; I <= J ; I++)
            {
                if (oAttributes[I].URI   == _uri &&
                    oAttributes[I].LName == _lname)
                {
                    oResult = I;
                    break;
                }
            }
            return oResult;
        }
        public override int GetIndexFromQName(String _qname)
        {
            int    I;
            int    oResult = -1;
            int    J       = oAttributes.Count - 1;

            for (I = 0; I <= J ; I++ )
            {
                // Matches the given name against the stored qualified name,
                // and returns the first match in insertion order, or -1 when nothing matches.
                if (oAttributes[I].QName == _qname)
                {
                    oResult = I;
                    break;
                }
            }
            return oResult;
        }
        public override String GetLocalName(int _index)
        {
            String oResult = null;

            // An out-of-range index, including a negative one, yields null instead of throwing;
            // GetQName, GetURI and GetValue apply the same rule.
            if (_index >= 0 && _index < oAttributes.Count)
            {
                oResult  = oAttributes[_index].LName;
            }
            return oResult;
        }
        public override String GetQName(int _index)
        {
            String oResult = null;

            if (_index >= 0 && _index < oAttributes.Count)
            {
                oResult  = oAttributes[_index].QName;
            }
            return oResult;
        }
        public override String GetType(int _index)
        {
            // Returns CDATA for every index, even one outside the list, without reading the stored
            // AType; the two name-based variants below do the same.
            String oResult = "CDATA";
            return oResult;
        }
        public override String GetTypeFromName(String _uri, String _lname)
        {
            String oResult = "CDATA";
            return oResult;
        }
        public override String GetTypeFromQName(String _qname)
        {
            String oResult = "CDATA";
            return oResult;
        }
        public override String GetURI(int _index)
        {
            String oResult = null;

            if (_index >= 0 && _index < oAttributes.Count)
            {
                oResult  = oAttributes[_index].URI;
            }
            return oResult;
        }
        public override String GetValue(int _index)
        {
            String oResult = null;

            if (_index >=0 && _index < oAttributes.Count)
            {
                oResult  = oAttributes[_index].Value;
            }
            return oResult;
        }
        public override String GetValueFromName(String _uri, String _lname)
        {
            int    I;
            // Same first-match scan as GetIndexFromName, but a miss yields an empty string, not
            // null as GetValue returns, so an absent attribute looks the same as one whose value
            // is empty.
            String oResult = "";
            int    J       = oAttributes.Count - 1;

            for (I = 0; I <= J ; I++)
            {
                if (oAttributes[I].URI  == _uri &&
                    oAttributes[I].LName == _lname)
                {
                    oResult = oAttributes[I].Value;
                    break;
                }
            }
            return oResult;
        }
        public override String GetValueFromQName(String _qname)
        {
            int    I;
            // A miss returns the empty string here as well, matching GetValueFromName.
            String oResult = "";
            int    J       = oAttributes.Count - 1;

            for (I = 0; I <= J ; I++)
            {
                // Compares against the stored qualified name, as GetIndexFromQName does, so both
                // lookups by qualified name agree on which attribute they find.
                if (oAttributes[I].QName == _qname)
                {
                    oResult = oAttributes[I].Value;
                    break;
                }
            }
            return oResult;
        }

        public override void GetLength(out int _len)
        {
            // Reports the same count as the Length path through fget_Length.
            _len = oAttributes.Count;
        }

        public override void GetName(int _index,
                                     out String _uri,   out int _luri,
                                     out String _lname, out int _llname,
                                     out String _qname, out int _lqname)
        {
            // A valid index fills each name with the stored string and its length as computed by
            // __Global.saxLength. An invalid index gives three empty strings with zero lengths
            // instead of an error.
            if (_index >= 0 && _index < oAttributes.Count)
            {
                _uri    = oAttributes[_index].URI;
                _luri   = __Global.saxLength(oAttributes[_index].URI);
                _lname  = oAttributes[_index].LName;
                _llname = __Global.saxLength(oAttributes[_index].LName);
                _qname  = oAttributes[_index].QName;
                _lqname = __Global.saxLength(oAttributes[_index].QName);
            }
            else
            {
                _uri    = ""; _luri   = 0;
                _lname  = ""; _llname = 0;
                _qname  = ""; _lqname = 0;
            }
        }

        public override void AddAttribute(String _uri, 
                                          String _lname, String _qname,
                                          String _type,  String _value)
        {
            // Always appends a new record at the end, so its index equals the previous count; for
            // example, adding to a collection of 2 places it at index 2.
            DRAROVEL_SAXAttribute _attr = new DRAROVEL_SAXAttribute();
            _attr.URI   = _uri;
            _attr.LName = _lname;
            _attr.QName = _qname;
            _attr.AType = _type;
            _attr.Value = _value;
            oAttributes.Add(_attr);
        }
        public override void Clear()
        {
           // Removes every attribute but keeps the same collection object, so the instance can be
           // filled again.
           oAttributes.Clear();
        }
        public override void SetAttribute(int    _index,
                                          String _uri,   String _lname,
                                          String _qname, String _type,
                                          String _value)
        {
            // An out-of-range index is ignored without error. SetAttribute overwrites all five
            // fields of an existing record and never appends, so only AddAttribute can grow the
            // list.
            if (_index < 0 || _index >= oAttributes.Count) return;

            DRAROVEL_SAXAttribute _attr = oAttributes[_index];
            _attr.URI   = _uri;
            _attr.LName = _lname;
            _attr.QName = _qname;
            _attr.AType = _type;
            _attr.Value = _value;
         }
        public override void RemoveAttribute(int _index)
        {
            if (_index < 0 || _index >= oAttributes.Count) return;

            // Later attributes move down one place, so an index taken before the removal now
            // points at the following attribute; for example, removing index 1 from [p, q, r]
            // leaves r at index 1.
            oAttributes.RemoveAt(_index);
        }
        public override void SetLocalName(int _index, String _lname)
        {
            // Each single-field setter applies the same silent bounds check and changes only one
            // field of the stored record.
            if (_index < 0 || _index >= oAttributes.Count) return;

            DRAROVEL_SAXAttribute _attr = oAttributes[_index];
            _attr.LName = _lname;
        }
        public override void SetQName(int _index, String _qname)
        {
            if (_index < 0 || _index >= oAttributes.Count) return;

            DRAROVEL_SAXAttribute _attr = oAttributes[_index];
            _attr.QName = _qname;
        }
        public override void SetType(int _index, String _type)
        {
            if (_index < 0 || _index >= oAttributes.Count) return;

            DRAROVEL_SAXAttribute _attr = oAttributes[_index];
            _attr.AType = _type;
        }
        public override void SetURI(int _index, String _uri)
        {
            if (_index < 0 || _index >= oAttributes.Count) return;

            DRAROVEL_SAXAttribute _attr = oAttributes[_index];
            _attr.URI = _uri;
        }
        public override void SetValue(int _index, String _value)
        {
            if (_index < 0 || _index >= oAttributes.Count) return;

            DRAROVEL_SAXAttribute _attr = oAttributes[_index];
            _attr.Value = _value;
        }
    }

    /// <summary>
    /// Attribute collection for SAX2 parser.
    /// </summary>
    public class CoSAXAttributes : DRAROVEL_SAXAttributes
    {
        /// <summary>
        /// The base constructor has already created the empty list, so a new instance can take
        /// AddAttribute calls straight away.
        /// </summary>
        public CoSAXAttributes()
        {
            ;
        }

        /// <summary>
        /// Create new instance for MXAttributes interface.
        /// </summary>
        /// <returns>
        /// pointer to MXAttributes interface instance
        /// </returns>
        public static IMXAttributes _Create()
        {
           // Each call builds a separate, empty collection; instances share no state.
           IMXAttributes oResult = new CoSAXAttributes();
           return oResult;
        }

        /// <summary>
        /// Create new local instance for MXAttributes interface.
        /// </summary>
        /// <param name="_machinename">
        /// machine name; not used
        /// </param>
        /// <returns>
        /// pointer to MXAttributes interface instance
        /// </returns>
        public static IMXAttributes _CreateRemote(String _machinename)
        {
            // The machine name is never read, so this returns the same kind of new, empty
            // collection as _Create.
            IMXAttributes oResult = new CoSAXAttributes();
            return oResult;
        }
    }

}
