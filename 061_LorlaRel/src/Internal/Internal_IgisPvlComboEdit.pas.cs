/*
 * Wraps a WinForms ComboBox with an optional type-to-search mode that can be switched on and off.
 * When filteredSearch is true, OnKeyPress collects typed characters in upper case into searchText
 * and suppresses normal typing. It then calls SelectMatch, which shows the first item in itemsList
 * containing that text and selects the matched part. OnDropDown refills the visible Items from
 * itemsList, keeping only the items that match. itemsList is the full copy that ItemsAdd builds up
 * and ItemsClear releases, and currentText records the text most recently placed in the box. When
 * filteredSearch is false, the key and drop-down handlers return at once.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Windows.Forms;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;
namespace Internal {
   /// <summary>
   ///   DRAROVEL_PVLComboEdit IGIS_PVLComboEdit.
   /// </summary>
   internal class PvlComboEditWinForms : SrN, IGIS_PvlComboEdit
   {
      
      /// <summary>
      /// Enables every search behaviour in this class; when false, the combo box acts as a plain
      /// editable drop-down.
      /// </summary>
      private bool                 filteredSearch;
      /// <summary>
      /// Full, unfiltered item list; it stays null until the first ItemsAdd. It is the source that
      /// OnDropDown rebuilds the visible Items from.
      /// </summary>
      private TList<System.String> itemsList;
      /// <summary>
      /// Typed characters in upper case, so comparing against UpperCase of each item makes the
      /// search ignore case.
      /// </summary>
      private System.String        searchText;
      /// <summary>
      /// Text most recently written into the edit part by the search logic or the selection
      /// handler.
      /// </summary>
      private System.String        currentText;
      /// <summary>
      /// In search mode, writes the selected item's text into the edit part, clearing Text first
      /// and then setting it again. With no selection, it falls back to the first item in the full
      /// list.
      /// </summary>
      internal override void gUAi(object a)
      {
         if (        filteredSearch ) {
            if( ( oControl as ComboBox ).SelectedIndex >= 0 ) {
              currentText =
                     ( oControl as ComboBox ).Items[
                        ( oControl as ComboBox ).SelectedIndex
                     ].ToString()
                  ;
              ( oControl as ComboBox ).Text = "";
            ( oControl as ComboBox ).Text = currentText;
            }
            else {
              // Reads index 0 of itemsList, so this path expects at least one item to have been
              // added through ItemsAdd.
              currentText = itemsList[0];
            ( oControl as ComboBox ).Text = currentText;
            }
         }

         base.gUAi( a );
      }
      
      /// <summary>
      /// Rebuilds the drop-down from itemsList each time it opens, so the list shows only items
      /// matching the current search. BeginUpdate and EndUpdate stop redraws while the list is
      /// rebuilt, and the finally block makes sure EndUpdate runs even if an add throws.
      /// </summary>
      internal void OnDropDown( object a , EventArgs b )
      {
         if(! filteredSearch  )
         return;

         if( itemsList == null )
         return;

         ( oControl as ComboBox ).BeginUpdate();
         ( oControl as ComboBox ).Items.Clear();
         try {

            {
               System.String
                  S =
                     default( System.String )
               ;
               {
                  long
                     lastIndex =
                        itemsList.Count -1
                  ; 
                  for (                                             int
                   i = 0 ;                                                        i <= lastIndex ;                                                        i ++ ) { 
                     S = itemsList[(int)i];
                     // An empty searchText keeps every item; otherwise an item is kept when its
                     // upper-case text contains searchText anywhere. For example, "ET" keeps
                     // "Beta" but drops "Alpha".
                     if( !LorlaRel.RTL.__Global
                           .IsStringEmpty( searchText ) ? LorlaRel
                           .RTL.__Global.Pos( searchText , LorlaRel
                           .RTL.__Global.UpperCase( S ) ) >= 0 : true ) {
                           ( oControl as ComboBox ).Items.Add( itemsList[(int)
                           i] );
                     }
                  }
               }
            }
            }
            finally {(oControl as ComboBox).EndUpdate();}
      }
      
      /// <summary>
      /// Closes the drop-down, then updates searchText from the key and jumps to the first matching
      /// item.
      /// </summary>
      internal void OnKeyPress( object a , KeyPressEventArgs b )
      {
         if(! filteredSearch  )
         return;


        ( oControl as ComboBox ).DroppedDown =
            false
         ;
         // If the whole text or nothing at all is selected, the previous search is dropped, so the
         // key typed now starts a new search. While SelectMatch's partial selection is in place,
         // typing extends the search instead.
         if( ( ( oControl as ComboBox ).SelectedText ==
            ( oControl as ComboBox ).Text ) ) {
           searchText =
               "";
         }

         if( ( ( oControl as ComboBox ).SelectionLength ==
            0 ) ) {
           searchText =
               "";

         }

         // Only printable characters, code 32 and above, are added; control keys such as backspace
         // (8) fall outside this range.
         if( LorlaRel.RTL.SwitchIntegers.CaseInRange( (int)
            ( b.KeyChar ), 32, 0xFFFF ) ) {
           searchText +=
                  new string( LorlaRel.RTL.__Global
                  .UpCase( b.KeyChar ) , 1 )
            ;
         }

         // Backspace removes the last search character; if the reset above has already emptied the
         // search, it is left empty.
         if( b.KeyChar == 8 ) {
           if( LorlaRel.RTL.__Global
                  .Length( searchText ) > 0 )
           LorlaRel.RTL.__Global
                  .SetLengthStr( ref searchText , LorlaRel.RTL
                  .__Global.Length( searchText ) -1 );
         }


         SelectMatch(  );


         // Marks the key as handled so the ComboBox does not insert the character itself; the text
         // comes only from SelectMatch.
         b.Handled =
            true
         ;
      }
      internal
             bool fget_FilteredSearch(
                     )
      {
         bool
            Result =
               filteredSearch
         ;

         return Result;
      }

      bool IGIS_PvlComboEdit.fget_FilteredSearch( )
      {
           return fget_FilteredSearch(
              );
      }
            /// <summary>
            /// Only stores the flag; Items that are already shown are not refiltered until the
            /// drop-down next opens.
            /// </summary>
            internal
                   void fset_FilteredSearch(
                           bool _value
                           )
      {
           filteredSearch =
                  _value
           ;

        }

        void IGIS_PvlComboEdit.fset_FilteredSearch(
                bool p0
        )
        {
             fset_FilteredSearch(
                    p0
        );
        }
      
      /// <summary>
      /// OwnerDrawFixed means item painting happens in the DrawItem handler wired below. DropDown
      /// style keeps the edit part typeable, and only five rows show at once. IntegralHeight is
      /// off, so the list height is not snapped to whole rows.
      /// </summary>
      protected internal
             override void doCreate(
                     DRAROVEL_PvlContext _context
                     )
      {
         oControl =
                  new ComboBox()
         ;
         ( oControl as ComboBox).DrawMode =
            DrawMode.OwnerDrawFixed
         ;
         ( oControl as ComboBox).IntegralHeight =
            false
         ;
         ( oControl as ComboBox)
                  .DropDownStyle =
            ComboBoxStyle.DropDown
         ;
         ( oControl as ComboBox).MaxDropDownItems =
               5;

         // events assign
         ( oControl as ComboBox).SelectedValueChanged +=
            new EventHandler ( Aa30 )
         ;
         ( oControl as ComboBox).KeyPress +=
            new KeyPressEventHandler ( OnKeyPress )
         ;
         ( oControl as ComboBox).DropDown +=
            new EventHandler ( OnDropDown )
         ;
         ( oControl as ComboBox).DrawItem +=
            new DrawItemEventHandler ( Ca3p )
         ;

         ( oControl as Control).Parent =
                  _context.NativeParent as Control
         ;
      }

      /// <summary>
      /// Adds the item to the native list through the base class and also to itemsList, creating
      /// that list on first use. OnDropDown and SelectMatch read only itemsList.
      /// </summary>
      public
             override void ItemsAdd(
                     System.String _item
                     )
      {
       base.ItemsAdd(                      _item
            )
            ;

            if( itemsList == null ) {
              itemsList =
            new TList<System.String>(
                  )
           ;
            }

           itemsList.Add(
         _item
         );

      }

      /// <summary>
      /// Empties the visible Items, then passes itemsList by reference to FreeObject and stores
      /// whatever comes back, so the full list is released along with the visible one.
      /// </summary>
      public
             override void ItemsClear(
                     )
      {
        ( oControl as ComboBox).Items.Clear(
            )
         ;

         {
            object
               __obj =
                           itemsList
            ;
            __Global
                  .FreeObject( ref
                     __obj
                  )
            ;
            itemsList =
                  (TList<System.String>)
                  __obj
            ;
         }

      }

      public override DRAROVEL_PvlBase.MetaClass
      GetMetaClass( )
      {
         return
            Internal.PvlComboEditWinForms.MetaClass
            .Instance
         ;
      }

      public
   PvlComboEditWinForms( DRAROVEL_PvlContext _context,
          IGIS_PvlBase _parent ) : base( _context , _parent )
      {
         avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.XApMPMxtGe1daYIVUd();
         kQ2.HaEH();

         
      }


      /// <summary>
      /// Searches itemsList in order and puts the first item containing searchText into the edit
      /// part, selecting the matched characters. If nothing matches, the last search character is
      /// dropped and the search runs again. For example, with "Alpha" and "Beta", "EX" matches
      /// nothing, so it becomes "E" and selects the "e" in "Beta". Each failed round shortens
      /// searchText by one, so the recursion ends no later than the empty case, which shows the
      /// first item.
      /// </summary>
      internal void SelectMatch(
             )
      {

         if( ( itemsList == null ) || ( itemsList.Count == 0 ) )
           return;

         // An empty search shows the first item and leaves the selection unchanged.
         if( LorlaRel.RTL.__Global
                  .IsStringEmpty( searchText ) ) {
              currentText = itemsList[0];
           ( oControl as ComboBox).Text = currentText;
           return;
         }

         {
            System.Int32
               p =
                  default( System.Int32 )
            ;
            System.String
               S =
                  default( System.String )
            ;
            {
               long
                  lastIndex =
                     itemsList.Count - 1
               ; 
               for (                                          int
                i = 0 ;                                                  i <= lastIndex ;                                                  i ++ ) { 
                  S = itemsList[(int)i];
                  p = LorlaRel.RTL.__Global
                        .Pos( searchText , LorlaRel.RTL.__Global
                        .UpperCase( S ) )
                  ;
                  // A non-negative position counts as a match and is used directly as
                  // SelectionStart. The selection covers exactly the typed characters, which is
                  // what the reset test in OnKeyPress relies on.
                  if( p >= 0 ) {
                       currentText = itemsList[(int)
                     i];
                     ( oControl as ComboBox).Text =
                            S
                     ;
                     ( oControl as ComboBox).SelectionStart =
                            p - 0
                     ;
                     ( oControl as ComboBox)
                           .SelectionLength =
                            LorlaRel.RTL.__Global.Length( searchText )
                     ;
                     return;
                  }
               }
            }
         }

         // Drops one character and searches again, so the box falls back to the longest prefix of
         // the typed text that still matches some item.
         LorlaRel.RTL.__Global
                  .SetLengthStr( ref searchText , LorlaRel.RTL
                  .__Global.Length( searchText ) -1 );
         SelectMatch(  );
      }
      public class MetaClass : SrN.MetaClass
      {
         public static readonly Internal.PvlComboEditWinForms.MetaClass Instance;
         static MetaClass()
         {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.XApMPMxtGe1daYIVUd();
            kQ2.HaEH();
    
            Instance =
               new Internal.PvlComboEditWinForms.MetaClass()
            ;

         }

         #pragma warning disable 1591
         protected internal
                MetaClass()
                : base()
         {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.XApMPMxtGe1daYIVUd();
            kQ2.HaEH();

            
         }

         public override System.Type
         ActualType()
         {
            return typeof( Internal.PvlComboEditWinForms );
         }

         public override Object
         @new( DRAROVEL_PvlContext _context ,
                IGIS_PvlBase _parent
               )
         {
            return
               new Internal.PvlComboEditWinForms( _context ,
                     _parent
               );
         }
      }

}
}
