namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Unit registration.
    /// </summary>
    public class Unit_GisLayerIFC
    {
        /// <summary>
		/// Class registration.
		/// </summary>
        public static void SelfRegisterLayer()
        {
            // Registers the IFC layer under the three listed extensions as a local 3D vector
            // format; the numeric and boolean arguments are passed through as they stand.
            __Global.RegisterLayer("DK-IFC",
                                   "IFC",
                                   DRAROVEL_LayerIFC.MetaClass.Instance,
                                   ".ifc;*.ifczip;*.ifcxml",
                                   DRAROVEL_RegisteredLayerType.Vector3D,
                                   DRAROVEL_RegisteredFormatType.Local,
                                   1, 100, false);
        }
    }

    /// <summary>
    /// Represent IFC element.
    /// </summary>
    public class DRAROVEL_IfcElement
    {
		/// <summary>
		/// Numerical ID of the element.
		/// </summary>
		public int Id;

		/// <summary>
		/// Name of the element.
		/// </summary>
		public string Name;

        /// <summary>
		/// Type of the element.
		/// </summary>
		public string IfcType;

        /// <summary>
		/// ID of the element.
		/// </summary>
		public string Guid;

		/// <summary>
		/// Array of property sets.
		/// </summary>
		public DRAROVEL_IfcElementPropertySet[] PropertySets;

		/// <summary>
		/// Array of child elements.
		/// </summary>
        public DRAROVEL_IfcElement[] Elements;

        /// <summary>
		/// Extent representing the geometry of the element.
		/// </summary>
        public DRAROVEL_Extent3D Extent; // geometry box extent

        /// <summary>
		/// Finds element by its Id.
		/// </summary>
		/// <param name="_id">Id to be found</param>
		/// <returns>First DRAROVEL_IfcElement having matching Id.</returns>
		public DRAROVEL_IfcElement FindElement(
            int _id
        )
        {
            // Searches this element first, then its children depth-first, so the first match in
            // that order wins.
            return findElementRecursive(
                    this,
                    _id
                    );
        }

        /// <summary>
        /// Returns null when neither the root nor any descendant has the given Id; a duplicate Id
        /// deeper or later in the tree is never reached.
        /// </summary>
        internal DRAROVEL_IfcElement findElementRecursive(
            DRAROVEL_IfcElement _root,
            int _id
        )
        {
            int j;
            DRAROVEL_IfcElement result = null;
            if (_root.Id == _id)
                result = _root;
            else
            {
                // A null Elements array counts as zero children, so j becomes -1 and the loop body
                // never runs.
                j = (_root.Elements != null ? _root.Elements.Length : 0) - 1;
                for (int i = 0; i <= j; i++)
                {
                    // Stops at the first non-null result so earlier siblings take precedence over
                    // later ones.
                    result = findElementRecursive(_root.Elements[i], _id);
                    if (result != null)
                        break;
                }
            }

            return result;
        }
    }
}
