using System;

using System.IO.Compression;

using System.Windows.Forms;
using System.Windows;
using System.Media;
using System.Runtime.CompilerServices;
using System.Drawing.Drawing2D;

using System.Data.SqlClient;


using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Windows Forms dedicated base object.
    /// </summary>
    public class DRAROVEL_PvlBaseWinForms : DRAROVEL_PvlBase, IGIS_PvlBase
    {
        #region internals

        /// <summary>
        /// Parent of the object.
        /// </summary>
        protected internal IGIS_PvlBase    oParent  ;

        /// <summary>
        /// Context of the object.
        /// </summary>
        protected internal DRAROVEL_PvlContext oContext ;

        /// <summary>
        /// Control.
        /// </summary>
        protected internal Object oControl ;

        /// <summary>
        /// Parent class.
        /// </summary>
        /// <returns>
        /// Parent class or null
        /// </returns>
        protected internal DRAROVEL_PvlBase Parent()
        {
            // A hard cast: a parent that is not a DRAROVEL_PvlBase throws InvalidCastException, while
            // a null parent returns null.
            return (DRAROVEL_PvlBase)oParent ;
        }

        /// <inheritdoc/>
        protected internal override Object fget_NativeControl()
        {
            // Null until a subclass assigns the native control, for example in doCreate.
            return oControl ;
        }

        #endregion // internals

        /// <summary>
        /// Constructor, initialize object.
        /// </summary>
        /// <param name="_context">context in which object liv</param>
        /// <param name="_parent">object owner</param>
        public DRAROVEL_PvlBaseWinForms(  DRAROVEL_PvlContext _context,
                                      IGIS_PvlBase _parent
                                   )
        {
            // Only the links are stored here; the native control is created later by subclasses.
            oContext = _context ;
            oParent  = _parent  ;
        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            return DRAROVEL_PvlBaseWinForms.MetaClass.Instance ;
        }

        #region nested class - MetaClass

        /// <summary>
        /// Meta implementation.
        /// </summary>
        new public class MetaClass : DRAROVEL_PvlBase.MetaClass
        {
            /// <summary>
            /// Instance.
            /// </summary>
            public static readonly DRAROVEL_PvlBaseWinForms.MetaClass Instance
                                   = new DRAROVEL_PvlBaseWinForms.MetaClass() ;
              /// <summary>
              /// Protected constructor.
              /// </summary>
              protected internal MetaClass() {}

              /// <inheritdoc/>
              public override System.Type ActualType()
              {
                  return typeof( DRAROVEL_PvlBaseWinForms ) ;
              }

              /// <summary>
              /// Create new instance.
              /// </summary>
              /// <param name="_context">
              /// context where this object will live
              /// </param>
              /// <param name="_parent">
              /// parent object; can be null
              /// </param>
              public virtual Object @new( DRAROVEL_PvlContext      _context,
                                          IGIS_PvlBase         _parent
                                        )
              {
                  // This base factory builds a plain DRAROVEL_PvlBaseWinForms; widget subclasses
                  // override it to build their own type.
                  return new DRAROVEL_PvlBaseWinForms( _context,
                                                   _parent
                                                  ) ;
              }
        }
        #endregion // nested class - MetaClass
    }
}
