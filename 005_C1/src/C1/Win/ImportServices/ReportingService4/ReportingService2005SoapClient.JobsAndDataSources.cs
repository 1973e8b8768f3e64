/*
 * Exposes a set of Reporting Service SOAP operations on one WCF client in three calling styles:
 * synchronous, Begin/End, and event-based Async. Every style ends in the explicit
 * ReportingService2005Soap members, which pass a request message object to base.Channel. The
 * public overloads build that request from separate parameters and unpack the response. They
 * return its ServerInfoHeader and hand any other response field back through out parameters. Each
 * Async method caches three delegates in instance fields on first use and passes them to
 * ClientBase.InvokeAsync, which runs the Begin adapter, then the End adapter, then the completion
 * callback that raises the matching Completed event.
 */
using System.ServiceModel;

namespace C1.Win.ImportServices.ReportingService4 {
    
    
    public partial class ReportingService2005SoapClient : System.ServiceModel.ClientBase<ReportingService2005Soap>, ReportingService2005Soap {
        
        /// <summary>
        /// Explicit implementation of the contract member, so it can only be called through a
        /// ReportingService2005Soap reference. It hands the request message to the channel that
        /// ClientBase manages, so the wire call and any fault exception happen here.
        /// EditorBrowsable Advanced keeps it out of default IntelliSense listings.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        FlushCacheResponse ReportingService2005Soap.FlushCache(FlushCacheRequest request) {
            return base.Channel.FlushCache(request);
        }
        
        /// <summary>
        /// Synchronous overload that packs its two arguments into a FlushCacheRequest and sends it.
        /// Only the response's ServerInfoHeader is returned; nothing else from the response object
        /// is read.
        /// </summary>
        public ServerInfoHeader FlushCache(BatchHeader BatchHeader, string Report) {
            FlushCacheRequest inValue = new FlushCacheRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            // The cast to the interface is required because the member taking a FlushCacheRequest
            // is an explicit implementation. Without the cast the name resolves to the public
            // overloads, and none of them accepts a request object.
            return ((ReportingService2005Soap)(this)).FlushCache(inValue).ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the channel's asynchronous call and returns the channel's IAsyncResult unchanged.
        /// That same object must later go to EndFlushCache to collect the response or surface the
        /// failure.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.IAsyncResult ReportingService2005Soap.BeginFlushCache(FlushCacheRequest request, global::System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginFlushCache(request, callback, asyncState);
        }
        
        /// <summary>
        /// Begin/End counterpart of the synchronous overload. It builds an identical request and
        /// starts the call; callback and asyncState reach the channel untouched.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginFlushCache(BatchHeader BatchHeader, string Report, global::System.AsyncCallback callback, object asyncState) {
            FlushCacheRequest inValue = new FlushCacheRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            return ((ReportingService2005Soap)(this)).BeginFlushCache(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call started by the interface BeginFlushCache. Under the standard Begin/End
        /// pattern it waits for the response if the call is still running.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        FlushCacheResponse ReportingService2005Soap.EndFlushCache(global::System.IAsyncResult result) {
            return base.Channel.EndFlushCache(result);
        }
        
        /// <summary>
        /// Finishes an asynchronous flush and, like the synchronous overload, keeps only
        /// ServerInfoHeader from the response.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndFlushCache(global::System.IAsyncResult result) {
            return ((ReportingService2005Soap)(this)).EndFlushCache(result).ServerInfoHeader;
        }
        
        /// <summary>
        /// Begin adapter handed to InvokeAsync. It reads the array built by FlushCacheAsync, where
        /// index 0 must hold the BatchHeader and index 1 the report string. A non-null value in the
        /// wrong slot makes these casts throw InvalidCastException before any request is sent.
        /// </summary>
        private global::System.IAsyncResult BeginFlushCacheOperation(object[] inValues, global::System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Report = ((string)(inValues[1]));
            return this.BeginFlushCache(BatchHeader, Report, callback, asyncState);
        }
        
        /// <summary>
        /// End adapter handed to InvokeAsync. It completes the call and wraps the single
        /// ServerInfoHeader in a one-element array, which becomes Results on the completed event
        /// args.
        /// </summary>
        private object[] EndFlushCacheOperation(global::System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndFlushCache(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion callback that InvokeAsync posts through the AsyncOperation it created, so the
        /// handler runs on the synchronization context captured when the call started. The state
        /// argument is the InvokeAsyncCompletedEventArgs holding Results, Error, Cancelled and
        /// UserState.
        /// </summary>
        private void OnFlushCacheCompleted(object state) {
            // With no handler attached, the outcome, including any error InvokeAsync captured, is
            // dropped without notice.
            if ((this.FlushCacheCompleted != null)) {
                // The four values are moved into the operation-specific args type, so subscribers
                // get a typed view of the same outcome.
                ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.FlushCacheCompleted(this, new FlushCacheCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload passing null as userState, so the completed args report null as
        /// UserState.
        /// </summary>
        public void FlushCacheAsync(BatchHeader BatchHeader, string Report) {
            this.FlushCacheAsync(BatchHeader, Report, null);
        }
        
        /// <summary>
        /// Event-based entry point that returns at once and reports only through
        /// FlushCacheCompleted. The three delegates are created on the first call and kept in
        /// instance fields, so later calls on this client reuse them instead of allocating new
        /// ones.
        /// </summary>
        public void FlushCacheAsync(BatchHeader BatchHeader, string Report, object userState) {
            if ((this.beginFlushCacheDelegate == null)) {
                this.beginFlushCacheDelegate = new ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginFlushCacheOperation);
            }
            if ((this.endFlushCacheDelegate == null)) {
                this.endFlushCacheDelegate = new ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndFlushCacheOperation);
            }
            if ((this.flushCacheCompletedDelegate == null)) {
                this.flushCacheCompletedDelegate = new global::System.Threading.SendOrPostCallback(this.OnFlushCacheCompleted);
            }
            // The array order here, BatchHeader then Report, is exactly the order
            // BeginFlushCacheOperation reads by index. userState travels separately and returns as
            // UserState on the completed args.
            base.InvokeAsync(this.beginFlushCacheDelegate, new object[] {
                        BatchHeader,
                        Report}, this.endFlushCacheDelegate, this.flushCacheCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards a ListJobsRequest to the channel. This class never sets any field on that
        /// request.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        ListJobsResponse ReportingService2005Soap.ListJobs(ListJobsRequest request) {
            return base.Channel.ListJobs(request);
        }
        
        /// <summary>
        /// Sends an empty ListJobsRequest and splits the response: the Jobs array goes to the out
        /// parameter and ServerInfoHeader is returned. Whatever the response holds in Jobs, null
        /// included, is passed through without a check.
        /// </summary>
        public ServerInfoHeader ListJobs(out Job[] Jobs) {
            ListJobsRequest inValue = new ListJobsRequest();
            ListJobsResponse retVal = ((ReportingService2005Soap)(this)).ListJobs(inValue);
            Jobs = retVal.Jobs;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the channel's asynchronous ListJobs. The returned IAsyncResult is what
        /// EndListJobs needs to finish the call.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.IAsyncResult ReportingService2005Soap.BeginListJobs(ListJobsRequest request, global::System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListJobs(request, callback, asyncState);
        }
        
        /// <summary>
        /// The operation takes no arguments, so this only builds an empty request before starting
        /// the call.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginListJobs(global::System.AsyncCallback callback, object asyncState) {
            ListJobsRequest inValue = new ListJobsRequest();
            return ((ReportingService2005Soap)(this)).BeginListJobs(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the whole ListJobsResponse; the public EndListJobs overload splits it into its
        /// two parts.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        ListJobsResponse ReportingService2005Soap.EndListJobs(global::System.IAsyncResult result) {
            return base.Channel.EndListJobs(result);
        }
        
        /// <summary>
        /// Splits the response the same way as the synchronous ListJobs: Jobs through the out
        /// parameter, ServerInfoHeader as the return value.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndListJobs(global::System.IAsyncResult result, out Job[] Jobs) {
            ListJobsResponse retVal = ((ReportingService2005Soap)(this)).EndListJobs(result);
            Jobs = retVal.Jobs;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// ListJobsAsync passes null as the argument array to InvokeAsync, so this adapter never
        /// touches inValues. Reading an index here would throw NullReferenceException.
        /// </summary>
        private global::System.IAsyncResult BeginListJobsOperation(object[] inValues, global::System.AsyncCallback callback, object asyncState) {
            return this.BeginListJobs(callback, asyncState);
        }
        
        /// <summary>
        /// GetDefaultValueForInitialization yields default(Job[]), which is null. It only gives the
        /// variable a value before the out call below overwrites it.
        /// </summary>
        private object[] EndListJobsOperation(global::System.IAsyncResult result) {
            Job[] Jobs = this.GetDefaultValueForInitialization<Job[]>();
            ServerInfoHeader retVal = this.EndListJobs(result, out Jobs);
            // Results holds Jobs at index 0 and ServerInfoHeader at index 1.
            // ListJobsCompletedEventArgs receives this array as it is, so anything reading Results
            // by position depends on this order.
            return new object[] {
                    Jobs,
                    retVal};
        }
        
        /// <summary>
        /// Raises ListJobsCompleted on the captured context. If nothing is subscribed, the job list
        /// is discarded.
        /// </summary>
        private void OnListJobsCompleted(object state) {
            if ((this.ListJobsCompleted != null)) {
                ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.ListJobsCompleted(this, new ListJobsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts ListJobs with a null userState.
        /// </summary>
        public void ListJobsAsync() {
            this.ListJobsAsync(null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use, then starts the call. The job list arrives
        /// through ListJobsCompleted rather than as a return value.
        /// </summary>
        public void ListJobsAsync(object userState) {
            if ((this.beginListJobsDelegate == null)) {
                this.beginListJobsDelegate = new ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginListJobsOperation);
            }
            if ((this.endListJobsDelegate == null)) {
                this.endListJobsDelegate = new ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndListJobsOperation);
            }
            if ((this.listJobsCompletedDelegate == null)) {
                this.listJobsCompletedDelegate = new global::System.Threading.SendOrPostCallback(this.OnListJobsCompleted);
            }
            // null is passed for the argument array because ListJobs has no inputs, and
            // BeginListJobsOperation ignores that parameter.
            base.InvokeAsync(this.beginListJobsDelegate, null, this.endListJobsDelegate, this.listJobsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the CancelJobRequest through the channel and returns the full response, which
        /// carries both the boolean result and the header.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        CancelJobResponse ReportingService2005Soap.CancelJob(CancelJobRequest request) {
            return base.Channel.CancelJob(request);
        }
        
        /// <summary>
        /// Sends the job identifier and returns ServerInfoHeader. The service's boolean answer
        /// comes back through CancelJobResult exactly as the response carries it, with no
        /// interpretation added here.
        /// </summary>
        public ServerInfoHeader CancelJob(string JobID, out bool CancelJobResult) {
            CancelJobRequest inValue = new CancelJobRequest();
            inValue.JobID = JobID;
            CancelJobResponse retVal = ((ReportingService2005Soap)(this)).CancelJob(inValue);
            CancelJobResult = retVal.CancelJobResult;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the channel's asynchronous CancelJob and returns its IAsyncResult for
        /// EndCancelJob.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.IAsyncResult ReportingService2005Soap.BeginCancelJob(CancelJobRequest request, global::System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCancelJob(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds a request holding only JobID and starts the call. callback and asyncState are
        /// passed to the channel unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginCancelJob(string JobID, global::System.AsyncCallback callback, object asyncState) {
            CancelJobRequest inValue = new CancelJobRequest();
            inValue.JobID = JobID;
            return ((ReportingService2005Soap)(this)).BeginCancelJob(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call and returns the undivided CancelJobResponse.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        CancelJobResponse ReportingService2005Soap.EndCancelJob(global::System.IAsyncResult result) {
            return base.Channel.EndCancelJob(result);
        }
        
        /// <summary>
        /// Divides the response like the synchronous CancelJob: the boolean through the out
        /// parameter, ServerInfoHeader as the return value.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndCancelJob(global::System.IAsyncResult result, out bool CancelJobResult) {
            CancelJobResponse retVal = ((ReportingService2005Soap)(this)).EndCancelJob(result);
            CancelJobResult = retVal.CancelJobResult;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Reads the job identifier from index 0, the only slot CancelJobAsync fills.
        /// </summary>
        private global::System.IAsyncResult BeginCancelJobOperation(object[] inValues, global::System.AsyncCallback callback, object asyncState) {
            string JobID = ((string)(inValues[0]));
            return this.BeginCancelJob(JobID, callback, asyncState);
        }
        
        /// <summary>
        /// The boolean starts as default(bool), false, and is replaced by the out value from
        /// EndCancelJob. If EndCancelJob throws, no array is built and InvokeAsync reports the
        /// exception through Error instead.
        /// </summary>
        private object[] EndCancelJobOperation(global::System.IAsyncResult result) {
            bool CancelJobResult = this.GetDefaultValueForInitialization<bool>();
            ServerInfoHeader retVal = this.EndCancelJob(result, out CancelJobResult);
            // Results[0] is the cancel result as a boxed bool and Results[1] is the
            // ServerInfoHeader.
            return new object[] {
                    CancelJobResult,
                    retVal};
        }
        
        /// <summary>
        /// Raises CancelJobCompleted with the typed args; with no subscriber the cancel outcome is
        /// lost.
        /// </summary>
        private void OnCancelJobCompleted(object state) {
            if ((this.CancelJobCompleted != null)) {
                ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.CancelJobCompleted(this, new CancelJobCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts CancelJob with a null userState.
        /// </summary>
        public void CancelJobAsync(string JobID) {
            this.CancelJobAsync(JobID, null);
        }
        
        /// <summary>
        /// Caches the three CancelJob delegates on first use, so repeated cancellations on one
        /// client share them.
        /// </summary>
        public void CancelJobAsync(string JobID, object userState) {
            if ((this.beginCancelJobDelegate == null)) {
                this.beginCancelJobDelegate = new ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginCancelJobOperation);
            }
            if ((this.endCancelJobDelegate == null)) {
                this.endCancelJobDelegate = new ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndCancelJobOperation);
            }
            if ((this.cancelJobCompletedDelegate == null)) {
                this.cancelJobCompletedDelegate = new global::System.Threading.SendOrPostCallback(this.OnCancelJobCompleted);
            }
            // Wraps the single JobID in a one-element array that BeginCancelJobOperation reads at
            // index 0.
            base.InvokeAsync(this.beginCancelJobDelegate, new object[] {
                        JobID}, this.endCancelJobDelegate, this.cancelJobCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the CreateDataSourceRequest to the channel and returns the full response.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateDataSourceResponse ReportingService2005Soap.CreateDataSource(CreateDataSourceRequest request) {
            return base.Channel.CreateDataSource(request);
        }
        
        /// <summary>
        /// Copies all six arguments unchanged into a CreateDataSourceRequest. Overwrite, Definition
        /// and Properties are sent as given, with no defaults or null checks here, and only
        /// ServerInfoHeader is returned.
        /// </summary>
        public ServerInfoHeader CreateDataSource(BatchHeader BatchHeader, string DataSource, string Parent, bool Overwrite, DataSourceDefinition Definition, Property[] Properties) {
            CreateDataSourceRequest inValue = new CreateDataSourceRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.DataSource = DataSource;
            inValue.Parent = Parent;
            inValue.Overwrite = Overwrite;
            inValue.Definition = Definition;
            inValue.Properties = Properties;
            // Any fault from the service surfaces as an exception from this channel call, before
            // ServerInfoHeader is read.
            return ((ReportingService2005Soap)(this)).CreateDataSource(inValue).ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the channel's asynchronous CreateDataSource and returns its IAsyncResult for
        /// EndCreateDataSource.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.IAsyncResult ReportingService2005Soap.BeginCreateDataSource(CreateDataSourceRequest request, global::System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateDataSource(request, callback, asyncState);
        }
        
        /// <summary>
        /// Fills the same six request fields as the synchronous overload, then starts the call
        /// through the interface member.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginCreateDataSource(BatchHeader BatchHeader, string DataSource, string Parent, bool Overwrite, DataSourceDefinition Definition, Property[] Properties, global::System.AsyncCallback callback, object asyncState) {
            CreateDataSourceRequest inValue = new CreateDataSourceRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.DataSource = DataSource;
            inValue.Parent = Parent;
            inValue.Overwrite = Overwrite;
            inValue.Definition = Definition;
            inValue.Properties = Properties;
            return ((ReportingService2005Soap)(this)).BeginCreateDataSource(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call and returns the whole CreateDataSourceResponse.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateDataSourceResponse ReportingService2005Soap.EndCreateDataSource(global::System.IAsyncResult result) {
            return base.Channel.EndCreateDataSource(result);
        }
        
        /// <summary>
        /// Keeps only ServerInfoHeader from the completed response.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndCreateDataSource(global::System.IAsyncResult result) {
            return ((ReportingService2005Soap)(this)).EndCreateDataSource(result).ServerInfoHeader;
        }
        
        /// <summary>
        /// Unpacks the six-slot array in the order CreateDataSourceAsync built it. Overwrite at
        /// index 3 is unboxed with a bool cast, which throws NullReferenceException if that slot is
        /// null and InvalidCastException if it holds another type. The reference-type slots accept
        /// null.
        /// </summary>
        private global::System.IAsyncResult BeginCreateDataSourceOperation(object[] inValues, global::System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string DataSource = ((string)(inValues[1]));
            string Parent = ((string)(inValues[2]));
            bool Overwrite = ((bool)(inValues[3]));
            DataSourceDefinition Definition = ((DataSourceDefinition)(inValues[4]));
            Property[] Properties = ((Property[])(inValues[5]));
            return this.BeginCreateDataSource(BatchHeader, DataSource, Parent, Overwrite, Definition, Properties, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the header in a one-element Results array for the completed args.
        /// </summary>
        private object[] EndCreateDataSourceOperation(global::System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndCreateDataSource(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises CreateDataSourceCompleted; failures reach subscribers only through the Error
        /// value of these args.
        /// </summary>
        private void OnCreateDataSourceCompleted(object state) {
            if ((this.CreateDataSourceCompleted != null)) {
                ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateDataSourceCompleted(this, new CreateDataSourceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts CreateDataSource with a null userState.
        /// </summary>
        public void CreateDataSourceAsync(BatchHeader BatchHeader, string DataSource, string Parent, bool Overwrite, DataSourceDefinition Definition, Property[] Properties) {
            this.CreateDataSourceAsync(BatchHeader, DataSource, Parent, Overwrite, Definition, Properties, null);
        }
        
        /// <summary>
        /// Caches the three CreateDataSource delegates on first use, then hands the packed
        /// arguments to InvokeAsync.
        /// </summary>
        public void CreateDataSourceAsync(BatchHeader BatchHeader, string DataSource, string Parent, bool Overwrite, DataSourceDefinition Definition, Property[] Properties, object userState) {
            if ((this.beginCreateDataSourceDelegate == null)) {
                this.beginCreateDataSourceDelegate = new ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginCreateDataSourceOperation);
            }
            if ((this.endCreateDataSourceDelegate == null)) {
                this.endCreateDataSourceDelegate = new ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndCreateDataSourceOperation);
            }
            if ((this.createDataSourceCompletedDelegate == null)) {
                this.createDataSourceCompletedDelegate = new global::System.Threading.SendOrPostCallback(this.OnCreateDataSourceCompleted);
            }
            // Slot layout: BatchHeader 0, DataSource 1, Parent 2, Overwrite 3 (boxed), Definition
            // 4, Properties 5. This must match the casts in BeginCreateDataSourceOperation.
            base.InvokeAsync(this.beginCreateDataSourceDelegate, new object[] {
                        BatchHeader,
                        DataSource,
                        Parent,
                        Overwrite,
                        Definition,
                        Properties}, this.endCreateDataSourceDelegate, this.createDataSourceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the GetDataSourceContentsRequest to the channel; the response carries both the
        /// definition and the header.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDataSourceContentsResponse ReportingService2005Soap.GetDataSourceContents(GetDataSourceContentsRequest request) {
            return base.Channel.GetDataSourceContents(request);
        }
        
        /// <summary>
        /// Requests one data source by its string argument. The definition from the response comes
        /// back through Definition, and ServerInfoHeader is the return value.
        /// </summary>
        public ServerInfoHeader GetDataSourceContents(string DataSource, out DataSourceDefinition Definition) {
            GetDataSourceContentsRequest inValue = new GetDataSourceContentsRequest();
            inValue.DataSource = DataSource;
            GetDataSourceContentsResponse retVal = ((ReportingService2005Soap)(this)).GetDataSourceContents(inValue);
            Definition = retVal.Definition;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the channel's asynchronous GetDataSourceContents and returns its IAsyncResult.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.IAsyncResult ReportingService2005Soap.BeginGetDataSourceContents(GetDataSourceContentsRequest request, global::System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDataSourceContents(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds a request holding only DataSource and starts the call.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginGetDataSourceContents(string DataSource, global::System.AsyncCallback callback, object asyncState) {
            GetDataSourceContentsRequest inValue = new GetDataSourceContentsRequest();
            inValue.DataSource = DataSource;
            return ((ReportingService2005Soap)(this)).BeginGetDataSourceContents(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call and returns the undivided response.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDataSourceContentsResponse ReportingService2005Soap.EndGetDataSourceContents(global::System.IAsyncResult result) {
            return base.Channel.EndGetDataSourceContents(result);
        }
        
        /// <summary>
        /// Divides the response like the synchronous overload: Definition through the out
        /// parameter, ServerInfoHeader as the return value.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetDataSourceContents(global::System.IAsyncResult result, out DataSourceDefinition Definition) {
            GetDataSourceContentsResponse retVal = ((ReportingService2005Soap)(this)).EndGetDataSourceContents(result);
            Definition = retVal.Definition;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Index 0 holds the data source string placed there by GetDataSourceContentsAsync.
        /// </summary>
        private global::System.IAsyncResult BeginGetDataSourceContentsOperation(object[] inValues, global::System.AsyncCallback callback, object asyncState) {
            string DataSource = ((string)(inValues[0]));
            return this.BeginGetDataSourceContents(DataSource, callback, asyncState);
        }
        
        /// <summary>
        /// Definition starts as default, which is null for this reference type, and is overwritten
        /// by EndGetDataSourceContents. The resulting array is Definition at 0 and ServerInfoHeader
        /// at 1.
        /// </summary>
        private object[] EndGetDataSourceContentsOperation(global::System.IAsyncResult result) {
            DataSourceDefinition Definition = this.GetDefaultValueForInitialization<DataSourceDefinition>();
            ServerInfoHeader retVal = this.EndGetDataSourceContents(result, out Definition);
            return new object[] {
                    Definition,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetDataSourceContentsCompleted; without a subscriber the fetched definition is
        /// discarded.
        /// </summary>
        private void OnGetDataSourceContentsCompleted(object state) {
            if ((this.GetDataSourceContentsCompleted != null)) {
                ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDataSourceContentsCompleted(this, new GetDataSourceContentsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts GetDataSourceContents with a null userState.
        /// </summary>
        public void GetDataSourceContentsAsync(string DataSource) {
            this.GetDataSourceContentsAsync(DataSource, null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use and starts the event-based call.
        /// </summary>
        public void GetDataSourceContentsAsync(string DataSource, object userState) {
            if ((this.beginGetDataSourceContentsDelegate == null)) {
                this.beginGetDataSourceContentsDelegate = new ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginGetDataSourceContentsOperation);
            }
            if ((this.endGetDataSourceContentsDelegate == null)) {
                this.endGetDataSourceContentsDelegate = new ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndGetDataSourceContentsOperation);
            }
            if ((this.getDataSourceContentsCompletedDelegate == null)) {
                this.getDataSourceContentsCompletedDelegate = new global::System.Threading.SendOrPostCallback(this.OnGetDataSourceContentsCompleted);
            }
            // A one-element array holding DataSource, read back at index 0 by the Begin adapter.
            base.InvokeAsync(this.beginGetDataSourceContentsDelegate, new object[] {
                        DataSource}, this.endGetDataSourceContentsDelegate, this.getDataSourceContentsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the SetDataSourceContentsRequest to the channel and returns the full response.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        SetDataSourceContentsResponse ReportingService2005Soap.SetDataSourceContents(SetDataSourceContentsRequest request) {
            return base.Channel.SetDataSourceContents(request);
        }
        
        /// <summary>
        /// Sends the new definition for the named data source and returns ServerInfoHeader. Unlike
        /// GetDataSourceContents there is no out value; only the header is read from the response.
        /// </summary>
        public ServerInfoHeader SetDataSourceContents(BatchHeader BatchHeader, string DataSource, DataSourceDefinition Definition) {
            SetDataSourceContentsRequest inValue = new SetDataSourceContentsRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.DataSource = DataSource;
            inValue.Definition = Definition;
            return ((ReportingService2005Soap)(this)).SetDataSourceContents(inValue).ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the channel's asynchronous SetDataSourceContents and returns its IAsyncResult.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.IAsyncResult ReportingService2005Soap.BeginSetDataSourceContents(SetDataSourceContentsRequest request, global::System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetDataSourceContents(request, callback, asyncState);
        }
        
        /// <summary>
        /// Fills BatchHeader, DataSource and Definition, then starts the call through the interface
        /// member.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginSetDataSourceContents(BatchHeader BatchHeader, string DataSource, DataSourceDefinition Definition, global::System.AsyncCallback callback, object asyncState) {
            SetDataSourceContentsRequest inValue = new SetDataSourceContentsRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.DataSource = DataSource;
            inValue.Definition = Definition;
            return ((ReportingService2005Soap)(this)).BeginSetDataSourceContents(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call and returns the whole response.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        SetDataSourceContentsResponse ReportingService2005Soap.EndSetDataSourceContents(global::System.IAsyncResult result) {
            return base.Channel.EndSetDataSourceContents(result);
        }
        
        /// <summary>
        /// Keeps only ServerInfoHeader from the completed response.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndSetDataSourceContents(global::System.IAsyncResult result) {
            return ((ReportingService2005Soap)(this)).EndSetDataSourceContents(result).ServerInfoHeader;
        }
        
        /// <summary>
        /// Reads three slots, BatchHeader 0, DataSource 1 and Definition 2, matching the array from
        /// SetDataSourceContentsAsync. A wrong non-null type in any slot throws
        /// InvalidCastException.
        /// </summary>
        private global::System.IAsyncResult BeginSetDataSourceContentsOperation(object[] inValues, global::System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string DataSource = ((string)(inValues[1]));
            DataSourceDefinition Definition = ((DataSourceDefinition)(inValues[2]));
            return this.BeginSetDataSourceContents(BatchHeader, DataSource, Definition, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the header as a one-element Results array.
        /// </summary>
        private object[] EndSetDataSourceContentsOperation(global::System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndSetDataSourceContents(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises SetDataSourceContentsCompleted with the typed args if anything is subscribed.
        /// </summary>
        private void OnSetDataSourceContentsCompleted(object state) {
            if ((this.SetDataSourceContentsCompleted != null)) {
                ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.SetDataSourceContentsCompleted(this, new SetDataSourceContentsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts SetDataSourceContents with a null userState.
        /// </summary>
        public void SetDataSourceContentsAsync(BatchHeader BatchHeader, string DataSource, DataSourceDefinition Definition) {
            this.SetDataSourceContentsAsync(BatchHeader, DataSource, Definition, null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use, then packs the three arguments for InvokeAsync.
        /// </summary>
        public void SetDataSourceContentsAsync(BatchHeader BatchHeader, string DataSource, DataSourceDefinition Definition, object userState) {
            if ((this.beginSetDataSourceContentsDelegate == null)) {
                this.beginSetDataSourceContentsDelegate = new ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginSetDataSourceContentsOperation);
            }
            if ((this.endSetDataSourceContentsDelegate == null)) {
                this.endSetDataSourceContentsDelegate = new ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndSetDataSourceContentsOperation);
            }
            if ((this.setDataSourceContentsCompletedDelegate == null)) {
                this.setDataSourceContentsCompletedDelegate = new global::System.Threading.SendOrPostCallback(this.OnSetDataSourceContentsCompleted);
            }
            // Order BatchHeader, DataSource, Definition, which the Begin adapter reads by index.
            base.InvokeAsync(this.beginSetDataSourceContentsDelegate, new object[] {
                        BatchHeader,
                        DataSource,
                        Definition}, this.endSetDataSourceContentsDelegate, this.setDataSourceContentsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the EnableDataSourceRequest to the channel and returns the full response.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        EnableDataSourceResponse ReportingService2005Soap.EnableDataSource(EnableDataSourceRequest request) {
            return base.Channel.EnableDataSource(request);
        }
        
        /// <summary>
        /// Enable and Disable below have the same shape: BatchHeader and data source name in,
        /// ServerInfoHeader out.
        /// </summary>
        public ServerInfoHeader EnableDataSource(BatchHeader BatchHeader, string DataSource) {
            EnableDataSourceRequest inValue = new EnableDataSourceRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.DataSource = DataSource;
            return ((ReportingService2005Soap)(this)).EnableDataSource(inValue).ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the channel's asynchronous EnableDataSource and returns its IAsyncResult.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.IAsyncResult ReportingService2005Soap.BeginEnableDataSource(EnableDataSourceRequest request, global::System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEnableDataSource(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the two-field request and starts the call; callback and asyncState pass through
        /// unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginEnableDataSource(BatchHeader BatchHeader, string DataSource, global::System.AsyncCallback callback, object asyncState) {
            EnableDataSourceRequest inValue = new EnableDataSourceRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.DataSource = DataSource;
            return ((ReportingService2005Soap)(this)).BeginEnableDataSource(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call and returns the whole response.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        EnableDataSourceResponse ReportingService2005Soap.EndEnableDataSource(global::System.IAsyncResult result) {
            return base.Channel.EndEnableDataSource(result);
        }
        
        /// <summary>
        /// Keeps only ServerInfoHeader from the completed response.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndEnableDataSource(global::System.IAsyncResult result) {
            return ((ReportingService2005Soap)(this)).EndEnableDataSource(result).ServerInfoHeader;
        }
        
        /// <summary>
        /// Reads BatchHeader at index 0 and the data source string at index 1, as
        /// EnableDataSourceAsync packs them.
        /// </summary>
        private global::System.IAsyncResult BeginEnableDataSourceOperation(object[] inValues, global::System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string DataSource = ((string)(inValues[1]));
            return this.BeginEnableDataSource(BatchHeader, DataSource, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the header as a one-element Results array.
        /// </summary>
        private object[] EndEnableDataSourceOperation(global::System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndEnableDataSource(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises EnableDataSourceCompleted if anything is subscribed; otherwise the outcome is
        /// dropped.
        /// </summary>
        private void OnEnableDataSourceCompleted(object state) {
            if ((this.EnableDataSourceCompleted != null)) {
                ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.EnableDataSourceCompleted(this, new EnableDataSourceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts EnableDataSource with a null userState.
        /// </summary>
        public void EnableDataSourceAsync(BatchHeader BatchHeader, string DataSource) {
            this.EnableDataSourceAsync(BatchHeader, DataSource, null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use and starts the event-based call.
        /// </summary>
        public void EnableDataSourceAsync(BatchHeader BatchHeader, string DataSource, object userState) {
            if ((this.beginEnableDataSourceDelegate == null)) {
                this.beginEnableDataSourceDelegate = new ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginEnableDataSourceOperation);
            }
            if ((this.endEnableDataSourceDelegate == null)) {
                this.endEnableDataSourceDelegate = new ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndEnableDataSourceOperation);
            }
            if ((this.enableDataSourceCompletedDelegate == null)) {
                this.enableDataSourceCompletedDelegate = new global::System.Threading.SendOrPostCallback(this.OnEnableDataSourceCompleted);
            }
            // Two slots, BatchHeader then DataSource, in the order BeginEnableDataSourceOperation
            // expects.
            base.InvokeAsync(this.beginEnableDataSourceDelegate, new object[] {
                        BatchHeader,
                        DataSource}, this.endEnableDataSourceDelegate, this.enableDataSourceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the DisableDataSourceRequest to the channel and returns the full response.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        DisableDataSourceResponse ReportingService2005Soap.DisableDataSource(DisableDataSourceRequest request) {
            return base.Channel.DisableDataSource(request);
        }
        
        /// <summary>
        /// Counterpart of EnableDataSource: the same two inputs go into a DisableDataSourceRequest,
        /// and ServerInfoHeader is returned.
        /// </summary>
        public ServerInfoHeader DisableDataSource(BatchHeader BatchHeader, string DataSource) {
            DisableDataSourceRequest inValue = new DisableDataSourceRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.DataSource = DataSource;
            return ((ReportingService2005Soap)(this)).DisableDataSource(inValue).ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the channel's asynchronous DisableDataSource and returns its IAsyncResult.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.IAsyncResult ReportingService2005Soap.BeginDisableDataSource(DisableDataSourceRequest request, global::System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDisableDataSource(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the two-field request and starts the call through the interface member.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginDisableDataSource(BatchHeader BatchHeader, string DataSource, global::System.AsyncCallback callback, object asyncState) {
            DisableDataSourceRequest inValue = new DisableDataSourceRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.DataSource = DataSource;
            return ((ReportingService2005Soap)(this)).BeginDisableDataSource(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call and returns the whole response.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        DisableDataSourceResponse ReportingService2005Soap.EndDisableDataSource(global::System.IAsyncResult result) {
            return base.Channel.EndDisableDataSource(result);
        }
        
        /// <summary>
        /// Keeps only ServerInfoHeader from the completed response.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndDisableDataSource(global::System.IAsyncResult result) {
            return ((ReportingService2005Soap)(this)).EndDisableDataSource(result).ServerInfoHeader;
        }
        
        /// <summary>
        /// Reads BatchHeader at index 0 and the data source string at index 1, as
        /// DisableDataSourceAsync packs them.
        /// </summary>
        private global::System.IAsyncResult BeginDisableDataSourceOperation(object[] inValues, global::System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string DataSource = ((string)(inValues[1]));
            return this.BeginDisableDataSource(BatchHeader, DataSource, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the header as a one-element Results array.
        /// </summary>
        private object[] EndDisableDataSourceOperation(global::System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndDisableDataSource(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises DisableDataSourceCompleted if anything is subscribed.
        /// </summary>
        private void OnDisableDataSourceCompleted(object state) {
            if ((this.DisableDataSourceCompleted != null)) {
                ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.DisableDataSourceCompleted(this, new DisableDataSourceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts DisableDataSource with a null userState.
        /// </summary>
        public void DisableDataSourceAsync(BatchHeader BatchHeader, string DataSource) {
            this.DisableDataSourceAsync(BatchHeader, DataSource, null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use; the delegate fields are separate from the
        /// Enable ones, so each operation keeps its own set.
        /// </summary>
        public void DisableDataSourceAsync(BatchHeader BatchHeader, string DataSource, object userState) {
            if ((this.beginDisableDataSourceDelegate == null)) {
                this.beginDisableDataSourceDelegate = new ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginDisableDataSourceOperation);
            }
            if ((this.endDisableDataSourceDelegate == null)) {
                this.endDisableDataSourceDelegate = new ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndDisableDataSourceOperation);
            }
            if ((this.disableDataSourceCompletedDelegate == null)) {
                this.disableDataSourceCompletedDelegate = new global::System.Threading.SendOrPostCallback(this.OnDisableDataSourceCompleted);
            }
            // Two slots, BatchHeader then DataSource, matching BeginDisableDataSourceOperation.
            base.InvokeAsync(this.beginDisableDataSourceDelegate, new object[] {
                        BatchHeader,
                        DataSource}, this.endDisableDataSourceDelegate, this.disableDataSourceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the SetItemDataSourcesRequest to the channel and returns the full response.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        SetItemDataSourcesResponse ReportingService2005Soap.SetItemDataSources(SetItemDataSourcesRequest request) {
            return base.Channel.SetItemDataSources(request);
        }
        
        /// <summary>
        /// Sends the item path together with its DataSource array and returns ServerInfoHeader. The
        /// array is placed in the request as given.
        /// </summary>
        public ServerInfoHeader SetItemDataSources(BatchHeader BatchHeader, string Item, DataSource[] DataSources) {
            SetItemDataSourcesRequest inValue = new SetItemDataSourcesRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Item = Item;
            inValue.DataSources = DataSources;
            return ((ReportingService2005Soap)(this)).SetItemDataSources(inValue).ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the channel's asynchronous SetItemDataSources and returns its IAsyncResult
        /// unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.IAsyncResult ReportingService2005Soap.BeginSetItemDataSources(SetItemDataSourcesRequest request, global::System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetItemDataSources(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the same three-field request as the synchronous overload and starts the call
        /// through the interface member. callback and asyncState reach the channel untouched, so
        /// the callback receives the channel's own IAsyncResult.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginSetItemDataSources(BatchHeader BatchHeader, string Item, DataSource[] DataSources, global::System.AsyncCallback callback, object asyncState) {
            SetItemDataSourcesRequest inValue = new SetItemDataSourcesRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Item = Item;
            inValue.DataSources = DataSources;
            return ((ReportingService2005Soap)(this)).BeginSetItemDataSources(inValue, callback, asyncState);
        }
    }
}
