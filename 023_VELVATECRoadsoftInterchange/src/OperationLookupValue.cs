using System.Linq;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Lookup value used with combo box for operations.
	/// </summary>
	public class OperationLookupValue : LookupValue
	{
		#region Constructor(s)
        /// <summary>
        /// Parameterless form; the value is left to the LookupValue defaults.
        /// </summary>
        public OperationLookupValue() : base() { }
        /// <summary>
        /// The id and desc are passed to LookupValue unchanged, with no checks here.
        /// </summary>
        public OperationLookupValue(int id, string desc)
            : base(id, desc)
        {
        }
		#endregion
    }
}
