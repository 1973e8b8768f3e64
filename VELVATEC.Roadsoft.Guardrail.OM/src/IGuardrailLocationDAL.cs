using System.Data;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Data access of the guardrail locations.
    /// </summary>
    public interface IGuardrailLocationDAL
    {
        void Delete(int grailID);

        DataTable GetGuardrailLocationsOnPR(int prno);

        DataTable GetGuardrailLocation(int grailID);
    }
}
