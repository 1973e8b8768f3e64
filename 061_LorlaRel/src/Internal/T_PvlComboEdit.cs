/*
 * Wraps an editable WinForms combo box, whose text can be typed or picked from the list, for the
 * framework's combo edit abstraction. Property overrides pass straight through to Items,
 * SelectedIndex, Text, Sorted, MaxDropDownItems and ItemHeight. Text edits and list selections
 * both reach FOnChange through one handler, and items are owner-drawn as text on a highlight or
 * back-colour fill.
 */
using System ;
using System.Collections .Generic ;

namespace Internal
{
    /// <summary>
    /// Represent a combo edit control.
    /// Drop-in replacement for VCL version.
    /// </summary>
    internal class T_PvlComboEdit : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit
    {

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_parent">
        /// Parent control
        /// </param>
        public T_PvlComboEdit ( PvlContextWinForms _parent
                   ) : base ( _parent )
        {
            v4J.C3EQ();

            // The wrapper is registered with the host before the WinForms combo is created.
            _parent.controlHost.AddControl( this );
            // OwnerDrawFixed makes WinForms call comboBox_DrawItem_ for every item. DropDown style
            // allows free text, and AutoCompleteMode.Append with ListItems as the source fills in
            // the rest of the first list item that starts with the typed text.
            oControl = new System.Windows.Forms.ComboBox();
            ((System.Windows.Forms.ComboBox)oControl).DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed ;
            ((System.Windows.Forms.ComboBox)oControl).IntegralHeight = false ;
            ((System.Windows.Forms.ComboBox)oControl).DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown ;
            ((System.Windows.Forms.ComboBox)oControl).MaxDropDownItems = 5;
            ((System.Windows.Forms.ComboBox)oControl).TextChanged += this.comboBox_TextChanged_;
            ((System.Windows.Forms.ComboBox)oControl).AutoCompleteMode   = System.Windows.Forms.AutoCompleteMode.Append ;
            ((System.Windows.Forms.ComboBox)oControl).AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems ;
            ((System.Windows.Forms.ComboBox)oControl).SelectedValueChanged += this.comboBox_TextChanged_;
            ((System.Windows.Forms.ComboBox)oControl).DrawItem      += this.comboBox_DrawItem_ ;

            ((System.Windows.Forms.Control)oControl).Parent = _parent.oParent as System.Windows.Forms.Control ;
            // initControl runs only after oControl exists and has its parent.
            base .initControl();

            }

            #region Protected properties
            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        protected internal override int fget_ItemsCount (
        )
        {
        int result ;

        result = ( int )(((System.Windows.Forms.ComboBox)oControl).Items.Count);

        return result;
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        protected internal override string fget_Item (
        int i
        )
        {
        string result ;

        // The item object's ToString is returned. An index outside 0..Count-1 throws from the
        // Items collection.
        result = ( string )(((System.Windows.Forms.ComboBox)oControl).Items[( System.Int32 )((System.Int32)(i))].ToString());

        return result;
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        protected internal override int fget_ItemIndex (
        )
        {
        int result ;

        // Returns -1 when no list item is selected.
        result = ( int )(((System.Windows.Forms.ComboBox)oControl).SelectedIndex);

        return result;
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        protected internal override void fset_ItemIndex (
            int value
        )
        {
        // On an empty list the request is ignored. With items present, -1 clears the selection and
        // values outside the list throw.
        if ( ( ( System.Windows.Forms.ComboBox )oControl ).Items.Count > 0 ) {
            ((System.Windows.Forms.ComboBox)oControl).SelectedIndex = ( int )( value );
        }
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        protected internal override string fget_Text (
        )
        {
        string result ;

        // Returns the edit text, which may have been typed and need not match any item.
        result = ( string )(((System.Windows.Forms.ComboBox)oControl).Text);

        return result;
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        protected internal override void fset_Text (
            string        value
        )
        {
        ((System.Windows.Forms.ComboBox)oControl).Text = ( string )( value );
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        protected internal override bool fget_Sorted (
        )
        {
        bool result ;

        // When Sorted is on, ItemsAdd inserts in sorted order, so an item's index can differ from
        // the order it was added in.
        result = ( bool )(((System.Windows.Forms.ComboBox)oControl).Sorted);

        return result;
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        protected internal override void fset_Sorted (
            bool value
        )
        {
        ((System.Windows.Forms.ComboBox)oControl).Sorted = ( bool )( value );
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        protected internal override int fget_DropDownCount (
        )
        {
        int result ;

        // This is the number of rows the open list shows before it scrolls; the constructor sets
        // 5.
        result = ( int )(((System.Windows.Forms.ComboBox)oControl).MaxDropDownItems);

        return result;
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        protected internal override void fset_DropDownCount (
            int value
        )
        {
        ((System.Windows.Forms.ComboBox)oControl).MaxDropDownItems = ( System.Int32 )( value );
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        protected internal override void fset_Height ( int    value ) {
            base .fset_Height ( value ) ;
            // Positive heights also set ItemHeight to the same value with no scaling. Zero or
            // negative values leave ItemHeight unchanged.
            if ( value > 0 )
               ((System.Windows.Forms.ComboBox)oControl).ItemHeight = ( System.Int32 )( value );
        }
            #endregion Protected properties

        #region Public methods

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        public override void BeginUpdate (
        )
        {
        ((System.Windows.Forms.ComboBox)oControl).BeginUpdate();
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        public override void EndUpdate (
        )
        {
        ((System.Windows.Forms.ComboBox)oControl).EndUpdate();
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        public override void ItemsClear (
        )
        {
        ((System.Windows.Forms.ComboBox)oControl).Items.Clear();
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        public override void ItemsAdd (
            string        _s
        )
        {
        ((System.Windows.Forms.ComboBox)oControl).Items.Add( ( object )_s);
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        public override int IndexOf (
            string        _s
        )
        {
        int result ;

        // Items.IndexOf compares with Equals, so this is the first item with equal text, or -1. It
        // does not look at typed text that is not in the list.
        result = ( int )(((System.Windows.Forms.ComboBox)oControl).Items.IndexOf( ( object )_s));

        return result;
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        public override void SetFocus (
        )
        {
            ((System.Windows.Forms.ComboBox)oControl).Focus();
        }
            #endregion Public methods

        internal  void doChange ( object _sender
                                )
        {
        // Calls the FOnChange handler, if one is set, with this wrapper as the argument.
        if ( FOnChange != null )
        {
        FOnChange .Invoke ( this ) ;
        }
        }

        /// <summary>
        /// Handles both TextChanged and SelectedValueChanged. Picking a list item that also changes
        /// the text can therefore report FOnChange twice, and every keystroke reports it once.
        /// </summary>
        internal  void comboBox_TextChanged_ ( object sender ,
                                                       System.EventArgs e
                                                      )
        {
        doChange ( sender ) ;
        }

        /// <summary>
        /// Paints one list item: the background, then for a real item a highlight or back-colour
        /// fill with the item text centred vertically, and last the focus rectangle.
        /// </summary>
        internal  void comboBox_DrawItem_( object _sender ,
                                     System.Windows.Forms.DrawItemEventArgs _e
                                    )
        {
        System.Drawing.StringFormat strF   ;

        // The background is drawn first so the area is cleared even for Index -1.
        _e.DrawBackground() ;

        if ( _e.Index >= 0 ) 
        {
            System.Drawing.Graphics graphics       = _e.Graphics ;
            // The Selected state picks the system highlight brush, otherwise the item back colour.
            // The using blocks dispose both brushes after painting.
            using(            System.Drawing.SolidBrush brushBack =
                ( ( _e.State & System.Windows.Forms.DrawItemState .Selected ) ==
                                                  System.Windows.Forms.DrawItemState .Selected )
                ? new System.Drawing.SolidBrush( System.Drawing.SystemColors.Highlight )
                : new System.Drawing.SolidBrush( _e.BackColor )

            ) {
            using(            System.Drawing.SolidBrush brushFore =
                new System.Drawing.SolidBrush( _e.ForeColor )
                          ) {
            strF   = new System.Drawing.StringFormat();
            // Only the vertical alignment is set, so the text sits centred in the item height and
            // starts at the left edge.
            strF.LineAlignment = System.Drawing.StringAlignment.Center;
            graphics.FillRectangle( brushBack, _e.Bounds );
            graphics.DrawString(
                ( string )( (System.Windows.Forms.ComboBox)oControl).Items[( System.Int32 )((System.Int32)(_e.Index))].ToString(),
                _e.Font,
                brushFore,
                _e.Bounds,
                strF
            );
        }
        }
        }

        // The focus rectangle is drawn last so it sits over the text.
        _e.DrawFocusRectangle() ;
    }
    }
}
