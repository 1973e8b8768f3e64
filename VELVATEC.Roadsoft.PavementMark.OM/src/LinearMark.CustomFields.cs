namespace VELVATEC.Roadsoft.PavementMark.OM.Linear
{
    public partial class LinearMark
    {
        private LinearMarkCustomFieldsAddOn _CustomFields;

        /// <summary>The marking's custom field values (LMARK_Linear's add-on), read on first use.</summary>
        public LinearMarkCustomFieldsAddOn CustomFields
        {
            get { return _CustomFields ?? (_CustomFields = LinearMarkCustomFieldsApp.DBContext.LinearMarkCustomFields.Retrieve(ID)); }
            set { _CustomFields = value; }
        }
    }
}
