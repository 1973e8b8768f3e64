/*
 * Shows a modal picker over the SVG symbol library. A combo box of library categories drives a
 * scrollable list of symbol names, and clicking a name prepares that symbol for the caller.
 * DoInitControls builds the controls and fills the combo, then DoShowForm and each combo change
 * rebuild the list through doCategoryChange, and doSymbolClick turns the clicked row into the
 * Symbol property. The list control and the lstNames string list are filled in step, so one row
 * index selects the same entry in both. Combo text that is not a category name becomes a caption
 * search across all symbols.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
    public class DRAROVEL_ControlLegendLIB : DRAROVEL_PvlModalForm
    {
        #region private

        internal DRAROVEL_PvlPanel        pnlList            ;
        internal DRAROVEL_PvlSVGList        lstSymbols            ;
        internal DRAROVEL_PvlComboEdit        cmbCategory            ;
        /// <summary>
        /// Symbol prepared by the last accepted click, and the value Symbol returns; it stays null
        /// until a row with a name is clicked.
        /// </summary>
        internal DRAROVEL_SymbolAbstract oSymbol       ;
        /// <summary>
        /// Symbol names in the same order as the rows of lstSymbols; created in fillCategories and
        /// freed in doDestroy.
        /// </summary>
        internal LorlaRel.RTL.TStringList    lstNames   ;
        internal DRAROVEL_SymbolLibrarySVG   oLibrary      ;

        /// <summary>
        /// Creates lstNames, opens the shared library for browsing and copies its category names
        /// into the combo, selecting the first one. It has to run before doCategoryChange, which
        /// uses both lstNames and oLibrary.
        /// </summary>
        internal void fillCategories(object _sender)
        {
            lstNames = new LorlaRel.RTL.TStringList();
            oLibrary = DRAROVEL_SymbolLibrarySVG.Handle;
            oLibrary.OpenForBrowsing();
            for ( int I = 0 ; I <= oLibrary.Categories.Count - 1; I++ )
                cmbCategory.ItemsAdd( oLibrary.Categories[I] );
            cmbCategory.ItemIndex = 0;
        }

        /// <summary>
        /// Rebuilds the symbol list from the combo text. An existing category name lists that
        /// category's symbols, and any other text of two or more characters lists every symbol
        /// whose caption contains it, ignoring case.
        /// </summary>
        internal void doCategoryChange( object _sender)
        {
            lstSymbols.ItemsClear();
            lstNames.Clear();
            // An empty combo falls back to the second item, and the list is then built from the
            // text that leaves.
            if (LorlaRel.RTL.__Global.Length(cmbCategory.Text)==0)
                cmbCategory.ItemIndex = 1;

            string LCategory= cmbCategory.Text;
            // Text shorter than two characters leaves both lists empty.
            if (LorlaRel.RTL.__Global.Length( LCategory) <2)
                return;
            string MExpression;
            bool NFilter;
            if (oLibrary.Categories.IndexOf(LCategory) > -1)
            {
                MExpression = LCategory;
                NFilter = false;
            }
            else
            {
                // The text is not a category, so every symbol is queried and filtered by caption
                // below. For example, typing 'Arr' keeps the names whose lower-cased caption
                // contains 'arr'.
                MExpression = "*";
                NFilter = true;
            }

            // BeginUpdate is paired with EndUpdate in the finally block, so a failing library call
            // still ends the update and frees the temporary list.
            lstSymbols.BeginUpdate();
            LorlaRel.RTL.TStringList oth = new LorlaRel.RTL.TStringList(  );
            try
            {

                // The result of Loop is copied into oth, which this method frees when it is done.
                oth.Assign( oLibrary.Loop(MExpression ) );
                for ( int I = 0 ; I <= oth.Count - 1; I++ )
                {
                    string LName = oth[I];
                    string LCaption =  oLibrary.GetCaption( LName );

                    if (NFilter && !LorlaRel.RTL.__Global.LowerCase(LCaption).Contains(LorlaRel.RTL.__Global.LowerCase( LCategory))) continue;

                    {
                        lstNames.Add(LName);
                        lstSymbols.ItemsAdd(LName);
                    }
                }
            }
            finally{ lstSymbols.EndUpdate(); object LObj = oth; LorlaRel.RTL.__Global.FreeObject( ref LObj ) ;}
        }

        internal void doSymbolClick( object _sender)
        {
            // A click on a row with an empty name keeps the symbol that was prepared before.
            if (LorlaRel.RTL.__Global.IsStringEmpty( lstSymbols[ lstSymbols.ItemIndex ]))
                return;
            if (lstSymbols.ItemIndex<0)
                return;
            // Prepares the symbol through the global symbol list, using the name at the clicked
            // row's index in lstNames.
            oSymbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare( lstNames[ lstSymbols.ItemIndex ]);
        }

        #endregion

        #region DoInitForm

            /// <inheritdoc/>
            protected internal override void DoInitForm (
            )
            {
                var LForm  = this;
                LForm.Caption =  LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGLIB ) ;
                LForm.ClientHeight = 289 ;
                LForm.ClientWidth = 372 ;
            }
        #endregion

        #region DoInitControls

            /// <inheritdoc/>
            protected internal override void DoInitControls (
            )
            {
                var LForm  = this;

                var LContext = DRAROVEL_PvlContext.MetaClass.Instance.Initialize( LForm.FormInstance.Content, this ) ;

                // OK is anchored near the bottom: its top comes from the client height minus the
                // Cancel button's height and the bottom margin. The panel and the combo are laid
                // out around it.
                LForm.btnOK.Place(0, 0, null, -LContext.HMargin, null, LForm.ClientHeight - LForm.btnCancel.Height - LContext.VMargin);

                pnlList        = LContext.TPanel           (     ) ;
                // The panel spans the client width minus both side margins. Its height is what
                // remains after both margins, four vertical gaps and the OK button's height.
                pnlList        .Place(LForm.ClientWidth - 2 * LContext.HMargin, LForm.ClientHeight - 2 * LContext.VMargin - 4 * LContext.VSpace - LForm.btnOK.Height, null, LContext.HMargin, null, LContext.VMargin);
                pnlList        .Scrollable = true ;
                pnlList        .TabOrder = 1 ;

                lstSymbols        = LContext.TSVGList       (      ) ;
                lstSymbols        .OnClick = new DRAROVEL_PvlEvent( doSymbolClick ) ;
                pnlList        .AddComponent( lstSymbols ) ;

                // Cancel and Help are hidden, which leaves OK as the only button, so a caller that
                // gets OK should still check Symbol for null.
                LForm.btnCancel.Visible = false ;
                LForm.btnHelp  .Visible = false;

                LForm.btnOK.TabOrder = 2 ;                

                cmbCategory        = LContext.TComboEdit        (        ) ;
                // The combo is placed relative to btnOK. Its width is the client width minus the
                // OK button, both margins and one horizontal gap, which lets it sit beside the
                // button.
                cmbCategory        .Place(LForm.ClientWidth - LForm.btnOK.Width - 2 * LContext.HMargin - LContext.HSpace, 20, LForm.btnOK, -LContext.HSpace, LForm.btnOK, -1);
                cmbCategory        .TabOrder = 0 ;
                cmbCategory        .OnChange = new DRAROVEL_PvlEvent( doCategoryChange ) ;

                // Called last, so cmbCategory already exists and has its OnChange handler before
                // the categories are added.
                fillCategories( this ) ;
            }
        #endregion

        #region DoShowForm

            /// <inheritdoc/>
            public override void DoShowForm (
            )
            {
                var LForm  = this;
                // Builds the list each time the form is shown, from whatever text the combo holds
                // at that moment.
                LForm.doCategoryChange( this ) ;
            }
        #endregion

        #region DoRedraw

            /// <inheritdoc/>
            protected internal override void DoRedraw (
            )
            {
                // Only the symbol list is redrawn; this override does not call the base DoRedraw.
                lstSymbols.DoRedraw();
            }
        #endregion

        #region Execute

            /// <summary>
            /// Dialog invoke
            /// </summary>
            /// <param name="_proc">callback proc.</param>
            public void Execute( Action<DRAROVEL_PvlModalResult> _proc )
            {
                // The callback receives the modal result, and the caller reads Symbol from inside
                // it.
                ShowModal( _proc);
            }
        #endregion

        #region Symbol

            /// <summary>
            /// Symbol.
            /// </summary>
            public DRAROVEL_SymbolAbstract Symbol
            {
                // Null when no named row was clicked, even if the dialog closes with OK.
                get { return oSymbol; }
            }

        #endregion

        #region lifecycle

            /// <inheritdoc/>
            protected internal override void doDestroy( )
            {
                // Frees the name list before the base class tears the form down.
                object LObj = lstNames;
                LorlaRel.RTL.__Global.FreeObject( ref LObj ) ;
                lstNames = ( LorlaRel.RTL.TStringList )LObj;
                base.doDestroy( );
            }

        #endregion

        #region Context
            /// <inheritdoc/>
            public new class MetaClass : DRAROVEL_PvlModalForm.MetaClass
            {
                public static readonly new MetaClass Instance = new DRAROVEL_ControlLegendLIB.MetaClass ( ) ;
                protected internal MetaClass ( )
                {
                }

                override public Type ActualType()
                {
                    return typeof( DRAROVEL_ControlLegendLIB );
                }

                override public object @new( object _owner )
                {
                    return new DRAROVEL_ControlLegendLIB( _owner ) ;
                }

                override public object @new( object _owner, DRAROVEL_PvlModalForm _self
                )
                {
                    return new DRAROVEL_ControlLegendLIB( _owner, _self ) ;
                }

            } // MetaClass
            #endregion

        #region RTTI

            /// <inheritdoc/>			
            public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
            {
                return DRAROVEL_ControlLegendLIB.MetaClass.Instance;
            }

        #endregion RTTI

        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_owner">owner control</param>
        public DRAROVEL_ControlLegendLIB( object _owner ) : base( _owner ) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_owner">owner control</param>
        /// <param name="_self">self</param>
        public DRAROVEL_ControlLegendLIB( object _owner, DRAROVEL_PvlModalForm _self) : base( _owner, _self ) { }

        #endregion constructor
    } // DRAROVEL_ControlLegendLIB

}
