using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Forms;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    ///   List control displaying SVG items.
    /// </summary>
    public class DRAROVEL_PvlSVGList
      : DRAROVEL_PvlControl, IGIS_PvlSVGList, IGIS_PvlListBox
    {
        /// <summary>
        /// The platform layer builds the native list from the "SVGList" key and this wrapper as its
        /// owner; every forwarded member below casts oPlatform, so it must be set here before any
        /// property is touched.
        /// </summary>
        protected internal override void doCreate( DRAROVEL_PvlContext _context )
        {
            oPlatform = _context.oPlatform.CreateObject( this, "SVGList"
                ) ;
        }

        #region IGIS_PvlListBox implementation

        /// <summary>
        /// Casts the stored platform object to the list interface. An object of another type makes
        /// this throw InvalidCastException on the first forwarded call rather than at creation.
        /// </summary>
        internal IGIS_PvlSVGList getPlatformControl()
        {
            IGIS_PvlSVGList r = (IGIS_PvlSVGList)oPlatform ;
            return r ;
        }

        // Actual interface of IGIS_PvlControl
        internal new IGIS_PvlSVGList PlatformControl
        {
          // Each access re-casts oPlatform, so a platform object swapped later is picked up
          // without caching.
          get
          {
            return getPlatformControl() ;
          }
        }

        /// <summary>
        ///   Returns a new list containing current list of items.
        /// </summary>
        /// <returns>
        ///   List of all ListBox items.
        /// </returns>
        protected internal virtual TList<string> fget_ItemList(
                               )
        {
          // The list comes straight from the platform, so whether it is a fresh copy or shared
          // storage depends on that implementation.
          TList<string> r = PlatformControl.fget_ItemList(  ) ;
          return r ;
        }
        /// <summary>
        /// The explicit interface members route back to the protected internal getters, so callers
        /// through IGIS_PvlListBox and through the class reach the same platform call.
        /// </summary>
        TList<string> IGIS_PvlListBox.fget_ItemList()
        {
            return fget_ItemList() ;
        }

        /// <summary>
        ///   Returns number of items.
        /// </summary>
        /// <returns>
        ///   Number of Items in the list.
        ///
        /// </returns>
        protected internal virtual int fget_ItemsCount(
                               )
        {
          // The cast to int keeps the public count typed as int whatever numeric type the platform
          // interface uses.
          int r = (int)(PlatformControl.fget_ItemsCount(  )) ;
          return r ;
        }
        int IGIS_PvlListBox.fget_ItemsCount(
                               )
        {
            return fget_ItemsCount() ;
        }

        /// <summary>
        ///   Get an item on a given location from the item list.
        /// </summary>
        /// <param name="_idx">
        ///   index of the item in the list
        /// </param>
        /// <returns>
        ///   item
        /// </returns>
        protected internal virtual string fget_Item(
                               int _idx
                              )
        {
          // The index is passed on unchecked, so out-of-range handling, including negative values,
          // is left to the platform.
          string r = PlatformControl.fget_Item( _idx ) ;
          return r ;
        }
        string IGIS_PvlListBox.fget_Item(
                               int _idx
                              )
        {
            return fget_Item(_idx) ;
        }

        /// <summary>
        ///   Returns a new list containing currently selected items.
        /// </summary>
        /// <returns>
        ///   List of selected ListBox items.
        /// </returns>
        protected internal TList<string> fget_SelectedItems(
                               )
        {
          TList<string> r = PlatformControl.fget_SelectedItems(  ) ;
          return r ;
        }
        TList<string> IGIS_PvlListBox.fget_SelectedItems()
        {
            return fget_SelectedItems() ;
        }

        /// <summary>
        ///   Check if an item on a given index is selected.
        /// </summary>
        /// <param name="_index">
        ///   index of the item in the list
        /// </param>
        /// <returns>
        ///   true if item is selected
        /// </returns>
        protected internal bool fget_Selected(
                               int _index
                              )
        {
          // There is no range check here either; an invalid index reaches the platform as is.
          bool r = (bool)PlatformControl.fget_Selected( _index ) ;
          return r ;
        }
        bool IGIS_PvlListBox.fget_Selected(
                               int _index
                              )
        {
            return fget_Selected(_index) ;
        }

        /// <summary>
        ///   Select or deselect an item on a given index.
        /// </summary>
        /// <param name="_index">
        ///   index of the item in the list
        /// </param>
        /// <param name="_value">
        ///   select or deselect
        /// </param>
        protected internal void fset_Selected(
                               int _index,
                               bool _value
                              )
        {
          // The pair (index, flag) both selects and deselects, so clearing one item needs no
          // separate call.
          PlatformControl.fset_Selected( _index, _value ) ;
        }
        void IGIS_PvlListBox.fset_Selected(
                               int _index,
                               bool _value
                              )
        {
            fset_Selected(_index, _value) ;
        }

        /// <summary>
        ///   Determine whether or not the user can select more than one item
        ///   at a time in the list box.
        /// </summary>
        /// <returns>
        ///   Current multiselect mode.
        /// </returns>
        protected internal bool fget_Multiselect(
                               )
        {
          // This is read from the platform each time, so it reflects any change made directly on
          // the native control.
          bool r = (bool)(PlatformControl.fget_Multiselect(  )) ;
          return r ;
        }
        bool IGIS_PvlListBox.fget_Multiselect(
                               )
        {
            return fget_Multiselect() ;
        }

        /// <summary>
        ///   Determine whether or not the user can select more than one item
        ///   at a time in the list box.
        /// </summary>
        /// <param name="_value">
        ///   current multiselect mode
        /// </param>
        protected internal void fset_Multiselect(
                               bool _value
                              )
        {
          // Switching this mode does not clear the current selection here; any change to selected
          // items is up to the platform.
          PlatformControl.fset_Multiselect(
            _value
          ) ;
        }
        void IGIS_PvlListBox.fset_Multiselect(
                               bool _value
                              )
        {
            fset_Multiselect(_value) ;
        }
        /// <summary>
        ///   Get the index of the selected item, or -1 if no item is
        ///   currently selected.
        /// </summary>
        /// <returns>
        ///   Index of currently selected item or -1 if no item selected
        /// </returns>
        protected internal virtual int fget_ItemIndex(
                               )
        {
          // The -1 for "nothing selected" comes from the platform, and this wrapper passes it
          // through unchanged.
          int r = (int)(PlatformControl.fget_ItemIndex(  )) ;
          return r ;
        }
        int IGIS_PvlListBox.fget_ItemIndex(
                               )
        {
            return fget_ItemIndex() ;
        }

        /// <summary>
        ///   Select an item idx in the ListBox.
        /// </summary>
        /// <param name="_value">
        ///   selected item index
        /// </param>
        protected internal virtual void fset_ItemIndex(
                               int _value
                              )
        {
          // The value is forwarded unchecked, so passing -1 to clear the selection only works if
          // the platform accepts it.
          PlatformControl.fset_ItemIndex(
            _value
          ) ;
        }
        void IGIS_PvlListBox.fset_ItemIndex(
                               int _value
                              )
        {
            fset_ItemIndex(_value) ;
        }
        /// <summary>
        ///   Returns a new list containing current list of items.
        /// </summary>
        /// <returns>
        ///   List of all ListBox items.
        /// </returns>
        public TList<string>
               ItemList
        {
            // Each read calls the platform again, so keep the result in a local when looping
            // rather than reading the property per iteration.
            get {
                 return fget_ItemList() ;
            }
        }

        /// <summary>
        ///   Number of items.
        /// </summary>
        /// <returns>
        ///   Number of items in the list.
        /// </returns>
        public   int
                     ItemsCount
        {
            // This is not cached; every read goes to the platform.
            get {
                 return fget_ItemsCount() ;
            }
        }

        /// <summary>
        ///   Get an item on a given location from the item list.
        /// </summary>
        /// <param name="_idx">
        ///   index of the item in the list
        /// </param>
        /// <returns>
        ///   item
        /// </returns>
        public  string
                     this[  int _idx ]
        {
            // This is a read-only indexer. Items are added through ItemsAdd and removed only
            // through ItemsClear.
            get {
                 return fget_Item( _idx ) ;
            }
        }

        /// <summary>
        ///   Get the index of the selected item, or -1 if no item is
        ///   currently selected.
        /// </summary>
        /// <returns>
        ///   Index of currently selected item or -1 if no item selected
        /// </returns>
        public int
                     ItemIndex
        {
            // Reads and writes both go to the platform; this class keeps no selection state of its
            // own.
            get {
                 return fget_ItemIndex() ;
            }
            set {
                fset_ItemIndex(value) ;
            }
        }

        /// <summary>
        ///   Lock update of a list until EndUpdate.
        /// </summary>
public virtual void BeginUpdate
            (
            )
        {
            // Must be paired with EndUpdate. This wrapper keeps no nesting count, so pairing is
            // left to the caller and the platform.
            PlatformControl.BeginUpdate() ;


        }

        /// <summary>
        ///   Unlock update after BeginUpdate.
        /// </summary>
public virtual void EndUpdate
            (
            )
        {
            // Call this once after a BeginUpdate so the batched item changes are shown.
            PlatformControl.EndUpdate() ;


        }

        /// <summary>
        ///   Clears a list ot items.
        /// </summary>
public virtual void ItemsClear
            (
            )
        {
            // This removes all items through the platform; selection and ItemIndex after clearing
            // are whatever the platform reports.
            PlatformControl.ItemsClear() ;


        }

        /// <summary>
        ///   Insert a string at the end of the current list.
        /// </summary>
        /// <param name="_item">
        ///   item to be inserted
        /// </param>
public virtual void ItemsAdd

            (
              string _item
            )
        {
            // Appends at the end, so the new item's index equals the previous ItemsCount; for
            // example, with 3 items the new one gets index 3.
            PlatformControl.ItemsAdd(
              _item
            ) ;


        }
        #endregion

        #region Constructors

        /// <summary>
        ///   Creator.
        /// </summary>
        /// <param name="_context">
        ///   platform-specific context
        /// </param>
        public DRAROVEL_PvlSVGList(
          DRAROVEL_PvlContext _context
        ) : base( _context )
        {
        }
        #endregion

        // Returns MetaClass instance.
        /// <inheritdoc/>
        public override DRAROVEL_PvlControl.MetaClass GetMetaClass(
        )
        {
            // This always returns the single shared factory for this type, never a new one.
            return DRAROVEL_PvlSVGList.MetaClass.Instance ;
        }

        public  new class MetaClass : DRAROVEL_PvlControl.MetaClass
        {
            #region MetaClass
            /// <summary>
            ///   MetaClass instance.
            /// </summary>
            public new static readonly DRAROVEL_PvlSVGList.MetaClass Instance ;

            /// <summary>
            ///   Constructor. Registrates MetaClass instance.
            /// </summary>
            protected internal  MetaClass(
            )
            {
            }

            // Static constructor is executed just after MetaClass type is created
            static MetaClass(
            )
            {
                // The static constructor runs once before the first use of the type, so Instance
                // is set before anyone can read it.
                Instance = new DRAROVEL_PvlSVGList.MetaClass(
                ) ;
            }

            // Returns actual type of the class.
            /// <inheritdoc/>
            public override Type ActualType()
            {
                // Reports the concrete control type so code holding only the base MetaClass can
                // tell which control it creates.
                return typeof( DRAROVEL_PvlSVGList ) ;
            }

            // Creates a new class instance.
            /// <summary>
            ///   Creates a new instance of DRAROVEL_PvlSVGList.
            /// </summary>
            /// <param name="_context">
            ///   platform-specific context
            /// </param>
            /// <returns>
            ///   new class instance
            /// </returns>
            public  object
                   @new(
                     DRAROVEL_PvlContext _context
                   )
            {
                // Returns object, so callers must cast the result to DRAROVEL_PvlSVGList.
                return new DRAROVEL_PvlSVGList(
                _context
                ) ;
            }
            #endregion //MetaClass
        } //endclass MetaClass

    }


}
