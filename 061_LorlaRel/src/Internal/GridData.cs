using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Groups grid header, field types and data arrays so they travel together; copying the struct
    /// shares whatever these fields refer to.
    /// </summary>
    internal struct GridData
    {
        /// <summary>
        /// Grid header.
        /// </summary>
        public fff Header;

        /// <summary>
        /// Grid fields type.
        /// </summary>
        public Vfe FieldsType;

        /// <summary>
        /// Grid data arrays.
        /// </summary>
        public Lf2 DataArrays;
    }

}
