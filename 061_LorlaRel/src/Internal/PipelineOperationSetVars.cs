/*
 * Pipeline operation that asks for values of pipeline variables that are not yet set. Each VarN
 * parameter holds "name=label". Execute gathers the pairs whose name is still unset, adds one
 * field per label to a PipelineOperationSetVarsDialog, shows it, and when it is accepted stores
 * each answer as a PipelineValue under its name. The dialog and the name list are kept in step by
 * index, and both are freed in the finally block.
 */
using System;

using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;

namespace Internal
{
  internal class PipelineOperationSetVars : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract
  {
    public override void Initialize()
    {
      // Declares Var1 through Var5; only Var1 carries the sample "$var1=SampleValue", and the
      // other four are optional and empty.
      int i;
      int last = 5 ;
      i = 1 ;
      if( i <= last )
      {
        ++last ;
        do
        {
          if( i == 1 )
          {
                  defineParam( "Var" + LorlaRel.RTL.__Global.IntToStr( i ) , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , true , "$var1=SampleValue" , "" ) ;
          }
          else
          {
                  defineParam( "Var" + LorlaRel.RTL.__Global.IntToStr( i ) , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , false , "" , "" ) ;
          }

          ++i ;
        } while (i != last);
      }

    }

    public override void Execute()
    {
      int i;
      string text;
      LorlaRel.RENNORIX.DRAROVEL_Tokenizer tokenizer;
      LorlaRel.RTL.TStringList names = new LorlaRel.RTL.TStringList();
      PipelineOperationSetVarsDialog dialog = new PipelineOperationSetVarsDialog( Parent, "SetVars" , 1 ) ;
      int last;
      object obj;
      try
      {
        last = Params.Count ;
        i = 1 ;
        if( i <= last )
        {
          ++last ;
          do
          {
            // i runs from 1, so Params[i - 1] visits every declared parameter in order.
            text = ParamAsString( Params[i - 1].Name ) ;
            if( text != "" )
            {
              tokenizer = new LorlaRel.RENNORIX.DRAROVEL_Tokenizer() ;
              try
              {
                // Splitting on '=' gives the variable name as Result[0] and the dialog field label
                // as Result[1]; tokens after the second are ignored. "$var1=SampleValue" adds a
                // field "SampleValue" for variable "$var1".
                tokenizer.Execute( text, new char[] { '=' } ) ;
                // Variables that already hold a value are skipped, so existing values are never
                // overwritten and a second run prompts only for names still missing.
                if( ( tokenizer.Result.Count >= 2 ) && ( Parent.GetVar( tokenizer.Result[0] ) == null ) )
                {
                  dialog.defineParam( tokenizer.Result[1] , DRAROVEL_PipelineParameterType.String , double.NaN , double.NaN , true , "" , "" ) ;
                  names.Add( tokenizer.Result[0] ) ;
                }

              }
              finally
              {
                obj = tokenizer;
                LorlaRel.RTL.__Global.FreeObject (ref obj);
                tokenizer = (LorlaRel.RENNORIX.DRAROVEL_Tokenizer) obj;
              }
            }

            ++i ;
          } while (i != last);
        }

        // Without pending names no form is shown and Result is left unchanged.
        if( names.Count > 0 )
        {
          dialog.ShowForm() ;
          if( dialog.Result )
          {
            last = names.Count - 1 ;
            i = 0 ;
            if( i <= last )
            {
              ++last ;
              do
              {
                // dialog.Params[i] lines up with names[i] because both were added together in the
                // same order and the dialog defines no fields of its own.
                Parent.SetVar( names[i] , new PipelineValue( dialog.Params[i].Value ) ) ;
                ++i ;
              } while (i != last);
            }

          }

          Result = dialog.Result ;
        }

      }
      finally
      {
        obj = dialog;
        LorlaRel.RTL.__Global.FreeObject (ref obj);
        dialog = (PipelineOperationSetVarsDialog) obj;
        obj = names;
        LorlaRel.RTL.__Global.FreeObject (ref obj);
        names = (LorlaRel.RTL.TStringList) obj;
      }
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
        return typeof(PipelineOperationSetVars);
      }

      public override object @new(LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line)
      {
        return new PipelineOperationSetVars( _pipeline, _name, _line );
      }

    }

    public PipelineOperationSetVars( LorlaRel.RENNORIX.DRAROVEL_Pipeline pipeline , string name , int line )
      : base( pipeline , name , line ) 
    {
    }

  }
}
