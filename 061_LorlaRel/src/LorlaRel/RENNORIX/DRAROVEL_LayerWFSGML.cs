/*
 * Declares a layer type derived from DRAROVEL_LayerGML whose only addition is a metaclass. The
 * metaclass is a per-type singleton that reports DRAROVEL_LayerWFSGML as its type and creates new
 * instances, letting code that holds only the metaclass build this layer.
 */
using System ;

using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Class of a WFS GML layer.
    /// </summary>
    internal class DRAROVEL_LayerWFSGML : DRAROVEL_LayerGML
    {

        #region MetaClass
        public new class MetaClass : DRAROVEL_LayerGML.MetaClass
        {
            internal readonly static new MetaClass   fInstance ;
            public              MetaClass(          ) : base() { }
            public new static MetaClass   Instance {
                get {
                    return fInstance;
                }
            }
            public override Type    ActualType() {
                    return typeof( DRAROVEL_LayerWFSGML );
            }
            /// <summary>
            /// The static constructor creates the singleton once, before Instance or fInstance is
            /// first read.
            /// </summary>
            static MetaClass(){
                fInstance = new MetaClass();
            }
            public override object @new(){
                return new DRAROVEL_LayerWFSGML();
            }
        }
        public override DRAROVEL_Layer.MetaClass GetMetaClass(){
            return DRAROVEL_LayerWFSGML.MetaClass.fInstance ;
        }
        #endregion
    }
}
