//*****************************************************************************
//! \file LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes.cs
//! \brief WinForms attributes control: the parent of the T_ScrollBox that
//!        shows the fields of a shape. Written from the scroll box, which reads
//!        the settings below and hands the events of its editors on to it.
//*****************************************************************************

namespace LorlaRel.RENNORIX.WinForms
{
    using System ;
    using System.ComponentModel ;
    using System.Windows.Forms ;
    using LorlaRel.RENNORIX ;

    /// <summary>
    ///   Visual control for displaying and editing the attributes of a shape.
    /// </summary>
    [Description( "Visual control for displaying and editing shape attributes." )]
    [ToolboxItem( true )]
    public class DRAROVEL_ControlAttributes : Panel
    {
        internal bool                bReadOnly ;
        internal bool                bAllowRestructure ;
        internal bool                bIgnoreFldxDefinition ;
        internal bool                bShowVirtualFields ;
        internal int                 iFieldNameColumnWidth ;
        internal DRAROVEL_LayoutType eLayoutType ;
        internal DRAROVEL_CSUnits    oUnits ;
        internal object              oEventSource ;
        internal bool                bChanged ;

        /// <summary>
        ///   Create the control.
        /// </summary>
        public DRAROVEL_ControlAttributes()
            : base()
        {
            bReadOnly             = false ;
            bAllowRestructure     = true ;
            bIgnoreFldxDefinition = false ;
            bShowVirtualFields    = true ;
            iFieldNameColumnWidth = 80 ;
            eLayoutType           = DRAROVEL_LayoutType.TwoColumns ;
            oUnits                = null ;
            oEventSource          = null ;
            bChanged              = false ;
        }

        #region Properties

        /// <summary>
        ///   If true, values can't be edited.
        /// </summary>
        [DefaultValue( false )]
        public bool ReadOnly
        {
            get { return bReadOnly ; }
            set { bReadOnly = value ; }
        }

        /// <summary>
        ///   If true, fields can be added, modified and deleted from the popup menu.
        /// </summary>
        [DefaultValue( true )]
        public bool AllowRestructure
        {
            get { return bAllowRestructure ; }
            set { bAllowRestructure = value ; }
        }

        /// <summary>
        ///   If true, the field rules (FLDX definition) are not used.
        /// </summary>
        [DefaultValue( false )]
        public bool IgnoreFldxDefinition
        {
            get { return bIgnoreFldxDefinition ; }
            set { bIgnoreFldxDefinition = value ; }
        }

        /// <summary>
        ///   If true, the virtual fields (GIS_AREA, GIS_LENGTH) are shown.
        /// </summary>
        [DefaultValue( true )]
        public bool ShowVirtualFields
        {
            get { return bShowVirtualFields ; }
            set { bShowVirtualFields = value ; }
        }

        /// <summary>
        ///   Width of the field name column.
        /// </summary>
        [DefaultValue( 80 )]
        public int FieldNameColumnWidth
        {
            get { return iFieldNameColumnWidth ; }
            set { iFieldNameColumnWidth = value ; }
        }

        /// <summary>
        ///   Layout of the names and values.
        /// </summary>
        [DefaultValue( typeof( DRAROVEL_LayoutType ), "TwoColumns" )]
        public DRAROVEL_LayoutType LayoutType
        {
            get { return eLayoutType ; }
            set { eLayoutType = value ; }
        }

        /// <summary>
        ///   Units in which lengths and areas are shown.
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public DRAROVEL_CSUnits Units
        {
            get { return oUnits ; }
            set { oUnits = value ; }
        }

        /// <summary>
        ///   Editor that raised the last transferred event.
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public object EventSourceControl
        {
            get { return oEventSource ; }
        }

        #endregion Properties

        #region Internal

        /// <summary>
        ///   An editor got the focus: it is scrolled into view.
        /// </summary>
        internal void doControlEnter( object _sender, EventArgs _e )
        {
            Control ctl = _sender as Control ;
            Control box ;

            if ( ctl == null )
                return ;

            box = ctl.Parent ;
            while ( ( box != null ) && !( box is ScrollableControl && ( box as ScrollableControl ).AutoScroll ) )
                box = box.Parent ;

            if ( box != null )
                ( box as ScrollableControl ).ScrollControlIntoView( ctl ) ;
        }

        /// <summary>
        ///   The value of an editor changed: the shown values differ from the shape.
        /// </summary>
        internal void doValueChanged( object _sender, EventArgs _e )
        {
            bChanged = true ;
        }

        /// <summary>
        ///   Raise an event of an editor as an event of this control; the editor becomes the
        ///   EventSourceControl. Mouse positions are given in this control's coordinates.
        /// </summary>
        internal void raiseEvent( object _sender, DRAROVEL_TransferredEventType _type, EventArgs _e )
        {
            MouseEventArgs me ;

            oEventSource = _sender ;

            me = _e as MouseEventArgs ;
            if ( ( me != null ) && ( _sender is Control ) ) {
                System.Drawing.Point pt = PointToClient( ( _sender as Control ).PointToScreen( me.Location ) ) ;
                me = new MouseEventArgs( me.Button, me.Clicks, pt.X, pt.Y, me.Delta ) ;
            }

            switch ( _type ) {
                case DRAROVEL_TransferredEventType.Click       : OnClick( _e ) ;                         break ;
                case DRAROVEL_TransferredEventType.DoubleClick : OnDoubleClick( _e ) ;                   break ;
                case DRAROVEL_TransferredEventType.MouseDown   : OnMouseDown( me ) ;                     break ;
                case DRAROVEL_TransferredEventType.MouseMove   : OnMouseMove( me ) ;                     break ;
                case DRAROVEL_TransferredEventType.MouseUp     : OnMouseUp( me ) ;                       break ;
                case DRAROVEL_TransferredEventType.KeyDown     : OnKeyDown( _e as KeyEventArgs ) ;       break ;
                case DRAROVEL_TransferredEventType.KeyPress    : OnKeyPress( _e as KeyPressEventArgs ) ; break ;
                case DRAROVEL_TransferredEventType.KeyUp       : OnKeyUp( _e as KeyEventArgs ) ;         break ;
            }
        }

        #endregion Internal
    }
}
