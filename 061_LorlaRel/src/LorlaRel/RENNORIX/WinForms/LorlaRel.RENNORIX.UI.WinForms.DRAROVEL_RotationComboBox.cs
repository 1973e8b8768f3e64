/*
 * Provides three WinForms combo boxes for picking a rotation angle, a point symbol or a
 * field/markup snippet. Each one hands item storage and its current value to a
 * DRAROVEL_ComboBoxHelper, and plugs its own logic in through handlers that the constructor
 * registers on the helper. The rotation and symbol boxes fill preset items built from typed
 * parameter text and split that text again to choose an item kind and how it is drawn. The
 * field-value box lays a borderless TextBox and Panel over itself on the owner control. Picking an
 * item inserts that item's value into the text at the caret position last recorded from the text
 * box.
 */
namespace LorlaRel.RENNORIX.WinForms
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Drawing;
    using System.Security;
    using System.Windows;
    using LorlaRel.RENNORIX;

    /// <summary>
    ///   Rotation property helper for comboboxes for WinForms framework.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class DRAROVEL_RotationComboBox : System.Windows.Forms.ComboBox
    {


        /// <summary>
        /// Holds the items and the current value; the Value property reads and writes through it,
        /// and it is created in the constructor.
        /// </summary>
        internal DRAROVEL_ComboBoxHelper helper ;

        
                /// <summary>
                /// Backing delegate for the public CustomEvent; when it is null, do_QryItemCustom
                /// returns null instead of an item.
                /// </summary>
                internal DRAROVEL_ComboBoxHelperCustomEvent  _customEvent ;


        

        
        /// <summary>
        /// Turns a value string into an item string: text whose type part is ANGLE becomes an 's'
        /// item at the Top position, any other non-empty text becomes an 's' item in the Lru
        /// position, and empty text gives "".
        /// </summary>
        internal  string do_QryItemValue( object _sender, DRAROVEL_ComboBoxHelperValueEventArgs _e )
        {
            string type = null; string @class = null; string @object = null;
            // Any exception while splitting or preparing the item gives "" instead of propagating
            // to the helper.
            try
            {
                LorlaRel.RENNORIX.__Global.SplitParamAsText( _e.Value, ref type, ref @class, ref @object );

                if ( type == "ANGLE" )
                    return DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top, _e.Value, _e.Value);

            else if (!RTL.__Global.IsStringEmpty (_e.Value))
                return DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Lru, _e.Value, _e.Value);

                else
                    return "";
            }
                catch( System.Exception ) { return ""; }

        }

        
        /// <summary>
        /// Asks the subscribers for a custom value and wraps it by its type part: ANGLE gives an
        /// 's' item and FIELD gives an 'f' item, both in the Lru position, and any other type gives
        /// "". With no subscriber the result is null, which is distinct from "".
        /// </summary>
        internal  string do_QryItemCustom( object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e )
        {
            string result  ;
            string type = null, @class = null, @object = null;
            if ( _customEvent != null )
            {
                // With several subscribers, only the last handler's return value is kept, as for
                // any multicast delegate.
                result = _customEvent( this,_e ) ;
                LorlaRel.RENNORIX.__Global.SplitParamAsText( result, ref type, ref @class, ref @object );

                                    if ( type == "ANGLE"     ) return DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Lru, result, result ) ;
                    else if ( type == "FIELD"     ) return DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'f', DRAROVEL_ComboBoxHelperPosition.Lru, result, result ) ;
                    else return "" ;

            } else
                return null  ;
        }

        
        /// <summary>
        /// Paints one item: fills the bounds with the event's back color, then picks the text by
        /// item kind and draws it in the event's fore color.
        /// </summary>
        internal  void do_Render( object _sender, DRAROVEL_ComboBoxHelperRenderEventArgs _e )
        {
            string temp  ;
            string type = null, @class = null, @object = null ;

            _e.Graphics.FillRectangle(  new System.Drawing.SolidBrush( _e.BackColor ) , _e.Bounds ) ;


            LorlaRel.RENNORIX.__Global.SplitParamAsText( _e.Value, ref type, ref @class, ref @object );


            switch ( _e.ClassEx )
            {
                case 'f' :
                        // 'f' items come from FIELD results in do_QryItemCustom; if the split
                        // gives class "A" and object "B", the text shown is "A * B".
                        temp = @class + " * " + @object ;
                        break ;

                case 'C' :
                        // 'C' items are the Custom and By-field entries from Fill, shown by their
                        // caption rather than their parameter text.
                        temp = _e.Caption ;
                        break ;

                default : 
                        // For a plain angle item whose split gives type ANGLE, class "-90deg" and
                        // an empty object, "-90deg" is shown; the type is used only when the class
                        // part is empty.
                        if ( !RTL.__Global.IsStringEmpty( @class ) )
                            temp = @class ;
                        else
                            temp = type ;
                        break ;

                }
            // Text is offset 2 pixels right and 1 pixel down inside the item bounds.
            _e.Graphics.DrawString( temp, _e.Font, new System.Drawing.SolidBrush( _e.ForeColor ),
                                    _e.Bounds.Left  + 2 , _e.Bounds.Top  + 1 ) ;
        }

        
        /// <summary>
        /// Returns the helper's value, which is the parameter text of the chosen item.
        /// </summary>
        internal  string do_getValue (           )
        {
            string result = helper.Value  ;
            return result ;
        }

        
        internal  void do_putValue ( string _value )
        {
            helper.Value = _value ;
        }

        #region Constructor.Destructor.SetUp

        /// <summary>
        ///   Constructor.
        /// </summary>
        public DRAROVEL_RotationComboBox(  )
            : base(  )
        {
        // Library-wide setup calls run first, before the helper is created.
        LorlaRel.RENNORIX.__Global.INVARIANT();  LorlaRel.RENNORIX.GisWindowsFormsUtils.Initialize();



            // The three handlers attached below are the helper's only link to this class's value,
            // custom-item and drawing logic.
            this.helper = new  DRAROVEL_ComboBoxHelper( this, Name + "_Rotation", 3, null ) ;
            this.helper.ValueEvent  += new  DRAROVEL_ComboBoxHelperValueEvent( do_QryItemValue ) ;
            this.helper.CustomEvent += new  DRAROVEL_ComboBoxHelperCustomEvent( do_QryItemCustom ) ;
            this.helper.RenderEvent += new  DRAROVEL_ComboBoxHelperRenderEvent( do_Render ) ;
            // Leaves room for roughly eight rows: with an ItemHeight of 15 the list is 8 * 15 + 13
            // = 133 pixels tall.
            DropDownHeight = 8 * ItemHeight + 13 ;
            // A drop-down list has no editable text, so values come only from items or the Value
            // setter.
            DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;



        }

        #endregion Constructor.Destructor.SetUp


        #region Public
        /// <summary>
        ///   Fill combo box with template items.
        /// </summary>
        /// <param name="_field">
        ///   if true then append "By field" item
        /// </param>
        public void Fill(  bool _field )
        {
            // BeginFill is paired with EndFill in the finally block, so the fill is closed even if
            // preparing an item throws.
            this.helper.BeginFill(  ) ;

            try
            {
                // Nine preset angles from -180 to 180 in 45-degree steps follow. Each caption has
                // a space ("-180 deg"), while the stored ANGLE parameter text does not
                // ("-180deg").
                this.helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top , "-180 deg", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "ANGLE", "-180deg", ""  ) ) );
                    
                this.helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top , "-135 deg", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "ANGLE", "-135deg", ""  ) ) );
                    
                this.helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top , "-90 deg", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "ANGLE", "-90deg", ""  ) ) );
                    
                this.helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top , "-45 deg", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "ANGLE", "-45deg", ""  ) ) );
                    
                this.helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top , "0 deg", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "ANGLE", "0deg", ""  ) ) );
                    
                this.helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top , "45 deg", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "ANGLE", "45deg", ""  ) ) );
                    
                this.helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top , "90 deg", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "ANGLE", "90deg", ""  ) ) );
                    
                this.helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top , "135 deg", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "ANGLE", "135deg", ""  ) ) );
                    
                this.helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top , "180 deg", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "ANGLE", "180deg", ""  ) ) );
                    
                // The Custom entry goes to the Bottom position as a 'C' item with the value
                // "CUSTOM"; do_Render draws it by its caption.
                this.helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(true, 'C', DRAROVEL_ComboBoxHelperPosition.Bottom , LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_CUSTOM + "...", "CUSTOM" ) );
                    
                // The By-field entry is added only when _field is true; its value is "FIELD".
                if (_field)
                    this.helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(true, 'C', DRAROVEL_ComboBoxHelperPosition.Bottom , LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_BYFIELD + "...", "FIELD" ) );
                
            }
            finally
            {
                this.helper.EndFill(  ) ;
            }
        }
        #endregion Public


        #region Public Events

        /// <summary>
         /// Event called to get special elements.
         /// </summary>
         public event  DRAROVEL_ComboBoxHelperCustomEvent CustomEvent
         {
             // Subscribers are stored in _customEvent, which do_QryItemCustom invokes.
             add { _customEvent += value; }
             remove { _customEvent -= value; }
         }

        #endregion Public Events


        #region Properties

        /// <summary>
        ///   A template string e.g param1, param, readonly.
        /// </summary>
        public string  Value 
        { 
            // Both accessors go straight to the helper's value.
            get { return do_getValue (  ); }
            set { do_putValue ( value ); }
        }
        #endregion


    }


    /// <summary>
    ///   SymbolName property helper for comboboxes for WinForms framework.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class DRAROVEL_SymbolComboBox : System.Windows.Forms.ComboBox
    {
        /// <summary>
        /// Holds the items and current value, as in the rotation box.
        /// </summary>
        internal DRAROVEL_ComboBoxHelper helper ;
                /// <summary>
                /// Backing delegate for CustomEvent; when it is null, do_QryItemCustom returns
                /// null.
                /// </summary>
                internal DRAROVEL_ComboBoxHelperCustomEvent  _customEvent ;
        /// <summary>
        /// Backing delegate for GetBitmapEvent; without a subscriber, 'B' and 's' items are drawn
        /// as background only.
        /// </summary>
        internal DRAROVEL_ComboBoxHelperGetBitmapEvent  getBitmapEvent ;
        

        
        /// <summary>
        /// Text whose type part is STOCK becomes an 's' item at the Top position; any other
        /// non-empty text becomes a 'B' item in the Lru position; empty text or an exception gives
        /// "".
        /// </summary>
        internal  string do_QryItemValue( object _sender, DRAROVEL_ComboBoxHelperValueEventArgs _e )
        {
            string type = null; string @class = null; string @object = null;
            try
            {
                LorlaRel.RENNORIX.__Global.SplitParamAsText( _e.Value, ref type, ref @class, ref @object );

                if ( type == "STOCK"    )
                    return DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top, _e.Value, _e.Value);

            else if (!RTL.__Global.IsStringEmpty( _e.Value ) )
                return DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'B', DRAROVEL_ComboBoxHelperPosition.Lru, _e.Value, _e.Value);

                else
                    return "";
            }
                catch( System.Exception ) { return ""; }

        }

        
        /// <summary>
        /// Unlike the rotation box, the custom result is not split: any non-empty result becomes a
        /// 'B' Lru item, empty gives "", and no subscriber gives null.
        /// </summary>
        internal  string do_QryItemCustom( object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e )
        {
            string result  ;
            if ( _customEvent != null )
            {
                result = _customEvent( this,_e ) ;
                if (!RTL.__Global.IsStringEmpty( result ) )
                    return DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'B', DRAROVEL_ComboBoxHelperPosition.Lru, result, result);

                else
                    return ""  ;
            } else
                return null  ;
        }

        
        /// <summary>
        /// Paints one item using the cached bitmap or the caption, with selection colors chosen
        /// here rather than taken from the event.
        /// </summary>
        internal  void do_Render( object _sender, DRAROVEL_ComboBoxHelperRenderEventArgs _e )
        {
            DRAROVEL_SymbolComboBox self = this ;
            Color bkcolor  ;
            Color fncolor  ;
            System.Drawing.Rectangle r ;
            string key  ;
            DRAROVEL_Bitmap bt  ;
            System.Drawing.Graphics gr = _e.Graphics ;
            // A selected item uses the system highlight colors.
            if ( (_e.State & System.Windows.Forms.DrawItemState.Selected) != 0 )

            {
                bkcolor = System.Drawing.SystemColors.Highlight ;
                fncolor = System.Drawing.SystemColors.HighlightText ;
            }
            else
            {
                // An unselected item uses this control's own BackColor and ForeColor, not the
                // colors carried by the event.
                bkcolor = BackColor ;
                fncolor = ForeColor ;
            }


            gr.FillRectangle(  new System.Drawing.SolidBrush( bkcolor ) , _e.Bounds ) ;

            // Shrinks the bounds by one pixel on each side; bounds 0,0,100,24 become 1,1,98,22.
            r = System.Drawing.Rectangle.Inflate( _e.Bounds, -1,-1 ) ;

            switch ( _e.ClassEx )
            {
                case 'C' :
                        gr.DrawString( _e.Caption, _e.Font, new System.Drawing.SolidBrush( fncolor ),
                                       r.Left + 4, r.Top +4 ) ;
                        break ;
                case 'B' :
                case 's' :
                        if ( getBitmapEvent != null )
                        {
                            // The cache key combines the type name, the value, the inner size and
                            // the event fore color, so the same symbol at another size or color
                            // gets its own bitmap; black gives the ARGB part -16777216.
                            key = self.GetType().Name + "_" + _e.Value + "_" +
                            r.Width.ToString() + "_" +
                            r.Height.ToString() + "_" +
                            _e.ForeColor.ToArgb().ToString() ;
                            if ( !(  __Global.oItemCache.TryGetValue( key, out bt ) ) )
                            {
                                // On a cache miss the subscriber draws the bitmap. The size passed
                                // is Right - Left + 1, which is 99x23 for a 98x22 rectangle.
                                bt = getBitmapEvent( _sender, new DRAROVEL_ComboBoxHelperGetBitmapEventArgs( _e.Value, _e.ForeColor, _e.Font, r.Right - r.Left + 1, r.Bottom - r.Top + 1 ) ) ;
                                // The result is stored even when it is nil or empty, so the
                                // subscriber is not asked again for that key.
                                __Global.oItemCache.Add( key, bt );
                            }
                            // Only a non-empty bitmap is drawn, unscaled, at the top-left of the
                            // shrunk rectangle.
                            if ( !DRAROVEL_Bitmap.IsNilOrEmpty(  bt ) )
                                gr.DrawImage( bt.NativeBitmap as System.Drawing.Bitmap, r.Left, r.Top  ) ;
                        }
                        break ;
                default :
                        break ;

            }
        }

        
        internal  string do_getValue (           )
        {
            string result = helper.Value  ;
            return result ;
        }

        
        internal  void do_putValue ( string _value )
        {
            helper.Value = _value ;
        }

        #region Constructor.Destructor.SetUp

        /// <summary>
        ///   Constructor.
        /// </summary>
        public DRAROVEL_SymbolComboBox(  )
            : base(  )
        {
        LorlaRel.RENNORIX.__Global.INVARIANT();  LorlaRel.RENNORIX.GisWindowsFormsUtils.Initialize();


            this.helper = new  DRAROVEL_ComboBoxHelper( this, Name + "_Symbol", 3, null ) ;
            this.helper.ValueEvent  += new  DRAROVEL_ComboBoxHelperValueEvent( do_QryItemValue ) ;
            this.helper.RenderEvent += new  DRAROVEL_ComboBoxHelperRenderEvent( do_Render ) ;
            this.helper.CustomEvent += new  DRAROVEL_ComboBoxHelperCustomEvent( do_QryItemCustom ) ;
            // Rows are made half again as tall using integer math: 15 * 3 / 2 = 22, which then
            // gives a list height of 8 * 22 + 3 = 179.
            ItemHeight = ItemHeight * 3 / 2 ;
            DropDownHeight = 8 * ItemHeight + 3 ;
            DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList ;


        }

        #endregion Constructor.Destructor.SetUp


        #region Public
        /// <summary>
        ///   Fill combo box with template items.
        /// </summary>
        public void Fill(  )
        {
            // Adds eight STOCK symbols, each captioned with its own name, and then a 'C' entry
            // with the value "SYMBOL" whose caption is the resource text plus "...".
            helper.BeginFill(  ) ;

            try
            {
                helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top,
                           "BOX", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "BOX", "" )));

                helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top,
                           "CIRCLE", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "CIRCLE", "" )));

                helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top,
                           "CROSS", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "CROSS", "" )));

                helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top,
                           "DIAGCROSS", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "DIAGCROSS", "" )));

                helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top,
                           "TRIANGLEUP", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "TRIANGLEUP", "" )));

                helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top,
                           "TRIANGLEDOWN", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "TRIANGLEDOWN", "" )));

                helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top,
                           "TRIANGLELEFT", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "TRIANGLELEFT", "" )));

                helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top,
                           "TRIANGLERIGHT", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "TRIANGLERIGHT", "" )));

                helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem( true, 'C', DRAROVEL_ComboBoxHelperPosition.Bottom,
                           LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOL ) + "...", "SYMBOL"));

            }
            finally
            {
                helper.EndFill(  ) ;
                // Runs after EndFill, even when filling failed, and selects the first item, BOX.
                SelectedIndex = 0 ;
            }
        }
        #endregion Public


        #region Public Events

        /// <summary>
         /// Event called to get special elements.
         /// </summary>
         public event  DRAROVEL_ComboBoxHelperCustomEvent CustomEvent
         {
             add { _customEvent += value; }
             remove { _customEvent -= value; }
         }

         
        /// <summary>
         /// Event called to get special elements.
         /// </summary>
         public event  DRAROVEL_ComboBoxHelperGetBitmapEvent GetBitmapEvent
         {
             // Subscribers are stored in getBitmapEvent, which do_Render calls on cache misses.
             add { getBitmapEvent += value; }
             remove { getBitmapEvent -= value; }
         }

        #endregion Public Events


        #region Properties

        /// <summary>
        ///   A template string e.g param1, param, readonly.
        /// </summary>
        public string  Value 
        { 
            get { return do_getValue (  ); }
            set { do_putValue ( value ); }
        }
        #endregion


    }


    /// <summary>
    ///   FieldValue property helper for comboboxes for WinForms framework.
    /// </summary>
   [System.ComponentModel.ToolboxItem(false)]
    public class DRAROVEL_FieldValueComboBox : System.Windows.Forms.ComboBox
    {


        /// <summary>
        /// Panel laid over the combo's text area in the edit's back color, so the combo's own text
        /// does not show around the edit.
        /// </summary>
        internal System.Windows.Forms.Panel pnl ;
        /// <summary>
        /// Borderless text box that holds the actual value; it and the panel live in the owner's
        /// Controls, not in this combo's.
        /// </summary>
        internal System.Windows.Forms.TextBox edit ;
        internal DRAROVEL_ComboBoxHelper helper ;
        /// <summary>
        /// Caret start and selection length last read from the edit. A pos of -1 means nothing has
        /// been recorded, and do_ComboBox_Edit then inserts at the end.
        /// </summary>
        internal int pos ;
        internal int len ;

        
        /// <summary>
        /// Backing delegate for the TextChanged event declared below, fired from the edit's
        /// TextChanged with the edit as sender.
        /// </summary>
        internal System.EventHandler pTextChanged ;


        

        
        /// <summary>
        /// Every value maps to an 'F' item at the Top position whose caption and value are the same
        /// text.
        /// </summary>
        internal  string do_QryItemValue( object _sender, DRAROVEL_ComboBoxHelperValueEventArgs _e )
        {
            return DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'F', DRAROVEL_ComboBoxHelperPosition.Top, _e.Value, _e.Value);
        }

        
        /// <summary>
        /// Down in the text box is passed to this combo's OnKeyDown and marked handled. Its key
        /// code is 40, so the type-ahead handler on KeyDown ignores it.
        /// </summary>
        internal  void do_Edit_KeyDown( object _sender, System.Windows.Forms.KeyEventArgs _e )
        {
            if ( _e.KeyCode == System.Windows.Forms.Keys.Down )
            {
                OnKeyDown( _e ) ;
                _e.Handled = true ;
            }
        }

        
        /// <summary>
        /// Runs on the edit's KeyUp and records the caret and selection for the next insertion.
        /// </summary>
        internal  void do_QryPosition( object _sender, System.Windows.Forms.KeyEventArgs _e )
        {
            pos = edit.SelectionStart ;
            len = edit.SelectionLength ;
        }

        
        /// <summary>
        /// While the list is dropped down, typed characters are swallowed so they don't change the
        /// edit's text.
        /// </summary>
        internal  void do_Edit_KeyPress( object _sender, System.Windows.Forms.KeyPressEventArgs _e )
        {
            DRAROVEL_FieldValueComboBox self = this ;
            if( self.DroppedDown )
                _e.Handled = true ;
        }

        
        /// <summary>
        /// Records the caret and selection after a mouse click or drag in the edit.
        /// </summary>
        internal  void do_Edit_MouseUp( object _sender, System.Windows.Forms.MouseEventArgs _e )
        {
            pos = edit.SelectionStart ;
            len = edit.SelectionLength ;
        }

        
        internal  void do_Edit_TextChanged( object _sender, System.EventArgs _e )
        {
            if( pTextChanged != null )
            {
                pTextChanged( _sender,_e ) ;
            }
        }

        
        /// <summary>
        /// Handed to the helper as its edit handler. It replaces the recorded selection in the edit
        /// with the helper's value, places the caret after the inserted text, and then sets pos to
        /// the end of the new text.
        /// </summary>
        internal  void do_ComboBox_Edit( object sender, System.EventArgs _e )
        {
            string s ;
            // With no helper value there is nothing to insert, so the text and the recorded
            // position stay unchanged.
            if ( helper.Value == null )

                return ;

            s = edit.Text ;


            // If no position was ever recorded, the insertion point is the end of the current
            // text, or 0 when the text is null.
            if ( pos < 0 )

                pos = (s!= null)? s.Length: 0 ;


            RTL.__Global.Delete( ref s, pos, len ) ;

            RTL.__Global.Insert( helper.Value, ref s, pos ) ;

            edit.Focus(  ) ;
            edit.Text = s ;
            // If pos is 3 and the value is "<br>", the caret lands at 7, just after the insert.
            edit.SelectionStart = pos + ((helper.Value != null)? helper.Value.Length: 0) ;

            // Later insertions go to the end of the text until a key or mouse event records a new
            // position.
            pos = (s!= null)? s.Length: 0 ;

            // Leaves the combo with no current item after the insertion.
            SelectedIndex = -1 ;
        }

        
        /// <summary>
        /// Although hooked to KeyDown, this is a type-ahead search. Key codes below 65 (Keys.A) are
        /// ignored. Letter codes match the upper-case characters, so the key is compared with the
        /// first character of each item's caption, which is the text after the first '|'.
        /// </summary>
        internal  void do_ComboBox_KeyUp( object _sender, System.Windows.Forms.KeyEventArgs _e )
        {
            DRAROVEL_FieldValueComboBox self = this ;
            if( (int)_e.KeyCode < 65 )
                return ;

            //Where are we now?
            int ii = self.Items.Count - 1;
            // ii is the last index and iii the item after the current one; ii++ below turns ii
            // into the item count, which the loop uses as its end point.
            int iii = SelectedIndex + 1;

            //First try to find the next item starting with the pressed key
            if(iii<=ii){
                ii++;
                do
                {
                    // Takes the second '|'-separated segment of the item string as its caption.
                    string str = (self.Items[ iii ] as string).Split(new Char [] {'|'})[1];
                    // The comparison ignores case, because both the caption's first character and
                    // the key character are upper-cased.
                    if(RTL.__Global.UpperCase(new string( str[0],1))==RTL.__Global.UpperCase(new string((char)((short)_e.KeyCode),1)))
                {
                        //Found it, remember it
                        SelectedIndex = iii;

                        return;
                    }

                    iii++;
                }
                while( iii != ii ) ;
            }

            //Then try to find the first item before the current that starts with the pressed key
            ii = SelectedIndex;
            // Second pass, wrapping from index 0 up to and including the current item; if
            // SelectedIndex is 2, items 0, 1 and 2 are checked. With SelectedIndex -1 this pass is
            // skipped.
            iii = 0;
            if(iii <= ii){
                ii++;
                do
                {
                    string str = (self.Items[ iii ] as string).Split(new Char [] {'|'})[1];
                    if(RTL.__Global.UpperCase(new string( str[0],1))==RTL.__Global.UpperCase(new string((char)((short)_e.KeyCode),1)))
                {
                        //Found it, remember it
                        SelectedIndex = iii;

                        return;

                    }

                    iii++;
                }
                while( iii != ii );
        }


        }

        
        /// <summary>
        /// Keeps the panel and edit over this combo. They belong to the owner, so their positions
        /// are this combo's Left and Top plus client offsets. With a client width of 120 the panel
        /// is 101 wide and the edit 100, which keeps the drop-down button uncovered.
        /// </summary>
        protected override void OnResize( System.EventArgs _e )
        {
            DRAROVEL_FieldValueComboBox self = this ;
            base.OnResize( _e );
            pnl.Location = new System.Drawing.Point( self.Left + self.ClientRectangle.Left + 1,
                                                     self.Top  + self.ClientRectangle.Top  + 1 );
            pnl.Size = new System.Drawing.Size( self.ClientRectangle.Width - 19,
            self.ClientRectangle.Height - 2 );

            edit.Left = self.Left + self.ClientRectangle.Left + 3;
            // When the client area is taller than the edit, the edit is pushed 4 pixels down;
            // otherwise it sits 1 pixel below the top.
            if ( self.ClientRectangle.Height > edit.Height )
                edit.Top = self.Top + self.ClientRectangle.Top + 4;
            else
                edit.Top = self.Top + self.ClientRectangle.Top + 1;
            edit.Width = self.ClientRectangle.Width - 20;
        }

        
        /// <summary>
        /// The value is the edit's text, not the helper's value as in the other two boxes.
        /// </summary>
        internal  string do_getValue (           )
        {
            string result = edit.Text  ;
            return result ;
        }

        
        internal  void do_putValue ( string _value )
        {
            edit.Text = _value ;
        }

        #region Constructor.Destructor.SetUp

        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <param name="_owner">
        ///   owner of the control
        /// </param>
        public DRAROVEL_FieldValueComboBox( System.Windows.Forms.Control _owner )
            : base(  )
        {
        // The combo is hidden while its parts are built and shown again at the end of the
        // constructor; it never takes a tab stop itself.
        LorlaRel.RENNORIX.__Global.INVARIANT();  LorlaRel.RENNORIX.GisWindowsFormsUtils.Initialize();



            Visible = false ;
            TabStop = false ;
            this.pnl = new System.Windows.Forms.Panel();
            this.pnl.BorderStyle = System.Windows.Forms.BorderStyle.None ;
            this.pnl.TabStop = false ;
            this.edit = new System.Windows.Forms.TextBox();
            this.edit.BorderStyle = System.Windows.Forms.BorderStyle.None ;
            pnl.BackColor = this.edit.BackColor ;

            // Added to the owner before the panel, so the edit gets the lower index and is drawn
            // above the panel in WinForms z-order.
            _owner.Controls.Add( this.edit ) ;
            _owner.Controls.Add( this.pnl ) ;

            this.edit.KeyDown += new System.Windows.Forms.KeyEventHandler( do_Edit_KeyDown  ) ;
            this.edit.KeyUp += new System.Windows.Forms.KeyEventHandler( do_QryPosition  ) ;
            this.edit.KeyPress += new System.Windows.Forms.KeyPressEventHandler( do_Edit_KeyPress  ) ;
            this.edit.MouseUp += new System.Windows.Forms.MouseEventHandler( do_Edit_MouseUp  ) ;
            this.edit.TextChanged += new System.EventHandler( do_Edit_TextChanged  ) ;



            // Type-ahead handling runs on the combo's KeyDown, including keys forwarded from the
            // edit.
            this.KeyDown  += new System.Windows.Forms.KeyEventHandler( do_ComboBox_KeyUp  ) ;



            // Unlike the other boxes, no custom or render handler is attached, and
            // do_ComboBox_Edit is given to the helper.
            this.helper = new  DRAROVEL_ComboBoxHelper( this, Name + "_FieldValue", 0, new System.EventHandler( do_ComboBox_Edit ) ) ;
            this.helper.ValueEvent  += new  DRAROVEL_ComboBoxHelperValueEvent( do_QryItemValue ) ;

            DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            DropDownHeight = 8 * ItemHeight + 12 ;
            // Starting at -1 makes the first insertion append to the end of the text.
            pos = -1 ;
            Visible = true ;
        }

        #endregion Constructor.Destructor.SetUp


        #region Public

        /// <summary>
        ///   Fill combo box with given field values.
        /// </summary>
        /// <param name="_lst">
        ///   field list
        /// </param>
        public void Fill( RTL.TStringList _lst )
        {
            // Each field name becomes an 'F' item whose value is the name in braces, so NAME
            // inserts "{NAME}". Six markup snippets follow, which insert tags for bold, italic,
            // underline, font color, line break and horizontal rule.
            helper.BeginFill(  ) ;

            try
            {

                int i ;
                string s ;

                for ( i = 0 ; i < _lst.Count ; i++ )
                {
                    s = _lst[ i ] ;
                    helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'F', DRAROVEL_ComboBoxHelperPosition.Top, s, "{" + s + "}" ));
                }


                helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'F', DRAROVEL_ComboBoxHelperPosition.Top, LorlaRel.RENNORIX.__Global.GIS_RS_CONTROL_VARIOUS_CBH_BOLD,       "<b></b>" ));
                helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'F', DRAROVEL_ComboBoxHelperPosition.Top, LorlaRel.RENNORIX.__Global.GIS_RS_CONTROL_VARIOUS_CBH_ITALIC,     "<i></i>" ));
                helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'F', DRAROVEL_ComboBoxHelperPosition.Top, LorlaRel.RENNORIX.__Global.GIS_RS_CONTROL_VARIOUS_CBH_UNDERLINE,  "<u></u>" ));
                helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'F', DRAROVEL_ComboBoxHelperPosition.Top, LorlaRel.RENNORIX.__Global.GIS_RS_CONTROL_VARIOUS_CBH_FONT,       "<font color=\"FF0000\"></font>" ));
                helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'F', DRAROVEL_ComboBoxHelperPosition.Top, LorlaRel.RENNORIX.__Global.GIS_RS_CONTROL_VARIOUS_CBH_NEW_LINE, "<br>" ));
                helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'F', DRAROVEL_ComboBoxHelperPosition.Top, LorlaRel.RENNORIX.__Global.GIS_RS_CONTROL_VARIOUS_CBH_HORIZONTAL_LINE,  "<hr>" ));

            }
            finally
            {
                // Closes the fill even if an item could not be prepared.
                helper.EndFill(  ) ;
            }
        }
        #endregion Public


        #region Public Events
        /// <summary>
        ///   Occurs when TextBox content has been changed.
        /// </summary>
        public event System.EventHandler TextChanged
        {
           // Stores the subscriber for do_Edit_TextChanged, so callers see changes to the edit
           // rather than to the combo's own text.
           add { pTextChanged += value ; }
           remove { pTextChanged -= value ; }
        }
        #endregion Public Events


        #region Properties

        /// <summary>
        ///   A template string e.g param1, param, readonly.
        /// </summary>
        public string  Value 
        { 
            // Reads and writes the edit's text directly.
            get { return do_getValue (  ); }
            set { do_putValue ( value ); }
        }
        #endregion


    }


}
