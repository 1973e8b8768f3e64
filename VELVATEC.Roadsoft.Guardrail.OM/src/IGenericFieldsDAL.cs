using System.Data;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Data access of a guardrail's generic fields.
    /// </summary>
    public interface IGenericFieldsDAL
    {
        DataTable GetGenericFields(int grailID);

        void Save(int guardrailID, GenericFields generics);
    }
}
