// Data and header types of the report server's catalog service, written from the members that the client,
// ServerConnection and ReportSession use (the rest of the client's generated code).
#pragma warning disable 1591
namespace C1.Win.ImportServices.ReportingService4 {
    using System.Xml.Serialization;

    internal static class Ns {
        /// <summary>
        /// Every type and header here is bound to this namespace. The serializer matches response
        /// elements by name and namespace and skips elements in any other namespace, leaving
        /// members at their defaults instead of raising an error.
        /// </summary>
        public const string Value = "http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices";
    }


    [XmlType(Namespace=Ns.Value)] [XmlRoot(Namespace=Ns.Value, IsNullable=false)]
    public partial class ServerInfoHeader {
        public string ReportServerVersionNumber { get; set; }
        public string ReportServerEdition { get; set; }
    }

    [XmlType(Namespace=Ns.Value)] [XmlRoot(Namespace=Ns.Value, IsNullable=false)]
    public partial class BatchHeader {
        public string BatchID { get; set; }
    }

    [XmlType(Namespace=Ns.Value)] [XmlRoot(Namespace=Ns.Value, IsNullable=false)]
    public partial class ItemNamespaceHeader {
        /// <summary>
        /// With no Specified flag, Value is always sent, so a header created without setting it
        /// asks for PathBased, the zero member.
        /// </summary>
        public ItemNamespaceEnum Value { get; set; }
    }

    [XmlType(Namespace=Ns.Value)] [XmlRoot(Namespace=Ns.Value, IsNullable=false)]
    public partial class TrustedUserHeader {
        public string UserName { get; set; }
        public byte[] UserToken { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class CatalogItem {
        public string ID { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public string VirtualPath { get; set; }
        public ItemTypeEnum Type { get; set; }
        /// <summary>
        /// A missing Size reads as 0. A value above 2,147,483,647 in a response fails to parse.
        /// </summary>
        public int Size { get; set; }
        public string Description { get; set; }
        public bool Hidden { get; set; }
        /// <summary>
        /// Dates are non-nullable and have no Specified flag. A missing element leaves
        /// DateTime.MinValue, and both dates are always written when this object is serialized.
        /// </summary>
        public System.DateTime CreationDate { get; set; }
        public System.DateTime ModifiedDate { get; set; }
        public string CreatedBy { get; set; }
        public string ModifiedBy { get; set; }
        public string MimeType { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class Property {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class Policy {
        public string GroupUserName { get; set; }
        public Role[] Roles { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class Role {
        public string Name { get; set; }
        public string Description { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class Task {
        public string TaskID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class Warning {
        public string Code { get; set; }
        public string Severity { get; set; }
        public string ObjectName { get; set; }
        public string ObjectType { get; set; }
        public string Message { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class Extension {
        /// <summary>
        /// An unset ExtensionType serializes as Delivery, the zero member, not All.
        /// </summary>
        public ExtensionTypeEnum ExtensionType { get; set; }
        public string Name { get; set; }
        public string LocalizedName { get; set; }
        public bool Visible { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class ExtensionParameter {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public bool Required { get; set; }
        public bool ReadOnly { get; set; }
        public string Value { get; set; }
        public string Error { get; set; }
        public bool Encrypted { get; set; }
        public bool IsPassword { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class ExtensionSettings {
        public string Extension { get; set; }
        /// <summary>
        /// Entries are either ParameterValue or ParameterFieldReference, distinguished by xsi:type.
        /// Serializing any other subclass throws because it is not among the XmlInclude types.
        /// </summary>
        public ParameterValueOrFieldReference[] ParameterValues { get; set; }
    }

    [XmlInclude(typeof(ParameterValue))]
    [XmlInclude(typeof(ParameterFieldReference))]
    [XmlType(Namespace=Ns.Value)]
    public partial class ParameterValueOrFieldReference {
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class ParameterValue : ParameterValueOrFieldReference {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Label { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class ParameterFieldReference : ParameterValueOrFieldReference {
        public string ParameterName { get; set; }
        public string FieldAlias { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class ValidValue {
        public string Label { get; set; }
        public string Value { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class ReportParameter {
        public string Name { get; set; }
        public ParameterTypeEnum Type { get; set; }
        /// <summary>
        /// XmlSerializer pairs each bool named &lt;Member&gt;Specified with &lt;Member&gt;. On
        /// write, the member is emitted only when its flag is true. On read, the flag is set only
        /// if the element was present. A missing Type therefore leaves Type at Boolean (value 0)
        /// with TypeSpecified false, so check the flag before trusting the value. [XmlIgnore] keeps
        /// the flag itself off the wire.
        /// </summary>
        [XmlIgnore] public bool TypeSpecified { get; set; }
        public bool Nullable { get; set; }
        [XmlIgnore] public bool NullableSpecified { get; set; }
        public bool AllowBlank { get; set; }
        [XmlIgnore] public bool AllowBlankSpecified { get; set; }
        public bool MultiValue { get; set; }
        [XmlIgnore] public bool MultiValueSpecified { get; set; }
        public bool QueryParameter { get; set; }
        [XmlIgnore] public bool QueryParameterSpecified { get; set; }
        public string Prompt { get; set; }
        public bool PromptUser { get; set; }
        [XmlIgnore] public bool PromptUserSpecified { get; set; }
        /// <summary>
        /// Without XmlArrayItem the items would be named after their type ("string"). The wrapper
        /// keeps the property name, so this is read and written as Dependencies holding Dependency
        /// children.
        /// </summary>
        [XmlArrayItem("Dependency")] public string[] Dependencies { get; set; }
        public bool ValidValuesQueryBased { get; set; }
        [XmlIgnore] public bool ValidValuesQueryBasedSpecified { get; set; }
        public ValidValue[] ValidValues { get; set; }
        public bool DefaultValuesQueryBased { get; set; }
        [XmlIgnore] public bool DefaultValuesQueryBasedSpecified { get; set; }
        /// <summary>
        /// Items are Value elements inside a DefaultValues wrapper. An absent wrapper leaves the
        /// array null rather than empty.
        /// </summary>
        [XmlArrayItem("Value")] public string[] DefaultValues { get; set; }
        /// <summary>
        /// State defaults to HasValidValue (value 0). Only StateSpecified tells a real
        /// HasValidValue apart from an absent element.
        /// </summary>
        public ParameterStateEnum State { get; set; }
        [XmlIgnore] public bool StateSpecified { get; set; }
        public string ErrorMessage { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class DataSource {
        public string Name { get; set; }
        /// <summary>
        /// Item is declared as the base type, and the concrete DataSourceDefinition or
        /// DataSourceReference is picked by the xsi:type attribute. The serializer can map that
        /// attribute only because both types are listed with XmlInclude on the base class.
        /// </summary>
        public DataSourceDefinitionOrReference Item { get; set; }
    }

    [XmlInclude(typeof(DataSourceDefinition))]
    [XmlInclude(typeof(DataSourceReference))]
    [XmlType(Namespace=Ns.Value)]
    public partial class DataSourceDefinitionOrReference {
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class DataSourceDefinition : DataSourceDefinitionOrReference {
        public string Extension { get; set; }
        public string ConnectString { get; set; }
        public bool UseOriginalConnectString { get; set; }
        public bool OriginalConnectStringExpressionBased { get; set; }
        public string Prompt { get; set; }
        public bool WindowsCredentials { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool Enabled { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class DataSourceReference : DataSourceDefinitionOrReference {
        public string Reference { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class DataSourceCredentials {
        public string DataSourceName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class DataSourcePrompt {
        public string Name { get; set; }
        public string DataSourceID { get; set; }
        public string Prompt { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class DataSetDefinition {
        public string Name { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class DataRetrievalPlan {
        public DataSourceDefinitionOrReference Item { get; set; }
        public DataSetDefinition DataSet { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class Event {
        public string Type { get; set; }
    }

    [XmlInclude(typeof(TimeExpiration))]
    [XmlInclude(typeof(ScheduleExpiration))]
    [XmlType(Namespace=Ns.Value)]
    public partial class ExpirationDefinition {
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class TimeExpiration : ExpirationDefinition {
        /// <summary>
        /// Minutes is always written, as 0 if never set, because there is no Specified flag to
        /// suppress it.
        /// </summary>
        public int Minutes { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class ScheduleExpiration : ExpirationDefinition {
        /// <summary>
        /// NoSchedule has no members, so it is told apart from the other schedule kinds by its
        /// xsi:type alone.
        /// </summary>
        public ScheduleDefinitionOrReference Item { get; set; }
    }

    [XmlInclude(typeof(ScheduleDefinition))]
    [XmlInclude(typeof(ScheduleReference))]
    [XmlInclude(typeof(NoSchedule))]
    [XmlType(Namespace=Ns.Value)]
    public partial class ScheduleDefinitionOrReference {
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class ScheduleDefinition : ScheduleDefinitionOrReference {
        public System.DateTime StartDateTime { get; set; }
        public System.DateTime EndDate { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class ScheduleReference : ScheduleDefinitionOrReference {
        public string ScheduleID { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class NoSchedule : ScheduleDefinitionOrReference {
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class Schedule {
        public string ScheduleID { get; set; }
        public string Name { get; set; }
        public ScheduleDefinition Definition { get; set; }
        public string Description { get; set; }
        public string Creator { get; set; }
        /// <summary>
        /// Both run times read as DateTime.MinValue when the server leaves them out.
        /// </summary>
        public System.DateTime NextRunTime { get; set; }
        public System.DateTime LastRunTime { get; set; }
        public ScheduleStateEnum State { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class Subscription {
        public string SubscriptionID { get; set; }
        public string Owner { get; set; }
        public string Path { get; set; }
        public string VirtualPath { get; set; }
        public string Report { get; set; }
        public ExtensionSettings DeliverySettings { get; set; }
        public string Description { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Active is a reference, so it stays null when the element is absent, while its own bools
        /// default to false.
        /// </summary>
        public ActiveState Active { get; set; }
        public System.DateTime LastExecuted { get; set; }
        public string ModifiedBy { get; set; }
        public System.DateTime ModifiedDate { get; set; }
        public string EventType { get; set; }
        public bool IsDataDriven { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class ActiveState {
        public bool DeliveryExtensionRemoved { get; set; }
        public bool SharedDataSourceRemoved { get; set; }
        public bool MissingParameterValue { get; set; }
        public bool InvalidParameterValue { get; set; }
        public bool UnknownReportParameter { get; set; }
        public bool DisabledByUser { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class SearchCondition {
        public string Name { get; set; }
        public string Value { get; set; }
        public ConditionEnum Condition { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class Job {
        public string JobID { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public string Description { get; set; }
        public string Machine { get; set; }
        public string User { get; set; }
        public System.DateTime StartDateTime { get; set; }
        public JobActionEnum Action { get; set; }
        public JobTypeEnum Type { get; set; }
        public JobStatusEnum Status { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class ReportHistorySnapshot {
        public string HistoryID { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int Size { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class ModelCatalogItem {
        public string Model { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Perspectives and nested ModelItems stay null, not empty, when the server returns no such
        /// elements.
        /// </summary>
        public ModelItem[] Perspectives { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class ModelItem {
        public string ID { get; set; }
        public string Name { get; set; }
        public ModelItemTypeEnum Type { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Items nest through this same type, so the tree depth follows the response.
        /// </summary>
        public ModelItem[] ModelItems { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class ModelDrillthroughReport {
        public string Path { get; set; }
        public DrillthroughType Type { get; set; }
    }

    /// <summary>
    /// Enums go over the wire as member names, not numbers. Renaming a member breaks matching with
    /// the server, and a name not listed here makes deserialization throw. Reordering leaves the
    /// wire format alone but changes which member an unset field defaults to, here Unknown.
    /// </summary>
    [XmlType(Namespace=Ns.Value)]
    public enum ItemTypeEnum { Unknown, Folder, Report, Resource, LinkedReport, DataSource, Model }

    [XmlType(Namespace=Ns.Value)]
    public enum ItemNamespaceEnum { PathBased, GUIDBased }

    [XmlType(Namespace=Ns.Value)]
    public enum ExtensionTypeEnum { Delivery, Render, Data, All }

    [XmlType(Namespace=Ns.Value)]
    public enum SecurityScopeEnum { System, Catalog, Model, All }

    [XmlType(Namespace=Ns.Value)]
    public enum ExecutionSettingEnum { Live, Snapshot }

    [XmlType(Namespace=Ns.Value)]
    public enum BooleanOperatorEnum { And, Or }

    [XmlType(Namespace=Ns.Value)]
    public enum ConditionEnum { Contains, Equals }

    [XmlType(Namespace=Ns.Value)]
    public enum ParameterTypeEnum { Boolean, DateTime, Integer, Float, String }

    [XmlType(Namespace=Ns.Value)]
    public enum ParameterStateEnum { HasValidValue, MissingValidValue, HasOutstandingDependencies, DynamicValuesUnavailable }

    [XmlType(Namespace=Ns.Value)]
    public enum ScheduleStateEnum { Ready, Running, Paused, Expired, Failing }

    [XmlType(Namespace=Ns.Value)]
    public enum JobActionEnum { Render, Snapshot, Subscription, QueryTrace, DataRefresh, Unknown }

    [XmlType(Namespace=Ns.Value)]
    public enum JobTypeEnum { User, System }

    [XmlType(Namespace=Ns.Value)]
    public enum JobStatusEnum { New, Running, CancelRequested, Cancelled }

    [XmlType(Namespace=Ns.Value)]
    public enum ModelItemTypeEnum { Model, EntityFolder, FieldFolder, Entity, Attribute, Role }

    [XmlType(Namespace=Ns.Value)]
    public enum DrillthroughType { Detail, List }
}
