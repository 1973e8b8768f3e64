namespace LorlaRel.RENNORIX.PVL {

    /// <summary>
    /// </summary>
    public interface IGIS_PvlSearchBox : LorlaRel.RENNORIX.PVL.IGIS_PvlControl {
        /// <summary>
        /// Number of items.
        /// </summary>
        /// <returns>
        ///   item count.
        /// </returns>
        int fget_ItemsCount(
        );
        /// <summary>
        /// Items strings.
        /// </summary>
        /// <param name="_idx">
        ///   index
        /// </param>
        /// <returns>
        ///   item value.
        /// </returns>
        string fget_Item(
           int _idx
        );
        /// <summary>
        /// Item index.
        /// </summary>
        /// <returns>
        ///   index
        /// </returns>
        int fget_ItemIndex(
        );
        /// <summary>
        /// Item index.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_ItemIndex(
           int _value
        );
        /// <summary>
        /// Text.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        string fget_Text(
        );
        /// <summary>
        /// Text.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_Text(
           string _value
        );
        /// <summary>
        /// FontSize used.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        int fget_FontSize(
        );
        /// <summary>
        /// FontSize used.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_FontSize(
           int _value
        );
        /// <summary>
        /// FontStyle used.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        LorlaRel.RENNORIX.DRAROVEL_FontStyle fget_FontStyle(
        );
        /// <summary>
        /// FontStyle used.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_FontStyle(
           LorlaRel.RENNORIX.DRAROVEL_FontStyle _value
        );
        /// <summary>
        /// FontFamily used.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        string fget_FontFamily(
        );
        /// <summary>
        /// FontFamily used.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_FontFamily(
           string _value
        );
        /// <summary>
        /// Sorted items.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        bool fget_Sorted(
        );
        /// <summary>
        /// Sorted items.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_Sorted(
           bool _value
        );
        /// <summary>
        /// Dropdown height in items.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        int fget_DropDownCount(
        );
        /// <summary>
        /// Dropdown height in items.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_DropDownCount(
           int _value
        );
        /// <summary>
        /// OnChange event.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnChange(
        );
        /// <summary>
        /// OnChange event.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_OnChange(
           LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value
        );
        /// <summary>
        /// Clear all combobox items.
        /// </summary>
        void ItemsClear(
        );
        /// <summary>
        /// Add item into combobox list.
        /// </summary>
        /// <param name="_item">
        ///   item
        /// </param>
        void ItemsAdd(
           string _item
        );
        /// <summary>
        /// Item index for given label.
        /// </summary>
        /// <param name="_item">
        ///   label
        /// </param>
        /// <returns>
        ///   index
        /// </returns>
        int IndexOf(
           string _item
        );
        /// <summary>
        /// OnKeyPress event.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent fget_OnKeyPress(
        );
        /// <summary>
        /// OnKeyPress event.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_OnKeyPress(
           LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent _value
        );
        /// <summary>
        /// Font set to alarm.
        /// </summary>
        void SetFontAlarm(
        );
        /// <summary>
        /// Font set to default.
        /// </summary>
        void SetFontDefault(
        );
        /// <summary>
        /// Background set to alarm.
        /// </summary>
        void SetBackgroundAlarm(
        );
        /// <summary>
        /// Background set to default.
        /// </summary>
        void SetBackgroundDefault(
        );
        /// <summary>
        /// Control over which the drop-down list opens.
        /// </summary>
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase fget_DropDownParent(
        );
        /// <summary>
        /// Control over which the drop-down list opens.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_DropDownParent(
           LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase _value
        );
    }//~iterface IGIS_PvlSearchBox
} // namespace LorlaRel.RENNORIX.PVL
