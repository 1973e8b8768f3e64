/*
 * Binds a ComboBox to a list of coordinate system objects: the constructor hooks the drop-down,
 * key-press and selection events, and the helper then keeps the box's text and SelectedObject in
 * step. Typed characters build an upper-case search string that selects the first unfiltered entry
 * whose description contains it, shortening the string until something matches. Opening the list
 * refills it with the entries that pass isFiltered and the search. The entry last set through
 * ByEPSG is exempt from filtering, and entries with a master code are filtered by their master's
 * record.
 */
using System;
using System.Windows.Forms;

namespace LorlaRel.RENNORIX.WinForms {
  //-------------------------------------------------------------------------
  // class helpers for DRAROVEL_CSAbstractList that allows to provide the list
  // combo.
  //-------------------------------------------------------------------------

  /// <summary>
  /// A helper for ComboBox that allows to fill it by Description from DRAROVEL_CSAbstractList descendants.
  /// </summary>
  public class DRAROVEL_CSAbstractListHelper {
    #region Internal
    /// <summary>
    /// Show flags read by isFiltered; the constructor turns on only the two units flags, so the
    /// four projection flags start false.
    /// </summary>
    internal bool            FShowUnitsLinear      ;
    internal bool            FShowUnitsAngular     ;
    internal bool            FShowProjRevertible   ;
    internal bool            FShowProjUnrevertible ;
    internal bool            FShowProjStandard     ;
    internal bool            FShowProjGrid         ;
    internal DRAROVEL_CSAbstractList
                             FList                 ;
    internal System.Windows.Forms.ComboBox
                             FComboBox             ;
    /// <summary>
    /// Upper-case text typed so far; empty means no search.
    /// </summary>
    internal string          FSearchText           ;
    internal DRAROVEL_CSAbstract FSelectedObject       ;
    /// <summary>
    /// Code last passed to ByEPSG; the entry with this code skips isFiltered in every pass over the
    /// list.
    /// </summary>
    internal int             FEpsg                 ;
    internal DRAROVEL_Extent     FAreaExtent           ;
    internal int             FAreaEPSG             ;

    /// <summary>
    /// Returns true when the object should be hidden from the box.
    /// </summary>
    internal bool isFiltered(
       DRAROVEL_CSAbstract _cs
    ) {
      DRAROVEL_CSUnits mu;
      DRAROVEL_CSProjAbstract msa;
      DRAROVEL_CSCoordinateSystem mcs;
      DRAROVEL_CSArea ma;
      bool mcont;

      mcont = false;
      if (_cs is DRAROVEL_CSUnits) {
        mu = (DRAROVEL_CSUnits)_cs;
        // Units are hidden when the flag for their type is off; other unit types are never hidden
        // here.
        if (!ShowUnitsLinear && (mu.UnitsType == DRAROVEL_CSUnitsType.Linear))
            mcont = true;
        if (!ShowUnitsAngular && (mu.UnitsType == DRAROVEL_CSUnitsType.Angular))
            mcont = true;
      }
      else if (_cs is DRAROVEL_CSProjAbstract) {
          msa = (DRAROVEL_CSProjAbstract)_cs;
          // The four flags act independently, so a projection shows only when both its
          // revertibility flag and its grid flag are on; with the defaults every projection is
          // hidden.
          if (!ShowProjRevertible && msa.IsRevertible) mcont = true;
          if (!ShowProjUnrevertible && !msa.IsRevertible) mcont = true;
          if (!ShowProjStandard && !msa.IsGrid) mcont = true;
          if (!ShowProjGrid && msa.IsGrid) mcont = true;
      }
      else if (_cs is DRAROVEL_CSCoordinateSystem) {
          mcs = (DRAROVEL_CSCoordinateSystem)_cs;
          // AreaEPSG above 1 demands an exact match with the system's area code.
          if (AreaEPSG > 1) {
            if (AreaEPSG != mcs.AreaEPSG) mcont = true;
          }
          else {
            // With AreaEPSG 0, 1 or negative, no area test applies while GisIsNoWorld holds for
            // the extent, which is the constructor's default.
            if (LorlaRel.RENNORIX.__Global.GisIsNoWorld(FAreaExtent)) return mcont;
            // AreaEPSG 1 hides systems without an area code; a system whose area code is not found
            // in CSAreaList stays visible.
            if (mcs.AreaEPSG == 0 && AreaEPSG == 1)
              mcont = true;
            else if (mcs.AreaEPSG > 0) {
              ma = LorlaRel.RENNORIX.__Global.CSAreaList().ByEPSG(mcs.AreaEPSG);
              if (ma != null) {
                if (!LorlaRel.RENNORIX.__Global.GisIsContainExtent(FAreaExtent, ma.Bounds)) mcont = true;
              }
            }
          }
      }
      return mcont;
    }
    internal void doDropDown(
       object _sender ,
       System.EventArgs _e
    ) {
      int mi;
      string ms;
      
      FComboBox.BeginUpdate();
      FComboBox.Items.Clear();
      try {
        for (mi = 0; mi <= FList.Count() - 1; mi++) {
          // Entries with a master code are judged by the record of that master code rather than by
          // their own.
          if (FEpsg != FList[mi].EPSG) {
              if (FList[mi].MasterEPSG != 0) {
                  if (isFiltered(FList.ByEPSG(FList[mi].MasterEPSG))) continue;
              }
              else {
                  if (isFiltered(FList[mi])) continue;
              }
          }
          ms = getDescription(FList[mi]);
          // Matching ignores case because FSearchText is upper-case and is compared against the
          // upper-cased description.
          if (string.IsNullOrEmpty(FSearchText) || (RTL.__Global.Pos( FSearchText, RTL.__Global.UpperCase(ms) ) >= 0)) {
            FList[mi].DescriptionEx = ms;
            FComboBox.Items.Add(FList[mi]);
          }
        }
      }
      finally {
        FComboBox.EndUpdate();
      }
    }
    internal void doKeyPress(
       object _sender ,
       System.Windows.Forms.KeyPressEventArgs _e
    ) {
      // Typing closes the list, because the helper sets Text itself instead of letting the box
      // edit it.
      FComboBox.DroppedDown = false;

      // A full selection or no selection starts a fresh search; while the last match's highlight
      // remains, each key extends the current text.
      if (FComboBox.SelectedText == FComboBox.Text) FSearchText = "";
      if (FComboBox.SelectionLength == 0) FSearchText = "";

      // Printable characters are appended in upper case and backspace (8) drops the last one;
      // other control characters, such as the constructor's '\0', leave the text unchanged.
      if (_e.KeyChar >= 32) FSearchText = FSearchText + new string(RTL.__Global.UpCase(_e.KeyChar), 1);
      if (_e.KeyChar == 8 && (FSearchText == null ? 0 : FSearchText.Length) > 0) RTL.__Global.SetLengthStr(ref FSearchText, (FSearchText == null ? 0 : FSearchText.Length) - 1);

      doSearch();
      // Marked handled so the box does not also insert the character.
      _e.Handled = true ;
    }
    internal void doSelectedIndexChanged(
       object _sender ,
       System.EventArgs _e
    ) {
      DRAROVEL_CSAbstractListHelper self = this;

      if (FComboBox.SelectedIndex >= 0) {
        FSelectedObject = FComboBox.Items[FComboBox.SelectedIndex] as DRAROVEL_CSAbstract;
        FComboBox.Text = "";
        FComboBox.Text = self.getDescription(self.SelectedObject);
      }
      else {
        // No selection falls back to the first list entry, so FList must not be empty.
        FSelectedObject = FList[0];
        FComboBox.Text = self.getDescription(self.SelectedObject);
      }
    }
    internal string getDescription(
       DRAROVEL_CSAbstract _cs
    ) {
      string Result = _cs.FriendlyName;
      return Result;
    }
    #endregion
    #region Public
    /// <summary>
    /// Set a spectal object by it's id.
    /// </summary>
    /// <param name="_epsg">EPSG code number</param>
    public void ByEPSG(
       int _epsg
    ) {
      int mi;
      DRAROVEL_CSAbstractListHelper mo = this;
      
      FEpsg = _epsg ;

      // Detached so that setting Text and the selection here does not run doSelectedIndexChanged;
      // the finally block reattaches it even if the loop throws.
      FComboBox.SelectedIndexChanged -= doSelectedIndexChanged;
      try {
        for (mi = 0; mi <= FList.Count() - 1; mi++) {
          if (FEpsg != FList[mi].EPSG) {
              if (FList[mi].MasterEPSG != 0) {
                  if (isFiltered(FList.ByEPSG(FList[mi].MasterEPSG))) continue;
              }
              else {
                  if (isFiltered(FList[mi])) continue;
              }
          }
          // When no entry has the code, nothing changes apart from FEpsg.
          if (_epsg == FList[mi].EPSG) {
            FSelectedObject = FList[mi];
            FComboBox.Text = mo.getDescription(mo.SelectedObject);
            FSearchText          = "";
            FComboBox.SelectionStart  = 0;
            FComboBox.SelectionLength = 0;
            break ; // exit loop
          }
        }
      }
      finally {
        FComboBox.SelectedIndexChanged += doSelectedIndexChanged;
      }
    }
    /// <summary>
    /// Initiate a helper.
    /// </summary>
    /// <param name="_combobox">combobox component</param>
    /// <param name="_wktlist">list to be used</param>
    public DRAROVEL_CSAbstractListHelper(
       System.Windows.Forms.ComboBox _combobox, DRAROVEL_CSAbstractList _wktlist
    ) : base() {
      global::Internal.cc6.VTki();

      FShowUnitsLinear  = true;
      FShowUnitsAngular = true;
      FAreaExtent = LorlaRel.RENNORIX.__Global.GisNoWorld();
      FAreaEPSG = 0;

      FComboBox = _combobox;
      FList = _wktlist;

      FComboBox.Sorted = true ;
      FComboBox.AutoCompleteMode = AutoCompleteMode.None ;

      FComboBox.DropDown += doDropDown;
      FComboBox.KeyPress += doKeyPress;
      FComboBox.SelectedIndexChanged += doSelectedIndexChanged;

      // With empty text, SelectedText equals Text, so the '\0' key press clears the search and
      // doSearch selects FList[0].
      FComboBox.Text = "";
      char ch = '\0';
      doKeyPress(this, new System.Windows.Forms.KeyPressEventArgs(ch));
    }

    /// <summary>
    /// Return selected DRAROVEL_CSAbstract object.
    /// </summary>
    public DRAROVEL_CSAbstract SelectedObject
    {
      get {  return  FSelectedObject; }
    }

    /// <summary>
    /// Show regular units.
    /// </summary>
    public bool ShowUnitsLinear
    {
      get {  return  FShowUnitsLinear; }
      set {  FShowUnitsLinear = value; }
    }

    /// <summary>
    /// Show angular units.
    /// </summary>
    public bool ShowUnitsAngular
    {
      get {  return  FShowUnitsAngular; }
      set {  FShowUnitsAngular = value; }
    }

    /// <summary>
    /// Show revertible projections.
    /// </summary>
    public bool ShowProjRevertible
    {
      get {  return  FShowProjRevertible; }
      set {  FShowProjRevertible = value; }
    }

    /// <summary>
    /// Show unrevertible projections.
    /// </summary>
    public bool ShowProjUnrevertible
    {
      get {  return  FShowProjUnrevertible; }
      set {  FShowProjUnrevertible = value; }
    }

    /// <summary>
    /// Show standard projections.
    /// </summary>
    public bool ShowProjStandard
    {
      get {  return  FShowProjStandard; }
      set {  FShowProjStandard = value; }
    }
    
    /// <summary>
    /// Show grid based projections.
    /// </summary>
    public bool ShowProjGrid
    {
      get {  return  FShowProjGrid; }
      set {  FShowProjGrid = value; }
    }

    /// <summary>
    ///  A valid area extent, used to refine criteria - geographic only.
    /// </summary>
    public DRAROVEL_Extent AreaExtent
    {
      get {  return  FAreaExtent; }
      set {  FAreaExtent = value; }
    }

    /// <summary>
    ///  Country EPSG code; 0 - world, 1 - official only, -1;.
    ///  Used with geographic coordinates.
    /// </summary>
    public int AreaEPSG
    {
      get {  return  FAreaEPSG; }
      set {  FAreaEPSG = value; }
    }
    #endregion
    #region Private
    internal void doSearch() {
      int mi, mpos;
      string ms;
      DRAROVEL_CSAbstractListHelper mo = this;
      
      if (string.IsNullOrEmpty(FSearchText)) {
        // An empty search selects the first list entry, so the list must hold at least one.
        FSelectedObject = FList[0];
        FComboBox.Text = mo.getDescription(mo.SelectedObject);
      }
      else {
        for (mi = 0; mi <= FList.Count() - 1; mi++) {
          if (FEpsg != FList[mi].EPSG) {
            if (FList[mi].MasterEPSG != 0) {
              if (isFiltered(FList.ByEPSG(FList[mi].MasterEPSG))) continue;
            }
            else {
              if (isFiltered(FList[mi])) continue;
            }
          }
          ms = mo.getDescription(FList[mi]);
          mpos = RTL.__Global.Pos( FSearchText, RTL.__Global.UpperCase(ms) );
          if (mpos >= 0) {
            FSelectedObject = FList[mi];
            FComboBox.Text = ms;
            // Highlights the matched part so the next key press extends the search instead of
            // restarting it.
            FComboBox.SelectionStart = mpos - 0;
            FComboBox.SelectionLength = (FSearchText == null ? 0 : FSearchText.Length);
            return;
          }
        }
        // No match drops the last typed character and searches again, e.g. "UTMX" retries as
        // "UTM". This ends at a match or at an empty string, which selects FList[0].
        RTL.__Global.SetLengthStr(ref FSearchText, (FSearchText == null ? 0 : FSearchText.Length) - 1);
        doSearch();
      }
    }
    #endregion
  }

}
