using System.Collections.Generic;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Guardrail.OM;
using DALRINOR.Common.DB.PCL;
namespace VELVATEC.Roadsoft.Guardrail
{
    public class WorkTypeLookupListBoxEditor : VELVATEC.Roadsoft.Shared.EnhancedLookup.EnhancedLookupListBoxEditor
    {
        #region Protected Properties

        protected override string DisplayMember
        {
            get { return "Description"; }
        }

        protected override string ValueMember
        {
            get { return "ID"; }
        }

        protected override int Count
        {
            get { return Lookups.WorkTypeLookup.Count; }
        }

        protected override IEnumerable<EnhancedLookupValue> LookupValues
        {
            get { return Lookups.WorkTypeLookup; }
        }

        protected override object SelectedItem
        {
            get
            {
                return _SelectedItem;
            }
            set
            {
                _SelectedItem = value as WorkTypeLookupValue;
            }
        }

        #endregion

        #region Protected Methods

        protected override void Refresh()
        {
            Lookups.WorkTypeLookup.Refresh();
        }

        #endregion
    }
}
