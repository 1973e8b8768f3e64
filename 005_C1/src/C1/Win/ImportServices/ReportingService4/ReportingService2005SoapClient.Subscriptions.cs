/*
 * Wraps the report server's schedule and subscription SOAP operations in three calling styles that
 * reach the service through base.Channel: blocking calls, Begin/End pairs and event-based XxxAsync
 * methods. Public wrappers pack their loose arguments into a request message, call the explicit
 * ReportingService2005Soap member through a cast of this, and unpack the response into a returned
 * ServerInfoHeader plus any out value. For the event style, ClientBase.InvokeAsync is handed three
 * delegates per operation: an OnBegin method that unpacks an object[] of arguments and calls the
 * Begin overload, an OnEnd method that calls the End overload and packs its results into an
 * object[], and an OnCompleted method that raises the matching Completed event. Those delegates
 * are cached in per-operation fields on the client instance, and the object[] layouts are the only
 * link between the Async, OnBegin and OnEnd methods of one operation.
 */
namespace C1.Win.ImportServices.ReportingService4 {
    using System;
    
    
    public partial class ReportingService2005SoapClient : System.ServiceModel.ClientBase<ReportingService2005Soap>, ReportingService2005Soap {
        
        /// <summary>
        /// Completes a call started by BeginListScheduledReports and must be given the IAsyncResult
        /// that call returned. The cast reaches the explicit interface member, which ends the
        /// channel call and yields the whole response; the reports array leaves through Reports and
        /// the header is the return value. EditorBrowsable Advanced only hides the member from
        /// IntelliSense unless advanced members are shown; it has no runtime effect.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndListScheduledReports(System.IAsyncResult result, out CatalogItem[] Reports) {
            ListScheduledReportsResponse retVal = ((ReportingService2005Soap)(this)).EndListScheduledReports(result);
            Reports = retVal.Reports;
            return retVal.ServerInfoHeader;
        }


        /// <summary>
        /// Begin step run by InvokeAsync. inValues is the array built in ListScheduledReportsAsync,
        /// so index 0 holds the schedule ID; a null there casts to null without error and is passed
        /// on unchanged.
        /// </summary>
        private System.IAsyncResult OnBeginListScheduledReports(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string inValue_ScheduleID = ((string)(inValues[0]));
            return this.BeginListScheduledReports(inValue_ScheduleID, callback, asyncState);
        }
        
        /// <summary>
        /// End step run by InvokeAsync. GetDefaultValueForInitialization yields default(T), null
        /// for this array, only so the out variable is definitely assigned before the End call
        /// overwrites it. Results[0] is the reports array and Results[1] the header, so any reader
        /// of the completed results must index them in that order.
        /// </summary>
        private object[] OnEndListScheduledReports(System.IAsyncResult result) {
            CatalogItem[] outValue_Reports = this.GetDefaultValueForInitialization<CatalogItem[]>();
            ServerInfoHeader _ = this.EndListScheduledReports(result, out outValue_Reports);
            return new object[] {
                    outValue_Reports,
                    _};
        }
        
        /// <summary>
        /// Completion step that InvokeAsync posts through the SendOrPostCallback once the operation
        /// ends, on the synchronization context captured when the Async method was called, so a UI
        /// handler can run on its UI thread. state is the InvokeAsyncCompletedEventArgs built by
        /// InvokeAsync; its Results, Error, Cancelled flag and UserState go into the typed event
        /// args. With no handler attached, the outcome, error included, is silently dropped.
        /// </summary>
        private void OnListScheduledReportsCompleted(object state) {
            if ((this.ListScheduledReportsCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.ListScheduledReportsCompleted(this, new ListScheduledReportsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so handlers cannot use UserState to tell apart two of these
        /// calls running at once.
        /// </summary>
        public void ListScheduledReportsAsync(string ScheduleID) {
            this.ListScheduledReportsAsync(ScheduleID, null);
        }
        
        /// <summary>
        /// Event-based form of ListScheduledReports; the method returns at once and the outcome
        /// arrives through ListScheduledReportsCompleted. The three delegates are created on first
        /// use and kept in fields, so later calls reuse the same instances instead of allocating
        /// new ones. Exceptions raised while ending the call are reported through the event args'
        /// Error rather than thrown from here.
        /// </summary>
        public void ListScheduledReportsAsync(string ScheduleID, object userState) {
            if ((this.listScheduledReportsBeginDelegate == null)) {
                this.listScheduledReportsBeginDelegate = new BeginOperationDelegate(this.OnBeginListScheduledReports);
            }
            if ((this.listScheduledReportsEndDelegate == null)) {
                this.listScheduledReportsEndDelegate = new EndOperationDelegate(this.OnEndListScheduledReports);
            }
            if ((this.listScheduledReportsCompletedDelegate == null)) {
                this.listScheduledReportsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListScheduledReportsCompleted);
            }
            // This one-element array is the contract with OnBeginListScheduledReports, which reads
            // ScheduleID from index 0; changing its shape here without changing that method breaks
            // the cast there.
            base.InvokeAsync(this.listScheduledReportsBeginDelegate, new object[] {
                        ScheduleID}, this.listScheduledReportsEndDelegate, this.listScheduledReportsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Message-contract form of the operation: forwards the request unchanged to the channel
        /// ClientBase manages and returns the raw response. As an explicit implementation it is
        /// reachable only through a ReportingService2005Soap reference, which is why the public
        /// wrappers cast this.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListSchedulesResponse ReportingService2005Soap.ListSchedules(ListSchedulesRequest request) {
            return base.Channel.ListSchedules(request);
        }

        /// <summary>
        /// Blocking call. The operation takes no inputs, so an empty request object is sent; the
        /// schedules come back through the out parameter and the header is returned.
        /// </summary>
        public ServerInfoHeader ListSchedules(out Schedule[] Schedules) {
            ListSchedulesRequest inValue = new ListSchedulesRequest();
            // No instance member takes a ListSchedulesRequest, so without the cast this call would
            // not resolve; the cast selects the explicit member above.
            ListSchedulesResponse retVal = ((ReportingService2005Soap)(this)).ListSchedules(inValue);
            Schedules = retVal.Schedules;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the operation on the channel; callback runs when it finishes, and asyncState
        /// travels with the returned IAsyncResult as its AsyncState.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginListSchedules(ListSchedulesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListSchedules(request, callback, asyncState);
        }
        
        /// <summary>
        /// Parameterless Begin form: builds the empty request and starts it. The returned
        /// IAsyncResult must later be passed to EndListSchedules to collect the schedules.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginListSchedules(System.AsyncCallback callback, object asyncState) {
            ListSchedulesRequest inValue = new ListSchedulesRequest();
            return ((ReportingService2005Soap)(this)).BeginListSchedules(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the channel call started by the explicit Begin member and returns the raw response
        /// for the public End overload to unpack.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListSchedulesResponse ReportingService2005Soap.EndListSchedules(System.IAsyncResult result) {
            return base.Channel.EndListSchedules(result);
        }

        /// <summary>
        /// Ends a call from BeginListSchedules; the schedules leave through the out parameter and
        /// the header is returned.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndListSchedules(System.IAsyncResult result, out Schedule[] Schedules) {
            ListSchedulesResponse retVal = ((ReportingService2005Soap)(this)).EndListSchedules(result);
            Schedules = retVal.Schedules;
            return retVal.ServerInfoHeader;
        }


        /// <summary>
        /// inValues is never read here, which matters because ListSchedulesAsync passes null for
        /// it; indexing it would throw a NullReferenceException.
        /// </summary>
        private System.IAsyncResult OnBeginListSchedules(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginListSchedules(callback, asyncState);
        }
        
        /// <summary>
        /// Results[0] is the schedule array and Results[1] the header; the default value only
        /// satisfies definite assignment before the out call fills it.
        /// </summary>
        private object[] OnEndListSchedules(System.IAsyncResult result) {
            Schedule[] outValue_Schedules = this.GetDefaultValueForInitialization<Schedule[]>();
            ServerInfoHeader _ = this.EndListSchedules(result, out outValue_Schedules);
            return new object[] {
                    outValue_Schedules,
                    _};
        }
        
        /// <summary>
        /// Raises ListSchedulesCompleted with the results, error, cancel flag and user state taken
        /// from the InvokeAsync completion args; nothing is raised when no handler is attached.
        /// </summary>
        private void OnListSchedulesCompleted(object state) {
            if ((this.ListSchedulesCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.ListSchedulesCompleted(this, new ListSchedulesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the call with a null userState, so handlers get null in UserState.
        /// </summary>
        public void ListSchedulesAsync() {
            this.ListSchedulesAsync(null);
        }
        
        /// <summary>
        /// Event-based form of ListSchedules. The delegates are built once and cached in their
        /// fields; InvokeAsync then runs the begin delegate, the end delegate when the call
        /// finishes, and posts the completion callback that raises ListSchedulesCompleted.
        /// </summary>
        public void ListSchedulesAsync(object userState) {
            if ((this.listSchedulesBeginDelegate == null)) {
                this.listSchedulesBeginDelegate = new BeginOperationDelegate(this.OnBeginListSchedules);
            }
            if ((this.listSchedulesEndDelegate == null)) {
                this.listSchedulesEndDelegate = new EndOperationDelegate(this.OnEndListSchedules);
            }
            if ((this.listSchedulesCompletedDelegate == null)) {
                this.listSchedulesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListSchedulesCompleted);
            }
            // null is passed as the argument array because the operation has no input;
            // OnBeginListSchedules ignores it.
            base.InvokeAsync(this.listSchedulesBeginDelegate, null, this.listSchedulesEndDelegate, this.listSchedulesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the pause request unchanged to the channel and returns the raw response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PauseScheduleResponse ReportingService2005Soap.PauseSchedule(PauseScheduleRequest request) {
            return base.Channel.PauseSchedule(request);
        }

        /// <summary>
        /// Blocking pause of the schedule named by ScheduleID. BatchHeader is placed in the request
        /// as given, null included, and no argument is checked here; the response carries nothing
        /// but the returned header.
        /// </summary>
        public ServerInfoHeader PauseSchedule(BatchHeader BatchHeader, string ScheduleID) {
            PauseScheduleRequest inValue = new PauseScheduleRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.ScheduleID = ScheduleID;
            PauseScheduleResponse retVal = ((ReportingService2005Soap)(this)).PauseSchedule(inValue);
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the pause on the channel; callback and asyncState are handed straight through.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginPauseSchedule(PauseScheduleRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPauseSchedule(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the same request as the blocking PauseSchedule and starts it; finish with
        /// EndPauseSchedule using the returned IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPauseSchedule(BatchHeader BatchHeader, string ScheduleID, System.AsyncCallback callback, object asyncState) {
            PauseScheduleRequest inValue = new PauseScheduleRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.ScheduleID = ScheduleID;
            return ((ReportingService2005Soap)(this)).BeginPauseSchedule(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the channel call and returns the raw response for EndPauseSchedule to unpack.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PauseScheduleResponse ReportingService2005Soap.EndPauseSchedule(System.IAsyncResult result) {
            return base.Channel.EndPauseSchedule(result);
        }

        /// <summary>
        /// Shares its parameter list with the interface's EndPauseSchedule and differs only in
        /// return type, so the cast is what reaches the explicit member; written as
        /// this.EndPauseSchedule(result) it would call itself and recurse until the stack
        /// overflows.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndPauseSchedule(System.IAsyncResult result) {
            PauseScheduleResponse retVal = ((ReportingService2005Soap)(this)).EndPauseSchedule(result);
            return retVal.ServerInfoHeader;
        }


        /// <summary>
        /// Index 0 must be the BatchHeader and index 1 the schedule ID, matching the array built in
        /// PauseScheduleAsync; a value of the wrong type in either slot throws
        /// InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginPauseSchedule(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader inValue_BatchHeader = ((BatchHeader)(inValues[0]));
            string inValue_ScheduleID = ((string)(inValues[1]));
            return this.BeginPauseSchedule(inValue_BatchHeader, inValue_ScheduleID, callback, asyncState);
        }
        
        /// <summary>
        /// The operation returns only a header, so the results array has a single element, the
        /// header at index 0.
        /// </summary>
        private object[] OnEndPauseSchedule(System.IAsyncResult result) {
            ServerInfoHeader _ = this.EndPauseSchedule(result);
            return new object[] {
                    _};
        }
        
        /// <summary>
        /// Raises PauseScheduleCompleted from the posted InvokeAsync args; with no handler attached
        /// the outcome is discarded.
        /// </summary>
        private void OnPauseScheduleCompleted(object state) {
            if ((this.PauseScheduleCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.PauseScheduleCompleted(this, new PauseScheduleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the pause with a null userState.
        /// </summary>
        public void PauseScheduleAsync(BatchHeader BatchHeader, string ScheduleID) {
            this.PauseScheduleAsync(BatchHeader, ScheduleID, null);
        }
        
        /// <summary>
        /// Event-based pause. Delegates are created once and reused from their fields, then
        /// InvokeAsync drives begin, end and the posted completion.
        /// </summary>
        public void PauseScheduleAsync(BatchHeader BatchHeader, string ScheduleID, object userState) {
            if ((this.pauseScheduleBeginDelegate == null)) {
                this.pauseScheduleBeginDelegate = new BeginOperationDelegate(this.OnBeginPauseSchedule);
            }
            if ((this.pauseScheduleEndDelegate == null)) {
                this.pauseScheduleEndDelegate = new EndOperationDelegate(this.OnEndPauseSchedule);
            }
            if ((this.pauseScheduleCompletedDelegate == null)) {
                this.pauseScheduleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPauseScheduleCompleted);
            }
            // Order here must stay BatchHeader then ScheduleID, the layout OnBeginPauseSchedule
            // reads.
            base.InvokeAsync(this.pauseScheduleBeginDelegate, new object[] {
                        BatchHeader,
                        ScheduleID}, this.pauseScheduleEndDelegate, this.pauseScheduleCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the resume request unchanged to the channel and returns the raw response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ResumeScheduleResponse ReportingService2005Soap.ResumeSchedule(ResumeScheduleRequest request) {
            return base.Channel.ResumeSchedule(request);
        }

        /// <summary>
        /// Blocking resume of the schedule named by ScheduleID, built the same way as
        /// PauseSchedule; only the header comes back.
        /// </summary>
        public ServerInfoHeader ResumeSchedule(BatchHeader BatchHeader, string ScheduleID) {
            ResumeScheduleRequest inValue = new ResumeScheduleRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.ScheduleID = ScheduleID;
            ResumeScheduleResponse retVal = ((ReportingService2005Soap)(this)).ResumeSchedule(inValue);
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the resume on the channel, passing callback and asyncState straight through.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginResumeSchedule(ResumeScheduleRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResumeSchedule(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the resume request and starts it; finish with EndResumeSchedule.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginResumeSchedule(BatchHeader BatchHeader, string ScheduleID, System.AsyncCallback callback, object asyncState) {
            ResumeScheduleRequest inValue = new ResumeScheduleRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.ScheduleID = ScheduleID;
            return ((ReportingService2005Soap)(this)).BeginResumeSchedule(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the channel call and returns the raw response for EndResumeSchedule to unpack.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ResumeScheduleResponse ReportingService2005Soap.EndResumeSchedule(System.IAsyncResult result) {
            return base.Channel.EndResumeSchedule(result);
        }

        /// <summary>
        /// As with EndPauseSchedule, the signature matches the interface member except for return
        /// type, so dropping the cast would make this method call itself.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndResumeSchedule(System.IAsyncResult result) {
            ResumeScheduleResponse retVal = ((ReportingService2005Soap)(this)).EndResumeSchedule(result);
            return retVal.ServerInfoHeader;
        }


        /// <summary>
        /// Reads BatchHeader from index 0 and the schedule ID from index 1, the order
        /// ResumeScheduleAsync packs them.
        /// </summary>
        private System.IAsyncResult OnBeginResumeSchedule(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader inValue_BatchHeader = ((BatchHeader)(inValues[0]));
            string inValue_ScheduleID = ((string)(inValues[1]));
            return this.BeginResumeSchedule(inValue_BatchHeader, inValue_ScheduleID, callback, asyncState);
        }
        
        /// <summary>
        /// Single-element results: the header at index 0.
        /// </summary>
        private object[] OnEndResumeSchedule(System.IAsyncResult result) {
            ServerInfoHeader _ = this.EndResumeSchedule(result);
            return new object[] {
                    _};
        }
        
        /// <summary>
        /// Raises ResumeScheduleCompleted from the posted InvokeAsync args, or does nothing when no
        /// handler is attached.
        /// </summary>
        private void OnResumeScheduleCompleted(object state) {
            if ((this.ResumeScheduleCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.ResumeScheduleCompleted(this, new ResumeScheduleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the resume with a null userState.
        /// </summary>
        public void ResumeScheduleAsync(BatchHeader BatchHeader, string ScheduleID) {
            this.ResumeScheduleAsync(BatchHeader, ScheduleID, null);
        }
        
        /// <summary>
        /// Event-based resume with lazily created, cached delegates; the outcome arrives through
        /// ResumeScheduleCompleted.
        /// </summary>
        public void ResumeScheduleAsync(BatchHeader BatchHeader, string ScheduleID, object userState) {
            if ((this.resumeScheduleBeginDelegate == null)) {
                this.resumeScheduleBeginDelegate = new BeginOperationDelegate(this.OnBeginResumeSchedule);
            }
            if ((this.resumeScheduleEndDelegate == null)) {
                this.resumeScheduleEndDelegate = new EndOperationDelegate(this.OnEndResumeSchedule);
            }
            if ((this.resumeScheduleCompletedDelegate == null)) {
                this.resumeScheduleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnResumeScheduleCompleted);
            }
            base.InvokeAsync(this.resumeScheduleBeginDelegate, new object[] {
                        BatchHeader,
                        ScheduleID}, this.resumeScheduleEndDelegate, this.resumeScheduleCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the create request unchanged to the channel and returns the raw response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateSubscriptionResponse ReportingService2005Soap.CreateSubscription(CreateSubscriptionRequest request) {
            return base.Channel.CreateSubscription(request);
        }

        /// <summary>
        /// Blocking creation of a subscription. Each argument goes into the request field of the
        /// same name with no checks, so nulls are sent as they are; the server's SubscriptionID
        /// comes back through the out parameter and the header is returned.
        /// </summary>
        public ServerInfoHeader CreateSubscription(BatchHeader BatchHeader, string Report, ExtensionSettings ExtensionSettings, string Description, string EventType, string MatchData, ParameterValue[] Parameters, out string SubscriptionID) {
            CreateSubscriptionRequest inValue = new CreateSubscriptionRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.ExtensionSettings = ExtensionSettings;
            inValue.Description = Description;
            inValue.EventType = EventType;
            inValue.MatchData = MatchData;
            inValue.Parameters = Parameters;
            CreateSubscriptionResponse retVal = ((ReportingService2005Soap)(this)).CreateSubscription(inValue);
            SubscriptionID = retVal.SubscriptionID;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the create call on the channel; callback and asyncState pass straight through.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginCreateSubscription(CreateSubscriptionRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateSubscription(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the same request as the blocking CreateSubscription and starts it; the new ID is
        /// collected later through EndCreateSubscription.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateSubscription(BatchHeader BatchHeader, string Report, ExtensionSettings ExtensionSettings, string Description, string EventType, string MatchData, ParameterValue[] Parameters, System.AsyncCallback callback, object asyncState) {
            CreateSubscriptionRequest inValue = new CreateSubscriptionRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.ExtensionSettings = ExtensionSettings;
            inValue.Description = Description;
            inValue.EventType = EventType;
            inValue.MatchData = MatchData;
            inValue.Parameters = Parameters;
            return ((ReportingService2005Soap)(this)).BeginCreateSubscription(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the channel call and returns the raw response, which holds both the subscription ID
        /// and the header.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateSubscriptionResponse ReportingService2005Soap.EndCreateSubscription(System.IAsyncResult result) {
            return base.Channel.EndCreateSubscription(result);
        }

        /// <summary>
        /// Unpacks the response: the new subscription ID leaves through SubscriptionID and the
        /// header is returned.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndCreateSubscription(System.IAsyncResult result, out string SubscriptionID) {
            CreateSubscriptionResponse retVal = ((ReportingService2005Soap)(this)).EndCreateSubscription(result);
            SubscriptionID = retVal.SubscriptionID;
            return retVal.ServerInfoHeader;
        }


        /// <summary>
        /// Unpacks seven arguments in the order CreateSubscriptionAsync packs them: 0 BatchHeader,
        /// 1 Report, 2 ExtensionSettings, 3 Description, 4 EventType, 5 MatchData, 6 Parameters.
        /// Slots 1, 3, 4 and 5 are all strings, so swapping two of them here or in the Async method
        /// still compiles and casts but sends the values in the wrong request fields.
        /// </summary>
        private System.IAsyncResult OnBeginCreateSubscription(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader inValue_BatchHeader = ((BatchHeader)(inValues[0]));
            string inValue_Report = ((string)(inValues[1]));
            ExtensionSettings inValue_ExtensionSettings = ((ExtensionSettings)(inValues[2]));
            string inValue_Description = ((string)(inValues[3]));
            string inValue_EventType = ((string)(inValues[4]));
            string inValue_MatchData = ((string)(inValues[5]));
            ParameterValue[] inValue_Parameters = ((ParameterValue[])(inValues[6]));
            return this.BeginCreateSubscription(inValue_BatchHeader, inValue_Report, inValue_ExtensionSettings, inValue_Description, inValue_EventType, inValue_MatchData, inValue_Parameters, callback, asyncState);
        }
        
        /// <summary>
        /// Results[0] is the new subscription ID and Results[1] the header; the default null only
        /// satisfies definite assignment.
        /// </summary>
        private object[] OnEndCreateSubscription(System.IAsyncResult result) {
            string outValue_SubscriptionID = this.GetDefaultValueForInitialization<string>();
            ServerInfoHeader _ = this.EndCreateSubscription(result, out outValue_SubscriptionID);
            return new object[] {
                    outValue_SubscriptionID,
                    _};
        }
        
        /// <summary>
        /// Raises CreateSubscriptionCompleted from the posted InvokeAsync args; without a handler
        /// the new ID is not delivered anywhere.
        /// </summary>
        private void OnCreateSubscriptionCompleted(object state) {
            if ((this.CreateSubscriptionCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateSubscriptionCompleted(this, new CreateSubscriptionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the create call with a null userState.
        /// </summary>
        public void CreateSubscriptionAsync(BatchHeader BatchHeader, string Report, ExtensionSettings ExtensionSettings, string Description, string EventType, string MatchData, ParameterValue[] Parameters) {
            this.CreateSubscriptionAsync(BatchHeader, Report, ExtensionSettings, Description, EventType, MatchData, Parameters, null);
        }
        
        /// <summary>
        /// Event-based create. The three delegates are built on first use and cached, then
        /// InvokeAsync runs the begin step with the seven-element array, the end step and the
        /// posted completion.
        /// </summary>
        public void CreateSubscriptionAsync(BatchHeader BatchHeader, string Report, ExtensionSettings ExtensionSettings, string Description, string EventType, string MatchData, ParameterValue[] Parameters, object userState) {
            if ((this.createSubscriptionBeginDelegate == null)) {
                this.createSubscriptionBeginDelegate = new BeginOperationDelegate(this.OnBeginCreateSubscription);
            }
            if ((this.createSubscriptionEndDelegate == null)) {
                this.createSubscriptionEndDelegate = new EndOperationDelegate(this.OnEndCreateSubscription);
            }
            if ((this.createSubscriptionCompletedDelegate == null)) {
                this.createSubscriptionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateSubscriptionCompleted);
            }
            // This order is the layout OnBeginCreateSubscription reads slot by slot; keep the two
            // in step.
            base.InvokeAsync(this.createSubscriptionBeginDelegate, new object[] {
                        BatchHeader,
                        Report,
                        ExtensionSettings,
                        Description,
                        EventType,
                        MatchData,
                        Parameters}, this.createSubscriptionEndDelegate, this.createSubscriptionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the data-driven create request unchanged to the channel and returns the raw
        /// response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateDataDrivenSubscriptionResponse ReportingService2005Soap.CreateDataDrivenSubscription(CreateDataDrivenSubscriptionRequest request) {
            return base.Channel.CreateDataDrivenSubscription(request);
        }

        /// <summary>
        /// Blocking data-driven create. It differs from CreateSubscription by the extra
        /// DataRetrievalPlan and by Parameters being ParameterValueOrFieldReference[]; the
        /// arguments are copied into the request unchecked, and the new ID returns through
        /// SubscriptionID.
        /// </summary>
        public ServerInfoHeader CreateDataDrivenSubscription(BatchHeader BatchHeader, string Report, ExtensionSettings ExtensionSettings, DataRetrievalPlan DataRetrievalPlan, string Description, string EventType, string MatchData, ParameterValueOrFieldReference[] Parameters, out string SubscriptionID) {
            CreateDataDrivenSubscriptionRequest inValue = new CreateDataDrivenSubscriptionRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.ExtensionSettings = ExtensionSettings;
            inValue.DataRetrievalPlan = DataRetrievalPlan;
            inValue.Description = Description;
            inValue.EventType = EventType;
            inValue.MatchData = MatchData;
            inValue.Parameters = Parameters;
            CreateDataDrivenSubscriptionResponse retVal = ((ReportingService2005Soap)(this)).CreateDataDrivenSubscription(inValue);
            SubscriptionID = retVal.SubscriptionID;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the data-driven create on the channel, passing callback and asyncState through.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginCreateDataDrivenSubscription(CreateDataDrivenSubscriptionRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateDataDrivenSubscription(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the same request as the blocking form and starts it; collect the ID with
        /// EndCreateDataDrivenSubscription.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateDataDrivenSubscription(BatchHeader BatchHeader, string Report, ExtensionSettings ExtensionSettings, DataRetrievalPlan DataRetrievalPlan, string Description, string EventType, string MatchData, ParameterValueOrFieldReference[] Parameters, System.AsyncCallback callback, object asyncState) {
            CreateDataDrivenSubscriptionRequest inValue = new CreateDataDrivenSubscriptionRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.ExtensionSettings = ExtensionSettings;
            inValue.DataRetrievalPlan = DataRetrievalPlan;
            inValue.Description = Description;
            inValue.EventType = EventType;
            inValue.MatchData = MatchData;
            inValue.Parameters = Parameters;
            return ((ReportingService2005Soap)(this)).BeginCreateDataDrivenSubscription(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the channel call and returns the raw response for the public End overload.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateDataDrivenSubscriptionResponse ReportingService2005Soap.EndCreateDataDrivenSubscription(System.IAsyncResult result) {
            return base.Channel.EndCreateDataDrivenSubscription(result);
        }

        /// <summary>
        /// The subscription ID leaves through the out parameter and the header is returned.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndCreateDataDrivenSubscription(System.IAsyncResult result, out string SubscriptionID) {
            CreateDataDrivenSubscriptionResponse retVal = ((ReportingService2005Soap)(this)).EndCreateDataDrivenSubscription(result);
            SubscriptionID = retVal.SubscriptionID;
            return retVal.ServerInfoHeader;
        }


        /// <summary>
        /// Eight slots, in CreateDataDrivenSubscriptionAsync's order: DataRetrievalPlan sits at
        /// index 3, which shifts Description to 4, EventType to 5, MatchData to 6 and Parameters to
        /// 7 compared with OnBeginCreateSubscription.
        /// </summary>
        private System.IAsyncResult OnBeginCreateDataDrivenSubscription(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader inValue_BatchHeader = ((BatchHeader)(inValues[0]));
            string inValue_Report = ((string)(inValues[1]));
            ExtensionSettings inValue_ExtensionSettings = ((ExtensionSettings)(inValues[2]));
            DataRetrievalPlan inValue_DataRetrievalPlan = ((DataRetrievalPlan)(inValues[3]));
            string inValue_Description = ((string)(inValues[4]));
            string inValue_EventType = ((string)(inValues[5]));
            string inValue_MatchData = ((string)(inValues[6]));
            ParameterValueOrFieldReference[] inValue_Parameters = ((ParameterValueOrFieldReference[])(inValues[7]));
            return this.BeginCreateDataDrivenSubscription(inValue_BatchHeader, inValue_Report, inValue_ExtensionSettings, inValue_DataRetrievalPlan, inValue_Description, inValue_EventType, inValue_MatchData, inValue_Parameters, callback, asyncState);
        }
        
        /// <summary>
        /// Results[0] is the subscription ID and Results[1] the header.
        /// </summary>
        private object[] OnEndCreateDataDrivenSubscription(System.IAsyncResult result) {
            string outValue_SubscriptionID = this.GetDefaultValueForInitialization<string>();
            ServerInfoHeader _ = this.EndCreateDataDrivenSubscription(result, out outValue_SubscriptionID);
            return new object[] {
                    outValue_SubscriptionID,
                    _};
        }
        
        /// <summary>
        /// Raises CreateDataDrivenSubscriptionCompleted from the posted InvokeAsync args when a
        /// handler is attached.
        /// </summary>
        private void OnCreateDataDrivenSubscriptionCompleted(object state) {
            if ((this.CreateDataDrivenSubscriptionCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateDataDrivenSubscriptionCompleted(this, new CreateDataDrivenSubscriptionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the data-driven create with a null userState.
        /// </summary>
        public void CreateDataDrivenSubscriptionAsync(BatchHeader BatchHeader, string Report, ExtensionSettings ExtensionSettings, DataRetrievalPlan DataRetrievalPlan, string Description, string EventType, string MatchData, ParameterValueOrFieldReference[] Parameters) {
            this.CreateDataDrivenSubscriptionAsync(BatchHeader, Report, ExtensionSettings, DataRetrievalPlan, Description, EventType, MatchData, Parameters, null);
        }
        
        /// <summary>
        /// Event-based data-driven create using cached delegates; results arrive through
        /// CreateDataDrivenSubscriptionCompleted.
        /// </summary>
        public void CreateDataDrivenSubscriptionAsync(BatchHeader BatchHeader, string Report, ExtensionSettings ExtensionSettings, DataRetrievalPlan DataRetrievalPlan, string Description, string EventType, string MatchData, ParameterValueOrFieldReference[] Parameters, object userState) {
            if ((this.createDataDrivenSubscriptionBeginDelegate == null)) {
                this.createDataDrivenSubscriptionBeginDelegate = new BeginOperationDelegate(this.OnBeginCreateDataDrivenSubscription);
            }
            if ((this.createDataDrivenSubscriptionEndDelegate == null)) {
                this.createDataDrivenSubscriptionEndDelegate = new EndOperationDelegate(this.OnEndCreateDataDrivenSubscription);
            }
            if ((this.createDataDrivenSubscriptionCompletedDelegate == null)) {
                this.createDataDrivenSubscriptionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateDataDrivenSubscriptionCompleted);
            }
            // Order must match the eight reads in OnBeginCreateDataDrivenSubscription.
            base.InvokeAsync(this.createDataDrivenSubscriptionBeginDelegate, new object[] {
                        BatchHeader,
                        Report,
                        ExtensionSettings,
                        DataRetrievalPlan,
                        Description,
                        EventType,
                        MatchData,
                        Parameters}, this.createDataDrivenSubscriptionEndDelegate, this.createDataDrivenSubscriptionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the update request unchanged to the channel and returns the raw response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetSubscriptionPropertiesResponse ReportingService2005Soap.SetSubscriptionProperties(SetSubscriptionPropertiesRequest request) {
            return base.Channel.SetSubscriptionProperties(request);
        }

        /// <summary>
        /// Blocking update of the existing subscription named by SubscriptionID; the arguments
        /// mirror CreateSubscription with SubscriptionID in place of Report, are copied unchecked,
        /// and only the header is returned.
        /// </summary>
        public ServerInfoHeader SetSubscriptionProperties(BatchHeader BatchHeader, string SubscriptionID, ExtensionSettings ExtensionSettings, string Description, string EventType, string MatchData, ParameterValue[] Parameters) {
            SetSubscriptionPropertiesRequest inValue = new SetSubscriptionPropertiesRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.SubscriptionID = SubscriptionID;
            inValue.ExtensionSettings = ExtensionSettings;
            inValue.Description = Description;
            inValue.EventType = EventType;
            inValue.MatchData = MatchData;
            inValue.Parameters = Parameters;
            SetSubscriptionPropertiesResponse retVal = ((ReportingService2005Soap)(this)).SetSubscriptionProperties(inValue);
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the update on the channel; callback and asyncState pass straight through.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginSetSubscriptionProperties(SetSubscriptionPropertiesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSubscriptionProperties(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the update request and starts it; finish with EndSetSubscriptionProperties.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSubscriptionProperties(BatchHeader BatchHeader, string SubscriptionID, ExtensionSettings ExtensionSettings, string Description, string EventType, string MatchData, ParameterValue[] Parameters, System.AsyncCallback callback, object asyncState) {
            SetSubscriptionPropertiesRequest inValue = new SetSubscriptionPropertiesRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.SubscriptionID = SubscriptionID;
            inValue.ExtensionSettings = ExtensionSettings;
            inValue.Description = Description;
            inValue.EventType = EventType;
            inValue.MatchData = MatchData;
            inValue.Parameters = Parameters;
            return ((ReportingService2005Soap)(this)).BeginSetSubscriptionProperties(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the channel call and returns the raw response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetSubscriptionPropertiesResponse ReportingService2005Soap.EndSetSubscriptionProperties(System.IAsyncResult result) {
            return base.Channel.EndSetSubscriptionProperties(result);
        }

        /// <summary>
        /// The cast is required: this method's signature matches the interface member except for
        /// return type, so a call without it would recurse into itself.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndSetSubscriptionProperties(System.IAsyncResult result) {
            SetSubscriptionPropertiesResponse retVal = ((ReportingService2005Soap)(this)).EndSetSubscriptionProperties(result);
            return retVal.ServerInfoHeader;
        }


        /// <summary>
        /// Same seven-slot layout as OnBeginCreateSubscription, with the subscription ID at index 1
        /// in place of the report; slots 1, 3, 4 and 5 are strings, so their order must match
        /// SetSubscriptionPropertiesAsync exactly.
        /// </summary>
        private System.IAsyncResult OnBeginSetSubscriptionProperties(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader inValue_BatchHeader = ((BatchHeader)(inValues[0]));
            string inValue_SubscriptionID = ((string)(inValues[1]));
            ExtensionSettings inValue_ExtensionSettings = ((ExtensionSettings)(inValues[2]));
            string inValue_Description = ((string)(inValues[3]));
            string inValue_EventType = ((string)(inValues[4]));
            string inValue_MatchData = ((string)(inValues[5]));
            ParameterValue[] inValue_Parameters = ((ParameterValue[])(inValues[6]));
            return this.BeginSetSubscriptionProperties(inValue_BatchHeader, inValue_SubscriptionID, inValue_ExtensionSettings, inValue_Description, inValue_EventType, inValue_MatchData, inValue_Parameters, callback, asyncState);
        }
        
        /// <summary>
        /// Single-element results: the header at index 0.
        /// </summary>
        private object[] OnEndSetSubscriptionProperties(System.IAsyncResult result) {
            ServerInfoHeader _ = this.EndSetSubscriptionProperties(result);
            return new object[] {
                    _};
        }
        
        /// <summary>
        /// Raises SetSubscriptionPropertiesCompleted from the posted InvokeAsync args when a
        /// handler is attached.
        /// </summary>
        private void OnSetSubscriptionPropertiesCompleted(object state) {
            if ((this.SetSubscriptionPropertiesCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.SetSubscriptionPropertiesCompleted(this, new SetSubscriptionPropertiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the update with a null userState.
        /// </summary>
        public void SetSubscriptionPropertiesAsync(BatchHeader BatchHeader, string SubscriptionID, ExtensionSettings ExtensionSettings, string Description, string EventType, string MatchData, ParameterValue[] Parameters) {
            this.SetSubscriptionPropertiesAsync(BatchHeader, SubscriptionID, ExtensionSettings, Description, EventType, MatchData, Parameters, null);
        }
        
        /// <summary>
        /// Event-based update with delegates created once and reused from their fields.
        /// </summary>
        public void SetSubscriptionPropertiesAsync(BatchHeader BatchHeader, string SubscriptionID, ExtensionSettings ExtensionSettings, string Description, string EventType, string MatchData, ParameterValue[] Parameters, object userState) {
            if ((this.setSubscriptionPropertiesBeginDelegate == null)) {
                this.setSubscriptionPropertiesBeginDelegate = new BeginOperationDelegate(this.OnBeginSetSubscriptionProperties);
            }
            if ((this.setSubscriptionPropertiesEndDelegate == null)) {
                this.setSubscriptionPropertiesEndDelegate = new EndOperationDelegate(this.OnEndSetSubscriptionProperties);
            }
            if ((this.setSubscriptionPropertiesCompletedDelegate == null)) {
                this.setSubscriptionPropertiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSubscriptionPropertiesCompleted);
            }
            // Order must match the reads in OnBeginSetSubscriptionProperties.
            base.InvokeAsync(this.setSubscriptionPropertiesBeginDelegate, new object[] {
                        BatchHeader,
                        SubscriptionID,
                        ExtensionSettings,
                        Description,
                        EventType,
                        MatchData,
                        Parameters}, this.setSubscriptionPropertiesEndDelegate, this.setSubscriptionPropertiesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the data-driven update request unchanged to the channel and returns the raw
        /// response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetDataDrivenSubscriptionPropertiesResponse ReportingService2005Soap.SetDataDrivenSubscriptionProperties(SetDataDrivenSubscriptionPropertiesRequest request) {
            return base.Channel.SetDataDrivenSubscriptionProperties(request);
        }

        /// <summary>
        /// Blocking update of a data-driven subscription; its ID goes into the request's
        /// DataDrivenSubscriptionID field, the other arguments mirror CreateDataDrivenSubscription,
        /// nothing is checked, and only the header is returned.
        /// </summary>
        public ServerInfoHeader SetDataDrivenSubscriptionProperties(BatchHeader BatchHeader, string DataDrivenSubscriptionID, ExtensionSettings ExtensionSettings, DataRetrievalPlan DataRetrievalPlan, string Description, string EventType, string MatchData, ParameterValueOrFieldReference[] Parameters) {
            SetDataDrivenSubscriptionPropertiesRequest inValue = new SetDataDrivenSubscriptionPropertiesRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.DataDrivenSubscriptionID = DataDrivenSubscriptionID;
            inValue.ExtensionSettings = ExtensionSettings;
            inValue.DataRetrievalPlan = DataRetrievalPlan;
            inValue.Description = Description;
            inValue.EventType = EventType;
            inValue.MatchData = MatchData;
            inValue.Parameters = Parameters;
            SetDataDrivenSubscriptionPropertiesResponse retVal = ((ReportingService2005Soap)(this)).SetDataDrivenSubscriptionProperties(inValue);
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the data-driven update on the channel, passing callback and asyncState straight
        /// through.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginSetDataDrivenSubscriptionProperties(SetDataDrivenSubscriptionPropertiesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetDataDrivenSubscriptionProperties(request, callback, asyncState);
        }
    }
}
