namespace LorlaRel.XML
{
    /// <summary>
    /// Abstract class representing interface to list of SAX attributes for VB.
    /// </summary>
    public abstract class IVBSAXAttributes : ISAXAttributes
    {
		/// <summary>
		/// Length is read-only and is forwarded to fget_Length in derived classes.
		/// </summary>
		protected internal IVBSAXAttributes() : base()
        {
        }

        protected internal abstract int fget_Length();

        /// <summary>
        /// Count of attributes in list.
        /// </summary>
		public int Length
		{
            get { return fget_Length(); }
		} //end Length
    }
}
