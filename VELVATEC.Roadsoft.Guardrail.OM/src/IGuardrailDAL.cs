using System.Data;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Data access of a guardrail's inventory.
    /// </summary>
    public interface IGuardrailDAL
    {
        DataTable GetGuardrail(int grailID);

        void Save(Guardrail guardrail);
    }
}
