/*
 * Supplies the auxiliary-lane-type code list and a property-grid drop-down editor for it. The
 * editor loads its list box from the shared Lookups.AuxiliaryLaneTypeLookup instance. When the
 * static ItemsUpdated flag is set, the next setup refreshes that lookup from the database and then
 * clears the flag. EditValue selects the incoming value, shows the list and hands back whichever
 * AuxiliaryLaneTypeLookupValue the user picked, falling back to the incoming value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using SmartPropertyGrid;
using VisualHint.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Interchange
{
  #region "Lookup Class"

  public class AuxiliaryLaneTypeLookupValue : LookupValue
  {
    public AuxiliaryLaneTypeLookupValue() : base() { }
    public AuxiliaryLaneTypeLookupValue(int id, string desc) : base(id, desc) { }
  }

  public class AuxiliaryLaneTypeLookup : Lookup<AuxiliaryLaneTypeLookupValue>
  {
    /// <summary>
    /// Rows are sorted by description and read over the shared CoreUtils.GlobalUserInfo connection.
    /// </summary>
    public AuxiliaryLaneTypeLookup()
      : base("SELECT code, description FROM zlkINTCHG_AuxLaneType ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
    {


    }
  }


  #endregion

  #region "PropertGrid Editor Class"

  public class AuxiliaryLaneTypeLookupListBoxEditor : ListBoxEditor
  {
   
    #region "Class Fields"

    #region "Private"

    private static bool _ItemsUpdated = false;

    #endregion
    #endregion

    #region "Class Properties"

    #region "Public"

    /// <summary>
    /// One flag for all editor instances of this type; the setter only writes when the value
    /// actually changes.
    /// </summary>
    public static bool ItemsUpdated
    {
      get { return _ItemsUpdated; }
      set
      {
        if (_ItemsUpdated != value)
          _ItemsUpdated = value;
      }
    }

    #endregion
    #endregion

    #region "Constructors"

    public AuxiliaryLaneTypeLookupListBoxEditor() : base()
    {
      SetupListBoxItems();
    }

    #endregion
     

    #region "Class Methods"

    #region "Private"

    private void SetupListBoxItems()
    {
      //Reload
      if (_ItemsUpdated)
      {
        VELVATEC.Roadsoft.Interchange.Lookups.AuxiliaryLaneTypeLookup.Refresh();
      }

      //Setup
      int dropDownSize = Math.Min(10, Lookups.AuxiliaryLaneTypeLookup.Count);
      DALRINOR.WinForms.Controls.Utilities.SetFontForAllControls(this.ListBoxControl);
      this.ListBoxControl.Size = new System.Drawing.Size(0, this.ListBoxControl.Font.Height * dropDownSize);
      this.ListBoxControl.Items.Clear();
      this.ListBoxControl.Items.AddRange(Lookups.AuxiliaryLaneTypeLookup.ToArray());
      this.ListBoxControl.DisplayMember = "Description";
      this.ListBoxControl.ValueMember = "ID";
      _ItemsUpdated = false;
    }

    #endregion

    #region "Public"

    public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider,
      object value)
    {
      this.Service =
        (System.Windows.Forms.Design.IWindowsFormsEditorService)
          provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));

      if (this.Service == null)
        return value;
      
      if (value != null)
      {
        if (ItemsUpdated) { SetupListBoxItems(); }
        this.IgnoredSelectedIndexChanged = true;
        // The incoming value is cast to AuxiliaryLaneTypeLookupValue, so another type throws. The
        // lookup's index for it becomes the selection while IgnoredSelectedIndexChanged is held
        // true.
        this.ListBoxControl.SelectedIndex = Lookups.AuxiliaryLaneTypeLookup.IndexOf((AuxiliaryLaneTypeLookupValue)value);
        this.IgnoredSelectedIndexChanged = false;
      }
      else
      {
        this.IgnoredSelectedIndexChanged = true;
        this.ListBoxControl.SelectedIndex = -1;
        this.IgnoredSelectedIndexChanged = false;
      }

      this.Service.DropDownControl(this.ListBoxControl);

      // Read after DropDownControl returns, which happens once the drop-down closes; a null or
      // foreign item returns the incoming value unchanged.
      if (this.ListBoxControl.SelectedItem != null)
      {
        AuxiliaryLaneTypeLookupValue selectedLookupValue = this.ListBoxControl.SelectedItem as AuxiliaryLaneTypeLookupValue;
        if (selectedLookupValue != null)
          return selectedLookupValue;
      }

      return value;
    }

    #endregion

    #endregion
  }



  #endregion


}
