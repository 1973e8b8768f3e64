/*
 * Shows a modal dialog for picking a symbol from the SVG symbol library, either by category or by
 * searching captions. doShowForm fills the combo with the library's categories, selects the preset
 * category or the first entry, and calls combo_OnChange. That handler refills the visible list and
 * the parallel symbols list with symbol names from the library. Clicking an item prepares the
 * symbol at the same index into the symbol field, which callers read through Symbol once Execute
 * returns. DoInitControls creates combo, symbolList, symbols and lib, so it must run before
 * doShowForm, and doDestroy frees symbols.
 */
using System;
using System.Linq;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// DRAROVEL_PvlModalForm combining a DRAROVEL_PvlComboEdit and a DRAROVEL_PvlSVGList to enable a quick access to the symbol library.
    /// </summary>
    public class DRAROVEL_ControlSymbologyLibrary : DRAROVEL_PvlModalForm
    {
        #region Type declaration
        /// <summary>
        /// DRAROVEL_PvlModalForm MetaClass.
        /// </summary>
        public class MetaClass : DRAROVEL_PvlModalForm.MetaClass {
	
        /// <inheritdoc/>
			public override System.Type ActualType() {
				return typeof(DRAROVEL_ControlSymbologyLibrary);
			}

        /// <inheritdoc/>
			public override object @new( object _parent) {
			   return new DRAROVEL_ControlSymbologyLibrary(_parent) ;
			}

            /// <summary>
            /// Shared instance.
            /// </summary>
            public static readonly MetaClass Instance ;

            /// <summary>
            /// Class constructor.
            /// </summary>
            protected internal MetaClass(): base() {
                LorlaRel.RENNORIX.__Global.SetRunnings();
                LorlaRel.RTL.__Global.Initialize();

                Internal.Utils.__EntryPoint();
            }
            /// <summary>
            /// Creates the single shared Instance that GetMetaClass returns for every form of this
            /// type.
            /// </summary>
            static MetaClass() {
              Instance = new MetaClass(  ) ;
            }
		}

        #endregion

        #region Properties

        internal DRAROVEL_PvlPanel panel       ;
        internal DRAROVEL_PvlSVGList symbolList ;
        internal DRAROVEL_PvlComboEdit combo    ;
        /// <summary>
        /// Starts null and changes only on a list click with a non-empty item or through the Symbol
        /// setter.
        /// </summary>
        internal DRAROVEL_SymbolAbstract symbol    ;

        /// <summary>
        /// DoAfterCreate resets this to empty. When it is non-empty, doShowForm preselects that
        /// category and passes it to OpenForBrowsing.
        /// </summary>
        internal string onlyCategory ;

        /// <summary>
        /// Holds symbol names at the same indices as the symbolList items, so a clicked index maps
        /// back to a name. combo_OnChange clears and fills both together.
        /// </summary>
        internal LorlaRel.RTL.TStringList symbols   ;
        internal LorlaRel.RENNORIX.DRAROVEL_SymbolLibrarySVG lib ;
        #endregion

        #region Constructors

        /// <summary>
        /// Create the form.
        /// </summary>
        /// <param name="_parent">
        /// parent of the form
        /// </param>
        public DRAROVEL_ControlSymbologyLibrary( object _parent ) : base( _parent ) {
            Internal.Utils.__EntryPoint();
        }

        #endregion

        #region Overrides

        /// <inheritdoc/>
        protected internal override void DoInitForm()          {
            Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGLIB );
            ClientHeight = 289 ;
            ClientWidth = 372 ;
        }

        /// <inheritdoc/>
        protected internal override void DoInitControls()          {
            // OK is placed first because the list height and the combo's size and anchor are
            // computed from BtnOK.
            BtnOK.Place( 0, 20, null, -Context.HMargin, null, ClientHeight - BtnCancel.Height - Context.VMargin) ;

            symbolList = new DRAROVEL_PvlSVGList( Context) ;
            // The width fills the client area minus two horizontal margins. The height leaves room
            // for two vertical margins, four vertical spaces and the button row.
            symbolList.Place( ClientWidth - 2*Context.HMargin,
                               ClientHeight - 2 * Context.VMargin - 4 * Context.VSpace-BtnOK.Height,
                               null, Context.HMargin, null, Context.VMargin) ;
            symbolList.TabOrder = 1 ;

            symbolList.OnClick = (_sender)=>{
                // A negative ItemIndex means nothing is selected. In that case, and for a blank
                // entry, symbol keeps its previous value.
                if ( symbolList.ItemIndex < 0)
                    return;

                if ( LorlaRel.RTL.__Global.IsStringEmpty( symbolList[symbolList.ItemIndex]))
                    return;

                // The name is read from symbols rather than from the list text, which depends on
                // both lists having been filled in the same order.
                symbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare( symbols[symbolList.ItemIndex]) ;
            };

            // Cancel and Help are hidden, so OK is the only button shown.
            BtnCancel.Visible = false ;
            BtnHelp.Visible = false ;
            BtnOK.TabOrder = 2 ;

            combo = new DRAROVEL_PvlComboEdit( Context) ;
            // The width is the client width less OK's width, two margins and one HSpace, so the
            // combo fits beside OK at the same height.
            combo.Place( ClientWidth - BtnOK.Width - 2 * Context.HMargin - Context.HSpace, BtnOK.Height, BtnOK, -Context.HSpace, BtnOK, -1) ;
            combo.TabOrder = 0 ;

            // doPlaceButtons checks combo for null because it can run before this control exists.
            combo.OnChange = combo_OnChange ;

            symbols = new LorlaRel.RTL.TStringList() ;

            lib = LorlaRel.RENNORIX.DRAROVEL_SymbolLibrarySVG.Handle ;
        }

        /// <summary>
        /// Rebuilds the list from the combo text. Text matching a category exactly lists that whole
        /// category. Any other text of two or more characters searches all categories by caption,
        /// case-insensitively. For example, "ar" keeps a symbol captioned "Arrow", because "arrow"
        /// contains "ar".
        /// </summary>
        internal void combo_OnChange( object _sender ) {
            symbolList.ItemsClear() ;
            symbols.Clear() ;

            var txt = combo.Text ;
            int len;
            if (txt == null) len = 0 ; else len = txt.Length;

            // Empty text selects the second combo entry, so the text is read again below.
            if ( len == 0) combo.ItemIndex = 1 ;

            txt = combo.Text ;
            if (txt == null) len = 0 ; else len = txt.Length;

            // Texts of zero or one character leave the list and symbols empty.
            if ( len < 2) return;

            string catName ;
            bool any ;
            if ( lib.Categories.IndexOf( txt) > -1) {
                catName = txt ;
                any = false ;
            }
            else {
                // A single asterisk is passed to Loop to cover every category. The any flag turns
                // on caption filtering for this case.
                catName = new string (Convert.ToChar("*"), 1);
                any = true ;
            }

            // EndUpdate sits in the finally block, so list updating resumes even if the loop
            // throws.
            symbolList.BeginUpdate() ;

            LorlaRel.RTL.TStringList lst = new LorlaRel.RTL.TStringList() ;
            try {
                // Loop's result is copied into a local list, which is freed in the finally block.
                lst.Assign( lib.Loop( catName)) ;
                for ( int i = 0; i <= lst.Count - 1; i++)
                {
                    var name = lst[i] ;

                    var caption = lib.GetCaption(name) ;

                    if ( any && !LorlaRel.RTL.__Global.LowerCase( caption).Contains(LorlaRel.RTL.__Global.LowerCase( txt)))
                        continue;

                    symbols.Add( name) ;

                    symbolList.ItemsAdd( name) ;
                }
            }
            finally {
                symbolList.EndUpdate() ;

                {
                    object __obj__ = lst ; LorlaRel.RTL.__Global.FreeObject( ref __obj__);  ; lst = __obj__ as LorlaRel.RTL.TStringList;
                }
            }
        }

        /// <inheritdoc/>
        protected internal override void doPlaceButtons()          {
            base.doPlaceButtons();

            // The base layout is followed by re-placing OK and the combo with the same formulas as
            // DoInitControls.
            BtnOK.Place( 0, 20, null, -Context.HMargin, null, ClientHeight - BtnCancel.Height - Context.VMargin) ;

            if (combo != null) {
                combo.Place( ClientWidth - BtnOK.Width - 2 * Context.HMargin - Context.HSpace, BtnOK.Height, BtnOK, -Context.HSpace, BtnOK, -1) ;
            }
        }

        /// <inheritdoc/>
        public override void doShowForm()          {
            // An empty onlyCategory leaves the combo text as it is. The categories are appended
            // only after OpenForBrowsing.
            if ( !LorlaRel.RTL.__Global.IsStringEmpty( onlyCategory))
                combo.Text = onlyCategory;

            lib.OpenForBrowsing( onlyCategory);

            for ( int i = 0; i <= lib.Categories.Count - 1; i++)
                combo.ItemsAdd( lib.Categories[i]);

            // When onlyCategory is not in the combo, IndexOf gives -1 and Max raises it to 0, so
            // the first category is selected.
            var idx = LorlaRel.RTL.__Global.Max( 0, combo.IndexOf( onlyCategory)) ;
            combo.ItemIndex = (int)( idx );

            // Called directly so the list is filled for the initial selection before the user
            // types.
            combo_OnChange(this);
        }

        /// <inheritdoc/>
        protected internal override void DoRedraw()
        {
            symbolList.DoRedraw();
        }

        /// <inheritdoc/>
        protected internal override void DoAfterCreate() {
            onlyCategory = "" ;
        }

        /// <summary>
        /// Execute modal form. 
        /// </summary>
        /// <remarks>
        /// It calls DRAROVEL_PvlModalForm.ShowModal internally. User can simply check result instead
        /// of checking result on callback.
        /// </remarks>
        public DRAROVEL_PvlModalResult Execute() {
            return Execute( null) ;
        }

        /// <summary>
        /// Execute modal form.
        /// </summary>
        /// <remarks>
        /// It calls DRAROVEL_PvlModalForm.ShowModal internally. User can simply check result instead
        /// of checking result on callback.
        /// </remarks>
        /// <param name="_proc">
        /// action to be called on OK action.
        /// </param>
        public DRAROVEL_PvlModalResult Execute( Action<DRAROVEL_PvlModalResult> _proc) {
            // The second argument is true only when a callback is supplied.
            var myRes = ShowModal( _proc, _proc != null) ;
            return myRes;
        }

        /// <summary>
        /// Selected symbol.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_SymbolAbstract Symbol { get {
                return symbol ;
            }
             set {
                symbol = value ;
            }
        }

        /// <summary>
        /// Default selected category.
        /// </summary>
        public string OnlyCategory { get {
                return onlyCategory ;
            }
             set {
                onlyCategory = value ;
            }
        }

        /// <inheritdoc/>
        protected internal override void doDestroy() {
            {
                // Frees the symbols list created in DoInitControls before the base cleanup runs.
                object __obj__ = symbols ; LorlaRel.RTL.__Global.FreeObject( ref __obj__);  ; symbols = __obj__ as LorlaRel.RTL.TStringList;
            }
            base.doDestroy();
        }

        #endregion

        #region Public

        /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass() {
            return DRAROVEL_ControlSymbologyLibrary.MetaClass.Instance;
        }

        #endregion

    }

}
