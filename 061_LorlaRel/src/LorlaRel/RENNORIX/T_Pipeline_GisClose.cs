using System;
using System.Windows.Forms;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Pipeline step that closes the map and clears every script variable holding a layer.
    /// </summary>
    internal class T_Pipeline_GisClose : DRAROVEL_PipelineOperationAbstract
    {
        #region DRAROVEL_PipelineOperation

        public override void Initialize()
        {
        }

        /// <summary>
        /// Layer variables are nulled before the map is closed. This keeps variables from pointing
        /// at layers the map no longer has.
        /// </summary>
        public override void Execute()
        {
            int i;
            object g;
            LorlaRel.RTL.TStringList layers;
            layers = new LorlaRel.RTL.TStringList();
            try
            {
                // Variables may be null when the script has set none yet. In that case only the
                // map is closed.
                if (Parent.Variables != null)
                {
                    // Matching keys are collected first and changed afterwards. Calling SetVar
                    // inside the foreach would modify the collection being enumerated.
                    foreach (var kvp in Parent.Variables)
                    {
                        if (kvp.Value is DRAROVEL_Layer)
                        {
                            // Only layer values are cleared. Strings and other variables survive
                            // the close.
                            layers.Add(kvp.Key);
                        }
                    }
                }
                // Setting a variable to null keeps the name defined, so a later GetVar returns
                // null.
                for (i = 0; i <= layers.Count - 1; i++)
                {
                    Parent.SetVar(layers[i], null);
                }
                Parent.GIS.Close();
            }
            finally
            {
                g = layers;
                LorlaRel.RTL.__Global.FreeObject(ref g);
            }
        }

        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return T_Pipeline_GisClose.MetaClass.Instance;
        }
        #endregion DRAROVEL_PipelineOperation


        #region Constructors
        /// <summary>
        /// Create an instance of T_Pipeline_GisClose.
        /// </summary>
        /// <param name="_pipeline">calling object</param>
        /// <param name="_name">operation name</param>
        /// <param name="_line">line where operation was called</param>
        public T_Pipeline_GisClose(DRAROVEL_Pipeline _pipeline, string _name, int _line) : base(_pipeline, _name, _line) { }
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
              return typeof(LorlaRel.RENNORIX.T_Pipeline_GisClose);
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
                return new LorlaRel.RENNORIX.T_Pipeline_GisClose(_pipeline, _name, _line);
            }
        } // class public T_Pipeline_GisClose.MetaClass

        #endregion MetaObject
    }
} // namespace LorlaRel.RENNORIX
