using System.Data;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>The codes of the sign library (SIGN_MUTCD) with their descriptions.</summary>
    public interface IMUTCDDAL : IDAL
    {
        /// <summary>All codes (columns Code, Description), ordered by code.</summary>
        DataTable GetMUTCDs();

        /// <summary>The row of the code mutcd (columns Code, Description); no row when there is none.</summary>
        DataTable GetMUTCD(string mutcd);
    }
}
