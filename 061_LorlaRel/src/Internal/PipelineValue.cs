/*
 * Wraps one string so SetVars can store it as a pipeline variable.
 */
using LorlaRel.RTL ;

namespace Internal
{
  internal class PipelineValue
  {
    public string Value ;

    public PipelineValue( string value )
    {
      Value = value ;
    }

  }
}
