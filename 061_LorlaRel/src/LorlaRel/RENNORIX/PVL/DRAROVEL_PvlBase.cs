/*
 * Defines the root of the viewer control wrappers, which forwards requests for the native control
 * to a platform object held in oPlatform. Subclasses assign that object and can override the
 * virtual fget_NativeControl, and the explicit interface member and the NativeControl property
 * both route through it. Each class carries a nested MetaClass singleton that reports its actual
 * type and can create an instance. The file also holds the argument bundle for a combo box bitmap
 * request.
 */
using System;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    ///   Basic structure for all controls on viewers.
    /// </summary>
    public class DRAROVEL_PvlBase
          : LorlaRel.RTL.DRAROVEL_ObjectDisposable
          , IGIS_PvlBase
    {
        /// <summary>
        /// Platform implementation that native control calls are forwarded to; nothing in this
        /// class assigns it, so it must be set before NativeControl is read.
        /// </summary>
        protected internal IGIS_PvlBase  oPlatform  ;
        /// <summary>
        /// Context owned by this wrapper; the code here never sets or frees it.
        /// </summary>
        internal DRAROVEL_PvlContext  oOwnContext  ;

        protected internal virtual object fget_NativeControl() {
          return oPlatform.fget_NativeControl();
        }

        /// <summary>
        /// The explicit interface member calls the virtual method, so interface callers also get
        /// subclass overrides.
        /// </summary>
        object IGIS_PvlBase.fget_NativeControl() {
          return fget_NativeControl();
        }


        /// <summary>
        ///  Platform native control.
        /// </summary>
        public object  NativeControl {
          get { return fget_NativeControl(); }
        }

        #region Constructors

        /// <summary>
        ///  Constructor.
        /// </summary>
        public DRAROVEL_PvlBase()
          : base(  )
        {

        }
        #endregion Constructors
        #region MetaClass
        /// <summary>
        /// Subclasses override this to return their own nested MetaClass singleton.
        /// </summary>
        public virtual DRAROVEL_PvlBase.MetaClass GetMetaClass() {return MetaClass.Instance;}
        public class MetaClass
        {

                
            public static readonly MetaClass Instance;
            protected internal MetaClass() : base()
            {
            }

                    

            static MetaClass()
            {
                // The static constructor builds the singleton once, before Instance is first used.
                Instance = new MetaClass();
            }
                    
            /// <summary>
            ///   Actual type of the class.
            /// </summary>
            /// <returns>
            ///   Actual type.
            /// </returns>
            public virtual Type ActualType()
            {
                return typeof(DRAROVEL_PvlBase);
            }
            /// <summary>
            /// Lets a MetaClass be used wherever a Type is expected by converting it through
            /// ActualType.
            /// </summary>
            public static implicit operator Type(MetaClass aInst){return aInst.ActualType();}
            public object @new(){return new DRAROVEL_PvlBase();}
            
        }
        #endregion MetaClass

    }

    /// <summary>
    /// Value, colour, font and pixel size passed to a handler that draws a combo box item; the
    /// public properties are read-only, but code in the same assembly can still change the internal
    /// fields.
    /// </summary>
    public class DRAROVEL_PvlComboBoxHelperGetBitmapEventArgs {
        internal string sValue;
        internal DRAROVEL_Color oForeColor;
        internal DRAROVEL_Font oFont;
        internal int iWidth;
        internal int iHeight;

        public DRAROVEL_PvlComboBoxHelperGetBitmapEventArgs(
          string _value,
          DRAROVEL_Color _forecolor,
          DRAROVEL_Font _font,
          int _width,
          int _height
        ) {
            sValue     = _value;
            oForeColor = _forecolor;
            oFont      = _font;
            iWidth     = _width;
            iHeight    = _height;
        }

        public string Value {
            get {
                return sValue;
            }
        }

        public LorlaRel.RENNORIX.DRAROVEL_Font Font {
            get {
                return oFont;
            }
        }

        public LorlaRel.RENNORIX.DRAROVEL_Color ForeColor {
            get {
                return oForeColor;
            }
        }

        public int Width {
            get {
                return iWidth;
            }
        }

        public int Height {
            get {
                return iHeight;
            }
        }
    }
}
