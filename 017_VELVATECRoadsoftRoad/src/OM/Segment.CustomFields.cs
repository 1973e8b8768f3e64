namespace VELVATEC.Roadsoft.Road.OM
{
    public partial class Segment
    {
        private RoadCustomFieldsAddOn _CustomFields;

        /// <summary>The segment's custom field values, read on first use.</summary>
        public RoadCustomFieldsAddOn CustomFields
        {
            get { return _CustomFields ?? (_CustomFields = RoadCustomFieldsApp.DBContext.RoadCustomFields.Retrieve(ID)); }
            set { _CustomFields = value; }
        }
    }
}
