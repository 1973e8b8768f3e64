using System;
using System.Windows.Forms;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Pipeline step that looks up a layer in the map and stores it in a script variable.
    /// </summary>
    internal class T_Pipeline_LayerGet : DRAROVEL_PipelineOperationAbstract
    {
        #region DRAROVEL_PipelineOperation

        /// <summary>
        /// Result is the variable that receives the layer. Name is a map layer name or a variable
        /// holding a layer.
        /// </summary>
        public override void Initialize()
        {
            defineParam(
                "Result", DRAROVEL_PipelineParameterType.String,
                Double.NaN, Double.NaN,
                true, "$layer1", ""
            );
            defineParam(
                "Name", DRAROVEL_PipelineParameterType.String,
                Double.NaN, Double.NaN,
                true, "", ""
            );
        }

        /// <summary>
        /// When Name refers to a layer variable, that layer's map name is used for the lookup.
        /// Otherwise the text itself is used as the map name.
        /// </summary>
        public override void Execute()
        {
            string name;
            object v;
            DRAROVEL_Layer layer;
            name = ParamAsString("Name");
            v = Parent.GetVar(name);
            if (v is DRAROVEL_Layer)
            {
                name = (v as DRAROVEL_Layer).Name;
            }
            // An unknown name, or an entry that is not a DRAROVEL_Layer, yields null. The Result
            // variable is then set to null instead of being left unchanged.
            layer = Parent.GIS.Get(name) as DRAROVEL_Layer;

            name = ParamAsString("Result");
            Parent.SetVar(name, layer);
        }

        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return T_Pipeline_LayerGet.MetaClass.Instance;
        }
        #endregion DRAROVEL_PipelineOperation


        #region Constructors
        /// <summary>
        /// Create an instance of T_Pipeline_LayerGet.
        /// </summary>
        /// <param name="_pipeline">calling object</param>
        /// <param name="_name">operation name</param>
        /// <param name="_line">line where operation was called</param>
        public T_Pipeline_LayerGet(DRAROVEL_Pipeline _pipeline, string _name, int _line) : base(_pipeline, _name, _line) { }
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
              return typeof(LorlaRel.RENNORIX.T_Pipeline_LayerGet);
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
                return new LorlaRel.RENNORIX.T_Pipeline_LayerGet(_pipeline, _name, _line);
            }
        } // class public T_Pipeline_LayerGet.MetaClass

        #endregion MetaObject
    }
} // namespace LorlaRel.RENNORIX
