/*
 * Holds an ordered list of SAX-style attributes, each with a URI, local name, qualified name, type
 * and value, and answers lookups by index, by URI plus local name, or by qualified name. Name
 * lookups scan the list from the start and stop at the first match, so with duplicate names only
 * the earliest entry is found. Index getters give null for an out-of-range index, while the
 * name-based value getters give an empty string when nothing matches. Type queries answer "CDATA"
 * whatever type was stored, and CoSAXAttributes adds static factories that build a new empty
 * instance.
 */
using System;
using LorlaRel.XML;
namespace LorlaRel.RTL.XML
{
    public class DRAROVEL_SAXAttributes : IMXAttributes  {
        /// <summary>
        /// Storage for all attributes; list position is the index every getter and setter uses.
        /// </summary>
        internal System.Collections.Generic.List<DRAROVEL_SAXAttribute> attributeList;
        /// <summary>
        /// Reports the same count as GetLength, returned directly instead of through an out
        /// parameter.
        /// </summary>
        protected internal override int fget_Length() {
		    int result = attributeList.Count;
		    return result;
	    }
	    public DRAROVEL_SAXAttributes() {
		    attributeList = new System.Collections.Generic.List<DRAROVEL_SAXAttribute>();
	    }
	    /// <summary>
	    /// Gives -1 when no entry matches or the list is empty.
	    /// </summary>
	    public override int GetIndexFromName(string _uri, string _lname) {
		    int i;
		    int result = -1;
		    // last starts at Count - 1, so on an empty list it is -1 and the i <= last test skips
		    // the loop entirely.
		    int last = attributeList.Count - 1;
		    i = 0;
		    if (i <= last) {
			    // After the increment last equals Count, so the do-while visits i = 0 up to Count
			    // - 1; with 3 attributes, last goes 2 to 3 and i takes 0, 1, 2.
			    last++;
			    do {
				    // Both parts must match under string ==, which is ordinal and case-sensitive;
				    // a null URI matches only a null stored URI.
				    if (attributeList[i].URI == _uri && attributeList[i].LName == _lname) {
					    result = i;
					    break;
				    }
				    i++;
			    } while (i != last);
		    }
		    return result;
	    }
	    /// <summary>
	    /// Same scan as GetIndexFromName but compares only the qualified name.
	    /// </summary>
	    public override int GetIndexFromQName(string _qname) {
		    int i;
		    int result = -1;
		    int last = attributeList.Count - 1;
		    i = 0;
		    if (i <= last) {
			    last++;
			    do {
				    if (attributeList[i].QName == _qname) {
					    result = i;
					    break;
				    }
				    i++;
			    } while (i != last);
		    }
		    return result;
	    }
	    public override string GetLocalName(int _index) {
		    string result = default;
		    if (_index >= 0 && _index < attributeList.Count) {
			    result = attributeList[_index].LName;
		    }
		    return result;
	    }
	    public override string GetQName(int _index) {
		    string result = default;
		    if (_index >= 0 && _index < attributeList.Count) {
			    result = attributeList[_index].QName;
		    }
		    return result;
	    }
	    /// <summary>
	    /// Ignores the index and any stored AType, so even an out-of-range index yields "CDATA".
	    /// </summary>
	    public override string GetType(int _index) {
		    string result = "CDATA";
		    return result;
	    }
	    public override string GetTypeFromName(string _uri, string _lname) {
		    string result = "CDATA";
		    return result;
	    }
	    public override string GetTypeFromQName(string _qname) {
		    string result = "CDATA";
		    return result;
	    }
	    public override string GetURI(int _index) {
		    string result = default;
		    if (_index >= 0 && _index < attributeList.Count) {
			    result = attributeList[_index].URI;
		    }
		    return result;
	    }
	    public override string GetValue(int _index) {
		    string result = default;
		    if (_index >= 0 && _index < attributeList.Count) {
			    result = attributeList[_index].Value;
		    }
		    return result;
	    }
	    /// <summary>
	    /// Returns "" rather than null on no match, so a caller can't tell a missing attribute from
	    /// one whose value is empty.
	    /// </summary>
	    public override string GetValueFromName(string _uri, string _lname) {
		    int i;
		    string result = "";
		    int last = attributeList.Count - 1;
		    i = 0;
		    if (i <= last) {
			    last++;
			    do {
				    if (attributeList[i].URI == _uri && attributeList[i].LName == _lname) {
					    result = attributeList[i].Value;
					    break;
				    }
				    i++;
			    } while (i != last);
		    }
		    return result;
	    }
	    public override string GetValueFromQName(string _qname) {
		    int i;
		    string result = "";
		    int last = attributeList.Count - 1;
		    i = 0;
		    if (i <= last) {
			    last++;
			    do {
				    if (attributeList[i].QName == _qname) {
					    result = attributeList[i].Value;
					    break;
				    }
				    i++;
			    } while (i != last);
		    }
		    return result;
	    }
	    public override void GetLength(out int _len) {
		    _len = attributeList.Count;
	    }
	    /// <summary>
	    /// Fills all six outputs; for a valid index the three lengths come from __Global.saxLength
	    /// on the matching strings, otherwise every string is "" and every length 0.
	    /// </summary>
	    public override void GetName(int _index, out string _uri, out int _luri, out string _lname, out int _llname, out string _qname, out int _lqname) {
		    if (_index >= 0 && _index < attributeList.Count) {
			    _uri = attributeList[_index].URI;
			    _luri = __Global.saxLength(attributeList[_index].URI);
			    _lname = attributeList[_index].LName;
			    _llname = __Global.saxLength(attributeList[_index].LName);
			    _qname = attributeList[_index].QName;
			    _lqname = __Global.saxLength(attributeList[_index].QName);
		    } else {
			    _uri = "";
			    _luri = 0;
			    _lname = "";
			    _llname = 0;
			    _qname = "";
			    _lqname = 0;
		    }
	    }
	    /// <summary>
	    /// Appends at the end, so the new attribute's index is the old count; no check rejects a
	    /// duplicate name.
	    /// </summary>
	    public override void AddAttribute(string _uri, string _lname, string _qname, string _type, string _value) {
		    DRAROVEL_SAXAttribute attr = new DRAROVEL_SAXAttribute();
		    attr.URI = _uri;
		    attr.LName = _lname;
		    attr.QName = _qname;
		    attr.AType = _type;
		    attr.Value = _value;
		    attributeList.Add(attr);
	    }
	    public override void Clear() {
		    attributeList.Clear();
	    }
	    /// <summary>
	    /// An out-of-range index returns without change; otherwise all five fields are assigned on
	    /// the element read from the list.
	    /// </summary>
	    public override void SetAttribute(int _index, string _uri, string _lname, string _qname, string _type, string _value) {
		    if (_index < 0 || _index >= attributeList.Count) {
			    return;
		    }
		    DRAROVEL_SAXAttribute attr = attributeList[_index];
		    attr.URI = _uri;
		    attr.LName = _lname;
		    attr.QName = _qname;
		    attr.AType = _type;
		    attr.Value = _value;
	    }
	    /// <summary>
	    /// Removing shifts every later attribute down one index, so indexes held from earlier
	    /// lookups may then point at a different entry.
	    /// </summary>
	    public override void RemoveAttribute(int _index) {
		    if (_index < 0 || _index >= attributeList.Count) {
			    return;
		    }
		    attributeList.RemoveAt(_index);
	    }
	    public override void SetLocalName(int _index, string _lname) {
		    if (_index < 0 || _index >= attributeList.Count) {
			    return;
		    }
		    DRAROVEL_SAXAttribute attr = attributeList[_index];
		    attr.LName = _lname;
	    }
	    public override void SetQName(int _index, string _qname) {
		    if (_index < 0 || _index >= attributeList.Count) {
			    return;
		    }
		    DRAROVEL_SAXAttribute attr = attributeList[_index];
		    attr.QName = _qname;
	    }
	    public override void SetType(int _index, string _type) {
		    if (_index < 0 || _index >= attributeList.Count) {
			    return;
		    }
		    DRAROVEL_SAXAttribute attr = attributeList[_index];
		    attr.AType = _type;
	    }
	    public override void SetURI(int _index, string _uri) {
		    if (_index < 0 || _index >= attributeList.Count) {
			    return;
		    }
		    DRAROVEL_SAXAttribute attr = attributeList[_index];
		    attr.URI = _uri;
	    }
	    public override void SetValue(int _index, string _value) {
		    if (_index < 0 || _index >= attributeList.Count) {
			    return;
		    }
		    DRAROVEL_SAXAttribute attr = attributeList[_index];
		    attr.Value = _value;
	    }
    }
    public class CoSAXAttributes : DRAROVEL_SAXAttributes  {
	    public CoSAXAttributes() {
	    }
	    /// <summary>
	    /// Returns a new empty attribute list typed as the interface.
	    /// </summary>
	    public static IMXAttributes _Create() {
		    IMXAttributes result = new CoSAXAttributes();
		    return result;
	    }
	    /// <summary>
	    /// Builds the result the same way as _Create.
	    /// </summary>
	    public static IMXAttributes _CreateRemote(string _machinename) {
		    IMXAttributes result = new CoSAXAttributes();
		    return result;
	    }
    }
}
