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
        internal bool                bAllowNull ;
        internal bool                bShowBtnOk ;
        internal bool                bShowBtnCancel ;
        internal bool                bRightToLeftFromTranslation ;
        internal T_ScrollBox         oScrollBox ;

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
            bAllowNull            = true ;
            bShowBtnOk            = false ;
            bShowBtnCancel        = false ;
            bRightToLeftFromTranslation = false ;
            oScrollBox            = null ;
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

        /// <summary>
        ///   If true, a field may be left empty (NULL) when the changes are saved.
        /// </summary>
        [DefaultValue( true )]
        public bool AllowNull
        {
            get { return bAllowNull ; }
            set { bAllowNull = value ; }
        }

        /// <summary>
        ///   If true, an OK button is shown.
        /// </summary>
        [DefaultValue( false )]
        public bool ShowBtnOk
        {
            get { return bShowBtnOk ; }
            set { bShowBtnOk = value ; }
        }

        /// <summary>
        ///   If true, a Cancel button is shown.
        /// </summary>
        [DefaultValue( false )]
        public bool ShowBtnCancel
        {
            get { return bShowBtnCancel ; }
            set { bShowBtnCancel = value ; }
        }

        /// <summary>
        ///   EPSG code of the units in which lengths and areas are shown (0 if none).
        /// </summary>
        [DefaultValue( 0 )]
        public int UnitsEPSG
        {
            get { return oUnits == null ? 0 : oUnits.EPSG ; }
            set { oUnits = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG( value ) ; }
        }

        /// <summary>
        ///   If true, RightToLeft follows the bidi state of the current translation.
        ///   Turning it off leaves RightToLeft as it is.
        /// </summary>
        [DefaultValue( false )]
        public bool RightToLeftFromTranslation
        {
            get { return bRightToLeftFromTranslation ; }
            set {
                if ( value == bRightToLeftFromTranslation )
                    return ;
                bRightToLeftFromTranslation = value ;
                if ( bRightToLeftFromTranslation )
                    RightToLeft = LorlaRel.RENNORIX.__Global._rsbidi() ? RightToLeft.Yes : RightToLeft.No ;
            }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        ///   Display an empty attribute editor.
        /// </summary>
        public void Clear()
        {
            if ( oScrollBox != null ) {
                oScrollBox.ClearFields() ;
                oScrollBox.ResetViewer() ;
            }
            bChanged = false ;
        }

        /// <summary>
        ///   Display the attributes of a new shape of the proper layer type.
        /// </summary>
        public void NewShape( DRAROVEL_Shape _shape )
        {
            ShowShape( _shape ) ;
        }

        /// <summary>
        ///   Display the attributes of a shape (editable unless ReadOnly).
        /// </summary>
        public void ShowShape( DRAROVEL_Shape _shape )
        {
            Clear() ;
            if ( ( _shape == null ) || ( _shape.Layer == null ) )
                return ;

            prepareScrollBox() ;
            if ( bReadOnly )
                oScrollBox.InitiateFieldsForViewing( _shape.Layer, _shape, 1 ) ;
            else
                oScrollBox.InitiateFieldsForEditing( _shape.Layer, _shape, 1 ) ;
            oScrollBox.CancelChanges() ;
            oScrollBox.UpdateLayout() ;
            bChanged = false ;
        }

        /// <summary>
        ///   Display the selected shapes of a layer: one selected shape is shown, several give
        ///   the statistics of the selection.
        /// </summary>
        public void ShowSelected( DRAROVEL_LayerVector _layer )
        {
            Clear() ;
            if ( ( _layer == null ) || ( _layer.SelectedList.Count == 0 ) )
                return ;

            if ( _layer.SelectedList.Count == 1 ) {
                ShowShape( _layer.GetShape( _layer.SelectedList[ 0 ] ) ) ;
                return ;
            }

            prepareScrollBox() ;
            oScrollBox.InitiateStatistics( _layer, true ) ;
            oScrollBox.UpdateLayout() ;
        }

        /// <summary>
        ///   Cancel all changes made in the attributes.
        /// </summary>
        public void CancelChanges()
        {
            if ( oScrollBox != null )
                oScrollBox.CancelChanges() ;
            bChanged = false ;
        }

        /// <summary>
        ///   Save the changes made in the attribute values since the last ShowShape.
        /// </summary>
        /// <returns>
        ///   true if the values passed validation; otherwise false
        /// </returns>
        public bool SaveChanges()
        {
            String msg = "" ;

            if ( ( oScrollBox == null ) || ( oScrollBox.Shape == null ) || bReadOnly )
                return true ;

            if ( !oScrollBox.validateFields( ref msg ) ) {
                MessageBox.Show( msg ) ;
                return false ;
            }
            oScrollBox.UpdateLayer() ;
            bChanged = false ;
            return true ;
        }

        /// <summary>
        ///   Copy the shown names and values to the clipboard.
        /// </summary>
        public void CopyToClipboard()
        {
            if ( oScrollBox != null )
                oScrollBox.CopyToClipboard() ;
        }

        /// <summary>
        ///   Handle an event of a subscribed object: when the viewer is going away
        ///   (event 0, as in the other WinForms controls) the shown shape is dropped.
        /// </summary>
        /// <param name="_sender">sender object</param>
        /// <param name="_event">event type</param>
        /// <param name="_context">event context</param>
        public void SubscribedEvent( object _sender, int _event, object _context )
        {
            switch ( _event ) {
                case 0 :            // viewer destroy
                    Clear() ;
                    break ;
            }
        }

        #endregion Public Methods

        #region Internal

        /// <summary>
        ///   Create the scroll box that holds the rows, filling the control.
        /// </summary>
        private void prepareScrollBox()
        {
            if ( oScrollBox != null )
                return ;
            oScrollBox = new T_ScrollBox( this ) ;
            oScrollBox.Dock = DockStyle.Fill ;
        }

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
