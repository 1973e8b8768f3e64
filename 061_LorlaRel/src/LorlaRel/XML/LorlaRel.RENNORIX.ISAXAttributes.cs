namespace LorlaRel.XML
{
     /// <summary>
    /// Abstract class representing interface to list of SAX attributes.
    /// </summary>
    public abstract class ISAXAttributes : ISAXAttributes_
    {
		/// <summary>
		/// This constructor only chains to the base.
		/// </summary>
		protected internal ISAXAttributes() : base()
        {
        }

        /// <summary>
        /// Return the number of attributes in this list.
        /// </summary>
        /// <param name="_len">The number of attributes in the list</param>
        public abstract void  GetLength(
            out int _len);



	/// <summary>
        /// Look up an attribute's Namespace URI,
        /// local name and XML qualified (prefixed) name by index.
        /// </summary>
        /// <param name="_index">the attribute index (zero-based)</param>
        /// <param name="_uri">The Namespace URI, or the empty string if none</param>
        /// <param name="_luri">The length of URI</param>
        /// <param name="_lname">The local name, or the empty string if Namespace processing is not being performed</param>
        /// <param name="_llname">The length of lname</param>
        /// <param name="_qname">The qualified name, or the empty string if qualified names are not available. </param>
        /// <param name="_lqname">The length of qname</param>
        public abstract void GetName( 
            int _index, 
            out string _uri,
            out int _luri,
            out string _lname,
            out int _llname,
            out string _qname,
            out int _lqname);
    }
}
