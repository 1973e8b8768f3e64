using System.Linq;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Lookup value used with combo box for ramp freeway connections.
	/// </summary>
	public class RampFreewayConnectionLookupValue : LookupValue
	{
		#region Constructor(s)
        /// <summary>
        /// Parameterless form; the value is left to the LookupValue defaults.
        /// </summary>
        public RampFreewayConnectionLookupValue() : base() { }
        /// <summary>
        /// The id and desc are passed to LookupValue unchanged, with no checks here.
        /// </summary>
        public RampFreewayConnectionLookupValue(int id, string desc)
            : base(id, desc)
        {
        }
		#endregion
    }
}
