using System;
using System.Windows.Forms;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Pipeline step that opens a layer from a file, adds it to the map, and stores it in a script
    /// variable.
    /// </summary>
    internal class T_Pipeline_LayerOpen : DRAROVEL_PipelineOperationAbstract
    {
        #region DRAROVEL_PipelineOperation

        public override void Initialize()
        {
            // Result is the name of the variable that receives the layer. It defaults to
            // "$layer1".
            defineParam("Result", DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, true, "$layer1", "");
            // Name is optional. An empty string is passed to GisCreateLayer when it is omitted.
            defineParam("Name", DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false, "", "");
            defineParam("Path", DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, true, @"c:\path\to\layer.extension", "");
        }

        /// <summary>
        /// The layer is added to the map before it is stored. The variable then refers to a layer
        /// the map already holds, which LayerClose and GisClose rely on when they clear variables.
        /// </summary>
        public override void Execute()
        {
            string path, name;
            DRAROVEL_Layer layer;
            path = ParamAsString("Path");
            name = ParamAsString("Name", "");
            layer = __Global.GisCreateLayer(name, path);
            Parent.GIS.Add(layer);

            // The name variable is reused here to read the result variable's name. An existing
            // value in that variable is overwritten.
            name = ParamAsString("Result");
            Parent.SetVar(name, layer);
        }

        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return T_Pipeline_LayerOpen.MetaClass.Instance;
        }
        #endregion DRAROVEL_PipelineOperation


        #region Constructors
        /// <summary>
        /// Create an instance of T_Pipeline_LayerOpen.
        /// </summary>
        /// <param name="_pipeline">calling object</param>
        /// <param name="_name">operation name</param>
        /// <param name="_line">line where operation was called</param>
        public T_Pipeline_LayerOpen(DRAROVEL_Pipeline _pipeline, string _name, int _line) : base(_pipeline, _name, _line) { }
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
              return typeof(LorlaRel.RENNORIX.T_Pipeline_LayerOpen);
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
                return new LorlaRel.RENNORIX.T_Pipeline_LayerOpen(_pipeline, _name, _line);
            }
        } // class public T_Pipeline_LayerOpen.MetaClass

        #endregion MetaObject
    }
} // namespace LorlaRel.RENNORIX
