namespace C1.Win.ImportServices.ReportingService4 {
    /// <remarks/>
    public partial class ReportingService2005SoapClient : System.ServiceModel.ClientBase<ReportingService2005Soap>, ReportingService2005Soap {
        /// <remarks/>
        public event System.EventHandler<SetReportHistoryLimitCompletedEventArgs> SetReportHistoryLimitCompleted;
        /// <remarks/>
        public event System.EventHandler<GetReportHistoryLimitCompletedEventArgs> GetReportHistoryLimitCompleted;
        /// <remarks/>
        public event System.EventHandler<ListReportHistoryCompletedEventArgs> ListReportHistoryCompleted;
        /// <remarks/>
        public event System.EventHandler<DeleteReportHistorySnapshotCompletedEventArgs> DeleteReportHistorySnapshotCompleted;
        /// <remarks/>
        public event System.EventHandler<FindItemsCompletedEventArgs> FindItemsCompleted;
        /// <remarks/>
        public event System.EventHandler<CreateScheduleCompletedEventArgs> CreateScheduleCompleted;
        /// <remarks/>
        public event System.EventHandler<DeleteScheduleCompletedEventArgs> DeleteScheduleCompleted;
        /// <remarks/>
        public event System.EventHandler<SetSchedulePropertiesCompletedEventArgs> SetSchedulePropertiesCompleted;
        /// <remarks/>
        public event System.EventHandler<GetSchedulePropertiesCompletedEventArgs> GetSchedulePropertiesCompleted;
        /// <remarks/>
        public event System.EventHandler<ListScheduledReportsCompletedEventArgs> ListScheduledReportsCompleted;
        /// <remarks/>
        public event System.EventHandler<ListSchedulesCompletedEventArgs> ListSchedulesCompleted;
        /// <remarks/>
        public event System.EventHandler<PauseScheduleCompletedEventArgs> PauseScheduleCompleted;
        /// <remarks/>
        public event System.EventHandler<ResumeScheduleCompletedEventArgs> ResumeScheduleCompleted;
        /// <remarks/>
        public event System.EventHandler<CreateSubscriptionCompletedEventArgs> CreateSubscriptionCompleted;
        /// <remarks/>
        public event System.EventHandler<CreateDataDrivenSubscriptionCompletedEventArgs> CreateDataDrivenSubscriptionCompleted;
        /// <remarks/>
        public event System.EventHandler<SetSubscriptionPropertiesCompletedEventArgs> SetSubscriptionPropertiesCompleted;
        /// <remarks/>
        public event System.EventHandler<SetDataDrivenSubscriptionPropertiesCompletedEventArgs> SetDataDrivenSubscriptionPropertiesCompleted;
        /// <remarks/>
        public event System.EventHandler<GetSubscriptionPropertiesCompletedEventArgs> GetSubscriptionPropertiesCompleted;
        /// <remarks/>
        public event System.EventHandler<GetDataDrivenSubscriptionPropertiesCompletedEventArgs> GetDataDrivenSubscriptionPropertiesCompleted;
        /// <remarks/>
        public event System.EventHandler<DeleteSubscriptionCompletedEventArgs> DeleteSubscriptionCompleted;
        /// <remarks/>
        public event System.EventHandler<PrepareQueryCompletedEventArgs> PrepareQueryCompleted;
        /// <remarks/>
        public event System.EventHandler<GetExtensionSettingsCompletedEventArgs> GetExtensionSettingsCompleted;
        /// <remarks/>
        public event System.EventHandler<ValidateExtensionSettingsCompletedEventArgs> ValidateExtensionSettingsCompleted;
        /// <remarks/>
        public event System.EventHandler<ListSubscriptionsCompletedEventArgs> ListSubscriptionsCompleted;
        /// <remarks/>
        public event System.EventHandler<ListSubscriptionsUsingDataSourceCompletedEventArgs> ListSubscriptionsUsingDataSourceCompleted;
        /// <remarks/>
        public event System.EventHandler<ListExtensionsCompletedEventArgs> ListExtensionsCompleted;
        /// <remarks/>
        public event System.EventHandler<ListEventsCompletedEventArgs> ListEventsCompleted;
        /// <remarks/>
        public event System.EventHandler<FireEventCompletedEventArgs> FireEventCompleted;
        /// <remarks/>
        public event System.EventHandler<ListTasksCompletedEventArgs> ListTasksCompleted;
        /// <remarks/>
        public event System.EventHandler<ListRolesCompletedEventArgs> ListRolesCompleted;
        /// <remarks/>
        public event System.EventHandler<CreateRoleCompletedEventArgs> CreateRoleCompleted;
        /// <remarks/>
        public event System.EventHandler<DeleteRoleCompletedEventArgs> DeleteRoleCompleted;
        /// <remarks/>
        public event System.EventHandler<GetRolePropertiesCompletedEventArgs> GetRolePropertiesCompleted;
        /// <remarks/>
        public event System.EventHandler<SetRolePropertiesCompletedEventArgs> SetRolePropertiesCompleted;
        /// <remarks/>
        public event System.EventHandler<GetSystemPoliciesCompletedEventArgs> GetSystemPoliciesCompleted;
        /// <remarks/>
        public event System.EventHandler<SetSystemPoliciesCompletedEventArgs> SetSystemPoliciesCompleted;
        /// <remarks/>
        public event System.EventHandler<GetPoliciesCompletedEventArgs> GetPoliciesCompleted;
        /// <remarks/>
        public event System.EventHandler<SetPoliciesCompletedEventArgs> SetPoliciesCompleted;
        /// <remarks/>
        public event System.EventHandler<InheritParentSecurityCompletedEventArgs> InheritParentSecurityCompleted;
        /// <remarks/>
        public event System.EventHandler<GetSystemPermissionsCompletedEventArgs> GetSystemPermissionsCompleted;
        /// <remarks/>
        public event System.EventHandler<GetPermissionsCompletedEventArgs> GetPermissionsCompleted;
        /// <remarks/>
        public event System.EventHandler<LogonUserCompletedEventArgs> LogonUserCompleted;
        /// <remarks/>
        public event System.EventHandler<LogoffCompletedEventArgs> LogoffCompleted;
        /// <remarks/>
        public event System.EventHandler<CreateModelCompletedEventArgs> CreateModelCompleted;
        /// <remarks/>
        public event System.EventHandler<GetModelDefinitionCompletedEventArgs> GetModelDefinitionCompleted;
        /// <remarks/>
        public event System.EventHandler<SetModelDefinitionCompletedEventArgs> SetModelDefinitionCompleted;
        /// <remarks/>
        public event System.EventHandler<ListModelPerspectivesCompletedEventArgs> ListModelPerspectivesCompleted;
        /// <remarks/>
        public event System.EventHandler<GetUserModelCompletedEventArgs> GetUserModelCompleted;
        /// <remarks/>
        public event System.EventHandler<ListModelItemChildrenCompletedEventArgs> ListModelItemChildrenCompleted;
        /// <remarks/>
        public event System.EventHandler<GetModelItemPermissionsCompletedEventArgs> GetModelItemPermissionsCompleted;
        /// <remarks/>
        public event System.EventHandler<GetModelItemPoliciesCompletedEventArgs> GetModelItemPoliciesCompleted;
        /// <remarks/>
        public event System.EventHandler<SetModelItemPoliciesCompletedEventArgs> SetModelItemPoliciesCompleted;
        /// <remarks/>
        public event System.EventHandler<InheritModelItemParentSecurityCompletedEventArgs> InheritModelItemParentSecurityCompleted;
        /// <remarks/>
        public event System.EventHandler<RemoveAllModelItemPoliciesCompletedEventArgs> RemoveAllModelItemPoliciesCompleted;
        /// <remarks/>
        public event System.EventHandler<SetModelDrillthroughReportsCompletedEventArgs> SetModelDrillthroughReportsCompleted;
        /// <remarks/>
        public event System.EventHandler<ListModelDrillthroughReportsCompletedEventArgs> ListModelDrillthroughReportsCompleted;
        /// <remarks/>
        public event System.EventHandler<GenerateModelCompletedEventArgs> GenerateModelCompleted;
        /// <remarks/>
        public event System.EventHandler<RegenerateModelCompletedEventArgs> RegenerateModelCompleted;
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListSecureMethodsResponse ReportingService2005Soap.ListSecureMethods(ListSecureMethodsRequest request) {
            return base.Channel.ListSecureMethods(request);
        }

        /// <summary>
        /// Synchronous call: it blocks until the service replies. Faults and communication failures
        /// surface as exceptions thrown from the channel. The response header comes back as the
        /// return value and the result list through the out parameter.
        /// </summary>
        public ServerInfoHeader ListSecureMethods(out string[] ListSecureMethodsResult) {
            ListSecureMethodsRequest inValue = new ListSecureMethodsRequest();
            // An explicit interface implementation can only be reached through the interface type,
            // which is why the cast is needed to get to the message-contract form above.
            ListSecureMethodsResponse retVal = ((ReportingService2005Soap)(this)).ListSecureMethods(inValue);
            ListSecureMethodsResult = retVal.ListSecureMethodsResult;
            return retVal.ServerInfoHeader;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginListSecureMethods(ListSecureMethodsRequest request, System.AsyncCallback callback, object asyncState) {
            // Returns without waiting for the reply. callback runs when the reply arrives, and the
            // matching End method must then be called with the same IAsyncResult.
            return base.Channel.BeginListSecureMethods(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginListSecureMethods(System.AsyncCallback callback, object asyncState) {
            // A fresh empty request is built on every call because the operation takes no inputs.
            ListSecureMethodsRequest inValue = new ListSecureMethodsRequest();
            return ((ReportingService2005Soap)(this)).BeginListSecureMethods(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListSecureMethodsResponse ReportingService2005Soap.EndListSecureMethods(System.IAsyncResult result) {
            return base.Channel.EndListSecureMethods(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndListSecureMethods(System.IAsyncResult result, out string[] ListSecureMethodsResult) {
            // result must be the IAsyncResult returned by the matching BeginListSecureMethods. An
            // error raised by the call is thrown here, not at Begin.
            ListSecureMethodsResponse retVal = ((ReportingService2005Soap)(this)).EndListSecureMethods(result);
            ListSecureMethodsResult = retVal.ListSecureMethodsResult;
            return retVal.ServerInfoHeader;
        }

        private System.IAsyncResult InvokeBeginListSecureMethods(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // inValues is ignored because the operation takes no inputs; ListSecureMethodsAsync
            // passes null for it.
            return this.BeginListSecureMethods(callback, asyncState);
        }

        private object[] EndListSecureMethodsWrapper(System.IAsyncResult result) {
            // This initial value only gives the local a value before the call; the out argument of
            // EndListSecureMethods overwrites it.
            string[] ListSecureMethodsResult_local = this.GetDefaultValueForInitialization<string[]>();
            ServerInfoHeader retVal = this.EndListSecureMethods(result, out ListSecureMethodsResult_local);
            // This array reaches ListSecureMethodsCompletedEventArgs unchanged as e.Results. The
            // out value sits at index 0 and the ServerInfoHeader at index 1, so changing the order
            // here swaps what the event args receive.
            return new object[] {
                    ListSecureMethodsResult_local,
                    retVal};
        }

        private void OnListSecureMethodsCompleted(object state) {
            // With no handler attached, the outcome of the call, including any error, is dropped
            // without notice. The request itself has already gone to the service by the time this
            // runs.
            if ((this.ListSecureMethodsCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                // Completion arrives here through the SendOrPostCallback given to InvokeAsync, so
                // handlers run on the synchronization context captured when ListSecureMethodsAsync
                // was called; in a WinForms app that is normally the UI thread. A failed or
                // cancelled call does not throw at this point: the exception travels in e.Error
                // and the cancel flag in e.Cancelled, both passed on to the event args.
                this.ListSecureMethodsCompleted(this, new ListSecureMethodsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void ListSecureMethodsAsync() {
            // Passes null as userState. If several of these calls overlap, their completions then
            // carry nothing to tell them apart.
            this.ListSecureMethodsAsync(null);
        }

        /// <remarks/>
        public void ListSecureMethodsAsync(object userState) {
            // The begin, end and completion delegates are created on first use and kept in fields,
            // so later calls reuse the same three instances instead of building new ones each
            // time.
            if ((this.onBeginListSecureMethodsDelegate == null)) {
                this.onBeginListSecureMethodsDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginListSecureMethods);
            }
            if ((this.onEndListSecureMethodsDelegate == null)) {
                this.onEndListSecureMethodsDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndListSecureMethodsWrapper);
            }
            if ((this.onListSecureMethodsCompletedDelegate == null)) {
                this.onListSecureMethodsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListSecureMethodsCompleted);
            }
            // Passing null for the inputs works only because InvokeBeginListSecureMethods never
            // reads them. userState is handed back unchanged in the completed event args and is
            // how a caller tells overlapping calls apart.
            base.InvokeAsync(this.onBeginListSecureMethodsDelegate, null, this.onEndListSecureMethodsDelegate, this.onListSecureMethodsCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateBatchResponse ReportingService2005Soap.CreateBatch(CreateBatchRequest request) {
            return base.Channel.CreateBatch(request);
        }

        /// <summary>
        /// Synchronous call with no inputs. The server's BatchID comes back through the out
        /// parameter and the response header as the return value.
        /// </summary>
        public ServerInfoHeader CreateBatch(out string BatchID) {
            CreateBatchRequest inValue = new CreateBatchRequest();
            // The cast routes the call to the explicit interface implementation, which sends the
            // request through the channel.
            CreateBatchResponse retVal = ((ReportingService2005Soap)(this)).CreateBatch(inValue);
            BatchID = retVal.BatchID;
            return retVal.ServerInfoHeader;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginCreateBatch(CreateBatchRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateBatch(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateBatch(System.AsyncCallback callback, object asyncState) {
            // A fresh empty request is built on every call because the operation takes no inputs.
            CreateBatchRequest inValue = new CreateBatchRequest();
            return ((ReportingService2005Soap)(this)).BeginCreateBatch(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateBatchResponse ReportingService2005Soap.EndCreateBatch(System.IAsyncResult result) {
            return base.Channel.EndCreateBatch(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndCreateBatch(System.IAsyncResult result, out string BatchID) {
            // result must come from the matching BeginCreateBatch; errors from the call surface
            // here as exceptions.
            CreateBatchResponse retVal = ((ReportingService2005Soap)(this)).EndCreateBatch(result);
            BatchID = retVal.BatchID;
            return retVal.ServerInfoHeader;
        }

        private System.IAsyncResult InvokeBeginCreateBatch(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // inValues is ignored because the operation takes no inputs; CreateBatchAsync passes
            // null for it.
            return this.BeginCreateBatch(callback, asyncState);
        }

        private object[] EndCreateBatchWrapper(System.IAsyncResult result) {
            // This initial value only gives the local a value before the call; the out argument of
            // EndCreateBatch overwrites it.
            string BatchID_local = this.GetDefaultValueForInitialization<string>();
            ServerInfoHeader retVal = this.EndCreateBatch(result, out BatchID_local);
            // Passed on as e.Results to CreateBatchCompletedEventArgs: BatchID at index 0,
            // ServerInfoHeader at index 1. The order must stay in step with the event args.
            return new object[] {
                    BatchID_local,
                    retVal};
        }

        private void OnCreateBatchCompleted(object state) {
            if ((this.CreateBatchCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateBatchCompleted(this, new CreateBatchCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void CreateBatchAsync() {
            // Passes null as userState, so overlapping calls cannot be told apart in
            // CreateBatchCompleted.
            this.CreateBatchAsync(null);
        }

        /// <remarks/>
        public void CreateBatchAsync(object userState) {
            // The begin, end and completion delegates are created on first use and kept in fields
            // for reuse by later calls.
            if ((this.onBeginCreateBatchDelegate == null)) {
                this.onBeginCreateBatchDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginCreateBatch);
            }
            if ((this.onEndCreateBatchDelegate == null)) {
                this.onEndCreateBatchDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndCreateBatchWrapper);
            }
            if ((this.onCreateBatchCompletedDelegate == null)) {
                this.onCreateBatchCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateBatchCompleted);
            }
            // Passing null for the inputs works only because InvokeBeginCreateBatch never reads
            // them. userState comes back unchanged in the completed event args.
            base.InvokeAsync(this.onBeginCreateBatchDelegate, null, this.onEndCreateBatchDelegate, this.onCreateBatchCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CancelBatchResponse ReportingService2005Soap.CancelBatch(CancelBatchRequest request) {
            return base.Channel.CancelBatch(request);
        }

        /// <summary>
        /// BatchHeader goes into the request exactly as given; the client does not check it for
        /// null.
        /// </summary>
        public ServerInfoHeader CancelBatch(BatchHeader BatchHeader) {
            CancelBatchRequest inValue = new CancelBatchRequest();
            inValue.BatchHeader = BatchHeader;
            CancelBatchResponse retVal = ((ReportingService2005Soap)(this)).CancelBatch(inValue);
            return retVal.ServerInfoHeader;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginCancelBatch(CancelBatchRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCancelBatch(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCancelBatch(BatchHeader BatchHeader, System.AsyncCallback callback, object asyncState) {
            CancelBatchRequest inValue = new CancelBatchRequest();
            inValue.BatchHeader = BatchHeader;
            return ((ReportingService2005Soap)(this)).BeginCancelBatch(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CancelBatchResponse ReportingService2005Soap.EndCancelBatch(System.IAsyncResult result) {
            return base.Channel.EndCancelBatch(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndCancelBatch(System.IAsyncResult result) {
            // result must come from the matching BeginCancelBatch; errors from the call surface
            // here as exceptions.
            CancelBatchResponse retVal = ((ReportingService2005Soap)(this)).EndCancelBatch(result);
            return retVal.ServerInfoHeader;
        }

        private System.IAsyncResult InvokeBeginCancelBatch(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // inValues is the array built in CancelBatchAsync, so index 0 must stay the
            // BatchHeader. If the two sides fall out of step, this cast throws
            // InvalidCastException on the async path only.
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            return this.BeginCancelBatch(BatchHeader, callback, asyncState);
        }

        private object[] EndCancelBatchWrapper(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndCancelBatch(result);
            // CancelBatch has no out values, so the results array holds only the ServerInfoHeader,
            // at index 0.
            return new object[] {
                    retVal};
        }

        private void OnCancelBatchCompleted(object state) {
            if ((this.CancelBatchCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.CancelBatchCompleted(this, new CancelBatchCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void CancelBatchAsync(BatchHeader BatchHeader) {
            this.CancelBatchAsync(BatchHeader, null);
        }

        /// <remarks/>
        public void CancelBatchAsync(BatchHeader BatchHeader, object userState) {
            // The begin, end and completion delegates are created on first use and kept in fields
            // for reuse by later calls.
            if ((this.onBeginCancelBatchDelegate == null)) {
                this.onBeginCancelBatchDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginCancelBatch);
            }
            if ((this.onEndCancelBatchDelegate == null)) {
                this.onEndCancelBatchDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndCancelBatchWrapper);
            }
            if ((this.onCancelBatchCompletedDelegate == null)) {
                this.onCancelBatchCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCancelBatchCompleted);
            }
            // The single argument is wrapped in an array because the begin delegate takes
            // object[]; InvokeBeginCancelBatch reads it back from index 0.
            base.InvokeAsync(this.onBeginCancelBatchDelegate, new object[] {
                        BatchHeader}, this.onEndCancelBatchDelegate, this.onCancelBatchCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExecuteBatchResponse ReportingService2005Soap.ExecuteBatch(ExecuteBatchRequest request) {
            return base.Channel.ExecuteBatch(request);
        }

        /// <summary>
        /// BatchHeader goes into the request exactly as given; the client does not check it for
        /// null.
        /// </summary>
        public ServerInfoHeader ExecuteBatch(BatchHeader BatchHeader) {
            ExecuteBatchRequest inValue = new ExecuteBatchRequest();
            inValue.BatchHeader = BatchHeader;
            ExecuteBatchResponse retVal = ((ReportingService2005Soap)(this)).ExecuteBatch(inValue);
            return retVal.ServerInfoHeader;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginExecuteBatch(ExecuteBatchRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecuteBatch(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExecuteBatch(BatchHeader BatchHeader, System.AsyncCallback callback, object asyncState) {
            ExecuteBatchRequest inValue = new ExecuteBatchRequest();
            inValue.BatchHeader = BatchHeader;
            return ((ReportingService2005Soap)(this)).BeginExecuteBatch(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExecuteBatchResponse ReportingService2005Soap.EndExecuteBatch(System.IAsyncResult result) {
            return base.Channel.EndExecuteBatch(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndExecuteBatch(System.IAsyncResult result) {
            // result must come from the matching BeginExecuteBatch; errors from the call surface
            // here as exceptions.
            ExecuteBatchResponse retVal = ((ReportingService2005Soap)(this)).EndExecuteBatch(result);
            return retVal.ServerInfoHeader;
        }

        private System.IAsyncResult InvokeBeginExecuteBatch(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // inValues is the array built in ExecuteBatchAsync; index 0 must stay the BatchHeader
            // for this cast to hold.
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            return this.BeginExecuteBatch(BatchHeader, callback, asyncState);
        }

        private object[] EndExecuteBatchWrapper(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndExecuteBatch(result);
            // ExecuteBatch has no out values, so the results array holds only the
            // ServerInfoHeader, at index 0.
            return new object[] {
                    retVal};
        }

        private void OnExecuteBatchCompleted(object state) {
            if ((this.ExecuteBatchCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.ExecuteBatchCompleted(this, new ExecuteBatchCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void ExecuteBatchAsync(BatchHeader BatchHeader) {
            this.ExecuteBatchAsync(BatchHeader, null);
        }

        /// <remarks/>
        public void ExecuteBatchAsync(BatchHeader BatchHeader, object userState) {
            if ((this.onBeginExecuteBatchDelegate == null)) {
                this.onBeginExecuteBatchDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginExecuteBatch);
            }
            if ((this.onEndExecuteBatchDelegate == null)) {
                this.onEndExecuteBatchDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndExecuteBatchWrapper);
            }
            if ((this.onExecuteBatchCompletedDelegate == null)) {
                this.onExecuteBatchCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExecuteBatchCompleted);
            }
            // The single argument is wrapped in an array that InvokeBeginExecuteBatch reads back
            // from index 0.
            base.InvokeAsync(this.onBeginExecuteBatchDelegate, new object[] {
                        BatchHeader}, this.onEndExecuteBatchDelegate, this.onExecuteBatchCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSystemPropertiesResponse ReportingService2005Soap.GetSystemProperties(GetSystemPropertiesRequest request) {
            return base.Channel.GetSystemProperties(request);
        }

        /// <summary>
        /// Properties is sent exactly as given, and the server's answer is returned through Values.
        /// The header is the return value.
        /// </summary>
        public ServerInfoHeader GetSystemProperties(Property[] Properties, out Property[] Values) {
            GetSystemPropertiesRequest inValue = new GetSystemPropertiesRequest();
            inValue.Properties = Properties;
            GetSystemPropertiesResponse retVal = ((ReportingService2005Soap)(this)).GetSystemProperties(inValue);
            Values = retVal.Values;
            return retVal.ServerInfoHeader;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginGetSystemProperties(GetSystemPropertiesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSystemProperties(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSystemProperties(Property[] Properties, System.AsyncCallback callback, object asyncState) {
            GetSystemPropertiesRequest inValue = new GetSystemPropertiesRequest();
            inValue.Properties = Properties;
            return ((ReportingService2005Soap)(this)).BeginGetSystemProperties(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSystemPropertiesResponse ReportingService2005Soap.EndGetSystemProperties(System.IAsyncResult result) {
            return base.Channel.EndGetSystemProperties(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetSystemProperties(System.IAsyncResult result, out Property[] Values) {
            GetSystemPropertiesResponse retVal = ((ReportingService2005Soap)(this)).EndGetSystemProperties(result);
            Values = retVal.Values;
            return retVal.ServerInfoHeader;
        }

        private System.IAsyncResult InvokeBeginGetSystemProperties(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // inValues is the array built in GetSystemPropertiesAsync; index 0 must stay the
            // Property array for this cast to hold.
            Property[] Properties = ((Property[])(inValues[0]));
            return this.BeginGetSystemProperties(Properties, callback, asyncState);
        }

        private object[] EndGetSystemPropertiesWrapper(System.IAsyncResult result) {
            // This initial value only gives the local a value before the call; the out argument of
            // EndGetSystemProperties overwrites it.
            Property[] Values_local = this.GetDefaultValueForInitialization<Property[]>();
            ServerInfoHeader retVal = this.EndGetSystemProperties(result, out Values_local);
            // Passed on as e.Results to GetSystemPropertiesCompletedEventArgs: Values at index 0,
            // ServerInfoHeader at index 1. The order must stay in step with the event args.
            return new object[] {
                    Values_local,
                    retVal};
        }

        private void OnGetSystemPropertiesCompleted(object state) {
            if ((this.GetSystemPropertiesCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSystemPropertiesCompleted(this, new GetSystemPropertiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetSystemPropertiesAsync(Property[] Properties) {
            this.GetSystemPropertiesAsync(Properties, null);
        }

        /// <remarks/>
        public void GetSystemPropertiesAsync(Property[] Properties, object userState) {
            if ((this.onBeginGetSystemPropertiesDelegate == null)) {
                this.onBeginGetSystemPropertiesDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginGetSystemProperties);
            }
            if ((this.onEndGetSystemPropertiesDelegate == null)) {
                this.onEndGetSystemPropertiesDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndGetSystemPropertiesWrapper);
            }
            if ((this.onGetSystemPropertiesCompletedDelegate == null)) {
                this.onGetSystemPropertiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSystemPropertiesCompleted);
            }
            // The Property array is wrapped as element 0 of a new object array, and
            // InvokeBeginGetSystemProperties reads it back from there.
            base.InvokeAsync(this.onBeginGetSystemPropertiesDelegate, new object[] {
                        Properties}, this.onEndGetSystemPropertiesDelegate, this.onGetSystemPropertiesCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetSystemPropertiesResponse ReportingService2005Soap.SetSystemProperties(SetSystemPropertiesRequest request) {
            return base.Channel.SetSystemProperties(request);
        }

        /// <summary>
        /// Properties is sent exactly as given. Only the response header is returned, because the
        /// response carries no body values.
        /// </summary>
        public ServerInfoHeader SetSystemProperties(Property[] Properties) {
            SetSystemPropertiesRequest inValue = new SetSystemPropertiesRequest();
            inValue.Properties = Properties;
            SetSystemPropertiesResponse retVal = ((ReportingService2005Soap)(this)).SetSystemProperties(inValue);
            return retVal.ServerInfoHeader;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginSetSystemProperties(SetSystemPropertiesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSystemProperties(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSystemProperties(Property[] Properties, System.AsyncCallback callback, object asyncState) {
            SetSystemPropertiesRequest inValue = new SetSystemPropertiesRequest();
            inValue.Properties = Properties;
            return ((ReportingService2005Soap)(this)).BeginSetSystemProperties(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetSystemPropertiesResponse ReportingService2005Soap.EndSetSystemProperties(System.IAsyncResult result) {
            return base.Channel.EndSetSystemProperties(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndSetSystemProperties(System.IAsyncResult result) {
            SetSystemPropertiesResponse retVal = ((ReportingService2005Soap)(this)).EndSetSystemProperties(result);
            return retVal.ServerInfoHeader;
        }

        private System.IAsyncResult InvokeBeginSetSystemProperties(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // inValues is the array built in SetSystemPropertiesAsync; index 0 must stay the
            // Property array for this cast to hold.
            Property[] Properties = ((Property[])(inValues[0]));
            return this.BeginSetSystemProperties(Properties, callback, asyncState);
        }

        private object[] EndSetSystemPropertiesWrapper(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndSetSystemProperties(result);
            // SetSystemProperties has no out values, so the results array holds only the
            // ServerInfoHeader, at index 0.
            return new object[] {
                    retVal};
        }

        private void OnSetSystemPropertiesCompleted(object state) {
            if ((this.SetSystemPropertiesCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.SetSystemPropertiesCompleted(this, new SetSystemPropertiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void SetSystemPropertiesAsync(Property[] Properties) {
            this.SetSystemPropertiesAsync(Properties, null);
        }

        /// <remarks/>
        public void SetSystemPropertiesAsync(Property[] Properties, object userState) {
            if ((this.onBeginSetSystemPropertiesDelegate == null)) {
                this.onBeginSetSystemPropertiesDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginSetSystemProperties);
            }
            if ((this.onEndSetSystemPropertiesDelegate == null)) {
                this.onEndSetSystemPropertiesDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndSetSystemPropertiesWrapper);
            }
            if ((this.onSetSystemPropertiesCompletedDelegate == null)) {
                this.onSetSystemPropertiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSystemPropertiesCompleted);
            }
            // The Property array is wrapped as element 0 of a new object array, and
            // InvokeBeginSetSystemProperties reads it back from there.
            base.InvokeAsync(this.onBeginSetSystemPropertiesDelegate, new object[] {
                        Properties}, this.onEndSetSystemPropertiesDelegate, this.onSetSystemPropertiesCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteItemResponse ReportingService2005Soap.DeleteItem(DeleteItemRequest request) {
            return base.Channel.DeleteItem(request);
        }

        /// <summary>
        /// BatchHeader and Item both go into the request unchanged, with no null checks on the
        /// client side.
        /// </summary>
        public ServerInfoHeader DeleteItem(BatchHeader BatchHeader, string Item) {
            DeleteItemRequest inValue = new DeleteItemRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Item = Item;
            DeleteItemResponse retVal = ((ReportingService2005Soap)(this)).DeleteItem(inValue);
            return retVal.ServerInfoHeader;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginDeleteItem(DeleteItemRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteItem(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteItem(BatchHeader BatchHeader, string Item, System.AsyncCallback callback, object asyncState) {
            DeleteItemRequest inValue = new DeleteItemRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Item = Item;
            return ((ReportingService2005Soap)(this)).BeginDeleteItem(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteItemResponse ReportingService2005Soap.EndDeleteItem(System.IAsyncResult result) {
            return base.Channel.EndDeleteItem(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndDeleteItem(System.IAsyncResult result) {
            DeleteItemResponse retVal = ((ReportingService2005Soap)(this)).EndDeleteItem(result);
            return retVal.ServerInfoHeader;
        }

        private System.IAsyncResult InvokeBeginDeleteItem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The indices follow the order in DeleteItemAsync: BatchHeader at 0, Item at 1.
            // Reordering either side without the other breaks the casts.
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Item = ((string)(inValues[1]));
            return this.BeginDeleteItem(BatchHeader, Item, callback, asyncState);
        }

        private object[] EndDeleteItemWrapper(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndDeleteItem(result);
            // DeleteItem has no out values, so the results array holds only the ServerInfoHeader,
            // at index 0.
            return new object[] {
                    retVal};
        }

        private void OnDeleteItemCompleted(object state) {
            if ((this.DeleteItemCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteItemCompleted(this, new DeleteItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void DeleteItemAsync(BatchHeader BatchHeader, string Item) {
            this.DeleteItemAsync(BatchHeader, Item, null);
        }

        /// <remarks/>
        public void DeleteItemAsync(BatchHeader BatchHeader, string Item, object userState) {
            // The begin, end and completion delegates are created on first use and kept in fields
            // for reuse by later calls.
            if ((this.onBeginDeleteItemDelegate == null)) {
                this.onBeginDeleteItemDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginDeleteItem);
            }
            if ((this.onEndDeleteItemDelegate == null)) {
                this.onEndDeleteItemDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndDeleteItemWrapper);
            }
            if ((this.onDeleteItemCompletedDelegate == null)) {
                this.onDeleteItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteItemCompleted);
            }
            // The element order here is read back by index in InvokeBeginDeleteItem, so
            // BatchHeader must stay first and Item second.
            base.InvokeAsync(this.onBeginDeleteItemDelegate, new object[] {
                        BatchHeader,
                        Item}, this.onEndDeleteItemDelegate, this.onDeleteItemCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MoveItemResponse ReportingService2005Soap.MoveItem(MoveItemRequest request) {
            return base.Channel.MoveItem(request);
        }

        /// <summary>
        /// BatchHeader, Item and Target all go into the request unchanged, with no null checks on
        /// the client side.
        /// </summary>
        public ServerInfoHeader MoveItem(BatchHeader BatchHeader, string Item, string Target) {
            MoveItemRequest inValue = new MoveItemRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Item = Item;
            inValue.Target = Target;
            MoveItemResponse retVal = ((ReportingService2005Soap)(this)).MoveItem(inValue);
            return retVal.ServerInfoHeader;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginMoveItem(MoveItemRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMoveItem(request, callback, asyncState);
        }
    }
}
