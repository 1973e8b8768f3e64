/*
 * A modal dialog for picking a font family, a style and one character, and returning them as a
 * symbol font. Execute fills the controls from the symbol it is given, or from Arial and 'A' when
 * there is none, then shows the dialog. On OK it builds a "Name:Char[:Style]" string from the
 * preview font and the chosen character, and hands it to SymbolList().Prepare. The character box
 * and the four-digit hex code box keep each other in sync through their TextChanged handlers. Each
 * handler unhooks the other box's handler while writing to it, so the two never loop. The font
 * list and the style checkboxes rebuild the preview panel's font, and the preview label shows the
 * chosen character in that font.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

//!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!
//            Class itself
//!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!
namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// GIS Control legend dialog class.
    /// </summary>
	public class DRAROVEL_ControlLegendFNT : DRAROVEL_ModalForm
	{
        /// <summary>
        /// Meta class access.
        /// </summary>
        public class MetaClass : DRAROVEL_ModalForm.MetaClass
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            protected internal MetaClass()
                : base()
            { }

            /// <summary>
            /// MetaClass singleton
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_ControlLegendFNT);
            }

            /// <inheritdoc/>
            public override object @new()
            {
                // Both @new overloads build a fresh dialog; the bool overload passes _sizeable on
                // to the base form constructor.
                return new DRAROVEL_ControlLegendFNT();
            }

            /// <inheritdoc/>
            public override object @new(bool _sizeable)
            {
                return new DRAROVEL_ControlLegendFNT(_sizeable);
            }
        }

		#region Variables
			/// <summary>
			/// These controls are created in initControls and stay null until it has run, so
			/// Execute and every handler below depend on it having run first.
			/// </summary>
			public Label        lblFonts  ;
			public ComboBox     cmbFonts  ;
			public CheckBox     chkStrikeout ;
			public CheckBox     chkBold   ;
			public CheckBox     chkItalic ;
			public CheckBox     chkUnderline;
			public Label        lblChar  ;
			public TextBox      edtChar  ;
			public Label        lblCode  ;
			public Label        lblUnicode;
			public TextBox      edtUnicode;
			public Panel        pnlPreview;
		    public Label        lblPreview;
            /// <summary>
            /// Holds the symbol passed to Execute and, after OK, the symbol built from the user's
            /// choices; the Symbol property exposes it.
            /// </summary>
            internal DRAROVEL_SymbolFont symbolFont;
            /// <summary>
            /// The current character, or '\0' when none is chosen; '\0' disables the OK button.
            /// </summary>
            internal char              symbolChar;
		#endregion

		#region Events
            public void actListUpdate( object sender, System.EventArgs e)
            {
                // OK is enabled only while a character is chosen. Both edit handlers call this
                // after each change, and Execute calls it once before showing the dialog.
                btnOK.Enabled = symbolChar != '\0' ;
            }

            public void cmbFonts_SelectedIndexChanged( object sender, System.EventArgs e)
            {
                // SelectedIndex is -1 while Execute resets the list, so there is no font to apply
                // yet.
                if( cmbFonts.SelectedIndex < 0 )
                    return ;

                // fillFonts adds only FontListItem objects to the list, so the cast finds the
                // chosen item.
                global::Internal.FontListItem sItem = cmbFonts.Items[ cmbFonts.SelectedIndex ] as global::Internal.FontListItem ;
                // The preview is built at 60 points with the style from the checkboxes. lblPreview
                // sets no font of its own, so it picks up the panel's font.
                pnlPreview.Font = new System.Drawing.Font( sItem.Family, 60f, getCheckedFontStyle() ) ;
            }

            public void edtChar_GotFocus( object sender, System.EventArgs e)
            {
                // The caret is hidden and the selection is moved to the end, so the box works as a
                // one-character display rather than a normal text field.
                LorlaRel.RTL.__Global.HideCaret( edtChar.Handle ) ;
                edtChar.SelectionStart = edtChar.Text.Length ;
                edtChar.SelectionLength = 0 ;
            }

            public void edtChar_KeyPress( object sender, KeyPressEventArgs e)
            {
                // Control characters such as backspace (8) are let through unchanged. For a
                // printable key the box is emptied first, so the typed character replaces the old
                // one: "A" followed by "b" gives "b", never "Ab".
                if( e.KeyChar < 32 )
                    return ;
                edtChar.Text = "" ;
            }

            public void edtChar_TextChanged( object sender, System.EventArgs e)
            {
                // Only the first character counts. The clear in edtChar_KeyPress fires this once
                // with empty text, setting '\0', before the new character arrives.
                if( edtChar.Text.Length > 0 )
                    symbolChar = edtChar.Text[0] ;
                else
                    symbolChar = '\0';

                updatePreview( symbolChar.ToString() ) ;
                actListUpdate( this, new System.EventArgs() ) ;
                // The hex box's handler is detached so that writing the code below does not run
                // edtUnicode_TextChanged, which would write back into edtChar.
                edtUnicode.TextChanged -= new System.EventHandler(edtUnicode_TextChanged) ;
                if( edtChar.Text.Length > 0 )
                {
                    // Encoding.Unicode is little-endian UTF-16, so aByte[0] is the low byte and
                    // aByte[1] the high byte. Printing the high byte first gives four hex digits:
                    // 'A' gives bytes {0x41, 0x00}, shown as "0041".
                    byte[] aByte = Encoding.Unicode.GetBytes( edtChar.Text );
                    edtUnicode.Text = LorlaRel.RTL.__Global.Format( "%.2x", aByte[1] ) + LorlaRel.RTL.__Global.Format( "%.2x", aByte[0] ) ;
                }
                else
                    edtUnicode.Text = "" ;
                edtUnicode.TextChanged += new System.EventHandler(edtUnicode_TextChanged) ;
            }

            public void edtUnicode_Enter( object sender, System.EventArgs e)
            {
                // The caret goes to the end of the text, so typing appends digits instead of
                // replacing the whole code.
                edtUnicode.SelectionStart = edtUnicode.Text.Length ;
                edtUnicode.SelectionLength = 0 ;
            }

            public void edtUnicode_KeyPress( object sender, KeyPressEventArgs e)
            {
                // Control characters such as backspace pass through, so digits can still be
                // deleted.
                if( e.KeyChar < 32 )
                    return ;

                // Only hex digits are accepted: 0-9 (48-57), a-f (97-102) and A-F (65-70). Any
                // other key is suppressed.
                if(!( ( e.KeyChar >= 48 && e.KeyChar <= 57 ) ||    // 0-Цифры 9
                    ( e.KeyChar >= 97 && e.KeyChar <= 102 ) ||   // Маленькие буквы a-f
                    ( e.KeyChar >= 65 && e.KeyChar <= 70 ) ) )
                        e.Handled = true ;

                // With four digits and no selection, further typing is blocked, so the code never
                // exceeds one UTF-16 unit. Typing over a selection is still allowed.
                if( edtUnicode.Text.Length == 4 && edtUnicode.SelectionLength == 0 )
                { 
                    e.Handled = true ;
                }
            }

            public void edtUnicode_TextChanged( object sender, System.EventArgs e)
            {
                // The two bytes of the code are assembled in little-endian order for
                // Encoding.Unicode.
                byte[] aByte = new byte[2] ;
                aByte[0] = 0;
                aByte[1] = 0;

                string s = edtUnicode.Text ;
                // The text is left-padded with zeros to four digits. For "41", i is 2 and the loop
                // runs for j = 3 and 2, giving "0041". An empty box becomes "0000".
                for( int i = s.Length, j = 3 ; j >= i ; j-- ) 
                    s = "0" + s ;

                // The last two digits become the low byte at index 0 and the first two the high
                // byte, mirroring the order used in edtChar_TextChanged. "0041" gives {0x41,
                // 0x00}.
                aByte[0] = (byte) LorlaRel.RTL.__Global.StrToInt( "$" + s[2] + s[3] );
                aByte[1] = (byte) LorlaRel.RTL.__Global.StrToInt( "$" + s[0] + s[1] );

                // The two bytes decode to a single char. "0000", which also comes from an empty
                // box, decodes to '\0' and leaves symbolChar as '\0' with OK disabled.
                char[] aChar = Encoding.Unicode.GetChars( aByte );
                // edtChar's handler is detached while its text is set, so the hex box is not
                // rewritten as the user types. Without this, typing "4" would reformat at once to
                // "0004" and move the caret.
                edtChar.TextChanged -= new System.EventHandler(edtChar_TextChanged) ;
                edtChar.Text = aChar[0].ToString();
                edtChar.TextChanged += new System.EventHandler(edtChar_TextChanged) ;


                if( edtChar.Text.Length > 0 )
                    symbolChar = edtChar.Text[0] ;
                else
                    symbolChar = '\0';

                updatePreview( symbolChar.ToString() ) ;
                actListUpdate( this, new System.EventArgs() ) ;
            }
		
            public void actStyleExecute( object sender, System.EventArgs e)
            {
                // getFontStyle gives the same flags as getCheckedFontStyle.
                System.Drawing.FontStyle aStyle = getFontStyle() ;

                // A new font is built only when the style actually changes. The name and size are
                // kept, so the 60-point size set by the font list survives.
                if( pnlPreview.Font.Style != aStyle )
                    pnlPreview.Font = new System.Drawing.Font( pnlPreview.Font.Name, pnlPreview.Font.Size, aStyle ) ;
            }
        #endregion

		#region Other
            // Update preview lablel when edit text is modify
            internal void updatePreview( string sText )
            {
                // The label shows the character chosen in edtChar or edtUnicode.
                lblPreview.Text = sText ;
                // A Label treats '&' as a mnemonic prefix by default, so a lone "&" would show
                // nothing; doubling it to "&&" shows one ampersand.
                if( sText == "&"  )
                    lblPreview.Text = lblPreview.Text + sText ;
            }


            // Convert from ansi ( 8 bit ) to Unicode
            internal char ansiToUnicode( byte Ansi_Letter )
            {
                // Converts one byte in Encoding.Default to a char: the byte is re-encoded as UTF-8
                // and then decoded, and the first resulting char is returned.
                Encoding SrcEncodingType ;
                Encoding DstEncodingType ;
                byte[] SrcByte = new byte[1] ;
                byte[] DestByte ;
                char[] DestChar = null ;
                int charCount ;

                SrcEncodingType = Encoding.Default ;
                DstEncodingType = Encoding.UTF8 ;

                SrcByte[0] = Ansi_Letter ;
                DestByte = Encoding.Convert( SrcEncodingType, DstEncodingType, SrcByte ) ;
                charCount = DstEncodingType.GetCharCount( DestByte, 0, DestByte.Length ) ;
                // DestChar starts null; Array.Resize then creates an array of exactly charCount
                // chars for GetChars to fill.
                Array.Resize<char>( ref DestChar, charCount ) ;
                DstEncodingType.GetChars( DestByte, 0, DestByte.Length, DestChar, 0 ) ;

                return DestChar[0] ;
            }

            // Convert from Unicode to Ansi ( 8 bit )
            internal byte unicodeToAnsi( char Unicode_LetterIndex )
            {
                // The reverse of ansiToUnicode: the char is encoded as UTF-8, converted to
                // Encoding.Default, and the first byte of the result is returned.
                Encoding SrcEncodingType ;
                Encoding DstEncodingType ;
                byte[] SrcByte = null ;
                byte[] DestByte ;
                char[] SrcChar = new char[1] ;
                int byteCount ;

                SrcEncodingType = Encoding.Default ;
                DstEncodingType = Encoding.UTF8 ;

                SrcChar[0] = Unicode_LetterIndex;
                byteCount = DstEncodingType.GetByteCount( SrcChar, 0, SrcChar.Length ) ;
                // SrcByte starts null; Array.Resize creates it with exactly the UTF-8 byte count
                // before GetBytes fills it.
                Array.Resize<byte>( ref SrcByte, byteCount ) ;
                DstEncodingType.GetBytes( SrcChar, 0, SrcChar.Length, SrcByte, 0 ) ;
                DestByte = Encoding.Convert( DstEncodingType, SrcEncodingType, SrcByte ) ;

                return DestByte[0];
            }
        #endregion

        #region Form generator

            /// <inheritdoc/> 
            protected internal override void initForm()
            {
                // Every size and offset in this form goes through ppiFix, here for a 282 by 282
                // client area.
                this.ClientSize = new System.Drawing.Size( ppiFix( 282 ), ppiFix( 282 ) ) ;
                this.ActiveControl = btnOK ;
                this.Name = "DRAROVEL_ControlLegendFNT";
                Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT );
            }

            /// <inheritdoc/> 
            protected internal override void initControls()
            {
                // A running vertical offset. Each row adds the height of the row above plus a gap.
                int yLoc ;
                DRAROVEL_ModalForm frmMain = this ;

                lblFonts = new Label();
                cmbFonts = new ComboBox();

                lblChar = new Label();
                edtChar = new TextBox();

                lblCode = new Label();
                lblUnicode = new Label() ;
                edtUnicode = new TextBox();

                chkUnderline = new CheckBox();
                chkItalic = new CheckBox(); 
                chkBold = new CheckBox();
                chkStrikeout = new CheckBox();

                pnlPreview = new Panel();
                lblPreview = new Label();
                pnlPreview.SuspendLayout();

                frmMain.Controls.Add( edtUnicode );
                frmMain.Controls.Add( lblCode );
                frmMain.Controls.Add( lblUnicode );
                frmMain.Controls.Add( edtChar );
                frmMain.Controls.Add( lblChar );
                frmMain.Controls.Add( pnlPreview );
                frmMain.Controls.Add( chkUnderline );
                frmMain.Controls.Add( chkStrikeout );
                frmMain.Controls.Add( chkItalic );
                frmMain.Controls.Add( chkBold );
                frmMain.Controls.Add( cmbFonts );
                frmMain.Controls.Add( lblFonts );

                // lblFonts
                yLoc = frmMain.ppiFix( 8 );
                lblFonts.Location = new System.Drawing.Point( lblFonts.Location.X, yLoc ) ;
                lblFonts.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_LBLFONT );
                lblFonts.Size = lblFonts.PreferredSize ;
                // The last argument is -1 for the full-width label and combo box, and a fixed
                // width for the smaller controls further down.
                __Global.PlaceControl( RightToLeft, null, lblFonts, frmMain.ppiFix( 8 ), -1 ) ;

                lblFonts.TabIndex = 7;
            
                // cmbFonts
                yLoc += lblFonts.Size.Height + frmMain.ppiFix( 2 ) ;
                cmbFonts.Location = new System.Drawing.Point( cmbFonts.Location.X, yLoc );
                __Global.PlaceControl( RightToLeft, null, cmbFonts, frmMain.ppiFix( 8 ), -1 ) ;
            
                cmbFonts.TabIndex = 8;
                cmbFonts.DropDownHeight = frmMain.ppiFix( 110 );
                // DropDownList lets the user pick only listed fonts, so a non-negative
                // SelectedIndex always points at a FontListItem.
                cmbFonts.DropDownStyle = ComboBoxStyle.DropDownList;
                fillFonts();
                cmbFonts.SelectedIndexChanged += new System.EventHandler(cmbFonts_SelectedIndexChanged);

                // chkBold
                yLoc += cmbFonts.Size.Height + frmMain.ppiFix( 8 ) ;
                // Each style checkbox shows its caption in its own style, so Bold is drawn bold,
                // Italic italic, and so on.
                chkBold.Font = new System.Drawing.Font( chkBold.Font.Name, chkBold.Font.Size, System.Drawing.FontStyle.Bold );
                chkBold.Location = new System.Drawing.Point( chkBold.Location.X, yLoc ) ;
                chkBold.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_CHKBOLD );
                chkBold.Size = chkBold.PreferredSize ;
                // The four checkboxes share one row at yLoc, with offsets of 8, 73, 138 and 203,
                // each 65 apart, and a width of 70.
                __Global.PlaceControl( RightToLeft, null, chkBold, frmMain.ppiFix( 8 ), frmMain.ppiFix(70) ) ;
                chkBold.TabIndex = 9;
                // Toggling any of the four checkboxes reruns actStyleExecute, so the preview
                // follows the checked style at once.
                chkBold.CheckedChanged += new System.EventHandler(actStyleExecute);

                // chkItalic
                chkItalic.Location = new System.Drawing.Point( chkItalic.Location.X, yLoc) ;
                chkItalic.Font = new System.Drawing.Font( chkItalic.Font.Name , chkItalic.Font.Size, System.Drawing.FontStyle.Italic ) ;
                chkItalic.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_CHKITALIC );
                chkItalic.Size = chkItalic.PreferredSize ;
                __Global.PlaceControl( RightToLeft, null, chkItalic, frmMain.ppiFix( 73 ), frmMain.ppiFix( 70 ) ) ;

                chkItalic.TabIndex = 10;
                chkItalic.CheckedChanged += new System.EventHandler(actStyleExecute);

                // chkStrikeout
                chkStrikeout.Location = new System.Drawing.Point( chkStrikeout.Location.X, yLoc ) ;
                chkStrikeout.Font = new System.Drawing.Font( chkStrikeout.Font.Name , chkStrikeout.Font.Size, System.Drawing.FontStyle.Strikeout ) ;
                chkStrikeout.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_STRIKEOUT );
                chkStrikeout.Size = chkStrikeout.PreferredSize ;
                __Global.PlaceControl( RightToLeft, null, chkStrikeout, frmMain.ppiFix( 138 ), frmMain.ppiFix( 70 ) ) ;
                chkStrikeout.TabIndex = 11;
                chkStrikeout.CheckedChanged += new System.EventHandler(actStyleExecute);

                // chkUnderline
                chkUnderline.Font = new System.Drawing.Font( chkUnderline.Font.Name , chkUnderline.Font.Size, System.Drawing.FontStyle.Underline ) ;
                chkUnderline.Location = new System.Drawing.Point( chkUnderline.Location.X, yLoc ) ;
                chkUnderline.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_CHKUNDERLINE );
                chkUnderline.Size = chkUnderline.PreferredSize ;
                __Global.PlaceControl( RightToLeft, null, chkUnderline, frmMain.ppiFix( 203 ), frmMain.ppiFix( 70 ) ) ;

                chkUnderline.TabIndex = 12;
                chkUnderline.CheckedChanged += new System.EventHandler(actStyleExecute);

                // lblChar
                yLoc += chkBold.Size.Height + frmMain.ppiFix( 31 ) ;
                lblChar.Location = new System.Drawing.Point( lblChar.Location.X, yLoc ) ;
                lblChar.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_LETTER );
                lblChar.Size = lblChar.PreferredSize ;
                __Global.PlaceControl( RightToLeft, null, lblChar, frmMain.ppiFix( 8 ), frmMain.ppiFix( 45 ) ) ;
                lblChar.TabIndex = 13;

                // edtChar
                edtChar.Location = new System.Drawing.Point( edtChar.Location.X, yLoc - frmMain.ppiFix( 3 ) ) ;
                __Global.PlaceControl( RightToLeft, null, edtChar, frmMain.ppiFix( 60 ), frmMain.ppiFix( 40 ) ) ;
                // edtChar has TabIndex 0, so it comes first in tab order even though the font list
                // appears above it.
                edtChar.TabIndex = 0;
                edtChar.Text = "";
                edtChar.GotFocus += new System.EventHandler(edtChar_GotFocus);
                edtChar.KeyPress += new KeyPressEventHandler(edtChar_KeyPress);
                edtChar.TextChanged += new System.EventHandler(edtChar_TextChanged);

                // lblCode
                yLoc += lblChar.Size.Height + frmMain.ppiFix( 25 ) ;
                lblCode.Location = new System.Drawing.Point( lblCode.Location.X, yLoc ) ;
                lblCode.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_CODE );
                lblCode.Size = lblCode.PreferredSize ;
                // The label is placed at its preferred width, then its width is reset to the
                // preferred value after PlaceControl.
                __Global.PlaceControl( RightToLeft, null, lblCode, frmMain.ppiFix( 8 ), lblCode.Width ) ;
                lblCode.Size = new Size( lblCode.PreferredSize.Width, lblCode.Size.Height ) ;

                lblCode.TabIndex = 1;

                // edtUnicode
                edtUnicode.Location = new System.Drawing.Point( edtUnicode.Location.X, yLoc - frmMain.ppiFix( 3 ) ) ;
                __Global.PlaceControl( RightToLeft, null, edtUnicode, frmMain.ppiFix( 60 ), frmMain.ppiFix( 40 ) ) ;
                edtUnicode.TabIndex = 3;
                edtUnicode.Text = "";
                edtUnicode.Enter += new System.EventHandler(edtUnicode_Enter);
                edtUnicode.KeyPress += new KeyPressEventHandler(edtUnicode_KeyPress);
                edtUnicode.TextChanged += new System.EventHandler(edtUnicode_TextChanged);

                // lblUnicode
                lblUnicode.Text =  "U+" ;
                lblUnicode.Location = new System.Drawing.Point( lblUnicode.Location.X, yLoc ) ;
                lblUnicode.Size = lblUnicode.PreferredSize ;
                // The "U+" label's offset is ppiFix(60) minus (width minus ppiFix(3)), so offset
                // plus width equals edtUnicode's offset plus ppiFix(3), next to the hex box.
                __Global.PlaceControl( RightToLeft, null, lblUnicode, frmMain.ppiFix( 60 ) - ( lblUnicode.Width - frmMain.ppiFix( 3 ) ), lblUnicode.Width ) ;
                lblUnicode.Size = new Size( lblUnicode.PreferredSize.Width, lblUnicode.Size.Height );
            
                lblUnicode.TabIndex = 2;

                // pnlPreview
                yLoc = chkBold.Location.Y + chkBold.Size.Height + frmMain.ppiFix( 8 ) ; 
                pnlPreview.BorderStyle = BorderStyle.FixedSingle;
                pnlPreview.Controls.Add( lblPreview ) ;
                pnlPreview.Location = new System.Drawing.Point( pnlPreview.Location.X, yLoc ) ;
                pnlPreview.Size = new Size( pnlPreview.Size.Width, frmMain.ppiFix( 153 ) ) ;
                __Global.PlaceControl( RightToLeft, null, pnlPreview, -frmMain.ppiFix( 8 ), frmMain.ppiFix( 162 ) ) ;
                pnlPreview.Name = "pnlPreview";

                pnlPreview.TabIndex = 4;

                // lblPreview
                lblPreview.Dock = DockStyle.Fill ;
                lblPreview.Location = new System.Drawing.Point(0, 0 );
                lblPreview.Name = "lblPreview";
                lblPreview.Size = new System.Drawing.Size( pnlPreview.Width, pnlPreview.Height );
                lblPreview.TabIndex = 0;
                lblPreview.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

                // btnHelp
                btnHelp.TabIndex = 5;

                // btnCancel
                btnCancel.TabIndex = 7;
            
                // btnOK
                btnOK.TabIndex = 6;

                pnlPreview.ResumeLayout( false ) ;
            }

            /// <inheritdoc/>
            protected override void  Dispose( bool _disposing )
            {
                // uponDestroy is set before the base Dispose runs.
                if( !uponDestroy ) uponDestroy = true ;

	            base.Dispose( _disposing ) ;
            }
        #endregion

        #region ExecuteAsFuncs
            /// <summary>
            /// Execute a dialog. A selected font and a font character are returned.
            /// </summary>
            /// <param name="_symbol">
            /// font parameters (Font_Name:Character[:Attribs])
            /// </param>
            /// <param name="_onhelp">
            /// Help Event
            /// </param>
            /// <returns>
            /// Dialog result.
            /// </returns>
            public System.Windows.Forms.DialogResult Execute( DRAROVEL_SymbolFont _symbol, DRAROVEL_HelpEvent _onhelp )
            {
                int i, cnt;
                string sFontStyle ;
                string sFontValue ;
        
                // The Help button is shown only when a help handler is passed.
                helpEvent = _onhelp;
                btnHelp.Visible = ( helpEvent != null );

                symbolFont = _symbol;
                // Symbol returns symbolFont, which was just set, so this tests whether _symbol was
                // given.
                if( Symbol != null )
                {
                    // Clears the selection, then selects the first item whose name CompareText
                    // reports equal to the symbol's font name. Selecting an item rebuilds the
                    // preview font.
                    cmbFonts.SelectedIndex = -1;
                    cnt = cmbFonts.Items.Count - 1 ;
                    for( i = 0 ; i <= cnt ; i++ )
                    {
                        if( LorlaRel.RTL.__Global.CompareText( cmbFonts.Items[i].ToString(), Symbol.Font.Name )  == 0 )
                        {
                            cmbFonts.SelectedIndex = i;
                            break ;
                        }
                    }  
                    symbolChar = Symbol.Char ;
                    // The DRAROVEL_FontStyle flags are copied onto the checkboxes. Each change of
                    // Checked runs actStyleExecute on the preview font.
                    chkBold.Checked = ( DRAROVEL_FontStyle.Bold & Symbol.Font.Style ) != 0 ;
                    chkItalic.Checked = ( DRAROVEL_FontStyle.Italic & Symbol.Font.Style ) != 0 ;
                    chkUnderline.Checked = ( DRAROVEL_FontStyle.Underline & Symbol.Font.Style ) != 0 ;
                    chkStrikeout.Checked = ( DRAROVEL_FontStyle.StrikeOut & Symbol.Font.Style ) != 0 ;
                }
                else
                {
                    // With no symbol, the dialog defaults to Arial and the character 'A'.
                    cmbFonts.SelectedIndex = -1;
                    cnt = cmbFonts.Items.Count - 1 ;
                    for( i = 0 ; i <= cnt ; i++ )
                    {
                        if( LorlaRel.RTL.__Global.CompareText( cmbFonts.Items[i].ToString(), "Arial" )  == 0 )
                        {
                            cmbFonts.SelectedIndex = i;
                            break ;
                        }
                    } 
                    symbolChar = 'A';
                }

                // If the font was not found, the first list item is used. Setting the index runs
                // cmbFonts_SelectedIndexChanged, which gives the preview its 60-point font.
                if( cmbFonts.SelectedIndex < 0 )
                    cmbFonts.SelectedIndex = 0;

                // Applies the checkbox style even when no checkbox changed, as in the default
                // branch where none are set here.
                actStyleExecute( this, new System.EventArgs() ) ;
                // Setting the text runs edtChar_TextChanged, which updates the preview, the hex
                // code and the OK state.
                edtChar.Text = symbolChar.ToString() ;
                // Called again because TextChanged does not fire when the text already equals this
                // character, and OK must still reflect symbolChar.
                actListUpdate( this, new System.EventArgs() ) ;

                // Blocks until the dialog closes.
                System.Windows.Forms.DialogResult res = ShowDialog();

                if( res == System.Windows.Forms.DialogResult.OK )
                {
                    // The style is taken from the preview panel's font, which is the style the
                    // user last saw.
                    sFontStyle = LorlaRel.RENNORIX.__Global.ConstructParamFontStyle( LorlaRel.RTL.__Global.GISFontStyle( pnlPreview.Font.Style ) ) ;
                    // '|' is written as its numeric code (124) instead of the literal character;
                    // every other character is written as itself.
                    if( symbolChar == '|' )
                        sFontValue = LorlaRel.RTL.__Global.IntToStr( symbolChar ) ;
                    else
                        sFontValue = symbolChar.ToString() ;

                    // The style part is added only when there is one: "Arial:A" with no style,
                    // otherwise "Arial:A:" followed by the style text.
                    if( !LorlaRel.RTL.__Global.IsStringEmpty( sFontStyle ) )
                        sFontStyle = pnlPreview.Font.Name + ":" + sFontValue + ":" +  sFontStyle ;
                    else
                        sFontStyle = pnlPreview.Font.Name + ":" + sFontValue ;

                    // The result replaces the symbol passed in. Because of the "as" cast, this is
                    // null if Prepare returns something that is not a DRAROVEL_SymbolFont.
                    symbolFont = LorlaRel.RENNORIX.__Global.SymbolList().Prepare( sFontStyle ) as DRAROVEL_SymbolFont ;
                }

                return res;
            }
        #endregion

        #region Overrides
            /// <summary>
            /// Execute a dialog. A selected font and a font character are returned.
            /// </summary>
            /// <param name="_symbol">
            /// font parameters (Font_Name:Character[:Attribs])
            /// </param>
            /// <returns>
            /// Dialog result.
            /// </returns>
            public new System.Windows.Forms.DialogResult Execute( DRAROVEL_SymbolFont _symbol )
            {
                // Hides the base Execute. It passes no help handler, so the Help button stays
                // hidden.
                return Execute( _symbol, null );
            }
		#endregion 

        #region Properties
            public DRAROVEL_SymbolFont Symbol            
            {
                get
                {
                    return symbolFont;
                }
            }
        #endregion 

        #region Constructors
            /// <inheritdoc/>
            public override DRAROVEL_ModalForm.MetaClass GetMetaClass()
            {
                // Returns the shared MetaClass instance, whose @new overloads build this dialog.
                return MetaClass.Instance ;
            }

            /// <inheritdoc/>
            public DRAROVEL_ControlLegendFNT()
                : base()
            { }

            /// <inheritdoc/>
            public DRAROVEL_ControlLegendFNT(bool _sizeable)
                : base(_sizeable) 
            { }

        #endregion

        #region Access to our filds routines

            // Compose fonts style from checkbox
            internal System.Drawing.FontStyle getCheckedFontStyle()
            {
                // Regular is the zero flag, so each checked box ORs its flag in: Bold plus
                // Underline gives Bold | Underline.
                System.Drawing.FontStyle FontStyle1 = System.Drawing.FontStyle.Regular ;
                if( chkBold.Checked )
                    FontStyle1 |= System.Drawing.FontStyle.Bold ;
                if( chkItalic.Checked )
                    FontStyle1 |= System.Drawing.FontStyle.Italic ;
                if( chkUnderline.Checked )
                    FontStyle1 |= System.Drawing.FontStyle.Underline ;
                if( chkStrikeout.Checked )
                    FontStyle1 |= System.Drawing.FontStyle.Strikeout ;

                return FontStyle1 ;
            }


            // Compose Font style from checkboxes
            internal System.Drawing.FontStyle getFontStyle()
            {
                System.Drawing.FontStyle FontStyle1 = System.Drawing.FontStyle.Regular ; 
                if( chkBold.Checked )
                    FontStyle1 |= System.Drawing.FontStyle.Bold ;
                if( chkItalic.Checked )
                    FontStyle1 |= System.Drawing.FontStyle.Italic ;
                if( chkUnderline.Checked )
                    FontStyle1 |= System.Drawing.FontStyle.Underline ;
                if( chkStrikeout.Checked )
                    FontStyle1 |= System.Drawing.FontStyle.Strikeout ;

                return FontStyle1 ;
            }

            // Populate combobox with sorted font list
            internal void fillFonts()
            {
                // BeginUpdate and EndUpdate stop the list from repainting while items are added.
                cmbFonts.BeginUpdate();
                // The installed font families are added first, in the order the collection returns
                // them.
                System.Drawing.Text.InstalledFontCollection ifp  = 
                    new System.Drawing.Text.InstalledFontCollection() ;
                for( int i = 0  ; i <= ifp.Families.Length - 1; i++ )
                    cmbFonts.Items.Add( new global::Internal.FontListItem( ifp.Families[i] ) ) ;

                // When the extra FontCollection is set, Sorted is turned on: the items already
                // added are sorted by family name through FontListItem.ToString, and the extra
                // families are inserted in sorted order.
                if( LorlaRel.RTL.__Global.FontCollection != null  )
                {
                    cmbFonts.Sorted = true ;

                    for( int i = 0  ; i <= LorlaRel.RTL.__Global.FontCollection.Families.Length - 1; i++ )
                        cmbFonts.Items.Add( new global::Internal.FontListItem( LorlaRel.RTL.__Global.FontCollection.Families[i] ) ) ;
                }

                cmbFonts.EndUpdate() ;
            }
		#endregion

	}
}
