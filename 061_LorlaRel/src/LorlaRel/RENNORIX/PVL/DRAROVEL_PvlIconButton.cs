/*
 * Wraps a platform icon-button object, which the context creates under the name "IconButton",
 * behind the IGIS_PvlIconButton interface. Icon list, index and size live in fields on this
 * wrapper, and each of their setters stores the value and then calls DoRedraw. The pushed state is
 * read from and written to the platform object through PlatformControl. StayPressed is a plain
 * field with no redraw. A nested MetaClass singleton reports the concrete type and builds new
 * buttons from a context.
 */
using System;
using System.Windows.Controls;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    ///   Button control displaying an icon.
    /// </summary>
    public class DRAROVEL_PvlIconButton
      : DRAROVEL_PvlControl, IGIS_PvlIconButton
    {
        /// <summary>
        /// Held on the wrapper rather than passed to the platform object; its setter redraws after
        /// assignment.
        /// </summary>
        internal DRAROVEL_PvlIconsList
              iconsList ;
        internal int
              iconIndex ;
        /// <summary>
        /// A stored 0 means no size was given; fget_IconSize turns it into 16 on first read.
        /// </summary>
        internal int
              iconSize ;
        internal bool
              stayPressed ;
        /// <summary>
        /// Stores the platform object in oPlatform; PlatformControl later casts that same object to
        /// IGIS_PvlIconButton, so it must implement that interface.
        /// </summary>
        protected internal override void doCreate( DRAROVEL_PvlContext _context )
        {
            oPlatform = _context.oPlatform.CreateObject( this, "IconButton"
                ) ;
        }


        #region IGIS_PvlIconButton implementation

        internal IGIS_PvlIconButton getPlatformControl()
        {
            // A direct cast: an oPlatform of another type throws InvalidCastException, while a
            // null oPlatform yields null.
            IGIS_PvlIconButton r = (IGIS_PvlIconButton)oPlatform ;
            return r ;
        }

        // Actual interface of IGIS_PvlControl
        internal new IGIS_PvlIconButton PlatformControl
        {
          get
          {
            return getPlatformControl() ;
          }
        }

        protected internal virtual DRAROVEL_PvlIconsList fget_IconsList(
                               )
        {
          DRAROVEL_PvlIconsList r = iconsList ;
          return r ;
        }
        protected internal virtual void fset_IconsList(
                               DRAROVEL_PvlIconsList _value
                              )
        {
          iconsList = _value ;
          // Redraw runs after the field is assigned, so drawing sees the new list rather than the
          // old one.
          DoRedraw() ;
        }

        protected internal virtual int fget_IconIndex(
                               )
        {
          int r = iconIndex ;
          return r ;
        }
        protected internal virtual void fset_IconIndex(
                               int _value
                              )
        {
          // The index is stored as given, with no range check against the icon list.
          iconIndex = _value ;
          DoRedraw();
        }

        protected internal virtual int fget_IconSize(
                               )
        {
          // Lazy default with write-back: a new button with iconSize 0 reports 16 and the field
          // then holds 16. A later fset_IconSize(0) brings the default back on the next read.
          if (iconSize == 0) { iconSize = 16; };
          int r = iconSize ;
          return r ;
        }
        protected internal virtual void fset_IconSize(
                               int _value
                              )
        {
          iconSize = _value ;
          DoRedraw();
        }

        protected internal bool fget_Pushed(
                               )
        {
          // Unlike the icon fields, the pushed state is kept by the platform object, so each read
          // goes through PlatformControl.
          bool r = (bool)PlatformControl.fget_Pushed(  ) ;
          return r ;
        }
        /// <summary>
        /// Explicit interface members forward to the protected internal methods, so callers through
        /// IGIS_PvlIconButton and through this class reach the same code.
        /// </summary>
        bool IGIS_PvlIconButton.fget_Pushed(
                               )
        {
            return fget_Pushed() ;
        }

        protected internal void fset_Pushed(
                               bool _value
                              )
        {
          PlatformControl.fset_Pushed( _value ) ;
        }
        void IGIS_PvlIconButton.fset_Pushed(
                               bool _value
                              )
        {
            fset_Pushed(_value) ;
        }
        // Returned value default actual type: DRAROVEL_PvlIconsList.
        public DRAROVEL_PvlIconsList
               IconsList
        {
            get {
                 return fget_IconsList() ;
            }
            set {
                fset_IconsList(value) ;
            }
        }

        public int
                     IconIndex
        {
            get {
                 return fget_IconIndex() ;
            }
            set {
                fset_IconIndex(value) ;
            }
        }

        public int
                     IconSize
        {
            get {
                 return fget_IconSize() ;
            }
            set {
                fset_IconSize(value) ;
            }
        }

        /// <summary>
        ///   Whether the button stays pressed.
        /// </summary>
        /// <returns>
        ///   Stay pressed flag.
        /// </returns>
public bool            StayPressed
        {
            get {
              // Reads and writes only the field; setting it neither redraws nor informs the
              // platform object.
              return stayPressed;
            }
            set {
              stayPressed= value;
            }
        }

public bool
                     Pushed
        {
            get {
                 return fget_Pushed() ;
            }
            set {
                fset_Pushed(value) ;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        ///   Creator.
        /// </summary>
        /// <param name="_context">
        ///   platform-specific context
        /// </param>
        public DRAROVEL_PvlIconButton(
          DRAROVEL_PvlContext _context
        ) : base( _context )
        {
        }
        #endregion

        // Returns MetaClass instance.
        /// <inheritdoc/>
        public override DRAROVEL_PvlControl.MetaClass GetMetaClass(
        )
        {
            // Returns the shared singleton, so every button yields the same MetaClass object.
            return DRAROVEL_PvlIconButton.MetaClass.Instance ;
        }

        public  new class MetaClass : DRAROVEL_PvlControl.MetaClass
        {
            #region MetaClass
            /// <summary>
            ///   MetaClass instance.
            /// </summary>
            public new static readonly DRAROVEL_PvlIconButton.MetaClass Instance ;

            /// <summary>
            ///   Constructor. Registrates MetaClass instance.
            /// </summary>
            protected internal  MetaClass(
            )
            {
            }

            // Static constructor is executed just after MetaClass type is created
            static MetaClass(
            )
            {
                // The static constructor runs once, before the first access to Instance, so
                // Instance is set before GetMetaClass can return it.
                Instance = new DRAROVEL_PvlIconButton.MetaClass(
                ) ;
            }

            // Returns actual type of the class.
            /// <inheritdoc/>
            public override Type ActualType()
            {
                // Reports the button type itself, not the base control type.
                return typeof( DRAROVEL_PvlIconButton ) ;
            }

            // Creates a new class instance.
            /// <summary>
            ///   Creates a new instance of DRAROVEL_PvlIconButton.
            /// </summary>
            /// <param name="_context">
            ///   platform-specific context
            /// </param>
            /// <returns>
            ///   new class instance
            /// </returns>
            public  object
                   @new(
                     DRAROVEL_PvlContext _context
                   )
            {
                // Returns object; callers cast it to DRAROVEL_PvlIconButton.
                return new DRAROVEL_PvlIconButton(
                _context
                ) ;
            }
            #endregion //MetaClass
        } //endclass MetaClass

    }


}
