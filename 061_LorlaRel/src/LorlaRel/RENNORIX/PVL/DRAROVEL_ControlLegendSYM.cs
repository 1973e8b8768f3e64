/*
 * Lets the user choose a legend symbol from a file, a font dialog or the symbol library dialog,
 * and shows it in a preview panel with an option to draw picture symbols transparent. Execute
 * prepares the symbol the caller names, draws the preview and sets the transparency box, then
 * shows the form. Each later choice goes through setSymbol followed by updatePreview, which keep
 * oSymbol, the checkbox and the preview bitmap in agreement. Transparency travels in the symbol
 * name as a '?TRUE' suffix, which stripParams removes and loadSymbol appends again. The caller
 * reads Symbol from its result callback.
 */
using System;
using System.Drawing;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
    public class DRAROVEL_ControlLegendSYM : DRAROVEL_PvlModalForm
    {

        #region protected

        internal DRAROVEL_PvlButton        btnFont        ;
        internal DRAROVEL_PvlButton        btnFile        ;
        internal DRAROVEL_PvlPreviewPanel  pnlPreview        ;
        /// <summary>
        /// Preview size taken from the panel at layout time, before any scaling; updatePreview
        /// multiplies it by the current scale factors.
        /// </summary>
        internal int                    iPreviewWidth  ;
        internal int                     iPreviewHeight      ;
        internal DRAROVEL_PvlCheckBox        chkTransparent       ;
        internal DRAROVEL_PvlOpenDialog        dlgOpen       ;
        internal DRAROVEL_PvlButton        btnLibrary        ;
        /// <summary>
        /// Current choice, shared by every handler; null until Execute or a handler prepares a
        /// symbol.
        /// </summary>
        internal DRAROVEL_SymbolAbstract        oSymbol        ;
        /// <summary>
        /// Bitmap last handed to the preview panel; it is replaced on each updatePreview that has a
        /// symbol and freed in doDestroy.
        /// </summary>
        internal DRAROVEL_Bitmap          oBitmap         ;

        #endregion  protected


        #region private
        /// <summary>
        /// Opens the font symbol dialog with the current symbol when that is a font symbol, and
        /// with null otherwise, and passes this form's help handler on to it.
        /// </summary>
        internal void doFontClick( object _sender)
        {
            DRAROVEL_ControlLegendSYM LLSYM = this;
            var LFSYM = new DRAROVEL_ControlLegendFNT( this as object );

            DRAROVEL_SymbolFont LFSymbol = (LLSYM.oSymbol is DRAROVEL_SymbolFont) ? (LLSYM.oSymbol as DRAROVEL_SymbolFont) : null;
            LFSYM.Execute(LFSymbol, LLSYM.evnOnHelp, (DRAROVEL_PvlModalResult modal_result) =>
            {
                if (modal_result == DRAROVEL_PvlModalResult.OK)
                {
                    // Only an OK result replaces the choice and redraws the preview; any other
                    // result leaves the current symbol as it was.
                    LLSYM.setSymbol(LFSYM.Symbol);
                    LLSYM.updatePreview();
                }
            });
        }


        /// <summary>
        /// Pre-fills the file dialog with the current symbol's name without its parameters; a font
        /// symbol or no symbol starts from an empty file name.
        /// </summary>
        internal void doFileClick( object _sender)
        {
            DRAROVEL_ControlLegendSYM LLSYM = this;
            if (LLSYM.oSymbol == null || LLSYM.oSymbol is DRAROVEL_SymbolFont)
                LLSYM.dlgOpen.FileName = "";
            else
                LLSYM.dlgOpen.FileName = LLSYM.stripParams(LLSYM.oSymbol.Name);
            // The open dialog's result is checked directly, and the chosen file goes through
            // loadSymbol so the transparency box is applied.
            if (LLSYM.dlgOpen.Execute() == DRAROVEL_PvlModalResult.OK)
                LLSYM.loadSymbol(LLSYM.dlgOpen.FileName);
        }

        /// <summary>
        /// Prepares the current symbol again under its stripped name, adding or leaving out the
        /// transparency suffix to match the new check state. setSymbol enables the box only for a
        /// picture symbol, so oSymbol is expected to be set here.
        /// </summary>
        internal void doTransparentClick( object _sender)
        {
            DRAROVEL_ControlLegendSYM LLSYM = this;
            LLSYM.loadSymbol(LLSYM.oSymbol.Name);
        }

        /// <summary>
        /// Same pattern as doFontClick but with the library picker. Its Symbol may be null if no
        /// row was clicked; in that case setSymbol clears the choice and updatePreview leaves the
        /// old bitmap in place.
        /// </summary>
        internal void doLibraryClick( object _sender)
        {
            DRAROVEL_ControlLegendSYM LLSYM = this;
            var LFSYM = new DRAROVEL_ControlLegendLIB( this as object );            
            LFSYM.Execute((DRAROVEL_PvlModalResult modal_result) => {
                if (modal_result == DRAROVEL_PvlModalResult.OK)
                {
                    LLSYM.setSymbol(LFSYM.Symbol);
                    LLSYM.updatePreview();
                }
            });
        }


        /// <summary>
        /// Stores the symbol and keeps the transparency box in line with it.
        /// </summary>
        internal void setSymbol(DRAROVEL_SymbolAbstract _symbol)
        {
            oSymbol = _symbol;
            chkTransparent.Enabled = oSymbol != null && (oSymbol is DRAROVEL_SymbolPicture);
            // Clearing the check when the box is disabled stops a stale check from adding the
            // suffix on the next loadSymbol.
            if (!chkTransparent.Enabled)
                chkTransparent.Checked = false;
        }

        /// <summary>
        /// Cuts the name at the first '?', dropping the parameter part, and returns names without a
        /// '?' unchanged. For example, 'pic.png?TRUE' gives 'pic.png'.
        /// </summary>
        internal string stripParams(string _name)
        {
            int LP = LorlaRel.RTL.__Global.Pos("?", _name);
            if (LP > 0)
                return LorlaRel.RTL.__Global.Copy(_name, 0, LP - 0);
            else
                return _name;
        }

        /// <summary>
        /// Redraws the preview bitmap for oSymbol at the current scale; with no symbol it returns,
        /// and the panel keeps what it showed before.
        /// </summary>
        internal void updatePreview()
        {
            DRAROVEL_ControlLegendSYM LL = this;
            if (oSymbol != null)
            {
                // Worked example: a 150-pixel panel with CanvasScale 1, GUIScale 1.5 and PPIFix 1
                // gives a 225-pixel bitmap.
                int LWidth =(int)LorlaRel.RTL.__Global.RoundS( iPreviewWidth * CanvasScale * LorlaRel.RENNORIX.__Global.GUIScale * PPIFix );  
                int LHeight = (int)LorlaRel.RTL.__Global.RoundS(iPreviewHeight * CanvasScale * LorlaRel.RENNORIX.__Global.GUIScale * PPIFix);  
                oBitmap = new DRAROVEL_Bitmap(LWidth, LHeight);
                // A styled panel draws the symbol with the panel's styled area colour and silver;
                // otherwise the plain overload is used.
                if (pnlPreview.IsStyled)
                    oBitmap.DrawSymbol(oSymbol.Name, PPI, pnlPreview.StyledAreaColor, DRAROVEL_Color.Silver);
                else
                    oBitmap.DrawSymbol(oSymbol.Name, PPI);
                pnlPreview.Bitmap = oBitmap;
                // Invalidate makes the panel repaint with the new bitmap.
                pnlPreview.Invalidate();
            }
        }

        /// <summary>
        /// Prepares a symbol from a name after removing any parameter, and appends '?TRUE' when the
        /// transparency box is checked. For example, 'pic.png' with the box checked prepares
        /// 'pic.png?TRUE'.
        /// </summary>
        internal void loadSymbol(  string _name)
        {
            DRAROVEL_ControlLegendSYM LL = this;
            string LName = LL.stripParams(_name);
            if (chkTransparent.Checked)
                LL.setSymbol(LorlaRel.RENNORIX.__Global.SymbolList().Prepare(LName + "?TRUE"));
            else
                LL.setSymbol(LorlaRel.RENNORIX.__Global.SymbolList().Prepare(LName));
            LL.updatePreview();
        }

        #endregion

        #region DoInitForm

            /// <inheritdoc/>
            protected internal override void DoInitForm (
            )
            {
                var LForm  = this;
                LForm.Caption =  LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGSYMBOL ) ;
                LForm.ClientHeight = 231 ;
                LForm.ClientWidth = 260 ;
                LForm.Name = @"DRAROVEL_ControlLegendSYM";
            }
        #endregion

        #region DoInitControls

            /// <inheritdoc/>
            protected internal override void DoInitControls (
            )
            {
                var LL = this;
				int LTop;

                var LContext = DRAROVEL_PvlContext.MetaClass.Instance.Initialize( LL.FormInstance.Content, this ) ;

                // Left column: the File, Font and Library buttons, each 75 by 25, stacked down
                // from the top margin with one vertical gap between them.
                LTop = LContext.VMargin;
                btnFile        = LContext.TButton          ( ) ;
                btnFile        .Place(75, 25, null, LContext.HMargin, null, LTop);                
                btnFile        .Caption =  LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGSYMBOL_FILE ) ;
                btnFile        .OnClick = new DRAROVEL_PvlEvent( doFileClick ) ;
                btnFile        .TabOrder = 0 ;

                LTop = LTop + btnFile.Height + LContext.VSpace;
                btnFont        = LContext.TButton          ( ) ;
                btnFont        .Place(75, 25, null, LContext.HMargin, null, LTop);                
                btnFont        .Caption =  LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGSYMBOL_FONT ) ;
                btnFont        .OnClick = new DRAROVEL_PvlEvent( doFontClick ) ;
                btnFont        .TabOrder = 1 ;

                LTop = LTop + btnFont.Height + LContext.VSpace;
                btnLibrary        = LContext.TButton          ( ) ;
                btnLibrary        .Place(75, 25, null, LContext.HMargin, null, LTop);                
                btnLibrary        .Caption =  LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGSYMBOL_LIB ) ;
                btnLibrary        .OnClick = new DRAROVEL_PvlEvent( doLibraryClick ) ;
                btnLibrary        .TabOrder = 2 ;


                // LTop is reset so that the right column, with the preview panel and the
                // transparency box, starts level with the first button.
                LTop = LContext.VMargin;
                pnlPreview        = LContext.TPreviewPanel    ( ) ;
                pnlPreview        .Place(150, 150, null, -LContext.HMargin, null, LTop);
                pnlPreview        .Border = true ;
                pnlPreview        .Caption =  LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_NONE ) ;
                pnlPreview        .TabOrder = 3 ;

                LTop = LTop + pnlPreview.Height + LContext.VSpace;
                chkTransparent        = LContext.TCheckBox(        ) ;
                chkTransparent        .Place(150, 17, null, -LContext.HMargin, null, LTop);
                chkTransparent        .Caption =  LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGSYMBOL_TRANSPARENT ) ;
                chkTransparent        .OnClick = new DRAROVEL_PvlEvent( doTransparentClick ) ;
                chkTransparent        .TabOrder = 4 ;


                // Help is shown only when a help handler is set; Execute repeats this test after
                // storing its own handler.
                LL.btnHelp.Visible = ( LL.evnOnHelp != null );
                LL.btnHelp.TabOrder = 5 ;

                LL.btnCancel.TabOrder = 7 ;
                // OK comes before Cancel in tab order.
                LL.btnOK.TabOrder = 6 ;

                dlgOpen        = LContext.TOpenDialog      (         ) ;
                dlgOpen        .Filter =  LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGSYMBOL_FILTER ) ;

                // Read after Place, so these hold the laid-out panel size that updatePreview
                // scales.
                iPreviewWidth = pnlPreview.Width;
                iPreviewHeight = pnlPreview.Height;
            }
        #endregion

        #region DoRedraw

            /// <inheritdoc/>
            protected internal override void DoRedraw (
            )
            {
                // Redraws the panel and then rebuilds the preview bitmap, so a scale change is
                // picked up, before the base redraw runs.
                var LL = this;
                pnlPreview.DoRedraw();
                LL.updatePreview();
                base.DoRedraw();
            }
        #endregion

        #region Execute

            /// <summary>
            /// Dialog invoke
            /// </summary>
            /// <param name="_name">symbol name.</param>
            /// <param name="_onhelp">onhelp event.</param>
            /// <param name="_proc">callback proc.</param>
            public void Execute( string _name, DRAROVEL_HelpEvent _onhelp, Action<DRAROVEL_PvlModalResult> _proc )
            {
                DRAROVEL_ControlLegendSYM LL = this;

                // The help handler is stored first because the font dialog opened by doFontClick
                // receives it.
                LL.evnOnHelp = _onhelp;
                LL.btnHelp.Visible = (LL.evnOnHelp != null);

                // The name is prepared as given, parameters included, so a '?TRUE' suffix from the
                // caller reaches the symbol list.
                LL.setSymbol(LorlaRel.RENNORIX.__Global.SymbolList().Prepare(_name));
                LL.updatePreview();

                // The box is checked only for a picture symbol whose name holds a '?'. This is set
                // after setSymbol, which clears the box for non-picture symbols. For example,
                // 'pic.png?TRUE' naming a picture checks the box.
                int LP = (oSymbol is DRAROVEL_SymbolPicture) ? LorlaRel.RTL.__Global.Pos("?", _name) : 0;
                chkTransparent.Checked = (LP > 0);
                // Shows the form; the callback receives the modal result and can read Symbol.
                ShowModal( _proc);
            }

            /// <summary>
            /// Dialog invoke (without help).
            /// </summary>
            /// <param name="_name">symbol name.</param>
            /// <param name="_proc">callback proc.</param>
            public void Execute(string _name, Action<DRAROVEL_PvlModalResult> _proc)
            {
                DRAROVEL_ControlLegendSYM LL = this;
                DRAROVEL_HelpEvent LE = null;
                // A null handler hides the Help button.
                LL.Execute(_name, LE, _proc);
            }

        #endregion

        #region lifecycle

            /// <inheritdoc/>
            protected internal override void doDestroy()
            {
                // Frees the last preview bitmap before the base teardown.
                object LObj = oBitmap;
                LorlaRel.RTL.__Global.FreeObject( ref LObj ) ;
                oBitmap = ( DRAROVEL_Bitmap )LObj;
                base.doDestroy( );
            }

        #endregion

        #region Symbol
        /// <summary>
        /// Symbol.
        /// </summary>
        public DRAROVEL_SymbolAbstract Symbol
        {
            // Last prepared symbol: the one from Execute if the user changed nothing, and it may
            // be null.
            get { return oSymbol; }
        }
        #endregion

        #region Context
            /// <inheritdoc/>
            public new class MetaClass : DRAROVEL_PvlModalForm.MetaClass
            {
                public static readonly new MetaClass Instance = new DRAROVEL_ControlLegendSYM.MetaClass ( ) ;
                protected internal MetaClass ( )
                {
                }

                override public Type ActualType()
                {
                    return typeof( DRAROVEL_ControlLegendSYM );
                }

                override public object @new( object _owner )
                {
                    return new DRAROVEL_ControlLegendSYM( _owner ) ;
                }

                override public object @new( object _owner, DRAROVEL_PvlModalForm _self
                )
                {
                    return new DRAROVEL_ControlLegendSYM( _owner, _self ) ;
                }

            } // MetaClass
            #endregion

        #region RTTI

            /// <inheritdoc/>			
            public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
            {
                return DRAROVEL_ControlLegendSYM.MetaClass.Instance;
            }

        #endregion RTTI

        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_owner">owner control</param>
        public DRAROVEL_ControlLegendSYM(object _owner) : base( _owner ) {}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_owner">owner control</param>
        /// <param name="_self">self</param>
        public DRAROVEL_ControlLegendSYM( object _owner, DRAROVEL_PvlModalForm _self) : base( _owner, _self ) { }
		
        #endregion constructor
    } // DRAROVEL_ControlLegendSYM

}
