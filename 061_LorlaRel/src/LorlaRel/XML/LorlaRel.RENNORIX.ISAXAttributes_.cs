namespace LorlaRel.XML
{
    /// <summary>
    /// Abstract class representing interface to list of SAX attributes.
    /// </summary>
	public abstract class ISAXAttributes_
	{
		/// <summary>
		/// Only derived classes can construct this type.
		/// </summary>
		protected internal ISAXAttributes_()
        {
        }

        /// <summary>
        /// Look up an attribute's index by name.
        /// </summary>
        /// <param name="_uri">the Namespace URI, or an empty string if the name has no Namespace URI</param>
        /// <param name="_lname">the local name, or an empty string if Namespace processing is not being performed</param>
        /// <returns></returns>
        public abstract int GetIndexFromName( 
            string _uri,
            string _lname); 

        /// <summary>
        /// Look up an attribute's index by XML qualified (prefixed) name.
        /// </summary>
        /// <param name="_qname">the qualified (prefixed) name</param>
        /// <returns></returns>
        public abstract int GetIndexFromQName(
            string _qname);

        /// <summary>
        /// Look up an attribute's local name.
        /// </summary>
        /// <param name="_index">the attribute index (zero-based</param>
        /// <returns></returns>
        public abstract string GetLocalName( 
            int _index)  ;

        /// <summary>
        /// Look up an attribute's XML qualified (prefixed) name.
        /// </summary>
        /// <param name="_index">the attribute index (zero-based</param>
        /// <returns></returns>
        public abstract string GetQName(
            int _index) ;

        /// <summary>
        /// Look up an attribute's type by index.
        /// </summary>
        /// <param name="_index">the attribute index (zero-based</param>
        /// <returns></returns>
        public abstract string GetType( 
            int _index)  ;

        /// <summary>
        /// Look up an attribute's type by Namespace name.
        /// 
        /// </summary>
        /// <param name="_uri">the Namespace URI, or an empty string if the name has no Namespace URI</param>
        /// <param name="_lname">the local name, or an empty string if Namespace processing is not being performed</param>
        /// <returns></returns>
        public abstract string GetTypeFromName( 
            string _uri,
            string _lname); 

        /// <summary>
        /// Look up an attribute's type by XML qualified (prefixed) name.
        /// </summary>
        /// <param name="_qname">the qualified (prefixed) name</param>
        /// <returns></returns>
        public abstract string GetTypeFromQName( 
            string _qname); 

        /// <summary>
        /// Look up an attribute's Namespace URI.
        /// </summary>
        /// <param name="_index">the attribute index (zero-based</param>
        /// <returns></returns>
        public abstract string GetURI( 
            int _index)  ;

        /// <summary>
        /// Look up an attribute's value by index.
        /// </summary>
        /// <param name="_index">the attribute index (zero-based</param>
        /// <returns></returns>
        public abstract string GetValue( 
            int _index)  ;

        /// <summary>
        /// Look up an attribute's value by Namespace name.
        /// </summary>
        /// <param name="_uri">the Namespace URI, or an empty string if the name has no Namespace URI</param>
        /// <param name="_lname">the local name, or an empty string if Namespace processing is not being performed</param>
        /// <returns></returns>
        public abstract string GetValueFromName( 
            string _uri,
            string _lname); 

        /// <summary>
        /// Look up an attribute's value by XML qualified (prefixed) name.
        /// </summary>
        /// <param name="_qname">the qualified (prefixed) name</param>
        /// <returns></returns>
        public abstract string GetValueFromQName( 
            string _qname); 
    }
}
