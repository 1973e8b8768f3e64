#pragma warning disable 1591

namespace C1.Win.ImportServices.ReportingService4 {
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;


    public partial class ReportingService2005SoapClient : System.ServiceModel.ClientBase<ReportingService2005Soap>, ReportingService2005Soap {

        /// <summary>
        /// Starts a non-blocking set-properties call for a data-driven subscription: the eight flat
        /// arguments are copied one-for-one into a new request message. The returned IAsyncResult
        /// must later be passed to EndSetDataDrivenSubscriptionProperties on this client; callback
        /// and asyncState are forwarded untouched.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetDataDrivenSubscriptionProperties(BatchHeader BatchHeader, string DataDrivenSubscriptionID, ExtensionSettings ExtensionSettings, DataRetrievalPlan DataRetrievalPlan, string Description, string EventType, string MatchData, ParameterValueOrFieldReference[] Parameters, System.AsyncCallback callback, object asyncState) {
            SetDataDrivenSubscriptionPropertiesRequest inValue = new SetDataDrivenSubscriptionPropertiesRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.DataDrivenSubscriptionID = DataDrivenSubscriptionID;
            inValue.ExtensionSettings = ExtensionSettings;
            inValue.DataRetrievalPlan = DataRetrievalPlan;
            inValue.Description = Description;
            inValue.EventType = EventType;
            inValue.MatchData = MatchData;
            inValue.Parameters = Parameters;
            // Calling through the interface type selects the member that takes the request message
            // rather than this flat-parameter overload.
            return ((ReportingService2005Soap)(this)).BeginSetDataDrivenSubscriptionProperties(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Explicit interface End member: completes the call on base.Channel and returns the whole
        /// response message; public callers use the same-named overload below, which keeps only the
        /// header.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetDataDrivenSubscriptionPropertiesResponse ReportingService2005Soap.EndSetDataDrivenSubscriptionProperties(System.IAsyncResult result) {
            return base.Channel.EndSetDataDrivenSubscriptionProperties(result);
        }
        
        /// <summary>
        /// Finishes a BeginSetDataDrivenSubscriptionProperties call and returns only the response's
        /// ServerInfoHeader, because this operation hands back no other data. A failure of the
        /// remote call surfaces here, when End is called, not from Begin.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndSetDataDrivenSubscriptionProperties(System.IAsyncResult result) {
            // The cast is essential: the public and explicit End methods take the same single
            // IAsyncResult argument, so calling EndSetDataDrivenSubscriptionProperties by name on
            // this would bind to this very method and recurse until the stack overflows.
            return ((ReportingService2005Soap)(this)).EndSetDataDrivenSubscriptionProperties(result).ServerInfoHeader;
        }
        /// <summary>
        /// Begin adapter for InvokeAsync: reads the inputs back by fixed position, 0 BatchHeader
        /// through 7 Parameters, the order SetDataDrivenSubscriptionPropertiesAsync packs them in.
        /// A reordered array either throws InvalidCastException on a type mismatch or, worse,
        /// silently swaps same-typed strings such as Description at 4 and EventType at 5.
        /// </summary>
        private System.IAsyncResult InvokeSetDataDrivenSubscriptionPropertiesBegin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string DataDrivenSubscriptionID = ((string)(inValues[1]));
            ExtensionSettings ExtensionSettings = ((ExtensionSettings)(inValues[2]));
            DataRetrievalPlan DataRetrievalPlan = ((DataRetrievalPlan)(inValues[3]));
            string Description = ((string)(inValues[4]));
            string EventType = ((string)(inValues[5]));
            string MatchData = ((string)(inValues[6]));
            ParameterValueOrFieldReference[] Parameters = ((ParameterValueOrFieldReference[])(inValues[7]));
            return this.BeginSetDataDrivenSubscriptionProperties(BatchHeader, DataDrivenSubscriptionID, ExtensionSettings, DataRetrievalPlan, Description, EventType, MatchData, Parameters, callback, asyncState);
        }
        
        /// <summary>
        /// End adapter: finishes the call and wraps the lone ServerInfoHeader in a one-element
        /// array, which InvokeAsync passes on as the completed event's Results, so index 0 holds
        /// the header.
        /// </summary>
        private object[] CompleteSetDataDrivenSubscriptionProperties(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndSetDataDrivenSubscriptionProperties(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion callback posted by InvokeAsync as a SendOrPostCallback; state arrives as
        /// ClientBase's InvokeAsyncCompletedEventArgs. With no handler attached to
        /// SetDataDrivenSubscriptionPropertiesCompleted, results and any error are dropped without
        /// notice.
        /// </summary>
        private void RaiseSetDataDrivenSubscriptionPropertiesCompleted(object state) {
            if ((this.SetDataDrivenSubscriptionPropertiesCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                // Re-wraps results, error, cancelled flag and user state in the operation-specific
                // args type so handlers get typed access; the sender is this client.
                this.SetDataDrivenSubscriptionPropertiesCompleted(this, new SetDataDrivenSubscriptionPropertiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null userState, leaving handlers no state value to tell
        /// overlapping calls apart.
        /// </summary>
        public void SetDataDrivenSubscriptionPropertiesAsync(BatchHeader BatchHeader, string DataDrivenSubscriptionID, ExtensionSettings ExtensionSettings, DataRetrievalPlan DataRetrievalPlan, string Description, string EventType, string MatchData, ParameterValueOrFieldReference[] Parameters) {
            this.SetDataDrivenSubscriptionPropertiesAsync(BatchHeader, DataDrivenSubscriptionID, ExtensionSettings, DataRetrievalPlan, Description, EventType, MatchData, Parameters, null);
        }
        
        /// <summary>
        /// Event-based entry point: returns at once, and the outcome of the remote call arrives
        /// later through SetDataDrivenSubscriptionPropertiesCompleted, with a failure reported in
        /// the event's Error.
        /// </summary>
        public void SetDataDrivenSubscriptionPropertiesAsync(BatchHeader BatchHeader, string DataDrivenSubscriptionID, ExtensionSettings ExtensionSettings, DataRetrievalPlan DataRetrievalPlan, string Description, string EventType, string MatchData, ParameterValueOrFieldReference[] Parameters, object userState) {
            // The three delegates are built on first use and kept in instance fields, so later
            // calls reuse the same instances instead of allocating new ones.
            if ((this.setDataDrivenSubscriptionPropertiesBegin == null)) {
                this.setDataDrivenSubscriptionPropertiesBegin = new BeginOperationDelegate(this.InvokeSetDataDrivenSubscriptionPropertiesBegin);
            }
            if ((this.setDataDrivenSubscriptionPropertiesEnd == null)) {
                this.setDataDrivenSubscriptionPropertiesEnd = new EndOperationDelegate(this.CompleteSetDataDrivenSubscriptionProperties);
            }
            if ((this.setDataDrivenSubscriptionPropertiesCallback == null)) {
                this.setDataDrivenSubscriptionPropertiesCallback = new System.Threading.SendOrPostCallback(this.RaiseSetDataDrivenSubscriptionPropertiesCompleted);
            }
            // This array's order is the contract with
            // InvokeSetDataDrivenSubscriptionPropertiesBegin, which reads index 0 as BatchHeader
            // up to index 7 as Parameters; userState travels alongside and comes back as the
            // event's UserState.
            base.InvokeAsync(this.setDataDrivenSubscriptionPropertiesBegin, new object[] {
                        BatchHeader,
                        DataDrivenSubscriptionID,
                        ExtensionSettings,
                        DataRetrievalPlan,
                        Description,
                        EventType,
                        MatchData,
                        Parameters}, this.setDataDrivenSubscriptionPropertiesEnd, this.setDataDrivenSubscriptionPropertiesCallback, userState);
        }
        
        /// <summary>
        /// Explicit interface member for the blocking call: sends the request message over
        /// base.Channel and returns the full response; it is reachable only through the interface
        /// type.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSubscriptionPropertiesResponse ReportingService2005Soap.GetSubscriptionProperties(GetSubscriptionPropertiesRequest request) {
            return base.Channel.GetSubscriptionProperties(request);
        }
        
        /// <summary>
        /// Blocking read of one subscription: wraps SubscriptionID in a request, calls through the
        /// interface, and spreads eight response fields over the out parameters, while the
        /// ServerInfoHeader becomes the return value.
        /// </summary>
        public ServerInfoHeader GetSubscriptionProperties(string SubscriptionID, out string Owner, out ExtensionSettings ExtensionSettings, out string Description, out ActiveState Active, out string Status, out string EventType, out string MatchData, out ParameterValue[] Parameters) {
            GetSubscriptionPropertiesRequest inValue = new GetSubscriptionPropertiesRequest();
            inValue.SubscriptionID = SubscriptionID;
            // Single round trip; an exception from the channel propagates before any out parameter
            // is assigned.
            GetSubscriptionPropertiesResponse retVal = ((ReportingService2005Soap)(this)).GetSubscriptionProperties(inValue);
            Owner = retVal.Owner;
            ExtensionSettings = retVal.ExtensionSettings;
            Description = retVal.Description;
            Active = retVal.Active;
            Status = retVal.Status;
            EventType = retVal.EventType;
            MatchData = retVal.MatchData;
            Parameters = retVal.Parameters;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Explicit Begin member: starts the request on base.Channel and returns its IAsyncResult
        /// unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginGetSubscriptionProperties(GetSubscriptionPropertiesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSubscriptionProperties(request, callback, asyncState);
        }
        
        /// <summary>
        /// Non-blocking form of GetSubscriptionProperties taking the flat ID; the result must be
        /// collected with EndGetSubscriptionProperties on this client.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSubscriptionProperties(string SubscriptionID, System.AsyncCallback callback, object asyncState) {
            GetSubscriptionPropertiesRequest inValue = new GetSubscriptionPropertiesRequest();
            inValue.SubscriptionID = SubscriptionID;
            return ((ReportingService2005Soap)(this)).BeginGetSubscriptionProperties(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Explicit End member returning the full response for the IAsyncResult produced by
        /// BeginGetSubscriptionProperties.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSubscriptionPropertiesResponse ReportingService2005Soap.EndGetSubscriptionProperties(System.IAsyncResult result) {
            return base.Channel.EndGetSubscriptionProperties(result);
        }
        
        /// <summary>
        /// Completes a BeginGetSubscriptionProperties call and unpacks the response exactly as the
        /// blocking method does, with the out parameters in the same order. Its out parameters give
        /// it a signature distinct from the explicit member, yet the cast below is still what
        /// reaches the member returning the response message.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetSubscriptionProperties(System.IAsyncResult result, out string Owner, out ExtensionSettings ExtensionSettings, out string Description, out ActiveState Active, out string Status, out string EventType, out string MatchData, out ParameterValue[] Parameters) {
            GetSubscriptionPropertiesResponse retVal = ((ReportingService2005Soap)(this)).EndGetSubscriptionProperties(result);
            Owner = retVal.Owner;
            ExtensionSettings = retVal.ExtensionSettings;
            Description = retVal.Description;
            Active = retVal.Active;
            Status = retVal.Status;
            EventType = retVal.EventType;
            MatchData = retVal.MatchData;
            Parameters = retVal.Parameters;
            return retVal.ServerInfoHeader;
        }
        /// <summary>
        /// Begin adapter: expects a one-element array whose index 0 is the SubscriptionID string,
        /// as packed by GetSubscriptionPropertiesAsync.
        /// </summary>
        private System.IAsyncResult InvokeGetSubscriptionPropertiesBegin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string SubscriptionID = ((string)(inValues[0]));
            return this.BeginGetSubscriptionProperties(SubscriptionID, callback, asyncState);
        }
        
        /// <summary>
        /// End adapter turning the out-parameter form into the object[] InvokeAsync expects.
        /// Layout: 0 Owner, 1 ExtensionSettings, 2 Description, 3 Active as a boxed ActiveState, 4
        /// Status, 5 EventType, 6 MatchData, 7 Parameters, 8 the ServerInfoHeader; code reading the
        /// event's Results must use these positions.
        /// </summary>
        private object[] InvokeGetSubscriptionPropertiesEnd(System.IAsyncResult result) {
            // GetDefaultValueForInitialization returns default(T); these placeholders are
            // overwritten by the out arguments of the End call below.
            string Owner = this.GetDefaultValueForInitialization<string>();
            ExtensionSettings ExtensionSettings = this.GetDefaultValueForInitialization<ExtensionSettings>();
            string Description = this.GetDefaultValueForInitialization<string>();
            ActiveState Active = this.GetDefaultValueForInitialization<ActiveState>();
            string Status = this.GetDefaultValueForInitialization<string>();
            string EventType = this.GetDefaultValueForInitialization<string>();
            string MatchData = this.GetDefaultValueForInitialization<string>();
            ParameterValue[] Parameters = this.GetDefaultValueForInitialization<ParameterValue[]>();
            // If End throws, the array is never built and InvokeAsync reports the exception
            // through the Completed event's Error instead of Results.
            ServerInfoHeader retVal = this.EndGetSubscriptionProperties(result, out Owner, out ExtensionSettings, out Description, out Active, out Status, out EventType, out MatchData, out Parameters);
            return new object[] {
                    Owner,
                    ExtensionSettings,
                    Description,
                    Active,
                    Status,
                    EventType,
                    MatchData,
                    Parameters,
                    retVal};
        }
        
        /// <summary>
        /// Fires GetSubscriptionPropertiesCompleted only when a handler is attached; on success the
        /// state's Results is the nine-element array built by InvokeGetSubscriptionPropertiesEnd.
        /// </summary>
        private void RaiseGetSubscriptionPropertiesCompleted(object state) {
            if ((this.GetSubscriptionPropertiesCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSubscriptionPropertiesCompleted(this, new GetSubscriptionPropertiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetSubscriptionPropertiesAsync(string SubscriptionID) {
            this.GetSubscriptionPropertiesAsync(SubscriptionID, null);
        }
        
        /// <summary>
        /// Same pattern as the other Async methods: lazily cached delegates, then one InvokeAsync
        /// call whose outcome arrives through GetSubscriptionPropertiesCompleted.
        /// </summary>
        public void GetSubscriptionPropertiesAsync(string SubscriptionID, object userState) {
            if ((this.getSubscriptionPropertiesBegin == null)) {
                this.getSubscriptionPropertiesBegin = new BeginOperationDelegate(this.InvokeGetSubscriptionPropertiesBegin);
            }
            if ((this.getSubscriptionPropertiesEnd == null)) {
                this.getSubscriptionPropertiesEnd = new EndOperationDelegate(this.InvokeGetSubscriptionPropertiesEnd);
            }
            if ((this.getSubscriptionPropertiesCallback == null)) {
                this.getSubscriptionPropertiesCallback = new System.Threading.SendOrPostCallback(this.RaiseGetSubscriptionPropertiesCompleted);
            }
            // The single-element array matches InvokeGetSubscriptionPropertiesBegin, which reads
            // SubscriptionID from index 0.
            base.InvokeAsync(this.getSubscriptionPropertiesBegin, new object[] {
                        SubscriptionID}, this.getSubscriptionPropertiesEnd, this.getSubscriptionPropertiesCallback, userState);
        }
        
        /// <summary>
        /// Explicit blocking member for data-driven subscriptions, forwarding the request message
        /// to base.Channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDataDrivenSubscriptionPropertiesResponse ReportingService2005Soap.GetDataDrivenSubscriptionProperties(GetDataDrivenSubscriptionPropertiesRequest request) {
            return base.Channel.GetDataDrivenSubscriptionProperties(request);
        }
        
        /// <summary>
        /// Like GetSubscriptionProperties, but for a data-driven subscription: the response also
        /// carries a DataRetrievalPlan, and Parameters is a ParameterValueOrFieldReference array
        /// rather than ParameterValue. Ten values come back in all, nine as out parameters and the
        /// header as the return value.
        /// </summary>
        public ServerInfoHeader GetDataDrivenSubscriptionProperties(string DataDrivenSubscriptionID, out string Owner, out ExtensionSettings ExtensionSettings, out DataRetrievalPlan DataRetrievalPlan, out string Description, out ActiveState Active, out string Status, out string EventType, out string MatchData, out ParameterValueOrFieldReference[] Parameters) {
            GetDataDrivenSubscriptionPropertiesRequest inValue = new GetDataDrivenSubscriptionPropertiesRequest();
            inValue.DataDrivenSubscriptionID = DataDrivenSubscriptionID;
            GetDataDrivenSubscriptionPropertiesResponse retVal = ((ReportingService2005Soap)(this)).GetDataDrivenSubscriptionProperties(inValue);
            Owner = retVal.Owner;
            ExtensionSettings = retVal.ExtensionSettings;
            DataRetrievalPlan = retVal.DataRetrievalPlan;
            Description = retVal.Description;
            Active = retVal.Active;
            Status = retVal.Status;
            EventType = retVal.EventType;
            MatchData = retVal.MatchData;
            Parameters = retVal.Parameters;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Explicit Begin member for the data-driven read; returns the channel's IAsyncResult as
        /// is.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginGetDataDrivenSubscriptionProperties(GetDataDrivenSubscriptionPropertiesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDataDrivenSubscriptionProperties(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the request from DataDrivenSubscriptionID and starts it without blocking; pair it
        /// with EndGetDataDrivenSubscriptionProperties on this client.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDataDrivenSubscriptionProperties(string DataDrivenSubscriptionID, System.AsyncCallback callback, object asyncState) {
            GetDataDrivenSubscriptionPropertiesRequest inValue = new GetDataDrivenSubscriptionPropertiesRequest();
            inValue.DataDrivenSubscriptionID = DataDrivenSubscriptionID;
            return ((ReportingService2005Soap)(this)).BeginGetDataDrivenSubscriptionProperties(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Explicit End member returning the full data-driven response message from the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDataDrivenSubscriptionPropertiesResponse ReportingService2005Soap.EndGetDataDrivenSubscriptionProperties(System.IAsyncResult result) {
            return base.Channel.EndGetDataDrivenSubscriptionProperties(result);
        }
        
        /// <summary>
        /// Completes the non-blocking data-driven read, filling the nine out parameters in the same
        /// order as the blocking GetDataDrivenSubscriptionProperties.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetDataDrivenSubscriptionProperties(System.IAsyncResult result, out string Owner, out ExtensionSettings ExtensionSettings, out DataRetrievalPlan DataRetrievalPlan, out string Description, out ActiveState Active, out string Status, out string EventType, out string MatchData, out ParameterValueOrFieldReference[] Parameters) {
            GetDataDrivenSubscriptionPropertiesResponse retVal = ((ReportingService2005Soap)(this)).EndGetDataDrivenSubscriptionProperties(result);
            Owner = retVal.Owner;
            ExtensionSettings = retVal.ExtensionSettings;
            DataRetrievalPlan = retVal.DataRetrievalPlan;
            Description = retVal.Description;
            Active = retVal.Active;
            Status = retVal.Status;
            EventType = retVal.EventType;
            MatchData = retVal.MatchData;
            Parameters = retVal.Parameters;
            return retVal.ServerInfoHeader;
        }
        /// <summary>
        /// Begin adapter: index 0 of the array must be the DataDrivenSubscriptionID string.
        /// </summary>
        private System.IAsyncResult InvokeGetDataDrivenSubscriptionPropertiesBegin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string DataDrivenSubscriptionID = ((string)(inValues[0]));
            return this.BeginGetDataDrivenSubscriptionProperties(DataDrivenSubscriptionID, callback, asyncState);
        }
        
        /// <summary>
        /// End adapter building a ten-element array. DataRetrievalPlan sits at index 2, pushing
        /// Description to 3, Active to 4 and so on up to Parameters at 8 and the header at 9, one
        /// slot later than the GetSubscriptionProperties array from index 2 on, so the two events'
        /// Results cannot share index constants.
        /// </summary>
        private object[] InvokeGetDataDrivenSubscriptionPropertiesEnd(System.IAsyncResult result) {
            string Owner = this.GetDefaultValueForInitialization<string>();
            ExtensionSettings ExtensionSettings = this.GetDefaultValueForInitialization<ExtensionSettings>();
            DataRetrievalPlan DataRetrievalPlan = this.GetDefaultValueForInitialization<DataRetrievalPlan>();
            string Description = this.GetDefaultValueForInitialization<string>();
            ActiveState Active = this.GetDefaultValueForInitialization<ActiveState>();
            string Status = this.GetDefaultValueForInitialization<string>();
            string EventType = this.GetDefaultValueForInitialization<string>();
            string MatchData = this.GetDefaultValueForInitialization<string>();
            ParameterValueOrFieldReference[] Parameters = this.GetDefaultValueForInitialization<ParameterValueOrFieldReference[]>();
            ServerInfoHeader retVal = this.EndGetDataDrivenSubscriptionProperties(result, out Owner, out ExtensionSettings, out DataRetrievalPlan, out Description, out Active, out Status, out EventType, out MatchData, out Parameters);
            return new object[] {
                    Owner,
                    ExtensionSettings,
                    DataRetrievalPlan,
                    Description,
                    Active,
                    Status,
                    EventType,
                    MatchData,
                    Parameters,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetDataDrivenSubscriptionPropertiesCompleted when a handler is attached, passing
        /// the ten-element Results along with error, cancelled flag and user state.
        /// </summary>
        private void RaiseGetDataDrivenSubscriptionPropertiesCompleted(object state) {
            if ((this.GetDataDrivenSubscriptionPropertiesCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDataDrivenSubscriptionPropertiesCompleted(this, new GetDataDrivenSubscriptionPropertiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetDataDrivenSubscriptionPropertiesAsync(string DataDrivenSubscriptionID) {
            this.GetDataDrivenSubscriptionPropertiesAsync(DataDrivenSubscriptionID, null);
        }
        
        /// <summary>
        /// Event-based data-driven read: caches its three delegates on first use and starts the
        /// call through InvokeAsync.
        /// </summary>
        public void GetDataDrivenSubscriptionPropertiesAsync(string DataDrivenSubscriptionID, object userState) {
            if ((this.getDataDrivenSubscriptionPropertiesBegin == null)) {
                this.getDataDrivenSubscriptionPropertiesBegin = new BeginOperationDelegate(this.InvokeGetDataDrivenSubscriptionPropertiesBegin);
            }
            if ((this.getDataDrivenSubscriptionPropertiesEnd == null)) {
                this.getDataDrivenSubscriptionPropertiesEnd = new EndOperationDelegate(this.InvokeGetDataDrivenSubscriptionPropertiesEnd);
            }
            if ((this.getDataDrivenSubscriptionPropertiesCallback == null)) {
                this.getDataDrivenSubscriptionPropertiesCallback = new System.Threading.SendOrPostCallback(this.RaiseGetDataDrivenSubscriptionPropertiesCompleted);
            }
            // One-element array read back at index 0 by
            // InvokeGetDataDrivenSubscriptionPropertiesBegin.
            base.InvokeAsync(this.getDataDrivenSubscriptionPropertiesBegin, new object[] {
                        DataDrivenSubscriptionID}, this.getDataDrivenSubscriptionPropertiesEnd, this.getDataDrivenSubscriptionPropertiesCallback, userState);
        }
        
        /// <summary>
        /// Explicit blocking member for deleting a subscription, forwarded to base.Channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteSubscriptionResponse ReportingService2005Soap.DeleteSubscription(DeleteSubscriptionRequest request) {
            return base.Channel.DeleteSubscription(request);
        }
        
        /// <summary>
        /// Blocking delete: BatchHeader and SubscriptionID go into the request; the response yields
        /// nothing but its ServerInfoHeader, which is returned.
        /// </summary>
        public ServerInfoHeader DeleteSubscription(BatchHeader BatchHeader, string SubscriptionID) {
            DeleteSubscriptionRequest inValue = new DeleteSubscriptionRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.SubscriptionID = SubscriptionID;
            DeleteSubscriptionResponse retVal = ((ReportingService2005Soap)(this)).DeleteSubscription(inValue);
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Explicit Begin member for delete; returns the channel's IAsyncResult unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginDeleteSubscription(DeleteSubscriptionRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteSubscription(request, callback, asyncState);
        }
        
        /// <summary>
        /// Non-blocking delete; the outcome, including any failure, is collected with
        /// EndDeleteSubscription.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteSubscription(BatchHeader BatchHeader, string SubscriptionID, System.AsyncCallback callback, object asyncState) {
            DeleteSubscriptionRequest inValue = new DeleteSubscriptionRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.SubscriptionID = SubscriptionID;
            return ((ReportingService2005Soap)(this)).BeginDeleteSubscription(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Explicit End member returning the full DeleteSubscriptionResponse.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteSubscriptionResponse ReportingService2005Soap.EndDeleteSubscription(System.IAsyncResult result) {
            return base.Channel.EndDeleteSubscription(result);
        }
        
        /// <summary>
        /// Returns only the header of a finished delete; as with
        /// EndSetDataDrivenSubscriptionProperties, the interface cast keeps this one-argument
        /// method from calling itself.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndDeleteSubscription(System.IAsyncResult result) {
            return ((ReportingService2005Soap)(this)).EndDeleteSubscription(result).ServerInfoHeader;
        }
        /// <summary>
        /// Begin adapter: index 0 BatchHeader, index 1 SubscriptionID. Swapping them throws
        /// InvalidCastException on the first cast, while a null at either index passes through as
        /// null.
        /// </summary>
        private System.IAsyncResult InvokeDeleteSubscriptionBegin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string SubscriptionID = ((string)(inValues[1]));
            return this.BeginDeleteSubscription(BatchHeader, SubscriptionID, callback, asyncState);
        }
        
        /// <summary>
        /// End adapter wrapping the header as the only element of Results.
        /// </summary>
        private object[] InvokeDeleteSubscriptionEnd(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndDeleteSubscription(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises DeleteSubscriptionCompleted when a handler is attached, with typed event args
        /// built from ClientBase's completion state.
        /// </summary>
        private void RaiseDeleteSubscriptionCompleted(object state) {
            if ((this.DeleteSubscriptionCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteSubscriptionCompleted(this, new DeleteSubscriptionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void DeleteSubscriptionAsync(BatchHeader BatchHeader, string SubscriptionID) {
            this.DeleteSubscriptionAsync(BatchHeader, SubscriptionID, null);
        }
        
        /// <summary>
        /// Event-based delete: caches delegates on first use, then starts the call; the result
        /// arrives through DeleteSubscriptionCompleted.
        /// </summary>
        public void DeleteSubscriptionAsync(BatchHeader BatchHeader, string SubscriptionID, object userState) {
            if ((this.deleteSubscriptionBegin == null)) {
                this.deleteSubscriptionBegin = new BeginOperationDelegate(this.InvokeDeleteSubscriptionBegin);
            }
            if ((this.deleteSubscriptionEnd == null)) {
                this.deleteSubscriptionEnd = new EndOperationDelegate(this.InvokeDeleteSubscriptionEnd);
            }
            if ((this.deleteSubscriptionCallback == null)) {
                this.deleteSubscriptionCallback = new System.Threading.SendOrPostCallback(this.RaiseDeleteSubscriptionCompleted);
            }
            // Order must match InvokeDeleteSubscriptionBegin: BatchHeader first, SubscriptionID
            // second.
            base.InvokeAsync(this.deleteSubscriptionBegin, new object[] {
                        BatchHeader,
                        SubscriptionID}, this.deleteSubscriptionEnd, this.deleteSubscriptionCallback, userState);
        }
        
        /// <summary>
        /// Explicit blocking member for PrepareQuery, forwarded to base.Channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PrepareQueryResponse ReportingService2005Soap.PrepareQuery(PrepareQueryRequest request) {
            return base.Channel.PrepareQuery(request);
        }
        
        /// <summary>
        /// Blocking call sending BatchHeader, DataSource and a DataSetDefinition named DataSet; the
        /// service's answer comes back as another DataSetDefinition named DataSettings, a Changed
        /// flag and ParameterNames, with the header as return value. Input and output definitions
        /// are separate parameters, so the passed DataSet is not replaced by this method.
        /// </summary>
        public ServerInfoHeader PrepareQuery(BatchHeader BatchHeader, DataSource DataSource, DataSetDefinition DataSet, out DataSetDefinition DataSettings, out bool Changed, out string[] ParameterNames) {
            PrepareQueryRequest inValue = new PrepareQueryRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.DataSource = DataSource;
            inValue.DataSet = DataSet;
            PrepareQueryResponse retVal = ((ReportingService2005Soap)(this)).PrepareQuery(inValue);
            DataSettings = retVal.DataSettings;
            Changed = retVal.Changed;
            ParameterNames = retVal.ParameterNames;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Explicit Begin member for PrepareQuery; returns the channel's IAsyncResult as is.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginPrepareQuery(PrepareQueryRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPrepareQuery(request, callback, asyncState);
        }
        
        /// <summary>
        /// Non-blocking PrepareQuery taking the same three inputs; finish it with EndPrepareQuery
        /// on this client.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPrepareQuery(BatchHeader BatchHeader, DataSource DataSource, DataSetDefinition DataSet, System.AsyncCallback callback, object asyncState) {
            PrepareQueryRequest inValue = new PrepareQueryRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.DataSource = DataSource;
            inValue.DataSet = DataSet;
            return ((ReportingService2005Soap)(this)).BeginPrepareQuery(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Explicit End member returning the full PrepareQueryResponse.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PrepareQueryResponse ReportingService2005Soap.EndPrepareQuery(System.IAsyncResult result) {
            return base.Channel.EndPrepareQuery(result);
        }
        
        /// <summary>
        /// Completes a PrepareQuery call, filling DataSettings, Changed and ParameterNames in the
        /// same order as the blocking method.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndPrepareQuery(System.IAsyncResult result, out DataSetDefinition DataSettings, out bool Changed, out string[] ParameterNames) {
            PrepareQueryResponse retVal = ((ReportingService2005Soap)(this)).EndPrepareQuery(result);
            DataSettings = retVal.DataSettings;
            Changed = retVal.Changed;
            ParameterNames = retVal.ParameterNames;
            return retVal.ServerInfoHeader;
        }
        /// <summary>
        /// Begin adapter: index 0 BatchHeader, 1 DataSource, 2 DataSet, matching the array
        /// PrepareQueryAsync builds.
        /// </summary>
        private System.IAsyncResult InvokePrepareQueryBegin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            DataSource DataSource = ((DataSource)(inValues[1]));
            DataSetDefinition DataSet = ((DataSetDefinition)(inValues[2]));
            return this.BeginPrepareQuery(BatchHeader, DataSource, DataSet, callback, asyncState);
        }
        
        /// <summary>
        /// End adapter with layout 0 DataSettings, 1 Changed as a boxed bool, 2 ParameterNames, 3
        /// header; event handlers reading Results must unbox index 1.
        /// </summary>
        private object[] InvokePrepareQueryEnd(System.IAsyncResult result) {
            DataSetDefinition DataSettings = this.GetDefaultValueForInitialization<DataSetDefinition>();
            // default(bool) is false, but the value is replaced by the out argument before use.
            bool Changed = this.GetDefaultValueForInitialization<bool>();
            string[] ParameterNames = this.GetDefaultValueForInitialization<string[]>();
            ServerInfoHeader retVal = this.EndPrepareQuery(result, out DataSettings, out Changed, out ParameterNames);
            return new object[] {
                    DataSettings,
                    Changed,
                    ParameterNames,
                    retVal};
        }
        
        /// <summary>
        /// Raises PrepareQueryCompleted when a handler is attached, wrapping the four-element
        /// Results in typed event args.
        /// </summary>
        private void RaisePrepareQueryCompleted(object state) {
            if ((this.PrepareQueryCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.PrepareQueryCompleted(this, new PrepareQueryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void PrepareQueryAsync(BatchHeader BatchHeader, DataSource DataSource, DataSetDefinition DataSet) {
            this.PrepareQueryAsync(BatchHeader, DataSource, DataSet, null);
        }
        
        /// <summary>
        /// Event-based PrepareQuery: caches its delegates on first use and starts the call through
        /// InvokeAsync.
        /// </summary>
        public void PrepareQueryAsync(BatchHeader BatchHeader, DataSource DataSource, DataSetDefinition DataSet, object userState) {
            if ((this.prepareQueryBegin == null)) {
                this.prepareQueryBegin = new BeginOperationDelegate(this.InvokePrepareQueryBegin);
            }
            if ((this.prepareQueryEnd == null)) {
                this.prepareQueryEnd = new EndOperationDelegate(this.InvokePrepareQueryEnd);
            }
            if ((this.prepareQueryCallback == null)) {
                this.prepareQueryCallback = new System.Threading.SendOrPostCallback(this.RaisePrepareQueryCompleted);
            }
            // Three-element array read back by InvokePrepareQueryBegin in this exact order.
            base.InvokeAsync(this.prepareQueryBegin, new object[] {
                        BatchHeader,
                        DataSource,
                        DataSet}, this.prepareQueryEnd, this.prepareQueryCallback, userState);
        }
        
        /// <summary>
        /// Explicit blocking member for reading an extension's settings, forwarded to base.Channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetExtensionSettingsResponse ReportingService2005Soap.GetExtensionSettings(GetExtensionSettingsRequest request) {
            return base.Channel.GetExtensionSettings(request);
        }
        
        /// <summary>
        /// Blocking call: the Extension name goes into the request, and the response's
        /// ExtensionParameters array comes back as an out parameter beside the returned header.
        /// </summary>
        public ServerInfoHeader GetExtensionSettings(string Extension, out ExtensionParameter[] ExtensionParameters) {
            GetExtensionSettingsRequest inValue = new GetExtensionSettingsRequest();
            inValue.Extension = Extension;
            GetExtensionSettingsResponse retVal = ((ReportingService2005Soap)(this)).GetExtensionSettings(inValue);
            ExtensionParameters = retVal.ExtensionParameters;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Explicit Begin member for GetExtensionSettings; returns the channel's IAsyncResult
        /// unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginGetExtensionSettings(GetExtensionSettingsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetExtensionSettings(request, callback, asyncState);
        }
        
        /// <summary>
        /// Non-blocking GetExtensionSettings; finish it with EndGetExtensionSettings.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetExtensionSettings(string Extension, System.AsyncCallback callback, object asyncState) {
            GetExtensionSettingsRequest inValue = new GetExtensionSettingsRequest();
            inValue.Extension = Extension;
            return ((ReportingService2005Soap)(this)).BeginGetExtensionSettings(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Explicit End member returning the full GetExtensionSettingsResponse.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetExtensionSettingsResponse ReportingService2005Soap.EndGetExtensionSettings(System.IAsyncResult result) {
            return base.Channel.EndGetExtensionSettings(result);
        }
        
        /// <summary>
        /// Completes the call, copying ExtensionParameters to the out parameter and returning the
        /// header.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetExtensionSettings(System.IAsyncResult result, out ExtensionParameter[] ExtensionParameters) {
            GetExtensionSettingsResponse retVal = ((ReportingService2005Soap)(this)).EndGetExtensionSettings(result);
            ExtensionParameters = retVal.ExtensionParameters;
            return retVal.ServerInfoHeader;
        }
        /// <summary>
        /// Begin adapter: index 0 must be the Extension string.
        /// </summary>
        private System.IAsyncResult InvokeGetExtensionSettingsBegin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Extension = ((string)(inValues[0]));
            return this.BeginGetExtensionSettings(Extension, callback, asyncState);
        }
        
        /// <summary>
        /// End adapter with layout 0 ExtensionParameters, 1 header.
        /// </summary>
        private object[] InvokeGetExtensionSettingsEnd(System.IAsyncResult result) {
            ExtensionParameter[] ExtensionParameters = this.GetDefaultValueForInitialization<ExtensionParameter[]>();
            ServerInfoHeader retVal = this.EndGetExtensionSettings(result, out ExtensionParameters);
            return new object[] {
                    ExtensionParameters,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetExtensionSettingsCompleted when a handler is attached, passing the two-element
        /// Results through typed event args.
        /// </summary>
        private void RaiseGetExtensionSettingsCompleted(object state) {
            if ((this.GetExtensionSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetExtensionSettingsCompleted(this, new GetExtensionSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetExtensionSettingsAsync(string Extension) {
            this.GetExtensionSettingsAsync(Extension, null);
        }
        
        /// <summary>
        /// Event-based GetExtensionSettings: caches its delegates on first use and starts the call
        /// through InvokeAsync.
        /// </summary>
        public void GetExtensionSettingsAsync(string Extension, object userState) {
            if ((this.getExtensionSettingsBegin == null)) {
                this.getExtensionSettingsBegin = new BeginOperationDelegate(this.InvokeGetExtensionSettingsBegin);
            }
            if ((this.getExtensionSettingsEnd == null)) {
                this.getExtensionSettingsEnd = new EndOperationDelegate(this.InvokeGetExtensionSettingsEnd);
            }
            if ((this.getExtensionSettingsCallback == null)) {
                this.getExtensionSettingsCallback = new System.Threading.SendOrPostCallback(this.RaiseGetExtensionSettingsCompleted);
            }
            // One-element array read at index 0 by InvokeGetExtensionSettingsBegin.
            base.InvokeAsync(this.getExtensionSettingsBegin, new object[] {
                        Extension}, this.getExtensionSettingsEnd, this.getExtensionSettingsCallback, userState);
        }

        /// <summary>
        /// Explicit blocking member for validating extension settings, forwarded to base.Channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ValidateExtensionSettingsResponse ReportingService2005Soap.ValidateExtensionSettings(ValidateExtensionSettingsRequest request) {
            return base.Channel.ValidateExtensionSettings(request);
        }
        
        /// <summary>
        /// Blocking validation: sends the Extension name with ParameterValues and returns the
        /// service's ParameterErrors, typed ExtensionParameter like the output of
        /// GetExtensionSettings, as an out parameter beside the header.
        /// </summary>
        public ServerInfoHeader ValidateExtensionSettings(string Extension, ParameterValueOrFieldReference[] ParameterValues, out ExtensionParameter[] ParameterErrors) {
            ValidateExtensionSettingsRequest inValue = new ValidateExtensionSettingsRequest();
            inValue.Extension = Extension;
            inValue.ParameterValues = ParameterValues;
            ValidateExtensionSettingsResponse retVal = ((ReportingService2005Soap)(this)).ValidateExtensionSettings(inValue);
            ParameterErrors = retVal.ParameterErrors;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Explicit Begin member for validation; returns the channel's IAsyncResult as is.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginValidateExtensionSettings(ValidateExtensionSettingsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginValidateExtensionSettings(request, callback, asyncState);
        }
        
        /// <summary>
        /// Non-blocking validation taking the same two inputs; finish it with
        /// EndValidateExtensionSettings.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginValidateExtensionSettings(string Extension, ParameterValueOrFieldReference[] ParameterValues, System.AsyncCallback callback, object asyncState) {
            ValidateExtensionSettingsRequest inValue = new ValidateExtensionSettingsRequest();
            inValue.Extension = Extension;
            inValue.ParameterValues = ParameterValues;
            return ((ReportingService2005Soap)(this)).BeginValidateExtensionSettings(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Explicit End member returning the full ValidateExtensionSettingsResponse.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ValidateExtensionSettingsResponse ReportingService2005Soap.EndValidateExtensionSettings(System.IAsyncResult result) {
            return base.Channel.EndValidateExtensionSettings(result);
        }
        
        /// <summary>
        /// Completes validation, copying ParameterErrors to the out parameter and returning the
        /// header.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndValidateExtensionSettings(System.IAsyncResult result, out ExtensionParameter[] ParameterErrors) {
            ValidateExtensionSettingsResponse retVal = ((ReportingService2005Soap)(this)).EndValidateExtensionSettings(result);
            ParameterErrors = retVal.ParameterErrors;
            return retVal.ServerInfoHeader;
        }
        /// <summary>
        /// Begin adapter: index 0 Extension, index 1 ParameterValues, the same positional rule the
        /// other adapters follow.
        /// </summary>
        private System.IAsyncResult InvokeValidateExtensionSettingsBegin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Extension = ((string)(inValues[0]));
            ParameterValueOrFieldReference[] ParameterValues = ((ParameterValueOrFieldReference[])(inValues[1]));
            return this.BeginValidateExtensionSettings(Extension, ParameterValues, callback, asyncState);
        }
    }
}
#pragma warning restore 1591
