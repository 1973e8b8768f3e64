using System;
using System.Windows.Controls;
using System.Windows.Forms;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    ///   Label control.
    /// </summary>
    public class DRAROVEL_PvlLabel
      : DRAROVEL_PvlControl, IGIS_PvlLabel
    {
        /// <summary>
        /// The "Label" key selects the native label implementation; every forwarded member depends
        /// on oPlatform being set here.
        /// </summary>
        protected internal override void doCreate( DRAROVEL_PvlContext _context )
        {
            oPlatform = _context.oPlatform.CreateObject( this, "Label"
                ) ;
        }
        /// <summary>
        /// Caption is set before base.initControl runs, so the base initialisation already sees a
        /// label that carries a visible caption.
        /// </summary>
        protected internal override void initControl()
        {
          // The cast of this to its own type always succeeds; it only gives a typed local for the
          // property writes.
          DRAROVEL_PvlLabel lab = (DRAROVEL_PvlLabel)this ;
            // The default caption is the class name, so an unconfigured label stays visible on
            // screen.
            lab.Caption = "DRAROVEL_PvlLabel";
          base.initControl();
        }

        #region IGIS_PvlLabel implementation

        /// <summary>
        /// Throws InvalidCastException on first use if the platform returned an object that does
        /// not implement IGIS_PvlLabel.
        /// </summary>
        internal IGIS_PvlLabel getPlatformControl()
        {
            IGIS_PvlLabel r = (IGIS_PvlLabel)oPlatform ;
            return r ;
        }

        // Actual interface of IGIS_PvlControl
        internal new IGIS_PvlLabel PlatformControl
        {
          // This re-casts on each access instead of caching the result.
          get
          {
            return getPlatformControl() ;
          }
        }

        /// <summary>
        ///   Text on the label.
        /// </summary>
        /// <returns>
        ///   Caption.
        /// </returns>
        internal string fget_Caption(
                               )
        {
          // The text is read back from the platform, so it reflects whatever the native control
          // currently shows.
          string r = PlatformControl.fget_Caption(  ) ;
          return r ;
        }
        /// <summary>
        /// The explicit interface members delegate to the internal getters and setters, keeping one
        /// path to the platform.
        /// </summary>
        string IGIS_PvlLabel.fget_Caption(
                               )
        {
            return fget_Caption() ;
        }

        /// <summary>
        ///   Text on the label.
        /// </summary>
        /// <param name="_value">
        ///   caption
        /// </param>
        internal void fset_Caption(
                               string _value
                              )
        {
          // The value, null included, goes to the platform unchanged; how null is handled depends
          // on that implementation.
          PlatformControl.fset_Caption( _value ) ;
        }
        void IGIS_PvlLabel.fset_Caption(
                               string _value
                              )
        {
            fset_Caption(_value) ;
        }

        /// <summary>
        ///   Focus control.
        /// </summary>
        /// <returns>
        ///   Focus control.
        /// </returns>
        internal DRAROVEL_PvlControl fget_FocusControl(
                               )
        {
          // The label stores no link of its own; the associated control lives only in the platform
          // object.
          DRAROVEL_PvlControl r = PlatformControl.fget_FocusControl(
            ) ;
          return r ;
        }
        DRAROVEL_PvlControl IGIS_PvlLabel.fget_FocusControl(
                               )
        {
            return fget_FocusControl() ;
        }

        /// <summary>
        ///   Focus control.
        /// </summary>
        /// <param name="_value">
        ///   control
        /// </param>
        internal void fset_FocusControl(
                               DRAROVEL_PvlControl _value
                              )
        {
          // Forwards the control reference as given; null is passed on unchanged.
          PlatformControl.fset_FocusControl( _value ) ;
        }
        void IGIS_PvlLabel.fset_FocusControl(
                               DRAROVEL_PvlControl _value
                              )
        {
            fset_FocusControl(_value) ;
        }

        /// <summary>
        ///   Font size.
        /// </summary>
        /// <returns>
        ///   font size
        /// </returns>
        internal int fget_FontSize(
                               )
        {
          // The cast pins the public type to int. Units come from the platform implementation.
          int r = (int)(PlatformControl.fget_FontSize(  )) ;
          return r ;
        }
        int IGIS_PvlLabel.fget_FontSize(
                               )
        {
            return fget_FontSize() ;
        }

        /// <summary>
        ///   Font size.
        /// </summary>
        /// <param name="_value">
        ///   font size
        /// </param>
        internal void fset_FontSize(
                               int _value
                              )
        {
          PlatformControl.fset_FontSize( _value ) ;
        }
        void IGIS_PvlLabel.fset_FontSize(
                               int _value
                              )
        {
            fset_FontSize(_value) ;
        }

        /// <summary>
        ///   Font style.
        /// </summary>
        /// <returns>
        ///   Font style: bold, italic, etc
        /// </returns>
        internal DRAROVEL_FontStyle fget_FontStyle(
                               )
        {
          // Font settings are held by the platform control, so reading them back returns what the
          // native side applied.
          DRAROVEL_FontStyle r = PlatformControl.fget_FontStyle(
            ) ;
          return r ;
        }
        DRAROVEL_FontStyle IGIS_PvlLabel.fget_FontStyle(
                               )
        {
            return fget_FontStyle() ;
        }

        /// <summary>
        ///   Font style.
        /// </summary>
        /// <param name="_value">
        ///   font style
        /// </param>
        internal void fset_FontStyle(
                               DRAROVEL_FontStyle _value
                              )
        {
          PlatformControl.fset_FontStyle( _value ) ;
        }
        void IGIS_PvlLabel.fset_FontStyle(
                               DRAROVEL_FontStyle _value
                              )
        {
            fset_FontStyle(_value) ;
        }

        /// <summary>
        ///   Font family.
        /// </summary>
        /// <returns>
        ///   Font family name
        /// </returns>
        internal string fget_FontFamily(
                               )
        {
          // An unknown family name is passed through; any fallback is the platform's choice.
          string r = PlatformControl.fget_FontFamily(
            ) ;
          return r ;
        }
        string IGIS_PvlLabel.fget_FontFamily(
                               )
        {
            return fget_FontFamily() ;
        }

        /// <summary>
        ///   Font family.
        /// </summary>
        /// <param name="_value">
        ///   font family
        /// </param>
        internal void fset_FontFamily(
                               string _value
                              )
        {
          PlatformControl.fset_FontFamily( _value ) ;
        }
        void IGIS_PvlLabel.fset_FontFamily(
                               string _value
                              )
        {
            fset_FontFamily(_value) ;
        }

        /// <summary>
        ///   Font color.
        /// </summary>
        /// <returns>
        ///   Font color
        /// </returns>
        internal DRAROVEL_Color fget_FontColor(
                               )
        {
          // The colour is read from the platform, not kept in this wrapper.
          DRAROVEL_Color r = PlatformControl.fget_FontColor(
            ) ;
          return r ;
        }
        DRAROVEL_Color IGIS_PvlLabel.fget_FontColor(
                               )
        {
            return fget_FontColor() ;
        }

        /// <summary>
        ///   Font color.
        /// </summary>
        /// <param name="_value">
        ///   font color
        /// </param>
        internal void fset_FontColor(
                               DRAROVEL_Color _value
                              )
        {
          PlatformControl.fset_FontColor( _value ) ;
        }
        void IGIS_PvlLabel.fset_FontColor(
                               DRAROVEL_Color _value
                              )
        {
            fset_FontColor(_value) ;
        }

        /// <summary>
        ///   Text alignment.
        /// </summary>
        /// <returns>
        ///   Text alignment taken from DRAROVEL_PvlLabelTextAlignment
        /// </returns>
        internal DRAROVEL_PvlLabelTextAlignment fget_Alignment(
                               )
        {
          // The values come from DRAROVEL_PvlLabelTextAlignment as the platform maps them.
          DRAROVEL_PvlLabelTextAlignment r = PlatformControl.fget_Alignment(
            ) ;
          return r ;
        }
        DRAROVEL_PvlLabelTextAlignment IGIS_PvlLabel.fget_Alignment(
                               )
        {
            return fget_Alignment() ;
        }

        /// <summary>
        ///   Text alignment.
        /// </summary>
        /// <param name="_value">
        ///   text alignment taken from DRAROVEL_PvlLabelTextAlignment
        /// </param>
        internal void fset_Alignment(
                               DRAROVEL_PvlLabelTextAlignment _value
                              )
        {
          PlatformControl.fset_Alignment( _value ) ;
        }
        void IGIS_PvlLabel.fset_Alignment(
                               DRAROVEL_PvlLabelTextAlignment _value
                              )
        {
            fset_Alignment(_value) ;
        }
        /// <summary>
        ///   Text on the label.
        /// </summary>
        /// <returns>
        ///   Caption.
        /// </returns>
        public  new string
                     Caption
        {
            // This hides the base Caption with new, so a label referenced as DRAROVEL_PvlControl uses
            // the base member, not this one.
            get {
                 return fget_Caption() ;
            }
            set {
                fset_Caption(value) ;
            }
        }

        /// <summary>
        ///   Focus control.
        /// </summary>
        /// <returns>
        ///   Focus control.
        /// </returns>
        // Returned value default actual type: DRAROVEL_PvlControl.
        public DRAROVEL_PvlControl
               FocusControl
        {
            // Both directions go to the platform; no local copy exists to drift out of sync.
            get {
                 return fget_FocusControl() ;
            }
            set {
                fset_FocusControl(value) ;
            }
        }

        /// <summary>
        ///   Text alignment.
        /// </summary>
        /// <returns>
        ///   Text alignment taken from DRAROVEL_PvlLabelTextAlignment
        /// </returns>
        // Returned value default actual type: DRAROVEL_PvlLabelTextAlignment.
        public DRAROVEL_PvlLabelTextAlignment
               Alignment
        {
            // Alignment writes take effect on the native control directly.
            get {
                 return fget_Alignment() ;
            }
            set {
                fset_Alignment(value) ;
            }
        }

        /// <summary>
        ///   Font style.
        /// </summary>
        /// <returns>
        ///   Font style: bold, italic, etc
        /// </returns>
        // Returned value default actual type: DRAROVEL_FontStyle.
        public DRAROVEL_FontStyle
               FontStyle
        {
            // Forwarding goes through the internal accessors, so overriding is done there or in
            // the platform.
            get {
                 return fget_FontStyle() ;
            }
            set {
                fset_FontStyle(value) ;
            }
        }

        /// <summary>
        ///   Font size.
        /// </summary>
        /// <returns>
        ///   font size
        /// </returns>
        public int
                     FontSize
        {
            // No range check is made here; zero or negative sizes reach the platform as is.
            get {
                 return fget_FontSize() ;
            }
            set {
                fset_FontSize(value) ;
            }
        }

        /// <summary>
        ///   Font family.
        /// </summary>
        /// <returns>
        ///   Font family name
        /// </returns>
        public string
                     FontFamily
        {
            // Null and empty names are forwarded unchanged.
            get {
                 return fget_FontFamily() ;
            }
            set {
                fset_FontFamily(value) ;
            }
        }

        /// <summary>
        ///   Font color.
        /// </summary>
        /// <returns>
        ///   Font color
        /// </returns>
        // Returned value default actual type: DRAROVEL_Color.
        public DRAROVEL_Color
               FontColor
        {
            // There is no local cache, so each read calls the platform.
            get {
                 return fget_FontColor() ;
            }
            set {
                fset_FontColor(value) ;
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
        public DRAROVEL_PvlLabel(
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
            // This always returns the one shared label factory.
            return DRAROVEL_PvlLabel.MetaClass.Instance ;
        }

        public  new class MetaClass : DRAROVEL_PvlControl.MetaClass
        {
            #region MetaClass
            /// <summary>
            ///   MetaClass instance.
            /// </summary>
            public new static readonly DRAROVEL_PvlLabel.MetaClass Instance ;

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
                // Runs once, before the first access to the type, so Instance is never read while
                // still null through normal use.
                Instance = new DRAROVEL_PvlLabel.MetaClass(
                ) ;
            }

            // Returns actual type of the class.
            /// <inheritdoc/>
            public override Type ActualType()
            {
                // Lets holders of the base MetaClass discover the concrete label type.
                return typeof( DRAROVEL_PvlLabel ) ;
            }

            // Creates a new class instance.
            /// <summary>
            ///   Creates a new instance of DRAROVEL_PvlLabel.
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
                // The result is typed as object; callers cast it to DRAROVEL_PvlLabel.
                return new DRAROVEL_PvlLabel(
                _context
                ) ;
            }
            #endregion //MetaClass
        } //endclass MetaClass

    }


}
