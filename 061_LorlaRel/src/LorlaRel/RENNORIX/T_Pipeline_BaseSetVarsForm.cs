using System;
using System.Windows.Forms;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Empty step used by T_Pipeline_BaseSetVars only to hold prompt parameters and show them as a
    /// form.
    /// </summary>
    internal class T_Pipeline_BaseSetVarsForm : DRAROVEL_PipelineOperationAbstract
    {
        #region DRAROVEL_PipelineOperationAbstract

        /// <summary>
        /// Intentionally declares nothing. Parameters are added at run time by the caller through
        /// defineParam.
        /// </summary>
        public override void Initialize()
        {
        }

        /// <summary>
        /// Never run as a script step. The caller only calls ShowForm and reads Result and Params.
        /// </summary>
        public override void Execute()
        {
        }

        /// <summary>
        /// The returned descriptor must match this class so the pipeline can create and identify
        /// instances of the step.
        /// </summary>
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return T_Pipeline_BaseSetVarsForm.MetaClass.Instance;
        }
        #endregion DRAROVEL_PipelineOperationAbstract


        #region Constructors
        /// <summary>
        /// Create an instance of T_Pipeline_BaseSetVarsForm.
        /// </summary>
        /// <param name="_pipeline">calling object</param>
        /// <param name="_name">operation name</param>
        /// <param name="_line">line where operation was called</param>
        public T_Pipeline_BaseSetVarsForm(DRAROVEL_Pipeline _pipeline, string _name, int _line) : base(_pipeline, _name, _line) { }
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
              return typeof(LorlaRel.RENNORIX.T_Pipeline_BaseSetVarsForm);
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
                return new LorlaRel.RENNORIX.T_Pipeline_BaseSetVarsForm(_pipeline, _name, _line);
            }
        } // class public T_Pipeline_BaseSetVarsForm.MetaClass

        #endregion MetaObject

    }
} // namespace LorlaRel.RENNORIX
