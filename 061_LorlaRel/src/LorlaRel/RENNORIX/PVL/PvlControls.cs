namespace LorlaRel.RENNORIX.PVL {
    /// <summary>
    /// Basic control class.
    /// </summary>
    public class DRAROVEL_PvlControl : DRAROVEL_PvlObject, IGIS_PvlControl {

        /// <summary>
        /// Visibility flag.
        /// </summary>
        protected internal bool bVisible;

        /// <summary>
        /// Enabled flag.
        /// </summary>
        protected internal bool bEnabled;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_context">
        /// context class
        /// </param>
        public DRAROVEL_PvlControl( DRAROVEL_PvlContext _context )
            : base( _context ) {
            // The context keeps every control created on it, so the control is registered before
            // any platform call below can run.
            _context.oList.Add( this );
            // Both flags start true; they hold the logical state, which can differ from the native
            // control's state when a parent is disabled.
            bVisible = true;
            bEnabled = true;
            // Runs last, after the flags are set, so an override such as a caption assignment sees
            // a control that is already registered and enabled.
            initControl();
        }

        /// <summary>
        /// All newly created control.
        /// </summary>
        protected internal virtual void initControl(
           ) {
        }

        /// <summary>
        /// Add control to control's container.
        /// </summary>
        /// <param name="_control">
        /// container
        /// </param>
        protected internal virtual void add(
            object _control
        ) {
        }

        /// <summary>
        /// Getter for Context property.
        /// </summary>
        /// <returns>
        /// DRAROVEL_PvlContext
        /// </returns>
        protected internal virtual DRAROVEL_PvlContext fget_Context() {
            return oContext;
        }

        /// <summary>
        /// Setter for Context property.
        /// </summary>
        protected internal void fset_Context( DRAROVEL_PvlContext _value ) {
            // The control is taken off the old context's Controls before the field is replaced;
            // swapping these steps would remove it from the new context instead.
            oContext.Controls.Remove( this );
            oContext = _value;
            oContext.Controls.Add( this );
            // The native control is moved only after the managed lists agree, so both sides end up
            // on the same context.
            PlatformControl.fset_Context( _value );
        }

        void IGIS_PvlControl.fset_Context( DRAROVEL_PvlContext _value ) {
            fset_Context( _value );
        }


        /// <summary>
        /// Getter for OnClick property.
        /// </summary>
        /// <returns>
        /// DRAROVEL_PvlEvent
        /// </returns>
        protected internal DRAROVEL_PvlEvent fget_OnClick() {
            return PlatformControl.fget_OnClick();
        }

        DRAROVEL_PvlEvent IGIS_PvlControl.fget_OnClick(
           ) {
            return fget_OnClick();
        }

        /// <summary>
        /// Setter for OnClick property.
        /// </summary>
        protected internal void fset_OnClick( DRAROVEL_PvlEvent _value ) {
            PlatformControl.fset_OnClick( _value );
        }

        void IGIS_PvlControl.fset_OnClick(
          DRAROVEL_PvlEvent _value
          ) {
            fset_OnClick( _value );
        }


        /// <summary>
        /// Getter for OnDblClick property.
        /// </summary>
        /// <returns>
        /// DRAROVEL_PvlEvent
        /// </returns>
        protected internal DRAROVEL_PvlEvent fget_OnDblClick() {
            return PlatformControl.fget_OnDblClick();
        }
        DRAROVEL_PvlEvent IGIS_PvlControl.fget_OnDblClick(
          ) {
            return fget_OnDblClick();
        }

        /// <summary>
        /// Setter for OnDblClick property.
        /// </summary>
        protected internal void fset_OnDblClick( DRAROVEL_PvlEvent _value ) {
            PlatformControl.fset_OnDblClick( _value );
        }

        void IGIS_PvlControl.fset_OnDblClick(
          DRAROVEL_PvlEvent _value
          ) {
            fset_OnDblClick( _value );
        }

        /// <summary>
        /// Getter for OnMouseDown property.
        /// </summary>
        /// <returns>
        /// DRAROVEL_PvlMouseEvent
        /// </returns>
        protected internal DRAROVEL_PvlMouseEvent fget_OnMouseDown() {
            return PlatformControl.fget_OnMouseDown();
        }


        DRAROVEL_PvlMouseEvent IGIS_PvlControl.fget_OnMouseDown(
          ) {
            return fget_OnMouseDown();
        }

        /// <summary>
        /// Setter for OnMouseDown property.
        /// </summary>
        protected internal void fset_OnMouseDown( DRAROVEL_PvlMouseEvent _value ) {
            PlatformControl.fset_OnMouseDown( _value );
        }

        void IGIS_PvlControl.fset_OnMouseDown(
            DRAROVEL_PvlMouseEvent _value
        ) {
            fset_OnMouseDown( _value );
        }

        /// <summary>
        /// Getter for OnMouseMove property.
        /// </summary>
        /// <returns>
        /// DRAROVEL_PvlMouseMoveEvent
        /// </returns>
        protected internal DRAROVEL_PvlMouseMoveEvent fget_OnMouseMove() {
            return PlatformControl.fget_OnMouseMove();
        }


        DRAROVEL_PvlMouseMoveEvent IGIS_PvlControl.fget_OnMouseMove(
          ) {
            return fget_OnMouseMove();
        }

        /// <summary>
        /// Setter for OnMouseMove property.
        /// </summary>
        protected internal void fset_OnMouseMove( DRAROVEL_PvlMouseMoveEvent _value ) {
            PlatformControl.fset_OnMouseMove( _value );
        }

        void IGIS_PvlControl.fset_OnMouseMove(
            DRAROVEL_PvlMouseMoveEvent _value
        ) {
            fset_OnMouseMove( _value );
        }

        /// <summary>
        /// Getter for OnMouseUp property.
        /// </summary>
        /// <returns>
        /// DRAROVEL_PvlMouseEvent
        /// </returns>
        protected internal DRAROVEL_PvlMouseEvent fget_OnMouseUp() {
            return PlatformControl.fget_OnMouseUp();
        }


        DRAROVEL_PvlMouseEvent IGIS_PvlControl.fget_OnMouseUp(
          ) {
            return fget_OnMouseUp();
        }

        /// <summary>
        /// Setter for OnMouseUp property.
        /// </summary>
        protected internal void fset_OnMouseUp( DRAROVEL_PvlMouseEvent _value ) {
            PlatformControl.fset_OnMouseUp( _value );
        }

        void IGIS_PvlControl.fset_OnMouseUp(
            DRAROVEL_PvlMouseEvent _value
        ) {
            fset_OnMouseUp( _value );
        }

        /// <summary>
        /// Getter for OnMouseWheel property.
        /// </summary>
        /// <returns>
        /// DRAROVEL_PvlMouseWheelEvent
        /// </returns>
        protected internal DRAROVEL_PvlMouseWheelEvent fget_OnMouseWheel() {
            return PlatformControl.fget_OnMouseWheel();
        }

        DRAROVEL_PvlMouseWheelEvent IGIS_PvlControl.fget_OnMouseWheel(
        ) {
            return fget_OnMouseWheel();
        }

        /// <summary>
        /// Setter for OnMouseWheel property.
        /// </summary>
        protected internal void fset_OnMouseWheel( DRAROVEL_PvlMouseWheelEvent _value ) {
            PlatformControl.fset_OnMouseWheel( _value );
        }

        void IGIS_PvlControl.fset_OnMouseWheel(
            DRAROVEL_PvlMouseWheelEvent _value
        ) {
            fset_OnMouseWheel( _value );
        }

        /// <summary>
        /// Getter for OnMouseEnter property.
        /// </summary>
        /// <returns>
        /// DRAROVEL_PvlEvent
        /// </returns>
        protected internal DRAROVEL_PvlEvent fget_OnMouseEnter() {
            return PlatformControl.fget_OnMouseEnter();
        }


        DRAROVEL_PvlEvent IGIS_PvlControl.fget_OnMouseEnter(
          ) {
            return fget_OnMouseEnter();
        }

        /// <summary>
        /// Setter for OnMouseEnter property.
        /// </summary>
        /// <param name="_value">
        /// DRAROVEL_PvlEvent
        /// </param>
        protected internal void fset_OnMouseEnter( DRAROVEL_PvlEvent _value ) {
             PlatformControl.fset_OnMouseEnter( _value );
        }


        void IGIS_PvlControl.fset_OnMouseEnter(
            DRAROVEL_PvlEvent _value
        ) {
            fset_OnMouseEnter( _value );
        }

        /// <summary>
        /// Getter for OnMouseLeave property.
        /// </summary>
        /// <returns>
        /// DRAROVEL_PvlEvent
        /// </returns>
        protected internal DRAROVEL_PvlEvent fget_OnMouseLeave() {
            return PlatformControl.fget_OnMouseLeave();
        }


        DRAROVEL_PvlEvent IGIS_PvlControl.fget_OnMouseLeave(
          ) {
            return fget_OnMouseLeave();
        }

        /// <summary>
        /// Setter for OnMouseLeave property.
        /// </summary>
        protected internal void fset_OnMouseLeave( DRAROVEL_PvlEvent _value ) {
            PlatformControl.fset_OnMouseLeave( _value );
        }

        void IGIS_PvlControl.fset_OnMouseLeave(
            DRAROVEL_PvlEvent _value
        ) {
            fset_OnMouseLeave( _value );
        }

        /// <summary>
        /// Getter for IsStyled property.
        /// </summary>
        /// <returns>
        /// bool
        /// </returns>
        protected internal virtual bool fget_IsStyled() {
            // Base controls report false; subclasses override this to report styling.
            return false;
        }

        /// <summary>
        /// Getter for IsStyled property.
        /// </summary>
        /// <returns>
        /// bool
        /// </returns>
        bool IGIS_PvlControl.fget_IsStyled() {
            return fget_IsStyled();
        }

        /// <summary>
        /// Getter for Anchors property.
        /// </summary>
        /// <returns>
        /// int
        /// </returns>
        protected internal int fget_Anchors() {
            return PlatformControl.fget_Anchors();
        }

        /// <summary>
        /// Getter for Anchors property.
        /// </summary>
        /// <returns>
        /// int
        /// </returns>
        int IGIS_PvlControl.fget_Anchors(
            ) {
            return fget_Anchors();
        }

        /// <summary>
        /// Setter for Anchors property.
        /// </summary>
        /// <param name="_value">
        /// int
        /// </param>
        protected internal void fset_Anchors( int _value ) {
             PlatformControl.fset_Anchors( _value );
        }


        void IGIS_PvlControl.fset_Anchors(
            int _value
        ) {
            fset_Anchors( _value );
        }

        /// <summary>
        /// Getter for Align property.
        /// </summary>
        /// <returns>
        /// DRAROVEL_PvlAlign
        /// </returns>
        protected internal DRAROVEL_PvlAlign fget_Align() {
            return PlatformControl.fget_Align();
        }


        DRAROVEL_PvlAlign IGIS_PvlControl.fget_Align(
          ) {
            return fget_Align();
        }

        /// <summary>
        /// Setter for Align property.
        /// </summary>
        /// <param name="_value">
        /// DRAROVEL_PvlAlign
        /// </param>
        protected internal void fset_Align( DRAROVEL_PvlAlign _value ) {
            PlatformControl.fset_Align( _value );
        }

        void IGIS_PvlControl.fset_Align(
            DRAROVEL_PvlAlign _value
        ) {
            fset_Align( _value );
        }


        /// <summary>
        /// Getter for Enabled property.
        /// </summary>
        /// <returns>
        /// bool
        /// </returns>
        protected internal bool fget_Enabled() {
            return bEnabled;
        }

        bool IGIS_PvlControl.fget_Enabled(
            ) {
            return fget_Enabled();
        }

        /// <summary>
        /// Setter for Enabled property.
        /// </summary>
        /// <param name="_value">
        /// bool
        /// </param>
        protected internal virtual void fset_Enabled( bool _value ) {
            // The logical flag is always stored, even when the native control is left untouched
            // below, so a later re-enable of the parent can read it.
            bEnabled = _value;
            var oParent = oContext.Parent;
            // While a parent control is disabled, the native control stays as it is; the child
            // only remembers the requested state.
            if( oParent is DRAROVEL_PvlControl && !( oParent as DRAROVEL_PvlControl ).fget_Enabled() )
                return;

            PlatformControl.fset_Enabled( _value );

            // Enabling passes on only to children whose own flag is true, so a child disabled on
            // its own stays disabled. Disabling passes on to every child whatever its flag.
            if( oOwnContext != null ) {
                if( _value ) {
                    if( oOwnContext.oList != null ) {
                        foreach( var oCtrl in oOwnContext.oList ) {
                            // Each entry is cast to DRAROVEL_PvlControl; an entry of another type
                            // gives null and throws on the flag access.
                            if( ( oCtrl as DRAROVEL_PvlControl ).bEnabled )
                                ( oCtrl as DRAROVEL_PvlControl ).PlatformControl.fset_Enabled( _value );
                        }
                    }
                }
                else {
                    if( oOwnContext.oList != null ) {
                        foreach( DRAROVEL_PvlBase oCtrl in oOwnContext.oList ) {
                            ( oCtrl as DRAROVEL_PvlControl ).PlatformControl.fset_Enabled( _value );
                        }
                    }
                }
            }
        }

        void IGIS_PvlControl.fset_Enabled(
            bool _value
        ) {
            fset_Enabled( _value );
        }

        /// <summary>
        /// Getter for Width property.
        /// </summary>
        /// <returns>
        /// int
        /// </returns>
        protected internal int fget_Width() {
            return PlatformControl.fget_Width();
        }

        int IGIS_PvlControl.fget_Width(
            ) {
            return fget_Width();
        }

        /// <summary>
        /// Setter for Width property.
        /// </summary>
        /// <param name="_value">
        /// int
        /// </param>
        protected internal void fset_Width( int _value ) {
            PlatformControl.fset_Width( _value );
        }

        void IGIS_PvlControl.fset_Width(
            int _value
        ) {
            fset_Width( _value );
        }

        /// <summary>
        /// Getter for Height property.
        /// </summary>
        /// <returns>
        /// int
        /// </returns>
        protected internal int fget_Height() {
            return PlatformControl.fget_Height();
        }

        int IGIS_PvlControl.fget_Height(
           ) {
            return fget_Height();
        }

        /// <summary>
        /// Setter for Height property.
        /// </summary>
        /// <param name="_value">
        /// int
        /// </param>
        protected internal void fset_Height( int _value ) {
            PlatformControl.fset_Height( _value );
        }


        void IGIS_PvlControl.fset_Height(
            int _value
        ) {
            fset_Height( _value );
        }

        /// <summary>
        /// Getter for Left property.
        /// </summary>
        /// <returns>
        /// int
        /// </returns>
        protected internal int fget_Left() {
            return PlatformControl.fget_Left();
        }


        int IGIS_PvlControl.fget_Left(
          ) {
            return fget_Left();
        }

        /// <summary>
        /// Setter for Left property.
        /// </summary>
        /// <param name="_value">
        /// int
        /// </param>
        protected internal void fset_Left( int _value ) {
            PlatformControl.fset_Left( _value );
        }


        void IGIS_PvlControl.fset_Left(
            int _value
        ) {
            fset_Left( _value );
        }

        /// <summary>
        /// Getter for Top property.
        /// </summary>
        /// <returns>
        /// int
        /// </returns>
        protected internal int fget_Top() {
            return PlatformControl.fget_Top();
        }

        int IGIS_PvlControl.fget_Top(
            ) {
            return fget_Top();
        }

        /// <summary>
        /// Setter for Top property.
        /// </summary>
        /// <param name="_value">
        /// int
        /// </param>
        protected internal void fset_Top( int _value ) {
             PlatformControl.fset_Top( _value );
        }

        void IGIS_PvlControl.fset_Top(
          int _value
          ) {
            fset_Top( _value );
        }

        /// <summary>
        /// Getter for TabOrder property.
        /// </summary>
        /// <returns>
        /// int
        /// </returns>
        protected internal int fget_TabOrder() {
            return PlatformControl.fget_TabOrder();
        }


        int IGIS_PvlControl.fget_TabOrder(
            ) {
            return fget_TabOrder();
        }

        /// <summary>
        /// Setter for TabOrder property.
        /// </summary>
        /// <param name="_value">
        /// int
        /// </param>
        protected internal void fset_TabOrder( int _value ) {
             PlatformControl.fset_TabOrder( _value );
        }

        void IGIS_PvlControl.fset_TabOrder(
            int _value
        ) {
            fset_TabOrder( _value );
        }

        /// <summary>
        /// Getter for Visible property.
        /// </summary>
        /// <returns>
        /// bool
        /// </returns>
        protected internal bool fget_Visible() {
            return bVisible;
        }


        bool IGIS_PvlControl.fget_Visible(
            ) {
            return fget_Visible();
        }

        /// <summary>
        /// Setter for Visible property.
        /// </summary>
        /// <param name="_value">
        /// bool
        /// </param>
        protected internal void fset_Visible( bool _value ) {
            // The native control is updated before the flag; Place reads this flag when stacking
            // below a sibling.
            PlatformControl.fset_Visible( _value );
            bVisible = _value;
        }

        void IGIS_PvlControl.fset_Visible(
            bool _value
        ) {
            fset_Visible( _value );
        }

        /// <summary>
        /// Getter for Hint property.
        /// </summary>
        /// <returns>
        /// string
        /// </returns>
        protected internal string fget_Hint() {
            return PlatformControl.fget_Hint();
        }


        string IGIS_PvlControl.fget_Hint(
          ) {
            return fget_Hint();
        }

        /// <summary>
        /// Setter for Hint property.
        /// </summary>
        /// <param name="_value">
        /// string
        /// </param>
        protected internal void fset_Hint( string _value ) {
            PlatformControl.fset_Hint( _value );
        }

        void IGIS_PvlControl.fset_Hint(
            string _value
        ) {
            fset_Hint( _value );
        }

        /// <summary>
        /// Locate and size the control on the screen
        /// </summary>
        /// <param name="_xsibling">
        /// Reference control
        /// </param>
        /// <param name="_xdistance">
        /// Horizontal distance from the origin. If negative distance will be
        ///  measured from the right side of the reference control (for
        ///  right to left positioning distance will be negated).
        /// </param>
        /// <param name="_ysibling">
        /// Reference control
        /// </param>
        /// <param name="_ydistance">
        ///  Vertical dintance from the origin. If set to -1 (and ref control
        ///  is not null) it will location of the output control will be
        ///  calculated from the middle of the reference control.
        ///  If is 0 (and ref control not null) the output control will
        ///  be placed one step below the reference one. If different
        ///  from zero distance will be measured from the ref control
        ///  (from the top side) down.
        /// </param>
        /// <param name="_width">
        ///  Output width. Negative will be measured from reference control
        ///  origin (or from the window right side if no reference is set).
        /// </param>
        /// <param name="_height">
        /// Output height base on.
        /// </param>
         public virtual void Place(
            int                _width,
            int                _height,
            DRAROVEL_PvlControl    _xsibling,
            int                _xdistance,
            DRAROVEL_PvlControl    _ysibling,
            int                _ydistance
            ) {
            // Places the control against a reference control or the client area. Sizes are applied
            // first because every position below reads Width and Height.
            var c = this;

            // Refreshes the context first so ClientWidth and sibling metrics read below are
            // current.
            c.Context.Refresh();
            // Zero or negative sizes leave the current size; a negative width is used later as a
            // right-side offset.
            if( _width > 0 ) c.Width = _width;
            if( _height > 0 ) c.Height = _height;

            // -1 centres the control vertically on the sibling. This branch does not check for
            // null, so a null _ysibling throws here. Example: sibling Top 100, Height 30, control
            // Height 20 gives Top 100 - (20-30)/2 = 105.
            if( _ydistance == -1 ) {
                c.Top = _ysibling.Top - ( c.Height - _ysibling.Height ) / 2 ;
            }
            else if( _ysibling != null ) {
                // Otherwise the distance is counted from the sibling's bottom edge, e.g. Top 10 +
                // Height 20 + 5 = 35.
                c.Top = _ysibling.Top + _ysibling.Height + _ydistance;
            }
            else {
                c.Top = _ydistance;
            }

            // A zero distance below a sibling overrides the result above. A visible sibling gets
            // the context's VSpace gap; a hidden sibling gives up its slot, so this control takes
            // its Top.
            if ( ( _ysibling != null ) && ( _ydistance == 0 ) ) {
                if ( _ysibling.bVisible )
                    c.Top = _ysibling.Top + _ysibling.Height + oContext.VSpace;
                else
                    c.Top = _ysibling.Top;
            }

            if( !c.Context.RightToLeft ) {
                // Left-to-right, a negative distance right-aligns: against the sibling's left
                // edge, or against the client's right edge. Example: ClientWidth 400, Width 100,
                // distance -10 gives Left 290.
                if( _xdistance < 0 ) {
                    if( _xsibling != null ) {
                        c.Left = _xsibling.Left - c.Width + _xdistance;
                    } else {
                        c.Left = ( c.Context.ClientWidth() - c.Width + _xdistance );
                    }
                } else {
                    if( _xsibling != null ) {
                        c.Left = _xsibling.Left + _xsibling.Width + _xdistance;
                    } else {
                        c.Left = _xdistance;
                    }
                    // A negative width stretches the control to the client's right edge minus
                    // |_width|, computed after Left is known. Example: ClientWidth 400, Left 50,
                    // width -10 gives Width 340.
                    if( _width < 0 ) {
                        c.Width = ( c.Context.ClientWidth() - c.Left + _width );
                    }
                }
            }
            else {
                // Right-to-left with neither distance nor sibling: the control sits flush against
                // the client's right edge.
                if( ( _xdistance == 0 ) && ( null ==_xsibling ) ) {
                    c.Left = ( c.Context.ClientWidth() - c.Width - _xdistance );
                } else if ( _xdistance < 0 ) {
                    // Right-to-left, a negative distance means measuring from the left, so the
                    // sign is flipped: just right of the sibling, or |distance| from the client's
                    // left edge.
                    if( _xsibling != null ) {
                        c.Left = _xsibling.Left + _xsibling.Width - _xdistance;
                    } else {
                        c.Left = -_xdistance;
                    }
                } else {
                    if( _xsibling != null ) {
                        // A negative width here is a fixed Left of |_width|, and the width fills
                        // up to the sibling's left edge minus the distance. Example: width -20,
                        // sibling Left 200, distance 5 gives Left 20, Width 175.
                        if( _width < 0 ) {
                            c.Left = -_width;
                            c.Width = _xsibling.Left - c.Left - _xdistance;
                        } else {
                            c.Left = _xsibling.Left - c.Width - _xdistance;
                        }
                    } else {
                        if( _width < 0 ) {
                            c.Left = -_width;
                            c.Width = ( c.Context.ClientWidth() - c.Left - _xdistance );
                        } else {
                            // Inside a group box, no HMargin is taken off the right edge;
                            // elsewhere the context's HMargin is subtracted as well.
                            if( c.Context.Parent is DRAROVEL_PvlGroupBox ) {
                                c.Left = c.Context.ClientWidth() - c.Width - _xdistance;
                            }
                            else {
                                c.Left = c.Context.ClientWidth() - c.Width - _xdistance - c.Context.HMargin;
                            }
                         }
                    }
                }
            }

        }

        /// <summary>
        /// Sets focus onto a control.
        /// </summary>
        public virtual void SetFocus(  ) {
        }

        /// <summary>
        /// Redrawn the whole control.
        /// </summary>
        public virtual void DoRedraw(
            ) {
            var c = this;

            // Refresh runs before the null check, so the context refreshes even when no native
            // control exists yet.
            c.Context.Refresh();

            if( PlatformControl == null ) return;
            PlatformControl.DoRedraw();
        }

        /// <summary>
        /// Process all messages in the queue.
        /// </summary>
        public void ProcessMessages(
            ) {
            PlatformControl.ProcessMessages();
        }

        /// <summary>
        /// Context of Control.
        /// </summary>
        public DRAROVEL_PvlContext Context {
            get {
                return fget_Context();
            }
            set {
                fset_Context( value );
            }
        }

        /// <summary>
        /// Control is styled.
        /// </summary>
        public bool IsStyled {
            get {
                return fget_IsStyled();
            }
        }

        /// <summary>
        /// Sets dock mode for the control.
        /// </summary>
        public int Anchors {
            get {
                return fget_Anchors();
            }
            set {
                fset_Anchors( value );
            }
        }

        /// <summary>
        /// Align control in the parent window.
        /// </summary>
        public DRAROVEL_PvlAlign Align {
            get {
                return fget_Align();
            }
            set {
                fset_Align( value );
            }
        }

        /// <summary>
        /// Control enabled flag.
        /// </summary>
        public bool Enabled {
            get {
                return fget_Enabled();
            }
            set {
                fset_Enabled( value );
            }
        }

        /// <summary>
        /// Control width (in pixels);
        /// </summary>
        public int Width {
            get {
                return fget_Width();
            }
            set {
                fset_Width( value );
            }
        }

        /// <summary>
        /// Control height (in pixels);
        /// </summary>
        public int Height {
            get {
                return fget_Height();
            }
            set {
                fset_Height( value );
            }
        }

        /// <summary>
        /// Control left position (in pixels);
        /// </summary>
        public int Left {
            get {
                return fget_Left();
            }
            set {
                fset_Left( value );
            }
        }

        /// <summary>
        /// Control top position (in pixels);
        /// </summary>
        public int Top {
            get {
                return fget_Top();
            }
            set {
                fset_Top( value );
            }
        }

        /// <summary>
        /// Tab position within parent container.
        /// </summary>
        public int TabOrder {
            get {
                return fget_TabOrder();
            }
            set {
                fset_TabOrder( value );
            }
        }

        /// <summary>
        /// Control visibility flag.
        /// </summary>
        public bool Visible {
            get {
                return fget_Visible();
            }
            set {
                fset_Visible( value );
            }
        }

        /// <summary>
        /// Control hint;
        /// </summary>
        public string Hint {
            get {
                return fget_Hint();
            }
            set {
                fset_Hint( value );
            }
        }

        /// <summary>
        /// Event fire when mouse click on the control.
        /// </summary>
        public DRAROVEL_PvlEvent OnClick {
            get {
                return fget_OnClick();
            }
            set {
                fset_OnClick( value );
            }
        }

        /// <summary>
        /// Event fire when mouse double click on the control.
        /// </summary>
        public DRAROVEL_PvlEvent OnDblClick {
            get {
                return fget_OnDblClick();
            }
            set {
                fset_OnDblClick( value );
            }
        }

        /// <summary>
        /// Event fire when mouse (any button) has been pressed on.
        /// </summary>
        public DRAROVEL_PvlMouseEvent OnMouseDown {
            get {
                return fget_OnMouseDown();
            }
            set {
                fset_OnMouseDown( value );
            }
        }

        /// <summary>
        /// Event fire when mouse is moving over the control.
        /// </summary>
        public DRAROVEL_PvlMouseMoveEvent OnMouseMove {
            get {
                return fget_OnMouseMove();
            }
            set {
                fset_OnMouseMove( value );
            }
        }

        /// <summary>
        /// Event fire when mouse (any button) has been held up.
        /// </summary>
        public DRAROVEL_PvlMouseEvent OnMouseUp {
            get {
                return fget_OnMouseUp();
            }
            set {
                fset_OnMouseUp( value );
            }
        }

        /// <summary>
        /// Event fire when mouse wheel changes.
        /// </summary>
        public DRAROVEL_PvlMouseWheelEvent OnMouseWheel {
            get {
                return fget_OnMouseWheel();
            }
            set {
                fset_OnMouseWheel( value );
            }
        }

        /// <summary>
        /// Event fire when mouse cursor enters the control area.
        /// </summary>
        public DRAROVEL_PvlEvent OnMouseEnter {
            get {
                return fget_OnMouseEnter();
            }
            set {
                fset_OnMouseEnter( value );
            }
        }

        /// <summary>
        /// Event fire when mouse cursor leaves the control area.
        /// </summary>
        public DRAROVEL_PvlEvent OnMouseLeave {
            get {
                return fget_OnMouseLeave();
            }
            set {
                fset_OnMouseLeave( value );
            }
        }
        /// <summary>
        /// Each subclass overrides this to return its own metaclass singleton, so callers can get
        /// the runtime type and create instances without reflection.
        /// </summary>
        public virtual DRAROVEL_PvlControl.MetaClass GetMetaClass() {
            return DRAROVEL_PvlControl.MetaClass.Instance;
        }
        public class MetaClass {
            public static readonly DRAROVEL_PvlControl.MetaClass Instance;
            protected internal MetaClass() {
            }
            static MetaClass() {
                Instance = new DRAROVEL_PvlControl.MetaClass();
            }
            public virtual System.Type ActualType() {
                return typeof( DRAROVEL_PvlControl );
            }
            /// <summary>
            /// Lets a metaclass be used wherever a System.Type is expected; the result is the type
            /// returned by ActualType.
            /// </summary>
            public static implicit operator System.Type( DRAROVEL_PvlControl.MetaClass aInst ) {
                return aInst.ActualType();
            }
            /// <summary>
            /// Always creates a base DRAROVEL_PvlControl; subclasses hide this with new, so the
            /// instance built depends on the static type of the metaclass reference.
            /// </summary>
            public object @new( DRAROVEL_PvlContext _context ) {
                return new DRAROVEL_PvlControl( _context );
            }
        }
    }

    /// <summary>
    /// Basic button class.
    /// </summary>
    public class DRAROVEL_PvlButton : DRAROVEL_PvlControl, IGIS_PvlButton {
        protected internal override void doCreate( DRAROVEL_PvlContext _context ) {
            // The native control is looked up on the platform by the name "Button";
            // PlatformControl casts oPlatform to IGIS_PvlButton.
            oPlatform = _context.oPlatform.CreateObject( this, "Button" );
        }

        protected internal override void initControl(
           ) {
            var c = this;

             base.initControl();
             // A caption equal to the class name is set as a placeholder until the caller assigns
             // one.
             c.Caption = "DRAROVEL_PvlButton";
        }

        internal IGIS_PvlButton getPlatformButton() {
            // A direct cast: if the platform returns an object that does not implement
            // IGIS_PvlButton, this throws InvalidCastException.
            return ( IGIS_PvlButton )oPlatform;
        }

        internal new IGIS_PvlButton PlatformControl {
            get {
                var c = this;
                return c.getPlatformButton();
            }
        }

        internal virtual string fget_Caption() {
            return PlatformControl.fget_Caption();
        }

        string IGIS_PvlButton.fget_Caption(
          ) {
            return fget_Caption();
        }

        internal virtual void fset_Caption( string _value ) {
            PlatformControl.fset_Caption( _value );
        }

        void IGIS_PvlButton.fset_Caption(
            string _value
            ) {
            fset_Caption( _value );
        }

        internal virtual bool fget_Default() {
            return PlatformControl.fget_Default();
        }

        bool IGIS_PvlButton.fget_Default(
           ) {
            return fget_Default();
        }

        internal virtual void fset_Default( bool _value ) {
            PlatformControl.fset_Default( _value );
        }

        void IGIS_PvlButton.fset_Default(
            bool _value
            ) {
            fset_Default( _value );
        }

        /// <summary>
        /// Label text.
        /// </summary>
        public string Caption {
            get {
                return fget_Caption();
            }
            set {
                fset_Caption( value );
            }
        }

        /// <summary>
        /// Default flag.
        /// </summary>
        public bool Default {
            get {
                return fget_Default();
            }
            set {
                fset_Default( value );
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_context">
        /// context class
        /// </param>
        public DRAROVEL_PvlButton( DRAROVEL_PvlContext _context )
            : base( _context ) {
        }

        public override DRAROVEL_PvlControl.MetaClass GetMetaClass() {
            return DRAROVEL_PvlButton.MetaClass.Instance;
        }
        public new class MetaClass : DRAROVEL_PvlControl.MetaClass {
            public static readonly new DRAROVEL_PvlButton.MetaClass Instance;

            protected internal MetaClass() {
            }

            static MetaClass() {
                Instance = new DRAROVEL_PvlButton.MetaClass();
            }

            public override System.Type ActualType() {
                return typeof( DRAROVEL_PvlButton );
            }

            public new object @new( DRAROVEL_PvlContext _context ) {
                return new DRAROVEL_PvlButton( _context );
            }
        }
    }
}
