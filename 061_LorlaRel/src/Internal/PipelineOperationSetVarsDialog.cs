/*
 * Pipeline operation with an empty Initialize and Execute that PipelineOperationSetVars uses only
 * as a parameter container and form. Because it declares no parameters of its own, the fields
 * SetVars adds keep the same indices as its name list. MetaClass is the usual singleton factory
 * that reports this type and constructs instances.
 */
using System;

using LorlaRel.RTL ;

namespace Internal
{
  internal class PipelineOperationSetVarsDialog : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract
  {
    public override void Initialize()
    {
    }

    public override void Execute()
    {
    }

    public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
    {
      return MetaClass.Instance;
    }

    public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass
    {
      protected internal MetaClass() 
      {
      }

      public static readonly MetaClass Instance;

      static MetaClass()
      {
        Instance = new MetaClass();
      }

      public override System.Type ActualType()
      {
        return typeof(PipelineOperationSetVarsDialog);
      }

      public override object @new(LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line)
      {
        return new PipelineOperationSetVarsDialog( _pipeline, _name, _line );
      }

    }

    public PipelineOperationSetVarsDialog( LorlaRel.RENNORIX.DRAROVEL_Pipeline pipeline , string name , int line )
      : base( pipeline , name , line ) 
    {
    }

  }
}
