using System;
using System.Windows.Controls;
using System.Windows.Forms;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    ///   Text edit control.
    /// </summary>
    public class DRAROVEL_PvlEdit
      : DRAROVEL_PvlControl, IGIS_PvlEdit
    {
        /// <summary>
        /// The "Edit" key picks the native single-line edit; all forwarded members need oPlatform
        /// set here first.
        /// </summary>
        protected internal override void doCreate( DRAROVEL_PvlContext _context )
        {
            oPlatform = _context.oPlatform.CreateObject( this, "Edit"
                ) ;
        }
        /// <summary>
        /// Unlike the label, the text is cleared after base.initControl, so the final value is
        /// empty even if base initialisation wrote text.
        /// </summary>
        protected internal override void initControl()
        {
          // Both casts of this are to its own type and always succeed; they only provide a typed
          // local.
          DRAROVEL_PvlEdit pvlEdit = (DRAROVEL_PvlEdit)this ;
          DRAROVEL_PvlEdit edit = (DRAROVEL_PvlEdit)pvlEdit ;
          base.initControl();
          // Assigning through Text goes to the platform, so any OnChange already attached may fire
          // here.
          edit.Text = "";
        }

        #region IGIS_PvlEdit implementation

        /// <summary>
        /// Throws InvalidCastException on first forwarded call if the platform object lacks
        /// IGIS_PvlEdit.
        /// </summary>
        internal IGIS_PvlEdit getPlatformControl()
        {
            IGIS_PvlEdit r = (IGIS_PvlEdit)oPlatform ;
            return r ;
        }

        // Actual interface of IGIS_PvlControl
        internal new IGIS_PvlEdit PlatformControl
        {
          // Re-casts on each access; nothing is cached.
          get
          {
            return getPlatformControl() ;
          }
        }

        /// <summary>
        ///   Text content of the edit.
        /// </summary>
        /// <returns>
        ///   text
        /// </returns>
        protected internal string fget_Text(
                               )
        {
          // Read live from the native control, so it includes what the user typed.
          string r = PlatformControl.fget_Text(  ) ;
          return r ;
        }
        string IGIS_PvlEdit.fget_Text(
                               )
        {
            return fget_Text() ;
        }

        /// <summary>
        ///   Text content of the edit.
        /// </summary>
        /// <param name="_value">
        ///   text
        /// </param>
        protected internal void fset_Text(
                               string _value
                              )
        {
          // Null is forwarded unchanged; its handling is up to the platform.
          PlatformControl.fset_Text( _value ) ;
        }
        void IGIS_PvlEdit.fset_Text(
                               string _value
                              )
        {
            fset_Text(_value) ;
        }

        /// <summary>
        ///   Font size.
        /// </summary>
        /// <returns>
        ///   Font size in a point units.
        /// </returns>
        protected internal int fget_FontSize(
                               )
        {
          // The cast keeps the result as int; the property comment gives the unit as points.
          int r = (int)(PlatformControl.fget_FontSize(  )) ;
          return r ;
        }
        int IGIS_PvlEdit.fget_FontSize(
                               )
        {
            return fget_FontSize() ;
        }

        /// <summary>
        ///   Font size.
        /// </summary>
        /// <param name="_value">
        ///   Font size
        /// </param>
        protected internal void fset_FontSize(
                               int _value
                              )
        {
          // No range check; zero or negative values reach the platform as is.
          PlatformControl.fset_FontSize( _value ) ;
        }
        void IGIS_PvlEdit.fset_FontSize(
                               int _value
                              )
        {
            fset_FontSize(_value) ;
        }

        /// <summary>
        ///   Font style.
        /// </summary>
        /// <returns>
        ///   Current font style.
        /// </returns>
        protected internal DRAROVEL_FontStyle fget_FontStyle(
                               )
        {
          // Style is held by the platform control only.
          DRAROVEL_FontStyle r = PlatformControl.fget_FontStyle(
            ) ;
          return r ;
        }
        DRAROVEL_FontStyle IGIS_PvlEdit.fget_FontStyle(
                               )
        {
            return fget_FontStyle() ;
        }

        /// <summary>
        ///   Font style.
        /// </summary>
        /// <param name="_value">
        ///   new style
        /// </param>
        protected internal void fset_FontStyle(
                               DRAROVEL_FontStyle _value
                              )
        {
          PlatformControl.fset_FontStyle( _value ) ;
        }
        void IGIS_PvlEdit.fset_FontStyle(
                               DRAROVEL_FontStyle _value
                              )
        {
            fset_FontStyle(_value) ;
        }

        /// <summary>
        ///   Font family.
        /// </summary>
        /// <returns>
        ///   Font family name.
        /// </returns>
        protected internal string fget_FontFamily(
                               )
        {
          // Returns the family the platform reports, which may differ from the one that was set if
          // the platform substituted it.
          string r = PlatformControl.fget_FontFamily(
            ) ;
          return r ;
        }
        string IGIS_PvlEdit.fget_FontFamily(
                               )
        {
            return fget_FontFamily() ;
        }

        /// <summary>
        ///   Font family.
        /// </summary>
        /// <param name="_value">
        ///   Font family name.
        /// </param>
        protected internal void fset_FontFamily(
                               string _value
                              )
        {
          PlatformControl.fset_FontFamily( _value ) ;
        }
        void IGIS_PvlEdit.fset_FontFamily(
                               string _value
                              )
        {
            fset_FontFamily(_value) ;
        }

        /// <summary>
        ///   Editable property.
        /// </summary>
        /// <returns>
        ///   True if edit is editable
        /// </returns>
        protected internal bool fget_Editable(
                               )
        {
          // Toggling this leaves Text untouched; it only forwards the flag.
          bool r = (bool)PlatformControl.fget_Editable(  ) ;
          return r ;
        }
        bool IGIS_PvlEdit.fget_Editable(
                               )
        {
            return fget_Editable() ;
        }

        /// <summary>
        ///   Editable property.
        /// </summary>
        /// <param name="_value">
        ///   editable property
        /// </param>
        protected internal void fset_Editable(
                               bool _value
                              )
        {
          // Whether code can still assign Text while the edit is not editable depends on the
          // platform.
          PlatformControl.fset_Editable( _value ) ;
        }
        void IGIS_PvlEdit.fset_Editable(
                               bool _value
                              )
        {
            fset_Editable(_value) ;
        }

        /// <summary>
        ///   SelStart property.
        /// </summary>
        /// <returns>
        ///   SelStart
        /// </returns>
        protected internal int fget_SelectionStart(
                               )
        {
          // This is a character offset as the platform reports it.
          int r = (int)(PlatformControl.fget_SelectionStart(  )) ;
          return r ;
        }
        int IGIS_PvlEdit.fget_SelectionStart(
                               )
        {
            return fget_SelectionStart() ;
        }

        /// <summary>
        ///   SelStart property.
        /// </summary>
        /// <param name="_value">
        ///   SelStart property
        /// </param>
        protected internal void fset_SelectionStart(
                               int _value
                              )
        {
          // No clamping to the text length is done here; out-of-range starts go to the platform.
          PlatformControl.fset_SelectionStart( _value ) ;
        }
        void IGIS_PvlEdit.fset_SelectionStart(
                               int _value
                              )
        {
            fset_SelectionStart(_value) ;
        }

        /// <summary>
        ///   SelLength property.
        /// </summary>
        /// <returns>
        ///   SelLength.
        /// </returns>
        protected internal int fget_SelectionLength(
                               )
        {
          // Together with SelectionStart this marks the selection; for example start 2 and length
          // 3 cover characters 2 to 4.
          int r = (int)(PlatformControl.fget_SelectionLength(  )) ;
          return r ;
        }
        int IGIS_PvlEdit.fget_SelectionLength(
                               )
        {
            return fget_SelectionLength() ;
        }

        /// <summary>
        ///   SelLength property.
        /// </summary>
        /// <param name="_value">
        ///   SelLength property
        /// </param>
        protected internal void fset_SelectionLength(
                               int _value
                              )
        {
          // Set SelectionStart first if the platform clamps the length against the current start.
          PlatformControl.fset_SelectionLength( _value ) ;
        }
        void IGIS_PvlEdit.fset_SelectionLength(
                               int _value
                              )
        {
            fset_SelectionLength(_value) ;
        }

        /// <summary>
        ///   SelText property.
        /// </summary>
        /// <returns>
        ///   SelText.
        /// </returns>
        protected internal string fget_SelectedText(
                               )
        {
          // Read-only; there is no setter here or on the interface shown.
          string r = PlatformControl.fget_SelectedText(  ) ;
          return r ;
        }
        string IGIS_PvlEdit.fget_SelectedText(
                               )
        {
            return fget_SelectedText() ;
        }

        /// <summary>
        ///   OnChange property.
        /// </summary>
        /// <returns>
        ///   OnChange
        /// </returns>
        protected internal DRAROVEL_PvlEvent fget_OnChange(
                               )
        {
          // The handler is stored by the platform, so the getter returns what the platform holds.
          DRAROVEL_PvlEvent r = PlatformControl.fget_OnChange(
            ) ;
          return r ;
        }
        DRAROVEL_PvlEvent IGIS_PvlEdit.fget_OnChange(
                               )
        {
            return fget_OnChange() ;
        }

        /// <summary>
        ///   OnChange property.
        /// </summary>
        /// <param name="_value">
        ///   OnChange event
        /// </param>
        protected internal void fset_OnChange(
                               DRAROVEL_PvlEvent _value
                              )
        {
          // Assigning replaces the previous handler; this is not a multicast add.
          PlatformControl.fset_OnChange( _value ) ;
        }
        void IGIS_PvlEdit.fset_OnChange(
                               DRAROVEL_PvlEvent _value
                              )
        {
            fset_OnChange(_value) ;
        }

        /// <summary>
        ///   OnKeyDown property.
        /// </summary>
        /// <returns>
        ///   OnKeyDown event
        /// </returns>
        protected internal DRAROVEL_PvlKeyEvent fget_OnKeyDown(
                               )
        {
          // Key handlers live on the platform object; this wrapper keeps no copy.
          DRAROVEL_PvlKeyEvent r = PlatformControl.fget_OnKeyDown(
            ) ;
          return r ;
        }
        DRAROVEL_PvlKeyEvent IGIS_PvlEdit.fget_OnKeyDown(
                               )
        {
            return fget_OnKeyDown() ;
        }

        /// <summary>
        ///   OnKeyDown property.
        /// </summary>
        /// <param name="_value">
        ///   OnKeyDown event
        /// </param>
        protected internal void fset_OnKeyDown(
                               DRAROVEL_PvlKeyEvent _value
                              )
        {
          // Replaces any earlier key-down handler; null is forwarded as is.
          PlatformControl.fset_OnKeyDown( _value ) ;
        }
        void IGIS_PvlEdit.fset_OnKeyDown(
                               DRAROVEL_PvlKeyEvent _value
                              )
        {
            fset_OnKeyDown(_value) ;
        }

        /// <summary>
        ///   OnKeyPress property.
        /// </summary>
        /// <returns>
        ///   OnKeyPress.
        /// </returns>
        protected internal DRAROVEL_PvlKeyPressEvent fget_OnKeyPress(
                               )
        {
          // Returned from the platform unchanged.
          DRAROVEL_PvlKeyPressEvent r = PlatformControl.fget_OnKeyPress(
            ) ;
          return r ;
        }
        DRAROVEL_PvlKeyPressEvent IGIS_PvlEdit.fget_OnKeyPress(
                               )
        {
            return fget_OnKeyPress() ;
        }

        /// <summary>
        ///   OnKeyPress property.
        /// </summary>
        /// <param name="_value">
        ///   OnKeyPress event
        /// </param>
        protected internal void fset_OnKeyPress(
                               DRAROVEL_PvlKeyPressEvent _value
                              )
        {
          // Replaces the previous key-press handler.
          PlatformControl.fset_OnKeyPress( _value ) ;
        }
        void IGIS_PvlEdit.fset_OnKeyPress(
                               DRAROVEL_PvlKeyPressEvent _value
                              )
        {
            fset_OnKeyPress(_value) ;
        }
        /// <summary>
        ///   Text content of the edit.
        /// </summary>
        /// <returns>
        ///   text
        /// </returns>
        public  string
                     Text
        {
            // Every read goes to the platform, so repeated reads in a loop each cost a platform
            // call.
            get {
                 return fget_Text() ;
            }
            set {
                fset_Text(value) ;
            }
        }

        /// <summary>
        ///   Font style.
        /// </summary>
        /// <returns>
        ///   Current font style.
        /// </returns>
        // Returned value default actual type: DRAROVEL_FontStyle.
        public DRAROVEL_FontStyle
               FontStyle
        {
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
        ///   Font size in a point units.
        /// </returns>
        public int
                     FontSize
        {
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
        ///   Font family name.
        /// </returns>
        public string
                     FontFamily
        {
            get {
                 return fget_FontFamily() ;
            }
            set {
                fset_FontFamily(value) ;
            }
        }

        /// <summary>
        ///   Editable property.
        /// </summary>
        /// <returns>
        ///   True if edit is editable
        /// </returns>
        public bool
                     Editable
        {
            get {
                 return fget_Editable() ;
            }
            set {
                fset_Editable(value) ;
            }
        }

        /// <summary>
        ///   SelStart property.
        /// </summary>
        /// <returns>
        ///   SelStart
        /// </returns>
        public int
                     SelectionStart
        {
            // Reads and writes pass straight to the platform.
            get {
                 return fget_SelectionStart() ;
            }
            set {
                fset_SelectionStart(value) ;
            }
        }

        /// <summary>
        ///   SelLength property.
        /// </summary>
        /// <returns>
        ///   SelLength.
        /// </returns>
        public int
                     SelectionLength
        {
            get {
                 return fget_SelectionLength() ;
            }
            set {
                fset_SelectionLength(value) ;
            }
        }

        /// <summary>
        ///   SelText property.
        /// </summary>
        /// <returns>
        ///   SelText.
        /// </returns>
        public string
                     SelectedText
        {
            // The public property mirrors the read-only accessor and has no setter.
            get {
                 return fget_SelectedText() ;
            }
        }

        /// <summary>
        ///   OnChange property.
        /// </summary>
        /// <returns>
        ///   OnChange
        /// </returns>
        // Returned value default actual type: DRAROVEL_PvlEvent.
        public DRAROVEL_PvlEvent
               OnChange
        {
            // Assignment replaces the handler rather than adding to it.
            get {
                 return fget_OnChange() ;
            }
            set {
                fset_OnChange(value) ;
            }
        }

        /// <summary>
        ///   OnKeyDown property.
        /// </summary>
        /// <returns>
        ///   OnKeyDown event
        /// </returns>
        // Returned value default actual type: DRAROVEL_PvlKeyEvent.
        public DRAROVEL_PvlKeyEvent
               OnKeyDown
        {
            get {
                 return fget_OnKeyDown() ;
            }
            set {
                fset_OnKeyDown(value) ;
            }
        }

        /// <summary>
        ///   OnKeyPress property.
        /// </summary>
        /// <returns>
        ///   OnKeyPress.
        /// </returns>
        // Returned value default actual type: DRAROVEL_PvlKeyPressEvent.
        public DRAROVEL_PvlKeyPressEvent
               OnKeyPress
        {
            get {
                 return fget_OnKeyPress() ;
            }
            set {
                fset_OnKeyPress(value) ;
            }
        }

        /// <summary>
        ///   Set font to red color.
        /// </summary>
public void SetFontAlarm
            (
            )
        {
            // The platform applies the alarm font colour; SetFontDefault restores it.
            PlatformControl.SetFontAlarm() ;


        }

        /// <summary>
        ///   Set font to default color.
        /// </summary>
public void SetFontDefault
            (
            )
        {
            // Undoes SetFontAlarm; the default colour is the platform's.
            PlatformControl.SetFontDefault() ;


        }

        /// <summary>
        ///   Set background to red color.
        /// </summary>
public void SetBackgroundAlarm
            (
            )
        {
            // Paired with SetBackgroundDefault; this wrapper keeps no record of which state is
            // active.
            PlatformControl.SetBackgroundAlarm() ;


        }

        /// <summary>
        ///   Set background to default color.
        /// </summary>
public void SetBackgroundDefault
            (
            )
        {
            // Restores the platform's default background after SetBackgroundAlarm.
            PlatformControl.SetBackgroundDefault() ;


        }
        #endregion

        #region Constructors

        /// <summary>
        ///   Creator.
        /// </summary>
        /// <param name="_context">
        ///   platform-specific context
        /// </param>
        public DRAROVEL_PvlEdit(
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
            // This always returns the single edit factory.
            return DRAROVEL_PvlEdit.MetaClass.Instance ;
        }

        public  new class MetaClass : DRAROVEL_PvlControl.MetaClass
        {
            #region MetaClass
            /// <summary>
            ///   MetaClass instance.
            /// </summary>
            public new static readonly DRAROVEL_PvlEdit.MetaClass Instance ;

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
                // Set once before the type is first used.
                Instance = new DRAROVEL_PvlEdit.MetaClass(
                ) ;
            }

            // Returns actual type of the class.
            /// <inheritdoc/>
            public override Type ActualType()
            {
                // Exposes the concrete type to holders of the base MetaClass.
                return typeof( DRAROVEL_PvlEdit ) ;
            }

            // Creates a new class instance.
            /// <summary>
            ///   Creates a new instance of DRAROVEL_PvlEdit.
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
                // Returns object; callers cast it to DRAROVEL_PvlEdit.
                return new DRAROVEL_PvlEdit(
                _context
                ) ;
            }
            #endregion //MetaClass
        } //endclass MetaClass

    }


}
