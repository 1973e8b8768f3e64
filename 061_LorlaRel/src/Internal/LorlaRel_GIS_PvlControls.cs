/*
 * Wraps WinForms controls behind the PVL interfaces: a single-line text edit, a multi-line memo
 * and a color preview. Each class builds its native control in doCreate, places it under the
 * native parent taken from the context, and forwards native events to optional PVL delegates kept
 * in fields, passing Parent as the sender. Property accessors read or write the native control
 * directly through the NativeControl cast, so doCreate has to run before any of them. Explicit
 * interface members forward to those accessors. Each class also carries a nested MetaClass
 * singleton that reports the concrete type and builds new instances from a context.
 */
using System;
using System.Drawing;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using PVL = LorlaRel.RENNORIX.PVL;

namespace Internal
{
    //--------------------------------------------------------------------------
    // DRAROVEL_PvlEdit class
    //--------------------------------------------------------------------------
    internal class DRAROVEL_PvlEdit : DRAROVEL_PvlControl,
                                 LorlaRel.RENNORIX.PVL.IGIS_PvlEdit
    {
        /// <summary>
        /// Handler slots for the forwarders below; null means nothing is called, because each
        /// forwarder tests its field before invoking it. Handlers receive Parent as their sender,
        /// not this wrapper and not the TextBox.
        /// </summary>
        protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent OnChange_ ;
        protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent OnClick_;
        protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyEvent OnKeyDown_;
        protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent OnKeyPress_;

      /// <summary>
      /// NativeControl is assigned first because every later line and every accessor reaches the
      /// box through it. Size is first set to the preferred width with height 20, then replaced by
      /// PreferredSize as reported after that, so the final size is the preferred one. If
      /// NativeParent is not a Control, the as-cast yields null and the box gets no parent. The
      /// five native events are wired last.
      /// </summary>
      protected internal override void doCreate( PVL.DRAROVEL_PvlContext _context )
      {
        NativeControl = new System.Windows.Forms.TextBox();
        ( NativeControl as System.Windows.Forms.TextBox ).BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        ( NativeControl as System.Windows.Forms.TextBox ).Size = new System.Drawing.Size( ( NativeControl as System.Windows.Forms.TextBox ).PreferredSize.Width, 20 );
        ( NativeControl as System.Windows.Forms.TextBox ).Size = ( NativeControl as System.Windows.Forms.TextBox ).PreferredSize;

        ( NativeControl as System.Windows.Forms.Control ).Parent = _context.NativeParent as System.Windows.Forms.Control;

        ( NativeControl as System.Windows.Forms.TextBox ).KeyDown += new System.Windows.Forms.KeyEventHandler( this.OnKeyDownEvent );
        ( NativeControl as System.Windows.Forms.TextBox ).KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.OnKeyPressEvent );
        ( NativeControl as System.Windows.Forms.TextBox ).KeyUp += new System.Windows.Forms.KeyEventHandler( this.OnKeyUpEvent );
        ( NativeControl as System.Windows.Forms.TextBox ).Click += new System.EventHandler( this.OnClickEvent );
        ( NativeControl as System.Windows.Forms.TextBox ).TextChanged += new System.EventHandler( this.OnChangeEvent );
      }

        /// <summary>
        /// Forwards the native Click to OnClick_ with Parent as the sender; with no handler set,
        /// the click is dropped here.
        /// </summary>
        internal void OnClickEvent( Object sender, System.EventArgs e )
        {
            if( OnClick_ != null )
                    OnClick_( Parent )  ;
        }

        /// <summary>
        /// TextChanged fires for typing and also for writes from code, such as fset_Text, Clear or
        /// AppendText, so all of these reach OnChange_.
        /// </summary>
        internal void OnChangeEvent( Object sender, System.EventArgs e )
        {
            if( OnChange_ != null )
                    OnChange_( Parent )  ;

        }


        internal void OnKeyDownEvent( Object sender, System.Windows.Forms.KeyEventArgs e )

        {
            // KeyValue is the integer form of the key code, cast here to ushort; pressing A gives
            // 65, so the handler receives 65. The handler gets this local by reference.
            ushort key = ( ushort )e.KeyValue ;
            if( OnKeyDown_ != null )
                OnKeyDown_( Parent, ref key )  ;


        }
        internal void OnKeyUpEvent( Object sender, System.Windows.Forms.KeyEventArgs e )

        {
            ushort key = ( ushort )e.KeyValue ;

        }
        internal void OnKeyPressEvent( Object sender, System.Windows.Forms.KeyPressEventArgs e )

        {
            // KeyChar is the character the press produced, so Shift+A arrives as 'A' and A alone
            // as 'a', unlike the key code sent on KeyDown.
            char key = e.KeyChar ;
            if( OnKeyPress_ != null )
                OnKeyPress_( Parent, ref key )  ;

        }



      /// <summary>
      /// Reads the box on each call; nothing is cached, so the value is what the box holds at that
      /// moment.
      /// </summary>
      protected internal string fget_Text()
      {
        string result ;

        result = ( NativeControl as System.Windows.Forms.TextBox ).Text;
        return result ;

      }

      /// <summary>
      /// Explicit interface members like this one only forward to the protected internal accessors,
      /// so changing an accessor changes both paths.
      /// </summary>
      string  PVL.IGIS_PvlEdit.fget_Text()         
      {
          return fget_Text() ;
      }

      /// <summary>
      /// Writing Text raises TextChanged synchronously, so OnChange_, if set, runs before this
      /// method returns.
      /// </summary>
      protected internal void fset_Text( string _value )
      {
        (  NativeControl as System.Windows.Forms.TextBox ).Text = ( _value ) ;
      }

      void  PVL.IGIS_PvlEdit.fset_Text( string _value )
      {
          fset_Text( _value ) ;
      }

      /// <summary>
      /// Number of selected characters; 0 when only the caret is shown.
      /// </summary>
      protected internal int fget_SelectionLength()
      {
          int result;

          result = (NativeControl as System.Windows.Forms.TextBox).SelectionLength;
          return result;

      }

      int PVL.IGIS_PvlEdit.fget_SelectionLength()
      {
          return fget_SelectionLength();
      }

      /// <summary>
      /// WinForms throws ArgumentOutOfRangeException for a negative length.
      /// </summary>
      protected internal void fset_SelectionLength(int _value)
      {
          (NativeControl as System.Windows.Forms.TextBox).SelectionLength = (_value);
      }

      void PVL.IGIS_PvlEdit.fset_SelectionLength(int _value)
      {
          fset_SelectionLength(_value);
      }

      /// <summary>
      /// Zero-based index of the caret or of the first selected character; with "abc" and the caret
      /// after "b", this is 2.
      /// </summary>
      protected internal int fget_SelectionStart()
      {
          int result;

          result = (NativeControl as System.Windows.Forms.TextBox).SelectionStart;
          return result;

      }

      int PVL.IGIS_PvlEdit.fget_SelectionStart()
      {
          return fget_SelectionStart();
      }

      /// <summary>
      /// A negative start throws ArgumentOutOfRangeException in WinForms.
      /// </summary>
      protected internal void fset_SelectionStart(int _value)
      {
          (NativeControl as System.Windows.Forms.TextBox).SelectionStart = (_value);
      }

      void PVL.IGIS_PvlEdit.fset_SelectionStart(int _value)
      {
          fset_SelectionStart(_value);
      }

      /// <summary>
      /// Text covered by SelectionStart and SelectionLength; with "abcdef", start 1 and length 3,
      /// it is "bcd". The interface has no setter for it.
      /// </summary>
      protected internal string fget_SelectedText()
      {
          string result;

          result = (NativeControl as System.Windows.Forms.TextBox).SelectedText;
          return result;

      }

      string PVL.IGIS_PvlEdit.fget_SelectedText()
      {
          return fget_SelectedText();
      }


        /// <summary>
        /// Returns the stored delegate itself, or null when none has been set.
        /// </summary>
        protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnChange()
      {
          LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent result;

          result = OnChange_;
          return result;

      }

        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent PVL.IGIS_PvlEdit.fget_OnChange()
      {
          return fget_OnChange();
      }

        /// <summary>
        /// Replaces any earlier handler; passing null turns the notification off, since the
        /// forwarder tests for null.
        /// </summary>
        protected internal void fset_OnChange( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value )
      {
        OnChange_ = (  _value );
      }

        void PVL.IGIS_PvlEdit.fset_OnChange(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value)
      {
          fset_OnChange(_value);
      }

        protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnClick()
      {
          LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent result;

          result = OnClick_;
          return result;

      }

        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent PVL.IGIS_PvlEdit.fget_OnClick()
      {
          return fget_OnClick();
      }

        protected internal void fset_OnClick( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value )
      {
        OnClick_ = (  _value );
      }

        void PVL.IGIS_PvlEdit.fset_OnClick(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value)
      {
          fset_OnClick(_value);
      }

        protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyEvent fget_OnKeyDown()
      {
          LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyEvent result;

          result = OnKeyDown_;
          return result;

      }

        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyEvent PVL.IGIS_PvlEdit.fget_OnKeyDown()
      {
          return fget_OnKeyDown();
      }

        /// <summary>
        /// The key handler type takes the code by reference, matching the ref call in
        /// OnKeyDownEvent.
        /// </summary>
        protected internal void fset_OnKeyDown(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyEvent _value )
      {
        OnKeyDown_ = (  _value );
      }

        void PVL.IGIS_PvlEdit.fset_OnKeyDown(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyEvent _value)
      {
          fset_OnKeyDown(_value);
      }

        protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent fget_OnKeyPress()
      {
          LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent result;

          result = OnKeyPress_;
          return result;

      }

        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent PVL.IGIS_PvlEdit.fget_OnKeyPress()
      {
          return fget_OnKeyPress();
      }

        /// <summary>
        /// Same pattern for the character handler used by OnKeyPressEvent.
        /// </summary>
        protected internal void fset_OnKeyPress(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent _value )
      {
        OnKeyPress_ = (  _value );
      }

        void PVL.IGIS_PvlEdit.fset_OnKeyPress(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent _value)
      {
          fset_OnKeyPress(_value);
      }


        /// <summary>
        /// Focus returns false when the box cannot take focus, for example while hidden or
        /// disabled; that result is not used here.
        /// </summary>
        public override void SetFocus()
        {
            (NativeControl as System.Windows.Forms.TextBox).Focus();
        }

        /// <summary>
        /// Red text marks the field; SetFontDefault puts back the system text color, so the two
        /// calls switch between the two states.
        /// </summary>
        public void SetFontAlarm()
        {
            (NativeControl as System.Windows.Forms.TextBox).ForeColor = System.Drawing.Color.Red;
        }

        /// <summary>
        /// Uses the system ControlText color rather than a fixed one, so the text follows the
        /// current Windows color scheme.
        /// </summary>
        public void SetFontDefault()
        {
            (NativeControl as System.Windows.Forms.TextBox).ForeColor = System.Drawing.SystemColors.ControlText;
        }

        /// <summary>
        /// This returns the shared singleton, so every DRAROVEL_PvlEdit reports the same MetaClass
        /// object.
        /// </summary>
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            return DRAROVEL_PvlEdit.MetaClass.Instance;
        }

       /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_context">
        /// Context
        /// </param>
        public DRAROVEL_PvlEdit(PVL.DRAROVEL_PvlContext _context) : base( _context )
        {
        }

        /// <summary>
        /// Declared with new so that DRAROVEL_PvlEdit.MetaClass and its Instance hide the base
        /// versions and name this subclass singleton.
        /// </summary>
        new public class MetaClass : DRAROVEL_PvlControl.MetaClass
        {
           /// <summary>
           /// Assigned once by the static constructor, which runs before the first use of the
           /// class.
           /// </summary>
           new public static readonly MetaClass Instance ;

           static MetaClass()
           {
             Instance = new DRAROVEL_PvlEdit.MetaClass() ;
           }

           protected internal MetaClass() : base()
           {
           }

            /// <summary>
            /// Reports the wrapper type this metaclass creates.
            /// </summary>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_PvlEdit);
            }

            /// <summary>
            /// Builds only the wrapper; the constructor passes the context to the base class.
            /// </summary>
            public override Object @new(PVL.DRAROVEL_PvlContext _context)
            {
                return new DRAROVEL_PvlEdit(_context);
            }
        }
    }

    //--------------------------------------------------------------------------
    // DRAROVEL_PvlMemo class
    //--------------------------------------------------------------------------

    internal class DRAROVEL_PvlMemo : DRAROVEL_PvlControl,
                                 LorlaRel.RENNORIX.PVL.IGIS_PvlMemo

    {
        /// <summary>
        /// These fields follow the same rules as in DRAROVEL_PvlEdit: null means no handler, and Parent
        /// is passed as the sender.
        /// </summary>
        protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent OnChange_;
        protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent OnClick_;

        /// <summary>
        /// Key handlers follow the edit class: KeyDown gets the key code as a ushort by reference,
        /// and KeyPress gets the typed character.
        /// </summary>
        protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyEvent OnKeyDown_;
        protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent OnKeyPress_;


        /// <summary>
        /// Built like the edit, but the first height is 40 before PreferredSize is applied.
        /// Multiline is switched on only after both size assignments, so the preferred size is
        /// measured while the box is still single-line.
        /// </summary>
        protected internal override void doCreate(PVL.DRAROVEL_PvlContext _context)
        {
            NativeControl = new System.Windows.Forms.TextBox();
            (NativeControl as System.Windows.Forms.TextBox).BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            (NativeControl as System.Windows.Forms.TextBox).Size = new System.Drawing.Size((NativeControl as System.Windows.Forms.TextBox).PreferredSize.Width, 40);
            (NativeControl as System.Windows.Forms.TextBox).Size = (NativeControl as System.Windows.Forms.TextBox).PreferredSize;
            (NativeControl as System.Windows.Forms.TextBox).Multiline = true;
            (NativeControl as System.Windows.Forms.Control).Parent = _context.NativeParent as System.Windows.Forms.Control;

            (NativeControl as System.Windows.Forms.TextBox).KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDownEvent);
            (NativeControl as System.Windows.Forms.TextBox).KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPressEvent);
            (NativeControl as System.Windows.Forms.TextBox).KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUpEvent);
            (NativeControl as System.Windows.Forms.TextBox).Click += new System.EventHandler(this.OnClickEvent);
            (NativeControl as System.Windows.Forms.TextBox).TextChanged += new System.EventHandler(this.OnChangeEvent);
        }

        /// <summary>
        /// Click forwarder with Parent as the sender; it does nothing while OnClick_ is null.
        /// </summary>
        internal void OnClickEvent(Object sender, System.EventArgs e)
        {
            if (OnClick_ != null)
                OnClick_(Parent);
        }

        /// <summary>
        /// Also runs for Clear, AppendText and AppendLine, because each of them writes the text.
        /// </summary>
        internal void OnChangeEvent(Object sender, System.EventArgs e)
        {
            if (OnChange_ != null)
                OnChange_(Parent);

        }

        /// <summary>
        /// In this multiline box, Enter also arrives here as KeyValue 13, before the box inserts
        /// the line break.
        /// </summary>
        internal void OnKeyDownEvent(Object sender, System.Windows.Forms.KeyEventArgs e)

        {
            ushort key = (ushort)e.KeyValue;
            if (OnKeyDown_ != null)
                OnKeyDown_(Parent, ref key);


        }
        internal void OnKeyUpEvent(Object sender, System.Windows.Forms.KeyEventArgs e)

        {
            ushort key = (ushort)e.KeyValue;

        }
        /// <summary>
        /// Enter shows up here as the character '\r'.
        /// </summary>
        internal void OnKeyPressEvent(Object sender, System.Windows.Forms.KeyPressEventArgs e)

        {
            char key = e.KeyChar;
            if (OnKeyPress_ != null)
                OnKeyPress_(Parent, ref key);

        }
    


        /// <summary>
        /// Turns the caret index into a pixel point in the box's client coordinates, not a line and
        /// column; with the caret at index 0 this is the top-left of the first character.
        /// </summary>
        protected internal System.Drawing.Point fget_CursorPos()
        {
            int pos = (NativeControl as System.Windows.Forms.TextBox).SelectionStart;
            System.Drawing.Point cursorpos = (NativeControl as System.Windows.Forms.TextBox).GetPositionFromCharIndex(pos);
            return cursorpos;
        }

        System.Drawing.Point PVL.IGIS_PvlMemo.fget_CursorPos()
        {
            return fget_CursorPos();
        }


        /// <summary>
        /// Maps a client point to the index of the nearest character, then selects zero characters
        /// there. That clears any selection and puts the caret at that index.
        /// </summary>
        protected internal void fset_CursorPos(System.Drawing.Point _value)
        {
            int chIndex = (NativeControl as System.Windows.Forms.TextBox).GetCharIndexFromPosition(_value);
            (NativeControl as System.Windows.Forms.TextBox).Select(chIndex, 0);
        }

        void PVL.IGIS_PvlMemo.fset_CursorPos(System.Drawing.Point _value)
        {
            fset_CursorPos(_value);
        }



        /// <summary>
        /// Same direct read as in the edit class; in multiline mode the result includes the line
        /// breaks.
        /// </summary>
        protected internal string fget_Text()
        {
            string result;

            result = (NativeControl as System.Windows.Forms.TextBox).Text;
            return result;

        }

        string PVL.IGIS_PvlMemo.fget_Text()
        {
            return fget_Text();
        }

        protected internal void fset_Text(string _value)
        {
            (NativeControl as System.Windows.Forms.TextBox).Text = (_value);
        }

        void PVL.IGIS_PvlMemo.fset_Text(string _value)
        {
            fset_Text(_value);
        }

        protected internal int fget_SelectionLength()
        {
            int result;

            result = (NativeControl as System.Windows.Forms.TextBox).SelectionLength;
            return result;

        }

        int PVL.IGIS_PvlMemo.fget_SelectionLength()
        {
            return fget_SelectionLength();
        }

        /// <summary>
        /// Negative values throw in WinForms, as in the edit class.
        /// </summary>
        protected internal void fset_SelectionLength(int _value)
        {
            (NativeControl as System.Windows.Forms.TextBox).SelectionLength = (_value);
        }

        void PVL.IGIS_PvlMemo.fset_SelectionLength(int _value)
        {
            fset_SelectionLength(_value);
        }

        protected internal int fget_SelectionStart()
        {
            int result;

            result = (NativeControl as System.Windows.Forms.TextBox).SelectionStart;
            return result;

        }

        int PVL.IGIS_PvlMemo.fget_SelectionStart()
        {
            return fget_SelectionStart();
        }

        protected internal void fset_SelectionStart(int _value)
        {
            (NativeControl as System.Windows.Forms.TextBox).SelectionStart = (_value);
        }

        void PVL.IGIS_PvlMemo.fset_SelectionStart(int _value)
        {
            fset_SelectionStart(_value);
        }

        /// <summary>
        /// Read-only, as in the edit class; it returns the text covered by the current selection.
        /// </summary>
        protected internal string fget_SelectedText()
        {
            string result;

            result = (NativeControl as System.Windows.Forms.TextBox).SelectedText;
            return result;

        }

        string PVL.IGIS_PvlMemo.fget_SelectedText()
        {
            return fget_SelectedText();
        }

        /// <summary>
        /// WordWrap only changes how a multiline box lays out long lines; it adds no line breaks to
        /// Text.
        /// </summary>
        protected internal bool fget_WordWrap()
        {
            bool result;

            result = (NativeControl as System.Windows.Forms.TextBox).WordWrap;
            return result;

        }

        bool PVL.IGIS_PvlMemo.fget_WordWrap()
        {
            return fget_WordWrap();
        }

        protected internal void fset_WordWrap(bool _value)
        {
            (NativeControl as System.Windows.Forms.TextBox).WordWrap = (_value);
        }

        void PVL.IGIS_PvlMemo.fset_WordWrap(bool _value)
        {
            fset_WordWrap(_value);
        }

        protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnChange()
        {
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent result;

            result = OnChange_;
            return result;

        }

        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent PVL.IGIS_PvlMemo.fget_OnChange()
        {
            return fget_OnChange();
        }

        /// <summary>
        /// Replaces the handler; null turns change notifications off.
        /// </summary>
        protected internal void fset_OnChange(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value)
        {
            OnChange_ = (_value);
        }

        void PVL.IGIS_PvlMemo.fset_OnChange(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value)
        {
            fset_OnChange(_value);
        }

        protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnClick()
        {
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent result;

            result = OnClick_;
            return result;

        }

        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent PVL.IGIS_PvlMemo.fget_OnClick()
        {
            return fget_OnClick();
        }

        protected internal void fset_OnClick(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value)
        {
            OnClick_ = (_value);
        }

        void PVL.IGIS_PvlMemo.fset_OnClick(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value)
        {
            fset_OnClick(_value);
        }

        /// <summary>
        /// Returns the stored key handler, or null when none has been set.
        /// </summary>
        protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyEvent fget_OnKeyDown()
        {
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyEvent result;

            result = OnKeyDown_;
            return result;

        }

        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyEvent PVL.IGIS_PvlMemo.fget_OnKeyDown()
        {
            return fget_OnKeyDown();
        }

        protected internal void fset_OnKeyDown(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyEvent _value)
        {
            OnKeyDown_ = (_value);
        }

        void PVL.IGIS_PvlMemo.fset_OnKeyDown(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyEvent _value)
        {
            fset_OnKeyDown(_value);
        }

        protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent fget_OnKeyPress()
        {
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent result;

            result = OnKeyPress_;
            return result;

        }

        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent PVL.IGIS_PvlMemo.fget_OnKeyPress()
        {
            return fget_OnKeyPress();
        }

        protected internal void fset_OnKeyPress(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent _value)
        {
            OnKeyPress_ = (_value);
        }

        void PVL.IGIS_PvlMemo.fset_OnKeyPress(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent _value)
        {
            fset_OnKeyPress(_value);
        }

        /// <summary>
        /// Gives keyboard focus to the memo's TextBox; the bool returned by Focus is not used.
        /// </summary>
        public override void SetFocus()
        {
            (NativeControl as System.Windows.Forms.TextBox).Focus();
        }

        public void SetFontAlarm()
      {
          (NativeControl as System.Windows.Forms.TextBox).ForeColor = System.Drawing.Color.Red;
      }

      public void SetFontDefault()
      {
          (NativeControl as System.Windows.Forms.TextBox).ForeColor = System.Drawing.SystemColors.ControlText; ;
      }

      /// <summary>
      /// Clear empties the box; when it held text, this raises TextChanged and so reaches
      /// OnChange_.
      /// </summary>
      public void Clear()
      {
            (NativeControl as System.Windows.Forms.TextBox).Clear(); ;
      }

      /// <summary>
      /// Builds Text as the old text plus the new piece and assigns it, so the whole text is
      /// replaced in one write; with "ab" and "cd" the result is "abcd". OnChange_ fires when the
      /// text changes.
      /// </summary>
      public void AppendText(String text)
      {
        (NativeControl as System.Windows.Forms.TextBox).Text = (NativeControl as System.Windows.Forms.TextBox).Text + text;
      }

      /// <summary>
      /// Puts a single "\r" before the new text, even when the box is empty: "ab" plus "cd" gives
      /// "ab\rcd", and an empty box gives "\rcd".
      /// </summary>
      public void AppendLine(String text)
      {
        (NativeControl as System.Windows.Forms.TextBox).Text = (NativeControl as System.Windows.Forms.TextBox).Text + "\r" + text;
      }



      /// <summary>
      /// Returns the memo singleton, so every memo reports the same MetaClass object.
      /// </summary>
      public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            return DRAROVEL_PvlMemo.MetaClass.Instance;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_context">
        /// Context
        /// </param>
        public DRAROVEL_PvlMemo(PVL.DRAROVEL_PvlContext _context) : base(_context)
        {
        }

        /// <summary>
        /// Same pattern as the edit MetaClass: a singleton Instance plus a factory for
        /// DRAROVEL_PvlMemo.
        /// </summary>
        new public class MetaClass : DRAROVEL_PvlControl.MetaClass
        {
            /// <summary>
            /// Created by the static constructor below.
            /// </summary>
            new public static readonly MetaClass Instance;

            static MetaClass()
            {
                Instance = new DRAROVEL_PvlMemo.MetaClass();
            }

            protected internal MetaClass() : base()
            {
            }

            public override Type ActualType()
            {
                return typeof(DRAROVEL_PvlMemo);
            }

            /// <summary>
            /// Creates the memo wrapper from the given context.
            /// </summary>
            public override Object @new(PVL.DRAROVEL_PvlContext _context)
            {
                return new DRAROVEL_PvlMemo(_context);
            }
        }
    }

    //--------------------------------------------------------------------------
    // DRAROVEL_PvlColorPreview class
    //--------------------------------------------------------------------------
    internal class DRAROVEL_PvlColorPreview : DRAROVEL_PvlControl,
                                             LorlaRel.RENNORIX.PVL.IGIS_PvlColorPreview
    {

        /// <summary>
        /// Held as the RTL notify type rather than the PVL event type. fset_OnClick wraps the given
        /// PVL handler, so after any set this field holds a non-null wrapper.
        /// </summary>
        protected LorlaRel.RTL.TNotifyEvent OnClick_ ;


        /// <summary>
        /// The native control is a custom preview control. heightAdjustment and the Click wiring
        /// are set before the control is placed under the native parent from the context.
        /// </summary>
        protected internal override void doCreate(PVL.DRAROVEL_PvlContext _context)
        {
            NativeControl = new DRAROVEL_PvlColorPreviewControl();
            (NativeControl as DRAROVEL_PvlColorPreviewControl).heightAdjustment = 8;

            (NativeControl as DRAROVEL_PvlColorPreviewControl).Click += new System.EventHandler(this.NativeControlClick);

            (NativeControl as System.Windows.Forms.Control).Parent = _context.NativeParent as System.Windows.Forms.Control;
        }

        /// <summary>
        /// Calls the stored wrapper with Parent; before the first fset_OnClick the field is null
        /// and clicks are dropped.
        /// </summary>
        internal void NativeControlClick(Object sender, System.EventArgs e)
        {
            if (OnClick_ != null)
                OnClick_(Parent);
        }

 
      /// <summary>
      /// Reads the color field of the native preview control.
      /// </summary>
      protected internal LorlaRel.RENNORIX.DRAROVEL_Color fget_Color()
      {
          LorlaRel.RENNORIX.DRAROVEL_Color result;

          result = (NativeControl as DRAROVEL_PvlColorPreviewControl).color ;
          return result ;

      }

      DRAROVEL_Color LorlaRel.RENNORIX.PVL.IGIS_PvlColorPreview.fget_Color()
      {
          return fget_Color() ;
      }

      /// <summary>
      /// Stores the color, then calls Refresh, which invalidates and repaints at once, so the new
      /// color is shown before this method returns.
      /// </summary>
      protected internal void fset_Color( LorlaRel.RENNORIX.DRAROVEL_Color  _value )
      {
          (NativeControl as DRAROVEL_PvlColorPreviewControl).color = _value;
          ( NativeControl as DRAROVEL_PvlColorPreviewControl).Refresh();
      }

      void LorlaRel.RENNORIX.PVL.IGIS_PvlColorPreview.fset_Color(DRAROVEL_Color _value)
      {
          fset_Color(_value) ;
      }

      /// <summary>
      /// Reads the border flag of the native preview control.
      /// </summary>
      protected internal bool fget_Border()
      {
          bool result;

          result = (NativeControl as DRAROVEL_PvlColorPreviewControl).border;
          return result;

      }

      bool LorlaRel.RENNORIX.PVL.IGIS_PvlColorPreview.fget_Border()
      {
          return fget_Border();
      }

      protected internal void fset_Border(bool _value)
      {
          (NativeControl as DRAROVEL_PvlColorPreviewControl).border = (_value);
      }

      void LorlaRel.RENNORIX.PVL.IGIS_PvlColorPreview.fset_Border(bool _value)
      {
          fset_Border(_value);
      }

      /// <summary>
      /// Returns a new delegate that calls OnClick_ when invoked, not the handler given to
      /// fset_OnClick. It reads the field when it is called, so a later fset_OnClick changes what
      /// an earlier returned delegate does. Each call returns a different delegate instance.
      /// </summary>
      protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnClick()
      {
          LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent result ;
          result = delegate(object _sender)
          {
                  OnClick_(_sender);
          };
          return result ;

      }

      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent LorlaRel.RENNORIX.PVL.IGIS_PvlColorPreview.fget_OnClick()
      {
          return fget_OnClick() ;
      }

      /// <summary>
      /// Wraps _value in a TNotifyEvent that tests it for null on every call, so passing null still
      /// installs a wrapper that does nothing. Because the wrapper holds _value, fget_OnClick can
      /// only hand back further wrappers.
      /// </summary>
      protected internal void fset_OnClick( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent  _value )
      {
          OnClick_  = delegate (Object _sender)
            { 
              if( _value != null )
                _value( _sender ) ;
            } ;
      }

      void LorlaRel.RENNORIX.PVL.IGIS_PvlColorPreview.fset_OnClick(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value)
      {
          fset_OnClick(_value);
      }

        /// <summary>
        /// Gives keyboard focus to the preview control.
        /// </summary>
        public override void SetFocus()
        {
            (NativeControl as DRAROVEL_PvlColorPreviewControl).Focus();
        }

        /// <summary>
        /// Returns the shared singleton for color previews.
        /// </summary>
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            return DRAROVEL_PvlColorPreview.MetaClass.Instance;
        }

       /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_context">
        /// Context
        /// </param>
        public DRAROVEL_PvlColorPreview(PVL.DRAROVEL_PvlContext _context) : base( _context )
        {
        }

        /// <summary>
        /// Hides the base MetaClass in the same way as the edit and memo classes.
        /// </summary>
        new public class MetaClass : DRAROVEL_PvlControl.MetaClass
        {
           new public static readonly MetaClass Instance ;

           static MetaClass()
           {
             Instance = new DRAROVEL_PvlColorPreview.MetaClass() ;
           }

           protected internal MetaClass() : base()
           {
           }

            public override Type ActualType()
            {
                return typeof(DRAROVEL_PvlColorPreview);
            }

            /// <summary>
            /// Creates the color preview wrapper from the given context.
            /// </summary>
            public override Object @new(PVL.DRAROVEL_PvlContext _context)
            {
                return new DRAROVEL_PvlColorPreview(_context);
            }
        }
    }
}
