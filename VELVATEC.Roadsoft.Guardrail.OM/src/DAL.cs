using System.Diagnostics;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    public static class DAL
    {
        private static IGuardrailOMDataAccessLayer _GuardrailOMDAL;

        /// <summary>
        /// The module's data access layer; the module manager sets it when the module starts.
        /// </summary>
        public static IGuardrailOMDataAccessLayer OMDAL { [DebuggerStepThrough] get { return _GuardrailOMDAL; } [DebuggerStepThrough] set { if (_GuardrailOMDAL != value) { _GuardrailOMDAL = value; } } }
    }
}
