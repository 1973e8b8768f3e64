namespace LorlaRel.RENNORIX {public class Unit_GisHillshade{public static void
SelfRegisterPipeline (){ __Global.RegisterPipeline("Hillshade", T_Pipeline_Hillshade.
MetaClass.Instance); }public Unit_GisHillshade(){ avEuQsNX65nYF5N6Zc.
gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi(); global::Internal.cc6.VTki() ;}}}
