using System;
using System.Collections.Generic;

using System.IO.Compression;

using System.Windows.Forms;
using System.Windows;
using System.Media;
using System.Runtime.CompilerServices;
using System.Drawing.Drawing2D;

using System.Data.SqlClient;

using System.ComponentModel;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Windows Forms derived class mostly for Dispose() of inherited
    /// controls.
    /// </summary>
    public class DRAROVEL_WinFormsControl : Control {

        #region internals

        /// <summary>
        /// Context owner.
        /// </summary>
        protected internal DRAROVEL_PvlContextWinForms oOwner      ;

        /// <summary>
        /// Context that owns all managed controls.
        /// </summary>
        protected internal DRAROVEL_PvlContext         oMaster     ;

        /// <summary>
        /// List of controls.
        /// </summary>
        protected internal TObjectList<DRAROVEL_PvlControlWinForms> lsControls ;

        #endregion // internals

        /// <summary>
        /// Constructor. Can be used to override native constructors.
        /// </summary>
        /// <param name="_owner">owner object</param>
        public DRAROVEL_WinFormsControl( Component _owner )
        {
            // create empty list of controls
            lsControls = new TObjectList<DRAROVEL_PvlControlWinForms>() ;
        }

        /// <summary>
        /// Destroy this instance properly.
        /// </summary>
        public virtual void Destroy()
        {
            // FreeObject takes its argument by ref, so each field goes through an object local and
            // the result is written back to the field.
            object localVar = lsControls;

            LorlaRel.RTL.__Global.FreeObject( ref localVar );

            lsControls = localVar as TObjectList<DRAROVEL_PvlControlWinForms>;

            // The owning context is freed after the control list.
            object localVar2 = oOwner;

            LorlaRel.RTL.__Global.FreeObject( ref localVar2 );

            oOwner = localVar2 as DRAROVEL_PvlContextWinForms;

            // The master is freed last, after the list and the owner that refer to it.
            object localVar3 = oMaster;

            LorlaRel.RTL.__Global.FreeObject( ref localVar3 );

            oMaster = localVar3 as DRAROVEL_PvlContext;
        }

        /// <summary>
        /// Add a control to be managed.
        /// </summary>
        /// <param name="_control">control</param>
        public void Add( DRAROVEL_PvlControlWinForms _control )
        {
            // Adding the same control twice stores it twice; Remove then takes out one occurrence
            // per call.
            lsControls.Add( _control ) ;
        }

        /// <summary>
        /// Remove a control to be managed.
        /// </summary>
        /// <param name="_control">control</param>
        public void Remove( DRAROVEL_PvlControlWinForms _control )
        {
            lsControls.Remove( _control ) ;
        }

        #region nested class - MetaClass

        /// <summary>
        /// Meta implementation.
        /// </summary>
        public new class MetaClass
        {
            /// <summary>
            /// Instance.
            /// </summary>
            public static readonly DRAROVEL_WinFormsControl.MetaClass Instance
                                   = new DRAROVEL_WinFormsControl.MetaClass() ;
              /// <summary>
              /// Protected constructor.
              /// </summary>
              protected internal MetaClass() {}

              /// <summary>
              /// This instance actual type.
              /// </summary>
              public virtual System.Type ActualType()
              {
                  return typeof( DRAROVEL_WinFormsControl ) ;
              }

              /// <summary>
              /// Static operator implementation.
              /// </summary>
              /// <param name="aInst">meta instance</param>
              /// <returns>class type</returns>
              public static implicit operator System.Type( DRAROVEL_WinFormsControl.MetaClass aInst )
              {
                  // Lets the MetaClass be used wherever a System.Type is expected, and resolves
                  // through the virtual ActualType, so subclasses report their own type.
                  return aInst.ActualType() ;
              }

              /// <summary>
              /// Create new instance.
              /// </summary>
              /// <param name="_owner">owner object</param>
              public virtual Object @new( Component _owner )
              {
                return new DRAROVEL_WinFormsControl( _owner ) ;
              }
        }
        #endregion // nested class - MetaClass


        /// <summary>
        /// GetMetaClass implementation.
        /// </summary>
        public virtual MetaClass GetMetaClass()
        {
            return DRAROVEL_WinFormsControl.MetaClass.Instance ;
        }
    }
}
