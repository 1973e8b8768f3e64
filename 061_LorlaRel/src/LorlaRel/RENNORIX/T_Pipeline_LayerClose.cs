/*
 * Removes a layer from the GIS, together with every pipeline variable that refers to it by name.
 * The single Layer parameter may name a variable holding a layer, or name a layer directly.
 * Execute resolves it to a layer name, clears the matching variables to null, deletes the layer
 * from Parent.GIS and invalidates the whole map. The nested MetaClass singleton reports the type
 * and builds new instances.
 */
using System;
using System.Windows.Forms;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

namespace LorlaRel.RENNORIX
{
    internal class T_Pipeline_LayerClose : DRAROVEL_PipelineOperationAbstract
    {
        #region DRAROVEL_PipelineOperation

        public override void Initialize()
        {
            // Layer parameter, shown with "$layer1" as its default text.
            defineParam(
                "Layer", DRAROVEL_PipelineParameterType.String,
                Double.NaN, Double.NaN,
                true, "$layer1", ""
            );
        }

        public override void Execute()
        {
            string name_;
            object v;
            object g;
            LorlaRel.RTL.TList<String> vect;
            name_ = ParamAsString("Layer");
            v = Parent.GetVar(name_);
            // If the parameter names a variable holding a layer, that layer's own Name replaces
            // it; otherwise the text is used as a layer name unchanged. For example, $layer1
            // holding a layer named "roads" resolves to "roads".
            if (v is DRAROVEL_Layer)
            {
                name_ = (v as DRAROVEL_Layer).Name;
            }

            // A name the GIS does not know skips the clearing and the deletion, but the map is
            // still invalidated below.
            if (Parent.GIS.Get(name_) != null)
            {
                vect = new LorlaRel.RTL.TList<String>();
                try
                {
                    if (Parent.Variables != null)
                    {
                        foreach (var kvp in Parent.Variables)
                        {
                            // Matches by layer name, so every variable pointing at a layer with
                            // that name is cleared, not only the one passed in.
                            if (kvp.Value is DRAROVEL_Layer
                            && (kvp.Value as DRAROVEL_Layer).Name == name_)
                            {
                                vect.Add(kvp.Key);
                            }
                        }
                    }
                    // Keys are gathered first and cleared in this second loop so Variables is not
                    // modified while it is being enumerated.
                    foreach (String s in vect)
                    {
                        Parent.SetVar(s, null);
                    }
                }
                finally
                {
                    g = vect;
                    LorlaRel.RTL.__Global.FreeObject(ref g);
                }
                // Deletion comes after the variables are cleared, so none is left referring to the
                // removed layer.
                Parent.GIS.Delete(name_);
            }
            // Runs whether or not a layer was removed.
            Parent.GIS.InvalidateWholeMap();
        }

        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return T_Pipeline_LayerClose.MetaClass.Instance;
        }
        #endregion DRAROVEL_PipelineOperation


        #region Constructors
        /// <summary>
        /// Create an instance of T_Pipeline_LayerClose.
        /// </summary>
        /// <param name="_pipeline">calling object</param>
        /// <param name="_name">operation name</param>
        /// <param name="_line">line where operation was called</param>
        public T_Pipeline_LayerClose(DRAROVEL_Pipeline _pipeline, string _name, int _line) : base(_pipeline, _name, _line) { }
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
              return typeof(LorlaRel.RENNORIX.T_Pipeline_LayerClose);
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
                return new LorlaRel.RENNORIX.T_Pipeline_LayerClose(_pipeline, _name, _line);
            }
        } // class public T_Pipeline_LayerClose.MetaClass

        #endregion MetaObject
    }
} // namespace LorlaRel.RENNORIX
