/*
 * Pipeline operation that shows a message built from its Text parameter. Text is first looked up
 * as a pipeline variable: if no variable has that name the text itself is shown, and if the
 * variable is a layer the layer's Name is shown. MetaClass is its shared factory.
 */
using System;

using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;

namespace Internal
{
  internal class PipelineOperationSay : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract
  {
    public override void Initialize()
    {
      defineParam( "Text" , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , true , @"Say something" , "" ) ;
    }

    public override void Execute()
    {
      object variable;
      LorlaRel.RENNORIX.DRAROVEL_Layer layer;
      string text;
      string message = null ;
      text = ParamAsString( "Text" ) ;
      // Text is treated as a variable name first, so a literal that happens to match a variable
      // name shows that variable instead.
      variable = Parent.GetVar( text ) ;
      // Only these two cases set message; a variable of any other type leaves it null, and null is
      // what gets passed on. For example "$layer1" naming a layer shows that layer's name, while
      // "hello" with no such variable shows "hello".
      if( variable == null )
      {
        message = text ;
      }
      else if( ( variable is DRAROVEL_Layer ) )
      {
        layer = variable as LorlaRel.RENNORIX.DRAROVEL_Layer ;
        message = layer.Name ;
      }

      Parent.doShowMessage( message ) ;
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
        return typeof(PipelineOperationSay);
      }

      public override object @new(LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line)
      {
        return new PipelineOperationSay( _pipeline, _name, _line );
      }

    }

    public PipelineOperationSay( LorlaRel.RENNORIX.DRAROVEL_Pipeline pipeline , string name , int line )
      : base( pipeline , name , line ) 
    {
    }

  }
}
