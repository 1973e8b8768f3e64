using System.Collections.Generic;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Guardrail.OM;
using DALRINOR.Common.DB.PCL;
namespace VELVATEC.Roadsoft.Guardrail
{
    public class WorkAuthorizationLookupListBoxEditor : VELVATEC.Roadsoft.Shared.EnhancedLookup.EnhancedLookupListBoxEditor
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
            get { return Lookups.WorkAuthorizationLookup.Count; }
        }

        protected override IEnumerable<EnhancedLookupValue> LookupValues
        {
            get { return Lookups.WorkAuthorizationLookup; }
        }

        protected override object SelectedItem
        {
            get
            {
                return _SelectedItem;
            }
            set
            {
                _SelectedItem = value as WorkAuthorizationLookupValue;
            }
        }

        #endregion

        #region Protected Methods

        protected override void Refresh()
        {
            Lookups.WorkAuthorizationLookup.Refresh();
        }

        #endregion

    }
}
