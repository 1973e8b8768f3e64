// Service contract, channel, message contracts and completion arguments of ReportExecutionServiceSoap,
// written from the calls that the generated client in this folder makes (the rest of its generated code).
#pragma warning disable 1591
namespace C1.Win.ImportServices.ReportExecution4 {
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace=Ns.Value, ConfigurationName="ReportExecutionServiceSoap")]
    public interface ReportExecutionServiceSoap {
        [OperationContractAttribute(Action=Ns.Value + "/ListSecureMethods", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ListSecureMethodsResponse ListSecureMethods(ListSecureMethodsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ListSecureMethods", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginListSecureMethods(ListSecureMethodsRequest request, System.AsyncCallback callback, object asyncState);

        ListSecureMethodsResponse EndListSecureMethods(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/LoadReport", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        LoadReportResponse LoadReport(LoadReportRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/LoadReport", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginLoadReport(LoadReportRequest request, System.AsyncCallback callback, object asyncState);

        LoadReportResponse EndLoadReport(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/LoadReport2", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        LoadReport2Response LoadReport2(LoadReport2Request request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/LoadReport2", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginLoadReport2(LoadReport2Request request, System.AsyncCallback callback, object asyncState);

        LoadReport2Response EndLoadReport2(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/LoadReportDefinition", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        LoadReportDefinitionResponse LoadReportDefinition(LoadReportDefinitionRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/LoadReportDefinition", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginLoadReportDefinition(LoadReportDefinitionRequest request, System.AsyncCallback callback, object asyncState);

        LoadReportDefinitionResponse EndLoadReportDefinition(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/LoadReportDefinition2", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        LoadReportDefinition2Response LoadReportDefinition2(LoadReportDefinition2Request request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/LoadReportDefinition2", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginLoadReportDefinition2(LoadReportDefinition2Request request, System.AsyncCallback callback, object asyncState);

        LoadReportDefinition2Response EndLoadReportDefinition2(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetExecutionCredentials", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetExecutionCredentialsResponse SetExecutionCredentials(SetExecutionCredentialsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetExecutionCredentials", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetExecutionCredentials(SetExecutionCredentialsRequest request, System.AsyncCallback callback, object asyncState);

        SetExecutionCredentialsResponse EndSetExecutionCredentials(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetExecutionCredentials2", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetExecutionCredentials2Response SetExecutionCredentials2(SetExecutionCredentials2Request request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetExecutionCredentials2", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetExecutionCredentials2(SetExecutionCredentials2Request request, System.AsyncCallback callback, object asyncState);

        SetExecutionCredentials2Response EndSetExecutionCredentials2(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetExecutionParameters", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetExecutionParametersResponse SetExecutionParameters(SetExecutionParametersRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetExecutionParameters", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetExecutionParameters(SetExecutionParametersRequest request, System.AsyncCallback callback, object asyncState);

        SetExecutionParametersResponse EndSetExecutionParameters(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetExecutionParameters2", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetExecutionParameters2Response SetExecutionParameters2(SetExecutionParameters2Request request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetExecutionParameters2", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetExecutionParameters2(SetExecutionParameters2Request request, System.AsyncCallback callback, object asyncState);

        SetExecutionParameters2Response EndSetExecutionParameters2(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ResetExecution", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ResetExecutionResponse ResetExecution(ResetExecutionRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ResetExecution", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginResetExecution(ResetExecutionRequest request, System.AsyncCallback callback, object asyncState);

        ResetExecutionResponse EndResetExecution(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ResetExecution2", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ResetExecution2Response ResetExecution2(ResetExecution2Request request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ResetExecution2", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginResetExecution2(ResetExecution2Request request, System.AsyncCallback callback, object asyncState);

        ResetExecution2Response EndResetExecution2(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/Render", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        RenderResponse Render(RenderRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/Render", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginRender(RenderRequest request, System.AsyncCallback callback, object asyncState);

        RenderResponse EndRender(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/Render2", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        Render2Response Render2(Render2Request request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/Render2", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginRender2(Render2Request request, System.AsyncCallback callback, object asyncState);

        Render2Response EndRender2(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/RenderStream", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        RenderStreamResponse RenderStream(RenderStreamRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/RenderStream", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginRenderStream(RenderStreamRequest request, System.AsyncCallback callback, object asyncState);

        RenderStreamResponse EndRenderStream(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetExecutionInfo", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetExecutionInfoResponse GetExecutionInfo(GetExecutionInfoRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetExecutionInfo", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetExecutionInfo(GetExecutionInfoRequest request, System.AsyncCallback callback, object asyncState);

        GetExecutionInfoResponse EndGetExecutionInfo(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetExecutionInfo2", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetExecutionInfo2Response GetExecutionInfo2(GetExecutionInfo2Request request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetExecutionInfo2", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetExecutionInfo2(GetExecutionInfo2Request request, System.AsyncCallback callback, object asyncState);

        GetExecutionInfo2Response EndGetExecutionInfo2(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetDocumentMap", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDocumentMapResponse GetDocumentMap(GetDocumentMapRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetDocumentMap", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetDocumentMap(GetDocumentMapRequest request, System.AsyncCallback callback, object asyncState);

        GetDocumentMapResponse EndGetDocumentMap(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/LoadDrillthroughTarget", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        LoadDrillthroughTargetResponse LoadDrillthroughTarget(LoadDrillthroughTargetRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/LoadDrillthroughTarget", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginLoadDrillthroughTarget(LoadDrillthroughTargetRequest request, System.AsyncCallback callback, object asyncState);

        LoadDrillthroughTargetResponse EndLoadDrillthroughTarget(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/LoadDrillthroughTarget2", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        LoadDrillthroughTarget2Response LoadDrillthroughTarget2(LoadDrillthroughTarget2Request request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/LoadDrillthroughTarget2", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginLoadDrillthroughTarget2(LoadDrillthroughTarget2Request request, System.AsyncCallback callback, object asyncState);

        LoadDrillthroughTarget2Response EndLoadDrillthroughTarget2(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ToggleItem", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ToggleItemResponse ToggleItem(ToggleItemRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ToggleItem", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginToggleItem(ToggleItemRequest request, System.AsyncCallback callback, object asyncState);

        ToggleItemResponse EndToggleItem(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/NavigateDocumentMap", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        NavigateDocumentMapResponse NavigateDocumentMap(NavigateDocumentMapRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/NavigateDocumentMap", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginNavigateDocumentMap(NavigateDocumentMapRequest request, System.AsyncCallback callback, object asyncState);

        NavigateDocumentMapResponse EndNavigateDocumentMap(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/NavigateBookmark", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        NavigateBookmarkResponse NavigateBookmark(NavigateBookmarkRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/NavigateBookmark", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginNavigateBookmark(NavigateBookmarkRequest request, System.AsyncCallback callback, object asyncState);

        NavigateBookmarkResponse EndNavigateBookmark(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/FindString", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        FindStringResponse FindString(FindStringRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/FindString", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginFindString(FindStringRequest request, System.AsyncCallback callback, object asyncState);

        FindStringResponse EndFindString(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/Sort", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SortResponse Sort(SortRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/Sort", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSort(SortRequest request, System.AsyncCallback callback, object asyncState);

        SortResponse EndSort(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/Sort2", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        Sort2Response Sort2(Sort2Request request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/Sort2", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSort2(Sort2Request request, System.AsyncCallback callback, object asyncState);

        Sort2Response EndSort2(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetRenderResource", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetRenderResourceResponse GetRenderResource(GetRenderResourceRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetRenderResource", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetRenderResource(GetRenderResourceRequest request, System.AsyncCallback callback, object asyncState);

        GetRenderResourceResponse EndGetRenderResource(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ListRenderingExtensions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ListRenderingExtensionsResponse ListRenderingExtensions(ListRenderingExtensionsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ListRenderingExtensions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginListRenderingExtensions(ListRenderingExtensionsRequest request, System.AsyncCallback callback, object asyncState);

        ListRenderingExtensionsResponse EndListRenderingExtensions(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/LogonUser", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        LogonUserResponse LogonUser(LogonUserRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/LogonUser", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginLogonUser(LogonUserRequest request, System.AsyncCallback callback, object asyncState);

        LogonUserResponse EndLogonUser(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/Logoff", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        LogoffResponse Logoff(LogoffRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/Logoff", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginLogoff(LogoffRequest request, System.AsyncCallback callback, object asyncState);

        LogoffResponse EndLogoff(System.IAsyncResult result);

    }

    public interface ReportExecutionServiceSoapChannel : ReportExecutionServiceSoap, System.ServiceModel.IClientChannel {
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListSecureMethods", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListSecureMethodsRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListSecureMethodsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListSecureMethodsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string[] ListSecureMethodsResult;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="LoadReport", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class LoadReportRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string HistoryID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="LoadReportResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class LoadReportResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ExecutionInfo executionInfo;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="LoadReport2", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class LoadReport2Request {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string HistoryID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="LoadReport2Response", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class LoadReport2Response {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ExecutionInfo2 executionInfo;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="LoadReportDefinition", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class LoadReportDefinitionRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public byte[] Definition;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="LoadReportDefinitionResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class LoadReportDefinitionResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ExecutionInfo executionInfo;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public Warning[] warnings;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="LoadReportDefinition2", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class LoadReportDefinition2Request {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public byte[] Definition;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="LoadReportDefinition2Response", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class LoadReportDefinition2Response {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ExecutionInfo2 executionInfo;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public Warning[] warnings;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetExecutionCredentials", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetExecutionCredentialsRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public DataSourceCredentials[] Credentials;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetExecutionCredentialsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetExecutionCredentialsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ExecutionInfo executionInfo;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetExecutionCredentials2", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetExecutionCredentials2Request {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public DataSourceCredentials[] Credentials;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetExecutionCredentials2Response", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetExecutionCredentials2Response {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ExecutionInfo2 executionInfo;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetExecutionParameters", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetExecutionParametersRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ParameterValue[] Parameters;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string ParameterLanguage;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetExecutionParametersResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetExecutionParametersResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ExecutionInfo executionInfo;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetExecutionParameters2", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetExecutionParameters2Request {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ParameterValue[] Parameters;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string ParameterLanguage;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetExecutionParameters2Response", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetExecutionParameters2Response {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ExecutionInfo2 executionInfo;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ResetExecution", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ResetExecutionRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ResetExecutionResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ResetExecutionResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ExecutionInfo executionInfo;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ResetExecution2", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ResetExecution2Request {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ResetExecution2Response", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ResetExecution2Response {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ExecutionInfo2 executionInfo;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="Render", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class RenderRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Format;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string DeviceInfo;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="RenderResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class RenderResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public byte[] Result;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string Extension;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public string MimeType;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=3)]
        public string Encoding;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=4)]
        public Warning[] Warnings;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=5)]
        public string[] StreamIds;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="Render2", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class Render2Request {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Format;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string DeviceInfo;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public PageCountMode PaginationMode;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="Render2Response", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class Render2Response {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public byte[] Result;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string Extension;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public string MimeType;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=3)]
        public string Encoding;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=4)]
        public Warning[] Warnings;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=5)]
        public string[] StreamIds;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="RenderStream", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class RenderStreamRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Format;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string StreamID;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public string DeviceInfo;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="RenderStreamResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class RenderStreamResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public byte[] Result;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string Encoding;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public string MimeType;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetExecutionInfo", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetExecutionInfoRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetExecutionInfoResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetExecutionInfoResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ExecutionInfo executionInfo;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetExecutionInfo2", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetExecutionInfo2Request {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetExecutionInfo2Response", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetExecutionInfo2Response {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ExecutionInfo2 executionInfo;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetDocumentMap", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetDocumentMapRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetDocumentMapResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetDocumentMapResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public DocumentMapNode result;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="LoadDrillthroughTarget", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class LoadDrillthroughTargetRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string DrillthroughID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="LoadDrillthroughTargetResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class LoadDrillthroughTargetResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ExecutionInfo ExecutionInfo;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="LoadDrillthroughTarget2", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class LoadDrillthroughTarget2Request {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string DrillthroughID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="LoadDrillthroughTarget2Response", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class LoadDrillthroughTarget2Response {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ExecutionInfo2 ExecutionInfo;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ToggleItem", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ToggleItemRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string ToggleID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ToggleItemResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ToggleItemResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public bool Found;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="NavigateDocumentMap", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class NavigateDocumentMapRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string DocMapID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="NavigateDocumentMapResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class NavigateDocumentMapResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public int PageNumber;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="NavigateBookmark", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class NavigateBookmarkRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string BookmarkID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="NavigateBookmarkResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class NavigateBookmarkResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public int PageNumber;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string UniqueName;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="FindString", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class FindStringRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public int StartPage;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public int EndPage;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public string FindValue;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="FindStringResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class FindStringResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public int PageNumber;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="Sort", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SortRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string SortItem;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public SortDirectionEnum Direction;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public bool Clear;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SortResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SortResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public int PageNumber;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string ReportItem;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public int NumPages;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="Sort2", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class Sort2Request {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ExecutionHeader ExecutionHeader;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string SortItem;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public SortDirectionEnum Direction;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public bool Clear;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=3)]
        public PageCountMode PaginationMode;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="Sort2Response", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class Sort2Response {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public int PageNumber;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string ReportItem;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public ExecutionInfo2 ExecutionInfo;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetRenderResource", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetRenderResourceRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Format;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string DeviceInfo;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetRenderResourceResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetRenderResourceResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public byte[] Result;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string MimeType;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListRenderingExtensions", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListRenderingExtensionsRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public TrustedUserHeader TrustedUserHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListRenderingExtensionsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListRenderingExtensionsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Extension[] Extensions;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="LogonUser", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class LogonUserRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string userName;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string password;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public string authority;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="LogonUserResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class LogonUserResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="Logoff", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class LogoffRequest {
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="LogoffResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class LogoffResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    public partial class FindStringCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public FindStringCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public int PageNumber {
            get {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class GetDocumentMapCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetDocumentMapCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public DocumentMapNode result1 {
            get {
                base.RaiseExceptionIfNecessary();
                return ((DocumentMapNode)(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class GetExecutionInfo2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetExecutionInfo2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ExecutionInfo2 executionInfo {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionInfo2)(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class GetExecutionInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetExecutionInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ExecutionInfo executionInfo {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionInfo)(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class GetRenderResourceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetRenderResourceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public byte[] Result1 {
            get {
                base.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }

        public string MimeType {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[2]));
            }
        }
    }

    public partial class ListRenderingExtensionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ListRenderingExtensionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Extension[] Extensions {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Extension[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class ListSecureMethodsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ListSecureMethodsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public string[] ListSecureMethodsResult {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class LoadDrillthroughTarget2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public LoadDrillthroughTarget2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader ServerInfoHeader {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }

        public ExecutionInfo2 ExecutionInfo {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionInfo2)(this.results[1]));
            }
        }

        public ExecutionHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionHeader)(this.results[2]));
            }
        }
    }

    public partial class LoadDrillthroughTargetCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public LoadDrillthroughTargetCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader ServerInfoHeader {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }

        public ExecutionInfo ExecutionInfo {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionInfo)(this.results[1]));
            }
        }

        public ExecutionHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionHeader)(this.results[2]));
            }
        }
    }

    public partial class LoadReport2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public LoadReport2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader ServerInfoHeader {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }

        public ExecutionInfo2 executionInfo {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionInfo2)(this.results[1]));
            }
        }

        public ExecutionHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionHeader)(this.results[2]));
            }
        }
    }

    public partial class LoadReportCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public LoadReportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader ServerInfoHeader {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }

        public ExecutionInfo executionInfo {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionInfo)(this.results[1]));
            }
        }

        public ExecutionHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionHeader)(this.results[2]));
            }
        }
    }

    public partial class LoadReportDefinition2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public LoadReportDefinition2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader ServerInfoHeader {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }

        public ExecutionInfo2 executionInfo {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionInfo2)(this.results[1]));
            }
        }

        public Warning[] warnings {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Warning[])(this.results[2]));
            }
        }

        public ExecutionHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionHeader)(this.results[3]));
            }
        }
    }

    public partial class LoadReportDefinitionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public LoadReportDefinitionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader ServerInfoHeader {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }

        public ExecutionInfo executionInfo {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionInfo)(this.results[1]));
            }
        }

        public Warning[] warnings {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Warning[])(this.results[2]));
            }
        }

        public ExecutionHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionHeader)(this.results[3]));
            }
        }
    }

    public partial class LogoffCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public LogoffCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class LogonUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public LogonUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class NavigateBookmarkCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public NavigateBookmarkCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public int PageNumber {
            get {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }

        public string UniqueName {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[2]));
            }
        }
    }

    public partial class NavigateDocumentMapCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public NavigateDocumentMapCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public int PageNumber {
            get {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class Render2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public Render2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public byte[] Result1 {
            get {
                base.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }

        public string Extension {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }

        public string MimeType {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[2]));
            }
        }

        public string Encoding {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[3]));
            }
        }

        public Warning[] Warnings {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Warning[])(this.results[4]));
            }
        }

        public string[] StreamIds {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string[])(this.results[5]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[6]));
            }
        }
    }

    public partial class RenderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RenderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public byte[] Result1 {
            get {
                base.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }

        public string Extension {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }

        public string MimeType {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[2]));
            }
        }

        public string Encoding {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[3]));
            }
        }

        public Warning[] Warnings {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Warning[])(this.results[4]));
            }
        }

        public string[] StreamIds {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string[])(this.results[5]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[6]));
            }
        }
    }

    public partial class RenderStreamCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RenderStreamCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public byte[] Result1 {
            get {
                base.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }

        public string Encoding {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }

        public string MimeType {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[2]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[3]));
            }
        }
    }

    public partial class ResetExecution2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ResetExecution2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ExecutionInfo2 executionInfo {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionInfo2)(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class ResetExecutionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ResetExecutionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ExecutionInfo executionInfo {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionInfo)(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class SetExecutionCredentials2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetExecutionCredentials2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ExecutionInfo2 executionInfo {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionInfo2)(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class SetExecutionCredentialsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetExecutionCredentialsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ExecutionInfo executionInfo {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionInfo)(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class SetExecutionParameters2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetExecutionParameters2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ExecutionInfo2 executionInfo {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionInfo2)(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class SetExecutionParametersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetExecutionParametersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ExecutionInfo executionInfo {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionInfo)(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class Sort2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public Sort2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public int PageNumber {
            get {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }

        public string ReportItem {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }

        public ExecutionInfo2 ExecutionInfo {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionInfo2)(this.results[2]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[3]));
            }
        }
    }

    public partial class SortCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SortCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public int PageNumber {
            get {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }

        public string ReportItem {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }

        public int NumPages {
            get {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[2]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[3]));
            }
        }
    }

    public partial class ToggleItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ToggleItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public bool Found {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }
}
