/*
 * Registers four built-in pipeline operations through __Global.RegisterPipeline, each a dotted
 * name such as Base.Say paired with the MetaClass instance of its operation type.
 */
namespace LorlaRel.RENNORIX
{
  public class Unit_GisPipeline
  {
    /// <summary>
    ///   Registers the built-in pipeline operations.
    /// </summary>
    public static void SelfRegisterPipeline()
    {
      __Global.RegisterPipeline("Base.Say", T_Pipeline_BaseSay.MetaClass.Instance);
      __Global.RegisterPipeline("Base.SetCS", T_Pipeline_BaseSetCS.MetaClass.Instance);
      __Global.RegisterPipeline("Base.SetExtent", T_Pipeline_BaseSetExtent.MetaClass.Instance);
      __Global.RegisterPipeline("Base.SetVars", T_Pipeline_BaseSetVars.MetaClass.Instance);
    }
  }
}
