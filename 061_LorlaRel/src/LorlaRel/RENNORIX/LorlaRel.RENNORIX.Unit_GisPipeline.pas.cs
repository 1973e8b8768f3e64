namespace LorlaRel.RENNORIX
{
  public class Unit_GisPipeline
  {
    /// <summary>
    ///   Registers the built-in pipeline operations.
    /// </summary>
    public static void SelfRegisterPipeline()
    {
      // These names are the first word of a script line and are looked up when each line is
      // parsed.
      __Global.RegisterPipeline("Base.Say", DRAROVEL_PipelineSay.MetaClass.Instance);
      __Global.RegisterPipeline("Base.SetCS", DRAROVEL_PipelineSetCS.MetaClass.Instance);
      __Global.RegisterPipeline("Base.SetExtent", DRAROVEL_PipelineSetExtent.MetaClass.Instance);
      __Global.RegisterPipeline("Base.SetVars", DRAROVEL_PipelineSetVars.MetaClass.Instance);
    }
  }
}
