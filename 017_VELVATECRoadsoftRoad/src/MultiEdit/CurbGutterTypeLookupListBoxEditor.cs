/*
 * Drop-down editor for the curb and gutter type lookup. It lists the lookup's values by
 * Description and identifies them by ID.
 */
namespace VELVATEC.Roadsoft.Road.MultiEdit
{
  using System.Collections.Generic;
  using DALRINOR.Common.DB.PCL;
  using Shared.EnhancedLookup;

  public class CurbGutterTypeLookupListBoxEditor : EnhancedLookupListBoxEditor
  {
    protected override string DisplayMember => "Description";
    protected override string ValueMember => "ID";
    protected override int Count => OM.Lookups.CurbGutterTypeLookup.Count;
    protected override IEnumerable<EnhancedLookupValue> LookupValues => OM.Lookups.CurbGutterTypeLookup;
    protected override object SelectedItem
    {
      get => _SelectedItem;
      // Any value that is not a CurbGutterTypeLookupValue, including null, is stored as null.
      set => _SelectedItem = value as OM.CurbGutterTypeLookupValue;
    }

    protected override void Refresh()
    {
      // Reloads the shared lookup that Count and LookupValues read.
      OM.Lookups.CurbGutterTypeLookup.Refresh();
    }
  }
}
