/*
 * Lets the user build a font symbol by choosing a font family, a character and style flags, with a
 * preview panel showing the result. The character can be typed directly or entered as a four-digit
 * hexadecimal UTF-16 code. fLetterChange and fCodeChange keep the two edits in step; each detaches
 * the other edit's OnChange while writing to it, so the two handlers don't call each other back.
 * Execute loads an existing symbol or falls back to Arial and 'A', stores the caller's callback in
 * proc and opens the form modally. On OK, doModalResult turns the family, character and styles
 * into a text description, has the global symbol list prepare it, and stores the result in Symbol
 * before calling proc.
 */
namespace LorlaRel.RENNORIX.PVL
{
    using System ;
    using LorlaRel.RENNORIX ;

    /// <summary>
    ///   Form for defining GIS font symbols.
    /// </summary>
    public partial class DRAROVEL_ControlLegendFNT : DRAROVEL_PvlModalForm
    {
        /// <summary>
        ///   Common context.
        /// </summary>
        internal DRAROVEL_PvlContext       pvl          ;

        /// <summary>
        ///   Label for font list.
        /// </summary>
        internal DRAROVEL_PvlLabel         lblFont      ;

        /// <summary>
        ///    Combo for selecting font's family.
        /// </summary>
        internal DRAROVEL_PvlComboBox      cmbFonts     ;

        /// <summary>
        ///    Label for characters list.
        /// </summary>
        internal DRAROVEL_PvlLabel         lblLetter    ;

        /// <summary>
        ///    Edit for entering single character.
        /// </summary>
        internal DRAROVEL_PvlEdit          edLetter     ;

        /// <summary>
        ///    Label for character code.
        /// </summary>
        internal DRAROVEL_PvlLabel         lblCode      ;

        /// <summary>
        ///    Label for prefixed with U+
        /// </summary>
        internal DRAROVEL_PvlLabel         lblU         ;

        /// <summary>
        ///    Edit for entering character code.
        /// </summary>
        internal DRAROVEL_PvlEdit          edCode       ;

        /// <summary>
        ///   Panel for displaying symbol's preview.
        /// </summary>
        internal DRAROVEL_PvlPreviewPanel  pnlPreview   ;

        /// <summary>
        ///    Checkbox for defining font's bold style.
        /// </summary>
        internal DRAROVEL_PvlCheckBox      chkBold      ;

        /// <summary>
        ///    Checkbox for defining font's italic style.
        /// </summary>
        internal DRAROVEL_PvlCheckBox      chkItalic    ;

        /// <summary>
        ///    Checkbox for defining font's underline style.
        /// </summary>
        internal DRAROVEL_PvlCheckBox      chkUnderline ;

        /// <summary>
        ///    Checkbox for defining font's strike out style.
        /// </summary>
        internal DRAROVEL_PvlCheckBox      chkStrikeOut ;

        /// <summary>
        ///    Procedure run when modal result.
        /// </summary>
        internal Action<DRAROVEL_PvlModalResult> proc;

        /// <summary>
        ///   Symbol.
        /// </summary>
        internal DRAROVEL_SymbolFont      inSymbol  ;

        /// <summary>
        ///    Car cahracter code
        /// </summary>
        internal char                  inChar       ;
        #region Private Events

        internal void fFontClick(
          object _sender
        )
        {
        }

        /// <summary>
        /// Applies the selected family to the preview; with no selection (ItemIndex -1) the preview
        /// keeps its current font. The size is then set to 100, which replaces the 24 set in
        /// DoInitControls once Execute calls this handler.
        /// </summary>
        internal void fFamilyClick(
          object _sender
        )
        {
          if ( cmbFonts.ItemIndex < 0 ) return ;

          pnlPreview.FontFamily = cmbFonts[cmbFonts.ItemIndex] ;
          pnlPreview.FontSize = 100;
        }

        /// <summary>
        /// Runs when the letter edit changes: it updates inChar and the preview, then rewrites the
        /// code edit to match.
        /// </summary>
        internal void fLetterChange(
          object _sender
        )
        {
            // Empty text gives the null character, so inChar and the preview stay defined when the
            // edit is cleared.
            inChar = (!String.IsNullOrEmpty(edLetter.Text)) ? edLetter.Text[0] : '\0';
            setPreviewChar( inChar );
      
          // set code from letter
          edCode.OnChange = null;
            // edCode's OnChange was detached just above, so writing the code text here does not
            // run fCodeChange, which would write edLetter back and loop; it is reattached at the
            // end.
            if (!String.IsNullOrEmpty(edLetter.Text))
            {
                // The UTF-16 little-endian bytes put the first character's high byte in bytes[1]
                // and its low byte in bytes[0]. They are printed high byte first, as two hex
                // digits each, so 'A' (bytes 41 00) gives the code text 0041.
                Byte[] bytes = System.Text.Encoding.Unicode.GetBytes(edLetter.Text);
                edCode.Text = LorlaRel.RTL.__Global.Format("%.2x", new object[] { bytes[1] }) + LorlaRel.RTL.__Global.Format("%.2x", new object[] { bytes[0] });
            }
            else
                edCode.Text = "";
          edCode.OnChange = fCodeChange;
        }

      internal void fCodeChange(
          object _sender
        )
        {
          int ln;
          Byte[] bm = new Byte[2];

            bm[0] = 0;
            bm[1] = 0;

          String ss = edCode.Text;
          // Null text counts as length zero.
          ln = (ss != null) ? ss.Length : 0;
          // Left-pads to four characters. For "41" (ln = 2) the loop runs for i = 3 and i = 2,
          // giving "0041"; text of four or more characters is not padded, and only its first four
          // are read below.
          for( int i = 3; i >= ln; --i )
              ss = "0" + ss;

            // Characters 3-4 form the low byte and characters 1-2 the high byte, each pair
            // prefixed with '$' for StrToInt, matching the hex output of fLetterChange. For "0041"
            // this gives bm = {0x41, 0x00}.
            bm[0] = (Byte)LorlaRel.RTL.__Global.StrToInt("$" + (new string(ss[2], 1)) + (new string(ss[3], 1)));
            bm[1] = (Byte)LorlaRel.RTL.__Global.StrToInt("$" + (new string(ss[0], 1)) + (new string(ss[1], 1)));

            // Decoding the two bytes as UTF-16 little-endian gives one character, 'A' in the
            // example.
            char[] cr = System.Text.Encoding.Unicode.GetChars(bm);

            // fLetterChange is detached while the letter is written, for the same reason edCode is
            // detached in fLetterChange.
            edLetter.OnChange = null;
            edLetter.Text = new string(cr[0],1);
            edLetter.OnChange = fLetterChange;
            
            if (!String.IsNullOrEmpty(edLetter.Text))
                inChar = edLetter.Text[0];
            else
                inChar = '\0';
            setPreviewChar( inChar );
        }

        /// <summary>
        /// Rebuilds the preview's style from all four checkboxes, setting or clearing each flag. It
        /// gives the same result whichever box was clicked, and also when Execute calls it with
        /// null.
        /// </summary>
        internal void fStyleClick(
         object _sender
        )
        {
          if( chkBold.Checked    ) pnlPreview.FontStyle |=  DRAROVEL_FontStyle.Bold ;
                                                       else pnlPreview.FontStyle &= ~DRAROVEL_FontStyle.Bold ;

          if( chkItalic.Checked  ) pnlPreview.FontStyle |=  DRAROVEL_FontStyle.Italic ;
                                                       else pnlPreview.FontStyle &= ~DRAROVEL_FontStyle.Italic ;

          if( chkUnderline.Checked ) pnlPreview.FontStyle |=  DRAROVEL_FontStyle.Underline ;
                                                        else pnlPreview.FontStyle &= ~DRAROVEL_FontStyle.Underline ;

          if( chkStrikeOut.Checked ) pnlPreview.FontStyle |=  DRAROVEL_FontStyle.StrikeOut ;
                                                        else pnlPreview.FontStyle &= ~DRAROVEL_FontStyle.StrikeOut ;
          pnlPreview.Invalidate();
        }

        internal void fOnCodeType(
          object _sender
        )
        {
            btnOK.Enabled = !(String.IsNullOrEmpty(new string(inChar, 1)));
        }
        #endregion Private Events

        #region Private routines

        /// <summary>
        /// Copies every name from the context's font list into the sorted combo; the list is freed
        /// in finally even if adding fails.
        /// </summary>
        internal void fillFonts()
        {
            LorlaRel.RTL.TStringList lst = null;
            try
            {
                lst = pvl.getAllFonts();
                for ( int i = 0; i <= lst.Count - 1; i++ )
                {
                    cmbFonts.ItemsAdd( lst[i] ) ;
                }
            }
            finally
            {
                object __disp = lst;
                LorlaRel.RTL.__Global.FreeObject( ref __disp ) ;
                lst = (LorlaRel.RTL.TStringList)__disp;
            }
        }

        /// <summary>
        /// An ampersand is doubled, the usual way to show a literal '&amp;' in a control caption
        /// instead of an accelerator marker.
        /// </summary>
        internal void setPreviewChar( 
            char _char     //!< character
            )
        {
            pnlPreview.Caption = new string(_char, 1);
            if (_char == '&')
                pnlPreview.Caption += new string(_char, 1);
        }

        /// <summary>
        /// On OK this builds "family:char" or "family:char:styles"; for example, Arial with 'A' and
        /// no styles gives "Arial:A". A '|' character is written as its decimal code, 124. Because
        /// of the as cast, Symbol becomes null if Prepare returns some other type. On any other
        /// result Symbol keeps its previous value, and proc is called in every case.
        /// </summary>
        internal void doModalResult(DRAROVEL_PvlModalResult _result)
        {
            if (_result == DRAROVEL_PvlModalResult.OK)
            {
                String fs = __Global.ConstructParamFontStyle(pnlPreview.FontStyle);
                String code;
                if (inChar == '|') code = LorlaRel.RTL.__Global.IntToStr((int)inChar);
                else code = new string(inChar, 1);
                if ( !String.IsNullOrEmpty( fs ) )
                    fs           = pnlPreview.FontFamily + ":" + code + ":" + fs;
                else
                    fs = pnlPreview.FontFamily + ":" + code;

                inSymbol = __Global.SymbolList().Prepare(fs) as DRAROVEL_SymbolFont;
            }

            if (proc != null)
                proc(_result);
        }
        #endregion Private routines

        #region Overrieds

        /// <inheritdoc/>
        protected internal override void DoInitForm()
        {
            Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_DLGFONT);

            ClientHeight = 262;
            ClientWidth = 282;

            Name = "DRAROVEL_ControlLegendFNT";

        }
        /// <inheritdoc/>
        protected internal override void DoInitControls()
        {
            int thght;

            // Kept in a field because fillFonts uses it later to get the font list.
            pvl = DRAROVEL_PvlContext.MetaClass.Instance.Initialize(FormInstance.Content, this);

            // thght tracks the top position as the label and combo are stacked down from the top
            // margin.
            thght = pvl.VMargin;

            lblFont = pvl.TLabel();
            lblFont.Place(-1, 0, null, pvl.HMargin, null, thght);
            lblFont.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_DLGFONT_LBLFONT);
            thght += lblFont.Height + pvl.LSpace;

            cmbFonts = pvl.TComboBox();
            cmbFonts.Place(-pvl.HMargin, 0, null, pvl.HMargin, null, thght);
            cmbFonts.TabOrder = 0;
            cmbFonts.Sorted = true;
            cmbFonts.Text = "cmbFonts";
            cmbFonts.OnChange = fFamilyClick;

            pnlPreview = pvl.TPreviewPanel();
            // The preview sits below the combo, half a button height further down; the checkboxes
            // are aligned with its top, and the letter and code rows with its bottom.
            pnlPreview.Place(150, 150, null, -pvl.HMargin, null, cmbFonts.Top + cmbFonts.Height + btnOK.Height / 2);
            pnlPreview.Border = true;
            pnlPreview.TabOrder = 7;
            pnlPreview.FontFamily = "Tahoma";
            pnlPreview.FontSize = 24;

            chkBold = pvl.TCheckBox();
            chkBold.Place(100, 18, null, pvl.HMargin, null, pnlPreview.Top);
            chkBold.FontStyle |= DRAROVEL_FontStyle.Bold;
            chkBold.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_DLGFONT_CHKBOLD);
            chkBold.TabOrder = 1;
            chkBold.OnClick = fStyleClick;

            chkItalic = pvl.TCheckBox();
            chkItalic.Place(100, 18, null, pvl.HMargin, chkBold, chkBold.Top + chkBold.Height + pvl.VSpace);
            chkItalic.FontStyle |= DRAROVEL_FontStyle.Italic;
            chkItalic.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_DLGFONT_CHKITALIC);
            chkItalic.TabOrder = 2;
            chkItalic.OnClick = fStyleClick;

            chkStrikeOut = pvl.TCheckBox();
            chkStrikeOut.Place(100, 18, null, pvl.HMargin, chkItalic, chkItalic.Top + chkItalic.Height + pvl.VSpace);
            chkStrikeOut.FontStyle |= DRAROVEL_FontStyle.StrikeOut;
            chkStrikeOut.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_DLGFONT_STRIKEOUT);
            chkStrikeOut.TabOrder = 3;
            chkStrikeOut.OnClick = fStyleClick;

            chkUnderline = pvl.TCheckBox();
            chkUnderline.Place(100, 18, null, pvl.HMargin, chkStrikeOut, chkStrikeOut.Top + chkStrikeOut.Height + pvl.VSpace);
            chkUnderline.FontStyle |= DRAROVEL_FontStyle.Underline;
            chkUnderline.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_DLGFONT_CHKUNDERLINE);
            chkUnderline.TabOrder = 4;
            chkUnderline.OnClick = fStyleClick;

            lblCode = pvl.TLabel();
            // The code row sits 20 units above the preview's bottom edge, and the letter row is
            // placed above it, so both edits end level with the preview.
            lblCode.Place(45, 20, null, pvl.HMargin, null, pnlPreview.Top + pnlPreview.Height - 20);
            lblCode.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_DLGFONT_CODE);
            edCode = pvl.TEdit();
            edCode.Place(40, 20, pnlPreview, -pvl.HSpace, null, lblCode.Top);
            edCode.TabOrder = 6;
            lblU = pvl.TLabel();
            lblU.Place(20, 20, edCode, -pvl.HSpace, null, lblCode.Top);
            lblU.Caption = "U+";

            lblLetter = pvl.TLabel();
            lblLetter.Place(45, 20, null, pvl.HMargin, lblCode, lblCode.Top - pvl.VSpace - lblLetter.Height);
            lblLetter.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_DLGFONT_LETTER);
            edLetter = pvl.TEdit();
            edLetter.Place(40, 20, pnlPreview, -pvl.HSpace, null, lblLetter.Top);
            edLetter.TabOrder = 5;
            edLetter.OnChange = fLetterChange;
            edLetter.OnKeyPress =  fLetterKeyPress;

            thght = lblLetter.Top + lblLetter.Height + pvl.VSpace;

            // The change handlers are attached only after both edits exist, since each handler
            // writes to the other edit.
            edCode.OnChange = fCodeChange;
            edCode.OnKeyPress = fCodeKeyPress;

            lblFont.FocusControl = cmbFonts;
            lblLetter.FocusControl = edLetter;
            lblCode.FocusControl = edCode;
            lblU.FocusControl = edCode;

            btnHelp.Visible = evnOnHelp != null;
            btnHelp.TabOrder = 8;
            btnCancel.TabOrder = 10;
            btnOK.TabOrder = 9;
            
            // Fonts are loaded last, once cmbFonts exists; Execute later selects one of them by
            // name.
            fillFonts();         
        }

        #endregion Overrieds

        #region Public routines

        /// <summary>
        /// Exceute dialog.
        /// </summary>
        /// <param name="_symbol">
        /// the symbol
        /// </param>
        /// <param name="_onhelp">
        /// on help event
        /// </param>
        /// <param name="_proc">
        /// procedure performed when modal result
        /// </param>
        public void Execute(
           DRAROVEL_SymbolFont _symbol,
           DRAROVEL_HelpEvent _onhelp,
           Action<DRAROVEL_PvlModalResult> _proc
           )
        {
            // The help handler is given on each call, so Help visibility is updated here as well.
            evnOnHelp = _onhelp;
            btnHelp.Visible = evnOnHelp != null;

            inSymbol = _symbol;
            // Symbol reads inSymbol, which was just set from _symbol. An existing symbol selects
            // its font by name through CompareText and copies its character and style flags into
            // the checkboxes.
            if (Symbol != null)
            {
                cmbFonts.ItemIndex = -1;
                for( int i = 0; i <= cmbFonts.ItemsCount - 1; i++)
                  if (LorlaRel.RTL.__Global.CompareText(cmbFonts[i], Symbol.Font.Name) == 0)
                  {
                      cmbFonts.ItemIndex = i;
                      break;
                    }
            
                    inChar = Symbol.Char;
                chkBold.Checked = (DRAROVEL_FontStyle.Bold & Symbol.Font.Style) != 0;
                chkItalic.Checked = (DRAROVEL_FontStyle.Italic & Symbol.Font.Style) != 0;
                chkUnderline.Checked = (DRAROVEL_FontStyle.Underline & Symbol.Font.Style) != 0;
                chkStrikeOut.Checked = (DRAROVEL_FontStyle.StrikeOut & Symbol.Font.Style) != 0;
            }
            else
            {
                // Without a symbol, the defaults are Arial and the letter 'A'.
                cmbFonts.ItemIndex = -1;
                for (int i = 0; i <= cmbFonts.ItemsCount - 1; i++)
                    if (LorlaRel.RTL.__Global.CompareText(cmbFonts[i], "Arial") == 0)
                    {
                        cmbFonts.ItemIndex = i;
                        break;
                    }
                inChar = 'A';
            }
            // If no name matched, the first font in the sorted list is used.
            if (cmbFonts.ItemIndex < 0) cmbFonts.ItemIndex = 0;

            // Called directly so the preview shows the selected family and checkbox styles before
            // the form opens.
            fFamilyClick(null);
            fStyleClick(null);

            // Setting the letter edit runs fLetterChange, which fills the code edit and the
            // preview character.
            edLetter.Text = new string(inChar, 1);
            // Updates the OK button's enabled state for the current character.
            fOnCodeType(null);

            proc = _proc;
            // proc is stored first because doModalResult, called through this lambda, reads it
            // when the form closes.
            ShowModal((d) => doModalResult(d));
        }

        /// <summary>
        /// Exceute dialog.
        /// </summary>
        /// <param name="_symbol">
        /// the symbol
        /// </param>
        /// <param name="_proc">
        /// procedure performed when modal result
        /// </param>
        public void Execute(DRAROVEL_SymbolFont _symbol, Action<DRAROVEL_PvlModalResult> _proc)
        {
            Execute(_symbol, null, _proc);
        }

        #endregion

        #region Properties
        /// <summary>
        /// Resulting Symbol.
        /// </summary>
        public DRAROVEL_SymbolFont Symbol
        {
            // Holds the symbol passed to Execute until OK replaces it with the newly prepared one.
            get { return inSymbol; }
        }
        #endregion Properties

        #region Constructors

        /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        ///   Create the form.
        /// </summary>
        /// <param name="_owner">
        ///   owner of the form
        /// </param>
        public DRAROVEL_ControlLegendFNT( object _owner ) : base( _owner )
        {
        }

        /// <summary>
        ///   Create the form.
        /// </summary>
        /// <param name="_owner">
        ///   owner of the form
        /// </param>
        /// <param name="_self">
        ///   form instance
        /// </param>
        public DRAROVEL_ControlLegendFNT( object _owner, DRAROVEL_PvlModalForm _self ) : base( _owner, _self )
        {
        }

        #endregion Constructors

        #region Metaclass

        #region MetaClass

        /// <summary>
        /// <inheritdoc cref="dynamic" select="node()"/>
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlModalForm.MetaClass
        {
            /// <summary>
            /// Global MetaClass object.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass() ;

            /// <inheritdoc/>
            protected internal MetaClass() : base()
            {
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_ControlLegendFNT);
            }

            /// <inheritdoc/>
            public override object @new(
               object _owner
            )
            {
               return new DRAROVEL_ControlLegendFNT( _owner ) ;
            }

            /// <inheritdoc/>
            public override object @new(
               object _owner,
               DRAROVEL_PvlModalForm _self
            )
            {
               return new DRAROVEL_ControlLegendFNT( _owner, _self ) ;
            }
        }
        #endregion MetaClass

        #endregion Metaclass

    }
}
