using System;
using System.Windows.Forms;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Pipeline step that sets the visible map extent to one layer's extent.
    /// </summary>
    internal class T_Pipeline_GisZoomToLayer : DRAROVEL_PipelineOperationAbstract
    {
        #region DRAROVEL_PipelineOperation

        /// <summary>
        /// Layer names a script variable, for example "$layer1", not the layer name inside the map.
        /// </summary>
        public override void Initialize()
        {
            defineParam("Layer", DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, true, "$layer1", "");
        }

        /// <summary>
        /// Does nothing when the variable is unset, null, or holds something other than a layer. No
        /// error is raised.
        /// </summary>
        public override void Execute()
        {
            string name;
            object v;
            name = ParamAsString("Layer");
            v = Parent.GetVar(name);
            if (v is DRAROVEL_Layer)
            {
                // The extent is taken from the layer object even if that layer was later removed
                // from the map.
                Parent.GIS.VisibleExtent = (v as DRAROVEL_Layer).Extent;
            }
        }

        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return T_Pipeline_GisZoomToLayer.MetaClass.Instance;
        }
        #endregion DRAROVEL_PipelineOperation


        #region Constructors
        /// <summary>
        /// Create an instance of T_Pipeline_GisZoomToLayer.
        /// </summary>
        /// <param name="_pipeline">calling object</param>
        /// <param name="_name">operation name</param>
        /// <param name="_line">line where operation was called</param>
        public T_Pipeline_GisZoomToLayer(DRAROVEL_Pipeline _pipeline, string _name, int _line) : base(_pipeline, _name, _line) { }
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
              return typeof(LorlaRel.RENNORIX.T_Pipeline_GisZoomToLayer);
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
                return new LorlaRel.RENNORIX.T_Pipeline_GisZoomToLayer(_pipeline, _name, _line);
            }
        } // class public T_Pipeline_GisZoomToLayer.MetaClass

        #endregion MetaObject
    }
} // namespace LorlaRel.RENNORIX
