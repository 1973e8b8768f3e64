using System.Linq;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Lookup value used with combo box for ramp crossroad connections.
	/// </summary>
	public class RampCrossroadConnectionLookupValue : LookupValue
	{
		#region Constructor(s)
        /// <summary>
        /// Parameterless form; the value is left to the LookupValue defaults.
        /// </summary>
        public RampCrossroadConnectionLookupValue() : base() { }
        /// <summary>
        /// The id and desc are passed to LookupValue unchanged, with no checks here.
        /// </summary>
        public RampCrossroadConnectionLookupValue(int id, string desc)
            : base(id, desc)
        {
        }
		#endregion
    }
}
