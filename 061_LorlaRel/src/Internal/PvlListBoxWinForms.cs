/*
 * Wraps a Windows Forms ListBox behind the IGIS_PvlListBox contract. doCreate builds and parents
 * the native control in oControl, and every accessor casts oControl back to ListBox and reads or
 * writes it directly, so none of them can work before doCreate has run. Each explicit interface
 * member only forwards to the internal method of the same name. Item and selection lists come back
 * as fresh TList<string> copies of the displayed strings, so later changes to the control do not
 * show up in a list already returned. The nested MetaClass singleton reports the concrete type and
 * builds new instances from a context and parent.
 */
using System;
using LorlaRel.RENNORIX;

namespace Internal
{
    using LorlaRel.RENNORIX.PVL;
    internal class PvlListBoxWinForms : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms, IGIS_PvlListBox
    {
        protected internal override void doCreate(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context)
        {
           // The control has no border and IntegralHeight is off, so Windows Forms does not trim
           // the height to a whole number of rows and the control keeps the bounds the layout
           // gives it.
           oControl = new System.Windows.Forms.ListBox();
           (oControl as System.Windows.Forms.ListBox).BorderStyle = System.Windows.Forms.BorderStyle.None;
           (oControl as System.Windows.Forms.ListBox).IntegralHeight = false;
           // Margin is a Padding struct, so it is copied, zeroed and assigned back; writing
           // ctrl.Margin.All directly would not compile.
           var ctrl = oControl as System.Windows.Forms.ListBox;
           var mrg = ctrl.Margin;
           mrg.All = 0;
           ctrl.Margin = mrg;
           (oControl as System.Windows.Forms.Control).Parent = _context.NativeParent as System.Windows.Forms.Control;
        }
        /// <summary>
        /// Copies ToString() of every item into a new list in display order. With an empty control
        /// i__ is -1, the loop does not run, and an empty list is returned.
        /// </summary>
        internal LorlaRel.RTL.TList<string> fget_ItemList()
        {
            int i;
            LorlaRel.RTL.TList<string> result = new LorlaRel.RTL.TList<string>();
            for (int i_ = 0, i__ = (oControl as System.Windows.Forms.ListBox).Items.Count - 1; i_ <= i__; i_++)
            {
               i = i_;
               result.Add((oControl as System.Windows.Forms.ListBox).Items[i].ToString());
            }
            return result;
        }
        LorlaRel.RTL.TList<string> IGIS_PvlListBox.fget_ItemList(
        )
        {
            return fget_ItemList();
        }
        internal int fget_ItemsCount()
        {
            int result = (oControl as System.Windows.Forms.ListBox).Items.Count;
            return result;
        }
        int IGIS_PvlListBox.fget_ItemsCount(
        )
        {
            return fget_ItemsCount();
        }
        /// <summary>
        /// A negative index yields null instead of throwing, but an index at or past the item count
        /// still throws from the Items collection.
        /// </summary>
        internal string fget_Item(
            int _index
        )
        {
            string result = default(string);
            if (_index >= 0)
               result = (oControl as System.Windows.Forms.ListBox).Items[_index].ToString();
            return result;
        }
        string IGIS_PvlListBox.fget_Item(
            int index
        )
        {
            return fget_Item(index);
        }
        /// <summary>
        /// SelectedIndex is -1 when nothing is selected; in multi-select mode it is the lowest
        /// selected index.
        /// </summary>
        internal int fget_ItemIndex()
        {
            int result = (oControl as System.Windows.Forms.ListBox).SelectedIndex;
            return result;
        }
        int IGIS_PvlListBox.fget_ItemIndex(
        )
        {
            return fget_ItemIndex();
        }
        /// <summary>
        /// Assigning -1 clears the selection, and any other value outside the item range makes the
        /// ListBox throw.
        /// </summary>
        internal void fset_ItemIndex(
           int _value
        )
        {
           (oControl as System.Windows.Forms.ListBox).SelectedIndex = _value;
        }
        void IGIS_PvlListBox.fset_ItemIndex(
            int value
        )
        {
            fset_ItemIndex(value);
        }
        /// <summary>
        /// Same copy loop as fget_ItemList, but over SelectedItems, so it returns only the chosen
        /// entries and an empty list when none are selected.
        /// </summary>
        internal LorlaRel.RTL.TList<string> fget_SelectedItems()
        {
            int i;
            LorlaRel.RTL.TList<string> result = new LorlaRel.RTL.TList<string>();
            for (int i_ = 0, i__ = (oControl as System.Windows.Forms.ListBox).SelectedItems.Count - 1; i_ <= i__; i_++)
            {
               i = i_;
               result.Add((oControl as System.Windows.Forms.ListBox).SelectedItems[i].ToString());
            }
            return result;
        }
        LorlaRel.RTL.TList<string> IGIS_PvlListBox.fget_SelectedItems(
        )
        {
            return fget_SelectedItems();
        }
        /// <summary>
        /// Only MultiSimple counts as multi-select, so a ListBox set to MultiExtended or None
        /// elsewhere reads as false here.
        /// </summary>
        internal bool fget_Multiselect()
        {
            bool result = (oControl as System.Windows.Forms.ListBox).SelectionMode == System.Windows.Forms.SelectionMode.MultiSimple;
            return result;
        }
        bool IGIS_PvlListBox.fget_Multiselect(
        )
        {
            return fget_Multiselect();
        }
        internal void fset_Multiselect(
           bool _value
        )
        {
           #pragma warning disable 618
           if (_value == true)
               (oControl as System.Windows.Forms.ListBox).SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
           else
               (oControl as System.Windows.Forms.ListBox).SelectionMode = System.Windows.Forms.SelectionMode.One;
           #pragma warning restore 618
        }
        void IGIS_PvlListBox.fset_Multiselect(
            bool value
        )
        {
            fset_Multiselect(value);
        }
        /// <summary>
        /// Asks the ListBox whether the item at _index is selected; an index outside the item range
        /// throws.
        /// </summary>
        internal bool fget_Selected(
            int _index
        )
        {
            bool result = (oControl as System.Windows.Forms.ListBox).GetSelected(_index);
            return result;
        }
        bool IGIS_PvlListBox.fget_Selected(
            int index
        )
        {
            return fget_Selected(index);
        }
        /// <summary>
        /// Selects or deselects one item; in single-selection mode, selecting an item replaces the
        /// previous selection.
        /// </summary>
        internal void fset_Selected(
           int _index,
           bool _value
        )
        {
           (oControl as System.Windows.Forms.ListBox).SetSelected(_index, _value);
        }
        void IGIS_PvlListBox.fset_Selected(
            int index,
            bool value
        )
        {
            fset_Selected(index, value);
        }
        /// <summary>
        /// Pair with EndUpdate around runs of ItemsAdd or ItemsClear so the ListBox redraws once
        /// instead of after each change.
        /// </summary>
        public void BeginUpdate(
        )
        {
           (oControl as System.Windows.Forms.ListBox).BeginUpdate();
        }
        public void EndUpdate(
        )
        {
           (oControl as System.Windows.Forms.ListBox).EndUpdate();
        }
        public void ItemsClear(
        )
        {
           (oControl as System.Windows.Forms.ListBox).Items.Clear();
        }
        /// <summary>
        /// Stores the string itself as the item, so fget_Item and fget_ItemList get the same text
        /// back through ToString; a null value makes Items.Add throw.
        /// </summary>
        public void ItemsAdd(
           string _value
        )
        {
           (oControl as System.Windows.Forms.ListBox).Items.Add(_value);
        }
        public override void SetFocus()
        {
           (oControl as System.Windows.Forms.ListBox).Focus();
        }
        /// <summary>
        /// Returns the shared MetaClass.Instance, so every list box reports the same metaclass
        /// object.
        /// </summary>
        public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
        return Internal.PvlListBoxWinForms.MetaClass.Instance;
        }
        public PvlListBoxWinForms(
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
            LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
            )
            : base(_context,_parent)
        { unchecked { zt_c.HVdx(); avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi(); }}
        public class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass
        {
            public static readonly Internal.PvlListBoxWinForms.MetaClass Instance;
            protected internal MetaClass() { unchecked { zt_c.HVdx(); avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi(); }}
            static MetaClass() { unchecked { zt_c.HVdx(); avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi(); }
            Instance = new Internal.PvlListBoxWinForms.MetaClass( ); }
            public override Type ActualType( ) { return typeof( Internal.PvlListBoxWinForms ); }
            public override object @new(
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
            LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
            )
            { return new Internal.PvlListBoxWinForms( _context, _parent); }
        }
    }
}
