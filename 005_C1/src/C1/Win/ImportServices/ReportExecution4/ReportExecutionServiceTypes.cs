// Data and header types of the report execution service, written from the members that the client and
// ReportSession use (the rest of the client's generated code).
#pragma warning disable 1591
namespace C1.Win.ImportServices.ReportExecution4 {
    using System.Xml.Serialization;

    internal static class Ns {
        /// <summary>
        /// Every type here is bound to this XML namespace, so a value that differs from the
        /// service's by one character leaves the elements unmatched on read.
        /// </summary>
        public const string Value = "http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices";
    }

    [XmlType(Namespace=Ns.Value)] [XmlRoot(Namespace=Ns.Value, IsNullable=false)]
    public partial class ExecutionHeader {
        public string ExecutionID { get; set; }
    }

    [XmlType(Namespace=Ns.Value)] [XmlRoot(Namespace=Ns.Value, IsNullable=false)]
    public partial class ServerInfoHeader {
        public string ReportServerVersionNumber { get; set; }
        public string ReportServerEdition { get; set; }
    }

    [XmlType(Namespace=Ns.Value)] [XmlRoot(Namespace=Ns.Value, IsNullable=false)]
    public partial class TrustedUserHeader {
        public string UserName { get; set; }
        public byte[] UserToken { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class PageSettings {
        public ReportPaperSize PaperSize { get; set; }
        public ReportMargins Margins { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class ReportPaperSize {
        public double Height { get; set; }
        public double Width { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class ReportMargins {
        public double Top { get; set; }
        public double Bottom { get; set; }
        public double Left { get; set; }
        public double Right { get; set; }
    }

    [XmlInclude(typeof(ExecutionInfo2))]
    [XmlType(Namespace=Ns.Value)]
    public partial class ExecutionInfo {
        public bool HasSnapshot { get; set; }
        public bool NeedsProcessing { get; set; }
        public bool AllowQueryExecution { get; set; }
        public bool CredentialsRequired { get; set; }
        public bool ParametersRequired { get; set; }
        public ReportParameter[] Parameters { get; set; }
        public int NumPages { get; set; }
        public string ExecutionID { get; set; }
        public string ReportPath { get; set; }
        public PageSettings ReportPageSettings { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class ExecutionInfo2 : ExecutionInfo {
        /// <summary>
        /// This type can be read or written where an ExecutionInfo is declared only because
        /// ExecutionInfo carries XmlInclude for it. Without that attribute the serializer cannot
        /// handle it.
        /// </summary>
        public PageCountMode PageCountMode { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class ParameterValue {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Label { get; set; }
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
        /// XmlSerializer writes Type only while TypeSpecified is true, and on read it sets the flag
        /// when the element was present. XmlIgnore keeps the flag itself off the wire. Each
        /// Specified member below pairs with its field the same way.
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
        /// <summary>
        /// PromptUser has a Specified partner but Prompt does not, so Prompt is written whenever it
        /// is non-null.
        /// </summary>
        public bool PromptUser { get; set; }
        [XmlIgnore] public bool PromptUserSpecified { get; set; }
        /// <summary>
        /// The items are written as Dependency elements instead of the default string element.
        /// DefaultValues names its items Value in the same way.
        /// </summary>
        [XmlArrayItem("Dependency")] public string[] Dependencies { get; set; }
        public bool ValidValuesQueryBased { get; set; }
        [XmlIgnore] public bool ValidValuesQueryBasedSpecified { get; set; }
        public ValidValue[] ValidValues { get; set; }
        public bool DefaultValuesQueryBased { get; set; }
        [XmlIgnore] public bool DefaultValuesQueryBasedSpecified { get; set; }
        [XmlArrayItem("Value")] public string[] DefaultValues { get; set; }
        public ParameterStateEnum State { get; set; }
        [XmlIgnore] public bool StateSpecified { get; set; }
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// XmlSerializer reads and writes enum member names as text. Renaming a member changes its wire
    /// value, but reordering members does not.
    /// </summary>
    [XmlType(Namespace=Ns.Value)]
    public enum ParameterTypeEnum { Boolean, DateTime, Integer, Float, String }

    [XmlType(Namespace=Ns.Value)]
    public enum ParameterStateEnum { HasValidValue, MissingValidValue, HasOutstandingDependencies, DynamicValuesUnavailable }

    [XmlType(Namespace=Ns.Value)]
    public enum PageCountMode { Actual, Estimate }

    [XmlType(Namespace=Ns.Value)]
    public enum SortDirectionEnum { None, Ascending, Descending }

    [XmlType(Namespace=Ns.Value)]
    public partial class DocumentMapNode {
        public string Label { get; set; }
        public string UniqueName { get; set; }
        /// <summary>
        /// This tree is recursive. Children stays null, not empty, when the element is absent.
        /// </summary>
        public DocumentMapNode[] Children { get; set; }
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
        public string Name { get; set; }
        public string LocalizedName { get; set; }
        public bool Visible { get; set; }
    }

    [XmlType(Namespace=Ns.Value)]
    public partial class DataSourceCredentials {
        public string DataSourceName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
