using System;
using System.Windows.Forms;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Pipeline step that forces a full redraw of the map.
    /// </summary>
    internal class T_Pipeline_GisUpdate : DRAROVEL_PipelineOperationAbstract
    {
        #region DRAROVEL_PipelineOperation

        /// <summary>
        /// Takes no parameters.
        /// </summary>
        public override void Initialize()
        {
        }

        /// <summary>
        /// Only marks the whole map for repainting. Layers, variables and extent are not changed.
        /// </summary>
        public override void Execute()
        {
            Parent.GIS.InvalidateWholeMap();
        }

        /// <summary>
        /// Returns the shared descriptor used by the pipeline to create this step by name.
        /// </summary>
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return T_Pipeline_GisUpdate.MetaClass.Instance;
        }
        #endregion DRAROVEL_PipelineOperation


        #region Constructors
        /// <summary>
        /// Create an instance of T_Pipeline_GisUpdate.
        /// </summary>
        /// <param name="_pipeline">calling object</param>
        /// <param name="_name">operation name</param>
        /// <param name="_line">line where operation was called</param>
        public T_Pipeline_GisUpdate(DRAROVEL_Pipeline _pipeline, string _name, int _line) : base(_pipeline, _name, _line) { }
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
              return typeof(LorlaRel.RENNORIX.T_Pipeline_GisUpdate);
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
                return new LorlaRel.RENNORIX.T_Pipeline_GisUpdate(_pipeline, _name, _line);
            }
        } // class public T_Pipeline_GisUpdate.MetaClass

        #endregion MetaObject
    }
} // namespace LorlaRel.RENNORIX
