/*
 * Wraps a generated WCF SOAP client for a reporting service, covering report history, item search
 * and schedule operations, in three calling styles. Explicit interface members forward a request
 * object to base.Channel. Public synchronous and Begin/End methods build that request from loose
 * arguments and split the response into a returned ServerInfoHeader plus out values. Each
 * OperationAsync method uses ClientBase.InvokeAsync with three lazily cached delegates: a begin
 * delegate that unpacks an object[] of inputs, an end delegate that packs the out values and
 * header into an object[], and a callback that raises the operation's Completed event.
 */
namespace C1.Win.ImportServices.ReportingService4 {
    
    
    public partial class ReportingService2005SoapClient : System.ServiceModel.ClientBase<ReportingService2005Soap>, ReportingService2005Soap {
        

        /// <summary>
        /// End delegate for the report history limit call: ClientBase.InvokeAsync calls it once the
        /// channel operation finishes, and it turns the three out values and the header into one
        /// object array.
        /// </summary>
        private object[] UnpackReportHistoryLimitResult(System.IAsyncResult result) {
            // Each local starts at ClientBase's default for its type (0 or false here), and the
            // out arguments of the End call below overwrite it.
            int limit = this.GetDefaultValueForInitialization<int>();
            bool isSystemLimit = this.GetDefaultValueForInitialization<bool>();
            int systemLimit = this.GetDefaultValueForInitialization<int>();
            // If the server returns a fault or the channel fails, the exception leaves this
            // method, and InvokeAsync reports it as the Error of the completed event args instead
            // of letting it reach the caller.
            ServerInfoHeader header = this.EndGetReportHistoryLimit(result, out limit, out isSystemLimit, out systemLimit);
            // Order is limit, isSystemLimit, systemLimit, header; this is the order in which the
            // values reach e.Results in RaiseGetReportHistoryLimitCompleted, so reordering here
            // changes which result each index refers to.
            return new object[] { limit, isSystemLimit, systemLimit, header };
        }

        /// <summary>
        /// Completion callback for GetReportHistoryLimitAsync; InvokeAsync posts it through the
        /// synchronization context captured when the call started, so a UI handler runs on its own
        /// thread.
        /// </summary>
        private void RaiseGetReportHistoryLimitCompleted(object state) {
            // With no subscriber the results and any error are discarded without notice, so
            // callers of the Async method must subscribe before the call ends.
            if ((this.GetReportHistoryLimitCompleted != null)) {
                // The state passed to a SendOrPostCallback is typed object; InvokeAsync always
                // supplies its InvokeAsyncCompletedEventArgs here, so the cast is not checked
                // further.
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are copied unchanged into the
                // operation-specific args, which the handler uses to read typed results.
                this.GetReportHistoryLimitCompleted(this, new GetReportHistoryLimitCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload; a null userState means handlers cannot tell overlapping calls
        /// apart by UserState.
        /// </summary>
        public void GetReportHistoryLimitAsync(string Report) {
            this.GetReportHistoryLimitAsync(Report, null);
        }
        
        /// <summary>
        /// Creates the three delegates only on the first call and keeps them in fields, so later
        /// calls reuse the same instances and no new delegates are allocated per request.
        /// </summary>
        public void GetReportHistoryLimitAsync(string Report, object userState) {
            if ((this.beginGetReportHistoryLimitDelegate == null)) {
                this.beginGetReportHistoryLimitDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.OnBeginGetReportHistoryLimit);
            }
            if ((this.endGetReportHistoryLimitDelegate == null)) {
                this.endGetReportHistoryLimitDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.UnpackReportHistoryLimitResult);
            }
            if ((this.getReportHistoryLimitCompletedDelegate == null)) {
                this.getReportHistoryLimitCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseGetReportHistoryLimitCompleted);
            }
            // Report is boxed into a one-element array; the begin delegate receives this array as
            // its inValues, so its order must match what that delegate reads.
            base.InvokeAsync(this.beginGetReportHistoryLimitDelegate, new object[] {
                        Report}, this.endGetReportHistoryLimitDelegate, this.getReportHistoryLimitCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit implementation of the message-contract form; it is reachable only through the
        /// interface type, and EditorBrowsable Advanced hides it from default IntelliSense lists.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListReportHistoryResponse ReportingService2005Soap.ListReportHistory(ListReportHistoryRequest request) {
            // base.Channel is the proxy ClientBase creates for the contract; calling it sends the
            // SOAP request and blocks until the response arrives.
            return base.Channel.ListReportHistory(request);
        }
        
        /// <summary>
        /// Synchronous wrapper: takes the report path as a plain string and returns the snapshots
        /// through an out parameter, with the server header as the return value.
        /// </summary>
        public ServerInfoHeader ListReportHistory(string Report, out ReportHistorySnapshot[] ReportHistory) {
            ListReportHistoryRequest inValue = new ListReportHistoryRequest();
            inValue.Report = Report;
            // The cast is required because the message-contract overload is an explicit interface
            // member and cannot be called on the class directly.
            ListReportHistoryResponse retVal = ((ReportingService2005Soap)(this)).ListReportHistory(inValue);
            // The array comes straight from the response object; an empty history yields whatever
            // the deserializer produced for that element, with no substitution here.
            ReportHistory = retVal.ReportHistory;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Begin half of the message-contract form; the returned IAsyncResult must later be passed
        /// to the matching EndListReportHistory.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginListReportHistory(ListReportHistoryRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListReportHistory(request, callback, asyncState);
        }
        
        /// <summary>
        /// Begin wrapper taking loose arguments; callback and asyncState go through untouched, so
        /// the callback sees this asyncState on the IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginListReportHistory(string Report, System.AsyncCallback callback, object asyncState) {
            ListReportHistoryRequest inValue = new ListReportHistoryRequest();
            inValue.Report = Report;
            // Goes through the interface so the request reaches the channel by the same path as
            // the synchronous call.
            return ((ReportingService2005Soap)(this)).BeginListReportHistory(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call started by BeginListReportHistory; calling it with an
        /// IAsyncResult from another operation is not valid for the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListReportHistoryResponse ReportingService2005Soap.EndListReportHistory(System.IAsyncResult result) {
            return base.Channel.EndListReportHistory(result);
        }
        
        /// <summary>
        /// End wrapper mirroring the synchronous form: the response is split into an out array and
        /// the returned header.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndListReportHistory(System.IAsyncResult result, out ReportHistorySnapshot[] ReportHistory) {
            ListReportHistoryResponse retVal = ((ReportingService2005Soap)(this)).EndListReportHistory(result);
            ReportHistory = retVal.ReportHistory;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Begin delegate used by ListReportHistoryAsync: InvokeAsync hands it the array built
        /// there, and index 0 holds the report path.
        /// </summary>
        private System.IAsyncResult BeginListReportHistoryOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // A direct cast; a null entry stays null, while a non-string would throw
            // InvalidCastException before any request is sent.
            string report = ((string)(inValues[0]));
            return this.BeginListReportHistory(report, callback, asyncState);
        }
        
        /// <summary>
        /// End delegate for ListReportHistoryAsync; it completes the call and packs the snapshots
        /// ahead of the header.
        /// </summary>
        private object[] UnpackListReportHistoryResult(System.IAsyncResult result) {
            ReportHistorySnapshot[] reportHistory = this.GetDefaultValueForInitialization<ReportHistorySnapshot[]>();
            ServerInfoHeader header = this.EndListReportHistory(result, out reportHistory);
            // Two elements, snapshots first and header second, in the order the completed event
            // sees them in Results.
            return new object[] { reportHistory, header };
        }
        
        /// <summary>
        /// Raises ListReportHistoryCompleted on the captured context with the packed results or the
        /// captured error.
        /// </summary>
        private void RaiseListReportHistoryCompleted(object state) {
            if ((this.ListReportHistoryCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.ListReportHistoryCompleted(this, new ListReportHistoryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null userState to the full form.
        /// </summary>
        public void ListReportHistoryAsync(string Report) {
            this.ListReportHistoryAsync(Report, null);
        }
        
        /// <summary>
        /// Same lazy delegate caching as the other Async methods, but the begin delegate here is
        /// BeginListReportHistoryOperation, which unpacks the inputs and calls the public Begin
        /// wrapper.
        /// </summary>
        public void ListReportHistoryAsync(string Report, object userState) {
            if ((this.beginListReportHistoryDelegate == null)) {
                this.beginListReportHistoryDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginListReportHistoryOperation);
            }
            if ((this.endListReportHistoryDelegate == null)) {
                this.endListReportHistoryDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.UnpackListReportHistoryResult);
            }
            if ((this.listReportHistoryCompletedDelegate == null)) {
                this.listReportHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseListReportHistoryCompleted);
            }
            // InvokeAsync starts the call without blocking; results arrive only through
            // ListReportHistoryCompleted.
            base.InvokeAsync(this.beginListReportHistoryDelegate, new object[] {
                        Report}, this.endListReportHistoryDelegate, this.listReportHistoryCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the delete request message to the channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteReportHistorySnapshotResponse ReportingService2005Soap.DeleteReportHistorySnapshot(DeleteReportHistorySnapshotRequest request) {
            return base.Channel.DeleteReportHistorySnapshot(request);
        }
        
        /// <summary>
        /// Synchronous delete of one history snapshot, named by report path and HistoryID; only the
        /// server header comes back, so success is signalled by returning without an exception.
        /// </summary>
        public ServerInfoHeader DeleteReportHistorySnapshot(BatchHeader BatchHeader, string Report, string HistoryID) {
            DeleteReportHistorySnapshotRequest inValue = new DeleteReportHistorySnapshotRequest();
            // BatchHeader travels inside the request message with the other fields; the wrapper
            // applies no check of its own to it, so null is passed on as is.
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.HistoryID = HistoryID;
            // Called through the interface cast because the message-contract overload is an
            // explicit member.
            DeleteReportHistorySnapshotResponse retVal = ((ReportingService2005Soap)(this)).DeleteReportHistorySnapshot(inValue);
            return retVal.ServerInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginDeleteReportHistorySnapshot(DeleteReportHistorySnapshotRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteReportHistorySnapshot(request, callback, asyncState);
        }
        
        /// <summary>
        /// Begin wrapper: builds the same three-field request as the synchronous form before
        /// starting the channel call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteReportHistorySnapshot(BatchHeader BatchHeader, string Report, string HistoryID, System.AsyncCallback callback, object asyncState) {
            DeleteReportHistorySnapshotRequest inValue = new DeleteReportHistorySnapshotRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.HistoryID = HistoryID;
            return ((ReportingService2005Soap)(this)).BeginDeleteReportHistorySnapshot(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteReportHistorySnapshotResponse ReportingService2005Soap.EndDeleteReportHistorySnapshot(System.IAsyncResult result) {
            return base.Channel.EndDeleteReportHistorySnapshot(result);
        }
        
        /// <summary>
        /// The delete response carries nothing but the header, so only that is returned.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndDeleteReportHistorySnapshot(System.IAsyncResult result) {
            DeleteReportHistorySnapshotResponse retVal = ((ReportingService2005Soap)(this)).EndDeleteReportHistorySnapshot(result);
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Unpacks in the order DeleteReportHistorySnapshotAsync packed: index 0 batch header, 1
        /// report path, 2 history id.
        /// </summary>
        private System.IAsyncResult BeginDeleteReportHistorySnapshotOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader batchHeader = ((BatchHeader)(inValues[0]));
            string report = ((string)(inValues[1]));
            // Swapping the entries at indices 1 and 2 would send the report path as the history
            // id, since both are strings and no cast would fail.
            string historyId = ((string)(inValues[2]));
            return this.BeginDeleteReportHistorySnapshot(batchHeader, report, historyId, callback, asyncState);
        }
        
        /// <summary>
        /// A one-element result array holding just the header, because the delete returns no other
        /// data.
        /// </summary>
        private object[] UnpackDeleteReportHistorySnapshotResult(System.IAsyncResult result) {
            ServerInfoHeader header = this.EndDeleteReportHistorySnapshot(result);
            return new object[] { header };
        }
        
        /// <summary>
        /// Raises DeleteReportHistorySnapshotCompleted; an error from the End call reaches the
        /// handler through Error rather than by throwing.
        /// </summary>
        private void RaiseDeleteReportHistorySnapshotCompleted(object state) {
            if ((this.DeleteReportHistorySnapshotCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteReportHistorySnapshotCompleted(this, new DeleteReportHistorySnapshotCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void DeleteReportHistorySnapshotAsync(BatchHeader BatchHeader, string Report, string HistoryID) {
            this.DeleteReportHistorySnapshotAsync(BatchHeader, Report, HistoryID, null);
        }
        
        /// <summary>
        /// Caches the begin, end and completion delegates on first use, then starts the call
        /// through InvokeAsync.
        /// </summary>
        public void DeleteReportHistorySnapshotAsync(BatchHeader BatchHeader, string Report, string HistoryID, object userState) {
            if ((this.beginDeleteReportHistorySnapshotDelegate == null)) {
                this.beginDeleteReportHistorySnapshotDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginDeleteReportHistorySnapshotOperation);
            }
            if ((this.endDeleteReportHistorySnapshotDelegate == null)) {
                this.endDeleteReportHistorySnapshotDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.UnpackDeleteReportHistorySnapshotResult);
            }
            if ((this.deleteReportHistorySnapshotCompletedDelegate == null)) {
                this.deleteReportHistorySnapshotCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseDeleteReportHistorySnapshotCompleted);
            }
            // Array order batch header, report, history id is the contract
            // BeginDeleteReportHistorySnapshotOperation relies on.
            base.InvokeAsync(this.beginDeleteReportHistorySnapshotDelegate, new object[] {
                        BatchHeader,
                        Report,
                        HistoryID}, this.endDeleteReportHistorySnapshotDelegate, this.deleteReportHistorySnapshotCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the search request message to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FindItemsResponse ReportingService2005Soap.FindItems(FindItemsRequest request) {
            return base.Channel.FindItems(request);
        }
        
        /// <summary>
        /// Synchronous search: folder, combining operator and condition array go into one request,
        /// and the matching catalog items come back through the out parameter.
        /// </summary>
        public ServerInfoHeader FindItems(string Folder, BooleanOperatorEnum BooleanOperator, SearchCondition[] Conditions, out CatalogItem[] Items) {
            FindItemsRequest inValue = new FindItemsRequest();
            inValue.Folder = Folder;
            inValue.BooleanOperator = BooleanOperator;
            // The conditions array reference is placed in the request as given; this wrapper does
            // not copy or check it.
            inValue.Conditions = Conditions;
            // Through the interface cast for the same explicit-member reason as the other
            // operations.
            FindItemsResponse retVal = ((ReportingService2005Soap)(this)).FindItems(inValue);
            Items = retVal.Items;
            return retVal.ServerInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginFindItems(FindItemsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginFindItems(request, callback, asyncState);
        }
        
        /// <summary>
        /// Begin wrapper that fills the same three request fields before handing off to the
        /// channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginFindItems(string Folder, BooleanOperatorEnum BooleanOperator, SearchCondition[] Conditions, System.AsyncCallback callback, object asyncState) {
            FindItemsRequest inValue = new FindItemsRequest();
            inValue.Folder = Folder;
            inValue.BooleanOperator = BooleanOperator;
            inValue.Conditions = Conditions;
            return ((ReportingService2005Soap)(this)).BeginFindItems(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FindItemsResponse ReportingService2005Soap.EndFindItems(System.IAsyncResult result) {
            return base.Channel.EndFindItems(result);
        }
        
        /// <summary>
        /// Ends the search started by BeginFindItems and splits out the item array.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndFindItems(System.IAsyncResult result, out CatalogItem[] Items) {
            FindItemsResponse retVal = ((ReportingService2005Soap)(this)).EndFindItems(result);
            Items = retVal.Items;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Begin delegate for FindItemsAsync; reads folder, operator and conditions from indices 0
        /// to 2.
        /// </summary>
        private System.IAsyncResult BeginFindItemsOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string folder = ((string)(inValues[0]));
            // The enum was boxed by FindItemsAsync, so this is an unboxing cast; a null at this
            // index would throw NullReferenceException instead of passing a default.
            BooleanOperatorEnum booleanOperator = ((BooleanOperatorEnum)(inValues[1]));
            SearchCondition[] conditions = ((SearchCondition[])(inValues[2]));
            return this.BeginFindItems(folder, booleanOperator, conditions, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the found items ahead of the header for FindItemsCompleted.
        /// </summary>
        private object[] UnpackFindItemsResult(System.IAsyncResult result) {
            // Starts at ClientBase's default for the array type and is overwritten by the End
            // call's out argument.
            CatalogItem[] items = this.GetDefaultValueForInitialization<CatalogItem[]>();
            ServerInfoHeader header = this.EndFindItems(result, out items);
            return new object[] { items, header };
        }
        
        /// <summary>
        /// Raises FindItemsCompleted on the captured context when a handler is attached.
        /// </summary>
        private void RaiseFindItemsCompleted(object state) {
            if ((this.FindItemsCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.FindItemsCompleted(this, new FindItemsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with null userState.
        /// </summary>
        public void FindItemsAsync(string Folder, BooleanOperatorEnum BooleanOperator, SearchCondition[] Conditions) {
            this.FindItemsAsync(Folder, BooleanOperator, Conditions, null);
        }
        
        /// <summary>
        /// Lazily creates and caches the three FindItems delegates, then starts the non-blocking
        /// call.
        /// </summary>
        public void FindItemsAsync(string Folder, BooleanOperatorEnum BooleanOperator, SearchCondition[] Conditions, object userState) {
            if ((this.beginFindItemsDelegate == null)) {
                this.beginFindItemsDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginFindItemsOperation);
            }
            if ((this.endFindItemsDelegate == null)) {
                this.endFindItemsDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.UnpackFindItemsResult);
            }
            if ((this.findItemsCompletedDelegate == null)) {
                this.findItemsCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseFindItemsCompleted);
            }
            // Packs folder, operator and conditions in the order BeginFindItemsOperation reads
            // them.
            base.InvokeAsync(this.beginFindItemsDelegate, new object[] {
                        Folder,
                        BooleanOperator,
                        Conditions}, this.endFindItemsDelegate, this.findItemsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the create-schedule message to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateScheduleResponse ReportingService2005Soap.CreateSchedule(CreateScheduleRequest request) {
            return base.Channel.CreateSchedule(request);
        }
        
        /// <summary>
        /// Synchronous creation of a named schedule from a definition; the server-assigned
        /// ScheduleID comes back through the out parameter and can then be used with
        /// DeleteSchedule, SetScheduleProperties or GetScheduleProperties.
        /// </summary>
        public ServerInfoHeader CreateSchedule(BatchHeader BatchHeader, string Name, ScheduleDefinition ScheduleDefinition, out string ScheduleID) {
            CreateScheduleRequest inValue = new CreateScheduleRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Name = Name;
            inValue.ScheduleDefinition = ScheduleDefinition;
            CreateScheduleResponse retVal = ((ReportingService2005Soap)(this)).CreateSchedule(inValue);
            // The id is taken from the response as sent by the server; no value is produced on the
            // client.
            ScheduleID = retVal.ScheduleID;
            return retVal.ServerInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginCreateSchedule(CreateScheduleRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateSchedule(request, callback, asyncState);
        }
        
        /// <summary>
        /// Begin wrapper that builds the same create request; the new id is only available from
        /// EndCreateSchedule.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateSchedule(BatchHeader BatchHeader, string Name, ScheduleDefinition ScheduleDefinition, System.AsyncCallback callback, object asyncState) {
            CreateScheduleRequest inValue = new CreateScheduleRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Name = Name;
            inValue.ScheduleDefinition = ScheduleDefinition;
            return ((ReportingService2005Soap)(this)).BeginCreateSchedule(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateScheduleResponse ReportingService2005Soap.EndCreateSchedule(System.IAsyncResult result) {
            return base.Channel.EndCreateSchedule(result);
        }
        
        /// <summary>
        /// Ends a create call and returns the new schedule id through the out parameter.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndCreateSchedule(System.IAsyncResult result, out string ScheduleID) {
            CreateScheduleResponse retVal = ((ReportingService2005Soap)(this)).EndCreateSchedule(result);
            ScheduleID = retVal.ScheduleID;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Begin delegate for CreateScheduleAsync: index 0 batch header, 1 name, 2 definition.
        /// </summary>
        private System.IAsyncResult BeginCreateScheduleOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader batchHeader = ((BatchHeader)(inValues[0]));
            string name = ((string)(inValues[1]));
            ScheduleDefinition scheduleDefinition = ((ScheduleDefinition)(inValues[2]));
            return this.BeginCreateSchedule(batchHeader, name, scheduleDefinition, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the new schedule id first and the header second for CreateScheduleCompleted.
        /// </summary>
        private object[] UnpackCreateScheduleResult(System.IAsyncResult result) {
            // Begins as ClientBase's default for string and is replaced by the id from the
            // response.
            string scheduleId = this.GetDefaultValueForInitialization<string>();
            ServerInfoHeader header = this.EndCreateSchedule(result, out scheduleId);
            return new object[] { scheduleId, header };
        }
        
        /// <summary>
        /// Raises CreateScheduleCompleted through the captured context when subscribed.
        /// </summary>
        private void RaiseCreateScheduleCompleted(object state) {
            if ((this.CreateScheduleCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateScheduleCompleted(this, new CreateScheduleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with null userState.
        /// </summary>
        public void CreateScheduleAsync(BatchHeader BatchHeader, string Name, ScheduleDefinition ScheduleDefinition) {
            this.CreateScheduleAsync(BatchHeader, Name, ScheduleDefinition, null);
        }
        
        /// <summary>
        /// Same cached three-delegate setup as the other Async methods, here for creating a
        /// schedule.
        /// </summary>
        public void CreateScheduleAsync(BatchHeader BatchHeader, string Name, ScheduleDefinition ScheduleDefinition, object userState) {
            if ((this.beginCreateScheduleDelegate == null)) {
                this.beginCreateScheduleDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginCreateScheduleOperation);
            }
            if ((this.endCreateScheduleDelegate == null)) {
                this.endCreateScheduleDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.UnpackCreateScheduleResult);
            }
            if ((this.createScheduleCompletedDelegate == null)) {
                this.createScheduleCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseCreateScheduleCompleted);
            }
            // Input order batch header, name, definition must match BeginCreateScheduleOperation.
            base.InvokeAsync(this.beginCreateScheduleDelegate, new object[] {
                        BatchHeader,
                        Name,
                        ScheduleDefinition}, this.endCreateScheduleDelegate, this.createScheduleCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the delete-schedule message to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteScheduleResponse ReportingService2005Soap.DeleteSchedule(DeleteScheduleRequest request) {
            return base.Channel.DeleteSchedule(request);
        }
        
        /// <summary>
        /// Synchronous delete of a schedule by id; only the header is returned, and a failure
        /// surfaces as an exception from the channel.
        /// </summary>
        public ServerInfoHeader DeleteSchedule(BatchHeader BatchHeader, string ScheduleID) {
            DeleteScheduleRequest inValue = new DeleteScheduleRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.ScheduleID = ScheduleID;
            DeleteScheduleResponse retVal = ((ReportingService2005Soap)(this)).DeleteSchedule(inValue);
            return retVal.ServerInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginDeleteSchedule(DeleteScheduleRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteSchedule(request, callback, asyncState);
        }
        
        /// <summary>
        /// Begin wrapper building the two-field delete request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteSchedule(BatchHeader BatchHeader, string ScheduleID, System.AsyncCallback callback, object asyncState) {
            DeleteScheduleRequest inValue = new DeleteScheduleRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.ScheduleID = ScheduleID;
            return ((ReportingService2005Soap)(this)).BeginDeleteSchedule(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteScheduleResponse ReportingService2005Soap.EndDeleteSchedule(System.IAsyncResult result) {
            return base.Channel.EndDeleteSchedule(result);
        }
        
        /// <summary>
        /// Ends a schedule delete and returns just the header.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndDeleteSchedule(System.IAsyncResult result) {
            DeleteScheduleResponse retVal = ((ReportingService2005Soap)(this)).EndDeleteSchedule(result);
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Begin delegate for DeleteScheduleAsync: index 0 batch header, index 1 schedule id.
        /// </summary>
        private System.IAsyncResult BeginDeleteScheduleOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader batchHeader = ((BatchHeader)(inValues[0]));
            string scheduleId = ((string)(inValues[1]));
            return this.BeginDeleteSchedule(batchHeader, scheduleId, callback, asyncState);
        }
        
        /// <summary>
        /// A single-element array, since deleting a schedule yields only the header.
        /// </summary>
        private object[] UnpackDeleteScheduleResult(System.IAsyncResult result) {
            ServerInfoHeader header = this.EndDeleteSchedule(result);
            return new object[] { header };
        }
        
        /// <summary>
        /// Raises DeleteScheduleCompleted on the captured context if a handler is attached.
        /// </summary>
        private void RaiseDeleteScheduleCompleted(object state) {
            if ((this.DeleteScheduleCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteScheduleCompleted(this, new DeleteScheduleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with null userState.
        /// </summary>
        public void DeleteScheduleAsync(BatchHeader BatchHeader, string ScheduleID) {
            this.DeleteScheduleAsync(BatchHeader, ScheduleID, null);
        }
        
        /// <summary>
        /// Caches the delete-schedule delegates on first use and starts the asynchronous call.
        /// </summary>
        public void DeleteScheduleAsync(BatchHeader BatchHeader, string ScheduleID, object userState) {
            if ((this.beginDeleteScheduleDelegate == null)) {
                this.beginDeleteScheduleDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginDeleteScheduleOperation);
            }
            if ((this.endDeleteScheduleDelegate == null)) {
                this.endDeleteScheduleDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.UnpackDeleteScheduleResult);
            }
            if ((this.deleteScheduleCompletedDelegate == null)) {
                this.deleteScheduleCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseDeleteScheduleCompleted);
            }
            base.InvokeAsync(this.beginDeleteScheduleDelegate, new object[] {
                        BatchHeader,
                        ScheduleID}, this.endDeleteScheduleDelegate, this.deleteScheduleCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the update message to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetSchedulePropertiesResponse ReportingService2005Soap.SetScheduleProperties(SetSchedulePropertiesRequest request) {
            return base.Channel.SetScheduleProperties(request);
        }
        
        /// <summary>
        /// Synchronous update of an existing schedule: name and definition are sent together with
        /// the ScheduleID that picks the schedule; only the header is returned.
        /// </summary>
        public ServerInfoHeader SetScheduleProperties(BatchHeader BatchHeader, string Name, string ScheduleID, ScheduleDefinition ScheduleDefinition) {
            SetSchedulePropertiesRequest inValue = new SetSchedulePropertiesRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Name = Name;
            inValue.ScheduleID = ScheduleID;
            inValue.ScheduleDefinition = ScheduleDefinition;
            // Through the interface cast because the message-contract form is an explicit member.
            SetSchedulePropertiesResponse retVal = ((ReportingService2005Soap)(this)).SetScheduleProperties(inValue);
            return retVal.ServerInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginSetScheduleProperties(SetSchedulePropertiesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetScheduleProperties(request, callback, asyncState);
        }
        
        /// <summary>
        /// Begin wrapper filling the same four request fields.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetScheduleProperties(BatchHeader BatchHeader, string Name, string ScheduleID, ScheduleDefinition ScheduleDefinition, System.AsyncCallback callback, object asyncState) {
            SetSchedulePropertiesRequest inValue = new SetSchedulePropertiesRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Name = Name;
            inValue.ScheduleID = ScheduleID;
            inValue.ScheduleDefinition = ScheduleDefinition;
            return ((ReportingService2005Soap)(this)).BeginSetScheduleProperties(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetSchedulePropertiesResponse ReportingService2005Soap.EndSetScheduleProperties(System.IAsyncResult result) {
            return base.Channel.EndSetScheduleProperties(result);
        }
        
        /// <summary>
        /// Ends the update and returns the header, the only data in the response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndSetScheduleProperties(System.IAsyncResult result) {
            SetSchedulePropertiesResponse retVal = ((ReportingService2005Soap)(this)).EndSetScheduleProperties(result);
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Begin delegate for SetSchedulePropertiesAsync: index 0 batch header, 1 name, 2 schedule
        /// id, 3 definition.
        /// </summary>
        private System.IAsyncResult BeginSetSchedulePropertiesOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader batchHeader = ((BatchHeader)(inValues[0]));
            string name = ((string)(inValues[1]));
            // Name and schedule id are both strings, so packing them in the wrong order would send
            // a wrong request without raising a cast error.
            string scheduleId = ((string)(inValues[2]));
            ScheduleDefinition scheduleDefinition = ((ScheduleDefinition)(inValues[3]));
            return this.BeginSetScheduleProperties(batchHeader, name, scheduleId, scheduleDefinition, callback, asyncState);
        }
        
        /// <summary>
        /// Header-only result array for SetSchedulePropertiesCompleted.
        /// </summary>
        private object[] UnpackSetSchedulePropertiesResult(System.IAsyncResult result) {
            ServerInfoHeader header = this.EndSetScheduleProperties(result);
            return new object[] { header };
        }
        
        /// <summary>
        /// Raises SetSchedulePropertiesCompleted when a handler is attached.
        /// </summary>
        private void RaiseSetSchedulePropertiesCompleted(object state) {
            if ((this.SetSchedulePropertiesCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.SetSchedulePropertiesCompleted(this, new SetSchedulePropertiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with null userState.
        /// </summary>
        public void SetSchedulePropertiesAsync(BatchHeader BatchHeader, string Name, string ScheduleID, ScheduleDefinition ScheduleDefinition) {
            this.SetSchedulePropertiesAsync(BatchHeader, Name, ScheduleID, ScheduleDefinition, null);
        }
        
        /// <summary>
        /// Lazily caches the update delegates, then hands the four inputs to InvokeAsync.
        /// </summary>
        public void SetSchedulePropertiesAsync(BatchHeader BatchHeader, string Name, string ScheduleID, ScheduleDefinition ScheduleDefinition, object userState) {
            if ((this.beginSetSchedulePropertiesDelegate == null)) {
                this.beginSetSchedulePropertiesDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginSetSchedulePropertiesOperation);
            }
            if ((this.endSetSchedulePropertiesDelegate == null)) {
                this.endSetSchedulePropertiesDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.UnpackSetSchedulePropertiesResult);
            }
            if ((this.setSchedulePropertiesCompletedDelegate == null)) {
                this.setSchedulePropertiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseSetSchedulePropertiesCompleted);
            }
            // Order batch header, name, schedule id, definition is what
            // BeginSetSchedulePropertiesOperation expects.
            base.InvokeAsync(this.beginSetSchedulePropertiesDelegate, new object[] {
                        BatchHeader,
                        Name,
                        ScheduleID,
                        ScheduleDefinition}, this.endSetSchedulePropertiesDelegate, this.setSchedulePropertiesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the property-read message to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSchedulePropertiesResponse ReportingService2005Soap.GetScheduleProperties(GetSchedulePropertiesRequest request) {
            return base.Channel.GetScheduleProperties(request);
        }
        
        /// <summary>
        /// Synchronous read of one schedule by id; the Schedule object comes back through the out
        /// parameter alongside the returned header.
        /// </summary>
        public ServerInfoHeader GetScheduleProperties(string ScheduleID, out Schedule Schedule) {
            GetSchedulePropertiesRequest inValue = new GetSchedulePropertiesRequest();
            inValue.ScheduleID = ScheduleID;
            GetSchedulePropertiesResponse retVal = ((ReportingService2005Soap)(this)).GetScheduleProperties(inValue);
            Schedule = retVal.Schedule;
            return retVal.ServerInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginGetScheduleProperties(GetSchedulePropertiesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetScheduleProperties(request, callback, asyncState);
        }
        
        /// <summary>
        /// Begin wrapper with a single-field request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetScheduleProperties(string ScheduleID, System.AsyncCallback callback, object asyncState) {
            GetSchedulePropertiesRequest inValue = new GetSchedulePropertiesRequest();
            inValue.ScheduleID = ScheduleID;
            return ((ReportingService2005Soap)(this)).BeginGetScheduleProperties(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSchedulePropertiesResponse ReportingService2005Soap.EndGetScheduleProperties(System.IAsyncResult result) {
            return base.Channel.EndGetScheduleProperties(result);
        }
        
        /// <summary>
        /// Ends the read and splits out the Schedule from the response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetScheduleProperties(System.IAsyncResult result, out Schedule Schedule) {
            GetSchedulePropertiesResponse retVal = ((ReportingService2005Soap)(this)).EndGetScheduleProperties(result);
            Schedule = retVal.Schedule;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Begin delegate for GetSchedulePropertiesAsync; the schedule id is the only input, at
        /// index 0.
        /// </summary>
        private System.IAsyncResult BeginGetSchedulePropertiesOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string scheduleId = ((string)(inValues[0]));
            return this.BeginGetScheduleProperties(scheduleId, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the schedule ahead of the header for GetSchedulePropertiesCompleted.
        /// </summary>
        private object[] UnpackGetSchedulePropertiesResult(System.IAsyncResult result) {
            // ClientBase's default for Schedule, replaced by the End call's out argument.
            Schedule schedule = this.GetDefaultValueForInitialization<Schedule>();
            ServerInfoHeader header = this.EndGetScheduleProperties(result, out schedule);
            return new object[] { schedule, header };
        }
        
        /// <summary>
        /// Raises GetSchedulePropertiesCompleted on the captured context when subscribed.
        /// </summary>
        private void RaiseGetSchedulePropertiesCompleted(object state) {
            if ((this.GetSchedulePropertiesCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSchedulePropertiesCompleted(this, new GetSchedulePropertiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with null userState.
        /// </summary>
        public void GetSchedulePropertiesAsync(string ScheduleID) {
            this.GetSchedulePropertiesAsync(ScheduleID, null);
        }
        
        /// <summary>
        /// Caches the property-read delegates on first use and starts the call.
        /// </summary>
        public void GetSchedulePropertiesAsync(string ScheduleID, object userState) {
            if ((this.beginGetSchedulePropertiesDelegate == null)) {
                this.beginGetSchedulePropertiesDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginGetSchedulePropertiesOperation);
            }
            if ((this.endGetSchedulePropertiesDelegate == null)) {
                this.endGetSchedulePropertiesDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.UnpackGetSchedulePropertiesResult);
            }
            if ((this.getSchedulePropertiesCompletedDelegate == null)) {
                this.getSchedulePropertiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseGetSchedulePropertiesCompleted);
            }
            base.InvokeAsync(this.beginGetSchedulePropertiesDelegate, new object[] {
                        ScheduleID}, this.endGetSchedulePropertiesDelegate, this.getSchedulePropertiesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the request for the reports attached to a schedule.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListScheduledReportsResponse ReportingService2005Soap.ListScheduledReports(ListScheduledReportsRequest request) {
            return base.Channel.ListScheduledReports(request);
        }
        
        /// <summary>
        /// Synchronous listing of the catalog items that use the given schedule, returned through
        /// the out parameter.
        /// </summary>
        public ServerInfoHeader ListScheduledReports(string ScheduleID, out CatalogItem[] Reports) {
            ListScheduledReportsRequest inValue = new ListScheduledReportsRequest();
            inValue.ScheduleID = ScheduleID;
            ListScheduledReportsResponse retVal = ((ReportingService2005Soap)(this)).ListScheduledReports(inValue);
            Reports = retVal.Reports;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Begin half of the message-contract form; the IAsyncResult must be given to
        /// EndListScheduledReports.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginListScheduledReports(ListScheduledReportsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListScheduledReports(request, callback, asyncState);
        }
        
        /// <summary>
        /// Begin wrapper building the one-field request from the schedule id.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginListScheduledReports(string ScheduleID, System.AsyncCallback callback, object asyncState) {
            ListScheduledReportsRequest inValue = new ListScheduledReportsRequest();
            inValue.ScheduleID = ScheduleID;
            return ((ReportingService2005Soap)(this)).BeginListScheduledReports(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call begun by BeginListScheduledReports and returns the raw
        /// response message.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListScheduledReportsResponse ReportingService2005Soap.EndListScheduledReports(System.IAsyncResult result) {
            return base.Channel.EndListScheduledReports(result);
        }
    }
}
