/*
 * Wraps a platform panel created under the name "Panel" and adds a layout routine. It also builds
 * a child context for itself on first request. Place sizes the panel, then sets Top and Left from
 * an optional sibling control, the distances passed in and the context's client width. It mirrors
 * the horizontal rules when the context is right to left. Scrollable, Border and
 * RemoveAllComponents forward to the platform panel through PlatformControl.
 */
using System;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    ///   Basic structure for all controls on viewers.
    /// </summary>
    public class DRAROVEL_PvlPanel
        : DRAROVEL_PvlControl
        , IGIS_PvlPanel
    {

        #region IGIS_PvlControl impl
        protected internal override void doCreate(DRAROVEL_PvlContext _context) { // override
            // Cleared so fget_Context builds the child context lazily on first use.
            oOwnContext = null;
            oPlatform = _context.oPlatform.CreateObject( this, "Panel" );

        }

        protected internal override void doDestroy()   {

            // Frees the panel's own context before base cleanup releases the platform object.
            object obj = oOwnContext ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            oOwnContext = (DRAROVEL_PvlContext)obj ;

            base.doDestroy();
        }

        /// <summary>
        ///   Place the panel.
        /// </summary>
        /// <param name="_width">
        ///   Control width. If (&lt;1) width will inherit from context (remained 
        ///   empty space)
        ///</param>
        /// <param name="_height">
        ///   Control height. 
        ///</param>
        /// <param name="_xsibling">
        ///   Helper object to calculate horizontal position.
        ///</param>
        /// <param name="_xdistance">
        ///   Distance to helper object.
        ///</param>
        /// <param name="_ysibling">
        ///   Helper object to calculate vertical position.
        ///</param>
        /// <param name="_ydistance">
        ///   Distance to helper object.
        ///</param>
        public override  void Place(
            int _width,
            int _height,
            DRAROVEL_PvlControl _xsibling,
            int _xdistance,
            DRAROVEL_PvlControl _ysibling,
            int _ydistance
            )
        {
            // The context is refreshed first so that ClientWidth reads current values in the steps
            // below.
            oContext.Refresh() ;

            // Zero or negative sizes keep the current size; a negative _width is used further down
            // as a margin from the far edge.
            if (_width > 0) {
                Width = _width;
            }

            if (_height > 0)
                Height = _height;

            // A _ydistance of -1 centres the panel on _ysibling, which must not be null: sibling
            // Top 10, Height 20, panel Height 30 gives Top 10 - (30 - 20) / 2 = 5.
            if (_ydistance == -1) {
                Top = _ysibling.Top - (Height - _ysibling.Height) / 2;
            } else if ( object.ReferenceEquals( _ysibling, null ) ) {
                Top = _ydistance;
            } else {
                // Places the top edge _ydistance below the sibling's bottom edge.
                Top = _ysibling.Top + _ysibling.Height + _ydistance;
            }

            // A zero distance with a sibling overrides the result above: if the sibling is
            // visible, the gap becomes the context's VSpace (Top 10, Height 20, VSpace 5 gives
            // 35); if it is hidden, the panel takes the sibling's Top.
            if (( !object.ReferenceEquals( _ysibling, null ) &&  ( _ydistance  == 0 ))) {
                if (_ysibling.bVisible) {
                    Top = _ysibling.Top + _ysibling.Height + oContext.VSpace;
                } else {
                    Top = _ysibling.Top;
                }
            }

            if (!Context.RightToLeft) {
                // A negative distance anchors the right edge: left of the sibling, or from the
                // client's right edge (ClientWidth 200, Width 50, _xdistance -8 gives Left 142).
                if (_xdistance < 0) {
                    if (!object.ReferenceEquals( _xsibling, null )) {
                            Left = _xsibling.Left - Width + _xdistance;
                    } else {
                        Left = oContext.ClientWidth() - Width + _xdistance;
                    }
                } else {
                    if (!object.ReferenceEquals( _xsibling, null )) {
                        Left = _xsibling.Left + _xsibling.Width + _xdistance;
                    } else {
                        Left = _xdistance;
                    }

                    // A negative width stretches the panel to the client's right edge, less
                    // -_width: ClientWidth 200, Left 20, _width -10 gives Width 170.
                    if (_width < 0) {
                        Width = oContext.ClientWidth() - Left + _width;
                    }
                }
            } else  {

                // Right to left mirrors the rules: a negative distance puts the panel |_xdistance|
                // past the sibling's right edge, or that far from the client's left edge.
                if (_xdistance < 0) {
                    if (!object.ReferenceEquals( _xsibling, null )) {
                        Left = _xsibling.Left + _xsibling.Width - _xdistance;
                    } else {
                        Left = -_xdistance;
                    }
                } else  {
                    if (!object.ReferenceEquals( _xsibling, null )) {
                        // A negative width starts the panel at -_width and fills up to _xdistance
                        // before the sibling: _width -10, sibling Left 150, _xdistance 5 gives
                        // Left 10, Width 135.
                        if (_width < 0) {
                            Left = -_width;
                            Width = _xsibling.Left - Left - _xdistance;
                        } else {
                            Left = _xsibling.Left - Width - _xdistance;
                        }
                    } else  {
                        if (_width < 0) {
                            Left = -_width;
                            Width = oContext.ClientWidth() - Left - _xdistance;
                        } else  {
                            // With no sibling the panel is right-aligned, and HMargin is also
                            // taken off: ClientWidth 200, Width 50, _xdistance 5, HMargin 8 gives
                            // Left 137.
                            Left = oContext.ClientWidth() - Width - _xdistance - Context.HMargin;
                        }
                    }

                }
            }
        }

        internal new IGIS_PvlPanel PlatformControl {
          get { return (IGIS_PvlPanel)oPlatform ; }
        }

        /// <summary>
        /// The first call creates a context whose owner is this panel and whose parent is the
        /// inherited context; later calls return that same object until doDestroy frees it.
        /// </summary>
        protected internal override DRAROVEL_PvlContext fget_Context() {
            if (oOwnContext == null) {
                oOwnContext = new DRAROVEL_PvlContext(this, base.fget_Context());
            }
            return oOwnContext;
        }
        #endregion

        #region IGIS_PvlPanel impl

        /// <summary>
        ///   Scrollable.
        /// </summary>
        protected internal virtual bool fget_Scrollable() {
          return PlatformControl.fget_Scrollable();
        }

        bool IGIS_PvlPanel.fget_Scrollable() {
          return fget_Scrollable();
        }

        /// <summary>
        ///   Scrollable.
        /// </summary>
        protected internal virtual void fset_Scrollable( bool _value ) {
          PlatformControl.fset_Scrollable( _value );
        }

        void IGIS_PvlPanel.fset_Scrollable( bool _value ) {
          fset_Scrollable( _value );
        }

        /// <summary>
        ///   Remove border.
        /// </summary>
        protected internal bool fget_Border() {
          return PlatformControl.fget_Border();
        }

        bool IGIS_PvlPanel.fget_Border() {
          return fget_Border();
        }

        /// <summary>
        ///   Remove border.
        /// </summary>
        protected internal void fset_Border( bool _value ) {
          PlatformControl.fset_Border( _value );
        }

        void IGIS_PvlPanel.fset_Border( bool _value ) {
          fset_Border( _value );
        }
        #endregion

        /// <summary>
        ///   Remove all the components in the panel.
        /// </summary>
        public void RemoveAllComponents() {
            PlatformControl.RemoveAllComponents();
        }

        /// <summary>
        ///   Scrollable.
        /// </summary>
        public bool Scrollable
        {
            get { return fget_Scrollable(); }
            set { fset_Scrollable( value ); }
        }

        /// <summary>
        ///   Remove border.
        /// </summary>
        public bool Border
        {
            get { return fget_Border(); }
            set { fset_Border( value ); }
        }

        #region Constructors

        /// <summary>
        ///  Constructor.
        /// </summary>
        public DRAROVEL_PvlPanel(
           DRAROVEL_PvlContext _context
        )
          : base( _context )
        {
        }
        #endregion Constructors
        #region MetaClass
        public override DRAROVEL_PvlControl.MetaClass GetMetaClass() {return MetaClass.Instance;}
        public new class MetaClass : DRAROVEL_PvlControl.MetaClass
        {

                

            public new static readonly MetaClass Instance;
            protected internal MetaClass() : base()
            {
            }

                    

            static MetaClass()
            {
                Instance = new MetaClass();
            }
                    
            /// <summary>
            ///   Actual type of the class.
            /// </summary>
            /// <returns>
            ///   Actual type.
            /// </returns>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_PvlPanel);
            }
                    public object @new(DRAROVEL_PvlContext _context){return new DRAROVEL_PvlPanel(_context);}
        }
        #endregion MetaClass

    }
}
