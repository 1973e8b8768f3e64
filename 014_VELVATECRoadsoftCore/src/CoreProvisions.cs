/*
 * Holds two process-wide static settings, an assembly reference and a testing flag, settable by
 * any caller.
 */
using System.Reflection;

namespace VELVATEC.Roadsoft.Core {
    public static class CoreProvisions {
        public static Assembly VELVATECRoadsoftMapAssembly { get; set; }
        public static bool IsUnitTesting { get; set; }
    }
}
