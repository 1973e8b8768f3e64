/*
 * Asks the user for values of pipeline variables that are not yet defined. Initialize declares
 * five string parameters, Var1 to Var5, each meant to hold text of the form name=label. Execute
 * splits each non-empty one on '=', and for every name the parent pipeline does not know yet, it
 * adds a labelled string field to a helper T_Pipeline_BaseSetVarsForm operation. That helper's
 * form is shown once for all such names, and on confirmation each name is stored in the pipeline
 * as a T_Literal of the value entered. The nested MetaClass singleton reports the type and builds
 * new instances.
 */
using System;
using System.Windows.Forms;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

namespace LorlaRel.RENNORIX
{
    internal class T_Pipeline_BaseSetVars : DRAROVEL_PipelineOperationAbstract
    {
        #region DRAROVEL_PipelineOperationAbstract

        public override void Initialize()
        {
            int i;
            // Only Var1 is defined with the true flag and the sample text "$var1=SampleValue";
            // Var2 to Var5 get false and empty defaults.
            for (i = 1; i <= 5; i++)
            {
                if (i == 1)
                {
                    defineParam(
                        "Var" + LorlaRel.RTL.__Global.IntToStr(i), DRAROVEL_PipelineParameterType.String,
                        Double.NaN, Double.NaN,
                        true,
                        "$var1=SampleValue", ""
                    );
                }
                else
                {
                    defineParam(
                        "Var" + LorlaRel.RTL.__Global.IntToStr(i), DRAROVEL_PipelineParameterType.String,
                        Double.NaN, Double.NaN,
                        false, "", ""
                    );
                }
            }
        }

        public override void Execute()
        {
            int i;
            string ss;
            object g;
            DRAROVEL_Tokenizer _t;
            LorlaRel.RTL.TStringList sl_new_var;
            T_Pipeline_BaseSetVarsForm operation;
            sl_new_var = new LorlaRel.RTL.TStringList();
            // The helper's parameters become the form's fields. They are added in the same order
            // as names go into sl_new_var, and the final loop relies on that to pair them by
            // index.
            operation = new T_Pipeline_BaseSetVarsForm(this.Parent, "SetVars", 1);
            try
            {
                for (i = 1; i <= Params.Count; i++)
                {
                    ss = ParamAsString(Params[i - 1].Name);
                    if (Convert.ToString(ss) != "")
                    {
                        _t = new DRAROVEL_Tokenizer();
                        try
                        {
                            // Token 0 is the variable name and token 1 the field label. Anything
                            // other than exactly two tokens is skipped, and the finally block
                            // frees the tokenizer even on continue.
                            _t.Execute(ss, new char[] { '=' });
                            if (_t.Result.Count != 2)
                            {
                                continue;
                            }
                            // Variables that already exist are neither prompted for nor
                            // overwritten.
                            if (Parent.GetVar(_t.Result[0]) ==  null)
                            {
                                operation.defineParam(
                                    _t.Result[1], DRAROVEL_PipelineParameterType.String,
                                    Double.NaN, Double.NaN,
                                    true, "", ""
                                );
                                sl_new_var.Add(_t.Result[0]);
                            }
                        }
                        finally
                        {
                            g = _t;
                            LorlaRel.RTL.__Global.FreeObject(ref g);
                        }
                    }
                }

                // With no new names the form is not shown and Result is left as it was.
                if (sl_new_var.Count > 0)
                {
                    operation.ShowForm();

                    if (operation.Result)
                    {
                        for (i = 0; i <= sl_new_var.Count - 1; i++)
                        {
                            // Pairs the i-th recorded name with the i-th form parameter. For
                            // example, Var1 = "$var1=SampleValue" with $var1 undefined gives a
                            // field labelled SampleValue, and its entry becomes the value of
                            // $var1.
                            Parent.SetVar(sl_new_var[i], new T_Literal(operation.Params[i].Value));
                        }
                    }

                    Result = operation.Result;
                }
            }
            finally
            {
                // Frees the helper and the name list even if tokenizing, the form or SetVar
                // throws.
                g = operation;
                LorlaRel.RTL.__Global.FreeObject(ref g);
                g = sl_new_var;
                LorlaRel.RTL.__Global.FreeObject(ref g);
            }
        }

        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            // Returns the shared descriptor rather than a new one per call.
            return T_Pipeline_BaseSetVars.MetaClass.Instance;
        }
        #endregion DRAROVEL_PipelineOperationAbstract


        #region Constructors
        /// <summary>
        /// Create an instance of T_Pipeline_BaseSetVars.
        /// </summary>
        /// <param name="_pipeline">calling object</param>
        /// <param name="_name">operation name</param>
        /// <param name="_line">line where operation was called</param>
        public T_Pipeline_BaseSetVars( DRAROVEL_Pipeline _pipeline, string _name, int _line ) : base(_pipeline, _name, _line) { }
        #endregion Constructors


        #region MetaObject

        /// <summary>
        /// Class instance descriptor.
        /// </summary>
        new public class MetaClass : DRAROVEL_PipelineOperationAbstract.MetaClass
        {
            /// <summary>
            /// Constructor
            /// </summary>
            protected internal MetaClass() { }

            /// <summary>
            /// Class instance descriptor.
            /// </summary>
            public readonly static MetaClass Instance = new MetaClass();

            /// <summary>
            /// Get real class name.
            /// </summary>
            /// <returns>Class type.</returns>
            public override Type ActualType()
            {
              return typeof(LorlaRel.RENNORIX.T_Pipeline_BaseSetVars);
            }

            /// <summary>
            /// Class constructor.
            /// </summary>
            /// <param name="_pipeline">calling object</param>
            /// <param name="_name">operation name</param>
            /// <param name="_line">line where operation was called</param>
            /// <returns>New instance.</returns>
            public override Object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            {
                // Factory used through the descriptor to create an operation bound to a pipeline,
                // name and line.
                return new LorlaRel.RENNORIX.T_Pipeline_BaseSetVars(_pipeline, _name, _line);
            }
        } // class public T_Pipeline_BaseSetVars.MetaClass

        #endregion MetaObject

    }
} // namespace LorlaRel.RENNORIX
