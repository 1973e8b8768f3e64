#pragma warning disable 1591

namespace C1.Win.ImportServices.ReportingService4 {
    using System.Diagnostics;
    using System.ServiceModel;
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ReportingService2005SoapClient : System.ServiceModel.ClientBase<ReportingService2005Soap>, ReportingService2005Soap
    {
        
        private BeginOperationDelegate onBeginListSecureMethodsDelegate;
        
        private EndOperationDelegate onEndListSecureMethodsDelegate;
        
        private System.Threading.SendOrPostCallback onListSecureMethodsCompletedDelegate;
        
        private BeginOperationDelegate onBeginCreateBatchDelegate;
        
        private EndOperationDelegate onEndCreateBatchDelegate;
        
        private System.Threading.SendOrPostCallback onCreateBatchCompletedDelegate;
        
        private BeginOperationDelegate onBeginCancelBatchDelegate;
        
        private EndOperationDelegate onEndCancelBatchDelegate;
        
        private System.Threading.SendOrPostCallback onCancelBatchCompletedDelegate;
        
        private BeginOperationDelegate onBeginExecuteBatchDelegate;
        
        private EndOperationDelegate onEndExecuteBatchDelegate;
        
        private System.Threading.SendOrPostCallback onExecuteBatchCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetSystemPropertiesDelegate;
        
        private EndOperationDelegate onEndGetSystemPropertiesDelegate;
        
        private System.Threading.SendOrPostCallback onGetSystemPropertiesCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetSystemPropertiesDelegate;
        
        private EndOperationDelegate onEndSetSystemPropertiesDelegate;
        
        private System.Threading.SendOrPostCallback onSetSystemPropertiesCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteItemDelegate;
        
        private EndOperationDelegate onEndDeleteItemDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteItemCompletedDelegate;
        
        private BeginOperationDelegate onBeginMoveItemDelegate;
        
        private EndOperationDelegate onEndMoveItemDelegate;
        
        private System.Threading.SendOrPostCallback onMoveItemCompletedDelegate;
        
        private BeginOperationDelegate onBeginListChildrenDelegate;
        
        private EndOperationDelegate onEndListChildrenDelegate;
        
        private System.Threading.SendOrPostCallback onListChildrenCompletedDelegate;
        
        private BeginOperationDelegate onBeginListDependentItemsDelegate;
        
        private EndOperationDelegate onEndListDependentItemsDelegate;
        
        private System.Threading.SendOrPostCallback onListDependentItemsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetPropertiesDelegate;
        
        private EndOperationDelegate onEndGetPropertiesDelegate;
        
        private System.Threading.SendOrPostCallback onGetPropertiesCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetPropertiesDelegate;
        
        private EndOperationDelegate onEndSetPropertiesDelegate;
        
        private System.Threading.SendOrPostCallback onSetPropertiesCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetItemTypeDelegate;
        
        private EndOperationDelegate onEndGetItemTypeDelegate;
        
        private System.Threading.SendOrPostCallback onGetItemTypeCompletedDelegate;
        
        private BeginOperationDelegate onBeginCreateFolderDelegate;
        
        private EndOperationDelegate onEndCreateFolderDelegate;
        
        private System.Threading.SendOrPostCallback onCreateFolderCompletedDelegate;
        
        private BeginOperationDelegate onBeginCreateReportDelegate;
        
        private EndOperationDelegate onEndCreateReportDelegate;
        
        private System.Threading.SendOrPostCallback onCreateReportCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetReportDefinitionDelegate;
        
        private EndOperationDelegate onEndGetReportDefinitionDelegate;
        
        private System.Threading.SendOrPostCallback onGetReportDefinitionCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetReportDefinitionDelegate;
        
        private EndOperationDelegate onEndSetReportDefinitionDelegate;
        
        private System.Threading.SendOrPostCallback onSetReportDefinitionCompletedDelegate;
        
        private BeginOperationDelegate onBeginCreateResourceDelegate;
        
        private EndOperationDelegate onEndCreateResourceDelegate;
        
        private System.Threading.SendOrPostCallback onCreateResourceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetResourceContentsDelegate;
        
        private EndOperationDelegate onEndSetResourceContentsDelegate;
        
        private System.Threading.SendOrPostCallback onSetResourceContentsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetResourceContentsDelegate;
        
        private EndOperationDelegate onEndGetResourceContentsDelegate;
        
        private System.Threading.SendOrPostCallback onGetResourceContentsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetReportParametersDelegate;
        
        private EndOperationDelegate onEndGetReportParametersDelegate;
        
        private System.Threading.SendOrPostCallback onGetReportParametersCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetReportParametersDelegate;
        
        private EndOperationDelegate onEndSetReportParametersDelegate;
        
        private System.Threading.SendOrPostCallback onSetReportParametersCompletedDelegate;
        
        private BeginOperationDelegate onBeginCreateLinkedReportDelegate;
        
        private EndOperationDelegate onEndCreateLinkedReportDelegate;
        
        private System.Threading.SendOrPostCallback onCreateLinkedReportCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetReportLinkDelegate;
        
        private EndOperationDelegate onEndGetReportLinkDelegate;
        
        private System.Threading.SendOrPostCallback onGetReportLinkCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetReportLinkDelegate;
        
        private EndOperationDelegate onEndSetReportLinkDelegate;
        
        private System.Threading.SendOrPostCallback onSetReportLinkCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetRenderResourceDelegate;
        
        private EndOperationDelegate onEndGetRenderResourceDelegate;
        
        private System.Threading.SendOrPostCallback onGetRenderResourceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetExecutionOptionsDelegate;
        
        private EndOperationDelegate onEndSetExecutionOptionsDelegate;
        
        private System.Threading.SendOrPostCallback onSetExecutionOptionsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetExecutionOptionsDelegate;
        
        private EndOperationDelegate onEndGetExecutionOptionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetExecutionOptionsCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetCacheOptionsDelegate;
        
        private EndOperationDelegate onEndSetCacheOptionsDelegate;
        
        private System.Threading.SendOrPostCallback onSetCacheOptionsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetCacheOptionsDelegate;
        
        private EndOperationDelegate onEndGetCacheOptionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetCacheOptionsCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdateReportExecutionSnapshotDelegate;
        
        private EndOperationDelegate onEndUpdateReportExecutionSnapshotDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateReportExecutionSnapshotCompletedDelegate;
        
        private BeginOperationDelegate beginFlushCacheDelegate;
        
        private EndOperationDelegate endFlushCacheDelegate;
        
        private System.Threading.SendOrPostCallback flushCacheCompletedDelegate;
        
        private BeginOperationDelegate beginListJobsDelegate;
        
        private EndOperationDelegate endListJobsDelegate;
        
        private System.Threading.SendOrPostCallback listJobsCompletedDelegate;
        
        private BeginOperationDelegate beginCancelJobDelegate;
        
        private EndOperationDelegate endCancelJobDelegate;
        
        private System.Threading.SendOrPostCallback cancelJobCompletedDelegate;
        
        private BeginOperationDelegate beginCreateDataSourceDelegate;
        
        private EndOperationDelegate endCreateDataSourceDelegate;
        
        private System.Threading.SendOrPostCallback createDataSourceCompletedDelegate;
        
        private BeginOperationDelegate beginGetDataSourceContentsDelegate;
        
        private EndOperationDelegate endGetDataSourceContentsDelegate;
        
        private System.Threading.SendOrPostCallback getDataSourceContentsCompletedDelegate;
        
        private BeginOperationDelegate beginSetDataSourceContentsDelegate;
        
        private EndOperationDelegate endSetDataSourceContentsDelegate;
        
        private System.Threading.SendOrPostCallback setDataSourceContentsCompletedDelegate;
        
        private BeginOperationDelegate beginEnableDataSourceDelegate;
        
        private EndOperationDelegate endEnableDataSourceDelegate;
        
        private System.Threading.SendOrPostCallback enableDataSourceCompletedDelegate;
        
        private BeginOperationDelegate beginDisableDataSourceDelegate;
        
        private EndOperationDelegate endDisableDataSourceDelegate;
        
        private System.Threading.SendOrPostCallback disableDataSourceCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetItemDataSourcesDelegate;
        
        private EndOperationDelegate onEndSetItemDataSourcesDelegate;
        
        private System.Threading.SendOrPostCallback onSetItemDataSourcesCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetItemDataSourcesDelegate;
        
        private EndOperationDelegate onEndGetItemDataSourcesDelegate;
        
        private System.Threading.SendOrPostCallback onGetItemDataSourcesCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetItemDataSourcePromptsDelegate;
        
        private EndOperationDelegate onEndGetItemDataSourcePromptsDelegate;
        
        private System.Threading.SendOrPostCallback onGetItemDataSourcePromptsCompletedDelegate;
        
        private BeginOperationDelegate onBeginCreateReportHistorySnapshotDelegate;
        
        private EndOperationDelegate onEndCreateReportHistorySnapshotDelegate;
        
        private System.Threading.SendOrPostCallback onCreateReportHistorySnapshotCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetReportHistoryOptionsDelegate;
        
        private EndOperationDelegate onEndSetReportHistoryOptionsDelegate;
        
        private System.Threading.SendOrPostCallback onSetReportHistoryOptionsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetReportHistoryOptionsDelegate;
        
        private EndOperationDelegate onEndGetReportHistoryOptionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetReportHistoryOptionsCompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation46Delegate;
        
        private EndOperationDelegate onEndOperation46Delegate;
        
        private System.Threading.SendOrPostCallback onOperation46CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation47Delegate;
        
        private EndOperationDelegate onEndOperation47Delegate;
        
        private System.Threading.SendOrPostCallback onOperation47CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation48Delegate;
        
        private EndOperationDelegate onEndOperation48Delegate;
        
        private System.Threading.SendOrPostCallback onOperation48CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation49Delegate;
        
        private EndOperationDelegate onEndOperation49Delegate;
        
        private System.Threading.SendOrPostCallback onOperation49CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation50Delegate;
        
        private EndOperationDelegate onEndOperation50Delegate;
        
        private System.Threading.SendOrPostCallback onOperation50CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation51Delegate;
        
        private EndOperationDelegate onEndOperation51Delegate;
        
        private System.Threading.SendOrPostCallback onOperation51CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation52Delegate;
        
        private EndOperationDelegate onEndOperation52Delegate;
        
        private System.Threading.SendOrPostCallback onOperation52CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation53Delegate;
        
        private EndOperationDelegate onEndOperation53Delegate;
        
        private System.Threading.SendOrPostCallback onOperation53CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation54Delegate;
        
        private EndOperationDelegate onEndOperation54Delegate;
        
        private System.Threading.SendOrPostCallback onOperation54CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation55Delegate;
        
        private EndOperationDelegate onEndOperation55Delegate;
        
        private System.Threading.SendOrPostCallback onOperation55CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation56Delegate;
        
        private EndOperationDelegate onEndOperation56Delegate;
        
        private System.Threading.SendOrPostCallback onOperation56CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation57Delegate;
        
        private EndOperationDelegate onEndOperation57Delegate;
        
        private System.Threading.SendOrPostCallback onOperation57CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation58Delegate;
        
        private EndOperationDelegate onEndOperation58Delegate;
        
        private System.Threading.SendOrPostCallback onOperation58CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation59Delegate;
        
        private EndOperationDelegate onEndOperation59Delegate;
        
        private System.Threading.SendOrPostCallback onOperation59CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation60Delegate;
        
        private EndOperationDelegate onEndOperation60Delegate;
        
        private System.Threading.SendOrPostCallback onOperation60CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation61Delegate;
        
        private EndOperationDelegate onEndOperation61Delegate;
        
        private System.Threading.SendOrPostCallback onOperation61CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation62Delegate;
        
        private EndOperationDelegate onEndOperation62Delegate;
        
        private System.Threading.SendOrPostCallback onOperation62CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation63Delegate;
        
        private EndOperationDelegate onEndOperation63Delegate;
        
        private System.Threading.SendOrPostCallback onOperation63CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation64Delegate;
        
        private EndOperationDelegate onEndOperation64Delegate;
        
        private System.Threading.SendOrPostCallback onOperation64CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation65Delegate;
        
        private EndOperationDelegate onEndOperation65Delegate;
        
        private System.Threading.SendOrPostCallback onOperation65CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation66Delegate;
        
        private EndOperationDelegate onEndOperation66Delegate;
        
        private System.Threading.SendOrPostCallback onOperation66CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation67Delegate;
        
        private EndOperationDelegate onEndOperation67Delegate;
        
        private System.Threading.SendOrPostCallback onOperation67CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation68Delegate;
        
        private EndOperationDelegate onEndOperation68Delegate;
        
        private System.Threading.SendOrPostCallback onOperation68CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation69Delegate;
        
        private EndOperationDelegate onEndOperation69Delegate;
        
        private System.Threading.SendOrPostCallback onOperation69CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation70Delegate;
        
        private EndOperationDelegate onEndOperation70Delegate;
        
        private System.Threading.SendOrPostCallback onOperation70CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation71Delegate;
        
        private EndOperationDelegate onEndOperation71Delegate;
        
        private System.Threading.SendOrPostCallback onOperation71CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation72Delegate;
        
        private EndOperationDelegate onEndOperation72Delegate;
        
        private System.Threading.SendOrPostCallback onOperation72CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation73Delegate;
        
        private EndOperationDelegate onEndOperation73Delegate;
        
        private System.Threading.SendOrPostCallback onOperation73CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation74Delegate;
        
        private EndOperationDelegate onEndOperation74Delegate;
        
        private System.Threading.SendOrPostCallback onOperation74CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation75Delegate;
        
        private EndOperationDelegate onEndOperation75Delegate;
        
        private System.Threading.SendOrPostCallback onOperation75CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation76Delegate;
        
        private EndOperationDelegate onEndOperation76Delegate;
        
        private System.Threading.SendOrPostCallback onOperation76CompletedDelegate;
        
        private BeginOperationDelegate deleteRoleBeginDelegate;
        
        private EndOperationDelegate deleteRoleEndDelegate;
        
        private System.Threading.SendOrPostCallback deleteRoleCompletedDelegate;
        
        private BeginOperationDelegate getRolePropertiesBeginDelegate;
        
        private EndOperationDelegate getRolePropertiesEndDelegate;
        
        private System.Threading.SendOrPostCallback getRolePropertiesCompletedDelegate;
        
        private BeginOperationDelegate setRolePropertiesBeginDelegate;
        
        private EndOperationDelegate setRolePropertiesEndDelegate;
        
        private System.Threading.SendOrPostCallback setRolePropertiesCompletedDelegate;
        
        private BeginOperationDelegate getSystemPoliciesBeginDelegate;
        
        private EndOperationDelegate getSystemPoliciesEndDelegate;
        
        private System.Threading.SendOrPostCallback getSystemPoliciesCompletedDelegate;
        
        private BeginOperationDelegate setSystemPoliciesBeginDelegate;
        
        private EndOperationDelegate setSystemPoliciesEndDelegate;
        
        private System.Threading.SendOrPostCallback setSystemPoliciesCompletedDelegate;
        
        private BeginOperationDelegate getPoliciesBeginDelegate;
        
        private EndOperationDelegate getPoliciesEndDelegate;
        
        private System.Threading.SendOrPostCallback getPoliciesCompletedDelegate;
        
        private BeginOperationDelegate setPoliciesBeginDelegate;
        
        private EndOperationDelegate setPoliciesEndDelegate;
        
        private System.Threading.SendOrPostCallback setPoliciesCompletedDelegate;
        
        private BeginOperationDelegate inheritParentSecurityBeginDelegate;
        
        private EndOperationDelegate inheritParentSecurityEndDelegate;
        
        private System.Threading.SendOrPostCallback inheritParentSecurityCompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation85Delegate;
        
        private EndOperationDelegate onEndOperation85Delegate;
        
        private System.Threading.SendOrPostCallback onOperation85CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation86Delegate;
        
        private EndOperationDelegate onEndOperation86Delegate;
        
        private System.Threading.SendOrPostCallback onOperation86CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation87Delegate;
        
        private EndOperationDelegate onEndOperation87Delegate;
        
        private System.Threading.SendOrPostCallback onOperation87CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation88Delegate;
        
        private EndOperationDelegate onEndOperation88Delegate;
        
        private System.Threading.SendOrPostCallback onOperation88CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation89Delegate;
        
        private EndOperationDelegate onEndOperation89Delegate;
        
        private System.Threading.SendOrPostCallback onOperation89CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation90Delegate;
        
        private EndOperationDelegate onEndOperation90Delegate;
        
        private System.Threading.SendOrPostCallback onOperation90CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation91Delegate;
        
        private EndOperationDelegate onEndOperation91Delegate;
        
        private System.Threading.SendOrPostCallback onOperation91CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation92Delegate;
        
        private EndOperationDelegate onEndOperation92Delegate;
        
        private System.Threading.SendOrPostCallback onOperation92CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation93Delegate;
        
        private EndOperationDelegate onEndOperation93Delegate;
        
        private System.Threading.SendOrPostCallback onOperation93CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation94Delegate;
        
        private EndOperationDelegate onEndOperation94Delegate;
        
        private System.Threading.SendOrPostCallback onOperation94CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation95Delegate;
        
        private EndOperationDelegate onEndOperation95Delegate;
        
        private System.Threading.SendOrPostCallback onOperation95CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation96Delegate;
        
        private EndOperationDelegate onEndOperation96Delegate;
        
        private System.Threading.SendOrPostCallback onOperation96CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation97Delegate;
        
        private EndOperationDelegate onEndOperation97Delegate;
        
        private System.Threading.SendOrPostCallback onOperation97CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation98Delegate;
        
        private EndOperationDelegate onEndOperation98Delegate;
        
        private System.Threading.SendOrPostCallback onOperation98CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation99Delegate;
        
        private EndOperationDelegate onEndOperation99Delegate;
        
        private System.Threading.SendOrPostCallback onOperation99CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation100Delegate;
        
        private EndOperationDelegate onEndOperation100Delegate;
        
        private System.Threading.SendOrPostCallback onOperation100CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation101Delegate;
        
        private EndOperationDelegate onEndOperation101Delegate;
        
        private System.Threading.SendOrPostCallback onOperation101CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation102Delegate;
        
        private EndOperationDelegate onEndOperation102Delegate;
        
        private System.Threading.SendOrPostCallback onOperation102CompletedDelegate;
        
        private BeginOperationDelegate onBeginOperation103Delegate;
        
        private EndOperationDelegate onEndOperation103Delegate;
        
        private System.Threading.SendOrPostCallback onOperation103CompletedDelegate;
        
        public event System.EventHandler<ListSecureMethodsCompletedEventArgs> ListSecureMethodsCompleted;

        public event System.EventHandler<CreateBatchCompletedEventArgs> CreateBatchCompleted;
        
        public event System.EventHandler<CancelBatchCompletedEventArgs> CancelBatchCompleted;
        
        public event System.EventHandler<ExecuteBatchCompletedEventArgs> ExecuteBatchCompleted;
        
        public event System.EventHandler<GetSystemPropertiesCompletedEventArgs> GetSystemPropertiesCompleted;
        
        public event System.EventHandler<SetSystemPropertiesCompletedEventArgs> SetSystemPropertiesCompleted;
        
        public event System.EventHandler<DeleteItemCompletedEventArgs> DeleteItemCompleted;
        
        public event System.EventHandler<MoveItemCompletedEventArgs> MoveItemCompleted;
        
        public event System.EventHandler<ListChildrenCompletedEventArgs> ListChildrenCompleted;
        
        public event System.EventHandler<ListDependentItemsCompletedEventArgs> ListDependentItemsCompleted;
        
        public event System.EventHandler<GetPropertiesCompletedEventArgs> GetPropertiesCompleted;
        
        public event System.EventHandler<SetPropertiesCompletedEventArgs> SetPropertiesCompleted;
        
        public event System.EventHandler<GetItemTypeCompletedEventArgs> GetItemTypeCompleted;
        
        public event System.EventHandler<CreateFolderCompletedEventArgs> CreateFolderCompleted;
        
        public event System.EventHandler<CreateReportCompletedEventArgs> CreateReportCompleted;
        
        public event System.EventHandler<GetReportDefinitionCompletedEventArgs> GetReportDefinitionCompleted;
        
        public event System.EventHandler<SetReportDefinitionCompletedEventArgs> SetReportDefinitionCompleted;
        
        public event System.EventHandler<CreateResourceCompletedEventArgs> CreateResourceCompleted;
        
        public event System.EventHandler<SetResourceContentsCompletedEventArgs> SetResourceContentsCompleted;
        
        public event System.EventHandler<GetResourceContentsCompletedEventArgs> GetResourceContentsCompleted;
        
        public event System.EventHandler<GetReportParametersCompletedEventArgs> GetReportParametersCompleted;
        
        public event System.EventHandler<SetReportParametersCompletedEventArgs> SetReportParametersCompleted;
        
        public event System.EventHandler<CreateLinkedReportCompletedEventArgs> CreateLinkedReportCompleted;
        
        public event System.EventHandler<GetReportLinkCompletedEventArgs> GetReportLinkCompleted;
        
        public event System.EventHandler<SetReportLinkCompletedEventArgs> SetReportLinkCompleted;
        
        public event System.EventHandler<GetRenderResourceCompletedEventArgs> GetRenderResourceCompleted;
        
        public event System.EventHandler<SetExecutionOptionsCompletedEventArgs> SetExecutionOptionsCompleted;
        
        public event System.EventHandler<GetExecutionOptionsCompletedEventArgs> GetExecutionOptionsCompleted;
        
        public event System.EventHandler<SetCacheOptionsCompletedEventArgs> SetCacheOptionsCompleted;
        
        public event System.EventHandler<GetCacheOptionsCompletedEventArgs> GetCacheOptionsCompleted;
        
        public event System.EventHandler<UpdateReportExecutionSnapshotCompletedEventArgs> UpdateReportExecutionSnapshotCompleted;
        
        public event System.EventHandler<FlushCacheCompletedEventArgs> FlushCacheCompleted;
        
        public event System.EventHandler<ListJobsCompletedEventArgs> ListJobsCompleted;
        
        public event System.EventHandler<CancelJobCompletedEventArgs> CancelJobCompleted;
        
        public event System.EventHandler<CreateDataSourceCompletedEventArgs> CreateDataSourceCompleted;
        
        public event System.EventHandler<GetDataSourceContentsCompletedEventArgs> GetDataSourceContentsCompleted;
        
        public event System.EventHandler<SetDataSourceContentsCompletedEventArgs> SetDataSourceContentsCompleted;

        public event System.EventHandler<EnableDataSourceCompletedEventArgs> EnableDataSourceCompleted;
        
        public event System.EventHandler<DisableDataSourceCompletedEventArgs> DisableDataSourceCompleted;
        
        public event System.EventHandler<SetItemDataSourcesCompletedEventArgs> SetItemDataSourcesCompleted;
        
        public event System.EventHandler<GetItemDataSourcesCompletedEventArgs> GetItemDataSourcesCompleted;
        
        public event System.EventHandler<GetItemDataSourcePromptsCompletedEventArgs> GetItemDataSourcePromptsCompleted;
        
        public event System.EventHandler<CreateReportHistorySnapshotCompletedEventArgs> CreateReportHistorySnapshotCompleted;
        
        public event System.EventHandler<SetReportHistoryOptionsCompletedEventArgs> SetReportHistoryOptionsCompleted;
        
        public event System.EventHandler<GetReportHistoryOptionsCompletedEventArgs> GetReportHistoryOptionsCompleted;
        public ReportingService2005SoapClient() {
        }
        
        public ReportingService2005SoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ReportingService2005SoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ReportingService2005SoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ReportingService2005SoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
    }
}

#pragma warning restore 1591
