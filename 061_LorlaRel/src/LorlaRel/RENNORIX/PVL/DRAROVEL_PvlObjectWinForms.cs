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
    /// Windows Forms dedicated standard widget.
    /// </summary>
    public class DRAROVEL_PvlObjectWinForms : DRAROVEL_PvlBaseWinForms, IGIS_PvlObject
    {
        #region constructors

        /// <summary>
        /// Constructor, initialize object.
        /// </summary>
        /// <param name="_context">context in which object liv</param>
        /// <param name="_parent">object owner</param>
        public DRAROVEL_PvlObjectWinForms(  DRAROVEL_PvlContext  _context,
                                        IGIS_PvlBase     _parent
                                     )
        :   base  ( _context, _parent )
        {
            // This is a virtual call from the constructor: an override runs before the subclass
            // constructor body, so it must not depend on fields that body sets.
            doCreate( _context ) ;
        }

        #endregion // constructors

        #region internals

            /// <summary>
            /// Create native control.
            /// </summary>
            /// <param name="_context">context class</param>
        protected internal virtual void doCreate( DRAROVEL_PvlContext _context )
        {
        }

        #endregion // internals

        #region override

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            if ( oParent is DRAROVEL_PvlObject ) (oParent as DRAROVEL_PvlObject).Platform = null ;
            // The parent's Platform link is cleared before base cleanup runs. This is
            // skipped when oParent is null or not a DRAROVEL_PvlObject.
            base.doDestroy() ;
        }

        #endregion // override

        #region GetMetaClass

        /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            return DRAROVEL_PvlObjectWinForms.MetaClass.Instance ;
        }

        #region nested class - MetaClass

        /// <summary>
        /// Meta implementation.
        /// </summary>
        new public class MetaClass : DRAROVEL_PvlBaseWinForms.MetaClass
        {
            /// <summary>
            /// Instance.
            /// </summary>
            public static readonly DRAROVEL_PvlObjectWinForms.MetaClass Instance
                                   = new DRAROVEL_PvlObjectWinForms.MetaClass() ;
              /// <summary>
              /// Protected constructor.
              /// </summary>
              protected internal MetaClass() {}

              /// <inheritdoc/>
              public override System.Type ActualType()
              {
                  return typeof( DRAROVEL_PvlObjectWinForms ) ;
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
              public override Object @new( DRAROVEL_PvlContext      _context,
                                           IGIS_PvlBase         _parent
                                         )
              {
                  // CreateObject resolves registered names to overrides like this one, so each
                  // widget class needs its own override to be built with the right type.
                  return new DRAROVEL_PvlObjectWinForms( _context,
                                                     _parent
                                                    ) ;
              }
        }
        #endregion // nested class - MetaClass

        #endregion // GetMetaClass

    }
}
