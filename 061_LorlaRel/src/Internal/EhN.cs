/*
 * Two static helpers pass a ground type or basement type to a parameters section vector through
 * its "IfNotDefault" setters. The constructor makes two parameterless static calls and nothing
 * else.
 */
namespace Internal
{
    internal class EhN
    {
        public static void ViYS(LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector parameters, LorlaRel.RENNORIX.DRAROVEL_3DGroundType groundType)
        {
            parameters.fset_GroundIfNotDefault(groundType);
        }

        public static void viY4(LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector parameters, LorlaRel.RENNORIX.DRAROVEL_3DBasementType basementType)
        {
            parameters.fset_BasementIfNotDefault(basementType);
        }

        public EhN()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
        }
    }
}
