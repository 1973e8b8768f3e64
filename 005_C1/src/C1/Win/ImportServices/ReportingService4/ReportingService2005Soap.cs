// Service contract, channel, message contracts and completion arguments of ReportingService2005Soap,
// written from the calls that the generated client in this folder makes (the rest of its generated code).
#pragma warning disable 1591
namespace C1.Win.ImportServices.ReportingService4 {
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace=Ns.Value, ConfigurationName="ReportingService2005Soap")]
    public interface ReportingService2005Soap {
        [OperationContractAttribute(Action=Ns.Value + "/GetPermissions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetPermissionsResponse GetPermissions(GetPermissionsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetPermissions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetPermissions(GetPermissionsRequest request, System.AsyncCallback callback, object asyncState);

        GetPermissionsResponse EndGetPermissions(System.IAsyncResult result);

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

        [OperationContractAttribute(Action=Ns.Value + "/CreateModel", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateModelResponse CreateModel(CreateModelRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/CreateModel", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginCreateModel(CreateModelRequest request, System.AsyncCallback callback, object asyncState);

        CreateModelResponse EndCreateModel(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetModelDefinition", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetModelDefinitionResponse GetModelDefinition(GetModelDefinitionRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetModelDefinition", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetModelDefinition(GetModelDefinitionRequest request, System.AsyncCallback callback, object asyncState);

        GetModelDefinitionResponse EndGetModelDefinition(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetModelDefinition", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetModelDefinitionResponse SetModelDefinition(SetModelDefinitionRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetModelDefinition", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetModelDefinition(SetModelDefinitionRequest request, System.AsyncCallback callback, object asyncState);

        SetModelDefinitionResponse EndSetModelDefinition(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ListModelPerspectives", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ListModelPerspectivesResponse ListModelPerspectives(ListModelPerspectivesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ListModelPerspectives", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginListModelPerspectives(ListModelPerspectivesRequest request, System.AsyncCallback callback, object asyncState);

        ListModelPerspectivesResponse EndListModelPerspectives(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetUserModel", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetUserModelResponse GetUserModel(GetUserModelRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetUserModel", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetUserModel(GetUserModelRequest request, System.AsyncCallback callback, object asyncState);

        GetUserModelResponse EndGetUserModel(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ListModelItemChildren", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ListModelItemChildrenResponse ListModelItemChildren(ListModelItemChildrenRequest request);

        SetDataDrivenSubscriptionPropertiesResponse EndSetDataDrivenSubscriptionProperties(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetSubscriptionProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetSubscriptionPropertiesResponse GetSubscriptionProperties(GetSubscriptionPropertiesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetSubscriptionProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetSubscriptionProperties(GetSubscriptionPropertiesRequest request, System.AsyncCallback callback, object asyncState);

        GetSubscriptionPropertiesResponse EndGetSubscriptionProperties(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetDataDrivenSubscriptionProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDataDrivenSubscriptionPropertiesResponse GetDataDrivenSubscriptionProperties(GetDataDrivenSubscriptionPropertiesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetDataDrivenSubscriptionProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetDataDrivenSubscriptionProperties(GetDataDrivenSubscriptionPropertiesRequest request, System.AsyncCallback callback, object asyncState);

        GetDataDrivenSubscriptionPropertiesResponse EndGetDataDrivenSubscriptionProperties(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/DeleteSubscription", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        DeleteSubscriptionResponse DeleteSubscription(DeleteSubscriptionRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/DeleteSubscription", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginDeleteSubscription(DeleteSubscriptionRequest request, System.AsyncCallback callback, object asyncState);

        DeleteSubscriptionResponse EndDeleteSubscription(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/PrepareQuery", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        PrepareQueryResponse PrepareQuery(PrepareQueryRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/PrepareQuery", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginPrepareQuery(PrepareQueryRequest request, System.AsyncCallback callback, object asyncState);

        PrepareQueryResponse EndPrepareQuery(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetExtensionSettings", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetExtensionSettingsResponse GetExtensionSettings(GetExtensionSettingsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetExtensionSettings", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetExtensionSettings(GetExtensionSettingsRequest request, System.AsyncCallback callback, object asyncState);

        GetExtensionSettingsResponse EndGetExtensionSettings(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ValidateExtensionSettings", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ValidateExtensionSettingsResponse ValidateExtensionSettings(ValidateExtensionSettingsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ValidateExtensionSettings", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginValidateExtensionSettings(ValidateExtensionSettingsRequest request, System.AsyncCallback callback, object asyncState);

        ValidateExtensionSettingsResponse EndValidateExtensionSettings(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ListSubscriptions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ListSubscriptionsResponse ListSubscriptions(ListSubscriptionsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ListSubscriptions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginListSubscriptions(ListSubscriptionsRequest request, System.AsyncCallback callback, object asyncState);

        ListSubscriptionsResponse EndListSubscriptions(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ListSubscriptionsUsingDataSource", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ListSubscriptionsUsingDataSourceResponse ListSubscriptionsUsingDataSource(ListSubscriptionsUsingDataSourceRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ListSubscriptionsUsingDataSource", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginListSubscriptionsUsingDataSource(ListSubscriptionsUsingDataSourceRequest request, System.AsyncCallback callback, object asyncState);

        ListSubscriptionsUsingDataSourceResponse EndListSubscriptionsUsingDataSource(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ListExtensions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ListExtensionsResponse ListExtensions(ListExtensionsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ListExtensions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginListExtensions(ListExtensionsRequest request, System.AsyncCallback callback, object asyncState);

        ListExtensionsResponse EndListExtensions(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ListEvents", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ListEventsResponse ListEvents(ListEventsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ListEvents", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginListEvents(ListEventsRequest request, System.AsyncCallback callback, object asyncState);

        ListEventsResponse EndListEvents(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/FireEvent", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        FireEventResponse FireEvent(FireEventRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/FireEvent", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginFireEvent(FireEventRequest request, System.AsyncCallback callback, object asyncState);

        FireEventResponse EndFireEvent(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ListTasks", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ListTasksResponse ListTasks(ListTasksRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ListTasks", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginListTasks(ListTasksRequest request, System.AsyncCallback callback, object asyncState);

        ListTasksResponse EndListTasks(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ListRoles", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ListRolesResponse ListRoles(ListRolesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ListRoles", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginListRoles(ListRolesRequest request, System.AsyncCallback callback, object asyncState);

        ListRolesResponse EndListRoles(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/CreateRole", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateRoleResponse CreateRole(CreateRoleRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/CreateRole", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginCreateRole(CreateRoleRequest request, System.AsyncCallback callback, object asyncState);

        CreateRoleResponse EndCreateRole(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/DeleteRole", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        DeleteRoleResponse DeleteRole(DeleteRoleRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/DeleteRole", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginDeleteRole(DeleteRoleRequest request, System.AsyncCallback callback, object asyncState);

        DeleteRoleResponse EndDeleteRole(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetRoleProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetRolePropertiesResponse GetRoleProperties(GetRolePropertiesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetRoleProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetRoleProperties(GetRolePropertiesRequest request, System.AsyncCallback callback, object asyncState);

        GetRolePropertiesResponse EndGetRoleProperties(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetRoleProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetRolePropertiesResponse SetRoleProperties(SetRolePropertiesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetRoleProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetRoleProperties(SetRolePropertiesRequest request, System.AsyncCallback callback, object asyncState);

        SetRolePropertiesResponse EndSetRoleProperties(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetSystemPolicies", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetSystemPoliciesResponse GetSystemPolicies(GetSystemPoliciesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetSystemPolicies", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetSystemPolicies(GetSystemPoliciesRequest request, System.AsyncCallback callback, object asyncState);

        GetSystemPoliciesResponse EndGetSystemPolicies(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetSystemPolicies", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetSystemPoliciesResponse SetSystemPolicies(SetSystemPoliciesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetSystemPolicies", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetSystemPolicies(SetSystemPoliciesRequest request, System.AsyncCallback callback, object asyncState);

        SetSystemPoliciesResponse EndSetSystemPolicies(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetPolicies", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetPoliciesResponse GetPolicies(GetPoliciesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetPolicies", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetPolicies(GetPoliciesRequest request, System.AsyncCallback callback, object asyncState);

        GetPoliciesResponse EndGetPolicies(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetPolicies", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetPoliciesResponse SetPolicies(SetPoliciesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetPolicies", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetPolicies(SetPoliciesRequest request, System.AsyncCallback callback, object asyncState);

        SetPoliciesResponse EndSetPolicies(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/InheritParentSecurity", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        InheritParentSecurityResponse InheritParentSecurity(InheritParentSecurityRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/InheritParentSecurity", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginInheritParentSecurity(InheritParentSecurityRequest request, System.AsyncCallback callback, object asyncState);

        InheritParentSecurityResponse EndInheritParentSecurity(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetSystemPermissions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetSystemPermissionsResponse GetSystemPermissions(GetSystemPermissionsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetSystemPermissions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetSystemPermissions(GetSystemPermissionsRequest request, System.AsyncCallback callback, object asyncState);

        GetSystemPermissionsResponse EndGetSystemPermissions(System.IAsyncResult result);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ListModelItemChildren", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginListModelItemChildren(ListModelItemChildrenRequest request, System.AsyncCallback callback, object asyncState);

        ListModelItemChildrenResponse EndListModelItemChildren(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetModelItemPermissions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetModelItemPermissionsResponse GetModelItemPermissions(GetModelItemPermissionsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetModelItemPermissions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetModelItemPermissions(GetModelItemPermissionsRequest request, System.AsyncCallback callback, object asyncState);

        GetModelItemPermissionsResponse EndGetModelItemPermissions(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetModelItemPolicies", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetModelItemPoliciesResponse GetModelItemPolicies(GetModelItemPoliciesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetModelItemPolicies", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetModelItemPolicies(GetModelItemPoliciesRequest request, System.AsyncCallback callback, object asyncState);

        GetModelItemPoliciesResponse EndGetModelItemPolicies(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetModelItemPolicies", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetModelItemPoliciesResponse SetModelItemPolicies(SetModelItemPoliciesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetModelItemPolicies", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetModelItemPolicies(SetModelItemPoliciesRequest request, System.AsyncCallback callback, object asyncState);

        SetModelItemPoliciesResponse EndSetModelItemPolicies(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/InheritModelItemParentSecurity", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        InheritModelItemParentSecurityResponse InheritModelItemParentSecurity(InheritModelItemParentSecurityRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/InheritModelItemParentSecurity", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginInheritModelItemParentSecurity(InheritModelItemParentSecurityRequest request, System.AsyncCallback callback, object asyncState);

        InheritModelItemParentSecurityResponse EndInheritModelItemParentSecurity(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/RemoveAllModelItemPolicies", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        RemoveAllModelItemPoliciesResponse RemoveAllModelItemPolicies(RemoveAllModelItemPoliciesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/RemoveAllModelItemPolicies", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginRemoveAllModelItemPolicies(RemoveAllModelItemPoliciesRequest request, System.AsyncCallback callback, object asyncState);

        RemoveAllModelItemPoliciesResponse EndRemoveAllModelItemPolicies(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetModelDrillthroughReports", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetModelDrillthroughReportsResponse SetModelDrillthroughReports(SetModelDrillthroughReportsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetModelDrillthroughReports", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetModelDrillthroughReports(SetModelDrillthroughReportsRequest request, System.AsyncCallback callback, object asyncState);

        SetModelDrillthroughReportsResponse EndSetModelDrillthroughReports(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ListModelDrillthroughReports", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ListModelDrillthroughReportsResponse ListModelDrillthroughReports(ListModelDrillthroughReportsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ListModelDrillthroughReports", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginListModelDrillthroughReports(ListModelDrillthroughReportsRequest request, System.AsyncCallback callback, object asyncState);

        ListModelDrillthroughReportsResponse EndListModelDrillthroughReports(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ListSecureMethods", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ListSecureMethodsResponse ListSecureMethods(ListSecureMethodsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ListSecureMethods", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginListSecureMethods(ListSecureMethodsRequest request, System.AsyncCallback callback, object asyncState);

        ListSecureMethodsResponse EndListSecureMethods(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/CreateBatch", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateBatchResponse CreateBatch(CreateBatchRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/CreateBatch", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginCreateBatch(CreateBatchRequest request, System.AsyncCallback callback, object asyncState);

        CreateBatchResponse EndCreateBatch(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/CancelBatch", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        CancelBatchResponse CancelBatch(CancelBatchRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/CancelBatch", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginCancelBatch(CancelBatchRequest request, System.AsyncCallback callback, object asyncState);

        CancelBatchResponse EndCancelBatch(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ExecuteBatch", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ExecuteBatchResponse ExecuteBatch(ExecuteBatchRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ExecuteBatch", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginExecuteBatch(ExecuteBatchRequest request, System.AsyncCallback callback, object asyncState);

        ExecuteBatchResponse EndExecuteBatch(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetSystemProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetSystemPropertiesResponse GetSystemProperties(GetSystemPropertiesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetSystemProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetSystemProperties(GetSystemPropertiesRequest request, System.AsyncCallback callback, object asyncState);

        GetSystemPropertiesResponse EndGetSystemProperties(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetSystemProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetSystemPropertiesResponse SetSystemProperties(SetSystemPropertiesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetSystemProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetSystemProperties(SetSystemPropertiesRequest request, System.AsyncCallback callback, object asyncState);

        SetSystemPropertiesResponse EndSetSystemProperties(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/DeleteItem", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        DeleteItemResponse DeleteItem(DeleteItemRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/DeleteItem", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginDeleteItem(DeleteItemRequest request, System.AsyncCallback callback, object asyncState);

        DeleteItemResponse EndDeleteItem(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/MoveItem", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        MoveItemResponse MoveItem(MoveItemRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/MoveItem", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginMoveItem(MoveItemRequest request, System.AsyncCallback callback, object asyncState);

        MoveItemResponse EndMoveItem(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ListChildren", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ListChildrenResponse ListChildren(ListChildrenRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ListChildren", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginListChildren(ListChildrenRequest request, System.AsyncCallback callback, object asyncState);

        ListChildrenResponse EndListChildren(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ListDependentItems", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ListDependentItemsResponse ListDependentItems(ListDependentItemsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ListDependentItems", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginListDependentItems(ListDependentItemsRequest request, System.AsyncCallback callback, object asyncState);

        ListDependentItemsResponse EndListDependentItems(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetPropertiesResponse GetProperties(GetPropertiesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetProperties(GetPropertiesRequest request, System.AsyncCallback callback, object asyncState);

        GetPropertiesResponse EndGetProperties(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetPropertiesResponse SetProperties(SetPropertiesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetProperties(SetPropertiesRequest request, System.AsyncCallback callback, object asyncState);

        SetPropertiesResponse EndSetProperties(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetItemType", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetItemTypeResponse GetItemType(GetItemTypeRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetItemType", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetItemType(GetItemTypeRequest request, System.AsyncCallback callback, object asyncState);

        GetItemTypeResponse EndGetItemType(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/CreateFolder", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateFolderResponse CreateFolder(CreateFolderRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/CreateFolder", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginCreateFolder(CreateFolderRequest request, System.AsyncCallback callback, object asyncState);

        CreateFolderResponse EndCreateFolder(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/CreateReport", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateReportResponse CreateReport(CreateReportRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/CreateReport", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginCreateReport(CreateReportRequest request, System.AsyncCallback callback, object asyncState);

        CreateReportResponse EndCreateReport(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetReportDefinition", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetReportDefinitionResponse GetReportDefinition(GetReportDefinitionRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetReportDefinition", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetReportDefinition(GetReportDefinitionRequest request, System.AsyncCallback callback, object asyncState);

        GetReportDefinitionResponse EndGetReportDefinition(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetReportDefinition", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetReportDefinitionResponse SetReportDefinition(SetReportDefinitionRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetReportDefinition", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetReportDefinition(SetReportDefinitionRequest request, System.AsyncCallback callback, object asyncState);

        SetReportDefinitionResponse EndSetReportDefinition(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/CreateResource", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateResourceResponse CreateResource(CreateResourceRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/CreateResource", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginCreateResource(CreateResourceRequest request, System.AsyncCallback callback, object asyncState);

        CreateResourceResponse EndCreateResource(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetResourceContents", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetResourceContentsResponse SetResourceContents(SetResourceContentsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetResourceContents", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetResourceContents(SetResourceContentsRequest request, System.AsyncCallback callback, object asyncState);

        SetResourceContentsResponse EndSetResourceContents(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetResourceContents", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetResourceContentsResponse GetResourceContents(GetResourceContentsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetResourceContents", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetResourceContents(GetResourceContentsRequest request, System.AsyncCallback callback, object asyncState);

        GetResourceContentsResponse EndGetResourceContents(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetReportParameters", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetReportParametersResponse GetReportParameters(GetReportParametersRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetReportParameters", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetReportParameters(GetReportParametersRequest request, System.AsyncCallback callback, object asyncState);

        GetReportParametersResponse EndGetReportParameters(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetReportParameters", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetReportParametersResponse SetReportParameters(SetReportParametersRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetReportParameters", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetReportParameters(SetReportParametersRequest request, System.AsyncCallback callback, object asyncState);

        SetReportParametersResponse EndSetReportParameters(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/CreateLinkedReport", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateLinkedReportResponse CreateLinkedReport(CreateLinkedReportRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/CreateLinkedReport", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginCreateLinkedReport(CreateLinkedReportRequest request, System.AsyncCallback callback, object asyncState);

        CreateLinkedReportResponse EndCreateLinkedReport(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetReportLink", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetReportLinkResponse GetReportLink(GetReportLinkRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetReportLink", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetReportLink(GetReportLinkRequest request, System.AsyncCallback callback, object asyncState);

        GetReportLinkResponse EndGetReportLink(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetReportLink", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetReportLinkResponse SetReportLink(SetReportLinkRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetReportLink", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetReportLink(SetReportLinkRequest request, System.AsyncCallback callback, object asyncState);

        SetReportLinkResponse EndSetReportLink(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetRenderResource", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetRenderResourceResponse GetRenderResource(GetRenderResourceRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetRenderResource", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetRenderResource(GetRenderResourceRequest request, System.AsyncCallback callback, object asyncState);

        GetRenderResourceResponse EndGetRenderResource(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetExecutionOptions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetExecutionOptionsResponse SetExecutionOptions(SetExecutionOptionsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetExecutionOptions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetExecutionOptions(SetExecutionOptionsRequest request, System.AsyncCallback callback, object asyncState);

        SetExecutionOptionsResponse EndSetExecutionOptions(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetExecutionOptions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetExecutionOptionsResponse GetExecutionOptions(GetExecutionOptionsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetExecutionOptions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetExecutionOptions(GetExecutionOptionsRequest request, System.AsyncCallback callback, object asyncState);

        GetExecutionOptionsResponse EndGetExecutionOptions(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetCacheOptions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetCacheOptionsResponse SetCacheOptions(SetCacheOptionsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetCacheOptions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetCacheOptions(SetCacheOptionsRequest request, System.AsyncCallback callback, object asyncState);

        SetCacheOptionsResponse EndSetCacheOptions(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetCacheOptions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetCacheOptionsResponse GetCacheOptions(GetCacheOptionsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetCacheOptions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetCacheOptions(GetCacheOptionsRequest request, System.AsyncCallback callback, object asyncState);

        GetCacheOptionsResponse EndGetCacheOptions(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/UpdateReportExecutionSnapshot", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        UpdateReportExecutionSnapshotResponse UpdateReportExecutionSnapshot(UpdateReportExecutionSnapshotRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/UpdateReportExecutionSnapshot", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginUpdateReportExecutionSnapshot(UpdateReportExecutionSnapshotRequest request, System.AsyncCallback callback, object asyncState);

        UpdateReportExecutionSnapshotResponse EndUpdateReportExecutionSnapshot(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/FlushCache", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        FlushCacheResponse FlushCache(FlushCacheRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/FlushCache", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginFlushCache(FlushCacheRequest request, System.AsyncCallback callback, object asyncState);

        FlushCacheResponse EndFlushCache(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ListJobs", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ListJobsResponse ListJobs(ListJobsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ListJobs", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginListJobs(ListJobsRequest request, System.AsyncCallback callback, object asyncState);

        ListJobsResponse EndListJobs(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/CancelJob", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        CancelJobResponse CancelJob(CancelJobRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/CancelJob", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginCancelJob(CancelJobRequest request, System.AsyncCallback callback, object asyncState);

        CancelJobResponse EndCancelJob(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/CreateDataSource", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateDataSourceResponse CreateDataSource(CreateDataSourceRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/CreateDataSource", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginCreateDataSource(CreateDataSourceRequest request, System.AsyncCallback callback, object asyncState);

        CreateDataSourceResponse EndCreateDataSource(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetDataSourceContents", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDataSourceContentsResponse GetDataSourceContents(GetDataSourceContentsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetDataSourceContents", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetDataSourceContents(GetDataSourceContentsRequest request, System.AsyncCallback callback, object asyncState);

        GetDataSourceContentsResponse EndGetDataSourceContents(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetDataSourceContents", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetDataSourceContentsResponse SetDataSourceContents(SetDataSourceContentsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetDataSourceContents", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetDataSourceContents(SetDataSourceContentsRequest request, System.AsyncCallback callback, object asyncState);

        SetDataSourceContentsResponse EndSetDataSourceContents(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/EnableDataSource", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        EnableDataSourceResponse EnableDataSource(EnableDataSourceRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/EnableDataSource", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginEnableDataSource(EnableDataSourceRequest request, System.AsyncCallback callback, object asyncState);

        EnableDataSourceResponse EndEnableDataSource(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/DisableDataSource", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        DisableDataSourceResponse DisableDataSource(DisableDataSourceRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/DisableDataSource", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginDisableDataSource(DisableDataSourceRequest request, System.AsyncCallback callback, object asyncState);

        DisableDataSourceResponse EndDisableDataSource(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetItemDataSources", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetItemDataSourcesResponse SetItemDataSources(SetItemDataSourcesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetItemDataSources", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetItemDataSources(SetItemDataSourcesRequest request, System.AsyncCallback callback, object asyncState);

        SetItemDataSourcesResponse EndSetItemDataSources(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetItemDataSources", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetItemDataSourcesResponse GetItemDataSources(GetItemDataSourcesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetItemDataSources", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetItemDataSources(GetItemDataSourcesRequest request, System.AsyncCallback callback, object asyncState);

        GetItemDataSourcesResponse EndGetItemDataSources(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetItemDataSourcePrompts", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetItemDataSourcePromptsResponse GetItemDataSourcePrompts(GetItemDataSourcePromptsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetItemDataSourcePrompts", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetItemDataSourcePrompts(GetItemDataSourcePromptsRequest request, System.AsyncCallback callback, object asyncState);

        GetItemDataSourcePromptsResponse EndGetItemDataSourcePrompts(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/CreateReportHistorySnapshot", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateReportHistorySnapshotResponse CreateReportHistorySnapshot(CreateReportHistorySnapshotRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/CreateReportHistorySnapshot", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginCreateReportHistorySnapshot(CreateReportHistorySnapshotRequest request, System.AsyncCallback callback, object asyncState);

        CreateReportHistorySnapshotResponse EndCreateReportHistorySnapshot(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetReportHistoryOptions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetReportHistoryOptionsResponse SetReportHistoryOptions(SetReportHistoryOptionsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetReportHistoryOptions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetReportHistoryOptions(SetReportHistoryOptionsRequest request, System.AsyncCallback callback, object asyncState);

        SetReportHistoryOptionsResponse EndSetReportHistoryOptions(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetReportHistoryOptions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetReportHistoryOptionsResponse GetReportHistoryOptions(GetReportHistoryOptionsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetReportHistoryOptions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetReportHistoryOptions(GetReportHistoryOptionsRequest request, System.AsyncCallback callback, object asyncState);

        GetReportHistoryOptionsResponse EndGetReportHistoryOptions(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetReportHistoryLimit", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetReportHistoryLimitResponse SetReportHistoryLimit(SetReportHistoryLimitRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetReportHistoryLimit", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetReportHistoryLimit(SetReportHistoryLimitRequest request, System.AsyncCallback callback, object asyncState);

        SetReportHistoryLimitResponse EndSetReportHistoryLimit(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetReportHistoryLimit", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetReportHistoryLimitResponse GetReportHistoryLimit(GetReportHistoryLimitRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetReportHistoryLimit", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetReportHistoryLimit(GetReportHistoryLimitRequest request, System.AsyncCallback callback, object asyncState);

        GetReportHistoryLimitResponse EndGetReportHistoryLimit(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ListReportHistory", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ListReportHistoryResponse ListReportHistory(ListReportHistoryRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ListReportHistory", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginListReportHistory(ListReportHistoryRequest request, System.AsyncCallback callback, object asyncState);

        ListReportHistoryResponse EndListReportHistory(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/DeleteReportHistorySnapshot", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        DeleteReportHistorySnapshotResponse DeleteReportHistorySnapshot(DeleteReportHistorySnapshotRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/DeleteReportHistorySnapshot", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginDeleteReportHistorySnapshot(DeleteReportHistorySnapshotRequest request, System.AsyncCallback callback, object asyncState);

        DeleteReportHistorySnapshotResponse EndDeleteReportHistorySnapshot(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/FindItems", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        FindItemsResponse FindItems(FindItemsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/FindItems", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginFindItems(FindItemsRequest request, System.AsyncCallback callback, object asyncState);

        FindItemsResponse EndFindItems(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/CreateSchedule", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateScheduleResponse CreateSchedule(CreateScheduleRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/CreateSchedule", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginCreateSchedule(CreateScheduleRequest request, System.AsyncCallback callback, object asyncState);

        CreateScheduleResponse EndCreateSchedule(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/DeleteSchedule", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        DeleteScheduleResponse DeleteSchedule(DeleteScheduleRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/DeleteSchedule", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginDeleteSchedule(DeleteScheduleRequest request, System.AsyncCallback callback, object asyncState);

        DeleteScheduleResponse EndDeleteSchedule(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetScheduleProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetSchedulePropertiesResponse SetScheduleProperties(SetSchedulePropertiesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetScheduleProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetScheduleProperties(SetSchedulePropertiesRequest request, System.AsyncCallback callback, object asyncState);

        SetSchedulePropertiesResponse EndSetScheduleProperties(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/GetScheduleProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetSchedulePropertiesResponse GetScheduleProperties(GetSchedulePropertiesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/GetScheduleProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetScheduleProperties(GetSchedulePropertiesRequest request, System.AsyncCallback callback, object asyncState);

        GetSchedulePropertiesResponse EndGetScheduleProperties(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ListScheduledReports", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ListScheduledReportsResponse ListScheduledReports(ListScheduledReportsRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ListScheduledReports", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginListScheduledReports(ListScheduledReportsRequest request, System.AsyncCallback callback, object asyncState);

        ListScheduledReportsResponse EndListScheduledReports(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ListSchedules", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ListSchedulesResponse ListSchedules(ListSchedulesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ListSchedules", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginListSchedules(ListSchedulesRequest request, System.AsyncCallback callback, object asyncState);

        ListSchedulesResponse EndListSchedules(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/PauseSchedule", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        PauseScheduleResponse PauseSchedule(PauseScheduleRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/PauseSchedule", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginPauseSchedule(PauseScheduleRequest request, System.AsyncCallback callback, object asyncState);

        PauseScheduleResponse EndPauseSchedule(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/ResumeSchedule", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        ResumeScheduleResponse ResumeSchedule(ResumeScheduleRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/ResumeSchedule", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginResumeSchedule(ResumeScheduleRequest request, System.AsyncCallback callback, object asyncState);

        ResumeScheduleResponse EndResumeSchedule(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/CreateSubscription", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateSubscriptionResponse CreateSubscription(CreateSubscriptionRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/CreateSubscription", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginCreateSubscription(CreateSubscriptionRequest request, System.AsyncCallback callback, object asyncState);

        CreateSubscriptionResponse EndCreateSubscription(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/CreateDataDrivenSubscription", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateDataDrivenSubscriptionResponse CreateDataDrivenSubscription(CreateDataDrivenSubscriptionRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/CreateDataDrivenSubscription", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginCreateDataDrivenSubscription(CreateDataDrivenSubscriptionRequest request, System.AsyncCallback callback, object asyncState);

        CreateDataDrivenSubscriptionResponse EndCreateDataDrivenSubscription(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetSubscriptionProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetSubscriptionPropertiesResponse SetSubscriptionProperties(SetSubscriptionPropertiesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetSubscriptionProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetSubscriptionProperties(SetSubscriptionPropertiesRequest request, System.AsyncCallback callback, object asyncState);

        SetSubscriptionPropertiesResponse EndSetSubscriptionProperties(System.IAsyncResult result);

        [OperationContractAttribute(Action=Ns.Value + "/SetDataDrivenSubscriptionProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        SetDataDrivenSubscriptionPropertiesResponse SetDataDrivenSubscriptionProperties(SetDataDrivenSubscriptionPropertiesRequest request);

        [OperationContractAttribute(AsyncPattern=true, Action=Ns.Value + "/SetDataDrivenSubscriptionProperties", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSetDataDrivenSubscriptionProperties(SetDataDrivenSubscriptionPropertiesRequest request, System.AsyncCallback callback, object asyncState);

    }

    public interface ReportingService2005SoapChannel : ReportingService2005Soap, System.ServiceModel.IClientChannel {
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetSystemPermissionsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetSystemPermissionsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string[] Permissions;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetPermissions", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetPermissionsRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Item;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetPermissionsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetPermissionsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string[] Permissions;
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

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateModel", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateModelRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Model;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string Parent;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public byte[] Definition;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=3)]
        public Property[] Properties;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateModelResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateModelResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Warning[] Warnings;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetModelDefinition", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetModelDefinitionRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Model;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetModelDefinitionResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetModelDefinitionResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public byte[] Definition;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetModelDefinition", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetModelDefinitionRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Model;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public byte[] Definition;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetModelDefinitionResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetModelDefinitionResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Warning[] Warnings;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListModelPerspectives", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListModelPerspectivesRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Model;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListModelPerspectivesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListModelPerspectivesResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ModelCatalogItem[] ModelCatalogItems;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetUserModel", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetUserModelRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Model;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string Perspective;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetUserModelResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetUserModelResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public byte[] Definition;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListModelItemChildren", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListModelItemChildrenRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Model;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string ModelItemID;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public bool Recursive;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListModelItemChildrenResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListModelItemChildrenResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ModelItem[] ModelItems;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetDataDrivenSubscriptionProperties", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetDataDrivenSubscriptionPropertiesRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string DataDrivenSubscriptionID;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public ExtensionSettings ExtensionSettings;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public DataRetrievalPlan DataRetrievalPlan;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=3)]
        public string Description;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=4)]
        public string EventType;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=5)]
        public string MatchData;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=6)]
        public ParameterValueOrFieldReference[] Parameters;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetDataDrivenSubscriptionPropertiesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetDataDrivenSubscriptionPropertiesResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetSubscriptionProperties", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetSubscriptionPropertiesRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string SubscriptionID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetSubscriptionPropertiesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetSubscriptionPropertiesResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Owner;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public ExtensionSettings ExtensionSettings;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public string Description;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=3)]
        public ActiveState Active;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=4)]
        public string Status;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=5)]
        public string EventType;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=6)]
        public string MatchData;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=7)]
        public ParameterValue[] Parameters;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetDataDrivenSubscriptionProperties", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetDataDrivenSubscriptionPropertiesRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string DataDrivenSubscriptionID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetDataDrivenSubscriptionPropertiesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetDataDrivenSubscriptionPropertiesResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Owner;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public ExtensionSettings ExtensionSettings;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public DataRetrievalPlan DataRetrievalPlan;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=3)]
        public string Description;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=4)]
        public ActiveState Active;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=5)]
        public string Status;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=6)]
        public string EventType;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=7)]
        public string MatchData;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=8)]
        public ParameterValueOrFieldReference[] Parameters;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="DeleteSubscription", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class DeleteSubscriptionRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string SubscriptionID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="DeleteSubscriptionResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class DeleteSubscriptionResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="PrepareQuery", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class PrepareQueryRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public DataSource DataSource;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public DataSetDefinition DataSet;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="PrepareQueryResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class PrepareQueryResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public DataSetDefinition DataSettings;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public bool Changed;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public string[] ParameterNames;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetExtensionSettings", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetExtensionSettingsRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Extension;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetExtensionSettingsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetExtensionSettingsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ExtensionParameter[] ExtensionParameters;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ValidateExtensionSettings", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ValidateExtensionSettingsRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Extension;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public ParameterValueOrFieldReference[] ParameterValues;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ValidateExtensionSettingsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ValidateExtensionSettingsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ExtensionParameter[] ParameterErrors;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListSubscriptions", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListSubscriptionsRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string Owner;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListSubscriptionsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListSubscriptionsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Subscription[] SubscriptionItems;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListSubscriptionsUsingDataSource", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListSubscriptionsUsingDataSourceRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string DataSource;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListSubscriptionsUsingDataSourceResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListSubscriptionsUsingDataSourceResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Subscription[] SubscriptionItems;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListExtensions", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListExtensionsRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ExtensionTypeEnum ExtensionType;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListExtensionsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListExtensionsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Extension[] Extensions;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListEvents", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListEventsRequest {
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListEventsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListEventsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Event[] Events;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="FireEvent", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class FireEventRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string EventType;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string EventData;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="FireEventResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class FireEventResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListTasks", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListTasksRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public SecurityScopeEnum SecurityScope;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListTasksResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListTasksResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Task[] Tasks;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListRoles", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListRolesRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public SecurityScopeEnum SecurityScope;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListRolesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListRolesResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Role[] Roles;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateRole", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateRoleRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Name;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string Description;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public Task[] Tasks;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateRoleResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateRoleResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="DeleteRole", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class DeleteRoleRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Name;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="DeleteRoleResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class DeleteRoleResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetRoleProperties", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetRolePropertiesRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Name;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetRolePropertiesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetRolePropertiesResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Task[] Tasks;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string Description;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetRoleProperties", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetRolePropertiesRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Name;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string Description;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public Task[] Tasks;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetRolePropertiesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetRolePropertiesResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetSystemPolicies", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetSystemPoliciesRequest {
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetSystemPoliciesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetSystemPoliciesResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Policy[] Policies;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetSystemPolicies", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetSystemPoliciesRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Policy[] Policies;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetSystemPoliciesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetSystemPoliciesResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetPolicies", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetPoliciesRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Item;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetPoliciesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetPoliciesResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Policy[] Policies;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public bool InheritParent;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetPolicies", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetPoliciesRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Item;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public Policy[] Policies;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetPoliciesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetPoliciesResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="InheritParentSecurity", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class InheritParentSecurityRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Item;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="InheritParentSecurityResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class InheritParentSecurityResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetSystemPermissions", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetSystemPermissionsRequest {
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetModelItemPermissions", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetModelItemPermissionsRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Model;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string ModelItemID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetModelItemPermissionsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetModelItemPermissionsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string[] Permissions;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetModelItemPolicies", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetModelItemPoliciesRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Model;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string ModelItemID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetModelItemPoliciesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetModelItemPoliciesResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Policy[] Policies;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public bool InheritParent;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetModelItemPolicies", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetModelItemPoliciesRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Model;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string ModelItemID;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public Policy[] Policies;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetModelItemPoliciesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetModelItemPoliciesResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="InheritModelItemParentSecurity", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class InheritModelItemParentSecurityRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Model;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string ModelItemID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="InheritModelItemParentSecurityResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class InheritModelItemParentSecurityResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="RemoveAllModelItemPolicies", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class RemoveAllModelItemPoliciesRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Model;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="RemoveAllModelItemPoliciesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class RemoveAllModelItemPoliciesResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetModelDrillthroughReports", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetModelDrillthroughReportsRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Model;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string ModelItemID;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public ModelDrillthroughReport[] Reports;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetModelDrillthroughReportsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetModelDrillthroughReportsResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListModelDrillthroughReports", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListModelDrillthroughReportsRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Model;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string ModelItemID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListModelDrillthroughReportsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListModelDrillthroughReportsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ModelDrillthroughReport[] Reports;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListSecureMethods", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListSecureMethodsRequest {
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
    [MessageContractAttribute(WrapperName="CreateBatch", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateBatchRequest {
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateBatchResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateBatchResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string BatchID;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CancelBatch", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CancelBatchRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CancelBatchResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CancelBatchResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ExecuteBatch", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ExecuteBatchRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ExecuteBatchResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ExecuteBatchResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetSystemProperties", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetSystemPropertiesRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Property[] Properties;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetSystemPropertiesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetSystemPropertiesResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Property[] Values;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetSystemProperties", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetSystemPropertiesRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Property[] Properties;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetSystemPropertiesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetSystemPropertiesResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="DeleteItem", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class DeleteItemRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Item;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="DeleteItemResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class DeleteItemResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="MoveItem", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class MoveItemRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Item;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string Target;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="MoveItemResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class MoveItemResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListChildren", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListChildrenRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Item;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public bool Recursive;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListChildrenResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListChildrenResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public CatalogItem[] CatalogItems;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListDependentItems", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListDependentItemsRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Item;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListDependentItemsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListDependentItemsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public CatalogItem[] CatalogItems;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetProperties", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetPropertiesRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ItemNamespaceHeader ItemNamespaceHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Item;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public Property[] Properties;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetPropertiesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetPropertiesResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Property[] Values;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetProperties", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetPropertiesRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Item;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public Property[] Properties;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetPropertiesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetPropertiesResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetItemType", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetItemTypeRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Item;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetItemTypeResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetItemTypeResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ItemTypeEnum Type;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateFolder", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateFolderRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Folder;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string Parent;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public Property[] Properties;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateFolderResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateFolderResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateReport", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateReportRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string Parent;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public bool Overwrite;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=3)]
        public byte[] Definition;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=4)]
        public Property[] Properties;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateReportResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateReportResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Warning[] Warnings;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetReportDefinition", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetReportDefinitionRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetReportDefinitionResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetReportDefinitionResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public byte[] Definition;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetReportDefinition", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetReportDefinitionRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public byte[] Definition;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetReportDefinitionResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetReportDefinitionResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Warning[] Warnings;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateResource", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateResourceRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Resource;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string Parent;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public bool Overwrite;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=3)]
        public byte[] Contents;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=4)]
        public string MimeType;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=5)]
        public Property[] Properties;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateResourceResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateResourceResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetResourceContents", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetResourceContentsRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Resource;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public byte[] Contents;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public string MimeType;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetResourceContentsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetResourceContentsResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetResourceContents", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetResourceContentsRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Resource;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetResourceContentsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetResourceContentsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public byte[] Contents;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string MimeType;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetReportParameters", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetReportParametersRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string HistoryID;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public bool ForRendering;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=3)]
        public ParameterValue[] Values;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=4)]
        public DataSourceCredentials[] Credentials;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetReportParametersResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetReportParametersResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ReportParameter[] Parameters;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetReportParameters", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetReportParametersRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public ReportParameter[] Parameters;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetReportParametersResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetReportParametersResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateLinkedReport", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateLinkedReportRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string Parent;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public string Link;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=3)]
        public Property[] Properties;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateLinkedReportResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateLinkedReportResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetReportLink", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetReportLinkRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetReportLinkResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetReportLinkResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Link;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetReportLink", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetReportLinkRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string Link;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetReportLinkResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetReportLinkResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetRenderResource", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetRenderResourceRequest {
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
    [MessageContractAttribute(WrapperName="SetExecutionOptions", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetExecutionOptionsRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public ExecutionSettingEnum ExecutionSetting;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public ScheduleDefinitionOrReference Item;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetExecutionOptionsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetExecutionOptionsResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetExecutionOptions", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetExecutionOptionsRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetExecutionOptionsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetExecutionOptionsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ExecutionSettingEnum ExecutionSetting;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public ScheduleDefinitionOrReference Item;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetCacheOptions", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetCacheOptionsRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public bool CacheReport;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public ExpirationDefinition Item;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetCacheOptionsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetCacheOptionsResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetCacheOptions", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetCacheOptionsRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetCacheOptionsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetCacheOptionsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public bool CacheReport;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public ExpirationDefinition Item;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="UpdateReportExecutionSnapshot", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class UpdateReportExecutionSnapshotRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="UpdateReportExecutionSnapshotResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class UpdateReportExecutionSnapshotResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="FlushCache", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class FlushCacheRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="FlushCacheResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class FlushCacheResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListJobs", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListJobsRequest {
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListJobsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListJobsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Job[] Jobs;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CancelJob", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CancelJobRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string JobID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CancelJobResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CancelJobResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public bool CancelJobResult;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateDataSource", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateDataSourceRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string DataSource;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string Parent;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public bool Overwrite;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=3)]
        public DataSourceDefinition Definition;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=4)]
        public Property[] Properties;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateDataSourceResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateDataSourceResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetDataSourceContents", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetDataSourceContentsRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string DataSource;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetDataSourceContentsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetDataSourceContentsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public DataSourceDefinition Definition;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetDataSourceContents", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetDataSourceContentsRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string DataSource;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public DataSourceDefinition Definition;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetDataSourceContentsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetDataSourceContentsResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="EnableDataSource", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class EnableDataSourceRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string DataSource;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="EnableDataSourceResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class EnableDataSourceResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="DisableDataSource", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class DisableDataSourceRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string DataSource;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="DisableDataSourceResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class DisableDataSourceResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetItemDataSources", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetItemDataSourcesRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Item;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public DataSource[] DataSources;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetItemDataSourcesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetItemDataSourcesResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetItemDataSources", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetItemDataSourcesRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Item;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetItemDataSourcesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetItemDataSourcesResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public DataSource[] DataSources;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetItemDataSourcePrompts", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetItemDataSourcePromptsRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Item;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetItemDataSourcePromptsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetItemDataSourcePromptsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public DataSourcePrompt[] DataSourcePrompts;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateReportHistorySnapshot", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateReportHistorySnapshotRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateReportHistorySnapshotResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateReportHistorySnapshotResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string HistoryID;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public Warning[] Warnings;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetReportHistoryOptions", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetReportHistoryOptionsRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public bool EnableManualSnapshotCreation;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public bool KeepExecutionSnapshots;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=3)]
        public ScheduleDefinitionOrReference Item;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetReportHistoryOptionsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetReportHistoryOptionsResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetReportHistoryOptions", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetReportHistoryOptionsRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetReportHistoryOptionsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetReportHistoryOptionsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public bool EnableManualSnapshotCreation;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public bool KeepExecutionSnapshots;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public ScheduleDefinitionOrReference Item;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetReportHistoryLimit", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetReportHistoryLimitRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public bool UseSystem;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public int HistoryLimit;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetReportHistoryLimitResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetReportHistoryLimitResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetReportHistoryLimit", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetReportHistoryLimitRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetReportHistoryLimitResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetReportHistoryLimitResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public int HistoryLimit;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public bool IsSystem;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public int SystemLimit;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListReportHistory", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListReportHistoryRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListReportHistoryResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListReportHistoryResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public ReportHistorySnapshot[] ReportHistory;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="DeleteReportHistorySnapshot", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class DeleteReportHistorySnapshotRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string HistoryID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="DeleteReportHistorySnapshotResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class DeleteReportHistorySnapshotResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="FindItems", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class FindItemsRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Folder;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public BooleanOperatorEnum BooleanOperator;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public SearchCondition[] Conditions;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="FindItemsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class FindItemsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public CatalogItem[] Items;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateSchedule", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateScheduleRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Name;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public ScheduleDefinition ScheduleDefinition;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateScheduleResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateScheduleResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string ScheduleID;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="DeleteSchedule", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class DeleteScheduleRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string ScheduleID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="DeleteScheduleResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class DeleteScheduleResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetScheduleProperties", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetSchedulePropertiesRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Name;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public string ScheduleID;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public ScheduleDefinition ScheduleDefinition;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetSchedulePropertiesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetSchedulePropertiesResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetScheduleProperties", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetSchedulePropertiesRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string ScheduleID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="GetSchedulePropertiesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class GetSchedulePropertiesResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Schedule Schedule;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListScheduledReports", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListScheduledReportsRequest {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string ScheduleID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListScheduledReportsResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListScheduledReportsResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public CatalogItem[] Reports;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListSchedules", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListSchedulesRequest {
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ListSchedulesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ListSchedulesResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public Schedule[] Schedules;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="PauseSchedule", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class PauseScheduleRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string ScheduleID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="PauseScheduleResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class PauseScheduleResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ResumeSchedule", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ResumeScheduleRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string ScheduleID;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="ResumeScheduleResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class ResumeScheduleResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateSubscription", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateSubscriptionRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public ExtensionSettings ExtensionSettings;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public string Description;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=3)]
        public string EventType;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=4)]
        public string MatchData;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=5)]
        public ParameterValue[] Parameters;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateSubscriptionResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateSubscriptionResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string SubscriptionID;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateDataDrivenSubscription", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateDataDrivenSubscriptionRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string Report;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public ExtensionSettings ExtensionSettings;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public DataRetrievalPlan DataRetrievalPlan;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=3)]
        public string Description;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=4)]
        public string EventType;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=5)]
        public string MatchData;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=6)]
        public ParameterValueOrFieldReference[] Parameters;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="CreateDataDrivenSubscriptionResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class CreateDataDrivenSubscriptionResponse {
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string SubscriptionID;
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetSubscriptionProperties", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetSubscriptionPropertiesRequest {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public BatchHeader BatchHeader;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=0)]
        public string SubscriptionID;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=1)]
        public ExtensionSettings ExtensionSettings;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=2)]
        public string Description;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=3)]
        public string EventType;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=4)]
        public string MatchData;
        [MessageBodyMemberAttribute(Namespace=Ns.Value, Order=5)]
        public ParameterValue[] Parameters;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="SetSubscriptionPropertiesResponse", WrapperNamespace=Ns.Value, IsWrapped=true)]
    public partial class SetSubscriptionPropertiesResponse {
        [MessageHeaderAttribute(Namespace=Ns.Value)]
        public ServerInfoHeader ServerInfoHeader;
    }

    public partial class CancelBatchCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public CancelBatchCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class CancelJobCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public CancelJobCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public bool CancelJobResult {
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

    public partial class CreateBatchCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public CreateBatchCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public string BatchID {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class CreateDataDrivenSubscriptionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public CreateDataDrivenSubscriptionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public string SubscriptionID {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class CreateDataSourceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public CreateDataSourceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class CreateFolderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public CreateFolderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class CreateLinkedReportCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public CreateLinkedReportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class CreateModelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public CreateModelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Warning[] Warnings {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Warning[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class CreateReportCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public CreateReportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Warning[] Warnings {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Warning[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class CreateReportHistorySnapshotCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public CreateReportHistorySnapshotCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public string HistoryID {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }

        public Warning[] Warnings {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Warning[])(this.results[1]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[2]));
            }
        }
    }

    public partial class CreateResourceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public CreateResourceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class CreateRoleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public CreateRoleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class CreateScheduleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public CreateScheduleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public string ScheduleID {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class CreateSubscriptionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public CreateSubscriptionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public string SubscriptionID {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class DeleteItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public DeleteItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class DeleteReportHistorySnapshotCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public DeleteReportHistorySnapshotCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class DeleteRoleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public DeleteRoleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class DeleteScheduleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public DeleteScheduleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class DeleteSubscriptionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public DeleteSubscriptionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class DisableDataSourceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public DisableDataSourceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class EnableDataSourceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EnableDataSourceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class ExecuteBatchCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ExecuteBatchCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class FindItemsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public FindItemsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public CatalogItem[] Items {
            get {
                base.RaiseExceptionIfNecessary();
                return ((CatalogItem[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class FireEventCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public FireEventCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class FlushCacheCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public FlushCacheCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class GenerateModelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GenerateModelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    public partial class GetCacheOptionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetCacheOptionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public bool CacheReport {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }

        public ExpirationDefinition Item {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExpirationDefinition)(this.results[1]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[2]));
            }
        }
    }

    public partial class GetDataDrivenSubscriptionPropertiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetDataDrivenSubscriptionPropertiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Owner {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }

        public ExtensionSettings ExtensionSettings {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExtensionSettings)(this.results[1]));
            }
        }

        public DataRetrievalPlan DataRetrievalPlan {
            get {
                base.RaiseExceptionIfNecessary();
                return ((DataRetrievalPlan)(this.results[2]));
            }
        }

        public string Description {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[3]));
            }
        }

        public ActiveState Active {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ActiveState)(this.results[4]));
            }
        }

        public string Status {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[5]));
            }
        }

        public string EventType {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[6]));
            }
        }

        public string MatchData {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[7]));
            }
        }

        public ParameterValueOrFieldReference[] Parameters {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ParameterValueOrFieldReference[])(this.results[8]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[9]));
            }
        }
    }

    public partial class GetDataSourceContentsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetDataSourceContentsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public DataSourceDefinition Definition {
            get {
                base.RaiseExceptionIfNecessary();
                return ((DataSourceDefinition)(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class GetExecutionOptionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetExecutionOptionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ExecutionSettingEnum ExecutionSetting {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExecutionSettingEnum)(this.results[0]));
            }
        }

        public ScheduleDefinitionOrReference Item {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ScheduleDefinitionOrReference)(this.results[1]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[2]));
            }
        }
    }

    public partial class GetExtensionSettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetExtensionSettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ExtensionParameter[] ExtensionParameters {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExtensionParameter[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class GetItemDataSourcePromptsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetItemDataSourcePromptsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public DataSourcePrompt[] DataSourcePrompts {
            get {
                base.RaiseExceptionIfNecessary();
                return ((DataSourcePrompt[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class GetItemDataSourcesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetItemDataSourcesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public DataSource[] DataSources {
            get {
                base.RaiseExceptionIfNecessary();
                return ((DataSource[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class GetItemTypeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetItemTypeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ItemTypeEnum Type {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ItemTypeEnum)(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class GetModelDefinitionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetModelDefinitionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public byte[] Definition {
            get {
                base.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class GetModelItemPermissionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetModelItemPermissionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public string[] Permissions {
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

    public partial class GetModelItemPoliciesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetModelItemPoliciesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Policy[] Policies {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Policy[])(this.results[0]));
            }
        }

        public bool InheritParent {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[2]));
            }
        }
    }

    public partial class GetPermissionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetPermissionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public string[] Permissions {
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

    public partial class GetPoliciesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetPoliciesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Policy[] Policies {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Policy[])(this.results[0]));
            }
        }

        public bool InheritParent {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[2]));
            }
        }
    }

    public partial class GetPropertiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetPropertiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Property[] Values {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Property[])(this.results[0]));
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

    public partial class GetReportDefinitionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetReportDefinitionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public byte[] Definition {
            get {
                base.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class GetReportHistoryLimitCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetReportHistoryLimitCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public int HistoryLimit {
            get {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }

        public bool IsSystem {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }

        public int SystemLimit {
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

    public partial class GetReportHistoryOptionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetReportHistoryOptionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public bool EnableManualSnapshotCreation {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }

        public bool KeepExecutionSnapshots {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }

        public ScheduleDefinitionOrReference Item {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ScheduleDefinitionOrReference)(this.results[2]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[3]));
            }
        }
    }

    public partial class GetReportLinkCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetReportLinkCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Link {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class GetReportParametersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetReportParametersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ReportParameter[] Parameters {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ReportParameter[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class GetResourceContentsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetResourceContentsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public byte[] Contents {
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

    public partial class GetRolePropertiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetRolePropertiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Task[] Tasks {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Task[])(this.results[0]));
            }
        }

        public string Description {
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

    public partial class GetSchedulePropertiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetSchedulePropertiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Schedule Schedule {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Schedule)(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class GetSubscriptionPropertiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetSubscriptionPropertiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Owner {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }

        public ExtensionSettings ExtensionSettings {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExtensionSettings)(this.results[1]));
            }
        }

        public string Description {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[2]));
            }
        }

        public ActiveState Active {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ActiveState)(this.results[3]));
            }
        }

        public string Status {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[4]));
            }
        }

        public string EventType {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[5]));
            }
        }

        public string MatchData {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[6]));
            }
        }

        public ParameterValue[] Parameters {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ParameterValue[])(this.results[7]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[8]));
            }
        }
    }

    public partial class GetSystemPermissionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetSystemPermissionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public string[] Permissions {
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

    public partial class GetSystemPoliciesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetSystemPoliciesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Policy[] Policies {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Policy[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class GetSystemPropertiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetSystemPropertiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Property[] Values {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Property[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class GetUserModelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserModelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public byte[] Definition {
            get {
                base.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class InheritModelItemParentSecurityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public InheritModelItemParentSecurityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class InheritParentSecurityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public InheritParentSecurityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class ListChildrenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ListChildrenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public CatalogItem[] CatalogItems {
            get {
                base.RaiseExceptionIfNecessary();
                return ((CatalogItem[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class ListDependentItemsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ListDependentItemsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public CatalogItem[] CatalogItems {
            get {
                base.RaiseExceptionIfNecessary();
                return ((CatalogItem[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class ListEventsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ListEventsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Event[] Events {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Event[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class ListExtensionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ListExtensionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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

    public partial class ListJobsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ListJobsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Job[] Jobs {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Job[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class ListModelDrillthroughReportsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ListModelDrillthroughReportsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    public partial class ListModelItemChildrenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ListModelItemChildrenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ModelItem[] ModelItems {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ModelItem[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class ListModelPerspectivesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ListModelPerspectivesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ModelCatalogItem[] ModelCatalogItems {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ModelCatalogItem[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class ListReportHistoryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ListReportHistoryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ReportHistorySnapshot[] ReportHistory {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ReportHistorySnapshot[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class ListRolesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ListRolesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Role[] Roles {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Role[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class ListScheduledReportsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ListScheduledReportsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public CatalogItem[] Reports {
            get {
                base.RaiseExceptionIfNecessary();
                return ((CatalogItem[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class ListSchedulesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ListSchedulesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Schedule[] Schedules {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Schedule[])(this.results[0]));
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

    public partial class ListSubscriptionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ListSubscriptionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Subscription[] SubscriptionItems {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Subscription[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class ListSubscriptionsUsingDataSourceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ListSubscriptionsUsingDataSourceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Subscription[] SubscriptionItems {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Subscription[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class ListTasksCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ListTasksCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Task[] Tasks {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Task[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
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

    public partial class MoveItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public MoveItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class PauseScheduleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public PauseScheduleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class PrepareQueryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public PrepareQueryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public DataSetDefinition DataSettings {
            get {
                base.RaiseExceptionIfNecessary();
                return ((DataSetDefinition)(this.results[0]));
            }
        }

        public bool Changed {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }

        public string[] ParameterNames {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string[])(this.results[2]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[3]));
            }
        }
    }

    public partial class RegenerateModelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RegenerateModelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    public partial class RemoveAllModelItemPoliciesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveAllModelItemPoliciesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class ResumeScheduleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ResumeScheduleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class SetCacheOptionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetCacheOptionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class SetDataDrivenSubscriptionPropertiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetDataDrivenSubscriptionPropertiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class SetDataSourceContentsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetDataSourceContentsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class SetExecutionOptionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetExecutionOptionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class SetItemDataSourcesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetItemDataSourcesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class SetModelDefinitionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetModelDefinitionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Warning[] Warnings {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Warning[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class SetModelDrillthroughReportsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetModelDrillthroughReportsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class SetModelItemPoliciesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetModelItemPoliciesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class SetPoliciesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetPoliciesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class SetPropertiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetPropertiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class SetReportDefinitionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetReportDefinitionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Warning[] Warnings {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Warning[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class SetReportHistoryLimitCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetReportHistoryLimitCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class SetReportHistoryOptionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetReportHistoryOptionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class SetReportLinkCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetReportLinkCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class SetReportParametersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetReportParametersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class SetResourceContentsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetResourceContentsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class SetRolePropertiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetRolePropertiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class SetSchedulePropertiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetSchedulePropertiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class SetSubscriptionPropertiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetSubscriptionPropertiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class SetSystemPoliciesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetSystemPoliciesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class SetSystemPropertiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SetSystemPropertiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class UpdateReportExecutionSnapshotCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public UpdateReportExecutionSnapshotCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[0]));
            }
        }
    }

    public partial class ValidateExtensionSettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ValidateExtensionSettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ExtensionParameter[] ParameterErrors {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ExtensionParameter[])(this.results[0]));
            }
        }

        public ServerInfoHeader Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerInfoHeader)(this.results[1]));
            }
        }
    }

    public partial class ReportingService2005SoapClient {
        private BeginOperationDelegate onBeginGetSystemPermissionsDelegate;
        private EndOperationDelegate onEndGetSystemPermissionsDelegate;
        private System.Threading.SendOrPostCallback onGetSystemPermissionsCompletedDelegate;
        private BeginOperationDelegate onBeginGetPermissionsDelegate;
        private EndOperationDelegate onEndGetPermissionsDelegate;
        private System.Threading.SendOrPostCallback onGetPermissionsCompletedDelegate;
        private BeginOperationDelegate onBeginLogonUserDelegate;
        private EndOperationDelegate onEndLogonUserDelegate;
        private System.Threading.SendOrPostCallback onLogonUserCompletedDelegate;
        private BeginOperationDelegate onBeginLogoffDelegate;
        private EndOperationDelegate onEndLogoffDelegate;
        private System.Threading.SendOrPostCallback onLogoffCompletedDelegate;
        private BeginOperationDelegate onBeginCreateModelDelegate;
        private EndOperationDelegate onEndCreateModelDelegate;
        private System.Threading.SendOrPostCallback onCreateModelCompletedDelegate;
        private BeginOperationDelegate onBeginGetModelDefinitionDelegate;
        private EndOperationDelegate onEndGetModelDefinitionDelegate;
        private System.Threading.SendOrPostCallback onGetModelDefinitionCompletedDelegate;
        private BeginOperationDelegate onBeginSetModelDefinitionDelegate;
        private EndOperationDelegate onEndSetModelDefinitionDelegate;
        private System.Threading.SendOrPostCallback onSetModelDefinitionCompletedDelegate;
        private BeginOperationDelegate onBeginListModelPerspectivesDelegate;
        private EndOperationDelegate onEndListModelPerspectivesDelegate;
        private System.Threading.SendOrPostCallback onListModelPerspectivesCompletedDelegate;
        private BeginOperationDelegate onBeginGetUserModelDelegate;
        private EndOperationDelegate onEndGetUserModelDelegate;
        private System.Threading.SendOrPostCallback onGetUserModelCompletedDelegate;
        private BeginOperationDelegate setDataDrivenSubscriptionPropertiesBegin;
        private EndOperationDelegate setDataDrivenSubscriptionPropertiesEnd;
        private System.Threading.SendOrPostCallback setDataDrivenSubscriptionPropertiesCallback;
        private BeginOperationDelegate getSubscriptionPropertiesBegin;
        private EndOperationDelegate getSubscriptionPropertiesEnd;
        private System.Threading.SendOrPostCallback getSubscriptionPropertiesCallback;
        private BeginOperationDelegate getDataDrivenSubscriptionPropertiesBegin;
        private EndOperationDelegate getDataDrivenSubscriptionPropertiesEnd;
        private System.Threading.SendOrPostCallback getDataDrivenSubscriptionPropertiesCallback;
        private BeginOperationDelegate deleteSubscriptionBegin;
        private EndOperationDelegate deleteSubscriptionEnd;
        private System.Threading.SendOrPostCallback deleteSubscriptionCallback;
        private BeginOperationDelegate prepareQueryBegin;
        private EndOperationDelegate prepareQueryEnd;
        private System.Threading.SendOrPostCallback prepareQueryCallback;
        private BeginOperationDelegate getExtensionSettingsBegin;
        private EndOperationDelegate getExtensionSettingsEnd;
        private System.Threading.SendOrPostCallback getExtensionSettingsCallback;
        private BeginOperationDelegate validateExtensionSettingsBeginDelegate;
        private EndOperationDelegate validateExtensionSettingsEndDelegate;
        private System.Threading.SendOrPostCallback validateExtensionSettingsCompletedDelegate;
        private BeginOperationDelegate listSubscriptionsBeginDelegate;
        private EndOperationDelegate listSubscriptionsEndDelegate;
        private System.Threading.SendOrPostCallback listSubscriptionsCompletedDelegate;
        private BeginOperationDelegate listSubscriptionsUsingDataSourceBeginDelegate;
        private EndOperationDelegate listSubscriptionsUsingDataSourceEndDelegate;
        private System.Threading.SendOrPostCallback listSubscriptionsUsingDataSourceCompletedDelegate;
        private BeginOperationDelegate listExtensionsBeginDelegate;
        private EndOperationDelegate listExtensionsEndDelegate;
        private System.Threading.SendOrPostCallback listExtensionsCompletedDelegate;
        private BeginOperationDelegate listEventsBeginDelegate;
        private EndOperationDelegate listEventsEndDelegate;
        private System.Threading.SendOrPostCallback listEventsCompletedDelegate;
        private BeginOperationDelegate fireEventBeginDelegate;
        private EndOperationDelegate fireEventEndDelegate;
        private System.Threading.SendOrPostCallback fireEventCompletedDelegate;
        private BeginOperationDelegate listTasksBeginDelegate;
        private EndOperationDelegate listTasksEndDelegate;
        private System.Threading.SendOrPostCallback listTasksCompletedDelegate;
        private BeginOperationDelegate listRolesBeginDelegate;
        private EndOperationDelegate listRolesEndDelegate;
        private System.Threading.SendOrPostCallback listRolesCompletedDelegate;
        private BeginOperationDelegate createRoleBeginDelegate;
        private EndOperationDelegate createRoleEndDelegate;
        private System.Threading.SendOrPostCallback createRoleCompletedDelegate;
        private BeginOperationDelegate listModelItemChildrenBeginDelegate;
        private EndOperationDelegate listModelItemChildrenEndDelegate;
        private System.Threading.SendOrPostCallback listModelItemChildrenCompletedDelegate;
        private BeginOperationDelegate getModelItemPermissionsBeginDelegate;
        private EndOperationDelegate getModelItemPermissionsEndDelegate;
        private System.Threading.SendOrPostCallback getModelItemPermissionsCompletedDelegate;
        private BeginOperationDelegate getModelItemPoliciesBeginDelegate;
        private EndOperationDelegate getModelItemPoliciesEndDelegate;
        private System.Threading.SendOrPostCallback getModelItemPoliciesCompletedDelegate;
        private BeginOperationDelegate setModelItemPoliciesBeginDelegate;
        private EndOperationDelegate setModelItemPoliciesEndDelegate;
        private System.Threading.SendOrPostCallback setModelItemPoliciesCompletedDelegate;
        private BeginOperationDelegate inheritModelItemParentSecurityBeginDelegate;
        private EndOperationDelegate inheritModelItemParentSecurityEndDelegate;
        private System.Threading.SendOrPostCallback inheritModelItemParentSecurityCompletedDelegate;
        private BeginOperationDelegate removeAllModelItemPoliciesBeginDelegate;
        private EndOperationDelegate removeAllModelItemPoliciesEndDelegate;
        private System.Threading.SendOrPostCallback removeAllModelItemPoliciesCompletedDelegate;
        private BeginOperationDelegate setModelDrillthroughReportsBeginDelegate;
        private EndOperationDelegate setModelDrillthroughReportsEndDelegate;
        private System.Threading.SendOrPostCallback setModelDrillthroughReportsCompletedDelegate;
        private BeginOperationDelegate beginGetReportDefinitionDelegate;
        private EndOperationDelegate endGetReportDefinitionDelegate;
        private System.Threading.SendOrPostCallback getReportDefinitionCompletedDelegate;
        private BeginOperationDelegate beginSetReportDefinitionDelegate;
        private EndOperationDelegate endSetReportDefinitionDelegate;
        private System.Threading.SendOrPostCallback setReportDefinitionCompletedDelegate;
        private BeginOperationDelegate beginCreateResourceDelegate;
        private EndOperationDelegate endCreateResourceDelegate;
        private System.Threading.SendOrPostCallback createResourceCompletedDelegate;
        private BeginOperationDelegate beginSetResourceContentsDelegate;
        private EndOperationDelegate endSetResourceContentsDelegate;
        private System.Threading.SendOrPostCallback setResourceContentsCompletedDelegate;
        private BeginOperationDelegate beginGetResourceContentsDelegate;
        private EndOperationDelegate endGetResourceContentsDelegate;
        private System.Threading.SendOrPostCallback getResourceContentsCompletedDelegate;
        private BeginOperationDelegate beginGetReportParametersDelegate;
        private EndOperationDelegate endGetReportParametersDelegate;
        private System.Threading.SendOrPostCallback getReportParametersCompletedDelegate;
        private BeginOperationDelegate beginSetReportParametersDelegate;
        private EndOperationDelegate endSetReportParametersDelegate;
        private System.Threading.SendOrPostCallback setReportParametersCompletedDelegate;
        private BeginOperationDelegate beginCreateLinkedReportDelegate;
        private EndOperationDelegate endCreateLinkedReportDelegate;
        private System.Threading.SendOrPostCallback createLinkedReportCompletedDelegate;
        private BeginOperationDelegate setItemDataSourcesBeginDelegate;
        private EndOperationDelegate setItemDataSourcesEndDelegate;
        private System.Threading.SendOrPostCallback setItemDataSourcesCompletedDelegate;
        private BeginOperationDelegate getItemDataSourcesBeginDelegate;
        private EndOperationDelegate getItemDataSourcesEndDelegate;
        private System.Threading.SendOrPostCallback getItemDataSourcesCompletedDelegate;
        private BeginOperationDelegate getItemDataSourcePromptsBeginDelegate;
        private EndOperationDelegate getItemDataSourcePromptsEndDelegate;
        private System.Threading.SendOrPostCallback getItemDataSourcePromptsCompletedDelegate;
        private BeginOperationDelegate createReportHistorySnapshotBeginDelegate;
        private EndOperationDelegate createReportHistorySnapshotEndDelegate;
        private System.Threading.SendOrPostCallback createReportHistorySnapshotCompletedDelegate;
        private BeginOperationDelegate setReportHistoryOptionsBeginDelegate;
        private EndOperationDelegate setReportHistoryOptionsEndDelegate;
        private System.Threading.SendOrPostCallback setReportHistoryOptionsCompletedDelegate;
        private BeginOperationDelegate getReportHistoryOptionsBeginDelegate;
        private EndOperationDelegate getReportHistoryOptionsEndDelegate;
        private System.Threading.SendOrPostCallback getReportHistoryOptionsCompletedDelegate;
        private BeginOperationDelegate setReportHistoryLimitBeginDelegate;
        private EndOperationDelegate setReportHistoryLimitEndDelegate;
        private System.Threading.SendOrPostCallback setReportHistoryLimitCompletedDelegate;
        private BeginOperationDelegate beginGetReportHistoryLimitDelegate;
        private EndOperationDelegate endGetReportHistoryLimitDelegate;
        private System.Threading.SendOrPostCallback getReportHistoryLimitCompletedDelegate;
        private BeginOperationDelegate beginListReportHistoryDelegate;
        private EndOperationDelegate endListReportHistoryDelegate;
        private System.Threading.SendOrPostCallback listReportHistoryCompletedDelegate;
        private BeginOperationDelegate beginDeleteReportHistorySnapshotDelegate;
        private EndOperationDelegate endDeleteReportHistorySnapshotDelegate;
        private System.Threading.SendOrPostCallback deleteReportHistorySnapshotCompletedDelegate;
        private BeginOperationDelegate beginFindItemsDelegate;
        private EndOperationDelegate endFindItemsDelegate;
        private System.Threading.SendOrPostCallback findItemsCompletedDelegate;
        private BeginOperationDelegate beginCreateScheduleDelegate;
        private EndOperationDelegate endCreateScheduleDelegate;
        private System.Threading.SendOrPostCallback createScheduleCompletedDelegate;
        private BeginOperationDelegate beginDeleteScheduleDelegate;
        private EndOperationDelegate endDeleteScheduleDelegate;
        private System.Threading.SendOrPostCallback deleteScheduleCompletedDelegate;
        private BeginOperationDelegate beginSetSchedulePropertiesDelegate;
        private EndOperationDelegate endSetSchedulePropertiesDelegate;
        private System.Threading.SendOrPostCallback setSchedulePropertiesCompletedDelegate;
        private BeginOperationDelegate beginGetSchedulePropertiesDelegate;
        private EndOperationDelegate endGetSchedulePropertiesDelegate;
        private System.Threading.SendOrPostCallback getSchedulePropertiesCompletedDelegate;
        private BeginOperationDelegate listScheduledReportsBeginDelegate;
        private EndOperationDelegate listScheduledReportsEndDelegate;
        private System.Threading.SendOrPostCallback listScheduledReportsCompletedDelegate;
        private BeginOperationDelegate listSchedulesBeginDelegate;
        private EndOperationDelegate listSchedulesEndDelegate;
        private System.Threading.SendOrPostCallback listSchedulesCompletedDelegate;
        private BeginOperationDelegate pauseScheduleBeginDelegate;
        private EndOperationDelegate pauseScheduleEndDelegate;
        private System.Threading.SendOrPostCallback pauseScheduleCompletedDelegate;
        private BeginOperationDelegate resumeScheduleBeginDelegate;
        private EndOperationDelegate resumeScheduleEndDelegate;
        private System.Threading.SendOrPostCallback resumeScheduleCompletedDelegate;
        private BeginOperationDelegate createSubscriptionBeginDelegate;
        private EndOperationDelegate createSubscriptionEndDelegate;
        private System.Threading.SendOrPostCallback createSubscriptionCompletedDelegate;
        private BeginOperationDelegate createDataDrivenSubscriptionBeginDelegate;
        private EndOperationDelegate createDataDrivenSubscriptionEndDelegate;
        private System.Threading.SendOrPostCallback createDataDrivenSubscriptionCompletedDelegate;
        private BeginOperationDelegate setSubscriptionPropertiesBeginDelegate;
        private EndOperationDelegate setSubscriptionPropertiesEndDelegate;
        private System.Threading.SendOrPostCallback setSubscriptionPropertiesCompletedDelegate;
    }
}
